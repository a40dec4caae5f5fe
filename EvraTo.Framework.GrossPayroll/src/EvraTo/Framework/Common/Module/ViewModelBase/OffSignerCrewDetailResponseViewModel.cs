/*
 * Wraps an OffSignerCrewDetailResponse so a view can bind to it, with nearly every property
 * reading straight through to the same-named member of Entity and writing back to it. Each setter
 * does nothing while Entity is null. Otherwise it stores the value, calls AddConditionalIsDirty
 * only when object.Equals reports a change, and then calls RaisePropertyChanged for that property
 * whether or not anything changed. Read-only properties near the end derive a display name and two
 * flags from the wrapped values. Two extra-crew strings live in this class's own fields instead of
 * on the entity, and the constructors decide whether the wrapper starts from a supplied entity or
 * a newly built one.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument ties Entity to OffSignerCrewDetailResponse, so every pass-through
    /// property below must match a member of that type by name and type. Exposing another response
    /// field means adding one more block in the same getter and setter shape.
    /// </summary>
    public class OffSignerCrewDetailResponseViewModel : BaseEntityWrapper<OffSignerCrewDetailResponse>
    {
        public string ClientId
        {
            // A null Entity reads as null instead of throwing, so bindings made before an entity
            // is assigned simply show nothing.
            get { return Entity == null ? null : Entity.ClientId; }
            set
            {
                // Writes made while Entity is null are dropped without any notification. A value
                // set before the entity exists is lost, not buffered for later.
                if (Entity != null)
                {
                    // For strings object.Equals compares ordinally and case-sensitively. Changing
                    // "abc" to "ABC" therefore marks dirty, and so does replacing null with "",
                    // because null and empty are not equal here.
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }

                    // This call sits outside the change check, so assigning the value already held
                    // still notifies listeners. Only the dirty call is skipped.
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string SetId
        {
            get { return Entity == null ? null : Entity.SetId; }
            set
            {
                if (Entity != null)
                {
                    // Same pattern as ClientId: the entity is written and AddConditionalIsDirty is
                    // called only for a value that differs from the stored one.
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string PayId
        {
            get { return Entity == null ? null : Entity.PayId; }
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

        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string PeriodTransactionHeaderId
        {
            get { return Entity == null ? null : Entity.PeriodTransactionHeaderId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PeriodTransactionHeaderId, value))
                    {
                        Entity.PeriodTransactionHeaderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PeriodTransactionHeaderId);
                }
            }
        }

        /// <summary>
        /// VesselName is held as free text beside VesId further down. Nothing in this class keeps
        /// the two in step, so setting one leaves the other as it was.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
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

        public string ClientName
        {
            get { return Entity == null ? null : Entity.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// CrewSurname feeds CrewName, but this setter notifies only CrewSurname. A binding to
        /// CrewName is not told to refresh when the surname changes.
        /// </summary>
        public string CrewSurname
        {
            get { return Entity == null ? null : Entity.CrewSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        /// <summary>
        /// CrewForeName is the second part of CrewName and has the same limit: only this property's
        /// name is raised on change.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity == null ? null : Entity.CrewForeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// CrewMiddleName is carried through to the entity but is not used when CrewName is built.
        /// </summary>
        public string CrewMiddleName
        {
            get { return Entity == null ? null : Entity.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// For int? the boxed comparison treats null and 0 as different, so clearing a stored 0 to
        /// null marks dirty. IsOnBoard further down reads this value.
        /// </summary>
        public int? CrewServiceActiveStatusId
        {
            // default(int?) is null, so a missing entity gives no status rather than 0. That keeps
            // IsOnBoard false.
            get { return Entity == null ? default(int?) : Entity.CrewServiceActiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceActiveStatusId, value))
                    {
                        Entity.CrewServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceActiveStatusId);
                }
            }
        }

        public DateTime? CrewServiceStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CrewServiceStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Replacing a local value
                    // with a UTC value of the same ticks counts as unchanged, so nothing is marked
                    // dirty and the stored Kind stays as it was.
                    if (!object.Equals(Entity.CrewServiceStartDate, value))
                    {
                        Entity.CrewServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceStartDate);
                }
            }
        }

        /// <summary>
        /// The end date is stored independently of the start date. No ordering between the two is
        /// checked here, so an end earlier than the start is accepted.
        /// </summary>
        public DateTime? CrewServiceEndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CrewServiceEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceEndDate, value))
                    {
                        Entity.CrewServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceEndDate);
                }
            }
        }

        public decimal? ContractualEarning
        {
            get { return Entity == null ? default(decimal?) : Entity.ContractualEarning; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Setting 1.00m over a stored 1.0m compares
                    // equal, so the entity keeps 1.0m and nothing is marked dirty, even though the
                    // two values format differently.
                    if (!object.Equals(Entity.ContractualEarning, value))
                    {
                        Entity.ContractualEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractualEarning);
                }
            }
        }

        /// <summary>
        /// AdditionalEarning is kept separately from ContractualEarning, and neither setter touches
        /// TotalEarning.
        /// </summary>
        public decimal? AdditionalEarning
        {
            get { return Entity == null ? default(decimal?) : Entity.AdditionalEarning; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdditionalEarning, value))
                    {
                        Entity.AdditionalEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalEarning);
                }
            }
        }

        public decimal? TotalDeductions
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalDeductions; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalDeductions, value))
                    {
                        Entity.TotalDeductions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalDeductions);
                }
            }
        }

        /// <summary>
        /// Expenses, like Contributions and TotalDeductions, is copied to and from the entity
        /// as-is; this class applies no sign or range rule to it.
        /// </summary>
        public decimal? Expenses
        {
            get { return Entity == null ? default(decimal?) : Entity.Expenses; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Expenses, value))
                    {
                        Entity.Expenses = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Expenses);
                }
            }
        }

        public decimal? Contributions
        {
            get { return Entity == null ? default(decimal?) : Entity.Contributions; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Contributions, value))
                    {
                        Entity.Contributions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Contributions);
                }
            }
        }

        /// <summary>
        /// TotalPageCount is a plain int, so a null Entity reads as 0 rather than null. Callers
        /// cannot tell a missing entity from a result with zero pages.
        /// </summary>
        public int TotalPageCount
        {
            get { return Entity == null ? 0 : Entity.TotalPageCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPageCount, value))
                    {
                        Entity.TotalPageCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalPageCount);
                }
            }
        }

        /// <summary>
        /// PetId is the value IsFileSentToMaster compares against, so changing it alters that flag.
        /// No notification is raised for the flag itself, only for PetId.
        /// </summary>
        public string PetId
        {
            get { return Entity == null ? null : Entity.PetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PetId, value))
                    {
                        Entity.PetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PetId);
                }
            }
        }

        /// <summary>
        /// VesId is carried as a string and compared ordinally, so ids that differ only in case or
        /// padding count as different values and mark dirty.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string ContractId
        {
            get { return Entity == null ? null : Entity.ContractId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        public string CrewEttId
        {
            get { return Entity == null ? null : Entity.CrewEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEttId, value))
                    {
                        Entity.CrewEttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewEttId);
                }
            }
        }

        public string CurrencyId
        {
            get { return Entity == null ? null : Entity.CurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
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

        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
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

        public string Department
        {
            get { return Entity == null ? null : Entity.Department; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// CrewStatus is a string held apart from CrewServiceActiveStatusId. IsOnBoard reads only
        /// the numeric id, so changing this text does not affect that flag.
        /// </summary>
        public string CrewStatus
        {
            get { return Entity == null ? null : Entity.CrewStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        public string NatId
        {
            get { return Entity == null ? null : Entity.NatId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// The balance properties from here to FinalBalance are only copied from the entity.
        /// Nothing in this class computes one from another, so FinalBalance is not kept in step
        /// with Balance or RolloverBalance.
        /// </summary>
        public decimal? AccumulativeBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.AccumulativeBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccumulativeBalance, value))
                    {
                        Entity.AccumulativeBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccumulativeBalance);
                }
            }
        }

        public decimal? EstimatedBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.EstimatedBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedBalance, value))
                    {
                        // As with the other decimals, a value equal in amount but different in
                        // scale, such as 5m over 5.00m, leaves the stored value and dirty state
                        // untouched.
                        Entity.EstimatedBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedBalance);
                }
            }
        }

        public decimal? RolloverBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.RolloverBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RolloverBalance, value))
                    {
                        Entity.RolloverBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RolloverBalance);
                }
            }
        }

        public decimal? Balance
        {
            get { return Entity == null ? default(decimal?) : Entity.Balance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Balance, value))
                    {
                        Entity.Balance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Balance);
                }
            }
        }

        public decimal? FinalBalance
        {
            get { return Entity == null ? default(decimal?) : Entity.FinalBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FinalBalance, value))
                    {
                        Entity.FinalBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinalBalance);
                }
            }
        }
        /// <summary>
        /// TotalEarning is stored, not summed. Setting ContractualEarning or AdditionalEarning does
        /// not change it here.
        /// </summary>
        public decimal? TotalEarning
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalEarning; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalEarning, value))
                    {
                        Entity.TotalEarning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalEarning);
                }
            }
        }

        /// <summary>
        /// A nullable bool has three states, and object.Equals treats null and false as different.
        /// Moving from null to false therefore marks dirty.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get { return Entity == null ? default(bool?) : Entity.IsVesselOnboard; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselOnboard, value))
                    {
                        Entity.IsVesselOnboard = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsVesselOnboard);
                }
            }
        }

        public string CrewPCN
        {
            get { return Entity == null ? null : Entity.CrewPCN; }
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
        /// Like IsVesselOnboard, this flag can be null. A null Entity and an unset flag both read
        /// as null.
        /// </summary>
        public bool? HasNoOrMultipleContract
        {
            get { return Entity == null ? default(bool?) : Entity.HasNoOrMultipleContract; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasNoOrMultipleContract, value))
                    {
                        Entity.HasNoOrMultipleContract = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasNoOrMultipleContract);
                }
            }
        }

        /// <summary>
        /// IsOverdueContractRestricted is a non-nullable bool, so a null Entity reads as false and
        /// cannot be told apart from a real false.
        /// </summary>
        public bool IsOverdueContractRestricted
        {
            get { return Entity == null ? default(bool) : Entity.IsOverdueContractRestricted; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOverdueContractRestricted, value))
                    {
                        Entity.IsOverdueContractRestricted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOverdueContractRestricted);
                }
            }
        }

        /// <summary>
        /// Same shape as the flag above: default(bool) is false, so a missing entity looks like an
        /// unexpired contract.
        /// </summary>
        public bool IsContractExpired
        {
            get { return Entity == null ? default(bool) : Entity.IsContractExpired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContractExpired, value))
                    {
                        Entity.IsContractExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsContractExpired);
                }
            }
        }

        /// <summary>
        /// Because the type is decimal, pay days can hold fractions such as 12.5, and 12.5m over
        /// 12.50m is treated as no change.
        /// </summary>
        public decimal? PayDays
        {
            get { return Entity == null ? default(decimal?) : Entity.PayDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayDays, value))
                    {
                        Entity.PayDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayDays);
                }
            }
        }

        /// <summary>
        /// IsExtraCrew is stored on the entity, while ExtraCrewShortCode and ExtraCrewDescription
        /// below are not. Only this one takes part in dirty tracking.
        /// </summary>
        public bool? IsExtraCrew
        {
            get { return Entity == null ? default(bool?) : Entity.IsExtraCrew; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExtraCrew, value))
                    {
                        Entity.IsExtraCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsExtraCrew);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// callers that do not choose get dirty marking on.
        /// </summary>
        public OffSignerCrewDetailResponseViewModel(OffSignerCrewDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the base's third argument, unlike the context-only constructors below,
        /// which pass true along with a freshly built response. The last argument is true in both.
        /// </summary>
        public OffSignerCrewDetailResponseViewModel(OffSignerCrewDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, matching the entity-taking constructor's
        /// default.
        /// </summary>
        public OffSignerCrewDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Supplies a newly constructed response as the entity and passes true as the base's third
        /// argument. This is the only path where the wrapper does not receive an existing entity.
        /// </summary>
        public OffSignerCrewDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OffSignerCrewDetailResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Passes nothing to the base. Whether Entity exists afterwards depends on the base's
        /// parameterless constructor, and if it stays null every pass-through property reads null
        /// or default and ignores writes.
        /// </summary>
        public OffSignerCrewDetailResponseViewModel()
        {

        }

        /// <summary>
        /// CrewName is read-only with no notification of its own. The CrewSurname and CrewForeName
        /// setters raise only their own names, so a binding to CrewName does not refresh from them.
        /// </summary>
        public string CrewName
        {
            get
            {
                // Worked examples: "Smith" and "Ann" give "Smith, Ann", and a surname of "  "
                // gives just "Ann". Surname "Smith" with a null forename gives "Smith, " with a
                // trailing comma and space, and both null give "" because concatenating "" with
                // null yields "".
                return (!string.IsNullOrWhiteSpace(CrewSurname) ? CrewSurname + ", " : "") + CrewForeName;
            }
        }

        public bool IsOnBoard
        {
            // Returns false when the status is null as well as when it holds any other id. The
            // enum is cast to int so the comparison matches the raw id stored on the entity.
            get { return CrewServiceActiveStatusId.HasValue && CrewServiceActiveStatusId.Value == (int)CrewActiveStatus.OnBoard; }
        }

        public bool IsFileSentToMaster
        {
            // Compares PetId with the key EnumsHelper returns for FileSentToMaster using string
            // ==, which is ordinal and case-sensitive. The stored id must match that key exactly,
            // character for character.
            get { return PetId == EnumsHelper.GetKeyValue(PRLAuditEventType.FileSentToMaster); }
        }

        /// <summary>
        /// Held on the view model, not the entity, so the value is never written through to the
        /// response.
        /// </summary>
        string _extraCrewShortCode;
        public string ExtraCrewShortCode
        {
            get
            {
                return _extraCrewShortCode;
            }
            set
            {
                // Assignment goes through the base Set helper with the field passed by ref, not
                // through Entity. There is no object.Equals check and no AddConditionalIsDirty
                // call on this path.
                Set(() => ExtraCrewShortCode, ref _extraCrewShortCode, value);
            }
        }

        /// <summary>
        /// Like the short code, this value lives only in this instance. It is lost when a new view
        /// model is built around the same entity.
        /// </summary>
        string _extraCrewDescription;
        public string ExtraCrewDescription
        {
            get
            {
                return _extraCrewDescription;
            }
            // Uses the same Set helper as ExtraCrewShortCode, so the two extra-crew strings behave
            // alike, and neither is reflected in the entity's dirty state.
            set { Set(() => ExtraCrewDescription, ref _extraCrewDescription, value); }
        }
    }
}
