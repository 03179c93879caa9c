/*
 * Backs the noise removal audio effect's controls: sensitivity, amount and training type, each
 * with a flag telling whether it can be reverted, plus commands that revert one property or all
 * three. Setters send a changed value to the properties panel, and the training type goes as the
 * editor's string name. UpdateNoiseTrainingType and UpdateRevertableProperties carry state the
 * other way, from the editor into this view model, without sending anything back. Commands are
 * created on first read and then reused. Revert calls use the provider's revert setter rather than
 * the effect setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class NoiseRemovalViewModel : ViewModelBase, INoiseRemovalViewModel
    {
        /// <summary>
        /// The editor's names of the training types.
        /// </summary>
        private const string AnalyzedTraining = "analyzed";
        /// <summary>
        /// Any incoming name other than AnalyzedTraining is read as the default type, so only the
        /// analyzed string needs an exact match.
        /// </summary>
        private const string DefaultTraining = "default";

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _sensitivity;
        private bool _isSensitivityRevertable;
        private double _amount;
        private bool _isAmountRevertable;
        private NoiseTrainingType _noiseTrainingType;
        private bool _isNoiseTrainingTypeRevertable;
        private ICommand _revertAllCommand;
        private ICommand _revertSensitivityCommand;
        private ICommand _revertAmountCommand;
        private ICommand _analyzedTrainingCommand;
        private ICommand _revertAnalyzedTrainingCommand;

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public NoiseRemovalViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectCollections.NoiseRemovalDef);
        }

        public double Sensitivity
        {
            get
            {
                return _sensitivity;
            }
            set
            {
                if (SetProperty(ref _sensitivity, value, nameof(Sensitivity)))
                {
                    // Only a real change reaches the panel, because SetProperty returns false when
                    // the value is the same.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.NoiseRemovalSensitivity, _sensitivity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsSensitivityRevertable
        {
            get
            {
                return _isSensitivityRevertable;
            }
            set
            {
                // Revertable flags are only stored and notified; they send nothing to the panel.
                SetProperty(ref _isSensitivityRevertable, value, nameof(IsSensitivityRevertable));
            }
        }

        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if (SetProperty(ref _amount, value, nameof(Amount)))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.NoiseRemovalAmount, _amount, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsAmountRevertable
        {
            get
            {
                return _isAmountRevertable;
            }
            set
            {
                SetProperty(ref _isAmountRevertable, value, nameof(IsAmountRevertable));
            }
        }

        public NoiseTrainingType NoiseTrainingType
        {
            get
            {
                return _noiseTrainingType;
            }
            set
            {
                if (SetProperty(ref _noiseTrainingType, value, nameof(NoiseTrainingType)))
                {
                    // The enum is sent as text: Analyzed becomes "analyzed", and every other
                    // value, Default included, becomes "default".
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.NoiseRemovalTrainingType,
                                                                     _noiseTrainingType == NoiseTrainingType.Analyzed ? AnalyzedTraining : DefaultTraining,
                                                                     _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsNoiseTrainingTypeRevertable
        {
            get
            {
                return _isNoiseTrainingTypeRevertable;
            }
            // Private, so within this class only UpdateRevertableProperties changes it.
            private set
            {
                SetProperty(ref _isNoiseTrainingTypeRevertable, value, nameof(IsNoiseTrainingTypeRevertable));
            }
        }

        /// <summary>
        /// Lists all three noise removal properties, so one call asks the panel to revert the whole
        /// effect, keyed by its model name.
        /// </summary>
        private void RevertAll()
        {
            var revertablePropertyTypes = new List<PropertyType>
            {
                PropertyType.NoiseRemovalSensitivity,
                PropertyType.NoiseRemovalAmount,
                PropertyType.NoiseRemovalTrainingType,
            };

            _propertiesPanel.RevertEffect(EffectCollections.NoiseRemovalDef.ModelName, revertablePropertyTypes,
                                          _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Used by the three single-property revert commands; each passes the property type it
        /// stands for.
        /// </summary>
        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertAllCommand
        {
            // Made on first read, so bindings that read the property more than once get the same
            // command instance.
            get { return _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll)); }
        }

        public ICommand RevertSensitivityCommand
        {
            get { return _revertSensitivityCommand ?? (_revertSensitivityCommand = new RelayCommand(() => RevertProperty(PropertyType.NoiseRemovalSensitivity))); }
        }

        public ICommand RevertAmountCommand
        {
            get { return _revertAmountCommand ?? (_revertAmountCommand = new RelayCommand(() => RevertProperty(PropertyType.NoiseRemovalAmount))); }
        }

        public ICommand AnalyzedTrainingCommand
        {
            // Sets NoiseTrainingType through its setter, so choosing analyzed training is sent to
            // the panel; if it is already Analyzed, nothing is sent.
            get { return _analyzedTrainingCommand ?? (_analyzedTrainingCommand = new RelayCommand(() => NoiseTrainingType = NoiseTrainingType.Analyzed)); }
        }

        public ICommand RevertAnalyzedTrainingCommand
        {
            get { return _revertAnalyzedTrainingCommand ?? (_revertAnalyzedTrainingCommand = new RelayCommand(() => RevertProperty(PropertyType.NoiseRemovalTrainingType))); }
        }

        /// <summary>
        /// From the editor: stores the type without sending it back.
        /// </summary>
        public void UpdateNoiseTrainingType(string noiseTrainingName)
        {
            // Goes straight to SetProperty on the field instead of the public setter, so the view
            // is still notified of a change but ChangeEffectStringPropertyValue is not called; a
            // null or unknown name gives Default.
            SetProperty(ref _noiseTrainingType, noiseTrainingName == AnalyzedTraining ? NoiseTrainingType.Analyzed : NoiseTrainingType.Default,
                        nameof(NoiseTrainingType));
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Copied to a list so the incoming sequence is enumerated once, not once per Contains.
            var revertableList = revertableProperties.ToList();
            // A type missing from the list clears its flag, so an empty sequence marks all three
            // as not revertable.
            IsSensitivityRevertable = revertableList.Contains(PropertyType.NoiseRemovalSensitivity);
            IsAmountRevertable = revertableList.Contains(PropertyType.NoiseRemovalAmount);
            IsNoiseTrainingTypeRevertable = revertableList.Contains(PropertyType.NoiseRemovalTrainingType);
        }
    }
}
