/*
 * Code-behind for a user control that offers two bindable dependency properties. SliderColor takes
 * its default from the application resources, and FreezeTypeCategory defaults to
 * FreezeType.Undefined. The constructor only loads the XAML.
 */
using InteropDependencies.Project;
using NeverTranslateNS;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFPropertiesPanel.Text
{
    public partial class TextControls : UserControl
    {
        /// <summary>
        /// The default is read once from Application.Current.Resources during static
        /// initialisation. A missing key or a non-Color value fails at the cast, and later resource
        /// changes do not alter the default.
        /// </summary>
        public static readonly DependencyProperty SliderColorProperty =
            DependencyProperty.Register(nameof(SliderColor), typeof(Color), typeof(TextControls),
                new PropertyMetadata((Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("InputPrimaryColor")]));

        public Color SliderColor
        {
            get { return (Color)GetValue(SliderColorProperty); }
            set { SetValue(SliderColorProperty, value); }
        }

        public static readonly DependencyProperty FreezeTypeCategoryProperty =
            DependencyProperty.Register(nameof(FreezeTypeCategory), typeof(FreezeType), typeof(TextControls),
                new PropertyMetadata(FreezeType.Undefined));

        public FreezeType FreezeTypeCategory
        {
            get { return (FreezeType)GetValue(FreezeTypeCategoryProperty); }
            set { SetValue(FreezeTypeCategoryProperty, value); }
        }

        public TextControls()
        {
            InitializeComponent();
        }
    }
}
