/*
 * Presents one crew payroll detail record as a bindable wrapper around a
 * CrewMultiServicePayrollDetail entity, which it inherits from BaseEntityWrapper. The
 * entity-backed properties pass reads straight through and write back only when the value really
 * changes, then raise a notification. Two kinds of state sit side by side: the entity's own
 * fields, and wrapper-only fields that no entity write touches. The wrapper-only fields are the
 * status text, colour and short code, plus IsSummaryType. The constructors hand the entity to the
 * base first and then call OnInitialised, which fills the status fields from the entity's
 * PayrollStatusId.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using PayrollStatus = EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one payroll period for display, deriving a status text, colour and two-letter code
    /// from the status id once at construction.
    /// </summary>
    public class CrewMultiServicePayrollDetailViewModel : BaseEntityWrapper<CrewMultiServicePayrollDetail>
    {
        /// <summary>
        /// Backing field for IsSummaryType; it is changed only through that property's setter and
        /// starts as false.
        /// </summary>
        private bool _isSummaryType;
        /// <summary>
        /// These three fields are written only by OnInitialised through their properties, and each
        /// keeps its default when no status branch applies.
        /// </summary>
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;

        /// <summary>
        /// As in the other wrappers, these properties read as null or the default without an
        /// entity, and their setters then do nothing.
        /// </summary>
        public string PPC_ID
        {
            get { return Entity != null ? Entity.PPC_ID : null; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and is null-safe on
                    // either side. Because of this check, writing the same value again does not
                    // count as an edit.
                    if (!Equals(Entity.PPC_ID, value))
                    {
                        Entity.PPC_ID = value;

                        // Reached only when the stored value actually changed, so dirtiness
                        // follows real edits rather than every assignment.
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised whenever an entity exists, even if the value was
                    // unchanged; the lambda supplies the property name.
                    RaisePropertyChanged(() => PPC_ID);
                }
            }
        }
        public string SET_ID
        {
            get { return Entity != null ? Entity.SET_ID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SET_ID, value))
                    {
                        Entity.SET_ID = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SET_ID);
                }
            }
        }
        public string STS_ID
        {
            get { return Entity != null ? Entity.STS_ID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.STS_ID, value))
                    {
                        Entity.STS_ID = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => STS_ID);
                }
            }
        }
        public string STS_Description
        {
            get { return Entity != null ? Entity.STS_Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.STS_Description, value))
                    {
                        Entity.STS_Description = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => STS_Description);
                }
            }
        }
        public DateTime? Start_Date
        {
            // default(DateTime?) is null, so a missing entity and an entity with no start date
            // read the same.
            get { return Entity != null ? Entity.Start_Date : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable DateTimes: two nulls compare equal, and two
                    // dates are equal only when they are the same DateTime value.
                    if (!Equals(Entity.Start_Date, value))
                    {
                        Entity.Start_Date = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Start_Date);
                }
            }
        }
        public DateTime? End_Date
        {
            get { return Entity != null ? Entity.End_Date : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.End_Date, value))
                    {
                        Entity.End_Date = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => End_Date);
                }
            }
        }
        public string Vessel_Name
        {
            get { return Entity != null ? Entity.Vessel_Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Vessel_Name, value))
                    {
                        Entity.Vessel_Name = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Vessel_Name);
                }
            }
        }
        public string Rank_Description
        {
            get { return Entity != null ? Entity.Rank_Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank_Description, value))
                    {
                        Entity.Rank_Description = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank_Description);
                }
            }
        }
        public string Rank_ShortCode
        {
            get { return Entity != null ? Entity.Rank_ShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank_ShortCode, value))
                    {
                        Entity.Rank_ShortCode = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank_ShortCode);
                }
            }
        }
        /// <summary>
        /// This is the only entity property that OnInitialised reads; assigning it here updates the
        /// entity but leaves the derived status fields as they were.
        /// </summary>
        public string PayrollStatusId
        {
            get { return Entity != null ? Entity.PayrollStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayrollStatusId, value))
                    {
                        Entity.PayrollStatusId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollStatusId);
                }
            }
        }
        /// <summary>
        /// This text comes from the entity and is independent of StatusDescription, which is built
        /// from the PayrollStatus enum description.
        /// </summary>
        public string PayrollStatusDescription
        {
            get { return Entity != null ? Entity.PayrollStatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayrollStatusDescription, value))
                    {
                        Entity.PayrollStatusDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollStatusDescription);
                }
            }
        }
        public bool IsLeaver
        {
            // With no entity this reads false, and the setter below then ignores writes.
            get { return Entity != null ? Entity.IsLeaver : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Comparing boxed bools by value means setting false onto false neither marks
                    // dirty nor writes.
                    if (!Equals(Entity.IsLeaver, value))
                    {
                        Entity.IsLeaver = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLeaver);
                }
            }
        }
        public string CrewContractId
        {
            get { return Entity != null ? Entity.CrewContractId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewContractId, value))
                    {
                        Entity.CrewContractId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewContractId);
                }
            }
        }
        public bool IsEmploymentRecord
        {
            get { return Entity != null ? Entity.IsEmploymentRecord : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEmploymentRecord, value))
                    {
                        Entity.IsEmploymentRecord = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsEmploymentRecord);
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Builds over an existing entity; the two-argument form starts dirty marking by default.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel(CrewMultiServicePayrollDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }
        /// <summary>
        /// Passes false as the third base argument, whereas the empty-entity constructor passes
        /// true; the other arguments are forwarded unchanged.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel(CrewMultiServicePayrollDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, so PayrollStatusId reads
            // the supplied entity's value.
            this.OnInitialised();
        }
        /// <summary>
        /// Chains to the two-argument form with dirty marking on.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel(INavigationContext context)
            : this(context, true)
        {

        }
        /// <summary>
        /// Builds over a new empty entity, so PayrollStatusId is null and no status fields are
        /// derived.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMultiServicePayrollDetail(), context, true, isStartMarkingDirty, true)
        {
            // Called here too, but with a fresh entity the id is null and the status derivation is
            // skipped.
            this.OnInitialised();
        }
        /// <summary>
        /// Skips the base setup and OnInitialised, so Entity and the status fields keep their
        /// defaults.
        /// </summary>
        public CrewMultiServicePayrollDetailViewModel() { }
        #endregion

        #region Private Method

        /// <summary>
        /// Runs once from the constructors; a later change to PayrollStatusId does not refresh the
        /// status text, colour or code.
        /// </summary>
        private void OnInitialised()
        {
            // With no status id, all three status fields stay at their defaults: null text, the
            // default KPI and a null code.
            if (!string.IsNullOrWhiteSpace(PayrollStatusId))
            {
                // The id is turned into an enum member name, parsed, and then mapped to its
                // description; Enum.Parse throws if the name is not a member of PayrollStatus, so
                // an unknown id fails construction.
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), PayrollStatusId)));

                // Each branch compares the enum's key value with the id by exact string equality;
                // a known status matching no branch keeps the default colour and a null code.
                if (EnumsHelper.GetKeyValue(PayrollStatus.Inprogress).Equals(PayrollStatusId))
                {
                    // Example: when PayrollStatusId equals PayrollStatus.Inprogress's key value,
                    // the colour becomes Amber and the code becomes "IP". The codes are fixed
                    // literals, not built from the status name.
                    StatusColour = KPI.Amber;
                    StatusShortCode = "IP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.OpenPayroll).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.Green;
                    StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingApproval).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.Purple;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Transferred).Equals(PayrollStatusId))
                {
                    // Transferred maps to the literal "AA"; each code must be changed here by
                    // hand, since nothing computes it.
                    StatusColour = KPI.LimeGreen;
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Pending).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.SkyBlue;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Payrollgenerated).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.DarkOrange;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PendingPayments).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.DeepPink;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Closedpayroll).Equals(PayrollStatusId))
                {
                    StatusColour = KPI.Red;
                    StatusShortCode = "OS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Void).Equals(PayrollStatusId))
                {
                    // The chain is tested top to bottom and the first match wins, so if two
                    // members ever shared a key value, the earlier branch would take it.
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "VE";
                }
            }
           

        }
        #endregion

        #region ObservableProperty

        /// <summary>
        /// Not set from the entity here; it is left for callers to set.
        /// </summary>
        public bool IsSummaryType
        {
            get { return _isSummaryType; }
            // Goes through Set with the property lambda, unlike the entity-backed properties,
            // which write the entity and call RaisePropertyChanged themselves.
            set { Set(() => IsSummaryType, ref _isSummaryType, value); }
        }

        /// <summary>
        /// Derived fields live in the wrapper, not the entity, so setting them never marks the
        /// entity dirty.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            // Filled from EnumsHelper.GetDescription during initialisation; a caller may overwrite
            // it later without affecting the entity.
            set { Set(() => StatusDescription, ref _statusDescription, value); }
        }

        /// <summary>
        /// Until a branch in OnInitialised matches, this holds default(KPI), the enum's zero value.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set { Set(() => StatusColour, ref _statusColour, value); }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            // Holds one of the two-letter literals from OnInitialised, or null when the id is
            // empty or matches no branch.
            set { Set(() => StatusShortCode, ref _statusShortCode, value); }
        }

        #endregion
    }
}
