/*
 * Wraps one verification-history record, held as Entity, for data binding: nearly every property
 * reads from Entity and writes back to it, marking the wrapper dirty only when a value really
 * changes. The constructor always starts from a fresh record and, when IsSeaPassage is false and
 * both dates are set, fills TimeSailed from ToDate minus FromDate. NavigateToDetailCommand first
 * loads header, vessel and port details concurrently into private fields. It then builds a
 * VoyageListParameter and opens either the sea-passage noon report or the port event view named by
 * EventViewName, both with IsViewMode set. ViewVoyageDetailsCommand opens the voyage screen
 * without loading anything, and Cleanup drops the loaded details so the next navigation fetches
 * them again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.DigitalVerification;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class VoyageVerificationHistoryResponseViewModel : BaseEntityWrapper<VoyageVerificationHistoryResponse>
    {

        #region "Fields"

        /// <summary>
        /// This list is held on the view model itself, not on Entity, so it is set only through
        /// AttributeDetails and takes no part in the dirty-marking pattern of the entity-backed
        /// properties.
        /// </summary>
        private List<VoyageEventAttributeDetailsResponse> _attributeDetails;
        /// <summary>
        /// FillParameter's three loaders fill these three fields just before navigation, and the
        /// port-event VoyageListParameter passes them on. A load that is cancelled or returns null
        /// leaves the earlier content, or null, in place, so a second navigation can reuse details
        /// from the first. Cleanup sets all three back to null.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private PortCallHeaderDetail _headerDates;

        /// <summary>
        /// Each command is created on the first read of its property and cached, so bindings see
        /// the same instance. Cleanup clears _navigateToDetailCommand.
        /// </summary>
        private RelayCommand _navigateToDetailCommand;
        private RelayCommand _viewVoyageDetailsCommand;

        #endregion

        #region "Properties"

        /// <summary>
        /// Replacing the list goes through Set with the new reference. Adding or removing items
        /// inside the current list never calls this setter, so it raises no notification for those
        /// edits.
        /// </summary>
        public List<VoyageEventAttributeDetailsResponse> AttributeDetails
        {
            get { return _attributeDetails; }
            set { Set<List<VoyageEventAttributeDetailsResponse>>(() => AttributeDetails, ref _attributeDetails, value); }
        }
        /// <summary>
        /// This pattern is shared by every entity-backed property below. While Entity is null, the
        /// getter returns null and the setter does nothing, not even notify. Otherwise
        /// OnPosIdChanging may rewrite value through ref before the comparison. object.Equals
        /// compares strings by exact, case-sensitive content, so replacing "A1" with "a1" counts as
        /// a change. Only a real change writes to Entity and calls AddConditionalIsDirty and then
        /// OnPosIdChanged. PosId is also the activity id used by the header and port loaders and by
        /// FillVoyageActivity.
        /// </summary>
        public String PosId
        {
            get => Entity?.PosId;
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison. A hook that normalises value,
                    // for example trimming "P1 " to "P1" when "P1" is stored, turns an apparent
                    // change into none, and nothing is marked dirty.
                    OnPosIdChanging(ref value);
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        // Dirty marking sits inside the inequality test, so setting an identical
                        // value, including null over null, never marks the wrapper dirty.
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    // This call sits outside the inequality test, so bound views are told to
                    // refresh on every set, even when the stored value stayed the same.
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        /// <summary>
        /// NavigateToDetailAsync does nothing unless VesId holds non-whitespace text. VesId is also
        /// the id sent to GetVesselPreviewById and the VesselId of every VoyageListParameter built
        /// in this class.
        /// </summary>
        public String VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// SpaId is passed only in the sea-passage branch of NavigateToDetailAsync, together with
        /// PlaId.
        /// </summary>
        public String SpaId
        {
            get => Entity?.SpaId;
            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);
                    if (!object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }
                    RaisePropertyChanged(() => SpaId);
                }
            }
        }
        /// <summary>
        /// PsfId is passed only in the port-event branch. SetHeaderDetailsAsync always sends PsfId
        /// = null in its request rather than this value.
        /// </summary>
        public String PsfId
        {
            get => Entity?.PsfId;
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        public String DvrId
        {
            get => Entity?.DvrId;
            set
            {
                if (Entity != null)
                {
                    OnDvrIdChanging(ref value);
                    if (!object.Equals(Entity.DvrId, value))
                    {
                        Entity.DvrId = value;
                        AddConditionalIsDirty();
                        OnDvrIdChanged();
                    }
                    RaisePropertyChanged(() => DvrId);
                }
            }
        }
        /// <summary>
        /// PpfId is read only by the port-event branch, alongside PsfId and EventName.
        /// </summary>
        public String PpfId
        {
            get => Entity?.PpfId;
            set
            {
                if (Entity != null)
                {
                    OnPpfIdChanging(ref value);
                    if (!object.Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                        OnPpfIdChanged();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }
        public String PlaId
        {
            get => Entity?.PlaId;
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }
        public String VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public String Position
        {
            get => Entity?.Position;
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        /// <summary>
        /// OnInitialised reads this together with ToDate. DateTime equality compares ticks only, so
        /// setting the same instant with a different DateTimeKind counts as no change and leaves
        /// the stored Kind as it was.
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        /// <summary>
        /// object.Equals on decimals compares numeric value, not scale. Setting 12.50m when 12.5m
        /// is stored counts as no change, so the stored value keeps its single decimal place and no
        /// dirty mark is added.
        /// </summary>
        public Decimal? Course
        {
            get => Entity?.Course;
            set
            {
                if (Entity != null)
                {
                    OnCourseChanging(ref value);
                    if (!object.Equals(Entity.Course, value))
                    {
                        Entity.Course = value;
                        AddConditionalIsDirty();
                        OnCourseChanged();
                    }
                    RaisePropertyChanged(() => Course);
                }
            }
        }
        /// <summary>
        /// OnInitialised also writes TimeSailed, going straight to Entity rather than through this
        /// setter.
        /// </summary>
        public String TimeSailed
        {
            get => Entity?.TimeSailed;
            set
            {
                if (Entity != null)
                {
                    OnTimeSailedChanging(ref value);
                    if (!object.Equals(Entity.TimeSailed, value))
                    {
                        Entity.TimeSailed = value;
                        AddConditionalIsDirty();
                        OnTimeSailedChanged();
                    }
                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }
        public String BreakTime
        {
            get => Entity?.BreakTime;
            set
            {
                if (Entity != null)
                {
                    OnBreakTimeChanging(ref value);
                    if (!object.Equals(Entity.BreakTime, value))
                    {
                        Entity.BreakTime = value;
                        AddConditionalIsDirty();
                        OnBreakTimeChanged();
                    }
                    RaisePropertyChanged(() => BreakTime);
                }
            }
        }
        public Decimal? TotalDistance
        {
            get => Entity?.TotalDistance;
            set
            {
                if (Entity != null)
                {
                    OnTotalDistanceChanging(ref value);
                    if (!object.Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
        /// <summary>
        /// A nullable decimal compares by presence first: 0m over null is a change and marks dirty,
        /// while 0.00m over 0m is not a change.
        /// </summary>
        public Decimal? TotalConsumption
        {
            get => Entity?.TotalConsumption;
            set
            {
                if (Entity != null)
                {
                    OnTotalConsumptionChanging(ref value);
                    if (!object.Equals(Entity.TotalConsumption, value))
                    {
                        Entity.TotalConsumption = value;
                        AddConditionalIsDirty();
                        OnTotalConsumptionChanged();
                    }
                    RaisePropertyChanged(() => TotalConsumption);
                }
            }
        }
        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        /// <summary>
        /// EventName is passed only to the port-event view parameter, never to the sea-passage one.
        /// </summary>
        public String EventName
        {
            get => Entity?.EventName;
            set
            {
                if (Entity != null)
                {
                    OnEventNameChanging(ref value);
                    if (!object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        /// <summary>
        /// Boolean properties fall back to false while Entity is null, whereas the reference-typed
        /// and nullable ones return null.
        /// </summary>
        public Boolean IsFuelConsumptionVerificationApplicable
        {
            get => Entity?.IsFuelConsumptionVerificationApplicable ?? false;
            set
            {
                if (Entity != null)
                {
                    OnIsFuelConsumptionVerificationApplicableChanging(ref value);
                    if (!object.Equals(Entity.IsFuelConsumptionVerificationApplicable, value))
                    {
                        Entity.IsFuelConsumptionVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnIsFuelConsumptionVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsFuelConsumptionVerificationApplicable);
                }
            }
        }
        public Boolean IsDigitalVerificationApplicable
        {
            // A value written while Entity is null is dropped, yet the getter still reads false. A
            // bound control can therefore show false although nothing was stored.
            get => Entity?.IsDigitalVerificationApplicable ?? false;
            set
            {
                if (Entity != null)
                {
                    OnIsDigitalVerificationApplicableChanging(ref value);
                    if (!object.Equals(Entity.IsDigitalVerificationApplicable, value))
                    {
                        Entity.IsDigitalVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnIsDigitalVerificationApplicableChanged();
                    }
                    RaisePropertyChanged(() => IsDigitalVerificationApplicable);
                }
            }
        }
        /// <summary>
        /// IsSeaPassage picks the navigation target in NavigateToDetailAsync and gates
        /// OnInitialised, SetHeaderDetailsAsync and SetPortDetailsAsync. With no Entity it reads
        /// false, so those paths take the port-event route.
        /// </summary>
        public Boolean IsSeaPassage
        {
            get => Entity?.IsSeaPassage ?? false;
            set
            {
                if (Entity != null)
                {
                    OnIsSeaPassageChanging(ref value);
                    if (!object.Equals(Entity.IsSeaPassage, value))
                    {
                        Entity.IsSeaPassage = value;
                        AddConditionalIsDirty();
                        OnIsSeaPassageChanged();
                    }
                    RaisePropertyChanged(() => IsSeaPassage);
                }
            }
        }
        public String ActivityName
        {
            get => Entity?.ActivityName;
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        public String FromPortName
        {
            get => Entity?.FromPortName;
            set
            {
                if (Entity != null)
                {
                    OnFromPortNameChanging(ref value);
                    if (!object.Equals(Entity.FromPortName, value))
                    {
                        Entity.FromPortName = value;
                        AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }
        public String FromPortCOUNTryCode
        {
            get => Entity?.FromPortCOUNTryCode;
            set
            {
                if (Entity != null)
                {
                    OnFromPortCOUNTryCodeChanging(ref value);
                    if (!object.Equals(Entity.FromPortCOUNTryCode, value))
                    {
                        Entity.FromPortCOUNTryCode = value;
                        AddConditionalIsDirty();
                        OnFromPortCOUNTryCodeChanged();
                    }
                    RaisePropertyChanged(() => FromPortCOUNTryCode);
                }
            }
        }
        public String ToPortName
        {
            get => Entity?.ToPortName;
            set
            {
                if (Entity != null)
                {
                    OnToPortNameChanging(ref value);
                    if (!object.Equals(Entity.ToPortName, value))
                    {
                        Entity.ToPortName = value;
                        AddConditionalIsDirty();
                        OnToPortNameChanged();
                    }
                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }
        public String ToPortCOUNTryCode
        {
            get => Entity?.ToPortCOUNTryCode;
            set
            {
                if (Entity != null)
                {
                    OnToPortCOUNTryCodeChanging(ref value);
                    if (!object.Equals(Entity.ToPortCOUNTryCode, value))
                    {
                        Entity.ToPortCOUNTryCode = value;
                        AddConditionalIsDirty();
                        OnToPortCOUNTryCodeChanged();
                    }
                    RaisePropertyChanged(() => ToPortCOUNTryCode);
                }
            }
        }
        public DateTime? ActivityStartDate
        {
            get => Entity?.ActivityStartDate;
            set
            {
                if (Entity != null)
                {
                    OnActivityStartDateChanging(ref value);
                    if (!object.Equals(Entity.ActivityStartDate, value))
                    {
                        Entity.ActivityStartDate = value;
                        AddConditionalIsDirty();
                        OnActivityStartDateChanged();
                    }
                    RaisePropertyChanged(() => ActivityStartDate);
                }
            }
        }
        public DateTime? ActivityEndDate
        {
            get => Entity?.ActivityEndDate;
            set
            {
                if (Entity != null)
                {
                    OnActivityEndDateChanging(ref value);
                    if (!object.Equals(Entity.ActivityEndDate, value))
                    {
                        Entity.ActivityEndDate = value;
                        AddConditionalIsDirty();
                        OnActivityEndDateChanged();
                    }
                    RaisePropertyChanged(() => ActivityEndDate);
                }
            }
        }
        /// <summary>
        /// FillVoyageActivity copies VoyId into the VoyageActivityReport, and ViewVoyageDetails
        /// sends it as VoyageId.
        /// </summary>
        public String VoyId
        {
            get => Entity?.VoyId;
            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        public String VoyNumber
        {
            get => Entity?.VoyNumber;
            set
            {
                if (Entity != null)
                {
                    OnVoyNumberChanging(ref value);
                    if (!object.Equals(Entity.VoyNumber, value))
                    {
                        Entity.VoyNumber = value;
                        AddConditionalIsDirty();
                        OnVoyNumberChanged();
                    }
                    RaisePropertyChanged(() => VoyNumber);
                }
            }
        }
        public String Charter
        {
            get => Entity?.Charter;
            set
            {
                if (Entity != null)
                {
                    OnCharterChanging(ref value);
                    if (!object.Equals(Entity.Charter, value))
                    {
                        Entity.Charter = value;
                        AddConditionalIsDirty();
                        OnCharterChanged();
                    }
                    RaisePropertyChanged(() => Charter);
                }
            }
        }
        public String ChtVessel
        {
            get => Entity?.ChtVessel;
            set
            {
                if (Entity != null)
                {
                    OnChtVesselChanging(ref value);
                    if (!object.Equals(Entity.ChtVessel, value))
                    {
                        Entity.ChtVessel = value;
                        AddConditionalIsDirty();
                        OnChtVesselChanged();
                    }
                    RaisePropertyChanged(() => ChtVessel);
                }
            }
        }
        public String ChtType
        {
            get => Entity?.ChtType;
            set
            {
                if (Entity != null)
                {
                    OnChtTypeChanging(ref value);
                    if (!object.Equals(Entity.ChtType, value))
                    {
                        Entity.ChtType = value;
                        AddConditionalIsDirty();
                        OnChtTypeChanged();
                    }
                    RaisePropertyChanged(() => ChtType);
                }
            }
        }
        public String ChtNum
        {
            get => Entity?.ChtNum;
            set
            {
                if (Entity != null)
                {
                    OnChtNumChanging(ref value);
                    if (!object.Equals(Entity.ChtNum, value))
                    {
                        Entity.ChtNum = value;
                        AddConditionalIsDirty();
                        OnChtNumChanged();
                    }
                    RaisePropertyChanged(() => ChtNum);
                }
            }
        }
        public String ChtVoyage
        {
            get => Entity?.ChtVoyage;
            set
            {
                if (Entity != null)
                {
                    OnChtVoyageChanging(ref value);
                    if (!object.Equals(Entity.ChtVoyage, value))
                    {
                        Entity.ChtVoyage = value;
                        AddConditionalIsDirty();
                        OnChtVoyageChanged();
                    }
                    RaisePropertyChanged(() => ChtVoyage);
                }
            }
        }
        /// <summary>
        /// ChtId, together with VoyId and PosId, forms the VoyageActivityReport built by
        /// FillVoyageActivity for both navigation branches.
        /// </summary>
        public String ChtId
        {
            get => Entity?.ChtId;
            set
            {
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }
        public String ViewName
        {
            get => Entity?.ViewName;
            set
            {
                if (Entity != null)
                {
                    OnViewNameChanging(ref value);
                    if (!object.Equals(Entity.ViewName, value))
                    {
                        Entity.ViewName = value;
                        AddConditionalIsDirty();
                        OnViewNameChanged();
                    }
                    RaisePropertyChanged(() => ViewName);
                }
            }
        }
        public String FallbackViewName
        {
            get => Entity?.FallbackViewName;
            set
            {
                if (Entity != null)
                {
                    OnFallbackViewNameChanging(ref value);
                    if (!object.Equals(Entity.FallbackViewName, value))
                    {
                        Entity.FallbackViewName = value;
                        AddConditionalIsDirty();
                        OnFallbackViewNameChanged();
                    }
                    RaisePropertyChanged(() => FallbackViewName);
                }
            }
        }
        public String CrwIdVerifiedBy
        {
            get => Entity?.CrwIdVerifiedBy;
            set
            {
                if (Entity != null)
                {
                    OnCrwIdVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.CrwIdVerifiedBy, value))
                    {
                        Entity.CrwIdVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnCrwIdVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => CrwIdVerifiedBy);
                }
            }
        }
        public String CrwIdTpVerifiedBy
        {
            get => Entity?.CrwIdTpVerifiedBy;
            set
            {
                if (Entity != null)
                {
                    OnCrwIdTpVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.CrwIdTpVerifiedBy, value))
                    {
                        Entity.CrwIdTpVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnCrwIdTpVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => CrwIdTpVerifiedBy);
                }
            }
        }
        public String CrwNameVerifiedBy
        {
            get => Entity?.CrwNameVerifiedBy;
            set
            {
                if (Entity != null)
                {
                    OnCrwNameVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.CrwNameVerifiedBy, value))
                    {
                        Entity.CrwNameVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnCrwNameVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => CrwNameVerifiedBy);
                }
            }
        }
        public String UserName
        {
            get => Entity?.UserName;
            set
            {
                if (Entity != null)
                {
                    OnUserNameChanging(ref value);
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                        OnUserNameChanged();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        public String UserRole
        {
            get => Entity?.UserRole;
            set
            {
                if (Entity != null)
                {
                    OnUserRoleChanging(ref value);
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                        OnUserRoleChanged();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        public String RankIdVerifiedBy
        {
            get => Entity?.RankIdVerifiedBy;
            set
            {
                if (Entity != null)
                {
                    OnRankIdVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.RankIdVerifiedBy, value))
                    {
                        Entity.RankIdVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnRankIdVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => RankIdVerifiedBy);
                }
            }
        }
        public String RankDescVerifiedBy
        {
            get => Entity?.RankDescVerifiedBy;
            set
            {
                if (Entity != null)
                {
                    OnRankDescVerifiedByChanging(ref value);
                    if (!object.Equals(Entity.RankDescVerifiedBy, value))
                    {
                        Entity.RankDescVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnRankDescVerifiedByChanged();
                    }
                    RaisePropertyChanged(() => RankDescVerifiedBy);
                }
            }
        }
        /// <summary>
        /// The same tick-only DateTime comparison described for FromDate applies here and to
        /// ApprovedOn.
        /// </summary>
        public DateTime? VerifiedOn
        {
            get => Entity?.VerifiedOn;
            set
            {
                if (Entity != null)
                {
                    OnVerifiedOnChanging(ref value);
                    if (!object.Equals(Entity.VerifiedOn, value))
                    {
                        Entity.VerifiedOn = value;
                        AddConditionalIsDirty();
                        OnVerifiedOnChanged();
                    }
                    RaisePropertyChanged(() => VerifiedOn);
                }
            }
        }
        public String VerificationRemark
        {
            get => Entity?.VerificationRemark;
            set
            {
                if (Entity != null)
                {
                    OnVerificationRemarkChanging(ref value);
                    if (!object.Equals(Entity.VerificationRemark, value))
                    {
                        Entity.VerificationRemark = value;
                        AddConditionalIsDirty();
                        OnVerificationRemarkChanged();
                    }
                    RaisePropertyChanged(() => VerificationRemark);
                }
            }
        }
        public String UsrIdApprovedBy
        {
            get => Entity?.UsrIdApprovedBy;
            set
            {
                if (Entity != null)
                {
                    OnUsrIdApprovedByChanging(ref value);
                    if (!object.Equals(Entity.UsrIdApprovedBy, value))
                    {
                        Entity.UsrIdApprovedBy = value;
                        AddConditionalIsDirty();
                        OnUsrIdApprovedByChanged();
                    }
                    RaisePropertyChanged(() => UsrIdApprovedBy);
                }
            }
        }
        public String RoleIdentifierApprovedBy
        {
            get => Entity?.RoleIdentifierApprovedBy;
            set
            {
                if (Entity != null)
                {
                    OnRoleIdentifierApprovedByChanging(ref value);
                    if (!object.Equals(Entity.RoleIdentifierApprovedBy, value))
                    {
                        Entity.RoleIdentifierApprovedBy = value;
                        AddConditionalIsDirty();
                        OnRoleIdentifierApprovedByChanged();
                    }
                    RaisePropertyChanged(() => RoleIdentifierApprovedBy);
                }
            }
        }
        public DateTime? ApprovedOn
        {
            get => Entity?.ApprovedOn;
            set
            {
                if (Entity != null)
                {
                    OnApprovedOnChanging(ref value);
                    if (!object.Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                        OnApprovedOnChanged();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }
        public String ApprovalRemark
        {
            get => Entity?.ApprovalRemark;
            set
            {
                if (Entity != null)
                {
                    OnApprovalRemarkChanging(ref value);
                    if (!object.Equals(Entity.ApprovalRemark, value))
                    {
                        Entity.ApprovalRemark = value;
                        AddConditionalIsDirty();
                        OnApprovalRemarkChanged();
                    }
                    RaisePropertyChanged(() => ApprovalRemark);
                }
            }
        }
        public String PlkIdEventVerificationStatus
        {
            get => Entity?.PlkIdEventVerificationStatus;
            set
            {
                if (Entity != null)
                {
                    OnPlkIdEventVerificationStatusChanging(ref value);
                    if (!object.Equals(Entity.PlkIdEventVerificationStatus, value))
                    {
                        Entity.PlkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnPlkIdEventVerificationStatusChanged();
                    }
                    RaisePropertyChanged(() => PlkIdEventVerificationStatus);
                }
            }
        }
        public String EventVerificationStatusName
        {
            get => Entity?.EventVerificationStatusName;
            set
            {
                if (Entity != null)
                {
                    OnEventVerificationStatusNameChanging(ref value);
                    if (!object.Equals(Entity.EventVerificationStatusName, value))
                    {
                        Entity.EventVerificationStatusName = value;
                        AddConditionalIsDirty();
                        OnEventVerificationStatusNameChanged();
                    }
                    RaisePropertyChanged(() => EventVerificationStatusName);
                }
            }
        }
        public String EventVerificationStatusColor
        {
            get => Entity?.EventVerificationStatusColor;
            set
            {
                if (Entity != null)
                {
                    OnEventVerificationStatusColorChanging(ref value);
                    if (!object.Equals(Entity.EventVerificationStatusColor, value))
                    {
                        Entity.EventVerificationStatusColor = value;
                        AddConditionalIsDirty();
                        OnEventVerificationStatusColorChanged();
                    }
                    RaisePropertyChanged(() => EventVerificationStatusColor);
                }
            }
        }
        /// <summary>
        /// A nullable int compared with object.Equals treats null over null as no change, but
        /// writing 0 where null is stored counts as a change and marks the wrapper dirty.
        /// </summary>
        public Nullable<Int32> TotalRecords
        {
            get => Entity?.TotalRecords;
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordsChanging(ref value);
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                        OnTotalRecordsChanged();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public String DigitalVerificationId
        {
            get => Entity?.DigitalVerificationId;
            set
            {
                if (Entity != null)
                {
                    OnDigitalVerificationIdChanging(ref value);
                    if (!object.Equals(Entity.DigitalVerificationId, value))
                    {
                        Entity.DigitalVerificationId = value;
                        AddConditionalIsDirty();
                        OnDigitalVerificationIdChanged();
                    }
                    RaisePropertyChanged(() => DigitalVerificationId);
                }
            }
        }
        public Boolean AdditionalInfoRequired
        {
            get => Entity?.AdditionalInfoRequired ?? false;
            set
            {
                if (Entity != null)
                {
                    OnAdditionalInfoRequiredChanging(ref value);
                    if (!object.Equals(Entity.AdditionalInfoRequired, value))
                    {
                        Entity.AdditionalInfoRequired = value;
                        AddConditionalIsDirty();
                        OnAdditionalInfoRequiredChanged();
                    }
                    RaisePropertyChanged(() => AdditionalInfoRequired);
                }
            }
        }
        public Boolean AdditionalInfoReceived
        {
            get => Entity?.AdditionalInfoReceived ?? false;
            set
            {
                if (Entity != null)
                {
                    OnAdditionalInfoReceivedChanging(ref value);
                    if (!object.Equals(Entity.AdditionalInfoReceived, value))
                    {
                        Entity.AdditionalInfoReceived = value;
                        AddConditionalIsDirty();
                        OnAdditionalInfoReceivedChanged();
                    }
                    RaisePropertyChanged(() => AdditionalInfoReceived);
                }
            }
        }
        public Nullable<Int32> ReopenCount
        {
            get => Entity?.ReopenCount;
            set
            {
                if (Entity != null)
                {
                    OnReopenCountChanging(ref value);
                    if (!object.Equals(Entity.ReopenCount, value))
                    {
                        Entity.ReopenCount = value;
                        AddConditionalIsDirty();
                        OnReopenCountChanged();
                    }
                    RaisePropertyChanged(() => ReopenCount);
                }
            }
        }
        /// <summary>
        /// EventViewName is passed to NavigateToPortEventView as the view to open. The port-event
        /// branch does not test it for null or blank before navigating.
        /// </summary>
        public String EventViewName
        {
            get => Entity?.EventViewName;
            set
            {
                if (Entity != null)
                {
                    OnEventViewNameChanging(ref value);
                    if (!object.Equals(Entity.EventViewName, value))
                    {
                        Entity.EventViewName = value;
                        AddConditionalIsDirty();
                        OnEventViewNameChanged();
                    }
                    RaisePropertyChanged(() => EventViewName);
                }
            }
        }
        
        /// <summary>
        /// The command wraps NavigateToDetail, a void method, because RelayCommand is built here
        /// from a parameterless action. The asynchronous work therefore runs behind an async void
        /// method.
        /// </summary>
        public RelayCommand NavigateToDetailCommand => _navigateToDetailCommand ?? (_navigateToDetailCommand = new RelayCommand(NavigateToDetail));
        /// <summary>
        /// This command is cached the same way as NavigateToDetailCommand. It navigates straight
        /// away, without the loading step that NavigateToDetailCommand performs.
        /// </summary>
        public RelayCommand ViewVoyageDetailsCommand => _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));

        #endregion

        #region "Initialisation"

        /// <summary>
        /// The constructor always wraps a brand-new VoyageVerificationHistoryResponse with isNew
        /// set, and passes isStartMarkingDirty and validateOnPropertyChanged to the base unchanged.
        /// OnCreated runs before OnInitialised, so any values set in OnCreated are what
        /// OnInitialised sees when it derives TimeSailed.
        /// </summary>
        public VoyageVerificationHistoryResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VoyageVerificationHistoryResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Derives TimeSailed only when IsSeaPassage is false and both dates are present; otherwise
        /// the existing TimeSailed is kept. Example: FromDate at 08:00 and ToDate at 14:30 two days
        /// later give a span of two days and six and a half hours, which Convert.ToString renders
        /// as "2.06:30:00". If ToDate is one day before FromDate, the text becomes "-1.00:00:00".
        /// </summary>
        private void OnInitialised()
        {
            // Both dates are read through the properties, which return null when there is no
            // Entity. Passing this test therefore also guarantees Entity is not null before it is
            // dereferenced below.
            if (!IsSeaPassage && FromDate != null && ToDate != null)
            {
                // Subtracting two DateTime? values yields a TimeSpan?. The result is non-null here
                // because both operands were checked above, so the next test always passes on this
                // path.
                var timeSail = (ToDate - FromDate);

                if (timeSail != null)
                {
                    // The value is assigned on Entity rather than through TimeSailed, so
                    // OnTimeSailedChanging does not run and nothing is marked dirty. The next line
                    // raises the notification that the setter would otherwise have raised.
                    Entity.TimeSailed = Convert.ToString(timeSail);
                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }
        /// <summary>
        /// This is async void so it fits the command's action. An exception other than cancellation
        /// that escapes NavigateToDetailAsync is not caught here and is raised on the
        /// synchronization context that was current when the command ran.
        /// </summary>
        private async void NavigateToDetail()
        {
            await NavigateToDetailAsync();
        }

        /// <summary>
        /// Loading always completes, or is cancelled, before the branch is chosen, so the
        /// parameters read the freshest fields available at that moment. Example: IsSeaPassage true
        /// opens the noon report with VesId, PosId, SpaId and PlaId. IsSeaPassage false opens
        /// EventViewName with PsfId, PpfId, EventName and the loaded port, vessel and header
        /// details.
        /// </summary>
        private async Task NavigateToDetailAsync()
        {
            // A null, empty or whitespace VesId ends the method here, with no loading, no busy
            // indicator and no navigation.
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                // This is awaited before branching because the port-event parameter reads
                // _portDetails, _vesselHeaderDetail and _headerDates, which FillParameter's
                // loaders assign.
                await FillParameter();
                // IsSeaPassage is read again after the awaited load, so the branch follows
                // whatever value it holds by the time loading has finished.
                if (IsSeaPassage)
                {
                    // The sea-passage parameter carries identifiers only: SpaId, PlaId and the
                    // activity report from FillVoyageActivity, with IsViewMode set to true.
                    VoyageListParameter param = new VoyageListParameter() { VesselId = VesId, PosId = PosId, SpaId = SpaId, VoyageActivity = FillVoyageActivity(), PlaId = PlaId, IsViewMode = true };
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {
                    // The null-conditional reads pass a null PortDetails or VesselDetail when the
                    // matching load returned nothing and no earlier value exists. HeaderDates is
                    // passed as it stands, possibly null.
                    VoyageListParameter param = new VoyageListParameter() { PosId = PosId, VesselId = VesId, PsfId = PsfId, PpfId = PpfId, EventName = EventName, PortDetails = _portDetails?.Entity, VesselDetail = _vesselHeaderDetail?.Entity, VoyageActivity = FillVoyageActivity(), HeaderDates = _headerDates, IsViewMode = true };

                    // EventViewName picks the target view; the same parameter object goes with it.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, param);
                }
            }
        }
        /// <summary>
        /// Builds a new report on each call, so every navigation gets its own instance. PosId is
        /// used as the ActivityId.
        /// </summary>
        private VoyageActivityReport FillVoyageActivity()
        {
            return new VoyageActivityReport()
            {
                ChtId = ChtId,
                VoyId = VoyId,
                ActivityId = PosId
            };
        }
        /// <summary>
        /// All three loads are started before any is awaited, so their service calls overlap
        /// instead of running one after another. AddIsBusy and RemoveIsBusy are paired through
        /// finally, so the busy state is released even when a load throws. Only
        /// OperationCanceledException is swallowed here; any other exception continues to the
        /// caller after RemoveIsBusy has run.
        /// </summary>
        private async Task FillParameter()
        {
            AddIsBusy();
            try
            {
                // ReleaseCurrentCancelationToken is called before GetCurrentCancellationToken, so
                // the three loads below share the token obtained afterwards.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // WhenAll rethrows only after all three tasks have finished, so one failing loader
                // does not stop the others from assigning their fields first.
                await Task.WhenAll(new List<Task>
                    {
                        SetHeaderDetailsAsync(PosId, token),
                        SetVesselHeaderDetailsAsync(VesId, token),
                        SetPortDetailsAsync(PosId, token)
                    });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // This runs on success, on a swallowed cancellation and on any other exception
                // alike, keeping each AddIsBusy matched by exactly one RemoveIsBusy.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The header request is skipped for sea passages and for a blank posId, and is made by
        /// posId alone, with PsfId sent as null. A cancelled call leaves response null, so
        /// _headerDates keeps its previous value. Any other exception propagates to FillParameter.
        /// </summary>
        private async Task SetHeaderDetailsAsync(String posId, CancellationToken token)
        {
            if (!IsSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                PortCallHeaderDetail response = null;
                try
                {
                    // The shared token is passed through so a cancellation can end this call. The
                    // resulting OperationCanceledException is absorbed just below, so this
                    // loader's task still completes normally.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest() { PosId = posId, PsfId = null }, token);
                }
                catch (OperationCanceledException)
                {
                }

                // The result is written to the field, not through HeaderDates, so bindings to
                // HeaderDates receive no notification from this load.
                if (response != null)
                {
                    _headerDates = response;
                }
            }
        }
        /// <summary>
        /// This loader has no guard of its own; FillParameter calls it only after
        /// NavigateToDetailAsync has checked that VesId is not blank. Each call makes a fresh
        /// request, whether or not an earlier preview is already held.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(String vesselId, CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A null or cancelled result keeps whatever wrapper an earlier navigation stored.
            if (response != null)
            {
                // Each successful load replaces the previous wrapper with a new
                // VesselPreviewViewModel that shares this view model's NavigationContext.
                _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
            }
        }
        /// <summary>
        /// Unlike SetHeaderDetailsAsync, this loader does not test posId. When IsSeaPassage is
        /// false, whatever PosId holds, null included, is sent to GetSelectedPortCallDetail.
        /// </summary>
        private async Task SetPortDetailsAsync(String posId, CancellationToken token)
        {
            if (!IsSeaPassage)
            {
                PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (response != null)
                {
                    // The new wrapper is assigned to the field, not through PortDetails, so
                    // bindings to PortDetails receive no change notification from this load.
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }
        /// <summary>
        /// Navigates synchronously using identifiers already on the record. ParentId is this
        /// wrapper's ID and CanEditView is false, and no details are fetched first.
        /// </summary>
        private void ViewVoyageDetails()
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter() { VoyageId = VoyId, VesselId = VesId, ParentId = ID, CanEditView = false });
        }
        #endregion

        #region "Cleanup"
        /// <summary>
        /// Drops the details loaded for navigation and the cached navigate command, then defers to
        /// base.Cleanup. A later read of NavigateToDetailCommand builds a new command, and a later
        /// navigation reloads all three details.
        /// </summary>
        public override void Cleanup()
        {
            if (_headerDates != null)
            {
                _headerDates = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail = null;
            }
            if (_portDetails != null)
            {
                _portDetails = null;
            }
            // Clearing the cache means the next read of NavigateToDetailCommand creates a fresh
            // RelayCommand instead of returning this one.
            _navigateToDetailCommand = null;
            // Runs last, after this class's own state has been released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These are optional hooks for each entity-backed property. Each Changing hook receives
        /// the incoming value by ref and may replace it before the equality test; each Changed hook
        /// runs only after a real change has been stored on Entity. By C# rules, a partial method
        /// with no implementation is removed together with its calls and the evaluation of their
        /// arguments.
        /// </summary>
        partial void OnPosIdChanging(ref String value);
        partial void OnPosIdChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnSpaIdChanging(ref String value);
        partial void OnSpaIdChanged();
        partial void OnPsfIdChanging(ref String value);
        partial void OnPsfIdChanged();
        partial void OnDvrIdChanging(ref String value);
        partial void OnDvrIdChanged();
        partial void OnPpfIdChanging(ref String value);
        partial void OnPpfIdChanged();
        partial void OnPlaIdChanging(ref String value);
        partial void OnPlaIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnPositionChanging(ref String value);
        partial void OnPositionChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnCourseChanging(ref Decimal? value);
        partial void OnCourseChanged();
        partial void OnTimeSailedChanging(ref String value);
        partial void OnTimeSailedChanged();
        partial void OnBreakTimeChanging(ref String value);
        partial void OnBreakTimeChanged();
        partial void OnTotalDistanceChanging(ref Decimal? value);
        partial void OnTotalDistanceChanged();
        partial void OnTotalConsumptionChanging(ref Decimal? value);
        partial void OnTotalConsumptionChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEventNameChanging(ref String value);
        partial void OnEventNameChanged();
        partial void OnIsFuelConsumptionVerificationApplicableChanging(ref Boolean value);
        partial void OnIsFuelConsumptionVerificationApplicableChanged();
        partial void OnIsDigitalVerificationApplicableChanging(ref Boolean value);
        partial void OnIsDigitalVerificationApplicableChanged();
        partial void OnIsSeaPassageChanging(ref Boolean value);
        partial void OnIsSeaPassageChanged();
        partial void OnActivityNameChanging(ref String value);
        partial void OnActivityNameChanged();
        partial void OnFromPortNameChanging(ref String value);
        partial void OnFromPortNameChanged();
        partial void OnFromPortCOUNTryCodeChanging(ref String value);
        partial void OnFromPortCOUNTryCodeChanged();
        partial void OnToPortNameChanging(ref String value);
        partial void OnToPortNameChanged();
        partial void OnToPortCOUNTryCodeChanging(ref String value);
        partial void OnToPortCOUNTryCodeChanged();
        partial void OnActivityStartDateChanging(ref DateTime? value);
        partial void OnActivityStartDateChanged();
        partial void OnActivityEndDateChanging(ref DateTime? value);
        partial void OnActivityEndDateChanged();
        partial void OnVoyIdChanging(ref String value);
        partial void OnVoyIdChanged();
        partial void OnVoyNumberChanging(ref String value);
        partial void OnVoyNumberChanged();
        partial void OnCharterChanging(ref String value);
        partial void OnCharterChanged();
        partial void OnChtVesselChanging(ref String value);
        partial void OnChtVesselChanged();
        partial void OnChtTypeChanging(ref String value);
        partial void OnChtTypeChanged();
        partial void OnChtNumChanging(ref String value);
        partial void OnChtNumChanged();
        partial void OnChtVoyageChanging(ref String value);
        partial void OnChtVoyageChanged();
        partial void OnChtIdChanging(ref String value);
        partial void OnChtIdChanged();
        partial void OnViewNameChanging(ref String value);
        partial void OnViewNameChanged();
        partial void OnFallbackViewNameChanging(ref String value);
        partial void OnFallbackViewNameChanged();
        partial void OnCrwIdVerifiedByChanging(ref String value);
        partial void OnCrwIdVerifiedByChanged();
        partial void OnCrwIdTpVerifiedByChanging(ref String value);
        partial void OnCrwIdTpVerifiedByChanged();
        partial void OnCrwNameVerifiedByChanging(ref String value);
        partial void OnCrwNameVerifiedByChanged();
        partial void OnUserNameChanging(ref String value);
        partial void OnUserNameChanged();
        partial void OnUserRoleChanging(ref String value);
        partial void OnUserRoleChanged();
        partial void OnRankIdVerifiedByChanging(ref String value);
        partial void OnRankIdVerifiedByChanged();
        partial void OnRankDescVerifiedByChanging(ref String value);
        partial void OnRankDescVerifiedByChanged();
        partial void OnVerifiedOnChanging(ref DateTime? value);
        partial void OnVerifiedOnChanged();
        partial void OnVerificationRemarkChanging(ref String value);
        partial void OnVerificationRemarkChanged();
        partial void OnUsrIdApprovedByChanging(ref String value);
        partial void OnUsrIdApprovedByChanged();
        partial void OnRoleIdentifierApprovedByChanging(ref String value);
        partial void OnRoleIdentifierApprovedByChanged();
        partial void OnApprovedOnChanging(ref DateTime? value);
        partial void OnApprovedOnChanged();
        partial void OnApprovalRemarkChanging(ref String value);
        partial void OnApprovalRemarkChanged();
        partial void OnPlkIdEventVerificationStatusChanging(ref String value);
        partial void OnPlkIdEventVerificationStatusChanged();
        partial void OnEventVerificationStatusNameChanging(ref String value);
        partial void OnEventVerificationStatusNameChanged();
        partial void OnEventVerificationStatusColorChanging(ref String value);
        partial void OnEventVerificationStatusColorChanged();
        partial void OnTotalRecordsChanging(ref Nullable<Int32> value);
        partial void OnTotalRecordsChanged();
        partial void OnDigitalVerificationIdChanging(ref String value);
        partial void OnDigitalVerificationIdChanged();
        partial void OnAdditionalInfoRequiredChanging(ref Boolean value);
        partial void OnAdditionalInfoRequiredChanged();
        partial void OnAdditionalInfoReceivedChanging(ref Boolean value);
        partial void OnAdditionalInfoReceivedChanged();
        partial void OnReopenCountChanging(ref Nullable<Int32> value);
        partial void OnReopenCountChanged();
        partial void OnEventViewNameChanging(ref String value);
        partial void OnEventViewNameChanged();

        /// <summary>
        /// Assigning here replaces the port details that the port-event navigation passes on, until
        /// a later load overwrites the field. Unlike the entity-backed properties, it does not
        /// touch dirty state.
        /// </summary>
        public PortActivityDetailsViewModel PortDetails
        {
            get { return _portDetails; }
            set
            {
                _portDetails = value;
                RaisePropertyChanged(() => PortDetails);
            }
        }

        /// <summary>
        /// These are the header details passed as HeaderDates in the port-event parameter.
        /// SetHeaderDetailsAsync and Cleanup write the field directly, so only assignments through
        /// this setter raise a notification.
        /// </summary>
        public PortCallHeaderDetail HeaderDates
        {
            get { return _headerDates; }
            set
            {
                _headerDates = value;
                RaisePropertyChanged(() => HeaderDates);
            }
        }
    }
}
