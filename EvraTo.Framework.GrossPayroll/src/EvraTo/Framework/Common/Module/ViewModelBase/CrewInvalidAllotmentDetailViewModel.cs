/*
 * Wraps a CrewInvalidAllotmentDetail entity as a view model. Each entity-backed property reads and
 * writes straight through to the entity, calls AddConditionalIsDirty only when a value really
 * changes, and raises a change notification. The constructors that take a navigation context run
 * OnInitialised once, after the base wrapper holds the entity, to derive display values: a
 * composed crew name, a masked beneficiary account number and a list of error entries split from
 * the Error text. CrewFullName and AllotmentError live only in this view model, while the masked
 * number is written back into the entity. Cleanup empties the error list before handing off to the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewInvalidAllotmentDetailViewModel : BaseEntityWrapper<CrewInvalidAllotmentDetail>
    {
        /// <summary>
        /// Holds the display name built by OnInitialised; it is not stored on the entity, and later
        /// edits to the surname, forename or middle-name properties do not refresh it.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Stays null when Error is blank at construction; otherwise holds the comma-separated
        /// parts of Error, and Cleanup empties it and drops the reference.
        /// </summary>
        private List<string> _allotmentError;

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no entity the getter
        /// returns null and the setter does nothing, not even a notification. An equal value skips
        /// AddConditionalIsDirty but still raises PropertyChanged, so bindings refresh even on a
        /// redundant set.
        /// </summary>
        public string PtaID
        {
            get { return Entity != null ? Entity.PtaID : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) treats two nulls, or two strings with the same
                    // characters, as unchanged, so neither the entity nor the dirty state is
                    // touched.
                    if (!Equals(Entity.PtaID, value))
                    {
                        Entity.PtaID = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtaID);
                }
            }
        }
        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public string CalId
        {
            get { return Entity != null ? Entity.CalId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CalId, value))
                    {
                        Entity.CalId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CalId);
                }
            }
        }
        public string CrwSurname
        {
            get { return Entity != null ? Entity.CrwSurname : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwSurname, value))
                    {
                        Entity.CrwSurname = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwSurname);
                }
            }
        }
        public string CrwForeName
        {
            get { return Entity != null ? Entity.CrwForeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwForeName, value))
                    {
                        Entity.CrwForeName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwForeName);
                }
            }
        }
        public string CrwMiddleNames
        {
            get { return Entity != null ? Entity.CrwMiddleNames : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwMiddleNames, value))
                    {
                        Entity.CrwMiddleNames = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwMiddleNames);
                }
            }
        }
        public string RnkDescription
        {
            get { return Entity != null ? Entity.RnkDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkDescription, value))
                    {
                        Entity.RnkDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkDescription);
                }
            }
        }
        public string RnkShortCode
        {
            get { return Entity != null ? Entity.RnkShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkShortCode, value))
                    {
                        Entity.RnkShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkShortCode);
                }
            }
        }
        public string NatId
        {
            get { return Entity != null ? Entity.NatId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        public string Contract
        {
            get { return Entity != null ? Entity.Contract : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Contract, value))
                    {
                        Entity.Contract = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Contract);
                }
            }
        }
        public string PayCentreId
        {
            get { return Entity != null ? Entity.PayCentreId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayCentreId, value))
                    {
                        Entity.PayCentreId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayCentreId);
                }
            }
        }
        public string PayCentre
        {
            get { return Entity != null ? Entity.PayCentre : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayCentre, value))
                    {
                        Entity.PayCentre = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayCentre);
                }
            }
        }
        public string PayCenterShortCode
        {
            get { return Entity != null ? Entity.PayCenterShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayCenterShortCode, value))
                    {
                        Entity.PayCenterShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayCenterShortCode);
                }
            }
        }
        /// <summary>
        /// Nullable getter: with no entity it yields null rather than a DateTime value.
        /// </summary>
        public DateTime? GenerationDate
        {
            get { return Entity != null ? Entity.GenerationDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GenerationDate, value))
                    {
                        Entity.GenerationDate = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GenerationDate);
                }
            }
        }
        public string AllotmentType
        {
            get { return Entity != null ? Entity.AllotmentType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllotmentType, value))
                    {
                        Entity.AllotmentType = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllotmentType);
                }
            }
        }
        /// <summary>
        /// Returns null without an entity; decimal equality ignores scale, so setting 1.00m over a
        /// stored 1.0m counts as unchanged and the entity keeps its stored scale.
        /// </summary>
        public decimal? WageAmount
        {
            get { return Entity != null ? Entity.WageAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageAmount, value))
                    {
                        Entity.WageAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageAmount);
                }
            }
        }
        public string WageCur
        {
            get { return Entity != null ? Entity.WageCur : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageCur, value))
                    {
                        Entity.WageCur = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WageCur);
                }
            }
        }
        public string BNFAccountName
        {
            get { return Entity != null ? Entity.BNFAccountName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BNFAccountName, value))
                    {
                        Entity.BNFAccountName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BNFAccountName);
                }
            }
        }
        public string BNFBankName
        {
            get { return Entity != null ? Entity.BNFBankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BNFBankName, value))
                    {
                        Entity.BNFBankName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BNFBankName);
                }
            }
        }
        /// <summary>
        /// When the stored number is longer than four characters, OnInitialised overwrites it
        /// through this setter with a masked form, so after construction the entity no longer holds
        /// the full number.
        /// </summary>
        public string BNFAccountNumber
        {
            get { return Entity != null ? Entity.BNFAccountNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BNFAccountNumber, value))
                    {
                        Entity.BNFAccountNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BNFAccountNumber);
                }
            }
        }
        /// <summary>
        /// Raw comma-separated error text; OnInitialised splits it into AllotmentError once, and
        /// later sets here do not rebuild that list.
        /// </summary>
        public string Error
        {
            get { return Entity != null ? Entity.Error : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Error, value))
                    {
                        Entity.Error = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Error);
                }
            }
        }


        #region Constructor

        /// <summary>
        /// Shorthand for the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public CrewInvalidAllotmentDetailViewModel(CrewInvalidAllotmentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        /// <summary>
        /// Wraps a supplied entity, passing false as the base's third argument where the new-entity
        /// constructor passes true; OnInitialised runs after the base constructor, so Entity is
        /// already set when display values are derived.
        /// </summary>
        public CrewInvalidAllotmentDetailViewModel(CrewInvalidAllotmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public CrewInvalidAllotmentDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Builds around a newly created entity; OnInitialised still runs, deriving values from
        /// whatever that new entity starts with.
        /// </summary>
        public CrewInvalidAllotmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewInvalidAllotmentDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so CrewFullName and AllotmentError stay null and no account masking
        /// takes place.
        /// </summary>
        public CrewInvalidAllotmentDetailViewModel() { }
        #endregion

        #region Private Method

        /// <summary>
        /// Must run after Entity is assigned, since every value it reads comes through the
        /// entity-backed getters, which return null without an entity.
        /// </summary>
        private void OnInitialised()
        {
            // A present surname gives "surname, rest". For example Smith, Ann, Lee becomes "Smith,
            // Ann Lee", while a blank surname with forename Ann and middle name Lee becomes "Ann
            // Lee". A blank forename falls back to the middle names alone, which may be null.
            if (string.IsNullOrWhiteSpace(CrwSurname))
            {
                CrewFullName = !string.IsNullOrWhiteSpace(CrwForeName) ? CrwForeName + " " + CrwMiddleNames : CrwMiddleNames;
            }
            else
            {
                CrewFullName = CrwSurname + ", " + (!string.IsNullOrWhiteSpace(CrwForeName) ? CrwForeName + " " + CrwMiddleNames : CrwMiddleNames);
            }

            // Keeps the last four characters and replaces the rest with the same number of
            // asterisks, so 12345678 becomes ****5678; a number of four characters or fewer is
            // left as it is. The write goes through the setter, so the entity changes and
            // AddConditionalIsDirty runs.
            if (!string.IsNullOrWhiteSpace(BNFAccountNumber) && BNFAccountNumber.Length > 4)
            {
                var accNo = BNFAccountNumber.Substring(BNFAccountNumber.Length - 4, 4);
                BNFAccountNumber = new string('*', BNFAccountNumber.Length - accNo.Length) + accNo;
            }

            if (!string.IsNullOrWhiteSpace(Error))
            {
                // RemoveEmptyEntries drops empty parts but does not trim spaces, so "A,,B" gives
                // [A, B] and "A, B" gives [A, " B"].
                AllotmentError = Error.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            }
        }
        #endregion

        #region ObservableProperty

        /// <summary>
        /// Filled by OnInitialised; setting it directly never touches the entity.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(() => CrewFullName, ref _crewFullName, value); }
        }
        public List<string> AllotmentError
        {
            get { return _allotmentError; }
            set { Set(() => AllotmentError, ref _allotmentError, value); }
        }

        #endregion

        /// <summary>
        /// Clears the list in place before dropping the reference, so any other holder of the same
        /// list instance also sees it emptied; base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (AllotmentError != null) {  AllotmentError.Clear();
                AllotmentError = null;
            }
            base.Cleanup();
        }
    }
}
