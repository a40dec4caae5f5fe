/*
 * Wraps a CMPCrewDetail entity for data binding and adds display values worked out from it. Each
 * pass-through property reads from the wrapped entity, or gives null or the type default when
 * there is none. Each setter writes to the entity only when the value differs, then calls
 * AddConditionalIsDirty and raises a change notification. Both constructors end in OnInitialised,
 * which works out a days-left colour, planning status labels, employment icon and search-type
 * badge once, from the entity's values at that moment. These results live in private fields. One
 * exception is the missing personal company number, which is written back through its setter.
 * Later edits to the source properties do not recompute any of these values. The only one that can
 * be refreshed is the search-type badge, through its public method.
 */
using System;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CrewPlanningSearchType = EvraTo.DataServices.Shared.Enumerations.Crew.PlanningSearchType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CMPCrewDetailViewModel : BaseEntityWrapper<CMPCrewDetail>
    {
        /// <summary>
        /// Every pass-through property follows this pattern. With no wrapped entity the getter
        /// returns null and the setter discards the value without raising any notification. With an
        /// entity, the comparison uses static object.Equals, so strings compare by value. Assigning
        /// the same value leaves the entity untouched and skips AddConditionalIsDirty, but
        /// RaisePropertyChanged still fires. Changing a value here does not refresh any of the
        /// derived display properties further down.
        /// </summary>
        public String VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public String CrewFirstName
        {
            get
            {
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
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public String CrewMiddleName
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
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public String CrewLastName
        {
            get
            {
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
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public String RankShortCode
        {
            get
            {
                return Entity?.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Backing fields for the derived display properties. They are filled only by the
        /// OnInitialised helpers and SetPlanningSearchTypeBackground, and they are never copied
        /// into the entity. Until a helper assigns them they hold their defaults: null strings,
        /// false, and the default KPI value.
        /// </summary>
        private KPI _daysForegroundColor;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private string _employementIcon;
        private string _employementIconDescription;
        private KPI _planningSearchTypeBackground;
        private string _planningSearchTypeShortCode;
        private string _planningSearchTypeDescription;
        private Boolean _isPlanningSearchTypeShortCodeVisible;

        /// <summary>
        /// SetPCNMissing writes through this setter during construction. A blank number therefore
        /// becomes the literal "Missing" stored on the entity itself, and that write also calls
        /// AddConditionalIsDirty.
        /// </summary>
        public String PersonalCompanyNumber
        {
            get
            {
                return Entity?.PersonalCompanyNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        public String CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Read once by SetEmployementType to choose the employment icon. Assigning a new supply
        /// type later leaves EmployementIcon and EmployementIconDescription as they were.
        /// </summary>
        public String SupplyType
        {
            get
            {
                return Entity?.SupplyType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplyType, value))
                    {
                        Entity.SupplyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplyType);
                }
            }
        }

        public String NationalityId
        {
            get
            {
                return Entity?.NationalityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public String MobilisationOffice
        {
            get
            {
                return Entity?.MobilisationOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisationOffice, value))
                    {
                        Entity.MobilisationOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationOffice);
                }
            }
        }

        public String MobilisationCell
        {
            get
            {
                return Entity?.MobilisationCell;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisationCell, value))
                    {
                        Entity.MobilisationCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCell);
                }
            }
        }

        public String PlanningCell
        {
            get
            {
                return Entity?.PlanningCell;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCell);
                }
            }
        }

        public String StatusShortCode
        {
            get
            {
                return Entity?.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare through boxed object.Equals. Two nulls count as equal, so setting
        /// null over null neither writes nor calls AddConditionalIsDirty.
        /// </summary>
        public DateTime? ServiceStartDate
        {
            get
            {
                return Entity?.ServiceStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity?.ServiceEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// Drives DaysForegroundColor, but only at construction. Setting DaysLeft afterwards, for
        /// example from 5 to -2, does not turn the colour red.
        /// </summary>
        public Int32? DaysLeft
        {
            get
            {
                return Entity?.DaysLeft;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DaysLeft, value))
                    {
                        Entity.DaysLeft = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaysLeft);
                }
            }
        }

        public DateTime? AvailableFromDate
        {
            get
            {
                return Entity?.AvailableFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailableFromDate, value))
                    {
                        Entity.AvailableFromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailableFromDate);
                }
            }
        }

        public Boolean? IsEstimated
        {
            get
            {
                return Entity?.IsEstimated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEstimated, value))
                    {
                        Entity.IsEstimated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEstimated);
                }
            }
        }

        /// <summary>
        /// Matched against the CrewPlanningStatus keys by SetPlanningStatusDetails at construction
        /// only. A later change here keeps the old PlanningStatusShortCode and
        /// PlanningStatusDescription.
        /// </summary>
        public String PlanningStatusId
        {
            get
            {
                return Entity?.PlanningStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        public String PlannedVessel
        {
            get
            {
                return Entity?.PlannedVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedVessel, value))
                    {
                        Entity.PlannedVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedVessel);
                }
            }
        }

        public DateTime? PlannedStartDate
        {
            get
            {
                return Entity?.PlannedStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedStartDate, value))
                    {
                        Entity.PlannedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedStartDate);
                }
            }
        }

        public String ClientName
        {
            get
            {
                return Entity?.ClientName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public String VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity the getter falls back through ?? to 0 rather than null.
        /// The setter's Equals compares boxed Int32 values by value.
        /// </summary>
        public Int32 ServiceActiveStatusId
        {
            get
            {
                return Entity?.ServiceActiveStatusId ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceActiveStatusId, value))
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }

        public String StatusId
        {
            get
            {
                return Entity?.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public String PlannedServiceId
        {
            get
            {
                return Entity?.PlannedServiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedServiceId, value))
                    {
                        Entity.PlannedServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedServiceId);
                }
            }
        }

        public String FleetDescription
        {
            get
            {
                return Entity?.FleetDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetDescription, value))
                    {
                        Entity.FleetDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetDescription);
                }
            }
        }

        public String OnboardServiceId
        {
            get
            {
                return Entity?.OnboardServiceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardServiceId, value))
                    {
                        Entity.OnboardServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardServiceId);
                }
            }
        }

        public String OnboardRankId
        {
            get
            {
                return Entity?.OnboardRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardRankId, value))
                    {
                        Entity.OnboardRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardRankId);
                }
            }
        }

        public String OnboardRankDescription
        {
            get
            {
                return Entity?.OnboardRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardRankDescription, value))
                    {
                        Entity.OnboardRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardRankDescription);
                }
            }
        }

        public String PlannedVesselId
        {
            get
            {
                return Entity?.PlannedVesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedVesselId, value))
                    {
                        Entity.PlannedVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedVesselId);
                }
            }
        }

        public String PlannedRankId
        {
            get
            {
                return Entity?.PlannedRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedRankId, value))
                    {
                        Entity.PlannedRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedRankId);
                }
            }
        }

        public String PlannedRankDescription
        {
            get
            {
                return Entity?.PlannedRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedRankDescription, value))
                    {
                        Entity.PlannedRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedRankDescription);
                }
            }
        }

        public DateTime? PlannedEndDate
        {
            get
            {
                return Entity?.PlannedEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedEndDate, value))
                    {
                        Entity.PlannedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedEndDate);
                }
            }
        }

        /// <summary>
        /// Raw numeric value that SetPlanningSearchTypeBackground compares with the numeric keys of
        /// the aliased CrewPlanningSearchType enum. That alias keeps the enum name apart from this
        /// property's name. The setter does not call that method, so the badge only follows a
        /// change when the method is called explicitly.
        /// </summary>
        public Int32? PlanningSearchType
        {
            get
            {
                return Entity?.PlanningSearchType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningSearchType, value))
                    {
                        Entity.PlanningSearchType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningSearchType);
                }
            }
        }

        /// <summary>
        /// With no entity the getter yields false through ?? default. The setter discards the value
        /// in that case.
        /// </summary>
        public Boolean IsOfficer
        {
            get
            {
                return Entity?.IsOfficer ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOfficer, value))
                    {
                        Entity.IsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficer);
                }
            }
        }

        /// <summary>
        /// Yields 0 when no entity is wrapped. The comparison in the setter is by value on boxed
        /// Int64.
        /// </summary>
        public Int64 RankSequenceNumber
        {
            get
            {
                return Entity?.RankSequenceNumber ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// Yields false when no entity is wrapped, the same fallback as the other non-nullable
        /// flags.
        /// </summary>
        public Boolean IsPlannedVesselOfTechnicalOffice
        {
            get
            {
                return Entity?.IsPlannedVesselOfTechnicalOffice ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPlannedVesselOfTechnicalOffice, value))
                    {
                        Entity.IsPlannedVesselOfTechnicalOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPlannedVesselOfTechnicalOffice);
                }
            }
        }

        /// <summary>
        /// Creates a blank CMPCrewDetail to wrap. It differs from the other constructor only in
        /// that entity and in passing true rather than false as the third base argument.
        /// </summary>
        public CMPCrewDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CMPCrewDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, because every helper reads
            // through Entity or the pass-through properties. Against a blank entity most helpers
            // match nothing. SetPCNMissing still writes "Missing".
            OnInitialised();
        }

        /// <summary>
        /// Wraps a caller-supplied entity. If that entity is null, every getter returns null or
        /// default, the derived helpers match nothing, and the "Missing" write is dropped by the
        /// setter's entity check.
        /// </summary>
        public CMPCrewDetailViewModel(CMPCrewDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Derives the display values from the supplied entity's current data. This is the only
            // point where most of them are computed.
            OnInitialised();
        }

        /// <summary>
        /// Each helper reads a different source property and writes its own derived properties, so
        /// none depends on another's output and their order does not change the result. Every
        /// assignment raises a change notification during construction.
        /// </summary>
        private void OnInitialised()
        {
            SetDaysLeftColor();
            SetPlanningStatusDetails();
            SetPCNMissing();
            SetEmployementType();
            SetPlanningSearchTypeBackground();
        }

        private void SetDaysLeftColor()
        {
            // DaysLeft is Int32?, and a lifted comparison with null is false, so a missing value
            // shows Black. For example, -3 gives Red, while 0 and 7 give Black.
            DaysForegroundColor = DaysLeft < 0 ? KPI.Red : KPI.Black;
        }

        private void SetPlanningStatusDetails()
        {
            // A null, empty or whitespace id leaves both labels null. So does an id that matches
            // none of the seven statuses below. Each comparison is an ordinal, case-sensitive
            // string equality against the enum member's key value.
            if (!String.IsNullOrWhiteSpace(PlanningStatusId))
            {
                if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Open))
                {
                    // In every branch the short code comes from the member's description via
                    // EnumsHelper.GetDescription, while the description is the enum member's own
                    // name from ToString. For example, a Pencil id sets PlanningStatusDescription
                    // to "Pencil".
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Open);
                    PlanningStatusDescription = CrewPlanningStatus.Open.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Pencil))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Pencil);
                    PlanningStatusDescription = CrewPlanningStatus.Pencil.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.ONB))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.ONB);
                    PlanningStatusDescription = CrewPlanningStatus.ONB.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.VirtualONB))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.VirtualONB);
                    PlanningStatusDescription = CrewPlanningStatus.VirtualONB.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Planned);
                    PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SwapRelieffollupTopickup))
                {
                    // Same pattern as the branches above. PlanningStatusDescription receives the
                    // member name exactly as written in the enum, casing included.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SwapRelieffollupTopickup);
                    PlanningStatusDescription = CrewPlanningStatus.SwapRelieffollupTopickup.ToString();
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Relieved))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Relieved);
                    PlanningStatusDescription = CrewPlanningStatus.Relieved.ToString();
                }
            }
        }

        private void SetPCNMissing()
        {
            // Null, empty and whitespace-only numbers are all replaced, so "   " becomes
            // "Missing". The value is assigned through the property, so it lands on the entity and
            // goes through the setter's AddConditionalIsDirty call, not only on the view model.
            if (String.IsNullOrWhiteSpace(PersonalCompanyNumber))
            {
                PersonalCompanyNumber = "Missing";
            }
        }

        private void SetEmployementType()
        {
            // SupplyType is compared with the key values of three CrewEmploymentType members. A
            // null or unmatched supply type sets nothing, so both icon properties stay null.
            if (SupplyType == EnumsHelper.GetKeyValue(CrewEmploymentType.Agent))
            {
                // EmployementIcon stores the key value of the EmploymentIcons member, and
                // EmployementIconDescription stores its description text. The same pairing is used
                // in all three branches.
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.ThirdPartyAgent);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.ThirdPartyAgent);
            }
            else if (SupplyType == EnumsHelper.GetKeyValue(CrewEmploymentType.Owner))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.Owner);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.Owner);
            }
            else if (SupplyType == EnumsHelper.GetKeyValue(CrewEmploymentType.Direct))
            {
                EmployementIcon = EnumsHelper.GetKeyValue(EmploymentIcons.DirectEmployment);
                EmployementIconDescription = EnumsHelper.GetDescription(EmploymentIcons.DirectEmployment);
            }
        }

        /// <summary>
        /// Public, so callers can re-run it after PlanningSearchType changes. It only overwrites
        /// what the matching branch sets and never clears earlier values. Moving from Mandatory to
        /// Optional shows "O" but keeps the Black background. Once the badge is made visible, it is
        /// never hidden here.
        /// </summary>
        public void SetPlanningSearchTypeBackground()
        {
            // With no entity or a null search type, nothing is assigned. At construction that
            // leaves the badge hidden and its text null.
            if (Entity != null && Entity.PlanningSearchType.HasValue)
            {
                // Visibility is set before matching. A search type value outside the three known
                // keys therefore shows the badge with whatever short code it already had, which is
                // null at construction.
                IsPlanningSearchTypeShortCodeVisible = true;
                // Convert.ToInt32 parses the string key of each enum member so it can be compared
                // with the stored Int32. A key that is not numeric text would throw a
                // FormatException here.
                if (Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPlanningSearchType.Mandatory)))
                {
                    // Mandatory is the only branch that sets a Black background.
                    PlanningSearchTypeShortCode = "M";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(CrewPlanningSearchType.Mandatory);
                    PlanningSearchTypeBackground = KPI.Black;
                }
                else if (Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPlanningSearchType.Optional)))
                {
                    // The Optional branch assigns no background, so PlanningSearchTypeBackground
                    // keeps its current value. At construction that is the default KPI value.
                    PlanningSearchTypeShortCode = "O";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(CrewPlanningSearchType.Optional);
                }
                else if (Entity.PlanningSearchType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPlanningSearchType.Supplementary)))
                {
                    PlanningSearchTypeShortCode = "S";
                    PlanningSearchTypeDescription = EnumsHelper.GetDescription(CrewPlanningSearchType.Supplementary);
                    // Supplementary explicitly resets the background to KPI.None. This also
                    // overrides a Black background left by an earlier Mandatory call.
                    PlanningSearchTypeBackground = KPI.None;
                }
            }
        }

        /// <summary>
        /// The derived display properties below all share one setter shape. Each stores the value
        /// in its private field and always raises a notification, without any equality check. They
        /// never call AddConditionalIsDirty or touch the entity, so changing them does not affect
        /// dirty tracking or saved data.
        /// </summary>
        public KPI DaysForegroundColor
        {
            get { return _daysForegroundColor; }
            set
            {
                _daysForegroundColor = value;
                RaisePropertyChanged(() => DaysForegroundColor);
            }
        }

        /// <summary>
        /// Holds the description text of the matched CrewPlanningStatus member, and stays null when
        /// the planning status id is blank or unmatched.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        /// <summary>
        /// Holds the matched CrewPlanningStatus member name, for example "Relieved". It stays null
        /// when the id is blank or unmatched.
        /// </summary>
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// Holds the key value of an EmploymentIcons member, not display text, and stays null for
        /// an unmatched supply type.
        /// </summary>
        public string EmployementIcon
        {
            get { return _employementIcon; }
            set
            {
                _employementIcon = value;
                RaisePropertyChanged(() => EmployementIcon);
            }
        }

        public string EmployementIconDescription
        {
            get { return _employementIconDescription; }
            set
            {
                _employementIconDescription = value;
                RaisePropertyChanged(() => EmployementIconDescription);
            }
        }

        /// <summary>
        /// Only assigned by the Mandatory and Supplementary branches of
        /// SetPlanningSearchTypeBackground. It keeps its previous value in every other case.
        /// </summary>
        public KPI PlanningSearchTypeBackground
        {
            get { return _planningSearchTypeBackground; }
            set
            {
                _planningSearchTypeBackground = value;
                RaisePropertyChanged(() => PlanningSearchTypeBackground);
            }
        }

        /// <summary>
        /// One-letter code set to "M", "O" or "S" by SetPlanningSearchTypeBackground. It is null
        /// until a known search type is matched.
        /// </summary>
        public string PlanningSearchTypeShortCode
        {
            get { return _planningSearchTypeShortCode; }
            set
            {
                _planningSearchTypeShortCode = value;
                RaisePropertyChanged(() => PlanningSearchTypeShortCode);
            }
        }

        public string PlanningSearchTypeDescription
        {
            get { return _planningSearchTypeDescription; }
            set
            {
                _planningSearchTypeDescription = value;
                RaisePropertyChanged(() => PlanningSearchTypeDescription);
            }
        }

        /// <summary>
        /// Starts false and is only ever set to true, by SetPlanningSearchTypeBackground, when the
        /// entity has a search type value.
        /// </summary>
        public Boolean IsPlanningSearchTypeShortCodeVisible
        {
            get { return _isPlanningSearchTypeShortCodeVisible; }
            set
            {
                _isPlanningSearchTypeShortCodeVisible = value;
                RaisePropertyChanged(() => IsPlanningSearchTypeShortCodeVisible);
            }
        }
    }
}
