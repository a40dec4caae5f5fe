/*
 * Holds one payroll client's editable setup as bindable properties: names, identifiers, a date
 * range, template and lookup names, e-mail addresses, numeric limits, flags and two object-valued
 * properties. Every setter passes to the base class's Set helper, with a lambda naming the
 * property, so the value is stored and bound views can learn which property changed. The
 * constructor only hands the navigation context to the base class, so every value starts at its
 * type default until something assigns it. Cleanup releases the vessel mapping child and then
 * drops the reference to it.
 */
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Telerik.Windows.Controls;
using Telerik.Windows;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// A property bag for the client setup screen with no loading, saving or validation logic of
    /// its own, so whoever fills it must keep any rule that links one field to another.
    /// </summary>
    public class ClientSetupViewModel : BaseViewModel
    {
        /// <summary>
        /// Does nothing beyond the base call, so strings and object references stay null, both
        /// dates stay at DateTime.MinValue, integers stay at 0 and flags stay false until assigned.
        /// </summary>
        public ClientSetupViewModel(INavigationContext context)
            : base(context)
        {

        }

        #region Properties

        /// <summary>
        /// Each property keeps its value in a private backing field, and only the setter goes
        /// through Set, so code in this class should assign the property rather than the field when
        /// bound views must see the change.
        /// </summary>
        private string _clientName;
        public string ClientName
        {
            get
            {
                return _clientName;
            }

            set
            {
                // The lambda hands Set the property name as compiled code rather than a string
                // literal, so renaming the property keeps the notification name in step.
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private string _clientId;
        public string ClientId
        {
            get
            {
                return _clientId;
            }

            set
            {
                Set(() => ClientId, ref _clientId, value);
            }
        }

        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null,
        /// and callers that need "no date" must test for that value.
        /// </summary>
        private DateTime _startDate ;
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                Set(() => StartDate, ref _startDate, value);
            }
        }

        /// <summary>
        /// Stored separately from StartDate, and the class keeps no order between the two, so this
        /// setter accepts an end date before the start date.
        /// </summary>
        private DateTime _endDate;
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                Set(() => EndDate, ref _endDate, value);
            }
        }

        /// <summary>
        /// Free text, with no list of allowed values checked here.
        /// </summary>
        private string _payFrequency;
        public string PayFrequency
        {
            get
            {
                return _payFrequency;
            }

            set
            {
                Set(() => PayFrequency, ref _payFrequency, value);
            }
        }


        private string _portageTemplate;
        public string PortageTemplate
        {
            get
            {
                return _portageTemplate;
            }

            set
            {
                Set(() => PortageTemplate, ref _portageTemplate, value);
            }
        }


        private string _calculationGroup;
        public string CalculationGroup
        {
            get
            {
                return _calculationGroup;
            }

            set
            {
                Set(() => CalculationGroup, ref _calculationGroup, value);
            }
        }

        private string _payrollType;
        public string PayrollType
        {
            get
            {
                return _payrollType;
            }

            set
            {
                Set(() => PayrollType, ref _payrollType, value);
            }
        }

        private string _currency;
        public string Currency
        {
            get
            {
                return _currency;
            }

            set
            {
                Set(() => Currency, ref _currency, value);
            }
        }

        private string _defaultContract;
        public string DefaultContract
        {
            get
            {
                return _defaultContract;
            }

            set
            {
                Set(() => DefaultContract, ref _defaultContract, value);
            }
        }

        private string _payscaleTemplate;
        public string PayscaleTemplate
        {
            get
            {
                return _payscaleTemplate;
            }

            set
            {
                Set(() => PayscaleTemplate, ref _payscaleTemplate, value);
            }
        }

        private string _activityScheduleTemplate;
        public string ActivityScheduleTemplate
        {
            get
            {
                return _activityScheduleTemplate;
            }

            set
            {
                Set(() => ActivityScheduleTemplate, ref _activityScheduleTemplate, value);
            }
        }

        /// <summary>
        /// This name and the two lookup names after it are plain strings, and this class does not
        /// resolve them to records.
        /// </summary>
        private string _companyLookupName;
        public string CompanyLookupName
        {
            get
            {
                return _companyLookupName;
            }

            set
            {
                Set(() => CompanyLookupName, ref _companyLookupName, value);
            }
        }

        private string _accountingCompanyLookupName;
        public string AccountingCompanyLookupName
        {
            get
            {
                return _accountingCompanyLookupName;
            }

            set
            {
                Set(() => AccountingCompanyLookupName, ref _accountingCompanyLookupName, value);
            }
        }

        /// <summary>
        /// The field name is plural and the property name is singular, so bindings must use
        /// ChartOfAccountLookupName exactly, since that is the name Set receives.
        /// </summary>
        private string _chartOfAccountsLookupName;
        public string ChartOfAccountLookupName
        {
            get
            {
                return _chartOfAccountsLookupName;
            }

            set
            {
                Set(() => ChartOfAccountLookupName, ref _chartOfAccountsLookupName, value);
            }
        }

        private string _periodClosure;
        public string PeriodClosure
        {
            get
            {
                return _periodClosure;
            }

            set
            {
                Set(() => PeriodClosure, ref _periodClosure, value);
            }
        }

        private string _paySlipFormat;
        public string PaySlipFormat
        {
            get
            {
                return _paySlipFormat;
            }

            set
            {
                Set(() => PaySlipFormat, ref _paySlipFormat, value);
            }
        }

        private string _leaveManagementStatus;
        public string LeaveManagementStatus
        {
            get { return _leaveManagementStatus; }
            set
            {
                Set(() => LeaveManagementStatus, ref _leaveManagementStatus, value);
            }
        }

        /// <summary>
        /// Accepts any int, including 0 and negative values, because the setter does no range
        /// check.
        /// </summary>
        private int _maxTravelDays;
        public int MaxTravelDays
        {
            get { return _maxTravelDays; }
            set
            {
                Set(() => MaxTravelDays, ref _maxTravelDays, value);
            }
        }

        /// <summary>
        /// A stored value that this class does not compute from StartDate and EndDate, so changing
        /// the dates leaves it unchanged.
        /// </summary>
        private int _contractDaysDiff;
        public int ContractDaysDiff
        {
            get { return _contractDaysDiff; }
            set { Set(() => ContractDaysDiff, ref _contractDaysDiff, value); }
        }

        /// <summary>
        /// A plain flag, and this class does not block changes to ContractDaysDiff while it is
        /// true.
        /// </summary>
        private bool _lockContractDays;
        public bool LockContractDays
        {
            get { return _lockContractDays; }
            set { Set(() => LockContractDays, ref _lockContractDays, value); }
        }

        private bool _crewChangeInOffice;
        public bool CrewChangeInOffice
        {
            get { return _crewChangeInOffice; }
            set { Set(() => CrewChangeInOffice, ref _crewChangeInOffice, value); }
        }

        private bool _isMultiVessel;
        public bool IsMultiVessel
        {
            get { return _isMultiVessel; }
            set { Set(() => IsMultiVessel, ref _isMultiVessel, value); }
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }

            set
            {
                Set(() => EmailAddress, ref _emailAddress, value);
            }
        }

        /// <summary>
        /// Has its own backing field, separate from VesselMasterEmailAddress below, so setting one
        /// property leaves the other unchanged.
        /// </summary>
        private string _vesselMasterEmail;
        public string VesselMasterEmail
        {
            get
            {
                return _vesselMasterEmail;
            }

            set
            {
                Set(() => VesselMasterEmail, ref _vesselMasterEmail, value);
            }
        }

        private string _fundRequestEmail;
        public string FundRequestEmail
        {
            get
            {
                return _fundRequestEmail;
            }

            set
            {
                Set(() => FundRequestEmail, ref _fundRequestEmail, value);
            }
        }

        /// <summary>
        /// The only child that Cleanup releases: Cleanup first calls the child's own Cleanup and
        /// then sets this property to null.
        /// </summary>
        private VesselMappingCollectionViewModel _vesselMappingList;
        public VesselMappingCollectionViewModel VesselMappingList
        {
            get { return _vesselMappingList; }
            set { Set(() => VesselMappingList, ref _vesselMappingList, value); }
        }

        /// <summary>
        /// Cleanup does not touch this reference, so it survives Cleanup unless something reassigns
        /// it.
        /// </summary>
        private ActivityScheduleTemplateDetails _activityScheduleTemplateDetailsList;

        public ActivityScheduleTemplateDetails ActivityScheduleTemplateDetailsList
        {
            get { return _activityScheduleTemplateDetailsList; }
            set { Set(() => ActivityScheduleTemplateDetailsList, ref _activityScheduleTemplateDetailsList, value); }
        }

        private bool _payRollActiveOrNot;
        public bool PayRollActiveOrNot
        {
            get { return _payRollActiveOrNot; }
            set { Set(() => PayRollActiveOrNot, ref _payRollActiveOrNot, value); }
        }

        private bool _flagForListSelection;
        public bool FlagForListSelection
        {
            get { return _flagForListSelection; }
            set { Set(() => FlagForListSelection, ref _flagForListSelection, value); }
        }
        private string _vesselMasterEmailAddress;
        public string VesselMasterEmailAddress
        {
            get { return _vesselMasterEmailAddress;}
            set {Set(() => VesselMasterEmailAddress, ref _vesselMasterEmailAddress, value);}
        }

        private bool _isOnboard;
        public bool IsOnboard
        {
            get { return _isOnboard; }
            set { Set(() => IsOnboard, ref _isOnboard, value); }
        }

        #endregion

        /// <summary>
        /// Calling this a second time does nothing, because the null check skips the block once the
        /// reference has been cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselMappingList != null)
            {
                // Runs before the null assignment, because after that assignment the child can no
                // longer be reached for release.
                VesselMappingList.Cleanup();
                // Assigns through the property rather than the field, so this change goes through
                // Set like any other assignment and bound views hear about it the same way.
                VesselMappingList = null;
            }
        }
    }
}
