/*
 * Represents one pay item in a pay scale list with its name, a selection flag and an
 * approval-required flag.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayRollPayScaleViewModel : BaseViewModel
    {
        #region Advice Movement Properties
        private string _payItem;
        private bool _isSelected;
        private bool _isApprovalRequired;

        /// <summary>
        /// Each setter goes through Set, so views bound to these properties are told of each
        /// change; the two flags are independent and nothing here ties approval to selection.
        /// </summary>
        public string PayItem
        {
            get { return _payItem; }
            set
            {
                Set(() => PayItem, ref _payItem, value);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public bool IsApprovalRequired
        {
            get { return _isApprovalRequired; }
            set
            {
                Set(() => IsApprovalRequired, ref _isApprovalRequired, value);
            }
        }

        #endregion

        #region Constructor

        public PayRollPayScaleViewModel()
        {

        }

        #endregion
    }
}
