/*
 * View model for one quiz question, addressed in the panel by QuestionIndex. Most setters follow
 * one pattern: skip an unchanged value, store it, push it to IPropertiesPanel with the question
 * index (plus true for correct-answer or false for incorrect-answer feedback), then raise change
 * notifications for it and its derived flags. Answers live in QuestionAnswers, which may end with
 * an add-answer placeholder kept in place by EnsureAddAnswerItem. Move and reorder operations
 * change the panel and then ask PropertiesPanelViewModel to renotify every question. Since every
 * write uses the stored index, it must match the question's position in the panel.
 */
using System.Collections.ObjectModel;
using InteropDependencies.PropertiesPanel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;

namespace WPFPropertiesPanel.ViewModel
{
    [DebuggerDisplay("Q: {QuestionText}; Answers = {QuestionAnswers.Count}")]
    public class QuizQuestion : DragAndDropBaseVM
    {
        /// <summary>
        /// Receives every edit; the panel view model supplies the question count, MaxAnswers and
        /// NotifyAllQuestions.
        /// </summary>
        readonly IPropertiesPanel _propertiesPanel;
        PropertiesPanelViewModel _PropertiesPanelVM;
        int _QuestionIndex;
        /// <summary>
        /// The setter raises no change notification and writes nothing to the panel; later writes
        /// go to the new index, while bound move states refresh only when UpdateQuestion runs.
        /// </summary>
        public int QuestionIndex
        {
            get { return _QuestionIndex; }
            set { _QuestionIndex = value; }
        }



        bool _IsQuestionTextFocused;
        /// <summary>
        /// Local view state only; nothing is written to the panel.
        /// </summary>
        public bool IsQuestionTextFocused
        {
            get => _IsQuestionTextFocused;
            set => SetProperty(ref _IsQuestionTextFocused, value);
        }
        /// <summary>
        /// Static, so one value is shared by all questions; it is fetched from the panel by
        /// whichever instance reads it first, and fetched again on each read while the cached value
        /// stays zero or below.
        /// </summary>
        static int _nMaxQuestionTextLength;
        public int MaxQuestionTextLength
        {
            get
            {
                if (_nMaxQuestionTextLength <= 0)
                {
                    _nMaxQuestionTextLength = _propertiesPanel.GetMaxQuestionTextLength();
                }

                return _nMaxQuestionTextLength;
            }
        }

        ICommand _DeleteQuizQuestionCommand;
        /// <summary>
        /// Mirrors QuestionText; the QuestionText setter raises change for both.
        /// </summary>
        public string QuestionTitle
        {
            get => QuestionText;
        }
        /// <summary>
        /// Deletes by index in the panel only; this object is not removed from any collection here.
        /// </summary>
        private void DeleteQuizQuestion()
        {
            _propertiesPanel.DeleteQuizQuestion(QuestionIndex);
        }
        public ICommand DeleteQuizQuestionCommand => _DeleteQuizQuestionCommand ?? (_DeleteQuizQuestionCommand = new RelayCommand(DeleteQuizQuestion, () => { return true; }));


        ICommand _CollapseQuizQuestionPanelCommand;
        bool _PanelIsCollapsed;
        /// <summary>
        /// A changed value is written to the panel before the change notification is raised.
        /// </summary>
        public bool PanelIsCollapsed
        {
            get => _PanelIsCollapsed;
            set
            {
                if (_PanelIsCollapsed != value)
                {
                    _PanelIsCollapsed = value;
                    _propertiesPanel.ChangeQuestionIsCollapsed(_QuestionIndex, _PanelIsCollapsed);
                    OnPropertyChanged(nameof(PanelIsCollapsed));
                }
            }
        }
        private void CollapseQuizQuestionPanel()
        {
            PanelIsCollapsed = !PanelIsCollapsed;
        }
        public ICommand CollapseQuizQuestionPanelCommand => _CollapseQuizQuestionPanelCommand ?? (_CollapseQuizQuestionPanelCommand = new RelayCommand(CollapseQuizQuestionPanel, () => { return true; }));

