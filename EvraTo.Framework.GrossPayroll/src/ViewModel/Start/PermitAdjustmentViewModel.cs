/*
 * Holds the bindable fields of a permit adjustment: a pay item, a movement description, a pay
 * ratio, an accumulate-leave flag and a leave ratio. The two constructors fill different subsets,
 * one only the pay item and the other the remaining four. Fields a constructor does not set keep
 * their defaults, null for strings and false for the flag. Both pass the base a fixed title, an
 * empty second argument and no icon, and every setter goes through Set so bound views are told of
 * changes.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PermitAdjustmentViewModel:BaseNavigationViewModel
    {

        #region fields

        private string _payItem;

        private string _description;

        private string _payRatio;

        private bool _accLeave;

        private string _leaveRatio;
        #endregion

        #region properties
        public string PayItem
        {
            get { return _payItem; }
            set { Set(() => PayItem, ref _payItem, value); }
        }


        /// <summary>
        /// The property name differs from its backing field _description.
        /// </summary>
        public string MovementDescription
        {
            get { return _description; }
            set { Set(() => MovementDescription, ref _description, value); }
        }

        public string PayRatio
        {
            get { return _payRatio; }
            set { Set(() => PayRatio, ref _payRatio, value); }
        }

        public bool AccLeave
        {
            get { return _accLeave; }
            set { Set(() => AccLeave, ref _accLeave, value); }
        }

        public string LeaveRatio
        {
            get { return _leaveRatio; }
            set { Set(() => LeaveRatio, ref _leaveRatio, value); }
        }
        #endregion

        #region Constructor
        public PermitAdjustmentViewModel(string payitem) : base("title", "", null)
        {
            this.PayItem = payitem;
        }

        /// <summary>
        /// PayItem stays null when this overload is used.
        /// </summary>
        public PermitAdjustmentViewModel(string desc, string ratio, bool acleave, string lratio) : base("title", "", null)
        {
            this.MovementDescription = desc;
            this.PayRatio = ratio;
            this.AccLeave = acleave;
            this.LeaveRatio = lratio;
        }
        #endregion
    }
}
