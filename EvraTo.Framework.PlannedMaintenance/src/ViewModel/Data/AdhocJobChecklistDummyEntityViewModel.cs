/*
 * Holds one row of an ad hoc job checklist: a serial number, the question and its description, and
 * a pair of yes/no answer flags. A change made through either answer setter marks the view model
 * dirty and then runs the RaiseAnswerChanged callback. SetAnswer writes both flags at once without
 * doing either.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class AdhocJobChecklistDummyEntityViewModel : BaseViewModel
    {
        /// <summary>
        /// Public callback field, run after a changed answer comes through a setter; it may be left
        /// null, which the null-conditional call in OnAnswerChanged allows.
        /// </summary>
        public Action RaiseAnswerChanged;
        private int _serialNo;
        private string _question;
        private string _quesDescription;
        private bool _yesAnswer;
        private bool _noAnswer;

        public int SerialNo
        {
            get { return _serialNo; }
            set { Set(() => SerialNo, ref _serialNo, value); }
        }

        public string Question
        {
            get { return _question; }
            set { Set(() => Question, ref _question, value); }
        }

        public string QuesDescription
        {
            get { return _quesDescription; }
            set { Set(() => QuesDescription, ref _quesDescription, value); }
        }

        public bool YesAnswer
        {
            get { return _yesAnswer; }
            set
            {
                // Set reports whether the value really changed, so assigning the current value
                // again neither marks dirty nor runs the callback.
                if (Set(() => YesAnswer, ref _yesAnswer, value))
                {
                    OnAnswerChanged();
                }
            }
        }

        public bool NoAnswer
        {
            get { return _noAnswer; }
            set
            {
                if (Set(() => NoAnswer, ref _noAnswer, value))
                {
                    OnAnswerChanged(); 
                }
            }
        }

        public AdhocJobChecklistDummyEntityViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Writes the backing fields directly so the two flags come out opposite and both bindings
        /// refresh, but the setters are bypassed, so nothing is marked dirty and RaiseAnswerChanged
        /// is not run; for example SetAnswer(false) leaves NoAnswer true and YesAnswer false.
        /// </summary>
        public void SetAnswer(bool yes)
        {
            _noAnswer = !yes;
            this.RaisePropertyChanged(() => NoAnswer);
            _yesAnswer = yes;
            this.RaisePropertyChanged(() => YesAnswer);
        }
        
        private void OnAnswerChanged()
        {
            AddIsDirty();
            RaiseAnswerChanged?.Invoke();
        }
    }
}
