/*
 * Holds the default values for the cursor, left-click and right-click effect settings, and exposes
 * commands that push those defaults back for the right-click scope, target and sound effects. Each
 * revert command reads the matching Default properties when it runs and hands them to
 * _propertiesPanel, together with the setter that GetRevertPropertySetter returns for the same
 * PropertyCategory, either as one value, as an RGB triple, or as a whole-effect dictionary through
 * RevertEffect. Helper methods build the red, green and blue key lists and default dictionaries
 * for each colored effect, and CursorEffectDoubleProperties and CursorEffectStringProperties
 * assemble from them the full set of property types to query. Click sound types are converted
 * between the ClickSoundType enum, display strings and sound file names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.ViewModel
{
	public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
	{
		#region Variables
		/// <summary>
		/// Each file name pairs with one ClickSoundType, in both directions:
		/// ConvertClickSoundTypeToString emits these names and ConvertToClickSoundEffectType
		/// compares against them, so renaming one constant changes the mapping both ways.
		/// </summary>
		private const string MouseClickSound = "mouse_click_single.wav";
		private const string LaptopClickSound = "laptop_click_single.wav";
		/// <summary>
		/// Every revert command routes its values through this panel; being readonly, it can only
		/// be assigned in a constructor or field initializer of this class.
		/// </summary>
		private readonly IPropertiesPanel _propertiesPanel;

		// Cursor effects
		public double CursorHighlightColorRedDefault { get; set; }
		public double CursorHighlightColorGreenDefault { get; set; }
		public double CursorHighlightColorBlueDefault { get; set; }
		public double CursorSpotlightColorRedDefault { get; set; }
		public double CursorSpotlightColorGreenDefault { get; set; }
		public double CursorSpotlightColorBlueDefault { get; set; }

		// Left click effects
		public double LeftClickRingsColorRedDefault { get; set; }
		public double LeftClickRingsColorGreenDefault { get; set; }
		public double LeftClickRingsColorBlueDefault { get; set; }
		public double LeftClickScopeColorRedDefault { get; set; }
		public double LeftClickScopeColorGreenDefault { get; set; }
		public double LeftClickScopeColorBlueDefault { get; set; }
		public double LeftClickTargetColorRedDefault { get; set; }
		public double LeftClickTargetColorGreenDefault { get; set; }
		public double LeftClickTargetColorBlueDefault { get; set; }

		// Right click effects
		public double RightClickRingsColorRedDefault { get; set; }
		public double RightClickRingsColorGreenDefault { get; set; }
		public double RightClickRingsColorBlueDefault { get; set; }
		public double RightClickScopeColorRedDefault { get; set; }
		public double RightClickScopeColorGreenDefault { get; set; }
		public double RightClickScopeColorBlueDefault { get; set; }
		/// <summary>
		/// Opacity, size and duration defaults are pushed unchanged as doubles by their
		/// single-value revert commands.
		/// </summary>
		public double RightClickScopeOpacityDefault { get; set; }
		public double RightClickScopeSizeDefault { get; set; }
		public double RightClickScopeDurationDefault { get; set; }
		/// <summary>
		/// Stored as a bool but never sent as one: the revert code turns true into 25.0 and false
		/// into 100.0 before passing it on.
		/// </summary>
		public bool RightClickScopeShowBeforeDefault { get; set; }
		public double RightClickTargetColorRedDefault { get; set; }
		public double RightClickTargetColorGreenDefault { get; set; }
		public double RightClickTargetColorBlueDefault { get; set; }
		public double RightClickTargetOpacityDefault { get; set; }
		public double RightClickTargetSizeDefault { get; set; }
		public double RightClickTargetRingsDefault { get; set; }
		public double RightClickTargetDurationDefault { get; set; }
		/// <summary>
		/// Same bool-to-double conversion as the scope flag: RevertRightClickTarget and
		/// RevertRightClickTargetShowBeforeCommand send 25.0 for true and 100.0 for false.
		/// </summary>
		public bool RightClickTargetShowBeforeDefault { get; set; }

		/// <summary>
		/// RightClickSoundType and RightClickSoundVolume are the current selections, used by
		/// RightPreviewClickSoundCommand, while the two Default properties feed the sound revert
		/// commands.
		/// </summary>
		public ClickSoundType RightClickSoundType { get; set; }
		public ClickSoundType RightClickSoundTypeDefault { get; set; }
		public double RightClickSoundVolume { get; set; }
		public double RightClickSoundVolumeDefault { get; set; }

		/// <summary>
		/// Every command below follows one pattern: the getter creates the RelayCommand on first
		/// access and caches it in the backing field, so later gets return the same instance, and
		/// the can-execute lambda returns true, so the command is always enabled.
		/// </summary>
		private ICommand _RevertRightClickScopeColorCommand;
		public ICommand RevertRightClickScopeColorCommand
		{
			get => _RevertRightClickScopeColorCommand
				?? (_RevertRightClickScopeColorCommand = new RelayCommand(() =>
					{
						// All three RGB components are reverted in one call, so the color never
						// passes through a state with only some channels restored.
						_propertiesPanel.ChangeEffectDoublePropertyValues(RightClickScopeColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.RightClickScopeVariant));
					},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickScopeOpacityCommand;
		public ICommand RevertRightClickScopeOpacityCommand
		{
			get => _RevertRightClickScopeOpacityCommand
				?? (_RevertRightClickScopeOpacityCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.OpacityRightScope, RightClickScopeOpacityDefault, GetRevertPropertySetter(PropertyCategory.RightClickScopeVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickScopeSizeCommand;
		public ICommand RevertRightClickScopeSizeCommand
		{
			get => _RevertRightClickScopeSizeCommand
				?? (_RevertRightClickScopeSizeCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SizeRightScope, RightClickScopeSizeDefault, GetRevertPropertySetter(PropertyCategory.RightClickScopeVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickScopeDurationCommand;
		public ICommand RevertRightClickScopeDurationCommand
		{
			get => _RevertRightClickScopeDurationCommand
				?? (_RevertRightClickScopeDurationCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DurationRightScope, RightClickScopeDurationDefault, GetRevertPropertySetter(PropertyCategory.RightClickScopeVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickScopeShowBeforeCommand;
		public ICommand RevertRightClickScopeShowBeforeCommand
		{
			get => _RevertRightClickScopeShowBeforeCommand
				?? (_RevertRightClickScopeShowBeforeCommand = new RelayCommand(() =>
				{
					// Converts the bool default to a double before sending; for example a default
					// of false sends 100.0 for ShowBeforeRightScope.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ShowBeforeRightScope, RightClickScopeShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.RightClickScopeVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetCommand;
		public ICommand RevertRightClickTargetCommand
		{
			get => _RevertRightClickTargetCommand
				?? (_RevertRightClickTargetCommand = new RelayCommand(() =>
				{
					// Reverts every setting of the target effect at once, unlike the per-property
					// target commands below.
					RevertRightClickTarget();
				},
					() =>
					{
						return true;
					}));
		}

		/// <summary>
		/// Builds one dictionary covering the whole target effect: it starts from a fresh RGB
		/// dictionary (three entries) and adds five more through the indexer, which adds a key or
		/// overwrites an existing one without throwing, giving eight entries. For example, a
		/// ShowBefore default of true puts 25.0 under ShowBeforeTarget. The effect type and the
		/// setter category are both the RightClickTargetVariant pair, and they must match.
		/// </summary>
		private void RevertRightClickTarget()
		{
			// We need to pass a dictionary with the values we want to revert to, the effect we want to revert, and the settings to revert to
			Dictionary<PropertyType, double> doublePropertyValues = RightClickTargetColorDefaultValuePairs();
			doublePropertyValues[PropertyType.OpacityTarget] = RightClickTargetOpacityDefault;
			doublePropertyValues[PropertyType.SizeTarget] = RightClickTargetSizeDefault;
			doublePropertyValues[PropertyType.RingsTarget] = RightClickTargetRingsDefault;
			doublePropertyValues[PropertyType.DurationTarget] = RightClickTargetDurationDefault;
			doublePropertyValues[PropertyType.ShowBeforeTarget] = RightClickTargetShowBeforeDefault ? 25.0 : 100.0;

			_propertiesPanel.RevertEffect(EffectType.RightClickTargetVariant, doublePropertyValues, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
		}

		private ICommand _RevertRightClickTargetColorCommand;
		public ICommand RevertRightClickTargetColorCommand
		{
			get => _RevertRightClickTargetColorCommand
				?? (_RevertRightClickTargetColorCommand = new RelayCommand(() =>
					{
						// Sends only the three color entries, leaving opacity, size, rings,
						// duration and show-before untouched.
						_propertiesPanel.ChangeEffectDoublePropertyValues(RightClickTargetColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
					},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetOpacityCommand;
		public ICommand RevertRightClickTargetOpacityCommand
		{
			get => _RevertRightClickTargetOpacityCommand
				?? (_RevertRightClickTargetOpacityCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.OpacityTarget, RightClickTargetOpacityDefault, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetSizeCommand;
		public ICommand RevertRightClickTargetSizeCommand
		{
			get => _RevertRightClickTargetSizeCommand
				?? (_RevertRightClickTargetSizeCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SizeTarget, RightClickTargetSizeDefault, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetRingsCommand;
		public ICommand RevertRightClickTargetRingsCommand
		{
			get => _RevertRightClickTargetRingsCommand
				?? (_RevertRightClickTargetRingsCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RingsTarget, RightClickTargetRingsDefault, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetDurationCommand;
		public ICommand RevertRightClickTargetDurationCommand
		{
			get => _RevertRightClickTargetDurationCommand
				?? (_RevertRightClickTargetDurationCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.DurationTarget, RightClickTargetDurationDefault, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickTargetShowBeforeCommand;
		public ICommand RevertRightClickTargetShowBeforeCommand
		{
			get => _RevertRightClickTargetShowBeforeCommand
				?? (_RevertRightClickTargetShowBeforeCommand = new RelayCommand(() =>
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ShowBeforeTarget, RightClickTargetShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.RightClickTargetVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickSoundCommand;
		public ICommand RevertRightClickSoundCommand
		{
			get => _RevertRightClickSoundCommand
				?? (_RevertRightClickSoundCommand = new RelayCommand(() =>
				{
					// Reverts volume and sound type together; see RevertRightClickSound for why
					// two dictionaries are needed.
					RevertRightClickSound();
				},
					() =>
					{
						return true;
					}));
		}

		/// <summary>
		/// The sound effect mixes a double property (volume) with a string property (sound file
		/// name), so this uses the RevertEffect overload that takes both dictionaries. The sound
		/// type default is turned into a file name by ConvertClickSoundTypeToString, so a default
		/// other than Mouse or Laptop sends an empty string.
		/// </summary>
		private void RevertRightClickSound()
		{
			// We need to pass a dictionary with the values we want to revert to, the effect we want to revert, and the settings to revert to
			Dictionary<PropertyType, double> doublePropertyValues = new Dictionary<PropertyType, double>
			{
				{ PropertyType.VolumeRightMouseClickSoundType, RightClickSoundVolumeDefault }
			};
			Dictionary<PropertyType, string> stringPropertyValues = new Dictionary<PropertyType, string>
			{
				{ PropertyType.RightClickSoundType, ConvertClickSoundTypeToString(RightClickSoundTypeDefault) }
			};
			_propertiesPanel.RevertEffect(EffectType.RightClickSoundVariant, doublePropertyValues, stringPropertyValues, GetRevertPropertySetter(PropertyCategory.RightClickSoundVariant));
		}

		private ICommand _RevertRightClickSoundTypeCommand;
		public ICommand RevertRightClickSoundTypeCommand
		{
			get => _RevertRightClickSoundTypeCommand
				?? (_RevertRightClickSoundTypeCommand = new RelayCommand(() =>
				{
					// Sound type is stored as a string property, so the enum default is converted
					// to its file name first; Mouse sends the MouseClickSound name.
					_propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.RightClickSoundType, ConvertClickSoundTypeToString(RightClickSoundTypeDefault), GetRevertPropertySetter(PropertyCategory.RightClickSoundVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RevertRightClickSoundVolumeCommand;
		public ICommand RevertRightClickSoundVolumeCommand
		{
			get => _RevertRightClickSoundVolumeCommand
				?? (_RevertRightClickSoundVolumeCommand = new RelayCommand(() =>
				{
					// Only the volume is restored; the selected sound type stays as it is.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.VolumeRightMouseClickSoundType, RightClickSoundVolumeDefault, GetRevertPropertySetter(PropertyCategory.RightClickSoundVariant));
				},
					() =>
					{
						return true;
					}));
		}

		private ICommand _RightPreviewClickSoundCommand;
		public ICommand RightPreviewClickSoundCommand
		{
			get => _RightPreviewClickSoundCommand
				?? (_RightPreviewClickSoundCommand = new RelayCommand(() =>
				{
					// Plays the current selection rather than the defaults, so the preview
					// reflects what the user has picked.
					PreviewClickSound(RightClickSoundType, RightClickSoundVolume);
				},
					() =>
					{
						return true;
					}));
		}

		#endregion Variables

		#region Static Methods
		/// <summary>
		/// Returns a new collection on each call with exactly two items, Mouse then Laptop, in that
		/// order; ClickSoundType.Custom is not offered as an option.
		/// </summary>
		private static ObservableCollection<ClickSoundBoxItem> GenerateClickSoundOptions()
		{
			ObservableCollection<ClickSoundBoxItem> toReturn = new ObservableCollection<ClickSoundBoxItem>
			{
				new ClickSoundBoxItem() { enumVal = ClickSoundType.Mouse, stringVal = ClickSoundTypeDisplayFromEnum(ClickSoundType.Mouse) },
				new ClickSoundBoxItem() { enumVal = ClickSoundType.Laptop, stringVal = ClickSoundTypeDisplayFromEnum(ClickSoundType.Laptop) }
			};

			return toReturn;
		}

		/// <summary>
		/// Maps an enum value to its localized label from the resources; any value not listed, such
		/// as Custom, falls through and returns an empty string.
		/// </summary>
		private static string ClickSoundTypeDisplayFromEnum(ClickSoundType enumVal)
		{
			string stringVal = "";
			switch (enumVal)
			{
				case ClickSoundType.Mouse:
				{
					stringVal = WPFElementsRes.Properties.Resources.IDS_Click_Mouse;
					break;
				}
				case ClickSoundType.Laptop:
				{
					stringVal = WPFElementsRes.Properties.Resources.IDS_Click_Laptop;
					break;
				}
			}
			return stringVal;
		}
		#endregion Static Methods

		#region Methods

		/// <summary>
		/// Returns the sound file name for the two built-in types and an empty string for every
		/// other value, including Custom.
		/// </summary>
		private string ConvertClickSoundTypeToString(ClickSoundType type)
		{
			switch (type)
			{
				case ClickSoundType.Mouse:
					{
						return MouseClickSound;
					}
				case ClickSoundType.Laptop:
					{
						return LaptopClickSound;
					}
				default:
					{
						return "";
					}
			}
		}

		/// <summary>
		/// Inverse of ConvertClickSoundTypeToString, using C# string equality, which is ordinal and
		/// case-sensitive. Any name that matches neither constant, including null or a differently
		/// cased name, yields Custom. Round trip example: Laptop becomes LaptopClickSound and
		/// converts back to Laptop, while Custom becomes an empty string and converts back to
		/// Custom.
		/// </summary>
		private ClickSoundType ConvertToClickSoundEffectType(string fileName)
		{
			if (fileName == MouseClickSound)
			{
				return ClickSoundType.Mouse;
			}
			else if (fileName == LaptopClickSound)
			{
				return ClickSoundType.Laptop;
			}
			else
			{
				return ClickSoundType.Custom;
			}
		}
		#endregion Methods

		/// <summary>
		/// Convenience methods that serve to stay consistent with the XAML panel.
		/// This exists for cases when a property is divided into components.
		/// </summary>
		#region Least Known
		private List<PropertyType> CursorHighlightColorComponent()
		{
			// Order is red, green, blue; CursorEffectDoubleProperties copies these lists in order,
			// so reordering here reorders the query list.
			return new List<PropertyType>
			{
				PropertyType.ColorRedCursorHighlight,
				PropertyType.ColorGreenCursorHighlight,
				PropertyType.ColorBlueCursorHighlight
			};
		}

		/// <summary>
		/// A new dictionary is built on every call, so callers such as RevertCursorHighlight can
		/// add to it without changing any shared state.
		/// </summary>
		private Dictionary<PropertyType, double> CursorHighlightColorDefaultValuePairs()
		{
			// Keys match CursorHighlightColorComponent one for one, so a component list and its
			// default dictionary always describe the same three properties.
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedCursorHighlight, CursorHighlightColorRedDefault },
				{ PropertyType.ColorGreenCursorHighlight, CursorHighlightColorGreenDefault },
				{ PropertyType.ColorBlueCursorHighlight, CursorHighlightColorBlueDefault }
			};
		}

		private List<PropertyType> CursorSpotlightColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedCursorSpotlight,
				PropertyType.ColorGreenCursorSpotlight,
				PropertyType.ColorBlueCursorSpotlight
			};
		}

		/// <summary>
		/// Same pairing as the highlight helpers, for the spotlight color keys.
		/// </summary>
		private Dictionary<PropertyType, double> CursorSpotlightColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedCursorSpotlight, CursorSpotlightColorRedDefault },
				{ PropertyType.ColorGreenCursorSpotlight, CursorSpotlightColorGreenDefault },
				{ PropertyType.ColorBlueCursorSpotlight, CursorSpotlightColorBlueDefault }
			};
		}

		private List<PropertyType> LeftClickRingsColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedLeftRings,
				PropertyType.ColorGreenLeftRings,
				PropertyType.ColorBlueLeftRings
			};
		}

		/// <summary>
		/// Paired with LeftClickRingsColorComponent; each channel maps to its own Default property.
		/// </summary>
		private Dictionary<PropertyType, double> LeftClickRingsColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedLeftRings, LeftClickRingsColorRedDefault },
				{ PropertyType.ColorGreenLeftRings, LeftClickRingsColorGreenDefault },
				{ PropertyType.ColorBlueLeftRings, LeftClickRingsColorBlueDefault }
			};
		}

		private List<PropertyType> LeftClickScopeColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedLeftScope,
				PropertyType.ColorGreenLeftScope,
				PropertyType.ColorBlueLeftScope
			};
		}

		/// <summary>
		/// Paired with LeftClickScopeColorComponent.
		/// </summary>
		private Dictionary<PropertyType, double> LeftClickScopeColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedLeftScope, LeftClickScopeColorRedDefault },
				{ PropertyType.ColorGreenLeftScope, LeftClickScopeColorGreenDefault },
				{ PropertyType.ColorBlueLeftScope, LeftClickScopeColorBlueDefault }
			};
		}

		private List<PropertyType> LeftClickTargetColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedLeftTarget,
				PropertyType.ColorGreenLeftTarget,
				PropertyType.ColorBlueLeftTarget
			};
		}

		/// <summary>
		/// Paired with LeftClickTargetColorComponent; the keys carry the Left prefix, unlike the
		/// right target keys below.
		/// </summary>
		private Dictionary<PropertyType, double> LeftClickTargetColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedLeftTarget, LeftClickTargetColorRedDefault },
				{ PropertyType.ColorGreenLeftTarget, LeftClickTargetColorGreenDefault },
				{ PropertyType.ColorBlueLeftTarget, LeftClickTargetColorBlueDefault }
			};
		}

		private List<PropertyType> RightClickRingsColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedRightRings,
				PropertyType.ColorGreenRightRings,
				PropertyType.ColorBlueRightRings
			};
		}

		/// <summary>
		/// Paired with RightClickRingsColorComponent.
		/// </summary>
		private Dictionary<PropertyType, double> RightClickRingsColorDefaultValuePairs()
		{
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedRightRings, RightClickRingsColorRedDefault },
				{ PropertyType.ColorGreenRightRings, RightClickRingsColorGreenDefault },
				{ PropertyType.ColorBlueRightRings, RightClickRingsColorBlueDefault }
			};
		}

		private List<PropertyType> RightClickScopeColorComponent()
		{
			return new List<PropertyType>
			{
				PropertyType.ColorRedRightScope,
				PropertyType.ColorGreenRightScope,
				PropertyType.ColorBlueRightScope
			};
		}

		private Dictionary<PropertyType, double> RightClickScopeColorDefaultValuePairs()
		{
			// Used directly by RevertRightClickScopeColorCommand, so these three keys are exactly
			// what that command restores.
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedRightScope, RightClickScopeColorRedDefault },
				{ PropertyType.ColorGreenRightScope, RightClickScopeColorGreenDefault },
				{ PropertyType.ColorBlueRightScope, RightClickScopeColorBlueDefault }
			};
		}

		private List<PropertyType> RightClickTargetColorComponent()
		{
			// These right target keys have no Right in their names; they are the same keys
			// RevertRightClickTarget and the right target revert commands use.
			return new List<PropertyType>
			{
				PropertyType.ColorRedTarget,
				PropertyType.ColorGreenTarget,
				PropertyType.ColorBlueTarget
			};
		}

		private Dictionary<PropertyType, double> RightClickTargetColorDefaultValuePairs()
		{
			// Returns a new dictionary each call, which lets RevertRightClickTarget add five
			// entries to it without affecting later calls.
			return new Dictionary<PropertyType, double>
			{
				{ PropertyType.ColorRedTarget, RightClickTargetColorRedDefault },
				{ PropertyType.ColorGreenTarget, RightClickTargetColorGreenDefault },
				{ PropertyType.ColorBlueTarget, RightClickTargetColorBlueDefault }
			};
		}

		/// <summary>
		/// Generates a list of double properties to pass to the API when querying for all cursor effect properties
		/// </summary>
		/// <returns>List of double properties to aquire when showing cursor effect settings</returns>
		private List<PropertyType> CursorEffectDoubleProperties()
		{
			// Builds the list in a fixed effect order: cursor highlight, spotlight, left rings,
			// left target, left scope, right rings, right target, right scope. Each color block
			// comes from its component helper, so RGB keys stay in step with the revert
			// dictionaries. Counting the additions gives 82 entries: 6, 12, 11, 13, 8, 11, 13 and
			// 8 per block.
			List<PropertyType> toReturn = new List<PropertyType>();

			foreach (PropertyType type in CursorHighlightColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityCursorHighlight);
			toReturn.Add(PropertyType.SizeCursorHighlight);
			toReturn.Add(PropertyType.OutlineThicknessCursorHighlight);

			foreach (PropertyType type in CursorSpotlightColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityCursorSpotlight);
			toReturn.Add(PropertyType.SizeCursorSpotlight);
			toReturn.Add(PropertyType.ShowBeforeCursorSpotlight);
			toReturn.Add(PropertyType.ShowOutlineCursorSpotlight);
			toReturn.Add(PropertyType.OutlineThicknessCursorSpotlight);
			toReturn.Add(PropertyType.BlurCursorSpotlight);
			// Flag-like settings such as this one and the ShowBefore entries are requested as
			// doubles along with the numeric settings.
			toReturn.Add(PropertyType.ShowDimInactiveMonitorRegions);
			toReturn.Add(PropertyType.FollowMouseAnimationDurationSpotlightEffect);
			toReturn.Add(PropertyType.FollowMouseSpotlightAnimationCornerRadius);

			foreach (PropertyType type in LeftClickRingsColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityLeftRings);
			toReturn.Add(PropertyType.SizeLeftRings);
			toReturn.Add(PropertyType.DurationLeftRings);
			toReturn.Add(PropertyType.CenterOffsetFromCursorLeftRings);
			toReturn.Add(PropertyType.TransitionInSpeed);
			toReturn.Add(PropertyType.TransitionOutSpeed);
			toReturn.Add(PropertyType.OutlineThicknessLeftRings);
			toReturn.Add(PropertyType.HoldDurationLeftRings);

			// The left target block lists its timing properties before the color components, and
			// the right target block below follows the same layout.
			toReturn.Add(PropertyType.CenterOffsetFromCursorLeftTarget);
			toReturn.Add(PropertyType.TransitionInSpeedLeftTarget);
			toReturn.Add(PropertyType.TransitionOutSpeedLeftTarget);
			toReturn.Add(PropertyType.TransitionDurationLeftTarget);
			toReturn.Add(PropertyType.HoldDurationLeftTarget);
			foreach (PropertyType type in LeftClickTargetColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityLeftTarget);
			toReturn.Add(PropertyType.SizeLeftTarget);
			toReturn.Add(PropertyType.RingsLeftTarget);
			toReturn.Add(PropertyType.DurationLeftTarget);
			toReturn.Add(PropertyType.ShowBeforeLeftTarget);

			foreach (PropertyType type in LeftClickScopeColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityLeftScope);
			toReturn.Add(PropertyType.SizeLeftScope);
			toReturn.Add(PropertyType.DurationLeftScope);
			toReturn.Add(PropertyType.ShowBeforeLeftScope);
			// The left click volume is queried as a double here, while the left sound type goes in
			// the string list.
			toReturn.Add(PropertyType.VolumeLeftMouseClickSoundType);

			foreach (PropertyType type in RightClickRingsColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityRightRings);
			toReturn.Add(PropertyType.SizeRightRings);
			toReturn.Add(PropertyType.DurationRightRings);
			toReturn.Add(PropertyType.CenterOffsetFromCursorRightRings);
			toReturn.Add(PropertyType.TransitionInSpeedRightRings);
			toReturn.Add(PropertyType.TransitionOutSpeedRightRings);
			toReturn.Add(PropertyType.OutlineThicknessRightRings);
			toReturn.Add(PropertyType.HoldDurationRightRings);

			toReturn.Add(PropertyType.CenterOffsetFromCursorRightTarget);
			toReturn.Add(PropertyType.TransitionInSpeedRightTarget);
			toReturn.Add(PropertyType.TransitionOutSpeedRightTarget);
			toReturn.Add(PropertyType.TransitionDurationRightTarget);
			toReturn.Add(PropertyType.HoldDurationRightTarget);
			foreach (PropertyType type in RightClickTargetColorComponent())
			{
				toReturn.Add(type);
			}
			// These unprefixed target keys are the right target's opacity, size, rings, duration
			// and show-before, matching the keys written by RevertRightClickTarget.
			toReturn.Add(PropertyType.OpacityTarget);
			toReturn.Add(PropertyType.SizeTarget);
			toReturn.Add(PropertyType.RingsTarget);
			toReturn.Add(PropertyType.DurationTarget);
			toReturn.Add(PropertyType.ShowBeforeTarget);

			foreach (PropertyType type in RightClickScopeColorComponent())
			{
				toReturn.Add(type);
			}
			toReturn.Add(PropertyType.OpacityRightScope);
			toReturn.Add(PropertyType.SizeRightScope);
			toReturn.Add(PropertyType.DurationRightScope);
			toReturn.Add(PropertyType.ShowBeforeRightScope);
			// The right click volume matches the key that RevertRightClickSound and
			// RevertRightClickSoundVolumeCommand write.
			toReturn.Add(PropertyType.VolumeRightMouseClickSoundType);

			return toReturn;
		}

		/// <summary>
		/// Generates a list of string properties to pass to the API when querying for all cursor effect properties
		/// </summary>
		/// <returns>List of string properties to aquire when showing cursor effect settings</returns>
		private List<PropertyType> CursorEffectStringProperties()
		{
			// Only the two click sound types are string-valued; the revert code writes
			// RightClickSoundType as a file name from ConvertClickSoundTypeToString, and
			// ConvertToClickSoundEffectType maps such names back to the enum.
			List<PropertyType> toReturn = new List<PropertyType>();
			toReturn.Add(PropertyType.LeftClickSoundType);
			toReturn.Add(PropertyType.RightClickSoundType);
			return toReturn;
		}
		#endregion
	}
}
