/*
 * Holds the properties panel's view of what is selected on the timeline: flags for media, quiz,
 * marker, transition and group selections, plus counts of effects and behaviors keyed by
 * EffectDef. Callers push new state through the flag setters and the Update...SelectionProperties
 * methods. Each setter re-raises the derived properties that read it, such as MediaSelected,
 * NothingSelected or AnyQuizSelected. The effect and behavior updates also raise
 * SelectionStateUpdated once their data is replaced. A transition name change is sent to the
 * properties panel, and a FocusOnMarkerNameEvent subscription focuses the name of a lone selected
 * marker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Transitions.Data;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFSharedFiles.Extensions;

namespace WPFPropertiesPanel.SelectionLogic
{
	public class TimelineSelectionState : ViewModelBase, ITimelineSelectionState
	{
		#region Private Members

		private readonly ICalloutSelectionStateViewModel _calloutSelectionStateViewModel;
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IEventAggregator _eventAggregator;

		private bool _annotationSelected;
		private bool _audioMediaSelected;
		private bool _visualMediaSelected;
		private bool _cursorPathEffectOnlySelected;
		private bool _unsupportedMediaSelected;
		private bool _placeholderMediaSelected;
		private bool _mediaWithQuickPropertiesSelected;
		private bool _multiselect;
		private bool _showAllEffectsOnMedia;

		/// <summary>
		/// Maps each effect definition to a count, which NumEffectsWithName returns. A non-empty
		/// map makes EffectSelected true.
		/// </summary>
		private Dictionary<EffectDef, int> EffectsSelected { get; } = new Dictionary<EffectDef, int>();
		/// <summary>
		/// Fallback counts, read by NumEffectsWithName only when the effect is not found in
		/// EffectsSelected.
		/// </summary>
		private Dictionary<EffectDef, int> EffectsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();
		public ObservableCollection<EffectDef> EffectsInSelection { get; } = new ObservableCollection<EffectDef>();

		/// <summary>
		/// These play the same roles as the two effect maps, for behaviors: BehaviorsSelected
		/// drives BehaviorSelected, and both maps feed NumBehaviorsWithName.
		/// </summary>
		private Dictionary<EffectDef, int> BehaviorsSelected { get; } = new Dictionary<EffectDef, int>();
		private Dictionary<EffectDef, int> BehaviorsOnSelectedMedia { get; } = new Dictionary<EffectDef, int>();

		private bool _unsupportedEffectInSelection;

		private string _transitionName;
		private Transition _transition;
		private bool _transitionSelected;

		private bool _markerSelected;
		public ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers { get; } = new ObservableCollection<PropertiesPanelMarkerViewModel>();

		private bool _singleQuizSelected;
		private bool _multipleQuizzesSelected;
		private bool _blockedQuizSelected;

		private bool _groupSelected;

		#endregion

		#region Construction

		public TimelineSelectionState(ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
			IPropertiesPanel propertiesPanel,
			IEventAggregator eventAggregator)
		{
			if (calloutSelectionStateViewModel == null)
			{
				throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
			}
			_calloutSelectionStateViewModel = calloutSelectionStateViewModel;

			if (propertiesPanel == null)
			{
				throw new ArgumentNullException(nameof(propertiesPanel));
			}
			_propertiesPanel = propertiesPanel;

			if (eventAggregator == null)
			{
				throw new ArgumentNullException(nameof(eventAggregator));
			}
			_eventAggregator = eventAggregator;

			// The subscription is made once here; FocusMarkerName then runs each time the event is
			// published.
			_eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(FocusMarkerName);
		}

		#endregion

		#region Public Events

		public event EventHandler SelectionStateUpdated;

		#endregion

		#region Model MediaSelectionArgs

		/// <summary>
		/// Derived from the other flags and counts, so it raises no change of its own; setters and
		/// the update methods call UpdateNothingSelected instead. GroupSelected and
		/// MediaWithQuickPropertiesSelected take no part in it.
		/// </summary>
		public bool NothingSelected => !MediaSelected && !EffectSelected && !BehaviorSelected && !TransitionSelected &&
			!AnyQuizSelected && !MarkerSelected;

		public void UpdateNothingSelected()
		{
			OnPropertyChanged(nameof(NothingSelected));
		}

		public bool MediaSelected => AnnotationSelected || UnsupportedMediaSelected || VisualMediaSelected ||
			AudioMediaSelected || PlaceholderMediaSelected || CursorPathEffectOnlySelected;

		public bool EffectSelected => EffectsSelected.Count > 0;
		public bool BehaviorSelected => BehaviorsSelected.Count > 0;
		public bool ShowBehaviorsPanel => BehaviorSelected;

		public void UpdateShowBehaviorsPanel()
		{
			OnPropertyChanged(nameof(ShowBehaviorsPanel));
		}

		/// <summary>
		/// Behaviors take precedence over effects. With one effect and one behavior selected,
		/// ShowBehaviorsPanel is true and ShowEffectsPanel is false.
		/// </summary>
		public bool ShowEffectsPanel => EffectSelected && !BehaviorSelected;

		public void UpdateShowEffectsPanel()
		{
			OnPropertyChanged(nameof(ShowEffectsPanel));
		}

		public bool AnnotationSelected
		{
			get { return _annotationSelected; }
			set
			{
				if (SetProperty(ref _annotationSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		public bool AudioMediaSelected
		{
			get { return _audioMediaSelected; }
			set
			{
				if (SetProperty(ref _audioMediaSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		public bool VisualMediaSelected
		{
			get { return _visualMediaSelected; }
			set
			{
				if (SetProperty(ref _visualMediaSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		/// <summary>
		/// Like the other media flags, this one raises MediaSelected and NothingSelected.
		/// </summary>
		public bool CursorPathEffectOnlySelected
		{
			get { return _cursorPathEffectOnlySelected; }
			set
			{
				if (SetProperty(ref _cursorPathEffectOnlySelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		public bool UnsupportedMediaSelected
		{
			get { return _unsupportedMediaSelected; }
			set
			{
				if (SetProperty(ref _unsupportedMediaSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		public bool PlaceholderMediaSelected
		{
			get { return _placeholderMediaSelected; }
			set
			{
				if (SetProperty(ref _placeholderMediaSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		public bool MediaWithQuickPropertiesSelected
		{
			get { return _mediaWithQuickPropertiesSelected; }
			set
			{
				if (SetProperty(ref _mediaWithQuickPropertiesSelected, value))
				{
					OnPropertyChanged(nameof(MediaSelected));
					OnPropertyChanged(nameof(NothingSelected));
				}
			}
		}

		#endregion

		#region Model Effect SelectionArgs

		public bool Multiselect
		{
			get { return _multiselect; }
			set {SetProperty(ref _multiselect, value);}
		}

		/// <summary>
		/// Read straight from the callout selection state on each get; this class raises no change
		/// notification for it.
		/// </summary>
		public bool TextOnlyCalloutSelected => _calloutSelectionStateViewModel.TextOnlyCalloutSelected;

		public bool ShowAllEffectsOnMedia
		{
			get { return _showAllEffectsOnMedia; }
			set { SetProperty(ref _showAllEffectsOnMedia, value); }
		}

		/// <summary>
		/// Takes the first entry whose ModelName matches, checking EffectsSelected before
		/// EffectsOnSelectedMedia. With {Blur: 2} selected and {Blur: 5} on media it returns 2, and
		/// with no match in either map it returns 0. A missed lookup yields a default pair whose
		/// Key is null, which is what the checks test.
		/// </summary>
		public int NumEffectsWithName(string effectModelName)
		{
			var selectedResult = EffectsSelected.FirstOrDefault(kvPair => kvPair.Key.ModelName == effectModelName);
			if (selectedResult.Key != null)
			{
				return selectedResult.Value;
			}

			var mediaResults = EffectsOnSelectedMedia.FirstOrDefault(kvPair => kvPair.Key.ModelName == effectModelName);
			if (mediaResults.Key != null)
			{
				return mediaResults.Value;
			}

			return 0;
		}

		/// <summary>
		/// Same lookup as NumEffectsWithName, over BehaviorsSelected and then
		/// BehaviorsOnSelectedMedia.
		/// </summary>
		public int NumBehaviorsWithName(string behaviorModelName)
		{
			var selectedResult = BehaviorsSelected.FirstOrDefault(kvPair => kvPair.Key.ModelName == behaviorModelName);
			if (selectedResult.Key != null)
			{
				return selectedResult.Value;
			}

			var mediaResults = BehaviorsOnSelectedMedia.FirstOrDefault(kvPair => kvPair.Key.ModelName == behaviorModelName);
			if (mediaResults.Key != null)
			{
				return mediaResults.Value;
			}

			return 0;
		}

		public bool UnsupportedEffectInSelection
		{
			get { return _unsupportedEffectInSelection; }
			set {SetProperty(ref _unsupportedEffectInSelection, value);}
		}

		/// <summary>
		/// EffectsSelected is refilled before the panel and NothingSelected notifications, since
		/// those getters read its count. EffectsInSelection is cleared and refilled only when its
		/// contents differ from args, so an unchanged selection causes no collection change events.
		/// SelectionStateUpdated fires last, after every field reflects args.
		/// </summary>
		public void UpdateEffectSelectionProperties(EffectSelectionArgs args)
		{
			EffectsSelected.Clear();
			EffectsSelected.AppendDictionary(args.EffectsSelected);

			UpdateShowEffectsPanel();
			UpdateShowBehaviorsPanel();
			UpdateNothingSelected();

			EffectsOnSelectedMedia.Clear();
			EffectsOnSelectedMedia.AppendDictionary(args.EffectsOnSelectedMedia);

			if (!EffectsInSelection.IsSameCollection(args.EffectsInSelection))
			{
				EffectsInSelection.Clear();
				EffectsInSelection?.AddRange(args.EffectsInSelection);
			}
			UnsupportedEffectInSelection = args.UnsupportedEffectInSelection;

			SelectionStateUpdated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Mirrors UpdateEffectSelectionProperties for behaviors and leaves the effect maps and
		/// EffectsInSelection untouched.
		/// </summary>
		public void UpdateBehaviorSelectionProperties(EffectSelectionArgs args)
		{
			BehaviorsSelected.Clear();
			BehaviorsSelected.AppendDictionary(args.BehaviorsSelected);

			UpdateShowEffectsPanel();
			UpdateShowBehaviorsPanel();
			UpdateNothingSelected();

			BehaviorsOnSelectedMedia.Clear();
			BehaviorsOnSelectedMedia.AppendDictionary(args.BehaviorsOnSelectedMedia);

			SelectionStateUpdated?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Model Transition SelectionArgs

		public string TransitionName
		{
			get { return _transitionName; }
			set
			{
				if (SetProperty(ref _transitionName, value))
				{
					// Only an actual change reaches the properties panel, so setting the same name
					// again sends nothing.
					_propertiesPanel.ChangeTransitionName(value);
				}
			}
		}

		public Transition Transition
		{
			get { return _transition; }
			set {SetProperty(ref _transition, value);}
		}

		public bool TransitionSelected
		{
			get { return _transitionSelected; }
			set
			{
				if (SetProperty(ref _transitionSelected, value))
				{
					UpdateNothingSelected();
				}
			}
		}

		#endregion

		#region Model Marker SelectionArgs

		/// <summary>
		/// A change here raises NothingSelected through UpdateNothingSelected, as
		/// TransitionSelected does.
		/// </summary>
		public bool MarkerSelected
		{
			get { return _markerSelected; }
			set
			{
				if (SetProperty(ref _markerSelected, value))
				{
					UpdateNothingSelected();
				}
			}
		}

		#endregion

		#region Model Quiz SelectionArgs

		/// <summary>
		/// True if any of the three quiz flags is set; each flag's setter re-raises this property.
		/// </summary>
		public bool AnyQuizSelected => SingleQuizSelected || MultipleQuizzesSelected || BlockedQuizSelected;

		public bool SingleQuizSelected
		{
			get { return _singleQuizSelected; }
			set
			{
				if (SetProperty(ref _singleQuizSelected, value))
				{
					OnPropertyChanged(nameof(AnyQuizSelected));
					UpdateNothingSelected();
				}
			}
		}

		public bool MultipleQuizzesSelected
		{
			get { return _multipleQuizzesSelected; }
			set
			{
				if (SetProperty(ref _multipleQuizzesSelected, value))
				{
					OnPropertyChanged(nameof(AnyQuizSelected));
					UpdateNothingSelected();
				}
			}
		}

		public bool BlockedQuizSelected
		{
			get { return _blockedQuizSelected; }
			set
			{
				if (SetProperty(ref _blockedQuizSelected, value))
				{
					OnPropertyChanged(nameof(AnyQuizSelected));
					UpdateNothingSelected();
				}
			}
		}

		/// <summary>
		/// BlockedQuizSelected is set first because the SingleQuizSelected line reads it. For
		/// example, one blocked quiz gives Single false and Multiple false, while three quizzes
		/// give Multiple true whether or not they are blocked.
		/// </summary>
		public void UpdateQuizSelectionProperties(QuizSelectionArgs args)
		{
			BlockedQuizSelected = args.IsSelectedQuizBlocked;
			// If a quiz can't be selected, don't display as single selected
			SingleQuizSelected = !BlockedQuizSelected && args.NumQuizzesSelected == 1;
			MultipleQuizzesSelected = args.NumQuizzesSelected > 1;
		}

		#endregion

		#region Event Used to update selection state when a marker property is edited

		/// <summary>
		/// Does nothing unless exactly one marker is selected, so with zero or several markers the
		/// event is ignored.
		/// </summary>
		private void FocusMarkerName()
		{
			if (SelectedMarkers.Count == 1)
			{
				SelectedMarkers[0].IsMarkerNameFocused = true;
			}
		}

		#endregion

		public bool GroupSelected
		{
			get{return _groupSelected;}
			set{SetProperty(ref _groupSelected, value);}
		}
	}
}