        /// <summary>
        /// False for the first question, so the up command cannot run at index 0.
        /// </summary>
        public bool CanMoveQuestionUp
        {
            get { return QuestionIndex > 0; }
        }
        /// <summary>
        /// Only swaps in the panel; this instance's QuestionIndex is not changed here, and
        /// NotifyAllQuestions is relied on to refresh every question afterwards.
        /// </summary>
        protected void MoveQuestionUp()
        {
            _propertiesPanel.SwapQuestionIndex(QuestionIndex, QuestionIndex - 1);
            _PropertiesPanelVM.NotifyAllQuestions();
        }
        ICommand _MoveQuestionUpCommand;
        public ICommand MoveQuestionUpCommand => _MoveQuestionUpCommand ?? (_MoveQuestionUpCommand = new RelayCommand(() => MoveQuestionUp(), () => CanMoveQuestionUp));

        /// <summary>
        /// With 3 questions, index 2 gives 3 &lt; 3, so the last question cannot move down.
        /// </summary>
        public bool CanMoveQuestionDown
        {
            get { return QuestionIndex + 1 < _PropertiesPanelVM.Questions.Count; }
        }
        protected void MoveQuestionDown()
        {
            _propertiesPanel.SwapQuestionIndex(QuestionIndex, QuestionIndex + 1);
            _PropertiesPanelVM.NotifyAllQuestions();
        }
        ICommand _MoveQuestionDownCommand;
        public ICommand MoveQuestionDownCommand => _MoveQuestionDownCommand ?? (_MoveQuestionDownCommand = new RelayCommand(() => MoveQuestionDown(), () => CanMoveQuestionDown));

        public bool HasMultipleQuestions
        {
            get { return _PropertiesPanelVM.Questions.Count > 1; }
        }

        /// <summary>
        /// Builds a new collection with the same four types in the same order on each read.
        /// </summary>
        public ObservableCollection<QuestionType> QuestionTypes
        {
            get
            {
                return new ObservableCollection<QuestionType>() { QuestionType.MultipleChoice, QuestionType.FillInTheBlank, QuestionType.Poll, QuestionType.TrueFalse };
            }
        }

        QuestionType _SelectedQuestionType;
        public QuestionType SelectedQuestionType
        {
            get
            {
                return _SelectedQuestionType;
            }
            set
            {
                // A changed type is written to the panel first, then answers are trimmed locally.
                if (_SelectedQuestionType != value)
                {
                    _SelectedQuestionType = value;
                    _propertiesPanel.ChangeQuestionType(_QuestionIndex, _SelectedQuestionType);

                    // Need to remove answers when changing question types
                    if (_QuestionAnswers != null)
                    {
                        // Walks backward so RemoveAt does not shift answers not yet checked. Index
                        // 0 is kept when its text is the default, the last item is kept when it is
                        // the add-answer placeholder, and everything else is removed; e.g.
                        // [default, A, B, add] becomes [default, add]. Each removal also
                        // renotifies all answers.
                        for (int i = _QuestionAnswers.Count; i-- > 0;)
                        {
                            bool bIsValid = true;

                            if (i == 0 && _QuestionAnswers[0].HasDefaultAnswerText)
                            {
                                bIsValid = false;
                            }
                            else if (i == _QuestionAnswers.Count - 1 && _QuestionAnswers[i].IsAddAnswerItem)
                            {
                                bIsValid = false;
                            }

                            if (bIsValid)
                            {
                                RemoveIndex(i);
                            }
                        }
                    }


                    // The derived type flags are re-raised so bindings that depend on the question
                    // type update together.
                    OnPropertyChanged(nameof(SelectedQuestionType));
                    OnPropertyChanged(nameof(IsMCQuestion));
                    OnPropertyChanged(nameof(IsFITBQuestion));
                    OnPropertyChanged(nameof(IsTFQuestion));
                    OnPropertyChanged(nameof(IsGradeable));
                }
            }
        }

        public bool IsMCQuestion
        {
            get
            {
                return SelectedQuestionType == QuestionType.MultipleChoice;
            }
        }

        public bool IsFITBQuestion
        {
            get
            {
                return SelectedQuestionType == QuestionType.FillInTheBlank;
            }
        }

        public bool IsTFQuestion
        {
            get
            {
                return SelectedQuestionType == QuestionType.TrueFalse;
            }
        }

        /// <summary>
        /// Poll, and any type not listed here, is not gradeable.
        /// </summary>
        public bool IsGradeable
        {
            get
            {
                return IsMCQuestion || IsFITBQuestion || IsTFQuestion;
            }
        }

        string _QuestionText;
        public string QuestionText
        {
            get
            {
                return _QuestionText;
            }
            set
            {
                // The new text is written by QuestionIndex; QuestionTitle is notified as well
                // because it reads this value.
                if (_QuestionText != value)
                {
                    _QuestionText = value;
                    _propertiesPanel.ChangeQuestionText(QuestionIndex, _QuestionText);

                    OnPropertyChanged(nameof(QuestionText));
                    OnPropertyChanged(nameof(QuestionTitle));
                }
            }
        }

