/*
 * View model for one answer row of a quiz question. It forwards edits to the IPropertiesPanel host
 * by question index and answer index. It also models the trailing add-answer row: text set there
 * is not stored, and AnswerTextChangedCommand turns the row into a real answer and asks the
 * question for a new add row. Clearing the text or deleting removes the answer from the
 * QuizQuestion and then from the host. Button and visibility properties are computed from the
 * question and the host, and UpdateAnswer re-raises them.
 */
using System;
using InteropDependencies.PropertiesPanel;
using System.Linq;
using System.Diagnostics;
using WPFCommonFiles;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using System.Windows;
using WPFCommonFiles.Interfaces;


namespace WPFPropertiesPanel.ViewModel
{
    [DebuggerDisplay("A: {AnswerText}")]
    public class QuestionAnswers : ViewModelBase
    {
        /// <summary>
        /// Static cache shared by every instance. A value of 0 means not fetched, so a host
        /// returning 0 or less is asked again on each read.
        /// </summary>
        private static int _nMaxAnswerTextLength = 0;
        /// <summary>
        /// Static cache shared by every instance. An empty string triggers a new fetch from the
        /// host.
        /// </summary>
        private static string _strDefaultAnswerText = string.Empty;

        private readonly IPropertiesPanel _propertiesPanel;

        public QuestionAnswers(IPropertiesPanel propertiesPanel, QuizQuestion q, int nAnswerIndex)
        {
            _propertiesPanel = propertiesPanel;
            _Question = q;
            _AnswerIndex = nAnswerIndex;
        }

        private QuizQuestion _Question;

        private int _AnswerIndex;
        public int AnswerIndex
        {
            get
            {
                return _AnswerIndex;
            }
            set
            {
                // The dependent names are raised only when SetProperty reports a change, because
                // the number and delete-button rules depend on the index.
                if (SetProperty(ref _AnswerIndex, value))
                {
                    OnPropertyChanged("AnswerNumber");
                    OnPropertyChanged("HasDeleteButton");
                }
            }
        }

        /// <summary>
        /// One-based number for display: index 0 shows as 1.
        /// </summary>
        public int AnswerNumber
        {
            get
            {
                return AnswerIndex + 1;
            }
        }

        public int MaxAnswerTextLength
        {
            get
            {
                if (_nMaxAnswerTextLength > 0)
                {
                    return _nMaxAnswerTextLength;
                }
                _nMaxAnswerTextLength = _propertiesPanel.GetMaxAnswersTextLength();
                return _nMaxAnswerTextLength;
            }
        }

        private string _AnswerText;
        public string AnswerText
        {
            get
            {
                return _AnswerText;
            }
            set
            {
                if (_AnswerText == value)
                    return;

                // On the add-answer row the value is dropped. The field is not set and nothing is
                // raised or sent to the host.
                if (IsAddAnswerItem == false)
                {
                    _AnswerText = value;

                    // Null or empty text deletes the answer, first from the question and then from
                    // the host, both using the current AnswerIndex.
                    if (string.IsNullOrEmpty(value))
                    {
                        _Question.RemoveIndex(AnswerIndex);
                        _propertiesPanel.RemoveQuizAnswer(_Question.QuestionIndex, AnswerIndex);
                    }
                    else
                    {
                        _propertiesPanel.ChangeQuizAnswerText(_Question.QuestionIndex, AnswerIndex, value);
                    }

                    OnPropertyChanged("AnswerText");
                    OnPropertyChanged("HasDefaultAnswerText");
                    OnPropertyChanged("HasDeleteButton");
                }
            }
        }

        private bool _IsCorrect;
        public bool IsCorrect
        {
            get
            {
                return _IsCorrect;
            }
            set
            {
                if (_IsCorrect == value)
                    return;

                // Only setting true reaches the question and the host. Setting false just clears
                // the local flag.
                if (value == true)
                {
                    // The question is asked to remove the correct mark from its answers before the
                    // host records this index.
                    _Question.RemoveCorrectFromAnswers();
                    _propertiesPanel.SetQuizCorrectAnswer(_Question.QuestionIndex, AnswerIndex);
                }

                _IsCorrect = value;
                OnPropertyChanged("IsCorrect");
            }
        }

        private bool _IsAddAnswerItem;
        public bool IsAddAnswerItem
        {
            get
            {
                return _IsAddAnswerItem;
            }
            set
            {
                if (SetProperty(ref _IsAddAnswerItem, value))
                {
                    OnPropertyChanged("RadioButtonVisibility");
                    OnPropertyChanged("ReorderButtonsVisibility");
                    OnPropertyChanged("HasDeleteButton");
                }
            }
        }

