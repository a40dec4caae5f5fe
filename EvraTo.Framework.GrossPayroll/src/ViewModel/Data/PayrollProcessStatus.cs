/*
 * Bindable view models for the gross payroll screens. PayrollProcessStatus holds the display
 * values of one process status entry: status text and date, stage priority, tracker and KPI state,
 * and a loosely typed sub-status. The other classes hold crew, transaction, contribution and
 * service fields. Each property stores its own value through the base Set call, which raises the
 * change notification. No property is derived from another. Only PayrollProcessStatus takes a
 * navigation context and overrides Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Holds one status row for a payroll process, with no behaviour beyond property storage and
    /// cleanup.
    /// </summary>
    public class PayrollProcessStatus : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Typed as object, so any value can be stored here and binding consumers must know its
        /// runtime type; Cleanup clears it.
        /// </summary>
        private object _subStatus;
        public object SubStatus
        {
            get { return _subStatus; }
            set
            {
                Set(() => SubStatus, ref _subStatus, value);
            }
        }


        private int _statusNumber;
        public int StatusNumber
        {
            get { return _statusNumber; }
            set { Set(() => StatusNumber, ref _statusNumber, value); }
        }

        /// <summary>
        /// Backing field for AlterationCount.
        /// </summary>
        private int _alternationCount;
        public int AlterationCount
        {
            get { return _alternationCount; }
            set
            {
                Set(() => AlterationCount, ref _alternationCount, value);
            }
        }

        /// <summary>
        /// Property: Get and Set Status
        /// </summary>
        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { Set(() => Status, ref _Status, value); }
        }

        /// <summary>
        /// Property: Get and Set StatusDate
        /// </summary>
        private DateTime? _statusDate;
        public DateTime? StatusDate
        {
            get { return _statusDate; }
            set { Set(() => StatusDate, ref _statusDate, value); }
        }


        /// <summary>
        /// Property: Get and Set StagePriority
        /// </summary>
        private int _stagePriority;
        public int StagePriority
        {
            get { return _stagePriority; }
            set { Set(() => StagePriority, ref _stagePriority, value); }
        }

        /// <summary>
        /// Starts as NotStarted, so a new status reads as not started before any value is assigned.
        /// </summary>
        private CustomTrackerStatus _trackerStatus = CustomTrackerStatus.NotStarted;
        /// <summary>
        /// Property: Get and Set TrackerStatus
        /// </summary>
        public CustomTrackerStatus TrackerStatus
        {
            get { return _trackerStatus; }
            set { Set(() => TrackerStatus, ref _trackerStatus, value); }
        }

        /// <summary>
        /// Property: Get and Set KPIStatus
        /// </summary>
        private Common.Model.KPI _kPIStatus;
        public Common.Model.KPI KPIStatus
        {
            get { return _kPIStatus; }
            set { Set(() => KPIStatus, ref _kPIStatus, value); }
        }

        #endregion


        #region Constructor




        /// <summary>
        /// Only forwards the navigation context to BaseViewModel; every property starts at its
        /// field default.
        /// </summary>
        public PayrollProcessStatus(INavigationContext context) : base(context)
        {
        }

        #endregion



        #region Clean up the Resources

        /// <summary>
        /// Clean up the resources
        /// </summary>
        public override void Cleanup()
        {
            // Clearing through the property raises a change notification, so bound views drop the
            // sub-status before the base cleanup runs.
            if (SubStatus != null)
                SubStatus = null;
            base.Cleanup();
        }
        #endregion
    }

    /// <summary>
    /// Has no constructor of its own, so it is built with BaseViewModel's parameterless constructor
    /// and no navigation context.
    /// </summary>
    public class DummyCrewDetails : BaseViewModel
    {
        private int _clientId;
        public int ClientId
        {
            get { return _clientId; }
            set { Set(() => ClientId, ref _clientId, value); }
        }

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        private string _department;
        public string Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        private int _obDays;
        public int OBDays
        {
            get { return _obDays; }
            set { Set(() => OBDays, ref _obDays, value); }
        }

        private int _otHours;
        public int OTHours
        {
            get { return _otHours; }
            set { Set(() => OTHours, ref _otHours, value); }
        }

        /// <summary>
        /// The money amounts here are plain doubles, each set separately; no balance is computed
        /// from the others.
        /// </summary>
        private double _earnings;
        public double Earnings
        {
            get { return _earnings; }
            set { Set(() => Earnings, ref _earnings, value); }
        }

        private double _deductions;
        public double Deductions
        {
            get { return _deductions; }
            set { Set(() => Deductions, ref _deductions, value); }
        }

        private double _expense;
        public double Expense
        {
            get { return _expense; }
            set { Set(() => Expense, ref _expense, value); }
        }

        private double _contributions;
        public double Contributions
        {
            get { return _contributions; }
            set { Set(() => Contributions, ref _contributions, value); }
        }

        private double _balance;
        public double Balance
        {
            get { return _balance; }
            set { Set(() => Balance, ref _balance, value); }
        }

        private double _previousBalance;
        public double PreviousBalance
        {
            get { return _previousBalance; }
            set { Set(() => PreviousBalance, ref _previousBalance, value); }
        }

        private double _finalBalance;
        public double FinalBalance
        {
            get { return _finalBalance; }
            set { Set(() => FinalBalance, ref _finalBalance, value); }
        }

        private int _fromOfficeOB;
        public int FromOfficeOB
        {
            get { return _fromOfficeOB; }
            set { Set(() => FromOfficeOB, ref _fromOfficeOB, value); }
        }

        /// <summary>
        /// Stored as a string, unlike the integer FromOfficeOB above.
        /// </summary>
        private string _fromMasterOB;
        public string FromMasterOB
        {
            get { return _fromMasterOB; }
            set { Set(() => FromMasterOB, ref _fromMasterOB, value); }
        }

        private bool _crewStatus;
        public bool CrewStatus
        {
            get { return _crewStatus; }
            set { Set(() => CrewStatus, ref _crewStatus, value); }
        }

    }

    /// <summary>
    /// Pairs a transaction type label with a cost, both settable and bindable.
    /// </summary>
    public class DummyTransactionDetails : BaseViewModel
    {
        private string _transactionType;
        public string TransactionType
        {
            get { return _transactionType; }
            set { Set(() => TransactionType, ref _transactionType, value); }
        }


        private double _cost;
        public double Cost
        {
            get { return _cost; }
            set { Set(() => Cost, ref _cost, value); }
        }
    }

    /// <summary>
    /// Adds a date range and a center to the type and cost pair; the dates are non-nullable, so an
    /// unset date reads as DateTime.MinValue.
    /// </summary>
    public class DummyContributionDetails : BaseViewModel
    {
        private string _transactionType;
        public string TransactionType
        {
            get { return _transactionType; }
            set { Set(() => TransactionType, ref _transactionType, value); }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }


        private DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }


        private double _cost;
        public double Cost
        {
            get { return _cost; }
            set { Set(() => Cost, ref _cost, value); }
        }

        private string _center;
        public string Center
        {
            get { return _center; }
            set { Set(() => Center, ref _center, value); }
        }
    }


    /// <summary>
    /// Holds one service period row with status, rank, dates and a day count.
    /// </summary>
    public class DummyServiceDetails : BaseViewModel
    {
        private string _status;
        public string Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        private string _rank;
        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }


        private DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        /// <summary>
        /// Set independently of StartDate and EndDate; nothing here keeps it in step with the date
        /// range.
        /// </summary>
        private int _days;
        public int Days
        {
            get { return _days; }
            set { Set(() => Days, ref _days, value); }
        }

    }
}
