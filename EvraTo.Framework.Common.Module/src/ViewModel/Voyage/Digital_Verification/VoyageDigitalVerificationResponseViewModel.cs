/*
 * Wraps one voyage digital verification response entity for data binding and exposes its fields as
 * properties that read from and write to the entity, with partial hooks before and after each
 * change. The constructor that takes an existing entity computes the display state: the
 * additional-information flag, whether a port call is incomplete, a slash-joined charter summary
 * and the port-call duration. It also wraps any nested event details as child view models that
 * share one verification callback. The commands either open a sea passage or port event detail,
 * after three parallel lookups fill the vessel, port and header data, or open the charter or
 * voyage views, or load the office remarks once. The navigation lookups and the remarks load use
 * the same cancellation token slot, and each load raises and lowers the busy count around its
 * requests. Cleanup cleans up the child wrappers and the remarks wrapper, then drops the other
 * references.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model.Charter;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.Digital_Verification
{
    public partial class VoyageDigitalVerificationResponseViewModel : BaseEntityWrapper<VoyageDigitalVerificationResponse>
    {
        /// <summary>
        /// Set only by the constructor that takes an existing entity and passed on to every child
        /// in EventDetailsCollection. It stays null after the empty-entity constructor. In the sea
        /// passage navigation it is the only switch between modes: null gives IsViewMode true, and
        /// a value gives CanEditView and CanEditEventAfterVerification true and becomes
        /// OnSaveAction. The port event navigation does not read it.
        /// </summary>
        private readonly Action _onEventVerified;

        #region [Public Properties]

        /// <summary>
        /// Every entity-backed property below uses the same pattern as this one. The getter returns
        /// null, or false for the plain bool properties, when there is no entity. While Entity is
        /// null the setter does nothing, and it raises no notification either.
        /// </summary>
        public string PosId
        {
            get => Entity?.PosId;

            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by reference, so an implementation of
                    // the partial method can replace it. The replaced value is the one that is
                    // compared and stored.
                    OnPosIdChanging(ref value);

                    // This is the static object.Equals, so two nulls compare equal and value types
                    // are boxed and compared by value. Assigning the current value again skips
                    // AddConditionalIsDirty and the Changed hook.
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        // Dirty marking happens only on a real change and only through the setter.
                        // Code that writes to Entity directly, as SetTimeSpanForPortCall does,
                        // does not reach this call.
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }

                    // This notification is raised even when the value did not change, as long as
                    // an entity exists, so bound views refresh on every assignment.
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        /// <summary>
        /// A blank VesId makes both NavigateToDetailAsync and OpenOfficeRemarksDetails do nothing.
        /// Otherwise it is sent as the vessel id in every navigation parameter, the vessel preview
        /// lookup and the office remarks request.
        /// </summary>
        public string VesId
        {
            get => Entity?.VesId;

            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);

                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string ActivityName
        {
            get => Entity?.ActivityName;

            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);

                    if (!Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }

                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        /// <summary>
        /// The port name and country code properties are plain pass-throughs. No logic in this
        /// class reads them.
        /// </summary>
        public string FromPortName
        {
            get => Entity?.FromPortName;

            set
            {
                if (Entity != null)
                {
                    OnFromPortNameChanging(ref value);

                    if (!Equals(Entity.FromPortName, value))
                    {
                        Entity.FromPortName = value;
                        AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }

                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }
        public string FromPortCountryCode
        {
            get => Entity?.FromPortCountryCode;

            set
            {
                if (Entity != null)
                {
                    OnFromPortCountryCodeChanging(ref value);

                    if (!Equals(Entity.FromPortCountryCode, value))
                    {
                        Entity.FromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnFromPortCountryCodeChanged();
                    }

                    RaisePropertyChanged(() => FromPortCountryCode);
                }
            }
        }
        public string ToPortName
        {
            get => Entity?.ToPortName;

            set
            {
                if (Entity != null)
                {
                    OnToPortNameChanging(ref value);

                    if (!Equals(Entity.ToPortName, value))
                    {
                        Entity.ToPortName = value;
                        AddConditionalIsDirty();
                        OnToPortNameChanged();
                    }

                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }
        public string ToPortCountryCode
        {
            get => Entity?.ToPortCountryCode;

            set
            {
                if (Entity != null)
                {
                    OnToPortCountryCodeChanging(ref value);

                    if (!Equals(Entity.ToPortCountryCode, value))
                    {
                        Entity.ToPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnToPortCountryCodeChanged();
                    }

                    RaisePropertyChanged(() => ToPortCountryCode);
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

                    if (!Equals(Entity.ActivityStartDate, value))
                    {
                        Entity.ActivityStartDate = value;
                        AddConditionalIsDirty();
                        OnActivityStartDateChanged();
                    }

                    RaisePropertyChanged(() => ActivityStartDate);
                }
            }
        }
        /// <summary>
        /// ActivityEndDate goes into the sea passage parameter as EospDate. The port event branch
        /// does not pass it.
        /// </summary>
        public DateTime? ActivityEndDate
        {
            get => Entity?.ActivityEndDate;

            set
            {
                if (Entity != null)
                {
                    OnActivityEndDateChanging(ref value);

                    if (!Equals(Entity.ActivityEndDate, value))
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
        /// For the nullable properties a change from null to false, or from null to a value, counts
        /// as a change under Equals and marks the wrapper dirty.
        /// </summary>
        public bool? PortAlertAdded
        {
            get => Entity?.PortAlertAdded;

            set
            {
                if (Entity != null)
                {
                    OnPortAlertAddedChanging(ref value);

                    if (!Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnPortAlertAddedChanged();
                    }

                    RaisePropertyChanged(() => PortAlertAdded);
                }
            }
        }
        public bool? ToPortAlertAdded
        {
            get => Entity?.ToPortAlertAdded;

            set
            {
                if (Entity != null)
                {
                    OnToPortAlertAddedChanging(ref value);

                    if (!Equals(Entity.ToPortAlertAdded, value))
                    {
                        Entity.ToPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnToPortAlertAddedChanged();
                    }

                    RaisePropertyChanged(() => ToPortAlertAdded);
                }
            }
        }
        public string FromStatus
        {
            get => Entity?.FromStatus;

            set
            {
                if (Entity != null)
                {
                    OnFromStatusChanging(ref value);

                    if (!Equals(Entity.FromStatus, value))
                    {
                        Entity.FromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }

                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }
        public string VoyNumber
        {
            get => Entity?.VoyNumber;

            set
            {
                if (Entity != null)
                {
                    OnVoyNumberChanging(ref value);

                    if (!Equals(Entity.VoyNumber, value))
                    {
                        Entity.VoyNumber = value;
                        AddConditionalIsDirty();
                        OnVoyNumberChanged();
                    }

                    RaisePropertyChanged(() => VoyNumber);
                }
            }
        }
        /// <summary>
        /// ChtVessel, ChtType, ChtNum and ChtVoyage are the optional parts that SetCharterDetails
        /// appends. The setters shown here do not rebuild CharterDetails, so a later change leaves
        /// the summary as it was built in the constructor.
        /// </summary>
        public string ChtVessel
        {
            get => Entity?.ChtVessel;

            set
            {
                if (Entity != null)
                {
                    OnChtVesselChanging(ref value);

                    if (!Equals(Entity.ChtVessel, value))
                    {
                        Entity.ChtVessel = value;
                        AddConditionalIsDirty();
                        OnChtVesselChanged();
                    }

                    RaisePropertyChanged(() => ChtVessel);
                }
            }
        }
        public string ChtType
        {
            get => Entity?.ChtType;

            set
            {
                if (Entity != null)
                {
                    OnChtTypeChanging(ref value);

                    if (!Equals(Entity.ChtType, value))
                    {
                        Entity.ChtType = value;
                        AddConditionalIsDirty();
                        OnChtTypeChanged();
                    }

                    RaisePropertyChanged(() => ChtType);
                }
            }
        }
        public string ChtNum
        {
            get => Entity?.ChtNum;

            set
            {
                if (Entity != null)
                {
                    OnChtNumChanging(ref value);

                    if (!Equals(Entity.ChtNum, value))
                    {
                        Entity.ChtNum = value;
                        AddConditionalIsDirty();
                        OnChtNumChanged();
                    }

                    RaisePropertyChanged(() => ChtNum);
                }
            }
        }
        public string ChtVoyage
        {
            get => Entity?.ChtVoyage;

            set
            {
                if (Entity != null)
                {
                    OnChtVoyageChanging(ref value);

                    if (!Equals(Entity.ChtVoyage, value))
                    {
                        Entity.ChtVoyage = value;
                        AddConditionalIsDirty();
                        OnChtVoyageChanged();
                    }

                    RaisePropertyChanged(() => ChtVoyage);
                }
            }
        }
        public string ToStatus
        {
            get => Entity?.ToStatus;

            set
            {
                if (Entity != null)
                {
                    OnToStatusChanging(ref value);

                    if (!Equals(Entity.ToStatus, value))
                    {
                        Entity.ToStatus = value;
                        AddConditionalIsDirty();
                        OnToStatusChanged();
                    }

                    RaisePropertyChanged(() => ToStatus);
                }
            }
        }
        /// <summary>
        /// VoyId is sent as VoyId in FillVoyageActivity and as VoyageId when ViewVoyageDetails
        /// opens the voyage view.
        /// </summary>
        public string VoyId
        {
            get => Entity?.VoyId;

            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);

                    if (!Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }

                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        /// <summary>
        /// Charter starts CharterDetails and is used without a blank check, unlike the four parts
        /// after it.
        /// </summary>
        public string Charter
        {
            get => Entity?.Charter;

            set
            {
                if (Entity != null)
                {
                    OnCharterChanging(ref value);

                    if (!Equals(Entity.Charter, value))
                    {
                        Entity.Charter = value;
                        AddConditionalIsDirty();
                        OnCharterChanged();
                    }

                    RaisePropertyChanged(() => Charter);
                }
            }
        }
        /// <summary>
        /// ChtId is passed to the charter view by ViewCharterDetails and copied into the
        /// VoyageActivityReport that FillVoyageActivity builds.
        /// </summary>
        public string ChtId
        {
            get => Entity?.ChtId;

            set
            {
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);

                    if (!Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }

                    RaisePropertyChanged(() => ChtId);
                }
            }
        }
        public string TradeType
        {
            get => Entity?.TradeType;

            set
            {
                if (Entity != null)
                {
                    OnTradeTypeChanging(ref value);

                    if (!Equals(Entity.TradeType, value))
                    {
                        Entity.TradeType = value;
                        AddConditionalIsDirty();
                        OnTradeTypeChanged();
                    }

                    RaisePropertyChanged(() => TradeType);
                }
            }
        }
        public string ActivityDescription
        {
            get => Entity?.ActivityDescription;

            set
            {
                if (Entity != null)
                {
                    OnActivityDescriptionChanging(ref value);

                    if (!Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                        OnActivityDescriptionChanged();
                    }

                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }
        /// <summary>
        /// PlaId is passed only in the sea passage navigation parameter.
        /// </summary>
        public string PlaId
        {
            get => Entity?.PlaId;

            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);

                    if (!Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();
                    }

                    RaisePropertyChanged(() => PlaId);
                }
            }
        }
        /// <summary>
        /// Because this is a plain bool, false from the getter can mean either a false flag or a
        /// missing entity. FillVoyageActivity copies this value.
        /// </summary>
        public bool IsVesselLoadedFlag
        {
            get => Entity != null && Entity.IsVesselLoadedFlag;

            set
            {
                if (Entity != null)
                {
                    OnIsVesselLoadedFlagChanging(ref value);

                    if (!Equals(Entity.IsVesselLoadedFlag, value))
                    {
                        Entity.IsVesselLoadedFlag = value;
                        AddConditionalIsDirty();
                        OnIsVesselLoadedFlagChanged();
                    }

                    RaisePropertyChanged(() => IsVesselLoadedFlag);
                }
            }
        }
        /// <summary>
        /// IsSeaPassage picks the branch in OnInitialised, SetTimeSpanForPortCall, the header and
        /// port lookups, and NavigateToDetailAsync. The shown setter does not re-run OnInitialised
        /// or SetTimeSpanForPortCall, so flags and TimeSailed derived at construction stay as they
        /// were when it changes.
        /// </summary>
        public bool IsSeaPassage
        {
            get => Entity != null && Entity.IsSeaPassage;

            set
            {
                if (Entity != null)
                {
                    OnIsSeaPassageChanging(ref value);

                    if (!Equals(Entity.IsSeaPassage, value))
                    {
                        Entity.IsSeaPassage = value;
                        AddConditionalIsDirty();
                        OnIsSeaPassageChanged();
                    }

                    RaisePropertyChanged(() => IsSeaPassage);
                }
            }
        }
        /// <summary>
        /// SpaId is used only in the sea passage navigation parameter.
        /// </summary>
        public string SpaId
        {
            get => Entity?.SpaId;

            set
            {
                if (Entity != null)
                {
                    OnSpaIdChanging(ref value);

                    if (!Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        OnSpaIdChanged();
                    }

                    RaisePropertyChanged(() => SpaId);
                }
            }
        }
        public string Position
        {
            get => Entity?.Position;

            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);

                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public bool? CrossIdl
        {
            get => Entity?.CrossIdl;

            set
            {
                if (Entity != null)
                {
                    OnCrossIdlChanging(ref value);

                    if (!Equals(Entity.CrossIdl, value))
                    {
                        Entity.CrossIdl = value;
                        AddConditionalIsDirty();
                        OnCrossIdlChanged();
                    }

                    RaisePropertyChanged(() => CrossIdl);
                }
            }
        }
        /// <summary>
        /// FromDate is the start of the port-call duration that SetTimeSpanForPortCall computes. It
        /// is needed together with ToDate, or TimeSailed is left untouched.
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;

            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);

                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public decimal? Course
        {
            get => Entity?.Course;

            set
            {
                if (Entity != null)
                {
                    OnCourseChanging(ref value);

                    if (!Equals(Entity.Course, value))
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
        /// For port events that have both dates, the constructor overwrites this value with the
        /// computed duration text. Sea passages and port events that lack a date keep the text that
        /// came with the entity.
        /// </summary>
        public string TimeSailed
        {
            get => Entity?.TimeSailed;

            set
            {
                if (Entity != null)
                {
                    OnTimeSailedChanging(ref value);

                    if (!Equals(Entity.TimeSailed, value))
                    {
                        Entity.TimeSailed = value;
                        AddConditionalIsDirty();
                        OnTimeSailedChanged();
                    }

                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }
        public string BreakTime
        {
            get => Entity?.BreakTime;

            set
            {
                if (Entity != null)
                {
                    OnBreakTimeChanging(ref value);

                    if (!Equals(Entity.BreakTime, value))
                    {
                        Entity.BreakTime = value;
                        AddConditionalIsDirty();
                        OnBreakTimeChanged();
                    }

                    RaisePropertyChanged(() => BreakTime);
                }
            }
        }
        public decimal? Distance
        {
            get => Entity?.Distance;

            set
            {
                if (Entity != null)
                {
                    OnDistanceChanging(ref value);

                    if (!Equals(Entity.Distance, value))
                    {
                        Entity.Distance = value;
                        AddConditionalIsDirty();
                        OnDistanceChanged();
                    }

                    RaisePropertyChanged(() => Distance);
                }
            }
        }
        /// <summary>
        /// PsfId goes only into the port event navigation parameter. The header lookup does not use
        /// it and sends a null PsfId instead.
        /// </summary>
        public string PsfId
        {
            get => Entity?.PsfId;

            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);

                    if (!Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }

                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        /// <summary>
        /// OnInitialised compares PpfId with the keys of four PortEventType values to decide
        /// whether a port call is still open. PpfId is also passed in the port event parameter.
        /// </summary>
        public string PpfId
        {
            get => Entity?.PpfId;

            set
            {
                if (Entity != null)
                {
                    OnPpfIdChanging(ref value);

                    if (!Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                        OnPpfIdChanged();
                    }

                    RaisePropertyChanged(() => PpfId);
                }
            }
        }
        /// <summary>
        /// A missing ToDate marks the four darting and callback port event types as incomplete and
        /// stops the duration from being computed.
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity?.ToDate;

            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);

                    if (!Equals(Entity.ToDate, value))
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
        /// EventName is passed only in the port event navigation parameter.
        /// </summary>
        public string EventName
        {
            get => Entity?.EventName;

            set
            {
                if (Entity != null)
                {
                    OnEventNameChanging(ref value);

                    if (!Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }

                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        public bool IsFuelConsumptionVerificationApplicable
        {
            get => Entity != null && Entity.IsFuelConsumptionVerificationApplicable;

            set
            {
                if (Entity != null)
                {
                    OnIsFuelConsumptionVerificationApplicableChanging(ref value);

                    if (!Equals(Entity.IsFuelConsumptionVerificationApplicable, value))
                    {
                        Entity.IsFuelConsumptionVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnIsFuelConsumptionVerificationApplicableChanged();
                    }

                    RaisePropertyChanged(() => IsFuelConsumptionVerificationApplicable);
                }
            }
        }
        public bool IsDigitalVerificationApplicable
        {
            get => Entity != null && Entity.IsDigitalVerificationApplicable;

            set
            {
                if (Entity != null)
                {
                    OnIsDigitalVerificationApplicableChanging(ref value);

                    if (!Equals(Entity.IsDigitalVerificationApplicable, value))
                    {
                        Entity.IsDigitalVerificationApplicable = value;
                        AddConditionalIsDirty();
                        OnIsDigitalVerificationApplicableChanged();
                    }

                    RaisePropertyChanged(() => IsDigitalVerificationApplicable);
                }
            }
        }
        public string ViewName
        {
            get => Entity?.ViewName;

            set
            {
                if (Entity != null)
                {
                    OnViewNameChanging(ref value);

                    if (!Equals(Entity.ViewName, value))
                    {
                        Entity.ViewName = value;
                        AddConditionalIsDirty();
                        OnViewNameChanged();
                    }

                    RaisePropertyChanged(() => ViewName);
                }
            }
        }
        public string FallbackViewName
        {
            get => Entity?.FallbackViewName;

            set
            {
                if (Entity != null)
                {
                    OnFallbackViewNameChanging(ref value);

                    if (!Equals(Entity.FallbackViewName, value))
                    {
                        Entity.FallbackViewName = value;
                        AddConditionalIsDirty();
                        OnFallbackViewNameChanged();
                    }

                    RaisePropertyChanged(() => FallbackViewName);
                }
            }
        }
        /// <summary>
        /// VerificationResponseId is sent as DvrId in the office remarks request. While it is
        /// blank, OpenOfficeRemarksDetails makes no request.
        /// </summary>
        public string VerificationResponseId
        {
            get => Entity?.VerificationResponseId;

            set
            {
                if (Entity != null)
                {
                    OnVerificationResponseIdChanging(ref value);

                    if (!Equals(Entity.VerificationResponseId, value))
                    {
                        Entity.VerificationResponseId = value;
                        AddConditionalIsDirty();
                        OnVerificationResponseIdChanged();
                    }

                    RaisePropertyChanged(() => VerificationResponseId);
                }
            }
        }
        public string DigitalVerificationId
        {
            get => Entity?.DigitalVerificationId;

            set
            {
                if (Entity != null)
                {
                    OnDigitalVerificationIdChanging(ref value);

                    if (!Equals(Entity.DigitalVerificationId, value))
                    {
                        Entity.DigitalVerificationId = value;
                        AddConditionalIsDirty();
                        OnDigitalVerificationIdChanged();
                    }

                    RaisePropertyChanged(() => DigitalVerificationId);
                }
            }
        }
        public bool IsVerificationOutsideRange
        {
            get => Entity != null && Entity.IsVerificationOutsideRange;

            set
            {
                if (Entity != null)
                {
                    OnIsVerificationOutsideRangeChanging(ref value);

                    if (!Equals(Entity.IsVerificationOutsideRange, value))
                    {
                        Entity.IsVerificationOutsideRange = value;
                        AddConditionalIsDirty();
                        OnIsVerificationOutsideRangeChanged();
                    }

                    RaisePropertyChanged(() => IsVerificationOutsideRange);
                }
            }
        }
        /// <summary>
        /// This property is paired with the hooks OnIsCrwNameVerifiedByChanging and
        /// OnIsCrwNameVerifiedByChanged, whose names carry an extra Is. The same holds for
        /// RankDescVerifiedBy and VerifiedOn below.
        /// </summary>
        public string CrwNameVerifiedBy
        {
            get => Entity?.CrwNameVerifiedBy;

            set
            {
                if (Entity != null)
                {
                    OnIsCrwNameVerifiedByChanging(ref value);

                    if (!Equals(Entity.CrwNameVerifiedBy, value))
                    {
                        Entity.CrwNameVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnIsCrwNameVerifiedByChanged();
                    }

                    RaisePropertyChanged(() => CrwNameVerifiedBy);
                }
            }
        }
        public string RankDescVerifiedBy
        {
            get => Entity?.RankDescVerifiedBy;

            set
            {
                if (Entity != null)
                {
                    OnIsRankDescVerifiedByChanging(ref value);

                    if (!Equals(Entity.RankDescVerifiedBy, value))
                    {
                        Entity.RankDescVerifiedBy = value;
                        AddConditionalIsDirty();
                        OnIsRankDescVerifiedByChanged();
                    }

                    RaisePropertyChanged(() => RankDescVerifiedBy);
                }
            }
        }
        public DateTime? VerifiedOn
        {
            get => Entity?.VerifiedOn;

            set
            {
                if (Entity != null)
                {
                    OnIsVerifiedOnChanging(ref value);

                    if (!Equals(Entity.VerifiedOn, value))
                    {
                        Entity.VerifiedOn = value;
                        AddConditionalIsDirty();
                        OnIsVerifiedOnChanged();
                    }

                    RaisePropertyChanged(() => VerifiedOn);
                }
            }
        }
        /// <summary>
        /// OnInitialised compares this status key with the AdditionalInformationRequired key to set
        /// ShowAdditionalInfoReqDetails. That comparison happens only at construction.
        /// </summary>
        public string PlkIdEventVerificationStatus
        {
            get => Entity?.PlkIdEventVerificationStatus;

            set
            {
                if (Entity != null)
                {
                    OnPlkIdEventVerificationStatusChanging(ref value);

                    if (!Equals(Entity.PlkIdEventVerificationStatus, value))
                    {
                        Entity.PlkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnPlkIdEventVerificationStatusChanged();
                    }

                    RaisePropertyChanged(() => PlkIdEventVerificationStatus);
                }
            }
        }
        public string EventVerificationStatus
        {
            get => Entity?.EventVerificationStatus;

            set
            {
                if (Entity != null)
                {
                    OnEventVerificationStatusChanging(ref value);

                    if (!Equals(Entity.EventVerificationStatus, value))
                    {
                        Entity.EventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnEventVerificationStatusChanged();
                    }

                    RaisePropertyChanged(() => EventVerificationStatus);
                }
            }
        }
        public decimal? TotalFuelConsumption
        {
            get => Entity?.TotalFuelConsumption;

            set
            {
                if (Entity != null)
                {
                    OnTotalFuelConsumptionChanging(ref value);

                    if (!Equals(Entity.TotalFuelConsumption, value))
                    {
                        Entity.TotalFuelConsumption = value;
                        AddConditionalIsDirty();
                        OnTotalFuelConsumptionChanged();
                    }

                    RaisePropertyChanged(() => TotalFuelConsumption);
                }
            }
        }
        /// <summary>
        /// EventViewName names the port event view that NavigateToDetailAsync opens. The sea
        /// passage branch does not use it.
        /// </summary>
        public string EventViewName
        {
            get => Entity?.EventViewName;

            set
            {
                if (Entity != null)
                {
                    OnEventViewNameChanging(ref value);

                    if (!Equals(Entity.EventViewName, value))
                    {
                        Entity.EventViewName = value;
                        AddConditionalIsDirty();
                        OnEventViewNameChanged();
                    }

                    RaisePropertyChanged(() => EventViewName);
                }
            }
        }
        public bool VesselAdditionalInfoReceived
        {
            get => Entity != null && Entity.VesselAdditionalInfoReceived;

            set
            {
                if (Entity != null)
                {
                    OnVesselAdditionalInfoReceivedChanging(ref value);

                    if (!Equals(Entity.VesselAdditionalInfoReceived, value))
                    {
                        Entity.VesselAdditionalInfoReceived = value;
                        AddConditionalIsDirty();
                        OnVesselAdditionalInfoReceivedChanged();
                    }

                    RaisePropertyChanged(() => VesselAdditionalInfoReceived);
                }
            }
        }
        /// <summary>
        /// If PsfIsIncompleteEvent is true, a port event is marked incomplete whatever its PpfId or
        /// ToDate. For sea passages it is ignored.
        /// </summary>
        public bool PsfIsIncompleteEvent
        {
            get => Entity != null && Entity.PsfIsIncompleteEvent;

            set
            {
                if (Entity != null)
                {
                    OnPsfIsIncompleteEventChanging(ref value);

                    if (!Equals(Entity.PsfIsIncompleteEvent, value))
                    {
                        Entity.PsfIsIncompleteEvent = value;
                        AddConditionalIsDirty();
                        OnPsfIsIncompleteEventChanged();
                    }

                    RaisePropertyChanged(() => PsfIsIncompleteEvent);
                }
            }
        }

        /// <summary>
        /// EventDetailsCollection is null when the entity has no event details. Each item is a full
        /// wrapper whose own constructor builds its own collection, so nested details form a tree
        /// of view models.
        /// </summary>
        private SpecialisedObservableCollection<VoyageDigitalVerificationResponseViewModel> _eventDetailsCollection;
        public SpecialisedObservableCollection<VoyageDigitalVerificationResponseViewModel> EventDetailsCollection
        {
            get => _eventDetailsCollection;
            set => Set(() => EventDetailsCollection, ref _eventDetailsCollection, value);
        }

        /// <summary>
        /// Cleanup empties this list in place before dropping it. Any other holder of the same list
        /// instance therefore sees an empty list.
        /// </summary>
        private List<ScaleGenericColumn> _columns;
        public List<ScaleGenericColumn> Columns
        {
            get => _columns;
            set => Set(() => Columns, ref _columns, value);
        }

        /// <summary>
        /// CharterDetails is filled by SetCharterDetails from the entity constructor. The
        /// empty-entity constructor never fills it.
        /// </summary>
        private string _charterDetails;
        public string CharterDetails
        {
            get => _charterDetails;
            set => Set(() => CharterDetails, ref _charterDetails, value);
        }

        /// <summary>
        /// PortDetails is set only by SetPortDetailsAsync, for port events, when the lookup returns
        /// data. The port navigation passes its Entity, or null if the value was never loaded.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;
        public PortActivityDetailsViewModel PortDetails
        {
            get => _portDetails;
            set => Set(() => PortDetails, ref _portDetails, value);
        }

        /// <summary>
        /// VesselHeaderDetail is set by SetVesselHeaderDetailsAsync for both event kinds. A later
        /// successful lookup replaces it.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }


        /// <summary>
        /// HeaderDates is passed unchanged in the port event parameter. Unlike PortDetails and
        /// VesselHeaderDetail, it is the raw response and not a wrapper.
        /// </summary>
        private PortCallHeaderDetail _headerDates;
        public PortCallHeaderDetail HeaderDates
        {
            get => _headerDates;
            set => Set(() => HeaderDates, ref _headerDates, value);
        }

        /// <summary>
        /// AttributeDetails is a copy of the entity's attribute list, made once at construction by
        /// InitializeAttributeDetails.
        /// </summary>
        private List<VoyageEventAttributeDetailsResponse> _attributeDetails;
        public List<VoyageEventAttributeDetailsResponse> AttributeDetails
        {
            get => _attributeDetails;
            set => Set(() => AttributeDetails, ref _attributeDetails, value);
        }

        /// <summary>
        /// OfficeRemarksDetails also works as the load-once marker: OpenOfficeRemarksDetails sends
        /// a request only while this is null.
        /// </summary>
        private DigitalVerificationOfficeRemarksDetailResponseViewModel _officeRemarksDetails;
        public DigitalVerificationOfficeRemarksDetailResponseViewModel OfficeRemarksDetails
        {
            get => _officeRemarksDetails;
            set => Set(() => OfficeRemarksDetails, ref _officeRemarksDetails, value);
        }

        /// <summary>
        /// This flag is derived once in OnInitialised from PlkIdEventVerificationStatus.
        /// </summary>
        private bool _showAdditionalInfoReqDetails;
        public bool ShowAdditionalInfoReqDetails
        {
            get => _showAdditionalInfoReqDetails;
            set => Set(() => ShowAdditionalInfoReqDetails, ref _showAdditionalInfoReqDetails, value);
        }

        /// <summary>
        /// This flag is derived once in OnInitialised and only for port events, so it is false for
        /// sea passages and for wrappers whose flag was never set.
        /// </summary>
        private bool _isPortCallEventInComplete;
        public bool IsPortCallEventInComplete
        {
            get => _isPortCallEventInComplete;
            set => Set(() => IsPortCallEventInComplete, ref _isPortCallEventInComplete, value);
        }

        private RelayCommand _navigateToDetailCommand;
        /// <summary>
        /// Each command is created on first access and then reused. Cleanup nulls this one and the
        /// office remarks command, so any access after cleanup creates a new command.
        /// </summary>
        public RelayCommand NavigateToDetailCommand => _navigateToDetailCommand ?? (_navigateToDetailCommand = new RelayCommand(NavigateToDetail));

        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewVoyageDetailsCommand => _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));

        private RelayCommand _viewCharterDetailsCommand;
        public RelayCommand ViewCharterDetailsCommand => _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails));

        private RelayCommand _openOfficeRemarksDetailsCommand;
        public RelayCommand OpenOfficeRemarksDetailsCommand => _openOfficeRemarksDetailsCommand ?? (_openOfficeRemarksDetailsCommand = new RelayCommand(OpenOfficeRemarksDetails));
        #endregion

        #region [Constructor]

        /// <summary>
        /// This constructor is for a new, empty entity. It runs OnCreated and OnInitialised but
        /// builds no child collection, attribute list, charter summary or port-call duration.
        /// </summary>
        public VoyageDigitalVerificationResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VoyageDigitalVerificationResponse(), context, true, isStartMarkingDirty, true)
        {
            // This constructor leaves _onEventVerified null, so a sea passage navigation from this
            // instance opens in view mode.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This wraps an existing entity. onEventVerified may be null, and that choice decides
        /// whether the sea passage detail opens read-only or editable.
        /// </summary>
        public VoyageDigitalVerificationResponseViewModel(VoyageDigitalVerificationResponse entity, INavigationContext context, bool isStartMarkingDirty, Action onEventVerified) : base(entity, context, false, isStartMarkingDirty, false)
        {
            _onEventVerified = onEventVerified;

            // OnInitialised reads entity values only, so it does not depend on the steps after it.
            // SetCharterDetails and SetTimeSpanForPortCall also depend only on the entity.
            OnInitialised();
            // Each child wrapper runs the same four steps against its own entity, with
            // isStartMarkingDirty false.
            InitialiseEventDetailsCollection();
            InitializeAttributeDetails();
            SetCharterDetails();
            SetTimeSpanForPortCall();
        }

        /// <summary>
        /// Both constructors call OnInitialised, and in the code shown it is the only place that
        /// sets ShowAdditionalInfoReqDetails and IsPortCallEventInComplete.
        /// </summary>
        private void OnInitialised()
        {
            // Drives whether the additional-information section is shown. It compares the status
            // key with the key of AdditionalInformationRequired.
            ShowAdditionalInfoReqDetails = PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(DigitalNoonEventVerificationStatus.AdditionalInformationRequired);

            // For example, a port event whose PpfId equals the Callback key and whose ToDate is
            // null is incomplete. The same event with a ToDate is complete, unless
            // PsfIsIncompleteEvent is true.
            if (!IsSeaPassage)
            {
                // A port event counts as incomplete when it is one of the four darting or callback
                // types and has no ToDate yet, or when PsfIsIncompleteEvent is set on its own. Sea
                // passages never get this flag, so IsPortCallEventInComplete stays false for them.
                IsPortCallEventInComplete = ((PpfId == EnumsHelper.GetKeyValue(PortEventType.MinorDarting)
                                                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.MajorDarting)
                                                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.Callback)
                                                    || PpfId == EnumsHelper.GetKeyValue(PortEventType.MinorDartingPortCallNotFound))
                                                    && !ToDate.HasValue)
                                                    || PsfIsIncompleteEvent;
            }
        }

        /// <summary>
        /// InitialiseEventDetailsCollection is only called from the entity constructor, so the null
        /// check matters only if it is called again.
        /// </summary>
        private void InitialiseEventDetailsCollection()
        {
            // The collection is only built once and only when details are present. With no
            // details, EventDetailsCollection stays null rather than becoming an empty collection.
            if (EventDetailsCollection == null && Entity != null && Entity.EventDetails != null && Entity.EventDetails.Any())
            {
                // Each child event is wrapped with the same verification callback, so opening a
                // child detail gets the same edit or view mode as its parent.
                EventDetailsCollection = new SpecialisedObservableCollection<VoyageDigitalVerificationResponseViewModel>(NavigationContext, Entity.EventDetails.Select(x => new VoyageDigitalVerificationResponseViewModel(x, NavigationContext, false, _onEventVerified)));
            }
        }

        private void SetTimeSpanForPortCall()
        {
            // TimeSailed is only replaced for port events that have both dates. Sea passages keep
            // the TimeSailed value that came with the entity.
            if (!IsSeaPassage && FromDate.HasValue && ToDate.HasValue)
            {
                // Subtracting two DateTime? values gives a TimeSpan?, and here it has a value
                // because both dates were checked. If ToDate is earlier than FromDate the span is
                // negative: 10:00 to 09:00 on the same day becomes "-01:00:00".
                var timespan = ToDate - FromDate;

                if (timespan.HasValue)
                {
                    // The TimeSpan is turned into its default text form,
                    // days.hours:minutes:seconds. For example, FromDate 01 10:00 and ToDate 03
                    // 14:30 give "2.04:30:00". This writes into Entity directly and skips the
                    // TimeSailed setter, so the change does not mark the wrapper dirty.
                    Entity.TimeSailed = Convert.ToString(timespan);
                    // The notification is raised by hand because the setter was bypassed, so
                    // bindings to TimeSailed still update.
                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }

        /// <summary>
        /// Builds "Charter/ChtVessel/ChtType/ChtNum/ChtVoyage" and leaves out any blank part. For
        /// example, Charter "TC", ChtType "Spot" and ChtVoyage "12" give "TC/Spot/12". A blank or
        /// null Charter still gets the other parts appended after a leading "/".
        /// </summary>
        private void SetCharterDetails()
        {
            // If all four parts are blank, CharterDetails is exactly Charter, including a null or
            // whitespace value. Each step assigns through the property setter, so one build can
            // raise several change notifications.
            CharterDetails = Charter;

            if (!string.IsNullOrWhiteSpace(ChtVessel))
            {
                CharterDetails = CharterDetails + "/" + ChtVessel;
            }

            if (!string.IsNullOrWhiteSpace(ChtType))
            {
                CharterDetails = CharterDetails + "/" + ChtType;
            }

            if (!string.IsNullOrWhiteSpace(ChtNum))
            {
                CharterDetails = CharterDetails + "/" + ChtNum;
            }

            if (!string.IsNullOrWhiteSpace(ChtVoyage))
            {
                CharterDetails = CharterDetails + "/" + ChtVoyage;
            }
        }
        #endregion

        #region [Command Actions]

        /// <summary>
        /// NavigateToDetail is async void so it fits the parameterless action that RelayCommand
        /// takes. All the work happens in NavigateToDetailAsync.
        /// </summary>
        private async void NavigateToDetail()
        {
            await NavigateToDetailAsync();
        }

        private async Task NavigateToDetailAsync()
        {
            // Without a vessel id, no parameters are fetched and no navigation happens.
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                // The header, vessel and port lookups must finish before the parameters are built,
                // because the parameters read VesselHeaderDetail, PortDetails and HeaderDates. If
                // a lookup is cancelled, those properties keep their earlier values, which may be
                // null.
                await FillParameter();

                // The sea passage branch needs only VesselHeaderDetail from the lookups.
                // FillParameter does not fetch header dates or port details for sea passages.
                if (IsSeaPassage)
                {
                    // IsDigitalVerificationSelected and CanEditConsumption are always true here.
                    // Only the edit, view and save settings change with _onEventVerified.
                    var param = new VoyageListParameter
                    {
                        VesselId = VesId,
                        PosId = PosId,
                        SpaId = SpaId,
                        VesselDetail = VesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        PlaId = PlaId,
                        IsViewMode = _onEventVerified == null,
                        CanEditView = _onEventVerified != null,
                        EospDate = ActivityEndDate,
                        CanEditEventAfterVerification = _onEventVerified != null,
                        OnSaveAction = _onEventVerified,
                        IsDigitalVerificationSelected = true,
                        CanEditConsumption = true
                    };

                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {
                    // The port event view always opens with IsViewMode true and no save action,
                    // whether or not a verification callback was given.
                    var param = new VoyageListParameter
                    {
                        PosId = PosId,
                        VesselId = VesId,
                        PsfId = PsfId,
                        PpfId = PpfId,
                        EventName = EventName,
                        PortDetails = PortDetails?.Entity,
                        VesselDetail = VesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        HeaderDates = HeaderDates,
                        IsViewMode = true
                    };

                    // EventViewName picks which port event view is opened.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, param);
                }
            }
        }

        /// <summary>
        /// FillVoyageActivity builds a new report on each navigation, with PosId as ActivityId. It
        /// reads only entity-backed properties, so it does not depend on the lookups.
        /// </summary>
        private VoyageActivityReport FillVoyageActivity()
        {
            return new VoyageActivityReport
            {
                ChtId = ChtId,
                VoyId = VoyId,
                ActivityId = PosId,
                IsVesselLoadedFlag = IsVesselLoadedFlag
            };
        }

        /// <summary>
        /// Any earlier token is released before a new one is taken, so a repeated navigation
        /// replaces the lookups that are still pending. The busy count is always decremented in
        /// finally, even if a lookup fails.
        /// </summary>
        private async Task FillParameter()
        {
            // The busy count is raised before the try, so it is raised exactly once for the
            // decrement in finally.
            AddIsBusy();

            try
            {
                // Releasing the previous token first cancels lookups from an earlier navigation or
                // remarks load that are still running.
                ReleaseCurrentCancelationToken();

                // One token is shared by all three lookups, so a later release cancels all of them
                // together.
                var token = GetCurrentCancellationToken();

                // The three lookups run in parallel. Each one catches its own cancellation, so a
                // cancelled lookup does not stop the others.
                await Task.WhenAll(SetHeaderDetailsAsync(PosId, token), SetVesselHeaderDetailsAsync(VesId, token), SetPortDetailsAsync(PosId, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                // If a lookup throws anything other than a cancellation, the exception leaves
                // FillParameter after the busy count is lowered, and NavigateToDetailAsync then
                // does not navigate.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// posId is the wrapper's own PosId. The method returns at once for sea passages or a blank
        /// id and leaves HeaderDates unchanged.
        /// </summary>
        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            // Header dates only apply to port events with a position id. Sea passages leave
            // HeaderDates unchanged.
            if (!IsSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                PortCallHeaderDetail response = null;

                try
                {
                    // The request sends a null PsfId, so the header is looked up by position id
                    // alone.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest()
                    {
                        PosId = posId,
                        PsfId = null
                    }, token);
                }
                catch (OperationCanceledException) { }

                // A null or cancelled response leaves any HeaderDates already loaded in place.
                if (response != null)
                {
                    this.HeaderDates = response;
                }
            }
        }

        /// <summary>
        /// This lookup runs for both event kinds. The caller has already checked that vesselId is
        /// not blank.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            VesselPreview response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
            }
            catch (OperationCanceledException) { }

            // If the lookup returns nothing, VesselHeaderDetail keeps its previous value, and the
            // sea passage parameter then passes a null VesselDetail.
            if (response != null)
            {
                // Each successful lookup wraps the response in a new VesselPreviewViewModel, which
                // replaces the previous one.
                VesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);
            }
        }


        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            // Port activity details are only fetched for port events.
            if (!IsSeaPassage)
            {
                EvraTo.Contracts.Custom.VoyageReporting.PortActivityDetails response = null;

                try
                {
                    // The selected port call is looked up by the position id alone.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException) { }

                if (response != null)
                {
                    // PortDetails is replaced only when a response arrives. A cancelled or empty
                    // lookup keeps the previous wrapper.
                    PortDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }

        private void InitializeAttributeDetails()
        {
            // With no entity, a null list or an empty list, AttributeDetails stays null.
            if (Entity != null && Entity.AttributeDetails != null && Entity.AttributeDetails.Any())
            {
                // The list is copied, so later changes to AttributeDetails do not change
                // Entity.AttributeDetails. When there are no attributes, the property stays null.
                AttributeDetails = new List<VoyageEventAttributeDetailsResponse>(Entity.AttributeDetails);
            }
        }

        /// <summary>
        /// ViewCharterDetails passes VesId, ChtId and ID without checking them, and looks up the
        /// security key each time the command runs.
        /// </summary>
        private void ViewCharterDetails()
        {
            // The permission passed to the charter view comes from the module security key for
            // this feature.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, ChtId, ID, VMService.ModuleService.GetSecurityKey("VoyageReporting", "FBD6EDD5-10A1-4366-B747-6B83D8172DFD").Permission);
        }

        private void ViewVoyageDetails()
        {
            // The voyage view always opens with CanEditView false, with VoyId as the voyage and
            // this wrapper's ID as ParentId.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter()
            {
                VoyageId = VoyId,
                VesselId = VesId,
                ParentId = ID,
                CanEditView = false
            });
        }

        private void OpenOfficeRemarksDetails()
        {
            // Remarks are fetched only once. After a successful load, later opens reuse
            // OfficeRemarksDetails and make no new request. A failed or cancelled load leaves the
            // property null, so the next open tries again.
            if (OfficeRemarksDetails == null)
            {
                // Both the vessel id and the verification response id are needed for the request.
                if (!string.IsNullOrWhiteSpace(VesId) && !string.IsNullOrWhiteSpace(VerificationResponseId))
                {
                    // This releases the same shared token that FillParameter uses, so opening
                    // remarks cancels any navigation lookups still pending, and the reverse is
                    // also true.
                    ReleaseCurrentCancelationToken();
                    // A new token is created here instead of reading the current one, and only the
                    // remarks request uses it.
                    var token = CreateCurrentCancelationToken();
                    // The call is fire-and-forget. Exceptions other than cancellation are not
                    // observed here.
                    _ = GetOfficeRemarksDetailsAsync(token);
                }
            }
        }

        private async Task GetOfficeRemarksDetailsAsync(CancellationToken token)
        {
            DigitalVerificationOfficeRemarksDetailResponse response = null;
            // The busy count covers only the request. RemoveIsBusy runs in finally, before the
            // response is wrapped.
            AddIsBusy();

            try
            {
                // The request is keyed by vessel and verification response id.
                // VerificationResponseId is sent as DvrId.
                var request = new DigitalVerificationOfficeRemarksDetailRequest()
                {
                    VesselId = VesId,
                    DvrId = VerificationResponseId,
                };

                response = await VMService.DataService.SSMarineVoyageReportingAPI.GetDigitalVerificationOfficeRemarksDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null)
            {
                // Once this is set, OpenOfficeRemarksDetails makes no further requests for this
                // wrapper.
                OfficeRemarksDetails = new DigitalVerificationOfficeRemarksDetailResponseViewModel(response, NavigationContext);
            }
        }
        #endregion

        #region [Cleanup Voyage Digital Verification ViewModel]
        /// <summary>
        /// The child event view models and the office remarks view model get their own cleanup. The
        /// other references are only dropped. The charter and voyage commands are not reset here.
        /// </summary>
        public override void Cleanup()
        {
            // The child wrappers are cleaned up through the collection's Cleanup, which runs
            // before the reference is dropped.
            if (_eventDetailsCollection != null)
            {
                // Child view models hold the same callback, so they are cleaned up before the
                // reference is dropped.
                _eventDetailsCollection.Cleanup();
                _eventDetailsCollection = null;
            }

            if (_columns != null)
            {
                _columns.Clear();
                _columns = null;
            }

            // These fields are cleared directly instead of through Set, so no PropertyChanged is
            // raised for HeaderDates, VesselHeaderDetail, PortDetails or AttributeDetails during
            // cleanup.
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

            if (_attributeDetails != null)
            {
                _attributeDetails = null;
            }

            if (_officeRemarksDetails != null)
            {
                // The remarks wrapper is cleaned up before it is dropped, so a later open would
                // load the remarks again.
                _officeRemarksDetails.Cleanup();
                _officeRemarksDetails = null;
            }

            _openOfficeRemarksDetailsCommand = null;
            _navigateToDetailCommand = null;
            // The base cleanup runs last, after every child and owned wrapper has been torn down.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// These partial hooks are called by the setters above. A hook with no implementing
        /// declaration has no effect when called. The Changing hooks take the value by reference,
        /// so an implementation can rewrite a value before it is compared and stored.
        /// </summary>
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromPortCountryCodeChanging(ref string value);
        partial void OnFromPortCountryCodeChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToPortCountryCodeChanging(ref string value);
        partial void OnToPortCountryCodeChanged();
        partial void OnActivityStartDateChanging(ref DateTime? value);
        partial void OnActivityStartDateChanged();
        partial void OnActivityEndDateChanging(ref DateTime? value);
        partial void OnActivityEndDateChanged();
        partial void OnPortAlertAddedChanging(ref bool? value);
        partial void OnPortAlertAddedChanged();
        partial void OnToPortAlertAddedChanging(ref bool? value);
        partial void OnToPortAlertAddedChanged();
        partial void OnFromStatusChanging(ref string value);
        partial void OnFromStatusChanged();
        partial void OnVoyNumberChanging(ref string value);
        partial void OnVoyNumberChanged();
        partial void OnChtVesselChanging(ref string value);
        partial void OnChtVesselChanged();
        partial void OnChtTypeChanging(ref string value);
        partial void OnChtTypeChanged();
        partial void OnChtNumChanging(ref string value);
        partial void OnChtNumChanged();
        partial void OnChtVoyageChanging(ref string value);
        partial void OnChtVoyageChanged();
        partial void OnToStatusChanging(ref string value);
        partial void OnToStatusChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnCharterChanging(ref string value);
        partial void OnCharterChanged();
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnTradeTypeChanging(ref string value);
        partial void OnTradeTypeChanged();
        partial void OnActivityDescriptionChanging(ref string value);
        partial void OnActivityDescriptionChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnIsVesselLoadedFlagChanging(ref bool value);
        partial void OnIsVesselLoadedFlagChanged();
        partial void OnIsSeaPassageChanging(ref bool value);
        partial void OnIsSeaPassageChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnCrossIdlChanging(ref bool? value);
        partial void OnCrossIdlChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnCourseChanging(ref decimal? value);
        partial void OnCourseChanged();
        partial void OnTimeSailedChanging(ref string value);
        partial void OnTimeSailedChanged();
        partial void OnBreakTimeChanging(ref string value);
        partial void OnBreakTimeChanged();
        partial void OnDistanceChanging(ref decimal? value);
        partial void OnDistanceChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnPpfIdChanging(ref string value);
        partial void OnPpfIdChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged();
        partial void OnIsFuelConsumptionVerificationApplicableChanging(ref bool value);
        partial void OnIsFuelConsumptionVerificationApplicableChanged();
        partial void OnIsDigitalVerificationApplicableChanging(ref bool value);
        partial void OnIsDigitalVerificationApplicableChanged();
        partial void OnViewNameChanging(ref string value);
        partial void OnViewNameChanged();
        partial void OnFallbackViewNameChanging(ref string value);
        partial void OnFallbackViewNameChanged();
        partial void OnVerificationResponseIdChanging(ref string value);
        partial void OnVerificationResponseIdChanged();
        partial void OnDigitalVerificationIdChanging(ref string value);
        partial void OnDigitalVerificationIdChanged();
        partial void OnIsVerificationOutsideRangeChanging(ref bool value);
        partial void OnIsVerificationOutsideRangeChanged();
        /// <summary>
        /// Despite the Is prefix, these six hooks belong to the CrwNameVerifiedBy,
        /// RankDescVerifiedBy and VerifiedOn properties.
        /// </summary>
        partial void OnIsCrwNameVerifiedByChanging(ref string value);
        partial void OnIsCrwNameVerifiedByChanged();
        partial void OnIsRankDescVerifiedByChanging(ref string value);
        partial void OnIsRankDescVerifiedByChanged();
        partial void OnIsVerifiedOnChanging(ref DateTime? value);
        partial void OnIsVerifiedOnChanged();
        partial void OnPlkIdEventVerificationStatusChanging(ref string value);
        partial void OnPlkIdEventVerificationStatusChanged();
        partial void OnEventVerificationStatusChanging(ref string value);
        partial void OnEventVerificationStatusChanged();
        partial void OnTotalFuelConsumptionChanging(ref decimal? value);
        partial void OnTotalFuelConsumptionChanged();
        partial void OnEventViewNameChanging(ref string value);
        partial void OnEventViewNameChanged();
        partial void OnVesselAdditionalInfoReceivedChanging(ref bool value);
        partial void OnVesselAdditionalInfoReceivedChanged();
        partial void OnPsfIsIncompleteEventChanging(ref bool value);
        partial void OnPsfIsIncompleteEventChanged();
    }
}