        public bool DisplayFeedback
        {
            get
            {
                return _DisplayFeedback;
            }
            set
            {
                // The backing field is declared below; a changed value is written to the panel
                // before notification.
                if (_DisplayFeedback != value)
                {
                    _DisplayFeedback = value;
                    _propertiesPanel.ChangeQuestionDisplaysFeedback(_QuestionIndex, _DisplayFeedback);
                    OnPropertyChanged(nameof(DisplayFeedback));
                }
            }
        }

        private bool _DisplayFeedback;

        string _CorrectFeedback;
        public string CorrectFeedback
        {
            get
            {
                return _CorrectFeedback;
            }
            set
            {
                // True selects the correct-answer feedback in the panel; the incorrect-answer
                // properties pass false.
                if (_CorrectFeedback != value)
                {
                    _CorrectFeedback = value;
                    _propertiesPanel.ChangeQuestionFeedbackText(_QuestionIndex, true, _CorrectFeedback);
                    OnPropertyChanged(nameof(CorrectFeedback));
                }
            }
        }

        FeedbackActionType _CorrectFeedbackAction;
        public FeedbackActionType CorrectFeedbackAction
        {
            get
            {
                return _CorrectFeedbackAction;
            }
            set
            {
                // All four action flags are re-raised so exactly one of them reads true for the
                // new action.
                if (_CorrectFeedbackAction != value)
                {
                    _CorrectFeedbackAction = value;
                    _propertiesPanel.ChangeQuestionFeedbackAction(_QuestionIndex, true, _CorrectFeedbackAction);

                    OnPropertyChanged(nameof(CorrectFeedbackAction));
                    OnPropertyChanged(nameof(CorrectFeedbackIsContinue));
                    OnPropertyChanged(nameof(CorrectFeedbackIsGoToUrl));
                    OnPropertyChanged(nameof(CorrectFeedbackIsJumpToTime));
                    OnPropertyChanged(nameof(CorrectFeedbackIsJumpToMarker));
                }
            }
        }

        public bool CorrectFeedbackIsContinue
        {
            get
            {
                return CorrectFeedbackAction == FeedbackActionType.Continue;
            }
        }

        public bool CorrectFeedbackIsGoToUrl
        {
            get
            {
                return CorrectFeedbackAction == FeedbackActionType.GoToUrl;
            }
        }

        public bool CorrectFeedbackIsJumpToTime
        {
            get
            {
                return CorrectFeedbackAction == FeedbackActionType.JumpToTime;
            }
        }

        public bool CorrectFeedbackIsJumpToMarker
        {
            get
            {
                return CorrectFeedbackAction == FeedbackActionType.JumpToMarker;
            }
        }

        string _CorrectUrl;
        public string CorrectUrl
        {
            get
            {
                return _CorrectUrl;
            }
            set
            {
                // Written to the panel under the correct-answer flag.
                if (_CorrectUrl != value)
                {
                    _CorrectUrl = value;
                    _propertiesPanel.ChangeQuestionFeedbackUrl(_QuestionIndex, true, _CorrectUrl);
                    OnPropertyChanged(nameof(CorrectUrl));
                }
            }
        }

        double _CorrectTime;
        public double CorrectTime
        {
            get
            {
                return _CorrectTime;
            }
            set
            {
                // Exact double comparison decides whether the time is written to the panel.
                if (_CorrectTime != value)
                {
                    _CorrectTime = value;
                    _propertiesPanel.ChangeQuestionFeedbackJumpTime(_QuestionIndex, true, _CorrectTime);
                    OnPropertyChanged(nameof(CorrectTime));
                }
            }
        }

        MarkerItem _CorrectMarker;
        public MarkerItem CorrectMarker
        {
            get
            {
                return _CorrectMarker;
            }
            set
            {
                // Sends the marker's uuid, or null when the marker is cleared.
                if (_CorrectMarker != value)
                {
                    _CorrectMarker = value;
                    _propertiesPanel.ChangeQuestionFeedbackMarkerId(_QuestionIndex, true, _CorrectMarker?.MarkerUuid);
                    OnPropertyChanged(nameof(CorrectMarker));
                }
            }
        }

