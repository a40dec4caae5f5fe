/*
 * Holds the selection a multi-vessel payroll run works from: client, vessel list, date range, pay
 * id, status and currency. Each property raises change notification through Set, and the
 * constructor only passes the navigation context to the base.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewPayrollParameters_MV : BaseViewModel
    {
        private string _clientId;
        public string ClientId
        {
            get { return _clientId; }
            set { Set(() => ClientId, ref _clientId, value); }
        }

        private System.Collections.Generic.List<string> _vesselIds;
        /// <summary>
        /// Notification fires only when a list is assigned through the setter. Adding or removing
        /// vessels in the existing list raises nothing here.
        /// </summary>
        public System.Collections.Generic.List<string> VesselIds
        {
            get { return _vesselIds; }
            set { Set(() => VesselIds, ref _vesselIds, value); }
        }

        private System.DateTime _fromDate;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue. Nothing here checks that FromDate is on or before
        /// ToDate.
        /// </summary>
        public System.DateTime FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private System.DateTime _toDate;
        public System.DateTime ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        private string _payId;
        public string PayId
        {
            get { return _payId; }
            set { Set(() => PayId, ref _payId, value); }
        }

        private string _payrollStatus;
        public string PayrollStatus
        {
            get { return _payrollStatus; }
            set { Set(() => PayrollStatus, ref _payrollStatus, value); }
        }

        private string _currencyId;
        public string CurrencyId
        {
            get { return _currencyId; }
            set { Set(() => CurrencyId, ref _currencyId, value); }
        }

        public CrewPayrollParameters_MV(INavigationContext navigationContext) : base(navigationContext)
        {

        }
    }
}