        public bool HasDeleteButton
        {
            get
            {
                // Only questions where IsMCQuestion or IsFITBQuestion is true show delete buttons.
                if (_Question.IsMCQuestion == false && _Question.IsFITBQuestion == false)
                    return false;

                if (IsAddAnswerItem == true)
                    return false;

                // The count includes the add-answer row. For example, a question list of answer 0
                // with the default text plus the add row has count 2, so answer 0 gets no delete
                // button.
                if (AnswerIndex == 0 && _Question.QuestionAnswers.Count <= 2 && HasDefaultAnswerText == true)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Fetched from the host once and cached statically for all answers.
        /// </summary>
        public string DefaultAnswerText
        {
            get
            {
                if (!string.IsNullOrEmpty(_strDefaultAnswerText))
                {
                    return _strDefaultAnswerText;
                }
                _strDefaultAnswerText = _propertiesPanel.GetDefaultQuizAnswerText();
                return _strDefaultAnswerText;
            }
        }

        public bool HasDefaultAnswerText
        {
            get
            {
                // Case-insensitive comparison. A null AnswerText never equals a non-empty default.
                return string.Compare(AnswerText, DefaultAnswerText, true) == 0;
            }
        }

        private ICommand _AnswerTextChangedCommand;
        public ICommand AnswerTextChangedCommand
        {
            get
            {
                return _AnswerTextChangedCommand ?? (_AnswerTextChangedCommand = new RelayCommand(AnswerTextChanged, () => true));
            }
        }

        protected void AnswerTextChanged()
        {
            // Only the add-answer row reacts; for a regular answer the command does nothing.
            if (IsAddAnswerItem == true)
            {
                IsAddAnswerItem = false;
                // The question is asked for a fresh add row after this row stops being one. It
                // then notifies all its answers so their numbers and buttons refresh.
                _Question.EnsureAddAnswerItem();
                OnPropertyChanged("QuestionAnswers");
                OnPropertyChanged("RadioButtonVisibility");
                _Question.NotifyAllAnswers();

                OnPropertyChanged("ReorderButtonsVisibility");
            }
        }

        private ICommand _DeleteAnswerCommand;
        public ICommand DeleteAnswerCommand
        {
            get
            {
                return _DeleteAnswerCommand ?? (_DeleteAnswerCommand = new RelayCommand(DeleteAnswer, () => true));
            }
        }

        protected void DeleteAnswer()
        {
            // Same two-step removal as clearing the text: the question's list first, then the
            // host.
            _Question.RemoveIndex(AnswerIndex);
            _propertiesPanel.RemoveQuizAnswer(_Question.QuestionIndex, AnswerIndex);
            OnPropertyChanged("QuestionAnswers");
            _Question.NotifyAllAnswers();

            OnPropertyChanged("ReorderButtonsVisibility");
        }

        protected bool CanMoveQuizAnswerUp
        {
            get
            {
                // The first answer has nothing above it.
                if (AnswerIndex <= 0)
                {
                    return false;
                }

                return true;
            }
        }

        protected void MoveAnswerUp()
        {
            // Only the host is told about the swap; the question's local list is not reordered
            // here.
            _propertiesPanel.SwapQuizAnswerIndex(_Question.QuestionIndex, AnswerIndex, AnswerIndex - 1);
        }

        private ICommand _MoveAnswerUpCommand;
        public ICommand MoveAnswerUpCommand
        {
            get
            {
                return _MoveAnswerUpCommand ?? (_MoveAnswerUpCommand = new RelayCommand(() => MoveAnswerUp(), () => CanMoveQuizAnswerUp));
            }
        }

        protected bool CanMoveQuizAnswerDown
        {
            get
            {
                // The add-answer item is not counted as a move target; a question at the most answers
                // has none. For example, with 3 answers, index 1 can move down but index 2 cannot.
                return AnswerIndex + 1 < _Question.QuestionAnswers.Count(a => !a.IsAddAnswerItem);
            }
        }

        protected void MoveAnswerDown()
        {
            // Swaps with the next answer in the host. CanMoveQuizAnswerDown keeps the add row from
            // becoming a swap target.
            _propertiesPanel.SwapQuizAnswerIndex(_Question.QuestionIndex, AnswerIndex, AnswerIndex + 1);
        }

        private ICommand _MoveAnswerDownCommand;
        public ICommand MoveAnswerDownCommand
        {
            get
            {
                return _MoveAnswerDownCommand ?? (_MoveAnswerDownCommand = new RelayCommand(() => MoveAnswerDown(), () => CanMoveQuizAnswerDown));
            }
        }

        public Visibility RadioButtonVisibility
        {
            get
            {
                // Ungraded quizzes have no correct answer, so the radio button is Collapsed and
                // takes no space.
                if (_propertiesPanel.IsQuizGraded() == false)
                    return Visibility.Collapsed;

                // Hidden, unlike Collapsed, keeps the add row's space so its text lines up with
                // the answers above.
                if (IsAddAnswerItem == true)
                    return Visibility.Hidden;

                return Visibility.Visible;
            }
        }

        public Visibility ReorderButtonsVisibility
        {
            get
            {
                // Examples: the add row of a multiple-choice question with 3 items gives Hidden.
                // With 2 items, or on a fill-in question, it gives Collapsed. A regular
                // multiple-choice answer shows the reorder buttons only when the count, which
                // includes the add row, is at least 3.
                if (IsAddAnswerItem == true)
                {
                    if (_Question.QuestionAnswers.Count <= 2)
                        return Visibility.Collapsed;
                    else if (_Question.IsFITBQuestion == false)
                        return Visibility.Hidden;
                    else
                        return Visibility.Collapsed;
                }
                else if (_Question.IsFITBQuestion == true)
                    return Visibility.Collapsed;
                else if (_Question.QuestionAnswers.Count >= 3)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Re-raises every computed property. Call this after the question or the quiz's graded
        /// state changes, because those changes raise nothing here.
        /// </summary>
        public void UpdateAnswer()
        {
            OnPropertyChanged("RadioButtonVisibility");
            OnPropertyChanged("ReorderButtonsVisibility");
            OnPropertyChanged("HasDefaultAnswerText");
            OnPropertyChanged("HasDeleteButton");
        }
    }
}
