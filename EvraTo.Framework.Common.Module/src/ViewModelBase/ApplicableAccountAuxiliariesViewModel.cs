/*
 * Wraps an ApplicableAccountAuxiliaries entity as a bindable view model, exposing its dimension
 * flags, ids, descriptions, account code, currency type and crew service type as properties. Every
 * entity-backed setter writes through to Entity only when Entity exists and the value differs,
 * calls AddConditionalIsDirty on a change, and raises PropertyChanged either way. The auxDetail
 * constructor sets all eighteen nullable flags from an AuxiliaryDetailViewModel by accounting
 * company type, and GetAuxCount then totals the true ones. Account is kept on the wrapper rather
 * than in the entity, and Cleanup clears it before base teardown.
 */
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ApplicableAccountAuxiliariesViewModel : BaseEntityWrapper<ApplicableAccountAuxiliaries>
    {
        /// <summary>
        /// A placeholder set of auxiliaries over a new entity.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ApplicableAccountAuxiliariesViewModel(ApplicableAccountAuxiliaries entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ApplicableAccountAuxiliariesViewModel(ApplicableAccountAuxiliaries entity, INavigationContext context, bool isDataFromEntity)
            : base(entity, context, false, isDataFromEntity, true)

        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ApplicableAccountAuxiliariesViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ApplicableAccountAuxiliariesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ApplicableAccountAuxiliaries(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Member Variables
        /// <summary>
        /// Backs Account; unlike every other property this value lives on the wrapper, not in
        /// Entity, so it can be read and set even when Entity is null.
        /// </summary>
        private String _account;
        private Boolean _fixedAssest;
        #endregion

        #region Properties
        /// <summary>
        /// Pattern shared by every entity-backed property below: the getter yields null when Entity
        /// is null, and the setter writes through, marks dirty and notifies. AuxClaims is counted
        /// by GetAuxCount; the auxDetail constructor sets it from ClaimsId for non-NONTECH types
        /// and to false for NONTECH.
        /// </summary>
        public Boolean? AuxClaims { get => Entity?.AuxClaims; set
            {
                // With no Entity the assignment is dropped and no PropertyChanged fires, so
                // bindings keep reading the null from the getter.
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullable values: null to false counts as a
                    // change, true to true does not, and null to null does not.
                    if (!Object.Equals(Entity.AuxClaims, value))
                    {
                        Entity.AuxClaims = value;
                        // Reached only on a real change, so reassigning the current value never
                        // calls AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, as long as Entity exists.
                    RaisePropertyChanged(() => AuxClaims);
                }
            }
        }

        /// <summary>
        /// Counted by GetAuxCount; set from SeasonalId for non-NONTECH types and forced false for
        /// NONTECH.
        /// </summary>
        public Boolean? AuxSeasonal { get => Entity?.AuxSeasonal; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxSeasonal, value))
                    {
                        Entity.AuxSeasonal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxSeasonal);
                }
            }
        }

        /// <summary>
        /// Counted by GetAuxCount; set from NationalityId for non-NONTECH types and forced false
        /// for NONTECH.
        /// </summary>
        public Boolean? AuxNationality { get => Entity?.AuxNationality; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxNationality, value))
                    {
                        Entity.AuxNationality = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxNationality);
                }
            }
        }

        /// <summary>
        /// Counted by GetAuxCount; set from CrewRankId, not a field named for rank alone, for
        /// non-NONTECH types, and false for NONTECH.
        /// </summary>
        public Boolean? AuxRank { get => Entity?.AuxRank; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxRank, value))
                    {
                        Entity.AuxRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxRank);
                }
            }
        }

        /// <summary>
        /// Set from VesselManagementId for non-NONTECH types; it is independent of the Vessel flag
        /// further down, which follows EntityVesselId.
        /// </summary>
        public Boolean? AuxVessel { get => Entity?.AuxVessel; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxVessel, value))
                    {
                        Entity.AuxVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxVessel);
                }
            }
        }

        /// <summary>
        /// Counted by GetAuxCount; set from General1Id for non-NONTECH types and false for NONTECH.
        /// </summary>
        public Boolean? AuxGeneral1 { get => Entity?.AuxGeneral1; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxGeneral1, value))
                    {
                        Entity.AuxGeneral1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGeneral1);
                }
            }
        }

        /// <summary>
        /// Counted by GetAuxCount; set from General3Id for non-NONTECH types and false for NONTECH.
        /// </summary>
        public Boolean? AuxGeneral3 { get => Entity?.AuxGeneral3; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxGeneral3, value))
                    {
                        Entity.AuxGeneral3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGeneral3);
                }
            }
        }

        /// <summary>
        /// One of the eleven NONTECH dimensions: true when auxDetail.EntityVesselId is non-null,
        /// and always false for other types.
        /// </summary>
        public Boolean? Vessel { get => Entity?.Vessel; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Vessel);
                }
            }
        }

        /// <summary>
        /// Free text alongside the Vessel flag; neither the auxDetail constructor nor GetAuxCount
        /// touches it.
        /// </summary>
        public String VesselId { get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value here, so an equal string in a new instance is not a
                    // change, while null versus an empty string is.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Plain string carried with VesselId; like it, it is not derived from auxDetail.
        /// </summary>
        public String VesselDescription { get => Entity != null ? Entity.VesselDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension: true when DepartmentId is non-null, otherwise false for other company
        /// types.
        /// </summary>
        public Boolean? Department { get => Entity?.Department; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension: true when EmployeeId is non-null, false for other types.
        /// </summary>
        public Boolean? Employee { get => Entity?.Employee; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Employee, value))
                    {
                        Entity.Employee = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Employee);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension: true when ProjectId is non-null, false for other types.
        /// </summary>
        public Boolean? Project { get => Entity?.Project; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Project, value))
                    {
                        Entity.Project = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Project);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension driven by GroupId; its id and description strings follow separately
        /// and are not set from auxDetail.
        /// </summary>
        public Boolean? Group { get => Entity?.Group; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Group, value))
                    {
                        Entity.Group = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Group);
                }
            }
        }

        /// <summary>
        /// Not counted by GetAuxCount and left as the entity holds it by every constructor shown.
        /// </summary>
        public String AuxGroupId { get => Entity != null ? Entity.AuxGroupId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxGroupId, value))
                    {
                        Entity.AuxGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGroupId);
                }
            }
        }

        /// <summary>
        /// Paired text for AuxGroupId, handled with the same write-through pattern.
        /// </summary>
        public String AuxGroupDescription { get => Entity != null ? Entity.AuxGroupDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxGroupDescription, value))
                    {
                        Entity.AuxGroupDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxGroupDescription);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension: true when ExpenseId is non-null, false for other types.
        /// </summary>
        public Boolean? Expense { get => Entity?.Expense; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Expense, value))
                    {
                        Entity.Expense = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Expense);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension taken from Aux7Id; Aux8 and Aux9 below follow the same rule with their
        /// own ids.
        /// </summary>
        public Boolean? Aux7 { get => Entity?.Aux7; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Aux7, value))
                    {
                        Entity.Aux7 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Aux7);
                }
            }
        }

        /// <summary>
        /// True for NONTECH when Aux8Id is non-null, else false.
        /// </summary>
        public Boolean? Aux8 { get => Entity?.Aux8; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Aux8, value))
                    {
                        Entity.Aux8 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Aux8);
                }
            }
        }

        /// <summary>
        /// True for NONTECH when Aux9Id is non-null, else false.
        /// </summary>
        public Boolean? Aux9 { get => Entity?.Aux9; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Aux9, value))
                    {
                        Entity.Aux9 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Aux9);
                }
            }
        }

        /// <summary>
        /// Not part of the dimension count; changes mark dirty like the other entity-backed
        /// strings.
        /// </summary>
        public String AccountCode { get => Entity != null ? Entity.AccountCode : null;
            set {
                if (Entity != null) {
                    if (!Object.Equals(Entity.AccountCode, value)) {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension taken from Hfmc1ShortCode rather than an id field; false for other
        /// types.
        /// </summary>
        public Boolean? Hfmc1 { get => Entity?.Hfmc1; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hfmc1, value))
                    {
                        Entity.Hfmc1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Hfmc1);
                }
            }
        }

        /// <summary>
        /// NONTECH dimension taken from Hfmc3ShortCode; false for other types.
        /// </summary>
        public Boolean? Hfmc3 { get => Entity?.Hfmc3; set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hfmc3, value))
                    {
                        Entity.Hfmc3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Hfmc3);
                }
            }
        }

        /// <summary>
        /// Plain string on the entity, compared by value before writing; not derived from
        /// auxDetail.
        /// </summary>
        public String ChartCurrencyType { get => Entity != null ? Entity.ChartCurrencyType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartCurrencyType, value))
                    {
                        Entity.ChartCurrencyType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartCurrencyType);
                }
            } 
        }

        /// <summary>
        /// Non-nullable, unlike the dimension flags: it reads false when Entity is null, is not
        /// counted by GetAuxCount, and no constructor shown sets it.
        /// </summary>
        public Boolean IsBankAccount
                        {
            get { return Entity != null ? Entity.IsBankAccount : false; }
            set

            {
                if (Entity != null)
                {
                    // Here Object.Equals compares two plain booleans, so only an actual true/false
                    // switch reaches AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsBankAccount, value))
                    {
                        Entity.IsBankAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsBankAccount);
                }
            }
        }

        /// <summary>
        /// Not counted and not set from auxDetail; it follows the shared write-through pattern.
        /// </summary>
        public String CrewServiceTypeId
        {
            get => Entity != null ? Entity.CrewServiceTypeId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewServiceTypeId, value))
                    {
                        Entity.CrewServiceTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceTypeId);
                }
            }

        }

        /// <summary>
        /// Description carried with CrewServiceTypeId under the same pattern.
        /// </summary>
        public String CrewServiceTypeDesc
        {
            get => Entity != null ? Entity.CrewServiceTypeDesc : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewServiceTypeDesc, value))
                    {
                        Entity.CrewServiceTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceTypeDesc);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills each dimension flag from which ids auxDetail holds, so an account shows only the
        /// dimensions its company type uses. Chains to the (navigationContext, false) constructor
        /// first, so Entity must exist before the setters run or every assignment here is silently
        /// dropped.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel(AuxiliaryDetailViewModel auxDetail, INavigationContext navigationContext, AccountingCompanyType accCompanyType = default(AccountingCompanyType)) : this(navigationContext, false)
        {
            // NONTECH companies turn off the seven Aux* crew and vessel-management dimensions and
            // derive the rest from auxDetail; every other type does the reverse. Every flag is set
            // to true or false in both branches, never left null, which GetAuxCount depends on.
            if (accCompanyType == AccountingCompanyType.NONTECH)
            {
                // Each assignment runs through its property setter, so any change from the
                // entity's current value calls AddConditionalIsDirty and every flag raises
                // PropertyChanged; what that call does under the non-marking construction is
                // decided inside it.
                this.AuxClaims = false;
                this.AuxGeneral1 = false;
                this.AuxGeneral3 = false;
                this.AuxNationality = false;
                this.AuxRank = false;
                this.AuxSeasonal = false;
                this.AuxVessel = false;
                // A dimension counts as used when its id is non-null; an empty string still counts
                // as present, because only null is tested.
                this.Aux7 = auxDetail.Aux7Id != null;
                // Example: a NONTECH detail with only Aux8Id and ProjectId set makes Aux8 and
                // Project true, all other flags false, and GetAuxCount returns 2.
                this.Aux8 = auxDetail.Aux8Id != null;
                this.Aux9 = auxDetail.Aux9Id != null;
                this.Department = auxDetail.DepartmentId != null;
                this.Employee = auxDetail.EmployeeId != null;
                this.Expense = auxDetail.ExpenseId != null;
                this.Group = auxDetail.GroupId != null;
                this.Project = auxDetail.ProjectId != null;
                // Vessel here comes from EntityVesselId, while AuxVessel in the other branch comes
                // from VesselManagementId; they are separate flags.
                this.Vessel = auxDetail.EntityVesselId != null;
                this.Hfmc1 = auxDetail.Hfmc1ShortCode != null;
                this.Hfmc3 = auxDetail.Hfmc3ShortCode != null;
            }
            else
            {
                // Any company type other than NONTECH lands here, including types added later to
                // the enum.
                this.AuxClaims = auxDetail.ClaimsId != null;
                // Example: a non-NONTECH detail with ClaimsId and CrewRankId set makes AuxClaims
                // and AuxRank true, and GetAuxCount returns 2.
                this.AuxGeneral1 = auxDetail.General1Id != null;
                this.AuxGeneral3 = auxDetail.General3Id != null;
                this.AuxNationality = auxDetail.NationalityId != null;
                this.AuxRank = auxDetail.CrewRankId != null;
                this.AuxSeasonal = auxDetail.SeasonalId != null;
                this.AuxVessel = auxDetail.VesselManagementId != null;
                // The eleven NONTECH flags are forced to false here rather than left unset, so
                // GetAuxCount can read them without failing.
                this.Aux7 = false;
                this.Aux8 = false;
                this.Aux9 = false;
                this.Department = false;
                this.Employee = false;
                this.Expense = false;
                this.Group = false;
                this.Project = false;
                this.Vessel = false;
                this.Hfmc1 = false;
                this.Hfmc3 = false;
            }
        }

        /// <summary>
        /// Counts the dimension flags set to true; for example a NONTECH account with Department,
        /// Project and Vessel ids gives 3. The result ranges from 0 to 18.
        /// </summary>
        public Int32 GetAuxCount()
        {
            // Each flag is read through .Value, which throws InvalidOperationException if it is
            // null; that happens when Entity is missing or a flag was never assigned, as with the
            // constructor not shown taking the other path.
            Int32 _auxCount = 0;

            // The seven Aux* lines below are always 0 for NONTECH, and the eleven after them are
            // always 0 for other types, when built by the constructor above.
            _auxCount += (AuxClaims.Value ? 1 : 0);
            // Checks run in a fixed order; the first null flag stops the count with an exception
            // before later flags are read.
            _auxCount += (AuxRank.Value ? 1 : 0);
            _auxCount += (AuxGeneral1.Value ? 1 : 0);
            _auxCount += (AuxGeneral3.Value ? 1 : 0);
            _auxCount += (AuxNationality.Value ? 1 : 0);
            _auxCount += (AuxSeasonal.Value ? 1 : 0);
            _auxCount += (AuxVessel.Value ? 1 : 0);
            // From here on the eleven flags are the ones the NONTECH branch fills from auxDetail.
            _auxCount += (Aux7.Value ? 1 : 0);
            _auxCount += (Aux8.Value ? 1 : 0);
            _auxCount += (Aux9.Value ? 1 : 0);
            _auxCount += (Department.Value ? 1 : 0);
            _auxCount += (Employee.Value ? 1 : 0);
            _auxCount += (Expense.Value ? 1 : 0);
            _auxCount += (Group.Value ? 1 : 0);
            _auxCount += (Project.Value ? 1 : 0);
            _auxCount += (Vessel.Value ? 1 : 0);
            _auxCount += (Hfmc1.Value ? 1 : 0);
            _auxCount += (Hfmc3.Value ? 1 : 0);

            // Example: a non-NONTECH detail with only VesselManagementId set adds 1 at AuxVessel
            // and nothing else, so 1 is returned.
            return _auxCount;
        }

        /// <summary>
        /// Clears the account reference before the base cleanup so this wrapper holds no account
        /// after teardown.
        /// </summary>
        public override void Cleanup()
        {
            _account = null;
            // Going through the setter raises PropertyChanged for Account, so bindings see null
            // before base.Cleanup runs.
            this.Account = null;
            // Base teardown runs only after this wrapper's own Account state is cleared.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Stored on the wrapper in _account, not in Entity: there is no equality check, no
        /// AddConditionalIsDirty call, and PropertyChanged fires on every assignment, even of the
        /// same value.
        /// </summary>
        public String Account
        {
            get { return _account; }
            set
            {
                _account = value;
                RaisePropertyChanged(() => Account);
            }
        }
    }
}
