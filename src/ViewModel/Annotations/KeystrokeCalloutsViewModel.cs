/*
 * Backs the keystroke callout section of the properties panel: a lazily built list of shape
 * choices, the selected shape, the keystroke text and three revert flags.
 * UpdateKeystrokeCalloutSectionProperties loads these from event args. Because it assigns through
 * the public setters, a changed shape or text is also sent back to IPropertiesPanel. User edits
 * through SelectedCallout and Keystrokes reach the panel under CalloutType.Keystrokes. The shape
 * revert goes through the panel, and the text revert goes through the property reverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public class KeystrokeCalloutsViewModel : ViewModelBase
	{
		/// <summary>
		/// Built on first read of KeystrokeCallouts and reused afterwards, so the shape lookups in
		/// OnLoadKeystrokeCallouts run at most once per instance.
		/// </summary>
		private readonly Lazy<List<CalloutShapeComboBoxItem>> _keystrokeCallouts;
		private CalloutShapeComboBoxItem _selectedCallout;
		private bool _isKeystrokeCalloutShapeRevertable;
		private System.Windows.Input.ICommand _revertShapeCommand;
		private string _keystrokes;
		private System.Windows.Input.ICommand _revertKeystrokeCommand;
		private bool _isKeystrokeCalloutRevertable;
		private System.Windows.Input.ICommand _revertKeystrokeCalloutCommand;
		private bool _isKeystrokeCalloutKeyRevertable;

		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IPropertyReverter _propertyReverter;

		public KeystrokeCalloutsViewModel(IPropertiesPanel propertiesPanel,
											IPropertyReverter propertyReverter,
											IPresetableAnnotationViewModel presetableAnnotationViewModel,
											ICalloutSelectionStateViewModel calloutSelectionStateViewModel)

		{
			if (propertiesPanel == null)
			{
				throw new ArgumentNullException(nameof(propertiesPanel));
			}

			if (propertyReverter == null)
			{
				throw new ArgumentNullException(nameof(propertyReverter));
			}

			if (presetableAnnotationViewModel == null)
			{
				throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
			}

			if (calloutSelectionStateViewModel == null)
			{
				throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
			}

			_propertiesPanel = propertiesPanel;
			_propertyReverter = propertyReverter;
			PresetableAnnotationViewModel = presetableAnnotationViewModel;
			CalloutSelectionStateViewModel = calloutSelectionStateViewModel;

			_keystrokeCallouts = new Lazy<List<CalloutShapeComboBoxItem>>(OnLoadKeystrokeCallouts);
		}

		public List<CalloutShapeComboBoxItem> KeystrokeCallouts => _keystrokeCallouts.Value;

		/// <summary>
		/// Turns each entry of AnnotationCollections.KeystrokeCallouts into a combo box item and
		/// keeps their order. An entry whose file name has no shape in LegacyCalloutFileToShapeMap
		/// is skipped, so the list can be shorter than the source, or empty.
		/// </summary>
		private List<CalloutShapeComboBoxItem> OnLoadKeystrokeCallouts()
		{
			var items = new List<CalloutShapeComboBoxItem>();

			foreach (var keystrokeCallout in AnnotationCollections.KeystrokeCallouts)
			{
				if (!CalloutConverter.LegacyCalloutFileToShapeMap.TryGetValue(keystrokeCallout.FileName, out var shape)) { continue; }

				items.Add(new CalloutShapeComboBoxItem(keystrokeCallout.FileName, shape, keystrokeCallout.Type));
			}

			return items;
		}

		public CalloutShapeComboBoxItem SelectedCallout
		{
			get { return _selectedCallout;}
			set
			{
				// The panel is told only when the selection really changed, is not null, and its
				// shape maps back to a file name. Setting the selection to null updates the bound
				// value but sends nothing.
				if (!SetProperty(ref _selectedCallout, value) || _selectedCallout == null || !CalloutConverter.LegacyCalloutShapeToFileMap.TryGetValue(_selectedCallout.CalloutShape, out string filename)) { return; }

				_propertiesPanel.ChangeCalloutType(CalloutType.Keystrokes, filename, _selectedCallout.Type);
			}
		}

		public bool IsKeystrokeCalloutShapeRevertable
		{
			get { return _isKeystrokeCalloutShapeRevertable; }
			set { SetProperty(ref _isKeystrokeCalloutShapeRevertable, value); }
		}

		public System.Windows.Input.ICommand RevertShapeCommand
		{
			// Created on first read; the same command instance is returned on later reads.
			get { return _revertShapeCommand ?? (_revertShapeCommand = new RelayCommand(()=> { _propertiesPanel.RevertCalloutShape(CalloutType.Keystrokes);})); }
		}

		public string Keystrokes
		{
			get { return _keystrokes; }
			set
			{
				// Text that is unchanged is not resent to the panel.
				if (!SetProperty(ref _keystrokes, value)) return;

				_propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Keystrokes,
					PropertyType.CalloutKeystrokeStrokeText,
					_keystrokes);
			}
		}

		public System.Windows.Input.ICommand RevertKeystrokeCommand
		{
			get { return _revertKeystrokeCommand ?? (_revertKeystrokeCommand = new RelayCommand(() => {_propertyReverter.RevertCalloutProperty(PropertyType.CalloutKeystrokeStrokeText, CalloutType.Keystrokes); } )); }
		}

		public bool IsKeystrokeCalloutRevertable
		{
			get { return _isKeystrokeCalloutRevertable; }
			set { SetProperty(ref _isKeystrokeCalloutRevertable, value); }
		}

		public bool IsKeystrokeCalloutKeyRevertable
		{
			get { return _isKeystrokeCalloutKeyRevertable; }
			set { SetProperty(ref _isKeystrokeCalloutKeyRevertable, value); }
		}

		/// <summary>
		/// Refreshes the section from the current keystroke callout. KeystrokeStyle.None clears
		/// both the selection and the text.
		/// </summary>
		public void UpdateKeystrokeCalloutSectionProperties(KeystrokeCalloutEventArgs args)
		{
			// Picks the first item whose file name maps to the args' key style. If none matches,
			// FirstOrDefault yields null and the selection is cleared.
			SelectedCallout = args.KeyStyle == KeystrokeStyle.None ? null : KeystrokeCallouts.FirstOrDefault(x => CalloutConverter.FilenametoKeystyleMap[x.CalloutFileName] == args.KeyStyle);
			Keystrokes = args.KeyStyle == KeystrokeStyle.None ? string.Empty : args.Key;
			IsKeystrokeCalloutShapeRevertable = args.IsShapeRevertable;
			IsKeystrokeCalloutKeyRevertable = args.IsKeyRevertable;
			// Set when either part can be reverted: a revertable shape with a non-revertable key
			// still gives true.
			IsKeystrokeCalloutRevertable = args.IsKeyRevertable || args.IsShapeRevertable;
		}

		public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel {get;}

		public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get;}
	}
}
