using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Extensions;
using WPFCommonFiles.Transitions.Data;
using WPFPropertiesPanel.DynamicProperties;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using InteropDependencies.Model;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    /// <summary>
    /// View model for a transition category
    /// </summary>
    public class TransitionCategoryItem
    {
        /// <summary>
        /// Collection of TransitionKindItems
        /// </summary>
        public ObservableCollection<TransitionKindItem> TransitionKindOptions { get; } = new ObservableCollection<TransitionKindItem>();

        /// <summary>
        /// The category this view model is based on
        /// </summary>
        public TransitionCategory CategoryVal { get; set;  }

        /// <summary>
        /// A string based on CategoryVal
        /// </summary>
        public string StringVal { get; set; }
    }

    /// <summary>
    /// View model for a transition kind
    /// </summary>
    public class TransitionKindItem
    {
        /// <summary>
        /// Command for setting the selected kind
        /// </summary>
        public ICommand SetTransitionKindSelectedCommand { get; set; }

        /// <summary>
        /// The transition this view model is based on as a string
        /// </summary>
        public string StringVal { get; set; }
    }

    /// <summary>
    /// View model for the transitions section of the properties panel
    /// </summary>
    public class TransitionsViewModel : ViewModelBase, ITransitionsViewModel
    {
        /// <summary>
        /// Contract for interaction with the backend / under the hood
        /// </summary>
        private readonly  InteropDependencies.PropertiesPanel.IPropertiesPanel _propertiesPanel;

        /// <summary>
        /// History freezer
        /// </summary>
        private readonly IHistoryFreezer _historyFreezer;

        /// <summary>
        /// The viewmodel for the color picker button
        /// </summary>
        private readonly IColorPickerStateViewModel _colorPickerStateViewModel;

        /// <summary>
        /// Factory for creating the color palettes of the color picker button
        /// </summary>
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;

        /// <summary>
        /// Maps transtion categories to strings for use in the dropdown box
        /// </summary>
        private static readonly Dictionary<TransitionCategory, string> _categoriesToString = new Dictionary<TransitionCategory, string>
        {
            { TransitionCategory.AllTransitions, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_All },
            { TransitionCategory.ThreeD, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_3D },
            { TransitionCategory.Blurs, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Blurs },
            { TransitionCategory.Divisions, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Divisions },
            { TransitionCategory.Fades, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Fades },
            { TransitionCategory.Radial, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Radial },
            { TransitionCategory.Solids, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Solids },
            { TransitionCategory.Splits, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Splits },
            { TransitionCategory.Wipes, WPFElementsRes.Properties.Resources.IDS_Transition_Cat_Wipes }
        };

        /// <summary>
        /// Constructor for the transition view model
        /// </summary>
        public TransitionsViewModel(IPropertiesPanel propertiesPanel, ITimelineSelectionState timelineSelectionState
            ,ITransitionManager transitionManager, IHistoryFreezer historyFreezer, IColorPickerStateViewModel colorPickerStateViewModel, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            // Selection state and transition manager are checked below rather than stored, because
            // they are only used inside the constructor.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _colorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            if (timelineSelectionState == null)
            {
                throw new ArgumentNullException(nameof(timelineSelectionState));
            }
            if (transitionManager == null)
            {
                throw new ArgumentNullException(nameof(transitionManager));
            }

            // Each category in use becomes one item. A category missing from _categoriesToString
            // throws KeyNotFoundException here.
            var transitionCategoriesAndKinds = transitionManager.Transitions.GroupBy(t => t.Category
                                                ,t =>t
                                                ,(transitionCategory, transitions) =>
                                                {
                                                    var categoryItem = new TransitionCategoryItem
                                                    {
                                                        StringVal = _categoriesToString[transitionCategory],
                                                        CategoryVal = transitionCategory
                                                    };
                                                    // Kinds keep the order in which the transition
                                                    // manager lists them; only the categories are
                                                    // sorted.
                                                    categoryItem.TransitionKindOptions.AddRange(transitions.Select(transition => new TransitionKindItem
                                                    {
                                                        StringVal = transition.DisplayName,
                                                        SetTransitionKindSelectedCommand = new RelayCommand(() => timelineSelectionState.TransitionName = transition.Name)
                                                    }));
                                                    return categoryItem;
                                                }).OrderBy(tgi => tgi.StringVal);

            TransitionCategoryOptions.AddRange(transitionCategoriesAndKinds);
        }

        /// <summary>
        /// Collection of TransitionCategoryItems
        /// </summary>
        public ObservableCollection<TransitionCategoryItem> TransitionCategoryOptions { get; } = new ObservableCollection<TransitionCategoryItem>();

        /// <summary>
        /// Nullable bool for storing the use trimmed content state of the transition
        /// </summary>
        private bool? _useTrimmedContent;
        public bool? UseTrimmedContent
        {
            get => _useTrimmedContent;
            set
            {
                // A null value means no single state applies; it updates the UI but is never sent
                // to the backend.
                if (_useTrimmedContent == value)
                {
                    return;
                }

                _useTrimmedContent = value;
                if (_useTrimmedContent.HasValue)
                {
                    _propertiesPanel.ChangeTransitionStyle(_useTrimmedContent.Value);
                }

                OnPropertyChanged(nameof(UseTrimmedContent));
            }
        }


        /// <summary>
        /// The reversed state of the transition as a bool or null
        /// </summary>
        private bool? _isReversed;
        public bool? IsReversed
        {
            get => _isReversed;
            set
            {
                // Null is stored and shown but not pushed, because the backend call needs a
                // definite true or false.
                if (SetProperty(ref _isReversed, value) && value.HasValue)
                {
                    _propertiesPanel.ChangeTransitionReverseFlag(value.Value);
                }
            }
        }

        /// <summary>
        /// Flag for if the use trimmed content check box is shown or not
        /// </summary>
        private bool _showUseTrimmedContentCheckBox;
        public bool ShowUseTrimmedContentCheckBox
        {
            get { return _showUseTrimmedContentCheckBox; }
            set { SetProperty(ref _showUseTrimmedContentCheckBox, value); }
        }

        /// <summary>
        /// Command for removing the transitions
        /// </summary>
        private ICommand _removeTransitionsCommand;
        public ICommand RemoveTransitionsCommand => _removeTransitionsCommand ?? (_removeTransitionsCommand = new RelayCommand(
            () => _propertiesPanel.RemoveTransitions(), () => true));

        /// <summary>
        /// Command for setting the bypass attribute values
        /// </summary>
        private ICommand _setBypassAttributeValuesCommand;
        private void SetBypassAttributeValues()
        {
            // Sends the opposite of the current state. IsBypassed is not changed here and only
            // updates when it is set from outside.
            _propertiesPanel.SetTransitionBypassAttributeValues(!IsBypassed);
        }
        
        public ICommand SetBypassAttributeValuesCommand => _setBypassAttributeValuesCommand ?? (_setBypassAttributeValuesCommand = new RelayCommand(() => SetBypassAttributeValues(), () => true));

        /// <summary>
        /// Whether the transition is bypassed or not
        /// </summary>
        private bool _isBypassed;
        public bool IsBypassed
        {
            get { return _isBypassed; }
            set { SetProperty(ref _isBypassed, value); }
        }

        public ObservableCollection<DynamicPropertyViewModel> Attributes { get; } = new ObservableCollection<DynamicPropertyViewModel>();

        public void UpdateTransitionAttributes(IEnumerable<InteropDependencies.Model.DynamicProperty> newAttributes)
        {
            // Three passes: remove attributes that are no longer present, update the ones that
            // remain, then add new ones. Names are matched without regard to case.
            foreach (var attribute in Attributes.Where(a => !newAttributes.Any(n => a.Name.Equals(n.Name, StringComparison.OrdinalIgnoreCase))).ToList())
            {
                Attributes.Remove(attribute);
            }

            foreach (var attribute in Attributes)
            {
                // If names are duplicated in newAttributes, the first match wins.
                var matches = newAttributes.Where(n => n.Name.Equals(attribute.Name, StringComparison.OrdinalIgnoreCase));
                if (matches.Any())
                {
                    attribute.Value = matches.First().Value;
                }
            }

            // The second loop only touches existing view models, so adding new ones here does not
            // change a value that was just set.
            foreach (var n in newAttributes.Where(n=>!Attributes.Any(a => a.Name.Equals(n.Name, StringComparison.OrdinalIgnoreCase))))
            {
                // The lambda captures this attribute, so an edit always sends the DynamicProperty
                // it was created from.
                Attributes.Add(new DynamicPropertyViewModel(n, () => _propertiesPanel.ChangeTransitionAttributeValue(n),()=>{ }, _historyFreezer, _colorPickerStateViewModel, _themeColorPaletteFactory));
            }
        }
    }
}
