/*
 * Presents one AllotmentValidationResponse record to bound views as a set of properties that read
 * from and write to the wrapped Entity. Every getter falls back to null, false, None or zero when
 * there is no entity. Every setter does nothing at all in that case. With an entity present, a
 * setter stores a differing value, calls AddConditionalIsDirty, and then raises PropertyChanged
 * even for an equal value. Two read-only values are computed on each read: AllotmentType is chosen
 * from CPC_ID and IsFixedAllotment, and CrewFullName joins the three name parts. BenAccountNumber
 * is a wrapper-only copy of BeneficiaryAccountNumber, taken once by OnInitialised when an
 * entity-taking or context-taking constructor runs.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All wrapped properties follow one shape. The getter reads Entity through a null-conditional,
    /// and the setter is guarded by an Entity null check. Dirtying happens only when the incoming
    /// value differs from the stored one, while notification fires on every assignment that finds
    /// an entity. Re-assigning the same value therefore refreshes bindings without marking the
    /// wrapper dirty.
    /// </summary>
    public class AllotmentValidationResponseViewModel : BaseEntityWrapper<AllotmentValidationResponse>
    {
        public string PPC_Id
        {
            get
            {
                // With no entity this yields null rather than throwing, so a view bound to an
                // empty wrapper shows a blank field.
                return Entity?.PPC_Id;
            }

            set
            {
                // The guard encloses the notification as well, so assigning to a wrapper whose
                // Entity is null is silently dropped and nothing is raised.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and null against any
                    // value as different. Clearing an already-null field is therefore not a
                    // change, but writing "" over null is, because an empty string is not null.
                    if (!Equals(Entity.PPC_Id, value))
                    {
                        Entity.PPC_Id = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the entity has been updated, so a handler reading PPC_Id gets
                    // the new value. The lambda names the property without a string literal, so a
                    // rename keeps the notification correct.
                    RaisePropertyChanged(() => this.PPC_Id);
                }
            }
        }
        public string CAL_Id
        {
            get
            {
                return Entity?.CAL_Id;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CAL_Id, value))
                    {
                        Entity.CAL_Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CAL_Id);
                }
            }
        }
        public string Crew_Id
        {
            get
            {
                return Entity?.Crew_Id;
            }

            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and dirties the wrapper.
                    if (!Equals(Entity.Crew_Id, value))
                    {
                        Entity.Crew_Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Crew_Id);
                }
            }
        }
        public string Set_id
        {
            get
            {
                return Entity?.Set_id;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Set_id, value))
                    {
                        Entity.Set_id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Set_id);
                }
            }
        }
        public string CCD_ID
        {
            get
            {
                return Entity?.CCD_ID;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CCD_ID, value))
                    {
                        Entity.CCD_ID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CCD_ID);
                }
            }
        }
        public string CrewFirstName
        {
            get
            {
                // CrewFullName reads this value on every access, but this setter raises
                // notification only under the CrewFirstName name.
                return Entity?.CrewFirstName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get
            {
                return Entity?.CrewMiddleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }
        public string CrewLastName
        {
            get
            {
                // Also read by CrewFullName, where a blank value drops the leading "last, " part
                // entirely.
                return Entity?.CrewLastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity?.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        public string Nationality
        {
            get
            {
                return Entity?.Nationality;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Nationality);
                }
            }
        }
        public DateTime? DateOfBirth
        {
            get
            {
                // Nullable dates are boxed before comparison, so two nulls match. Two non-null
                // dates match only when their ticks agree, so a date differing only by time of day
                // still counts as a change and dirties the wrapper.
                return Entity?.DateOfBirth;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DateOfBirth);
                }
            }
        }
        public DateTime? WageStartDate
        {
            get
            {
                return Entity?.WageStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageStartDate, value))
                    {
                        Entity.WageStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageStartDate);
                }
            }
        }
        public DateTime? WageEndDate
        {
            get
            {
                return Entity?.WageEndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageEndDate, value))
                    {
                        Entity.WageEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WageEndDate);
                }
            }
        }
        public bool IsFixedAllotment
        {
            get
            {
                // Falls back to false when Entity is null; unlike the nullable properties, this
                // getter never yields null.
                return (Entity?.IsFixedAllotment ?? false);
            }

            set
            {
                if (Entity != null)
                {
                    // Both sides are plain bools boxed for the call, so the change check is a
                    // simple value comparison.
                    if (!Equals(Entity.IsFixedAllotment, value))
                    {
                        Entity.IsFixedAllotment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsFixedAllotment);
                }
            }
        }
        public decimal? BasicWages
        {
            get
            {
                return Entity?.BasicWages;
            }

            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale. Assigning 1500.00
                    // over a stored 1500.0 compares equal, so the write is skipped, the stored
                    // value keeps its original scale, and the wrapper stays clean; PropertyChanged
                    // still fires.
                    if (!Equals(Entity.BasicWages, value))
                    {
                        Entity.BasicWages = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BasicWages);
                }
            }
        }
        public decimal? AllotmentAmount
        {
            get
            {
                return Entity?.AllotmentAmount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllotmentAmount, value))
                    {
                        Entity.AllotmentAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AllotmentAmount);
                }
            }
        }
        public string BeneficiaryName
        {
            get
            {
                return Entity?.BeneficiaryName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeneficiaryName, value))
                    {
                        Entity.BeneficiaryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BeneficiaryName);
                }
            }
        }
        public string BeneficiaryBankName
        {
            get
            {
                return Entity?.BeneficiaryBankName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeneficiaryBankName, value))
                    {
                        Entity.BeneficiaryBankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BeneficiaryBankName);
                }
            }
        }
        public string BankBranch
        {
            get
            {
                return Entity?.BankBranch;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankBranch, value))
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BankBranch);
                }
            }
        }
        public string BeneficiaryAccountNumber
        {
            get
            {
                // OnInitialised copies this value into BenAccountNumber once during construction.
                // Later changes made through this setter leave that copy as it was.
                return Entity?.BeneficiaryAccountNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeneficiaryAccountNumber, value))
                    {
                        Entity.BeneficiaryAccountNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BeneficiaryAccountNumber);
                }
            }
        }
        public string BeneficiaryBankId
        {
            get
            {
                return Entity?.BeneficiaryBankId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeneficiaryBankId, value))
                    {
                        Entity.BeneficiaryBankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BeneficiaryBankId);
                }
            }
        }
        public string BeneficiaryAccountCurrency
        {
            get
            {
                return Entity?.BeneficiaryAccountCurrency;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BeneficiaryAccountCurrency, value))
                    {
                        Entity.BeneficiaryAccountCurrency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BeneficiaryAccountCurrency);
                }
            }
        }
        public int? DeductionPriority
        {
            get
            {
                // Stays null when the entity holds no priority or there is no entity; no default
                // ordering value is substituted.
                return Entity?.DeductionPriority;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeductionPriority, value))
                    {
                        Entity.DeductionPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DeductionPriority);
                }
            }
        }
        public string BankSwiftCode
        {
            get
            {
                return Entity?.BankSwiftCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BankSwiftCode, value))
                    {
                        Entity.BankSwiftCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.BankSwiftCode);
                }
            }
        }
        public string Cen_Id
        {
            get
            {
                return Entity?.Cen_Id;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cen_Id, value))
                    {
                        Entity.Cen_Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Cen_Id);
                }
            }
        }
        public string PayCenterName
        {
            get
            {
                return Entity?.PayCenterName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayCenterName, value))
                    {
                        Entity.PayCenterName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayCenterName);
                }
            }
        }
        public string SocialSecNo
        {
            get
            {
                return Entity?.SocialSecNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SocialSecNo, value))
                    {
                        Entity.SocialSecNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SocialSecNo);
                }
            }
        }
        public string CrewMcrNo
        {
            get
            {
                return Entity?.CrewMcrNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMcrNo, value))
                    {
                        Entity.CrewMcrNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewMcrNo);
                }
            }
        }
        public string CrewHDMFNo
        {
            get
            {
                return Entity?.CrewHDMFNo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewHDMFNo, value))
                    {
                        Entity.CrewHDMFNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewHDMFNo);
                }
            }
        }
        public string CountryId
        {
            get
            {
                return Entity?.CountryId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }
        public bool? Cen_IsAPS
        {
            get
            {
                // Unlike IsFixedAllotment, this flag passes null through, so callers see three
                // states and must treat null separately from false.
                return Entity?.Cen_IsAPS;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cen_IsAPS, value))
                    {
                        Entity.Cen_IsAPS = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Cen_IsAPS);
                }
            }
        }
        public AllotmentSheetsEnum SheetType
        {
            get
            {
                // Reports AllotmentSheetsEnum.None when there is no entity, so code switching on
                // SheetType always receives a defined member.
                return Entity?.SheetType ?? AllotmentSheetsEnum.None;
            }

            set
            {
                if (Entity != null)
                {
                    // Boxed enum values compare by type and underlying value, so assigning the
                    // same sheet type again leaves the dirty state untouched.
                    if (!Equals(Entity.SheetType, value))
                    {
                        Entity.SheetType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SheetType);
                }
            }
        }
        /// <summary>
        /// Read-only and recomputed on every read, with no backing field. A blank CPC_ID (null,
        /// empty or whitespace such as "  ") picks between the MMA and A descriptions by the fixed
        /// flag. Any non-blank CPC_ID yields the OWD description regardless of the flag. For
        /// example, CPC_ID null with IsFixedAllotment true gives the MMA description, false gives
        /// A, and CPC_ID "X" with either flag gives OWD.
        /// </summary>
        public string AllotmentType
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CPC_ID))
                    return Entity.IsFixedAllotment ? DeductionColumnSortOrder.MMA.GetDescription() : DeductionColumnSortOrder.A.GetDescription();
                else
                    return DeductionColumnSortOrder.OWD.GetDescription();
            }
        }
        public string CPC_ID
        {
            get
            {
                // Changing this value changes what AllotmentType returns, but the setter raises
                // notification for CPC_ID alone.
                return Entity?.CPC_ID;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CPC_ID, value))
                    {
                        Entity.CPC_ID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CPC_ID);
                }
            }
        }
        public string COY_ID
        {
            get
            {
                return Entity?.COY_ID;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.COY_ID, value))
                    {
                        Entity.COY_ID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.COY_ID);
                }
            }
        }
        public string AdjustmentTypeId
        {
            get
            {
                return Entity?.AdjustmentTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustmentTypeId, value))
                    {
                        Entity.AdjustmentTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AdjustmentTypeId);
                }
            }
        }
        public string AdjustmentTypeName
        {
            get
            {
                return Entity?.AdjustmentTypeName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdjustmentTypeName, value))
                    {
                        Entity.AdjustmentTypeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AdjustmentTypeName);
                }
            }
        }
        public string TransactionComments
        {
            get
            {
                return Entity?.TransactionComments;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionComments, value))
                    {
                        Entity.TransactionComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.TransactionComments);
                }
            }
        }
        public DateTime? CrewSignOnDate
        {
            get
            {
                return Entity?.CrewSignOnDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSignOnDate, value))
                    {
                        Entity.CrewSignOnDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewSignOnDate);
                }
            }
        }
        public DateTime? CrewSignOffDate
        {
            get
            {
                return Entity?.CrewSignOffDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSignOffDate, value))
                    {
                        Entity.CrewSignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewSignOffDate);
                }
            }
        }
        public decimal FinalBalance
        {
            get
            {
                // Non-nullable, so a missing entity reads as 0 and cannot be told apart from a
                // stored zero balance.
                return Entity?.FinalBalance ?? 0;
            }

            set
            {
                if (Entity != null)
                {
                    // The entity value and the incoming decimal are boxed and compared by value,
                    // so 0 and 0.00 are equal and do not dirty the wrapper.
                    if (!Equals(Entity.FinalBalance, value))
                    {
                        Entity.FinalBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FinalBalance);
                }
            }
        }
        public string CliId
        {
            get
            {
                return Entity?.CliId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CliId, value))
                    {
                        Entity.CliId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CliId);
                }
            }
        }
        public string CliDescription
        {
            get
            {
                return Entity?.CliDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CliDescription, value))
                    {
                        Entity.CliDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CliDescription);
                }
            }
        }
        public string PayId
        {
            get
            {
                return Entity?.PayId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PayId);
                }
            }
        }
        public string CrewStatus
        {
            get
            {
                return Entity?.CrewStatus;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewStatus);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking enabled, the same as passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public AllotmentValidationResponseViewModel(AllotmentValidationResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Hands false as the base's third argument, whereas the constructors that build a fresh
        /// entity hand true. OnInitialised runs after the base constructor has stored the entity,
        /// so the account-number copy sees its data. If the entity passed in is null, the copy is
        /// simply null.
        /// </summary>
        public AllotmentValidationResponseViewModel(AllotmentValidationResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a wrapper around a newly created AllotmentValidationResponse with dirty marking
        /// enabled.
        /// </summary>
        public AllotmentValidationResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// The entity is created here rather than supplied. OnInitialised then copies whatever
        /// account number that new instance starts with.
        /// </summary>
        public AllotmentValidationResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AllotmentValidationResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs neither a base constructor with an entity nor OnInitialised, so BenAccountNumber
        /// stays null until assigned. The wrapped setters act only once Entity is non-null.
        /// </summary>
        public AllotmentValidationResponseViewModel()
        { }

        #region Private

        /// <summary>
        /// Backing store for BenAccountNumber, kept on the wrapper rather than the entity, so
        /// values written here never reach Entity.BeneficiaryAccountNumber.
        /// </summary>
        private string _benAccountNumber;

        /// <summary>
        /// Takes a one-time snapshot of BeneficiaryAccountNumber. After this, edits to either
        /// property do not flow to the other.
        /// </summary>
        private void OnInitialised()
        {
            // Assigns through the BenAccountNumber property, so the base Set helper handles the
            // field update instead of writing _benAccountNumber directly.
            BenAccountNumber = BeneficiaryAccountNumber;
        }

        #endregion
        #region Public

        public string CrewFullName
        {
            get
            {
                // Builds "Last, First Middle", omitting parts whose value is blank. Last "L",
                // first "F", middle "M" gives "L, F M". With a blank first name it gives "L, M",
                // and with a blank last name "F M". A null middle name joins as empty, so "F"
                // alone gives "F " with a trailing space, and all three null gives "" rather than
                // null.
                return (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " : "")
                    + (!string.IsNullOrWhiteSpace(CrewFirstName) ? CrewFirstName + " " + CrewMiddleName : CrewMiddleName);
            }
        }

        /// <summary>
        /// Editable account number held only by the wrapper. Assigning it neither calls
        /// AddConditionalIsDirty nor touches the entity, so edits here do not change the entity's
        /// data.
        /// </summary>
        public string BenAccountNumber
        {
            get
            {
                return _benAccountNumber;
            }

            set
            {
                // Set receives the field by reference and the property as an expression, so the
                // base can update _benAccountNumber and name BenAccountNumber when it notifies.
                Set(() => this.BenAccountNumber, ref _benAccountNumber, value);
            }
        }

        #endregion

    }
}
