/*
 * UserControl base for a section header. Its dependency properties carry a title, a count of
 * affected effects, an effect type, and show flags with commands for the revert, delete and
 * collapse buttons. It also implements INotifyPropertyChanged, so the computed
 * TitleWithNumEffectsAffected can notify bindings. Changes to Title, NumEffectsAffected or
 * TitleExtension run the shared metadata callback, which raises PropertyChanged for that computed
 * name. The commands are only stored here; executing them is up to whatever binds or invokes them.
 */
using System.Windows.Input;
using System.ComponentModel;
using WPFCommonFiles.DataTypes;
using System.Windows;
using NeverTranslateNS;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>   A base section header control. </summary>
    public class BaseSectionHeaderControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>   Called when a binding changes (i.e. data-binding). </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>   Executes the 'property changed' action. </summary>
        ///
        /// <param name="name"> The name. </param>
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot turn into a null invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #region Title

        /// <summary>
        /// The change callback is what keeps the combined title current when Title is set by a
        /// binding or a style. Those paths call SetValue directly and skip the CLR setter.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(BaseSectionHeaderControl),
            new PropertyMetadata(string.Empty, OnBindingChanged));

        /// <summary>
        /// The default is -1. Any value of 1 or less adds no count suffix, so both -1 and 1 show
        /// the bare title.
        /// </summary>
        public static readonly DependencyProperty NumEffectsAffectedProperty =
            DependencyProperty.Register("NumEffectsAffected", typeof(int), typeof(BaseSectionHeaderControl),
            new PropertyMetadata(-1, OnBindingChanged));

        /// <summary>   Raises the binding changed event. </summary>
        ///
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Dependency property changed event information. </param>
        private static void OnBindingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((BaseSectionHeaderControl)sender).OnBindingChanged();
        }

        /// <summary>   Raises the binding changed event. </summary>
        private void OnBindingChanged()
        {
            // Only the computed name is raised here. Bindings to Title and NumEffectsAffected
            // themselves are updated by the dependency property system.
            OnPropertyChanged("TitleWithNumEffectsAffected");
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
                // This duplicates the notification from the metadata callback. It runs only when
                // code calls this setter.
                OnPropertyChanged("TitleWithNumEffectsAffected");
            }
        }

        public int NumEffectsAffected
        {
            get
            {
                return (int)GetValue(NumEffectsAffectedProperty);
            }
            set
            {
                SetValue(NumEffectsAffectedProperty, value);
                OnPropertyChanged("TitleWithNumEffectsAffected");
            }
        }

        /// <summary>
        /// Read-only text built on every get. For example, Title "Shadow" with NumEffectsAffected 3
        /// gives "Shadow (3)", and with 1 or -1 gives "Shadow".
        /// </summary>
        public string TitleWithNumEffectsAffected
        {
            get
            {
                // The suffix appears only when the count is strictly greater than 1. Otherwise an
                // empty string is appended.
                string strAffected = NumEffectsAffected > 1 ? string.Format(NeverTranslateClass.NeverTranslate(" ({0})"), NumEffectsAffected) : "";
                return Title + strAffected;
            }
        }

        #endregion

        #region TitleExtension

        /// <summary>
        /// Defaults to false and shares the same change callback, so setting it also raises the
        /// notification for the combined title.
        /// </summary>
        public static readonly DependencyProperty TitleExtensionProperty =
            DependencyProperty.Register("TitleExtension", typeof(bool), typeof(BaseSectionHeaderControl),
            new PropertyMetadata(false, OnBindingChanged));

        public bool TitleExtension
        {
            get
            {
                return (bool)GetValue(TitleExtensionProperty);
            }
            set
            {
                // Unlike Title, the setter raises nothing itself; the metadata callback covers it.
                SetValue(TitleExtensionProperty, value);
                
            }
        }

        #endregion

        #region HasRevertButton

        /// <summary>
        /// The revert button flag defaults to true, while the delete and collapse flags default to
        /// false.
        /// </summary>
        public static readonly DependencyProperty HasRevertButtonProperty =
            DependencyProperty.Register("HasRevertButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to null until a command is bound or assigned.
        /// </summary>
        public static readonly DependencyProperty RevertCommandProperty =
           DependencyProperty.Register("RevertCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public bool HasRevertButton
        {
            get
            {
                return (bool)GetValue(HasRevertButtonProperty);
            }
            set
            {
                SetValue(HasRevertButtonProperty, value);
            }
        }

        public ICommand RevertCommand
        {
            get
            {
                return (ICommand)GetValue(RevertCommandProperty);
            }
            set
            {
                SetValue(RevertCommandProperty, value);
            }
        }

        #endregion

        #region HasDeleteButton

        public static readonly DependencyProperty HasDeleteButtonProperty =
            DependencyProperty.Register("HasDeleteButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false));

        public static readonly DependencyProperty DeleteCommandProperty =
           DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public bool HasDeleteButton
        {
            get
            {
                return (bool)GetValue(HasDeleteButtonProperty);
            }
            set
            {
                SetValue(HasDeleteButtonProperty, value);
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return (ICommand)GetValue(DeleteCommandProperty);
            }
            set
            {
                SetValue(DeleteCommandProperty, value);
            }
        }

        /// <summary>
        /// Returns EffectType.None until set. The value is only stored here for the header's
        /// bindings.
        /// </summary>
        public EffectType EffectType {
            get
            {
                return (EffectType)GetValue(EffectTypeProperty);
            }
            set
            {
                SetValue(EffectTypeProperty, value);
            }
        }

        public static readonly DependencyProperty EffectTypeProperty =
            DependencyProperty.Register("EffectType", typeof(EffectType), typeof(BaseSectionHeaderControl), new PropertyMetadata(EffectType.None));

        #endregion

        #region CollapseButton control

        /// <summary>
        /// Defaults to false, so a header has no collapse button unless this is turned on.
        /// </summary>
        public static readonly DependencyProperty HasCollapseButtonProperty =
            DependencyProperty.Register("HasCollapseButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false));

        public static readonly DependencyProperty CollapseCommandProperty =
           DependencyProperty.Register("CollapseCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public bool HasCollapseButton
        {
            get
            {
                return (bool)GetValue(HasCollapseButtonProperty);
            }
            set
            {
                SetValue(HasCollapseButtonProperty, value);
            }
        }

        public ICommand CollapseCommand
        {
            get
            {
                return (ICommand)GetValue(CollapseCommandProperty);
            }
            set
            {
                SetValue(CollapseCommandProperty, value);
            }
        }

        #endregion

    }
}