        long _CorrectMarkerTime;
        /// <summary>
        /// Held locally only; unlike the marker itself, it is never written to the panel.
        /// </summary>
        public long CorrectMarkerTime
        {
            get
            {
                return _CorrectMarkerTime;
            }
            set
            {
                SetProperty(ref _CorrectMarkerTime, value);
            }
        }

        string _IncorrectFeedback;
        public string IncorrectFeedback
        {
            get
            {
                return _IncorrectFeedback;
            }
            set
            {
                // False selects the incorrect-answer feedback in the panel.
                if (_IncorrectFeedback != value)
                {
                    _IncorrectFeedback = value;
                    _propertiesPanel.ChangeQuestionFeedbackText(_QuestionIndex, false, _IncorrectFeedback);
                    OnPropertyChanged(nameof(IncorrectFeedback));
                }
            }
        }

        FeedbackActionType _IncorrectFeedbackAction;
        public FeedbackActionType IncorrectFeedbackAction
        {
            get
            {
                return _IncorrectFeedbackAction;
            }
            set
            {
                // Mirrors the correct-answer action setter with the false flag.
                if (_IncorrectFeedbackAction != value)
                {
                    _IncorrectFeedbackAction = value;
                    _propertiesPanel.ChangeQuestionFeedbackAction(_QuestionIndex, false, _IncorrectFeedbackAction);

                    OnPropertyChanged(nameof(IncorrectFeedbackAction));
                    OnPropertyChanged(nameof(IncorrectFeedbackIsContinue));
                    OnPropertyChanged(nameof(IncorrectFeedbackIsGoToUrl));
                    OnPropertyChanged(nameof(IncorrectFeedbackIsJumpToTime));
                    OnPropertyChanged(nameof(IncorrectFeedbackIsJumpToMarker));
                }
            }
        }

        public bool IncorrectFeedbackIsContinue
        {
            get
            {
                return IncorrectFeedbackAction == FeedbackActionType.Continue;
            }
        }

        public bool IncorrectFeedbackIsGoToUrl
        {
            get
            {
                return IncorrectFeedbackAction == FeedbackActionType.GoToUrl;
            }
        }

        public bool IncorrectFeedbackIsJumpToTime
        {
            get
            {
                return IncorrectFeedbackAction == FeedbackActionType.JumpToTime;
            }
        }

        public bool IncorrectFeedbackIsJumpToMarker
        {
            get
            {
                return IncorrectFeedbackAction == FeedbackActionType.JumpToMarker;
            }
        }

        string _IncorrectUrl;
        public string IncorrectUrl
        {
            get
            {
                return _IncorrectUrl;
            }
            set
            {
                // Written to the panel under the incorrect-answer flag.
                if (_IncorrectUrl != value)
                {
                    _IncorrectUrl = value;
                    _propertiesPanel.ChangeQuestionFeedbackUrl(_QuestionIndex, false, _IncorrectUrl);
                    OnPropertyChanged(nameof(IncorrectUrl));
                }
            }
        }

        double _IncorrectTime;
        public double IncorrectTime
        {
            get
            {
                return _IncorrectTime;
            }
            set
            {
                if (_IncorrectTime != value)
                {
                    _IncorrectTime = value;
                    _propertiesPanel.ChangeQuestionFeedbackJumpTime(_QuestionIndex, false, _IncorrectTime);
                    OnPropertyChanged(nameof(IncorrectTime));
                }
            }
        }

        MarkerItem _IncorrectMarker;
        public MarkerItem IncorrectMarker
        {
            get
            {
                return _IncorrectMarker;
            }
            set
            {
                // Sends the marker's uuid, or null when the marker is cleared.
                if (_IncorrectMarker != value)
                {
                    _IncorrectMarker = value;
                    _propertiesPanel.ChangeQuestionFeedbackMarkerId(_QuestionIndex, false, _IncorrectMarker?.MarkerUuid);
                    OnPropertyChanged(nameof(IncorrectMarker));
                }
            }
        }

        long _IncorrectMarkerTime;
        /// <summary>
        /// Held locally only; nothing is written to the panel.
        /// </summary>
        public long IncorrectMarkerTime
        {
            get
            {
                return _IncorrectMarkerTime;
            }
            set
            {
                SetProperty(ref _IncorrectMarkerTime, value);
            }
        }

