/*
 * View model for the intensity control of spotlight or pixelate callouts, exposed through
 * ISpotlightOrPixelateViewModel. UpdateProperties applies values and revert state from event args.
 * The Intensity setter forwards a changed value as a fraction, but only while the panel is ready
 * and IsUIUpdating reports false. RevertIntensityCommand asks the panel to revert the intensity
 * property with the revert setter.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System;
using InteropDependencies.Project;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// The members a view binds to for this section. The class below implements them and also
    /// supplies HistoryFreezer for IHistoryFreezerProvider.
    /// </summary>
    public interface ISpotlightOrPixelateViewModel
    {
        IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        ICommand RevertIntensityCommand { get; }
        void UpdateProperties(SpotlightOrPixelateEventArgs args);
        IHistoryFreezer HistoryFreezer { get; }
    }

    //  In this context:
    //      Callout == "creator content" or "annotation" object that's placed on top of the video in the production
    //      Spotlight/Pixelate ~= an annotation with those properties, applied to what's behind the annotation
    public class SpotlightOrPixelateViewModel : ViewModelBase, ISpotlightOrPixelateViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming it.
        /// </summary>
        public SpotlightOrPixelateViewModel(IPropertiesPanel propertiesPanel, 
            IGetPropertySetterProvider getPropertySetterProvider, 
            IPresetableAnnotationViewModel presetableAnnotationViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel, 
            IHistoryFreezer historyFreezer)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
        }

        private double _intensity;
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // The value is sent divided by 100, so 75 reaches the panel as 0.75. Both
                    // guards must pass; otherwise only the local value changes.
                    if (_propertiesPanel.IsReady && !_propertiesPanel.IsUIUpdating())
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SpotlightOrPixelate, 
                            PropertyType.AnnotationSpotlightIntensity, _intensity / 100.0, 
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                    }
                }
            }
        }

        /// <summary>
        /// Copied from the args. CanExecute of RevertIntensityCommand does not consult it.
        /// </summary>
        private bool _isIntensityRevertable;
        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        private ICommand _revertIntensityCommand;
        public ICommand RevertIntensityCommand
        {
            get
            {
                // Built on first get and kept. It reverts AnnotationSpotlightIntensity on
                // SpotlightOrPixelate callouts using the revert setter.
                return _revertIntensityCommand ??
                    (_revertIntensityCommand = new RelayCommand(() =>
                    {
                        _propertiesPanel.RevertCalloutSectionPropertyValue(
                            PropertyType.AnnotationSpotlightIntensity, 
                            CalloutType.SpotlightOrPixelate, 
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => true));
            }
        }

        /// <summary>
        /// Runs the Intensity setter without sending the incoming value back to the panel.
        /// </summary>
        public void UpdateProperties(SpotlightOrPixelateEventArgs args)
        {
            // args.Intensity goes in unscaled, in the same units the setter later divides by 100.
            Intensity = args.Intensity;
            IsIntensityRevertable = args.IsIntensityRevertable;
        }
        public IHistoryFreezer HistoryFreezer { get; }
    }
}
