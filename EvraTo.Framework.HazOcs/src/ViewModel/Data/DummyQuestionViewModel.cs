/*
 * Holds one numbered question whose Yes, No and N/A flags act as a radio group: setting any flag
 * to true clears the other two through its change handler, and N/A starts as the selected answer.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class DummyQuestionViewModel : BaseViewModel
    {
        private bool _isYes;
        private bool _isNo;
        private bool _isNa = true;
        private string _question;
        private int _srNo;

        public bool IsYes
        {
            get { return _isYes; }
            // Set returns true only when the value really changes, so each handler runs once per
            // change, and the nested sets it makes stop as soon as the other flags are already
            // false.
            set { if (Set(() => IsYes, ref _isYes, value)) OnIsYesChanged(); }
        }

        public bool IsNo
        {
            get { return _isNo; }
            set { if (Set(() => IsNo, ref _isNo, value)) OnIsNoChanged(); }
        }

        public bool IsNa
        {
            get { return _isNa; }
            set { if (Set(() => IsNa, ref _isNa, value)) OnIsNaChanged(); }
        }

        public string Question
        {
            get { return _question; }
            set { Set(() => Question, ref _question, value); }
        }

        public int SrNo
        {
            get { return _srNo; }
            set { Set(() => SrNo, ref _srNo, value); }
        }
        public DummyQuestionViewModel(INavigationContext context) : base(context) { }

        private void OnIsNaChanged()
        {
            // Setting a flag back to false does not select another one, so all three flags can end
            // up false.
            if (_isNa)
            {
                IsNo = false;
                IsYes = false;
            }
        }
        private void OnIsNoChanged()
        {
            if (IsNo)
            {
                IsNa = false;
                IsYes = false;
            }
        }
        private void OnIsYesChanged()
        {
            if (IsYes)
            {
                IsNa = false;
                IsNo = false;
            }
        }
    }
}
