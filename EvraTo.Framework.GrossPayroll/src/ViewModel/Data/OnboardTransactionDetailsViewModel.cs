/*
 * Wraps an onboard transaction record in a bindable view model. Each property reads from and
 * writes to the wrapped entity, and a setter reports a change only when the value really differs.
 * The derived wrapper adds a display name built from the name parts, a collection of deduction
 * columns, and a command. The command looks up payroll period details for the record's PayId and
 * opens the payroll start view with them. Cleanup releases the column collection and the cached
 * command before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;

using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Every property below follows one pattern: with no entity, the getter returns the type's
    /// default and the setter does nothing. With an entity, the setter writes the value and calls
    /// AddConditionalIsDirty only when the value differs, then raises PropertyChanged either way.
    /// </summary>
    public class OnboardTransactionDetailsViewModel : BaseEntityWrapper<OnboardTransactionDetails>
    {
        public string CrewId
        {
            // Returns null rather than throwing when no entity is wrapped, so a binding evaluated
            // before an entity is attached shows an empty value.
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                // With no entity the incoming value is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals accepts null on either side. For strings it compares contents
                    // case-sensitively, so "abc" and "ABC" count as different and the second marks
                    // the record dirty.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        // Placed inside the inequality check so that writing back the current
                        // value leaves dirty tracking alone.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a control that pushes back an
                    // identical value is still told to refresh.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }


        /// <summary>
        /// Same write-through pattern as CrewId. Trailing spaces or a case difference count as a
        /// change.
        /// </summary>
        public string CrewPCN
        {
            get { return Entity != null ? Entity.CrewPCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        /// <summary>
        /// FirstName, MiddleName and Surname also feed CrewFullName on the derived wrapper, which
        /// is rebuilt on every read.
        /// </summary>
        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string MiddleName
        {
            get { return Entity != null ? Entity.MiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string Surname
        {
            get { return Entity != null ? Entity.Surname : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }
        /// <summary>
        /// RnkId, RankShortCode and RankDescription are stored separately. Setting one does not
        /// update the others.
        /// </summary>
        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so the getter returns 0 when no entity is wrapped, which looks the same as
        /// a stored 0.
        /// </summary>
        public int RankSequenceNumber
        {
            get { return Entity != null ? Entity.RankSequenceNumber : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed before comparing, and boxed ints with the same value
                    // compare equal, so setting 3 over 3 does not mark dirty.
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// The department id and its name and short code are stored separately, like the rank
        /// fields.
        /// </summary>
        public string DepId
        {
            get { return Entity != null ? Entity.DepId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Nullable amount. Null with no entity, and null is also a valid stored value. Boxed
        /// decimals compare by numeric value, so setting 5.00 over 5.0 is treated as no change and
        /// the entity keeps 5.0.
        /// </summary>
        public decimal? AdminLaundryAmount
        {
            get { return Entity != null ? Entity.AdminLaundryAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // A null decimal? boxes to null, so null over null counts as equal and does
                    // not mark dirty.
                    if (!object.Equals(Entity.AdminLaundryAmount, value))
                    {
                        Entity.AdminLaundryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdminLaundryAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? HoldCleaningAmount
        {
            get { return Entity != null ? Entity.HoldCleaningAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HoldCleaningAmount, value))
                    {
                        Entity.HoldCleaningAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HoldCleaningAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? FixedAllotmentAmount
        {
            get { return Entity != null ? Entity.FixedAllotmentAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FixedAllotmentAmount, value))
                    {
                        Entity.FixedAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FixedAllotmentAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? ExtraAllotmentAmount
        {
            get { return Entity != null ? Entity.ExtraAllotmentAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExtraAllotmentAmount, value))
                    {
                        Entity.ExtraAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtraAllotmentAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? SlopChestAmount
        {
            get { return Entity != null ? Entity.SlopChestAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlopChestAmount, value))
                    {
                        Entity.SlopChestAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlopChestAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? MailTelecomAmount
        {
            get { return Entity != null ? Entity.MailTelecomAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MailTelecomAmount, value))
                    {
                        Entity.MailTelecomAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MailTelecomAmount);
                }
            }
        }
        /// <summary>
        /// Same nullable-amount handling as AdminLaundryAmount.
        /// </summary>
        public decimal? CashAdvanceAmount
        {
            get { return Entity != null ? Entity.CashAdvanceAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CashAdvanceAmount, value))
                    {
                        Entity.CashAdvanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAdvanceAmount);
                }
            }
        }
        /// <summary>
        /// Nullable int. The getter cannot tell a missing entity from a null stored value.
        /// </summary>
        public int? SasId
        {
            get { return Entity != null ? Entity.SasId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }
        /// <summary>
        /// String identifier with the same case-sensitive change check as CrewId.
        /// </summary>
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so two values with the same ticks but a different
        /// Kind count as unchanged and do not mark dirty.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return Entity != null ? Entity.SignOnDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }
        /// <summary>
        /// Same comparison rules as SignOnDate. Nothing here checks that sign-off falls after
        /// sign-on.
        /// </summary>
        public DateTime? SignOffDate
        {
            get { return Entity != null ? Entity.SignOffDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }
        /// <summary>
        /// Lists compare by reference. Assigning a new list with the same items marks dirty. Adding
        /// to or removing from the current list bypasses this setter, so it raises no notification
        /// and causes no dirty marking.
        /// </summary>
        public List<OBColumnDetail> ColumnDetail
        {
            get { return Entity != null ? Entity.ColumnDetail : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a different list instance passes this check.
                    if (!object.Equals(Entity.ColumnDetail, value))
                    {
                        Entity.ColumnDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ColumnDetail);
                }
            }
        }
        /// <summary>
        /// Nullable decimal, compared by numeric value like the amount fields.
        /// </summary>
        public decimal? OverTimeHrs
        {
            get { return Entity != null ? Entity.OverTimeHrs : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverTimeHrs, value))
                    {
                        Entity.OverTimeHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverTimeHrs);
                }
            }
        }
        /// <summary>
        /// Holds child records of the same entity type. Like ColumnDetail, it compares by
        /// reference, so changes inside the list are not seen here.
        /// </summary>
        public List<OnboardTransactionDetails> CrewEarningDeduction
        {
            get { return Entity != null ? Entity.CrewEarningDeduction : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEarningDeduction, value))
                    {
                        Entity.CrewEarningDeduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewEarningDeduction);
                }
            }
        }
        /// <summary>
        /// Nullable decimal, so fractional values are possible. Nothing here limits it against
        /// MaxTravelDays.
        /// </summary>
        public decimal? TravelDays
        {
            get { return Entity != null ? Entity.TravelDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }



        /// <summary>
        /// String identifier with the same pattern as the other id properties.
        /// </summary>
        public string StsId
        {
            get { return Entity != null ? Entity.StsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }
        /// <summary>
        /// Nullable decimal, compared by numeric value.
        /// </summary>
        public decimal? OnboardDays
        {
            get { return Entity != null ? Entity.OnboardDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardDays, value))
                    {
                        Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }


        /// <summary>
        /// String identifier with the same pattern as the other id properties.
        /// </summary>
        public string PsnId
        {
            get { return Entity != null ? Entity.PsnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsnId);
                }
            }
        }

        /// <summary>
        /// Nullable decimal, compared by numeric value.
        /// </summary>
        public decimal? StaticValue
        {
            get { return Entity != null ? Entity.StaticValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StaticValue, value))
                    {
                        Entity.StaticValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StaticValue);
                }
            }
        }

        /// <summary>
        /// Nullable int. It sits alongside TravelDays, but nothing here enforces it.
        /// </summary>
        public int? MaxTravelDays
        {
            get { return Entity != null ? Entity.MaxTravelDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxTravelDays, value))
                    {
                        Entity.MaxTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxTravelDays);
                }
            }
        }

        /// <summary>
        /// Nullable decimal. Its scale (whether 12 means 12 percent or 0.12 means 12 percent) is
        /// not decided here.
        /// </summary>
        public decimal? PFPercentage
        {
            get { return Entity != null ? Entity.PFPercentage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PFPercentage, value))
                    {
                        Entity.PFPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PFPercentage);
                }
            }
        }
        
        /// <summary>
        /// Nullable decimal, compared by numeric value.
        /// </summary>
        public decimal? RollOverBalance
        {
            get { return Entity != null ? Entity.RollOverBalance : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RollOverBalance, value))
                    {
                        Entity.RollOverBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RollOverBalance);
                }
            }
        }

        /// <summary>
        /// Stored as its own field next to VesselId. Setting one does not update the other.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Free-text string. It is compared case-sensitively, so "usd" and "USD" count as
        /// different.
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// Non-nullable bool, so a missing entity reads as false, the same as a record not yet
        /// imported.
        /// </summary>
        public bool ImportedToPayroll
        {
            get { return Entity != null ? Entity.ImportedToPayroll : false; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so setting true over true is a no-op apart
                    // from the notification.
                    if (!object.Equals(Entity.ImportedToPayroll, value))
                    {
                        Entity.ImportedToPayroll = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImportedToPayroll);
                }
            }
        }

        /// <summary>
        /// Vessel identifier. It is not passed to the payroll navigation below.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// ClientId is copied into the payroll summary when navigating to payroll.
        /// </summary>
        public string ClientId
        {
            get { return Entity != null ? Entity.ClientId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        /// <summary>
        /// PayId drives NavigateToPayroll. When it is blank, the command does nothing visible.
        /// </summary>
        public string PayId
        {
            get { return Entity != null ? Entity.PayId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public OnboardTransactionDetailsViewModel(OnboardTransactionDetails entity, INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument. The constructors that build a fresh entity pass
        /// true there instead. The last base argument is true in both.
        /// </summary>
        public OnboardTransactionDetailsViewModel(OnboardTransactionDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Creates a new empty entity and defaults isStartMarkingDirty to true.
        /// </summary>
        public OnboardTransactionDetailsViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Supplies a newly constructed OnboardTransactionDetails, so Entity starts non-null and
        /// the setters take effect at once.
        /// </summary>
        public OnboardTransactionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OnboardTransactionDetails(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes nothing to the base constructor. If Entity stays unset, every getter returns its
        /// default and every setter is ignored until an entity is supplied.
        /// </summary>
        public OnboardTransactionDetailsViewModel() { }

        #endregion
    }


    /// <summary>
    /// Adds a display name, a deduction-column collection and payroll navigation on top of the
    /// plain property wrapper.
    /// </summary>
    public class OnboardTransactionDetailsViewModelWrapper : OnboardTransactionDetailsViewModel
    {
        /// <summary>
        /// Owned by this instance, and cleaned up and released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _columns;
        /// <summary>
        /// Created lazily on first access to NavigateToPayrollCommand and released in Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateToPayrollCommand;

        /// <summary>
        /// Rebuilt on every read from the current name parts. Example: Surname "Doe", FirstName
        /// "Jane", MiddleName null gives "Doe, Jane". With a blank surname and middle name "Ann",
        /// it gives "Jane Ann".
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // The comma is attached only when the surname is non-blank, so a record with no
                // surname never shows a leading comma.
                var names = new List<string> { !string.IsNullOrWhiteSpace(Surname) ? Surname + "," : null, FirstName, MiddleName };
                // Drops null, empty and whitespace-only parts before joining, so missing names
                // leave no double spaces. When every part is blank, the result is an empty string.
                return string.Join(" ", names.Where(name => !string.IsNullOrWhiteSpace(name)));
            }
        }
        public SpecialisedObservableCollection<DeductionGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                // MvvmLight's Set assigns and raises PropertyChanged only when the new collection
                // differs from the current one. It does not clean up the collection being
                // replaced.
                Set(() => Columns, ref _columns, value);
            }
        }
        /// <summary>
        /// Created on first read and reused afterwards. Because Cleanup sets the field to null, a
        /// read after Cleanup creates a new command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateToPayrollCommand => this._navigateToPayrollCommand ?? (_navigateToPayrollCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.NavigateToPayroll));

        /// <summary>
        /// isStartMarkingDirty is optional and defaults to true, matching the base constructor
        /// chain.
        /// </summary>
        public OnboardTransactionDetailsViewModelWrapper(OnboardTransactionDetails entity, INavigationContext context, bool isStartMarkingDirty = true) : base(entity, context, isStartMarkingDirty)
        {

        }
        public OnboardTransactionDetailsViewModelWrapper() { }

        /// <summary>
        /// Starts the lookup and returns without awaiting it. The command finishes at once while
        /// the busy state, the service call and the navigation carry on asynchronously.
        /// </summary>
        private void NavigateToPayroll()
        {
            // The current PayId is read here and passed in as payId.
            var task = GetPayrollNavigationParameters(PayId);
        }
        /// <summary>
        /// Sets the busy state, fetches period dates and status for the pay id, and opens the
        /// payroll start view only when a result comes back.
        /// </summary>
        private async Task GetPayrollNavigationParameters(string payId)
        {
            // Paired with RemoveIsBusy in the finally block, so every exit path clears the busy
            // state: success, no result, cancellation or any other exception.
            AddIsBusy();

            try
            {
                // Stays null unless the service returns parameters, and null means no navigation
                // happens.
                PayrollNavigationParameters payrollNavigationParameters = null;

                // A null, empty or whitespace pay id skips the service call entirely, so nothing
                // is opened.
                if (!string.IsNullOrWhiteSpace(payId))
                {
                    // Uses the view model's current cancellation token. A cancellation surfaces as
                    // OperationCanceledException and is caught below.
                    payrollNavigationParameters = await VMService.DataService.CrewingDataserviceAPI.GetPayrollNavigationParameters(payId, GetCurrentCancellationToken());
                }

                // Also covers a service call that completes but returns null.
                if (payrollNavigationParameters != null)
                {
                    // The summary view model carries ClientId and PayId from this record into the
                    // payroll view as the "EarningDeductionItem" entry.
                    var payrollSummary = new Framework.Common.Module.ViewModelBase.PayrollSummaryResponseViewModel(NavigationContext, false)
                    {
                        ClientId = ClientId,
                        PayId = PayId
                    };

                    // The receiving view reads these string keys, so renaming a key here breaks
                    // what that view receives. FleetId is always sent as null from this path.
                    var navigationParameter = new Dictionary<string, object>
                    {
                        { "PayRollPeriodStartDate", payrollNavigationParameters.PeriodStartDate},
                        { "PayRollPeriodEndDate", payrollNavigationParameters.PeriodEndDate },
                        { "EarningDeductionItem", payrollSummary},
                        { "Status", payrollNavigationParameters.PayrollStatusId },
                        { "FleetId", null },
                    };

                    // Runs only after a successful lookup, with dates and status taken from the
                    // service result.
                    VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(navigationParameter);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs after the try block whether it finished normally, was cancelled, or threw.
                RemoveIsBusy();
            }
        }
        #region Cleanup

        /// <summary>
        /// Releases what this subclass owns before handing over to the base class.
        /// </summary>
        public override void Cleanup()
        {
            if (_columns != null)
            {
                // Cleans up the owned collection before the reference is dropped.
                _columns.Cleanup();
                // Setting the field directly skips any PropertyChanged notification for Columns
                // during teardown.
                _columns = null;
            }

            // Drops the cached command. A later read of NavigateToPayrollCommand creates a new
            // one.
            _navigateToPayrollCommand = null;

            // Called last so the base class cleans up only after this subclass has released its
            // own members.
            base.Cleanup();
        }
        #endregion

    }


}
