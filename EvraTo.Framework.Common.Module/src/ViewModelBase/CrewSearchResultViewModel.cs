/*
 * Wraps one crew search result so a view can bind to it. The entity-backed properties read from
 * and write to the wrapped result. A second set of display values is kept in backing fields and
 * worked out once, when OnInitialised runs from the constructors: month counts, colour flags,
 * planning status codes, the full name, employment icons and the recruitment status. Five lazily
 * created commands load extra details on demand through the crewing data service: planning
 * preview, first availability, training needs, vaccine details and grouped experience. Each load
 * catches cancellation and either replaces or fills a bound property. Cleanup releases those lists
 * and commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewSearchResultViewModel : BaseEntityWrapper<CrewSearchResult>
    {
        /// <summary>
        /// Shortcut for wrapping an existing result. It passes true as the dirty-marking flag to
        /// the three-argument constructor, so construction still goes through OnInitialised.
        /// </summary>
        public CrewSearchResultViewModel(CrewSearchResult entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing search result; the third base argument differs from the parameterless
        /// constructor below, which wraps a new empty result.
        /// </summary>
        public CrewSearchResultViewModel(CrewSearchResult entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, because every derived value
            // reads the entity-backed getters. If Entity were null, those getters would give null,
            // false or 0. The derived values would then fall back as well: months of 0, a negative
            // PCN colour, and a full name of ", ".
            OnInitialised();
        }
        /// <summary>
        /// Wraps a newly created CrewSearchResult and passes true as the third base argument, where
        /// the wrapping constructor passes false. The derived values are then computed from
        /// whatever the new entity holds at this point.
        /// </summary>
        public CrewSearchResultViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewSearchResult(), context, true, isStartMarkingDirty, true)
        {
            // Same initialisation as the wrapping constructor, so both ways of building the object
            // expose the same derived display values.
            OnInitialised();
        }

        /// <summary>
        /// Optional hook that builds the experience request for this item. When no handler is set,
        /// a default request is used.
        /// </summary>
        public Func<CrewSearchResultViewModel, FetchCrewExperiencesRequest> FetchCrewExperienceRequested;

        #region Properties
        #region Base class property

        /// <summary>
        /// The crew id is the key sent with the availability, training, vaccine and experience
        /// requests further down. The planning preview command is the exception: it takes its id
        /// from the command parameter.
        /// </summary>
        public string CrewId
        {
            // Goes through the null-conditional operator, so a missing entity reads as null
            // instead of throwing.
            get => Entity?.CrewId;
            // This setter pattern repeats for every property below. With no entity the call does
            // nothing. A changed value is written through and may mark the item dirty. A property
            // change is raised even when the value is unchanged.
            set
            {
                if (Entity == null) return;

                // The static object.Equals treats two nulls as equal and otherwise compares by
                // value. Writing null over null, or the same text again, therefore skips the write
                // and the dirty check. Value-type properties below are boxed on both sides before
                // the comparison.
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewId);
            }
        }

        public bool IsOwnerSeafarer
        {
            // Entity?. turns the bool into bool?, and ?? default(bool) turns a missing entity into
            // false, so bindings never receive null here. The int properties below follow the same
            // form and read 0 when there is no entity.
            get => Entity?.IsOwnerSeafarer ?? default(bool);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsOwnerSeafarer, value))
                {
                    Entity.IsOwnerSeafarer = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsOwnerSeafarer);
            }
        }

        public string ThirdPartyAgentId
        {
            get => Entity?.ThirdPartyAgentId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ThirdPartyAgentId, value))
                {
                    Entity.ThirdPartyAgentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ThirdPartyAgentId);
            }
        }

        public bool DirectEmployment
        {
            get => Entity?.DirectEmployment ?? default(bool);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DirectEmployment, value))
                {
                    Entity.DirectEmployment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DirectEmployment);
            }
        }

        /// <summary>
        /// Compared with the MustNotLose key only in GetCrewEmploymentAndExperienceDetail.
        /// NotToBeReEmployedIcon is not recomputed when this setter runs.
        /// </summary>
        public string NotToBeReEmployedId
        {
            get => Entity?.NotToBeReEmployedId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.NotToBeReEmployedId, value))
                {
                    Entity.NotToBeReEmployedId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NotToBeReEmployedId);
            }
        }

        /// <summary>
        /// Only its null state is used, once, to choose PcnForegroundColor during initialisation.
        /// Setting it later does not change that colour.
        /// </summary>
        public string PersonalCompanyNumber
        {
            get => Entity?.PersonalCompanyNumber;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PersonalCompanyNumber, value))
                {
                    Entity.PersonalCompanyNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PersonalCompanyNumber);
            }
        }

        /// <summary>
        /// LastName and FirstName are joined into FullName only by SetFullName, which is private
        /// and called once. Changing either name later leaves FullName as it was.
        /// </summary>
        public string LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.LastName, value))
                {
                    Entity.LastName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LastName);
            }
        }

        /// <summary>
        /// A null first name still gives a full name ending in ", " after the last name.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FirstName, value))
                {
                    Entity.FirstName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FirstName);
            }
        }

        /// <summary>
        /// RankId, Rank and RankShortCode are kept separately. Nothing here keeps them consistent,
        /// so each is written and compared on its own.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankId);
            }
        }

        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Rank, value))
                {
                    Entity.Rank = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Rank);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankShortCode);
            }
        }

        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Nationality, value))
                {
                    Entity.Nationality = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Nationality);
            }
        }

        public string CrewingOfficeLocationCode
        {
            get => Entity?.CrewingOfficeLocationCode;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewingOfficeLocationCode, value))
                {
                    Entity.CrewingOfficeLocationCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewingOfficeLocationCode);
            }
        }

        public string TechnicalOfficeLocationCode
        {
            get => Entity?.TechnicalOfficeLocationCode;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TechnicalOfficeLocationCode, value))
                {
                    Entity.TechnicalOfficeLocationCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TechnicalOfficeLocationCode);
            }
        }

        public string CrewCell
        {
            get => Entity?.CrewCell;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewCell, value))
                {
                    Entity.CrewCell = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewCell);
            }
        }

        public string MobilisationCellId
        {
            get => Entity?.MobilisationCellId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.MobilisationCellId, value))
                {
                    Entity.MobilisationCellId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MobilisationCellId);
            }
        }
        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewStatus, value))
                {
                    Entity.CrewStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewStatus);
            }
        }

        public string CurrentVesselName
        {
            get => Entity?.CurrentVesselName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CurrentVesselName, value))
                {
                    Entity.CurrentVesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurrentVesselName);
            }
        }

        /// <summary>
        /// Unlike VesselEndDate, the start date feeds no derived value in this class.
        /// </summary>
        public DateTime? VesselStartDate
        {
            get => Entity?.VesselStartDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselStartDate, value))
                {
                    Entity.VesselStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselStartDate);
            }
        }

        /// <summary>
        /// The only input to the day count and its colour. Because the calculation runs once,
        /// setting a new end date later leaves CrewEndDateToCurrentDateDays and
        /// NumberOfDaysFromEndDate unchanged.
        /// </summary>
        public DateTime? VesselEndDate
        {
            get => Entity?.VesselEndDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselEndDate, value))
                {
                    Entity.VesselEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselEndDate);
            }
        }

        public DateTime? CrewDateOfBirth
        {
            get => Entity?.CrewDateOfBirth;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewDateOfBirth, value))
                {
                    Entity.CrewDateOfBirth = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewDateOfBirth);
            }
        }

        public string LastVesselName
        {
            get => Entity?.LastVesselName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.LastVesselName, value))
                {
                    Entity.LastVesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LastVesselName);
            }
        }

        public DateTime? LastContactedDate
        {
            get => Entity?.LastContactedDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.LastContactedDate, value))
                {
                    Entity.LastContactedDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LastContactedDate);
            }
        }

        public string VesselType
        {
            get => Entity?.VesselType;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselType, value))
                {
                    Entity.VesselType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselType);
            }
        }

        public string VesselManagementOfficeType
        {
            get => Entity?.VesselManagementOfficeType;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselManagementOfficeType, value))
                {
                    Entity.VesselManagementOfficeType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselManagementOfficeType);
            }
        }

        /// <summary>
        /// Holds a key that SetStatusShortCode compares with CrewPlanningStatus key values.
        /// Changing it does not refresh the short code, but SetStatusShortCode is public and can be
        /// called again afterwards.
        /// </summary>
        public string PlanningStatus
        {
            get => Entity?.PlanningStatus;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlanningStatus, value))
                {
                    Entity.PlanningStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningStatus);
            }
        }

        /// <summary>
        /// Integer division truncates toward zero. A negative value such as -45 days would
        /// therefore show as -1 month, not -2.
        /// </summary>
        public int RankExperience
        {
            get => Entity?.RankExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RankExperience, value))
                {
                    Entity.RankExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankExperience);
            }
        }

        /// <summary>
        /// The tanker, chemical, gas, dry cargo, passenger and offshore counts are passed straight
        /// through. Unlike rank, vessel group and EvraTo experience, they get no months conversion.
        /// </summary>
        public int TankerExperience
        {
            get => Entity?.TankerExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TankerExperience, value))
                {
                    Entity.TankerExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TankerExperience);
            }
        }
        public int ChemicalExperience
        {
            get => Entity?.ChemicalExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ChemicalExperience, value))
                {
                    Entity.ChemicalExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChemicalExperience);
            }
        }
        public int GasExperience
        {
            get => Entity?.GasExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.GasExperience, value))
                {
                    Entity.GasExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => GasExperience);
            }
        }
        public int DryCargoExperience
        {
            get => Entity?.DryCargoExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DryCargoExperience, value))
                {
                    Entity.DryCargoExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DryCargoExperience);
            }
        }
        public int PassengerVesselExperience
        {
            get => Entity?.PassengerVesselExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PassengerVesselExperience, value))
                {
                    Entity.PassengerVesselExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PassengerVesselExperience);
            }
        }
        public int OffshoreExperience
        {
            get => Entity?.OffshoreExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.OffshoreExperience, value))
                {
                    Entity.OffshoreExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OffshoreExperience);
            }
        }
        /// <summary>
        /// Converted to EvraToExperienceInMonths once, during initialisation.
        /// </summary>
        public int EvraToExperience
        {
            get => Entity?.EvraToExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.EvraToExperience, value))
                {
                    Entity.EvraToExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EvraToExperience);
            }
        }

        public string ClientName
        {
            get => Entity?.ClientName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ClientName, value))
                {
                    Entity.ClientName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClientName);
            }
        }

        /// <summary>
        /// Current and previous DWT read 0 when no entity is wrapped, which cannot be told apart
        /// from a stored 0.
        /// </summary>
        public int DWTCurrentVessel
        {
            get => Entity?.DWTCurrentVessel ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DWTCurrentVessel, value))
                {
                    Entity.DWTCurrentVessel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DWTCurrentVessel);
            }
        }

        public int DWTPreviousVessel
        {
            get => Entity?.DWTPreviousVessel ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.DWTPreviousVessel, value))
                {
                    Entity.DWTPreviousVessel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DWTPreviousVessel);
            }
        }

        public int NumberOfRecordsPlanned
        {
            get => Entity?.NumberOfRecordsPlanned ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.NumberOfRecordsPlanned, value))
                {
                    Entity.NumberOfRecordsPlanned = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NumberOfRecordsPlanned);
            }
        }

        public string CompanyName
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CompanyName, value))
                {
                    Entity.CompanyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CompanyName);
            }
        }

        /// <summary>
        /// Compared with three CrewEmploymentType keys to pick the employment icon. Any other text,
        /// null included, leaves the icon fields unset.
        /// </summary>
        public string EmploymentType
        {
            get => Entity?.EmploymentType;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.EmploymentType, value))
                {
                    Entity.EmploymentType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EmploymentType);
            }
        }

        public int ServiceActiveStatusId
        {
            get => Entity?.ServiceActiveStatusId ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ServiceActiveStatusId, value))
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceActiveStatusId);
            }
        }

        public DateTime? ServiceStartDate
        {
            get => Entity?.ServiceStartDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ServiceStartDate, value))
                {
                    Entity.ServiceStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceStartDate);
            }
        }

        public string ContractId
        {
            get => Entity?.ContractId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ContractId, value))
                {
                    Entity.ContractId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractId);
            }
        }

        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ServiceId, value))
                {
                    Entity.ServiceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceId);
            }
        }

        public string AvailabilityId
        {
            get => Entity?.AvailabilityId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.AvailabilityId, value))
                {
                    Entity.AvailabilityId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AvailabilityId);
            }
        }
        public DateTime? AvailabilityFromDate
        {
            get => Entity?.AvailabilityFromDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.AvailabilityFromDate, value))
                {
                    Entity.AvailabilityFromDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AvailabilityFromDate);
            }
        }

        public string CrewPlanningCell
        {
            get => Entity?.CrewPlanningCell;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewPlanningCell, value))
                {
                    Entity.CrewPlanningCell = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewPlanningCell);
            }
        }

        public string PlanningCellId
        {
            get => Entity?.PlanningCellId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlanningCellId, value))
                {
                    Entity.PlanningCellId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningCellId);
            }
        }

        /// <summary>
        /// Nullable, so a missing entity reads as null. OnInitialised then shows the AlwaysEligible
        /// description, exactly as it does for a stored null.
        /// </summary>
        public int? PlanningRestrictedStatusId
        {
            get => Entity?.PlanningRestrictedStatusId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlanningRestrictedStatusId, value))
                {
                    Entity.PlanningRestrictedStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningRestrictedStatusId);
            }
        }

        /// <summary>
        /// Converted to VesselGroupExperienceInMonths once, during initialisation.
        /// </summary>
        public int VesselGroupExperience
        {
            get => Entity?.VesselGroupExperience ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselGroupExperience, value))
                {
                    Entity.VesselGroupExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselGroupExperience);
            }
        }

        /// <summary>
        /// Decides whether the training details command can run, through CanGetCrewTrainingDetails.
        /// A value of 0 or less disables it.
        /// </summary>
        public int AllTrainingCount
        {
            get => Entity?.AllTrainingCount ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.AllTrainingCount, value))
                {
                    Entity.AllTrainingCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AllTrainingCount);
            }
        }

        public int MandatoryTrainingCount
        {
            get => Entity?.MandatoryTrainingCount ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.MandatoryTrainingCount, value))
                {
                    Entity.MandatoryTrainingCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MandatoryTrainingCount);
            }
        }

        /// <summary>
        /// Nullable, and the getter has no fallback, so null reaches the binding both when the
        /// entity is missing and when no answer is stored.
        /// </summary>
        public bool? ReadyForPromotion
        {
            get => Entity?.ReadyForPromotion; set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ReadyForPromotion, value))
                {
                    Entity.ReadyForPromotion = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReadyForPromotion);
            }

        }

        public DateTime? PreferredOnboardDate
        {
            get => Entity?.PreferredOnboardDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PreferredOnboardDate, value))
                {
                    Entity.PreferredOnboardDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PreferredOnboardDate);
            }
        }

        public bool IsCrewMedicalHistory
        {
            get => Entity?.IsCrewMedicalHistory ?? default(bool);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsCrewMedicalHistory, value))
                {
                    Entity.IsCrewMedicalHistory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsCrewMedicalHistory);
            }
        }

        /// <summary>
        /// The recruitment status helper writes "Pending" here through this setter during
        /// construction, so the dirty check can be reached before any user edit.
        /// </summary>
        public string RequirementStatus
        {
            get => Entity?.RequirementStatus;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RequirementStatus, value))
                {
                    Entity.RequirementStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RequirementStatus);
            }
        }

        /// <summary>
        /// Whitespace-only text counts as absent, so such a record is not given the "Pending"
        /// status.
        /// </summary>
        public string RecruitmentId
        {
            get => Entity?.RecruitmentId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentId, value))
                {
                    Entity.RecruitmentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentId);
            }
        }

        public bool IsEstimated
        {
            get => Entity?.IsEstimated ?? default(bool);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsEstimated, value))
                {
                    Entity.IsEstimated = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsEstimated);
            }
        }

        public int? Age
        {
            get => Entity?.Age;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.Age, value))
                {
                    Entity.Age = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Age);
            }
        }

        public string RecruitmentStatusId
        {
            get => Entity?.RecruitmentStatusId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentStatusId, value))
                {
                    Entity.RecruitmentStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentStatusId);
            }
        }

        public int? RecruitmentRejectedReasonId
        {
            get => Entity?.RecruitmentRejectedReasonId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentRejectedReasonId, value))
                {
                    Entity.RecruitmentRejectedReasonId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentRejectedReasonId);
            }
        }

        public string RecruitmentReason
        {
            get => Entity?.RecruitmentReason;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentReason, value))
                {
                    Entity.RecruitmentReason = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentReason);
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewMiddleName);
            }
        }

        public string PlannedVesselName
        {
            get => Entity?.PlannedVesselName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlannedVesselName, value))
                {
                    Entity.PlannedVesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlannedVesselName);
            }
        }

        public DateTime? PlannedStartDate
        {
            get => Entity?.PlannedStartDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlannedStartDate, value))
                {
                    Entity.PlannedStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlannedStartDate);
            }
        }

        /// <summary>
        /// Drives both vaccine flags in OnInitialised. For example, 0 hides the callout, 1 shows it
        /// and marks partial vaccination, and 2 shows it without that mark.
        /// </summary>
        public int CovidVaccineDocCount
        {
            get => Entity?.CovidVaccineDocCount ?? default(int);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CovidVaccineDocCount, value))
                {
                    Entity.CovidVaccineDocCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CovidVaccineDocCount);
            }
        }

        public DateTime? CrewVaccinationDate
        {
            get => Entity?.CrewVaccinationDate;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewVaccinationDate, value))
                {
                    Entity.CrewVaccinationDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewVaccinationDate);
            }
        }

        public string FleetDescription
        {
            get => Entity?.FleetDescription;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.FleetDescription, value))
                {
                    Entity.FleetDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => FleetDescription);
            }
        }

        public string MobilisationCellDescription
        {
            get => Entity?.MobilisationCellDescription;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.MobilisationCellDescription, value))
                {
                    Entity.MobilisationCellDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MobilisationCellDescription);
            }
        }

        public string CMPCellDescription
        {
            get => Entity?.CMPCellDescription;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CMPCellDescription, value))
                {
                    Entity.CMPCellDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CMPCellDescription);
            }
        }

        public string CrewRecruitmentCellDesc
        {
            get => Entity?.CrewRecruitmentCellDesc;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewRecruitmentCellDesc, value))
                {
                    Entity.CrewRecruitmentCellDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewRecruitmentCellDesc);
            }
        }

        public string CrewRecruitmentCellId
        {
            get => Entity?.CrewRecruitmentCellId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewRecruitmentCellId, value))
                {
                    Entity.CrewRecruitmentCellId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewRecruitmentCellId);
            }
        }

        public string CrewRecruiterName
        {
            get => Entity?.CrewRecruiterName;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewRecruiterName, value))
                {
                    Entity.CrewRecruiterName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewRecruiterName);
            }
        }

        public bool? IsPlanningApplicable
        {
            get => Entity?.IsPlanningApplicable;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsPlanningApplicable, value))
                {
                    Entity.IsPlanningApplicable = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsPlanningApplicable);
            }
        }

        public int? RecruitmentTrackingStatusId
        {
            get => Entity?.RecruitmentTrackingStatusId;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentTrackingStatusId, value))
                {
                    Entity.RecruitmentTrackingStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentTrackingStatusId);
            }
        }

        public string RecruitmentTrackingStatusDescription
        {
            get => Entity?.RecruitmentTrackingStatusDescription;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.RecruitmentTrackingStatusDescription, value))
                {
                    Entity.RecruitmentTrackingStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecruitmentTrackingStatusDescription);
            }
        }
        public string SFCDescription
        {
            get => Entity?.SFCDescription;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SFCDescription, value))
                {
                    Entity.SFCDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SFCDescription);
            }
        }

        public string NTBRShortCode
        {
            get => Entity?.NTBRShortCode;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.NTBRShortCode, value))
                {
                    Entity.NTBRShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NTBRShortCode);
            }
        }

        public string NTBRStatusDesc
        {
            get => Entity?.NTBRStatusDesc;
            set
            {
                if (Entity == null) return;


                if (!Equals(Entity.NTBRStatusDesc, value))
                {
                    Entity.NTBRStatusDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NTBRStatusDesc);
            }
        }
        public string NTBRColorCode
        {
            get => Entity?.NTBRColorCode;
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.NTBRColorCode, value))
                {
                    Entity.NTBRColorCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NTBRColorCode);
            }
        }
        public bool IsB2BRelationPresent
        {
            get => Entity?.IsB2BRelationPresent ?? default(bool);
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.IsB2BRelationPresent, value))
                {
                    Entity.IsB2BRelationPresent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsB2BRelationPresent);
            }
        }
        #endregion


        /// <summary>
        /// Explicitly set to false, which is the same as the bool default. OnInitialised overwrites
        /// it from the vaccine document count.
        /// </summary>
        private bool _isCrewCovidVaccineDetailsCallOutVisible = false;
        private int _rankExperienceInMonths;
        /// <summary>
        /// The KPI fields in this class are set only to Positive or Negative by the shown code.
        /// </summary>
        private KPI _pcnForegroundColor;
        /// <summary>
        /// Holds the busy placeholder while the planning preview loads, and then a new collection
        /// built from the reply.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private string _fullName;
        private string _vesselId;
        /// <summary>
        /// Replaced, or set to null, by each availability load, and cleaned up and set to null in
        /// Cleanup.
        /// </summary>
        private CrewAvailabilityNotificationMainViewModel _crewAvailabilityData;
        private string _employementIcon;
        private string _notToBeReEmployedIcon;
        private KPI _daysForegroundColor;
        private KPI _employmentIconColor;
        private string _employementIconDescription;
        private int _numberOfDaysFromEndDate;
        private string _planningRestrictedStatusDescription;
        private int _vesselGroupExperienceInMonths;
        private int _evratoExperienceInMonths;
        private List<CrewTrainingNeedDetailViewModel> _crewTrainingNeedDetailList;
        private List<CovidVaccineDetailViewModel> _crewVaccineDetails;
        private bool _isContractRefreshRequired;
        private bool _isCrewPartiallyVaccinated;
        private SpecialisedObservableCollection<CrewExperienceResponseGroupViewModel> _crewExperiences;
        /// <summary>
        /// Kept as text. It stays null when there is no vessel end date, which makes the later
        /// int.TryParse fail and leaves the day count at 0.
        /// </summary>
        private string _crewEndDateToCurrentDateDays;

        /// <summary>
        /// Backing fields for the lazily built commands. Cleanup sets them to null, so the next
        /// access after cleanup builds new command objects.
        /// </summary>
        private RelayCommand<string> _getPlanningStatusCommand;
        private RelayCommand _getCrewAvailabilityDetailsCommand;
        private RelayCommand _getCrewTrainingDetailsCommand;
        private RelayCommand _showVaccineDetailsCommand;
        private RelayCommand _fetchCrewExperienceCommand;

        /// <summary>
        /// This and the other backing-field properties below do not touch the entity or the dirty
        /// state. They raise a property change on every set, even when the value is the same.
        /// </summary>
        public int RankExperienceInMonths
        {
            get
            {
                return _rankExperienceInMonths;
            }
            set
            {
                _rankExperienceInMonths = value;
                RaisePropertyChanged(() => RankExperienceInMonths);
            }
        }

        /// <summary>
        /// Example: 365 days of vessel group experience is stored here as 12.
        /// </summary>
        public int VesselGroupExperienceInMonths
        {
            get
            {
                return _vesselGroupExperienceInMonths;
            }
            set
            {
                _vesselGroupExperienceInMonths = value;
                RaisePropertyChanged(() => VesselGroupExperienceInMonths);
            }
        }

        public int EvraToExperienceInMonths
        {
            get
            {
                return _evratoExperienceInMonths;
            }
            set
            {
                _evratoExperienceInMonths = value;
                RaisePropertyChanged(() => EvraToExperienceInMonths);
            }
        }

        /// <summary>
        /// Negative when the personal company number is null, otherwise Positive.
        /// </summary>
        public KPI PcnForegroundColor
        {
            get
            {
                return _pcnForegroundColor;
            }
            set
            {
                _pcnForegroundColor = value;
                RaisePropertyChanged(() => PcnForegroundColor);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from CovidVaccineDocCount being greater than 0.
        /// </summary>
        public bool IsCrewCovidVaccineDetailsCallOutVisible
        {
            get
            {
                return _isCrewCovidVaccineDetailsCallOutVisible;
            }
            set
            {
                _isCrewCovidVaccineDetailsCallOutVisible = value;
                RaisePropertyChanged(() => IsCrewCovidVaccineDetailsCallOutVisible);
            }
        }

        public bool IsCrewPartiallyVaccinated
        {
            get
            {
                return _isCrewPartiallyVaccinated;
            }
            set
            {
                _isCrewPartiallyVaccinated = value;
                RaisePropertyChanged(() => IsCrewPartiallyVaccinated);
            }
        }

        /// <summary>
        /// GetplanningStatus replaces this collection instead of editing it, so each load raises a
        /// property change for a new instance.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningPreviewList
        {
            get
            {
                return _crewPlanningPreviewList;
            }
            set
            {
                _crewPlanningPreviewList = value;
                RaisePropertyChanged(() => CrewPlanningPreviewList);
            }
        }

        /// <summary>
        /// Holds a CrewPlanningStatus description, while PlanningStatusDescription holds the enum
        /// member's name. Both stay null when the planning status key matches none of the six
        /// members checked.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get
            {
                return _planningStatusShortCode;
            }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get
            {
                return _planningStatusDescription;
            }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// The "Last, First" text built by SetFullName. It is not linked to later name changes.
        /// </summary>
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        /// <summary>
        /// Null until the availability command runs, and null again when the service returns
        /// nothing.
        /// </summary>
        public CrewAvailabilityNotificationMainViewModel CrewAvailabilityData
        {
            get
            {
                return _crewAvailabilityData;
            }
            set
            {
                _crewAvailabilityData = value;
                RaisePropertyChanged(() => CrewAvailabilityData);
            }
        }

        /// <summary>
        /// Example: an end date two days ahead gives "2", and today's date gives "0".
        /// </summary>
        public string CrewEndDateToCurrentDateDays
        {
            get
            {
                return _crewEndDateToCurrentDateDays;
            }
            set
            {
                _crewEndDateToCurrentDateDays = value;
                RaisePropertyChanged(() => CrewEndDateToCurrentDateDays);
            }
        }

        /// <summary>
        /// Negative only when the parsed day count is below zero.
        /// </summary>
        public KPI DaysForegroundColor
        {
            get
            {
                return _daysForegroundColor;
            }
            set
            {
                _daysForegroundColor = value;
                RaisePropertyChanged(() => DaysForegroundColor);
            }
        }

        /// <summary>
        /// The numeric form of CrewEndDateToCurrentDateDays, or 0 when that text is null or does
        /// not parse.
        /// </summary>
        public int NumberOfDaysFromEndDate
        {
            get
            {
                return _numberOfDaysFromEndDate;
            }
            set
            {
                _numberOfDaysFromEndDate = value;
                RaisePropertyChanged(() => NumberOfDaysFromEndDate);
            }
        }

        /// <summary>
        /// Holds an EmploymentIcons key value. It stays null unless the employment type is
        /// third-party agent, owner or direct employment.
        /// </summary>
        public string EmployementIcon
        {
            get
            {
                return _employementIcon;
            }
            set
            {
                _employementIcon = value;
                RaisePropertyChanged(() => EmployementIcon);
            }
        }

        public string EmployementIconDescription
        {
            get
            {
                return _employementIconDescription;
            }
            set
            {
                _employementIconDescription = value;
                RaisePropertyChanged(() => EmployementIconDescription);
            }
        }

        public KPI EmploymentIconColor
        {
            get
            {
                return _employmentIconColor;
            }
            set
            {
                _employmentIconColor = value;
                RaisePropertyChanged(() => EmploymentIconColor);
            }
        }

        /// <summary>
        /// Holds one of two geometry names, chosen by whether the not-to-be-re-employed id matches
        /// MustNotLose.
        /// </summary>
        public string NotToBeReEmployedIcon
        {
            get
            {
                return _notToBeReEmployedIcon;
            }
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }

        /// <summary>
        /// Either the AlwaysEligible description or a name looked up from
        /// VesselConfigurationRuleType.
        /// </summary>
        public string PlanningRestrictedStatusDescription
        {
            get
            {
                return _planningRestrictedStatusDescription;
            }
            set
            {
                _planningRestrictedStatusDescription = value;
                RaisePropertyChanged(() => PlanningRestrictedStatusDescription);
            }
        }

        /// <summary>
        /// A plain List, so changes inside it raise no collection events. The training load
        /// replaces it as a whole.
        /// </summary>
        public List<CrewTrainingNeedDetailViewModel> CrewTrainingNeedDetailList
        {
            get
            {
                return _crewTrainingNeedDetailList;
            }
            set
            {
                _crewTrainingNeedDetailList = value;
                RaisePropertyChanged(() => CrewTrainingNeedDetailList);
            }
        }

        /// <summary>
        /// Also a plain List that the vaccine load replaces as a whole. Cleanup calls Cleanup on
        /// each of its items.
        /// </summary>
        public List<CovidVaccineDetailViewModel> CrewVaccineDetails
        {
            get
            {
                return _crewVaccineDetails;
            }
            set
            {
                _crewVaccineDetails = value;
                RaisePropertyChanged(() => CrewVaccineDetails);
            }
        }

        /// <summary>
        /// Filled in place by GetCrewExperience, so a bound view sees items added to the same
        /// instance.
        /// </summary>
        public SpecialisedObservableCollection<CrewExperienceResponseGroupViewModel> CrewExperiences
        {
            get
            {
                return _crewExperiences;
            }
            set
            {
                _crewExperiences = value;
                RaisePropertyChanged(() => CrewExperiences);
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Runs once from both constructors. It derives every display-only value from the entity as
        /// loaded, so later changes to the source properties do not refresh these values.
        /// </summary>
        private void OnInitialised()
        {
         // Experience is held in days and shown in whole months of 30 days, using integer
         // division. Example: 95 days gives 3 months, and 29 days gives 0.
         RankExperienceInMonths=   RankExperience / 30;
            // Example: 365 days gives 12 months.
            VesselGroupExperienceInMonths = VesselGroupExperience / 30;
            // Example: 59 days gives 1 month.
            EvraToExperienceInMonths = EvraToExperience / 30;
            // Only a null company number is flagged; an empty string still counts as present.
            if (PersonalCompanyNumber is null)
            {
                PcnForegroundColor = KPI.Negative;
            }
            else
            {
                PcnForegroundColor = KPI.Positive;
            }
            // These helpers read the entity-backed properties, so the entity must be in place
            // before they run.
            SetStatusShortCode();
            // Built from the entity-backed names, so it must run after the base constructor has
            // set the entity.
            SetFullName();
            // Reads DateTime.Now, so the day count reflects the day the object was built and does
            // not change if the screen stays open past midnight.
            GetCrewEmploymentAndExperienceDetail();
            // Runs last. It may call the RequirementStatus setter, which writes to the entity.
            CrewRequirtmentStatus();
            // The callout appears when at least one vaccine document exists. Exactly one document
            // marks the crew member as partially vaccinated.
            IsCrewCovidVaccineDetailsCallOutVisible = CovidVaccineDocCount > 0;
            IsCrewPartiallyVaccinated = CovidVaccineDocCount == 1;
        }
        /// <summary>
        /// The crew id comes in as the command parameter instead of being read from CrewId, so the
        /// binding decides which crew is looked up.
        /// </summary>
        public RelayCommand<string> GetPlanningStatusCommand
        {
            get
            {
                // Each command is created lazily on first access and dropped again in Cleanup.
                return _getPlanningStatusCommand ??
                       (_getPlanningStatusCommand = new RelayCommand<string>(GetplanningStatus));
            }
        }

        /// <summary>
        /// No can-execute check is given, so the command is always enabled.
        /// </summary>
        public RelayCommand GetCrewAvailabilityDetailsCommand
        {
            get
            {
                return _getCrewAvailabilityDetailsCommand ??
                      (_getCrewAvailabilityDetailsCommand = new RelayCommand(GetAvailabilityDetails));
            }
        }

        /// <summary>
        /// Enablement is read from CanGetCrewTrainingDetails, which depends on AllTrainingCount.
        /// </summary>
        public RelayCommand GetCrewTrainingDetailsCommand
        {
            get
            {
                return _getCrewTrainingDetailsCommand ??
                       (_getCrewTrainingDetailsCommand =
                           new RelayCommand(GetCrewTrainingDetails, CanGetCrewTrainingDetails));
            }
        }

        /// <summary>
        /// No can-execute check. Each run releases the current token and creates a new one before
        /// calling the service.
        /// </summary>
        public RelayCommand ShowVaccineDetailsCommand
        {
            get
            {
                return _showVaccineDetailsCommand ??
                       (_showVaccineDetailsCommand = new RelayCommand(ShowVaccineDetails));
            }
        }

        /// <summary>
        /// Always enabled. The request can be shaped through FetchCrewExperienceRequested before it
        /// is sent.
        /// </summary>
        public RelayCommand FetchCrewExperienceCommand
        {
            get
            {
                return _fetchCrewExperienceCommand ??
                       (_fetchCrewExperienceCommand = new RelayCommand(GetCrewExperience));
            }
        }

        /// <summary>
        /// Only records linked to a recruitment get a status. A blank status is set to "Pending"
        /// through the setter, which also raises the dirty check.
        /// </summary>
        private void CrewRequirtmentStatus()
        {
            // A record without a recruitment id keeps whatever status it has, blank included.
            if (!String.IsNullOrWhiteSpace(RecruitmentId))
            {
                if (String.IsNullOrWhiteSpace(RequirementStatus))
                {
                    // Written through the property setter, so the value reaches the entity and the
                    // property change is raised.
                    RequirementStatus = "Pending";
                }
            }
        }
        /// <summary>
        /// Shows a busy list straight away, then cancels any earlier request that shares this view
        /// model's current token before starting a new one.
        /// </summary>
        private async void GetplanningStatus(string crewId)
        {
            // A fresh placeholder is assigned first, so the view immediately stops showing the
            // previous crew's rows.
            CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();
            // ShowVaccineDetails uses this same release-then-create pair. The availability,
            // training and experience loads read whichever token is current at the time they call
            // the service.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<CrewPlanningPreview> data = new List<CrewPlanningPreview>();

            // The busy marker is added to the placeholder collection. The finally block removes it
            // from that same collection before it can be replaced below.
            CrewPlanningPreviewList.AddIsBusy();
            try
            {
                // On cancellation the exception is swallowed and data keeps its empty list, so the
                // list is cleared below.
                data = await VMService.DataService.CrewingDataserviceAPI.GetPlanningDetailsByCrewId(crewId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Null-conditional because Cleanup can set the backing field to null while the
                // request is still awaited.
                CrewPlanningPreviewList?.RemoveIsBusy();
            }
            // Replaces the whole collection rather than filling it, so bindings get a single
            // property change for the new list.
            if (data != null && data.Any())
            {
                // Each preview row is wrapped with false as its third argument. ToList
                // materialises the rows before the collection is built.
                CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data.Select(x=> new CrewPlanningPreviewViewModel(x,NavigationContext,false) ).ToList());
            }
            else
            {
                // Empties the placeholder when the reply is null or empty or the call was
                // cancelled. The null-conditional covers a cleanup that happened during the await.
                CrewPlanningPreviewList?.Clear();
            }
        }
        /// <summary>
        /// Maps the stored key to a short code and a name. A key that matches none of these
        /// statuses leaves both values as they were; on first run they stay null.
        /// </summary>
        public void SetStatusShortCode()
        {
            // A null key skips every comparison, so both display values keep their earlier
            // contents.
            if (PlanningStatus != null)
            {

                // The key is compared as a string with ==, which is ordinal and case-sensitive. A
                // stored key that differs only in letter case matches no member.
                if (PlanningStatus == CrewPlanningStatus.Locked.GetKeyValue())
                {
                    // The short code comes from the member's description and the long text from
                    // its name. For Locked, the description becomes the short code and "Locked"
                    // becomes the description.
                    PlanningStatusShortCode = CrewPlanningStatus.Locked.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Locked.ToString();
                }
                else if (PlanningStatus == CrewPlanningStatus.OnBoard.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.OnBoard.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.OnBoard.ToString();
                }
                else if (PlanningStatus == CrewPlanningStatus.Available.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Available.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                }
                else if (PlanningStatus == CrewPlanningStatus.Planned.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.Planned.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (PlanningStatus == CrewPlanningStatus.PlannedAsRelief.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.PlannedAsRelief.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.PlannedAsRelief.ToString();
                }
               else if (PlanningStatus == CrewPlanningStatus.LeavePayBack.GetKeyValue())
                {
                    PlanningStatusShortCode = CrewPlanningStatus.LeavePayBack.GetDescription();
                    PlanningStatusDescription = CrewPlanningStatus.LeavePayBack.ToString();
                }
            }
        }

        private void SetFullName()
        {
            // Produces "Last, First". A missing part still leaves the comma, so a null first name
            // gives "Last, ".
            FullName = LastName + ", " + FirstName;
        }

        /// <summary>
        /// Uses the current token without creating a new one, so a release made by another load
        /// also cancels this request.
        /// </summary>
        private async void GetAvailabilityDetails()
        {
            // This busy marker is on the view model itself, not on a collection as in the planning
            // and experience loads.
            AddIsBusy();
            CrewAvailabilityNotificationMain availabilityData;
            try
            {
                // Uses the entity-backed CrewId at the moment the command runs.
                availabilityData = await VMService.DataService.CrewingDataserviceAPI.GetCrewFirstAvailability(CrewId, GetCurrentCancellationToken());
                if (availabilityData != null)
                {
                    // The reply is wrapped with false as the third argument, and the new instance
                    // replaces the earlier one.
                    CrewAvailabilityData = new CrewAvailabilityNotificationMainViewModel(availabilityData, NavigationContext,false);
                }
                else
                {
                    // A null reply clears any earlier availability data so stale details are not
                    // shown.
                    CrewAvailabilityData = null;
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs whether the call finishes, is cancelled or throws, so the busy marker is
                // always removed.
                RemoveIsBusy();
            }
        }

        private void GetCrewEmploymentAndExperienceDetail()
        {
            // Without an end date, the text keeps its previous value, which is null at
            // construction.
            if (VesselEndDate != null)
            {
                // Whole calendar days from today to the sign-off date, ignoring time of day;
                // negative once the end date has passed. Example: end date 10 March, today 14
                // March gives "-4". Stored as text so the view can show it directly.
                CrewEndDateToCurrentDateDays = (VesselEndDate.Value.Date - DateTime.Now.Date).Days.ToString();
            }
            // When there is no end date and no earlier value, or the text does not parse, days
            // stays 0 and the colour is positive.
            int days = 0;
            // A past sign-off date (negative days) is flagged with the negative colour; zero or
            // more days is positive.
            if (int.TryParse(CrewEndDateToCurrentDateDays, out days) && days < 0)
            {
                // Example: "-4" parses to -4, which is below zero, so the colour is Negative.
                DaysForegroundColor = KPI.Negative;
            }
            else
            {
                // Covers zero, positive days and text that does not parse.
                DaysForegroundColor = KPI.Positive;
            }
            // Mirrors the parsed value as a number. If the parse fails, TryParse leaves days at 0.
            NumberOfDaysFromEndDate = days;


            // Only these three employment types set an icon; any other value leaves the icon, its
            // description and its colour unset.
            if (EmploymentType == CrewEmploymentType.ThirdPartyAgent.GetKeyValue())
            {
                // All three employment types give a Negative icon colour. They differ only in the
                // icon key and description taken from EmploymentIcons.
                EmployementIcon = EmploymentIcons.ThirdPartyAgent.GetKeyValue();
                EmployementIconDescription = EmploymentIcons.ThirdPartyAgent.GetDescription();
                EmploymentIconColor = KPI.Negative;
            }
            else if (EmploymentType == CrewEmploymentType.Owner.GetKeyValue())
            {
                EmployementIcon = EmploymentIcons.Owner.GetKeyValue();
                EmployementIconDescription = EmploymentIcons.Owner.GetDescription();
                EmploymentIconColor = KPI.Negative;
            }
            else if (EmploymentType == CrewEmploymentType.DirectEmployment.GetKeyValue())
            {
                EmployementIcon = EmploymentIcons.DirectEmployment.GetKeyValue();
                EmployementIconDescription = EmploymentIcons.DirectEmployment.GetDescription();
                EmploymentIconColor = KPI.Negative;
            }
            // Only the MustNotLose status gets the authorised geometry; every other id, null
            // included, gets the ignored geometry.
            NotToBeReEmployedIcon = NotToBeReEmployedId == CrewNTBRStatus.MustNotLose.GetKeyValue()
                 ? "AuthorisedGeometry"
                 : "MarkAsIgnoredGeometry";
            // A null restriction id is shown as AlwaysEligible. Any other id is looked up by its
            // key value in VesselConfigurationRuleType.
            if (PlanningRestrictedStatusId == null)
            {
                // An id of null is the only case that skips the key lookup.
                PlanningRestrictedStatusDescription =
                    VesselConfigurationRuleType.AlwaysEligible.GetDescription();
            }
            else
            {
                // The id is passed as its decimal text, so 3 is looked up with the key "3". What
                // the helper returns for a key with no match is decided inside EnumsHelper.
                PlanningRestrictedStatusDescription =
                    EnumsHelper.GetEnumNameFromKeyValue(typeof(VesselConfigurationRuleType),
                        PlanningRestrictedStatusId.ToString());
            }
        }

        /// <summary>
        /// The command is enabled only when the search result reports at least one training need.
        /// </summary>
        private bool CanGetCrewTrainingDetails()
        {
            // Example: a count of 0 disables the command, and 1 or more enables it.
            return AllTrainingCount > 0;
        }

        /// <summary>
        /// No busy marker is shown here. When the reply is empty or the call is cancelled, any list
        /// loaded earlier is kept.
        /// </summary>
        private async void GetCrewTrainingDetails()
        {
            // Starts as null, so a cancelled call reaches the check below with nothing to assign.
            List<CrewTrainingNeedDetail> data = null;
            try
            {
                // Asks only for pending training needs, using the AllPendingCrewTrainingNeed
                // filter.
                data = await VMService.DataService.CrewingDataserviceAPI.GetTrainingNeedListByCrewId(CrewId,
                    CrewTrainingNeedsFilter.AllPendingCrewTrainingNeed, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            if (data != null && data.Any())
            {
                // Each detail is wrapped with false as its third argument. ToList builds a new
                // list, so the property change fires for a new instance.
                CrewTrainingNeedDetailList = data.Select(x => new CrewTrainingNeedDetailViewModel(x, NavigationContext,false))
                    .ToList();
            }
        }

        /// <summary>
        /// Releases the old token, then creates a fresh one for this call, so an earlier request
        /// that is still running is cancelled.
        /// </summary>
        private async void ShowVaccineDetails()
        {
            // The release happens before the busy marker is added. The new token is created inside
            // the try, as the argument to the service call.
            ReleaseCurrentCancelationToken();
            List<CovidVaccineDetail> data = null;
            // Busy marker on the view model itself, removed in the finally block.
            AddIsBusy();
            try
            {
                // Vaccine details are fetched by the entity-backed CrewId.
                data = await VMService.DataService.CrewingDataserviceAPI.GetCovidVaccineDetails(CrewId,CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception thrown by the call.
                RemoveIsBusy();
            }
            // An empty reply leaves earlier vaccine details in place.
            if (data != null && data.Any())
            {
                // Each item is wrapped with false as its third argument, and the list is replaced
                // as a whole.
                CrewVaccineDetails = data.Select(x => new CovidVaccineDetailViewModel(x, NavigationContext,false)).ToList();
            }
        }

        /// <summary>
        /// Reuses the existing collection where possible so the bound view keeps the same instance;
        /// it is cleared before the busy marker is added.
        /// </summary>
        private async void GetCrewExperience()
        {
            // Only a non-empty collection is cleared. An empty or null one is replaced by a new
            // instance, which raises a property change.
            if (CrewExperiences != null && CrewExperiences.Any())
            {
                CrewExperiences.Clear();
            }
            else
            {
                CrewExperiences = new SpecialisedObservableCollection<CrewExperienceResponseGroupViewModel>();
            }

            // The subscriber can pre-fill the request filters. The crew id is always overwritten
            // with this seafarer's id.
            var request = FetchCrewExperienceRequested != null ? FetchCrewExperienceRequested(this) : new FetchCrewExperiencesRequest();
            request.CrewId = CrewId;           
            // Starts as an empty list, so a cancelled call skips the grouping and leaves only the
            // emptied collection.
            List<CrewExperienceResponse> data = new List<CrewExperienceResponse>();


            // The busy marker goes into the same collection that will hold the groups. It is
            // removed before any group is added.
            CrewExperiences.AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetCrewExperienceDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Removes the busy marker from the collection even when the call is cancelled or
                // fails.
                CrewExperiences.RemoveIsBusy();
            }

            // Clears again in case entries arrived while awaiting the reply, then builds one group
            // per experience type.
            if (data != null && data.Any())
            {
                if (CrewExperiences != null && CrewExperiences.Any())
                {
                    CrewExperiences.Clear();
                }
                // GroupBy keeps the order in which each experience type first appears in the
                // reply, and items keep their reply order within each group.
                var groupedExperienceList = data.GroupBy(s => s.ExperienceType);
                foreach (var group in groupedExperienceList)
                {
                    // Group view models are built without a navigation context. Only their title
                    // and detail list are set here.
                    var experience = new CrewExperienceResponseGroupViewModel();
                    // The group title is the enum name looked up from the type key.
                    experience.ExperienceTitle = EnumsHelper.GetEnumNameFromKeyValue((typeof(CrewExperienceTypes)), group.Key);
                    // The object initialiser runs after each item's constructor and copies type,
                    // subtype, range and months from the response onto the item view model.
                    experience.CrewExperienceDetails = new SpecialisedObservableCollection<CrewExperienceResponseViewModel>(group.Select(x => new CrewExperienceResponseViewModel(x, NavigationContext,false) {
                        ExperienceType = x.ExperienceType, ExperienceSubType = x.ExperienceSubType, 
                        ExperienceRange=x.ExperienceRange,ExperienceMonths=x.ExperienceMonths
                    }).ToList());
                    // Each group is added to the existing collection, so the bound view is told
                    // about one group at a time.
                    CrewExperiences.Add(experience);
                }
            }

        }

        #endregion

        /// <summary>
        /// Releases the child lists and the lazily created commands before base cleanup. Child
        /// items are cleaned up only where the shown code calls Cleanup on them.
        /// </summary>
        public override void Cleanup()
        {
            // Works on the backing field, so no property change is raised. The preview rows are
            // dropped without Cleanup being called on them.
            if (_crewPlanningPreviewList != null)
            {
                _crewPlanningPreviewList.Clear();
                _crewPlanningPreviewList = null;
            }

            // Goes through the property, so setting it to null raises a property change.
            if (CrewAvailabilityData != null)
            {
                CrewAvailabilityData.Cleanup();
                CrewAvailabilityData = null;
            }

            // Training rows are cleared without a per-item Cleanup call, unlike the vaccine
            // details below.
            if (_crewTrainingNeedDetailList != null)
            {
                _crewTrainingNeedDetailList.Clear();
                _crewTrainingNeedDetailList = null;
            }

            // Cleanup is called on each vaccine item before the list is cleared and the property
            // is set to null.
            if (CrewVaccineDetails != null)
            {
                CrewVaccineDetails.ForEach(x => x.Cleanup());
                CrewVaccineDetails.Clear();
                CrewVaccineDetails = null;
            }
            // The property setter raises a change when the collection is set to null.
            if (CrewExperiences != null)
            {
                CrewExperiences.Clear();
                CrewExperiences = null;
            }

            // After this, the next read of a command property builds a new RelayCommand.
            _getPlanningStatusCommand = null;
            _getCrewAvailabilityDetailsCommand = null;
            _getCrewTrainingDetailsCommand = null;
            _showVaccineDetailsCommand = null;
            _fetchCrewExperienceCommand = null;
            // Called last, after this class has released what it owns.
            base.Cleanup();
        }

        /// <summary>
        /// A plain property that no derived value here uses. It raises a change on every set and
        /// does not touch the entity or the dirty state.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Shortcut for a new, empty result that passes true as the dirty-marking flag to the
        /// two-argument constructor.
        /// </summary>
        public CrewSearchResultViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}
