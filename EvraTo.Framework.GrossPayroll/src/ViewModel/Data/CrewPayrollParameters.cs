/*
 * Bindable holder for the values that select a crew payroll: identifiers, a from/to date range,
 * status and currency text, and three feature flags. Every setter passes through the base Set
 * helper with a lambda naming the property, so bound views are told of changes. The class has no
 * logic of its own. Nothing here checks that FromDate is not after ToDate. Strings start null,
 * dates start at the DateTime default and flags start false until a caller assigns them.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewPayrollParameters : BaseViewModel
    {
       private string _clientId;
      
       public string ClientId
       {
           get => _clientId;
           // Set is given the backing field by ref and an expression naming the property. Every
           // property in this class follows the same pattern.
           set => Set(() => ClientId, ref _clientId, value);
       }

        private string _vesselId;
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        /// <summary>
        /// Holds the DateTime default until assigned. No ordering against ToDate is enforced here.
        /// </summary>
        private DateTime _fromDate;
        public DateTime FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        private DateTime _toDate;
        public DateTime ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }
        private string _payId;
        public string PayId
        {
            get => _payId;
            set => Set(() => PayId, ref _payId, value);
        }

        private string _payrollStatus;
        public string PayrollStatus
        {
            get => _payrollStatus;
            set => Set(() => PayrollStatus, ref _payrollStatus, value);
        }

        private string _currencyId;
        public string CurrencyId
        {
            get => _currencyId;
            set => Set(() => CurrencyId, ref _currencyId, value);
        }

        private bool _isSeniorityRateEnabled;
        public bool IsSeniorityRateEnabled
        {
            get => _isSeniorityRateEnabled;
            set => Set(() => IsSeniorityRateEnabled, ref _isSeniorityRateEnabled, value);
        }

        private bool _isImportOTHoursTA;
        public bool IsImportOTHoursTA
        {
            get => _isImportOTHoursTA;
            set => Set(() => IsImportOTHoursTA, ref _isImportOTHoursTA, value);
        }

        private bool _isVesselOnboard;
        public bool IsVesselOnboard
        {
            get => _isVesselOnboard;
            set => Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
        }

        /// <summary>
        /// Only hands the navigation context to the base class; all fields keep their defaults.
        /// </summary>
        public CrewPayrollParameters(INavigationContext navigationContext) : base(navigationContext)
        {
        }
    }
}