        ObservableCollection<QuestionAnswers> _QuestionAnswers;
        /// <summary>
        /// May be null until assigned; SelectedQuestionType and RemoveCorrectFromAnswers check for
        /// null, but EnsureAddAnswerItem, NotifyAllAnswers, RemoveIndex and MoveItems expect it to
        /// be set.
        /// </summary>
        public ObservableCollection<QuestionAnswers> QuestionAnswers
        {
            get
            {
                return _QuestionAnswers;
            }
            set
            {
                SetProperty(ref _QuestionAnswers, value);
            }
        }

        /// <summary>
        /// Defaults to true; a change is written to the panel as the question's correct answer.
        /// </summary>
        bool _IsQuestionTrue = true;
        public bool IsQuestionTrue
        {
            get
            {
                return _IsQuestionTrue;
            }
            set
            {
                if (_IsQuestionTrue != value)
                {
                    _IsQuestionTrue = value;
                    _propertiesPanel.SetQuizCorrectAnswer(_QuestionIndex, value);
                    OnPropertyChanged(nameof(IsQuestionTrue));
                }
            }
        }

        /// <summary>
        /// Only stores references and the index; any setter used afterwards, including during
        /// initial loading, also writes to the panel.
        /// </summary>
        public QuizQuestion(IPropertiesPanel propertiesPanel, PropertiesPanelViewModel QuizVM, int nQuestionIndex)
        {
            _propertiesPanel = propertiesPanel;
            _PropertiesPanelVM = QuizVM;
            _QuestionIndex = nQuestionIndex;
        }


        /// <summary>
        /// Acts only while the answer count is below MaxAnswers. An existing placeholder is given
        /// the last index wherever it sits; otherwise one is appended with index Count, e.g. 3
        /// answers and MaxAnswers 5 add a placeholder at index 3. At the limit nothing is added or
        /// reindexed.
        /// </summary>
        public void EnsureAddAnswerItem()
        {
            bool bHas = false;

            if (QuestionAnswers.Count < _PropertiesPanelVM.MaxAnswers)
            {
                for (int i = 0; i < QuestionAnswers.Count; ++i)
                {
                    if (QuestionAnswers[i].IsAddAnswerItem)
                    {
                        QuestionAnswers[i].AnswerIndex = QuestionAnswers.Count - 1;
                        bHas = true;
                        break;
                    }
                }
                if (bHas == false)
                    QuestionAnswers.Add(new QuestionAnswers(_propertiesPanel, this, QuestionAnswers.Count) { IsAddAnswerItem = true });
            }
        }
        /// <summary>
        /// Asks each answer to refresh itself, e.g. after removal shifts positions.
        /// </summary>
        public void NotifyAllAnswers()
        {
            foreach (QuestionAnswers answerModel in QuestionAnswers)
            {
                answerModel.UpdateAnswer();
            }
        }
        /// <summary>
        /// Out-of-range indexes are ignored; the removal is local only, with no panel call here.
        /// </summary>
        public void RemoveIndex(int nIndex)
        {
            if (nIndex >= 0 && nIndex < QuestionAnswers.Count)
            {
                QuestionAnswers.RemoveAt(nIndex);
                NotifyAllAnswers();
            }
        }

        /// <summary>
        /// Re-raises the move commands and HasMultipleQuestions so bound views re-read them after
        /// the question list changes.
        /// </summary>
        public void UpdateQuestion()
        {
            OnPropertyChanged(nameof(MoveQuestionUpCommand));
            OnPropertyChanged(nameof(MoveQuestionDownCommand));
            OnPropertyChanged(nameof(HasMultipleQuestions));
        }

        /// <summary>
        /// Clears IsCorrect on every answer; does nothing when there are no answers.
        /// </summary>
        public void RemoveCorrectFromAnswers()
        {
            if (QuestionAnswers != null)
            {
                foreach (QuestionAnswers answerModel in QuestionAnswers)
                {
                    answerModel.IsCorrect = false;
                }
            }
        }

        /// <summary>
        /// Runs only when both indexes are in range and differ; the move happens in the panel, and
        /// the local collection is not reordered here but refreshed through NotifyAllQuestions.
        /// </summary>
        public override void MoveItems(int nOldIndex, int nNewIndex)
        {
            if (nOldIndex >= 0 && nOldIndex < QuestionAnswers.Count && nNewIndex >= 0 && nNewIndex < QuestionAnswers.Count && nOldIndex != nNewIndex)
            {
                _propertiesPanel.MoveQuizAnswerIndex(QuestionIndex, nOldIndex, nNewIndex);
                _PropertiesPanelVM.NotifyAllQuestions();
            }
        }
    }
}
