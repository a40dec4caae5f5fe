/*
 * Holds the attributes of one payroll movement type: its description and type, a selection flag,
 * whether leave accumulates, and pay and leave ratios as whole numbers. All members are plain
 * auto-properties, so unlike the neighbouring view models a change made after binding raises no
 * property-changed notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayRollMovementTypeViewModel : BaseViewModel
    {
        #region Advice Movement Properties
        public string Description
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public bool SelectedMovementDetails
        {
            get;
            set;
        }

        public bool AccLeave
        {
            get;
            set;
        }

        public int PayRatio
        {
            get;
            set;
        }

        public int LeaveRatio
        {
            get;
            set;
        }        

        #endregion

        #region Constructor

        public PayRollMovementTypeViewModel()
        {

        }               

        #endregion

    }
}
