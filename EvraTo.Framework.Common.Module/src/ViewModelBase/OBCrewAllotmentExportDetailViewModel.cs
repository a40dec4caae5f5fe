/*
 * Wraps an OBCrewAllotmentExportDetail entity for data binding. Each entity-backed property reads
 * straight from the entity and writes back only when an entity is present, calling
 * AddConditionalIsDirty only when the value really changes and raising a change notification on
 * every write. The constructor passes a new entity to BaseEntityWrapper and then runs
 * OnInitialised, which copies Amount into LastAmount, hides all but the last four characters of
 * AccountNumber and builds CrewFullName. LastAmount and CrewFullName are kept in private fields,
 * not in the entity, so they change only when assigned or when SetCrewFullName is called again.
 */
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewAllotmentExportDetailViewModel : BaseEntityWrapper<OBCrewAllotmentExportDetail>
    {
        #region Properties 

        /// <summary>
        /// Parameter CrewId []
        /// </summary>
        public string CrewId
        {
            // With no entity the getter returns null, so a missing entity and an empty CrewId look
            // the same to a caller.
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
            // Every entity-backed setter in this class follows the same pattern as this one; a
            // value assigned while Entity is null is dropped without an error and raises no
            // notification.
            set
            {
                if(Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // value, so assigning the same text again does not call AddConditionalIsDirty.
                    if(!Equals(Entity.CrewId , value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change; only the
                    // dirty call is skipped for an equal value.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Parameter SetId []
        /// </summary>
        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SetId , value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Parameter AccountId []
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity != null ? Entity.AccountId : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AccountId , value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// Parameter SignOnDate []
        /// </summary>
        public DateTime? SignOnDate
        {
            get
            {
                // The null-conditional read gives null both when there is no entity and when the
                // entity's date is unset.
                return Entity?.SignOnDate;
            }
            set
            {
                if(Entity != null)
                {
                    // For DateTime? values, Equals compares the wrapped values, so the same date
                    // and time assigned again counts as unchanged.
                    if(!Equals(Entity.SignOnDate , value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        /// <summary>
        /// Parameter SignOffDate []
        /// </summary>
        public DateTime? SignOffDate
        {
            get
            {
                return Entity?.SignOffDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SignOffDate , value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        /// <summary>
        /// Parameter CrewFirstName []
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return Entity != null ? Entity.CrewFirstName : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CrewFirstName , value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// Parameter CrewMiddleName []
        /// </summary>
        public string CrewMiddleName
        {
            get
            {
                return Entity != null ? Entity.CrewMiddleName : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CrewMiddleName , value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Parameter CrewLastName []
        /// </summary>
        public string CrewLastName
        {
            get
            {
                // SetCrewFullName checks this value first to choose between the "Last, First
                // Middle" layout and the one with no surname.
                return Entity != null ? Entity.CrewLastName : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.CrewLastName , value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Parameter RankId []
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.RankId , value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Parameter RankDescription []
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.RankDescription , value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Parameter RankShortCode []
        /// </summary>
        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.RankShortCode , value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Parameter RankSequenceNumber []
        /// </summary>
        public int RankSequenceNumber
        {
            get
            {
                // This is an int, so a missing entity reads as 0; SortIndex builds on this value
                // and treats that case as rank 0.
                return Entity != null ? Entity.RankSequenceNumber : 0;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.RankSequenceNumber , value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Parameter IsFixedAllotment []
        /// </summary>
        public bool IsFixedAllotment
        {
            get
            {
                // A missing entity reads as false, which makes AllotmentType report "Extra".
                return Entity != null ? Entity.IsFixedAllotment : false;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IsFixedAllotment , value))
                    {
                        Entity.IsFixedAllotment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFixedAllotment);
                }
            }
        }

        /// <summary>
        /// Parameter Amount []
        /// </summary>
        public decimal? Amount
        {
            get
            {
                // Changing Amount later does not update LastAmount, which keeps the value read
                // during construction.
                return Entity?.Amount;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.Amount , value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Parameter BeneficiaryAccountName []
        /// </summary>
        public string BeneficiaryAccountName
        {
            get
            {
                return Entity != null ? Entity.BeneficiaryAccountName : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BeneficiaryAccountName , value))
                    {
                        Entity.BeneficiaryAccountName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeneficiaryAccountName);
                }
            }
        }

        /// <summary>
        /// Parameter BeneficiaryBank []
        /// </summary>
        public string BeneficiaryBank
        {
            get
            {
                return Entity != null ? Entity.BeneficiaryBank : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BeneficiaryBank , value))
                    {
                        Entity.BeneficiaryBank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeneficiaryBank);
                }
            }
        }

        /// <summary>
        /// Parameter BankBranchCode []
        /// </summary>
        public string BankBranchCode
        {
            get
            {
                return Entity != null ? Entity.BankBranchCode : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BankBranchCode , value))
                    {
                        Entity.BankBranchCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBranchCode);
                }
            }
        }

        /// <summary>
        /// Parameter BankSortCode []
        /// </summary>
        public string BankSortCode
        {
            get
            {
                return Entity != null ? Entity.BankSortCode : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BankSortCode , value))
                    {
                        Entity.BankSortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankSortCode);
                }
            }
        }

        /// <summary>
        /// Parameter BankBranch []
        /// </summary>
        public string BankBranch
        {
            get
            {
                return Entity != null ? Entity.BankBranch : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.BankBranch , value))
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBranch);
                }
            }
        }

        /// <summary>
        /// Parameter AccountNumber []
        /// </summary>
        public string AccountNumber
        {
            get
            {
                // After construction this usually holds the masked form written by OnInitialised,
                // because masking goes through this property's setter into the entity.
                return Entity != null ? Entity.AccountNumber : null;
            }
            set
            {
                if(Entity != null)
                {
                    // The masked value is a different string from the original, so the masking in
                    // OnInitialised passes this check and calls AddConditionalIsDirty.
                    if(!Equals(Entity.AccountNumber , value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        /// <summary>
        /// Parameter SasId []
        /// </summary>
        public int? SasId
        {
            get
            {
                return Entity?.SasId;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SasId , value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        /// <summary>
        /// Parameter AccountPriority []
        /// </summary>
        public int? AccountPriority
        {
            get
            {
                // A null priority is treated as 0 by SortIndex.
                return Entity?.AccountPriority;
            }
            set
            {
                if(Entity != null)
                {
                    // Nullable int values box to either null or an int, so Equals compares them by
                    // value: 2 and 2 are equal, and null and 0 are not.
                    if(!Equals(Entity.AccountPriority , value))
                    {
                        Entity.AccountPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountPriority);
                }
            }
        }

        /// <summary>
        /// Parameter TransactionAmount []
        /// </summary>
        public decimal? TransactionAmount
        {
            get
            {
                return Entity?.TransactionAmount;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TransactionAmount , value))
                    {
                        Entity.TransactionAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionAmount);
                }
            }
        }

        /// <summary>
        /// Parameter TransactionStatus []
        /// </summary>
        public string TransactionStatus
        {
            get
            {
                // The status is kept as free text, and this class never checks it against a fixed
                // set of values.
                return Entity != null ? Entity.TransactionStatus : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.TransactionStatus , value))
                    {
                        Entity.TransactionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionStatus);
                }
            }
        }

        /// <summary>
        /// Parameter SubmittedDate []
        /// </summary>
        public DateTime? SubmittedDate
        {
            get
            {
                return Entity?.SubmittedDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.SubmittedDate , value))
                    {
                        Entity.SubmittedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedDate);
                }
            }
        }

        /// <summary>
        /// Parameter IsAddedBySefarer []
        /// </summary>
        public bool? IsAddedBySefarer
        {
            get
            {
                // A nullable bool has three states; a missing entity and an unset flag both read
                // as null.
                return Entity?.IsAddedBySefarer;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.IsAddedBySefarer , value))
                    {
                        Entity.IsAddedBySefarer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAddedBySefarer);
                }
            }
        }

        /// <summary>
        /// Parameter AccountCurrency []
        /// </summary>
        public string AccountCurrency
        {
            get
            {
                return Entity != null ? Entity.AccountCurrency : null;
            }
            set
            {
                if(Entity != null)
                {
                    if(!Equals(Entity.AccountCurrency , value))
                    {
                        Entity.AccountCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCurrency);
                }
            }
        }
        #endregion

        #region Fields 
        /// <summary>
        /// Holds the Amount value copied during OnInitialised; the Amount setter does not change
        /// it.
        /// </summary>
        private decimal? _lastAmount;
        /// <summary>
        /// Cached display name; it becomes out of date when any name part changes until
        /// SetCrewFullName runs again.
        /// </summary>
        private string _crewFullName;
        #endregion

        #region Constructor & Destructor 
        /// <summary>
        /// OBCrewAllotmentExportDetailViewModel View Model
        /// </summary>
        /// <classification>View Model</classification>
        public OBCrewAllotmentExportDetailViewModel(INavigationContext context, bool isStartMarkingDirty):
                            base(new OBCrewAllotmentExportDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs once, after the base constructor has set up the wrapped entity, so the values
            // it reads come from that entity.
            OnInitialised();
        }
        #endregion

        #region Protected Methods 
        private void OnInitialised()
        {
            // Copies the starting amount so it can later be compared with edits to Amount.
            LastAmount = Amount;

            // Values of four or fewer characters, and blank values, are left as they are, because
            // there would be nothing to hide.
            if(!string.IsNullOrWhiteSpace(AccountNumber) && AccountNumber.Length > 4)
            {
                // Takes the last four characters; for "1234567890" endingChar is "7890".
                var endingChar = AccountNumber.Substring(AccountNumber.Length - 4, 4);
                // Puts one '*' in place of each leading character: "1234567890" becomes
                // "******7890", and a five-character "12345" becomes "*2345". The full number is
                // overwritten in the entity, so it cannot be read back from this object
                // afterwards.
                AccountNumber = new string('*', AccountNumber.Length - endingChar.Length) + endingChar;
            }
            // Built after masking; the name parts do not depend on AccountNumber, so this order
            // does not affect the result.
            SetCrewFullName();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Not stored; it is worked out again on every read and raises no change notification of
        /// its own.
        /// </summary>
        public int SortIndex
        {
            get
            {
                // Any nonzero AccountPriority moves the row one step earlier within its rank. With
                // rank 5 and priority 2 the result is 4; with priority null or 0 it is 5. A
                // negative priority also gives 4, because only zero is tested.
                return RankSequenceNumber + ((AccountPriority ?? 0) == 0 ? 0 : -1);
            }
        }

        public string AllotmentType
        {
            get
            {
                // Only the fixed flag is used, so every entry that is not fixed, including those
                // with no entity, shows as "Extra".
                return IsFixedAllotment ? "Fixed" : "Extra";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must be called again after any of the three name properties changes, because none of
        /// their setters rebuilds CrewFullName.
        /// </summary>
        public void SetCrewFullName()
        {
            if (string.IsNullOrWhiteSpace(CrewLastName))
            {
                // With no surname the first and middle names are joined with a space. A null
                // middle name becomes an empty string inside the interpolation, so "First" gives
                // "First ". With no first name either, the result is CrewMiddleName itself, which
                // may be null.
                CrewFullName = !string.IsNullOrWhiteSpace(CrewFirstName) ? $"{CrewFirstName} {CrewMiddleName}" : CrewMiddleName;
            }
            else
            {
                // With a surname the result starts with "Last, "; for instance "Last", "First",
                // "Mid" gives "Last, First Mid". With no first name it gives "Last, Mid", and with
                // nothing but a surname it gives "Last, ".
                CrewFullName = $"{CrewLastName}, " + (!string.IsNullOrWhiteSpace(CrewFirstName) ? $"{CrewFirstName} {CrewMiddleName}" : CrewMiddleName);
            }
        }

        #endregion

        public decimal? LastAmount
        {
            get { return _lastAmount; }
            // Writes and notifies without any equality check, and it never touches the entity or
            // AddConditionalIsDirty.
            set
            {
                _lastAmount = value;
                RaisePropertyChanged(() => LastAmount);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            // Like LastAmount, this value stays out of the entity's dirty tracking and raises a
            // notification on every write.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
}
