/*
 * Wraps one OBCrewAllotmentDetailResponse as a grid row view model. Nearly every property reads
 * straight from the wrapped entity and writes back to it, marking the row dirty through
 * AddConditionalIsDirty and raising notices through RaisePropertyChanged. Construction creates a
 * fresh entity, then OnInitialised captures the amount baseline, derives the crew full name and
 * the merged display cells, and registers the Amount validation. A write to Amount is rounded to
 * two places by OnAmountChanging; if the rounded value is stored, OnAmountChanged may select the
 * row and calls the owner back through the SelectionChanged and ConfirmAllotmentAmountChanged
 * fields. Cleanup drops those callbacks and the missing-details list before the base cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewAllotmentDetailResponseViewModel : BaseEntityWrapper<OBCrewAllotmentDetailResponse>
    {
        /// <summary>
        /// Always starts from an empty OBCrewAllotmentDetailResponse, so every getter below reads
        /// the defaults of that new entity until its fields are filled; the flag passed as
        /// isStartMarkingDirty is handed on to the base unchanged.
        /// </summary>
        public OBCrewAllotmentDetailResponseViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(
                new OBCrewAllotmentDetailResponse(),
                context,
                true,
                isStartMarkingDirty,
                true)
        {
            // Runs after the base constructor has attached the entity, so LastAmount, the full
            // name and the merged cells are taken from whatever the entity holds at this moment
            // and are not recomputed later when those fields change.
            this.OnInitialised();
        }

        /// <summary>
        /// A public delegate field rather than an event, so owner code can replace any handler with
        /// = or combine handlers with +=. OnAmountChanged passes this row to it at the moment it
        /// marks the line selected.
        /// </summary>
        public Action<OBCrewAllotmentDetailResponseViewModel> SelectionChanged;

        /// <summary>
        /// OnAmountChanged invokes this with this row after a stored change of Amount. Amount is
        /// rounded first, so typing 10.004 over a stored 10.00 never reaches it.
        /// </summary>
        public Action<OBCrewAllotmentDetailResponseViewModel> ConfirmAllotmentAmountChanged;

        #region Fields

        /// <summary>
        /// Backing store for LastAmount, the baseline that OnAmountChanged compares new amounts
        /// against. OnInitialised sets it from the entity's amount.
        /// </summary>
        private System.Nullable<decimal> _lastAmount;
        private string _missingData;
        /// <summary>
        /// Holds an empty list from OnInitialised onward and null after Cleanup, so code reading
        /// MissingCrewDetails after Cleanup gets null.
        /// </summary>
        private List<string> _missingCrewDetails;
        private bool? _isExcluded;
        private bool _isCrewGeometryVisible;
        /// <summary>
        /// Starts false. It is set true either through the IsAllotmentSelected setter or directly
        /// by OnAmountChanged. Only the setter can set it back to false.
        /// </summary>
        private bool _isAllotmentSelected;
        private bool _isConfirmAllotmentSelected;
        private bool _isAllotmentUnderProcess;

        private System.Nullable<decimal> _availableBalance;
        private System.Nullable<decimal> _originalAvailableBalance;

        private bool _hasMultipleEntries;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Stays null when OnInitialised finds a blank full name, so a binding to
        /// CrewNameMergedCellValue must allow null.
        /// </summary>
        private OnboardCrewing.MergedCellValueViewModel _crewNameMergedCellValue;

        /// <summary>
        /// Every wrapper property below follows one pattern: reads yield null or the type default
        /// when Entity is null, writes are dropped when Entity is null, and only a real change
        /// marks the line dirty, though the change notice is raised either way.
        /// </summary>
        public string ObaId
        {
            // The getter uses ?. so a row with no entity reads null. The lambda passed to
            // RaisePropertyChanged names the property by expression rather than by a string
            // literal.
            get { return this.Entity?.ObaId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.ObaId, value)) { this.Entity.ObaId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ObaId); } }
        }
        /// <summary>
        /// Null until OnInitialised runs. If all three name parts are null at that moment, it stays
        /// null and no name merged cell is created.
        /// </summary>
        private string _crewFullName;
        public string CrewId
        {
            get { return this.Entity?.CrewId; }
            // object.Equals on strings is ordinal and case-sensitive, so writing "c01" over "C01"
            // counts as a change, and so does writing "" over null. The merged cells were given
            // the CrewId that was present in OnInitialised, and this setter does not pass a new
            // value on to them.
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewId, value)) { this.Entity.CrewId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => CrewId); } }
        }
        public string SetId
        {
            get { return this.Entity?.SetId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SetId, value)) { this.Entity.SetId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SetId); } }
        }
        public string HeaderId
        {
            get { return this.Entity?.HeaderId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.HeaderId, value)) { this.Entity.HeaderId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => HeaderId); } }
        }
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.VesselId, value)) { this.Entity.VesselId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => VesselId); } }
        }
        public string AccountId
        {
            get { return this.Entity?.AccountId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountId, value)) { this.Entity.AccountId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AccountId); } }
        }
        public System.Nullable<DateTime> SignOnDate
        {
            get { return this.Entity?.SignOnDate; }
            // object.Equals on two DateTime values compares ticks only. A date that differs from
            // the stored one only in its Kind, such as local versus UTC with the same ticks, is
            // treated as unchanged and is not written to the entity.
            set { if (Entity != null) { if (!object.Equals(this.Entity.SignOnDate, value)) { this.Entity.SignOnDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SignOnDate); } }
        }
        public System.Nullable<DateTime> SignOffDate
        {
            get { return this.Entity?.SignOffDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SignOffDate, value)) { this.Entity.SignOffDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SignOffDate); } }
        }
        public string CrewFirstName
        {
            get
            {
                return this.Entity?.CrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only CrewFirstName is notified here. CrewFullName and
                    // CrewNameMergedCellValue are not touched by this setter.
                    this.RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get
            {
                return this.Entity?.CrewMiddleName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewMiddleName, value))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        public string CrewLastName
        {
            get { return this.Entity?.CrewLastName; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewLastName, value)) { this.Entity.CrewLastName = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => CrewLastName); } }
        }
        public string RnkId
        {
            get { return this.Entity?.RnkId; }
            // RnkId, RankDescription and RankShortCode are separate entity fields, and setting one
            // here leaves the other two as they were.
            set { if (Entity != null) { if (!object.Equals(this.Entity.RnkId, value)) { this.Entity.RnkId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => RnkId); } }
        }
        public string RankDescription
        {
            get { return this.Entity?.RankDescription; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankDescription, value)) { this.Entity.RankDescription = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => RankDescription); } }
        }
        public string RankShortCode
        {
            get { return this.Entity?.RankShortCode; }
            // If this text was non-blank in OnInitialised, the rank merged cell was built from it
            // then. This setter neither creates, updates nor clears that cell.
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankShortCode, value)) { this.Entity.RankShortCode = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => RankShortCode); } }
        }
        public int RankSequenceNumber
        {
            // A missing entity reads as 0, which cannot be told apart from a real rank sequence of
            // zero.
            get { return this.Entity?.RankSequenceNumber ?? default(int); }
            // Writing 0 to an entity that already holds 0 is no change, so nothing is marked
            // dirty, but the RankSequenceNumber notice still fires.
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankSequenceNumber, value)) { this.Entity.RankSequenceNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => RankSequenceNumber); } }
        }
        public string DepartmentName
        {
            get { return this.Entity?.DepartmentName; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.DepartmentName, value)) { this.Entity.DepartmentName = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => DepartmentName); } }
        }
        public string DepartmentShortCode
        {
            get { return this.Entity?.DepartmentShortCode; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.DepartmentShortCode, value)) { this.Entity.DepartmentShortCode = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => DepartmentShortCode); } }
        }
        public System.Nullable<bool> IsFixedAllotment
        {
            get { return this.Entity?.IsFixedAllotment; }
            // For a nullable bool, null and false count as different values. Writing false over
            // null stores it and marks the row dirty, although AllotmentType reads "Extra" both
            // before and after. The setter raises no notice for AllotmentType, which is computed
            // on each read.
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsFixedAllotment, value)) { this.Entity.IsFixedAllotment = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsFixedAllotment); } }
        }
        /// <summary>
        /// Any value other than true, including null when the entity has no flag, is shown as
        /// "Extra".
        /// </summary>
        public string AllotmentType => IsFixedAllotment == true ? "Fixed" : "Extra";

        public System.Nullable<decimal> Amount
        {
            // The getter itself does no rounding. Only values written through this setter pass
            // through OnAmountChanging; a value placed on the entity another way is returned as it
            // was stored.
            get { return this.Entity?.Amount; }
            set 
            { 
                // With no entity, the whole write is dropped: no rounding, no callbacks and no
                // change notice.
                if (Entity != null) 
                {
                    // The rounding must happen before the equality test, so that typing 10.004
                    // over a stored 10.00 compares equal and neither marks the line dirty nor
                    // raises the amount callbacks.
                    this.OnAmountChanging(ref value);
                    // RaisePropertyChanged below still fires when the value is unchanged, so a
                    // bound grid cell that showed the unrounded text is refreshed to the rounded
                    // amount.
                    if (!object.Equals(this.Entity.Amount, value)) 
                    { 
                        // The value stored here has already been rounded, so after an edit through
                        // this setter the entity holds at most two decimal places.
                        this.Entity.Amount = value; 
                        this.AddConditionalIsDirty();
                        // Called only after the entity holds the new value, because
                        // OnAmountChanged reads this.Amount back and compares it with LastAmount.
                        this.OnAmountChanged();
                    } 
                    this.RaisePropertyChanged(() => Amount); 
                } 
            }
        }
        public string Currency
        {
            get { return this.Entity?.Currency; }
            // Currency, AccountCurrency and BasicWageCurrency are separate entity fields. This
            // setter writes only Currency and converts or updates nothing else.
            set { if (Entity != null) { if (!object.Equals(this.Entity.Currency, value)) { this.Entity.Currency = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Currency); } }
        }
        public string AllotmentReasonId
        {
            get { return this.Entity?.AllotmentReasonId; }
            // Setting the id does not fill AllotmentReason, and setting AllotmentReason does not
            // fill the id; each setter writes only its own entity field.
            set { if (Entity != null) { if (!object.Equals(this.Entity.AllotmentReasonId, value)) { this.Entity.AllotmentReasonId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AllotmentReasonId); } }
        }

        public string AllotmentReason
        {
            get { return this.Entity?.AllotmentReason; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.AllotmentReason, value)) { this.Entity.AllotmentReason = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AllotmentReason); } }
        }
        public string BeneficiaryAccountName
        {
            get { return this.Entity?.BeneficiaryAccountName; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BeneficiaryAccountName, value)) { this.Entity.BeneficiaryAccountName = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BeneficiaryAccountName); } }
        }
        public string BeneficiaryBank
        {
            get { return this.Entity?.BeneficiaryBank; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BeneficiaryBank, value)) { this.Entity.BeneficiaryBank = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BeneficiaryBank); } }
        }
        public string BankBranchCode
        {
            get { return this.Entity?.BankBranchCode; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BankBranchCode, value)) { this.Entity.BankBranchCode = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BankBranchCode); } }
        }
        public string BankSortCode
        {
            get { return this.Entity?.BankSortCode; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BankSortCode, value)) { this.Entity.BankSortCode = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BankSortCode); } }
        }
        public string BankBranch
        {
            get { return this.Entity?.BankBranch; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BankBranch, value)) { this.Entity.BankBranch = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BankBranch); } }
        }
        public string AccountNumber
        {
            get { return this.Entity?.AccountNumber; }
            // The ordinal string comparison treats "0012" and "12" as different values, so
            // reformatting an account number marks the row dirty.
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountNumber, value)) { this.Entity.AccountNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AccountNumber); } }
        }
        public bool IsDeleted
        {
            // A missing entity reads as false, the same as a line that is not deleted.
            get { return this.Entity?.IsDeleted ?? default(bool); }
            // Setting this flag only stores it, marks the row dirty and notifies. It does not run
            // Cleanup or remove the row from any collection.
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsDeleted, value)) { this.Entity.IsDeleted = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsDeleted); } }
        }
        public System.Nullable<int> SasId
        {
            get { return this.Entity?.SasId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SasId, value)) { this.Entity.SasId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SasId); } }
        }
        public System.Nullable<int> AccountPriority
        {
            get { return this.Entity?.AccountPriority; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountPriority, value)) { this.Entity.AccountPriority = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AccountPriority); } }
        }
        public bool IsFinalWageExists
        {
            get { return this.Entity?.IsFinalWageExists ?? default(bool); }
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsFinalWageExists, value)) { this.Entity.IsFinalWageExists = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsFinalWageExists); } }
        }
        public System.Nullable<DateTime> TransactionDate
        {
            get { return this.Entity?.TransactionDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionDate, value)) { this.Entity.TransactionDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => TransactionDate); } }
        }
        public System.Nullable<bool> IsAddedBySeafarer
        {
            get { return this.Entity?.IsAddedBySeafarer; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsAddedBySeafarer, value)) { this.Entity.IsAddedBySeafarer = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsAddedBySeafarer); } }
        }
        public System.Nullable<DateTime> SubmittedDate
        {
            get { return this.Entity?.SubmittedDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SubmittedDate, value)) { this.Entity.SubmittedDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SubmittedDate); } }
        }
        /// <summary>
        /// The Amount rule reads this status whenever that rule runs. This setter raises a notice
        /// for TransactionStatus only, not for Amount, even though the rule depends on this value.
        /// </summary>
        public System.Nullable<EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionStatus> TransactionStatus
        {
            get { return this.Entity?.TransactionStatus; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionStatus, value)) { this.Entity.TransactionStatus = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => TransactionStatus); } }
        }
        public System.Guid rowGuid
        {
            // A missing entity reads as Guid.Empty.
            get { return this.Entity?.rowGuid ?? default(System.Guid); }
            // Guid equality compares the full value, so writing an equal Guid obtained elsewhere
            // is treated as unchanged and does not mark the row dirty.
            set { if (Entity != null) { if (!object.Equals(this.Entity.rowGuid, value)) { this.Entity.rowGuid = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => rowGuid); } }
        }
        public System.Nullable<int> SubmittedAllotmentAccountCount
        {
            get { return this.Entity?.SubmittedAllotmentAccountCount; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SubmittedAllotmentAccountCount, value)) { this.Entity.SubmittedAllotmentAccountCount = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SubmittedAllotmentAccountCount); } }
        }
        public string Nationality
        {
            get { return this.Entity?.Nationality; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.Nationality, value)) { this.Entity.Nationality = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Nationality); } }
        }
        public System.Nullable<decimal> BasicWage
        {
            get { return this.Entity?.BasicWage; }
            // Unlike Amount, no rounding is applied, so 1234.5678 is stored as written. Decimal
            // equality is numeric, so writing 5.50 over a stored 5.5 is seen as unchanged and the
            // entity keeps 5.5.
            set { if (Entity != null) { if (!object.Equals(this.Entity.BasicWage, value)) { this.Entity.BasicWage = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BasicWage); } }
        }
        public string BasicWageCurrency
        {
            get { return this.Entity?.BasicWageCurrency; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BasicWageCurrency, value)) { this.Entity.BasicWageCurrency = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BasicWageCurrency); } }
        }
        public string TransactionStatusId
        {
            get { return this.Entity?.TransactionStatusId; }
            // TransactionStatusId is a separate string field. Setting it does not change
            // TransactionStatus, which is the value the Amount rule tests.
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionStatusId, value)) { this.Entity.TransactionStatusId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => TransactionStatusId); } }
        }
        public string StatusDescription
        {
            get { return this.Entity?.StatusDescription; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.StatusDescription, value)) { this.Entity.StatusDescription = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => StatusDescription); } }
        }
        public System.Nullable<decimal> BasicWageConverted
        {
            get { return this.Entity?.BasicWageConverted; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BasicWageConverted, value)) { this.Entity.BasicWageConverted = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BasicWageConverted); } }
        }
        public System.Nullable<bool> IsAddedToPayroll
        {
            get { return this.Entity?.IsAddedToPayroll; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsAddedToPayroll, value)) { this.Entity.IsAddedToPayroll = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsAddedToPayroll); } }
        }
        public System.Nullable<bool> IsCrewOffSign
        {
            get { return this.Entity?.IsCrewOffSign; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsCrewOffSign, value)) { this.Entity.IsCrewOffSign = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsCrewOffSign); } }
        }
        public System.Nullable<decimal> Deductions
        {
            get { return this.Entity?.Deductions; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.Deductions, value)) { this.Entity.Deductions = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Deductions); } }
        }
        public System.Nullable<decimal> Earnings
        {
            get { return this.Entity?.Earnings; }
            // The figure is stored as given, without rounding. No other balance property here is
            // recalculated when it changes.
            set { if (Entity != null) { if (!object.Equals(this.Entity.Earnings, value)) { this.Entity.Earnings = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Earnings); } }
        }
        public System.Nullable<decimal> Expenses
        {
            get { return this.Entity?.Expenses; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.Expenses, value)) { this.Entity.Expenses = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => Expenses); } }
        }
        public System.Nullable<decimal> EstContractualEarnings
        {
            get { return this.Entity?.EstContractualEarnings; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.EstContractualEarnings, value)) { this.Entity.EstContractualEarnings = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => EstContractualEarnings); } }
        }
        public System.Nullable<decimal> RollOverBalance
        {
            get { return this.Entity?.RollOverBalance; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.RollOverBalance, value)) { this.Entity.RollOverBalance = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => RollOverBalance); } }
        }
        public System.Nullable<decimal> AccumulativeBalance
        {
            get { return this.Entity?.AccumulativeBalance; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccumulativeBalance, value)) { this.Entity.AccumulativeBalance = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AccumulativeBalance); } }
        }
        public string AccountCurrency
        {
            get { return this.Entity?.AccountCurrency; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountCurrency, value)) { this.Entity.AccountCurrency = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => AccountCurrency); } }
        }
        public string CountryId
        {
            get { return this.Entity?.CountryId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.CountryId, value)) { this.Entity.CountryId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => CountryId); } }
        }
        public string SwiftCode
        {
            get { return this.Entity?.SwiftCode; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SwiftCode, value)) { this.Entity.SwiftCode = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SwiftCode); } }
        }
        public System.Nullable<int> DeductionPriority
        {
            get { return this.Entity?.DeductionPriority; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.DeductionPriority, value)) { this.Entity.DeductionPriority = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => DeductionPriority); } }
        }
        public string PayCenterId
        {
            get { return this.Entity?.PayCenterId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.PayCenterId, value)) { this.Entity.PayCenterId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => PayCenterId); } }
        }
        public string PayCenterName
        {
            get { return this.Entity?.PayCenterName; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.PayCenterName, value)) { this.Entity.PayCenterName = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => PayCenterName); } }
        }
        public System.Nullable<DateTime> ContractStartDate
        {
            get { return this.Entity?.ContractStartDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.ContractStartDate, value)) { this.Entity.ContractStartDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ContractStartDate); } }
        }
        public System.Nullable<DateTime> ContractEndDate
        {
            get { return this.Entity?.ContractEndDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.ContractEndDate, value)) { this.Entity.ContractEndDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ContractEndDate); } }
        }
        public string MCRNumber
        {
            get { return this.Entity?.MCRNumber; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.MCRNumber, value)) { this.Entity.MCRNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => MCRNumber); } }
        }
        public string HDMFNumber
        {
            get { return this.Entity?.HDMFNumber; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.HDMFNumber, value)) { this.Entity.HDMFNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => HDMFNumber); } }
        }
        public string SocialSecurityNumber
        {
            get { return this.Entity?.SocialSecurityNumber; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.SocialSecurityNumber, value)) { this.Entity.SocialSecurityNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => SocialSecurityNumber); } }
        }
        public string TaxNumber
        {
            get { return this.Entity?.TaxNumber; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.TaxNumber, value)) { this.Entity.TaxNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => TaxNumber); } }
        }
        public System.Nullable<DateTime> DOB
        {
            get { return this.Entity?.DOB; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.DOB, value)) { this.Entity.DOB = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => DOB); } }
        }
        public System.Nullable<DateTime> WageStartDate
        {
            get { return this.Entity?.WageStartDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.WageStartDate, value)) { this.Entity.WageStartDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => WageStartDate); } }
        }
        public System.Nullable<DateTime> WageEndDate
        {
            get { return this.Entity?.WageEndDate; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.WageEndDate, value)) { this.Entity.WageEndDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => WageEndDate); } }
        }
        public string ContractId
        {
            get { return this.Entity?.ContractId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.ContractId, value)) { this.Entity.ContractId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ContractId); } }
        }
        public System.Nullable<bool> IsInAPS
        {
            get { return this.Entity?.IsInAPS; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.IsInAPS, value)) { this.Entity.IsInAPS = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => IsInAPS); } }
        }
        public string BankId
        {
            get { return this.Entity?.BankId; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.BankId, value)) { this.Entity.BankId = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => BankId); } }
        }
        public System.Nullable<bool> HasFixedAllotment
        {
            get { return this.Entity?.HasFixedAllotment; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.HasFixedAllotment, value)) { this.Entity.HasFixedAllotment = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => HasFixedAllotment); } }
        }
        public string ValidationErrorForPayroll
        {
            get { return this.Entity?.ValidationErrorForPayroll; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.ValidationErrorForPayroll, value)) { this.Entity.ValidationErrorForPayroll = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => ValidationErrorForPayroll); } }
        }
        public string PCNNumber
        {
            get { return this.Entity?.PCNNumber; }
            set { if (Entity != null) { if (!object.Equals(this.Entity.PCNNumber, value)) { this.Entity.PCNNumber = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => PCNNumber); } }
        }

        #region MergedCellValues

        private OnboardCrewing.MergedCellValueViewModel _crewRankMergedCellValue;
        private OnboardCrewing.MergedCellValueViewModel _crewNationalityMergeCellValue;

        #endregion MergedCellValues

        #endregion Properties

        /// <summary>
        /// Order matters here: the amount baseline and the full name must be set before the merged
        /// cells that display them, and validations are registered last once the initial state
        /// exists.
        /// </summary>
        private void OnInitialised()
        {
            // A new empty list replaces whatever was there and raises its notice. Only Cleanup
            // sets it back to null.
            this.MissingCrewDetails = new List<string>();
            // This baseline is what OnAmountChanged compares against, so re-entering the loaded
            // amount does not count as a new selection.
            this.LastAmount = this.Amount;
            // Builds "Last, First Middle" when a last name exists, else "First Middle" or just the
            // middle name. Example: Smith, John, A gives "Smith, John A"; no last or first name
            // with middle A gives "A". A missing middle name leaves a trailing space after the
            // first name.
            if (string.IsNullOrWhiteSpace(CrewLastName))
            {
                this.CrewFullName = !string.IsNullOrWhiteSpace(CrewFirstName) ? $"{CrewFirstName} {CrewMiddleName}" : CrewMiddleName;
            }
            else
            {
                // When the last name is present but the first name is blank, only the middle name
                // follows the comma. Smith with middle A gives "Smith, A", and Smith with no first
                // or middle name gives "Smith, " ending in a comma and a space.
                this.CrewFullName = $"{CrewLastName}, {(!string.IsNullOrWhiteSpace(CrewFirstName) ? $"{CrewFirstName} {CrewMiddleName}" : $"{CrewMiddleName}")}";
            }

            // Each merged cell is created only when its text is present, so the related
            // merged-cell properties stay null for blank names, ranks or nationalities and
            // bindings must allow that.
            if (!string.IsNullOrWhiteSpace(this.CrewFullName))
            {
                // The name cell uses the hyperlink-light read-only style, and its first argument
                // is CrewId as read at this moment.
                this.CrewNameMergedCellValue = new OnboardCrewing.MergedCellValueViewModel(
                    CrewId,
                    this.CrewFullName,
                    MergeCellValueStyleType.ReadOnlyHyperLinkLight);
            }
            if (!string.IsNullOrWhiteSpace(this.RankShortCode))
            {
                // The rank cell shows RankShortCode, not RankDescription, and uses its own rank
                // style.
                this.CrewRankMergedCellValue = new OnboardCrewing.MergedCellValueViewModel(
                    CrewId,
                    this.RankShortCode,
                    MergeCellValueStyleType.ReadOnlyRankJobViewRank);
            }
            if (!string.IsNullOrWhiteSpace(this.Nationality))
            {
                // Nationality gets the plain ReadOnly style rather than the hyperlink style used
                // for the name cell.
                this.CrewNationalityMergeCellValue = new OnboardCrewing.MergedCellValueViewModel(
                    CrewId,
                    this.Nationality,
                    MergeCellValueStyleType.ReadOnly);
            }

            // Registered once per instance here; calling CreateValidations again would add the
            // same Amount rule a second time through AddPropertyValidation.
            this.CreateValidations();
        }

        /// <summary>
        /// Takes the value by ref so that the Amount setter both compares and stores the rounded
        /// number rather than what was typed.
        /// </summary>
        private void OnAmountChanging(ref decimal? value)
        {
            if (value != null)
            {
                // Rounds to two places with the default MidpointRounding.ToEven, so 12.345 becomes
                // 12.34 and 12.355 becomes 12.36; null is left untouched and stays blank.
                value = Math.Round(value ?? 0, 2);
            }
        }

        /// <summary>
        /// The Amount setter calls this after the new value is on the entity, so this.Amount here
        /// is the rounded, stored value.
        /// </summary>
        private void OnAmountChanged()
        {
            // Selects the line only for a positive amount that differs from the amount captured at
            // initialisation. Example: with LastAmount 100, entering 150 selects it, while
            // entering 100 again, zero, a negative or a blank leaves the selection as it was;
            // nothing here ever clears it.
            if (this.Amount != null && this.Amount != this.LastAmount && this.Amount > 0)
            {
                // The backing field is set directly and the change raised by hand, so any logic in
                // the IsAllotmentSelected setter is bypassed on this path.
                this._isAllotmentSelected = true;
                this.RaisePropertyChanged(() => IsAllotmentSelected);
                // SelectionChanged is a public field that any holder may replace or null out, so
                // it is checked before each call; Cleanup sets it to null.
                if(this.SelectionChanged != null)
                {
                    // The field is already true when this runs, so a handler that reads
                    // IsAllotmentSelected sees the new selection.
                    this.SelectionChanged(this);
                }
            }

            // Raised on every actual change of the amount, whether or not the line became
            // selected, including when it is cleared to blank.
            if(this.ConfirmAllotmentAmountChanged != null)
            {
                // This handler also runs when the line was already selected or did not become
                // selected. It receives no amount argument and must read Amount from the row it is
                // given.
                this.ConfirmAllotmentAmountChanged(this);
            }
        }

        /// <summary>
        /// Registers one rule for Amount. The rule reads IsAllotmentSelected and TransactionStatus
        /// each time it runs, so their values at that time decide whether a blank or zero amount is
        /// an error. A null return from the rule means no error.
        /// </summary>
        public void CreateValidations()
        {
            this.AddPropertyValidation(
                () => this.Amount,
                () =>
                {
                    // A blank amount is an error only while the line is selected or its
                    // transaction status is Active; an unselected, non-active line may stay blank.
                    if (this.Amount == null && (this.IsAllotmentSelected || this.TransactionStatus == EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionStatus.Active))
                    {
                        // Example: a blank amount on an unselected row whose status is Active
                        // gives this message. The same blank amount on an unselected row with any
                        // other status gives none.
                        return "Amount cannot be blank.";
                    }
                    // GetValueOrDefault turns null into 0, but the null case has already returned
                    // above, so this branch only catches an entered zero. Negative amounts pass
                    // this rule.
                    if (this.Amount.GetValueOrDefault() == 0 && (this.IsAllotmentSelected || this.TransactionStatus == EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionStatus.Active))
                    {
                        // Rounding happens before this check, so typing 0.004 on a selected row is
                        // stored as 0.00 and then fails here with this message.
                        return "Amount cannot be zero.";
                    }
                    return null;
                });
        }

        /// <summary>
        /// Drops both callbacks and the missing-details list so a row view model removed from the
        /// grid does not keep its owner's handlers reachable; base.Cleanup runs last, after this
        /// class has released its own state.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks do not change the outcome; each field ends up null whether or not a
            // handler was set.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }
            if (this.ConfirmAllotmentAmountChanged != null)
            {
                this.ConfirmAllotmentAmountChanged = null;
            }
            if (this.MissingCrewDetails != null)
            {
                // Clear empties the list object itself, so any other code that still holds the
                // same list reference also sees it empty.
                this.MissingCrewDetails.Clear();
                // Going through the property rather than the field raises a MissingCrewDetails
                // notice, so bound views see null.
                this.MissingCrewDetails = null;
            }
            // The base cleanup runs after this class has dropped its callbacks and list.
            base.Cleanup();
        }

        /// <summary>
        /// The setter raises its notice on every write, even an unchanged one, and does not mark
        /// the row dirty. Moving the baseline changes what OnAmountChanged treats as new: after
        /// LastAmount is set to 150, typing 150 no longer selects the line.
        /// </summary>
        public System.Nullable<decimal> LastAmount
        {
            get { return _lastAmount; }
            set
            {
                _lastAmount = value;
                RaisePropertyChanged(() => LastAmount);
            }
        }

        /// <summary>
        /// A notice is raised only when the list itself is replaced. A plain List&lt;string&gt;
        /// raises no events, so adding or removing items does not refresh bindings.
        /// </summary>
        public List<string> MissingCrewDetails
        {
            get { return _missingCrewDetails; }
            set
            {
                _missingCrewDetails = value;
                RaisePropertyChanged(() => MissingCrewDetails);
            }
        }

        /// <summary>
        /// This setter raises its notice even when the value does not change, does not mark the row
        /// dirty, and does not invoke SelectionChanged; that callback is invoked from
        /// OnAmountChanged.
        /// </summary>
        public bool IsAllotmentSelected
        {
            get { return _isAllotmentSelected; }
            set
            {
                _isAllotmentSelected = value;
                RaisePropertyChanged(() => IsAllotmentSelected);
            }
        }

        /// <summary>
        /// Set once in OnInitialised when a full name exists. Assigning a new cell here only raises
        /// its notice.
        /// </summary>
        public OnboardCrewing.MergedCellValueViewModel CrewNameMergedCellValue
        {
            get { return _crewNameMergedCellValue; }
            set
            {
                _crewNameMergedCellValue = value;
                RaisePropertyChanged(() => CrewNameMergedCellValue);
            }
        }

        /// <summary>
        /// Writing a new full name here does not rebuild CrewNameMergedCellValue, which keeps the
        /// cell created from the name present in OnInitialised.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Null when RankShortCode was blank in OnInitialised. Assigning it replaces the cell and
        /// raises only its own notice.
        /// </summary>
        public OnboardCrewing.MergedCellValueViewModel CrewRankMergedCellValue
        {
            get { return _crewRankMergedCellValue; }
            set
            {
                _crewRankMergedCellValue = value;
                RaisePropertyChanged(() => CrewRankMergedCellValue);
            }
        }

        /// <summary>
        /// Null when Nationality was blank in OnInitialised. Bindings must allow null, as for the
        /// other two merged cells.
        /// </summary>
        public OnboardCrewing.MergedCellValueViewModel CrewNationalityMergeCellValue
        {
            get { return _crewNationalityMergeCellValue; }
            set
            {
                _crewNationalityMergeCellValue = value;
                RaisePropertyChanged(() => CrewNationalityMergeCellValue);
            }
        }
    }
}
