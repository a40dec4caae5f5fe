/*
 * Wraps one AwaitingEventVerificationOfficeApprovalResponse row as a bindable view model and turns
 * its fields into navigation parameters for the voyage reporting, port services, vessel and
 * verification screens. Each property reads through to Entity. On set, it runs a ref hook, writes
 * only a differing value, calls AddConditionalIsDirty and a changed hook, then raises
 * notification. Lazily built RelayCommands call private methods that copy property values into a
 * VoyageListParameter or a dictionary and pass it to VMService.ModuleNavigationService. Only the
 * event-detail path loads data first: it fills three private fields in parallel, then picks a sea
 * passage or a port view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using PortActivityDetails = EvraTo.Contracts.Custom.VoyageReporting.PortActivityDetails;
using PortCallHeaderDetail = EvraTo.Contracts.Custom.VoyageReporting.PortCallHeaderDetail;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial class AwaitingEventVerificationOfficeApprovalResponseViewModel : BaseEntityWrapper<AwaitingEventVerificationOfficeApprovalResponse>
    {
        #region Private Member
        /// <summary>
        /// Port call details for the port event view, filled by SetPortDetailsAsync only for rows
        /// that are not sea passages. The PortDetails property also exposes it, and Cleanup cleans
        /// it up and clears it.
        /// </summary>
        private PortActivityDetailsViewModel _portDetails;

        /// <summary>
        /// Vessel preview built by SetVesselHeaderDetailsAsync. Its Entity becomes VesselDetail in
        /// both branches of NavigateToEventDetailAsync, so VesselDetail stays null there until a
        /// fetch has returned a preview.
        /// </summary>
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Header dates for the port event view, set by SetHeaderDetailsAsync. It is a plain
        /// contract object with no child view model behind it, so Cleanup only drops the reference.
        /// </summary>
        private PortCallHeaderDetail _portCallHeaderDetail;

        /// <summary>
        /// Command backing fields start null and are created on the first read of the matching
        /// public property. Cleanup sets them back to null, so a read after cleanup builds a fresh
        /// command.
        /// </summary>
        RelayCommand _openPortServicesCommand;
        RelayCommand _openToPortServicesCommand;
        RelayCommand _viewVoyageDetailsCommand;
        RelayCommand _navigateToEventDetailCommand;
        RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        RelayCommand _navigateVesselCommand;
        RelayCommand _viewVerificationCommand;
        RelayCommand _viewVerificationWithEngineStepDetailCommand;
        #endregion

        #region Getter Setter
        /// <summary>
        /// PosId is the key most paths here use: the PosIdList of the from-port dialog, the header
        /// and port detail fetches, both event view parameters, the verification dialogs, and the
        /// ActivityId built by FillVoyageActivity.
        /// </summary>
        public string PosId
        {
            // With no Entity, every getter in this class returns the type default: null for
            // strings and nullable types, false for bool and 0 for int.
            get
            {
                return Entity != null ? Entity.PosId : default;
            }
            // When Entity is null, the setter drops the value silently: no hook runs, no dirty
            // step is taken and no notification is raised.
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so it can rewrite it before the
                    // comparison. The value compared and stored is the rewritten one, not the one
                    // the caller passed.
                    OnPosIdChanging(ref value);
                    // Only a real change writes to Entity and calls AddConditionalIsDirty and the
                    // changed hook. object.Equals compares strings by text, ordinally, so
                    // assigning the same text again counts as no change.
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    // This is raised even when the value was unchanged, as long as Entity exists,
                    // so bound controls are told about every assignment.
                    RaisePropertyChanged(() => PosId);

                }
            }
        }
        /// <summary>
        /// A null, empty or whitespace VesId makes NavigateToEventDetailAsync and NavigateVessel do
        /// nothing. Otherwise it is the vessel key for every dialog, the preview fetch and the
        /// voyage details screen.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity != null ? Entity.VesId : default;
            }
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
        /// Read only by NavigateVoyageReportWithAutoOpen, where it becomes the Name of a
        /// VesselPreview built locally with VesId rather than one fetched from the service.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
            }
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
        public string TechnicalOffice
        {
            get
            {
                return Entity != null ? Entity.TechnicalOffice : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnTechnicalOfficeChanging(ref value);
                    if (!object.Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        AddConditionalIsDirty();
                        OnTechnicalOfficeChanged();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);

                }
            }
        }
        /// <summary>
        /// Sent as SpaId in the sea passage event view and in every verification dialog, but not in
        /// the port event branch.
        /// </summary>
        public string SpaId
        {
            get
            {
                return Entity != null ? Entity.SpaId : default;
            }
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
        /// Sent as PlaId only in the sea passage branch of NavigateToEventDetailAsync.
        /// NavigateVoyageReportWithAutoOpen fills the parameter's PlaId from ActivityTypeId instead
        /// of from this property.
        /// </summary>
        public string PlaId
        {
            get
            {
                return Entity != null ? Entity.PlaId : default;
            }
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
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : default;
            }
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
        /// For bool properties, object.Equals compares the two boxed values by value. Assigning the
        /// current flag again skips AddConditionalIsDirty but still raises notification.
        /// </summary>
        public bool CrossIdl
        {
            get
            {
                return Entity != null ? Entity.CrossIdl : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrossIdlChanging(ref value);
                    if (!object.Equals(Entity.CrossIdl, value))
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
        /// Nullable dates compare through object.Equals: null equals null, and two DateTime values
        /// with equal ticks are equal even when their Kind differs. Changing only the Kind is
        /// therefore not a change and is not written to Entity.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity != null ? Entity.FromDate : default;
            }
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
        /// decimal equality is by numeric value. Replacing 12.5 with 12.50 counts as unchanged, so
        /// Entity keeps the old scale and no dirty step is taken.
        /// </summary>
        public decimal? Course
        {
            get
            {
                return Entity != null ? Entity.Course : default;
            }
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
        /// Held as text rather than as a time type. Comparison is ordinal string equality, so
        /// "1:05" and "01:05" are different values, and the second assignment marks the row.
        /// </summary>
        public string TimeSailed
        {
            get
            {
                return Entity != null ? Entity.TimeSailed : default;
            }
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
        /// <summary>
        /// Like TimeSailed, this is a string, so a difference only in case or spacing still counts
        /// as a change.
        /// </summary>
        public string BreakTime
        {
            get
            {
                return Entity != null ? Entity.BreakTime : default;
            }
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
        /// <summary>
        /// For a nullable decimal, null and 0 are different: object.Equals is false when exactly
        /// one side is null, so moving from null to 0 writes to Entity and takes the dirty step.
        /// </summary>
        public decimal? TotalDistance
        {
            get
            {
                return Entity != null ? Entity.TotalDistance : default;
            }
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
        public decimal? Speed
        {
            get
            {
                return Entity != null ? Entity.Speed : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpeedChanging(ref value);
                    if (!object.Equals(Entity.Speed, value))
                    {
                        Entity.Speed = value;
                        AddConditionalIsDirty();
                        OnSpeedChanged();
                    }
                    RaisePropertyChanged(() => Speed);

                }
            }
        }
        /// <summary>
        /// Sent as PsfId to the port event view and to both fuel-consumption verification dialogs.
        /// SetHeaderDetailsAsync asks for the header with PsfId null rather than this value.
        /// </summary>
        public string PsfId
        {
            get
            {
                return Entity != null ? Entity.PsfId : default;
            }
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
        /// <summary>
        /// Carried into every verification dialog parameter: both fuel-consumption dialogs and the
        /// digital verification dialog.
        /// </summary>
        public string DvrId
        {
            get
            {
                return Entity != null ? Entity.DvrId : default;
            }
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
        /// Used only by the port branch of NavigateToEventDetailAsync. The sea passage branch does
        /// not pass it.
        /// </summary>
        public string PpfId
        {
            get
            {
                return Entity != null ? Entity.PpfId : default;
            }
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
        public DateTime? ToDate
        {
            get
            {
                return Entity != null ? Entity.ToDate : default;
            }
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
        /// Passed as EventName only to the port event view.
        /// </summary>
        public string EventName
        {
            get
            {
                return Entity != null ? Entity.EventName : default;
            }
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
        /// Gate for ViewVerification and ViewVerificationWithEngineStepDetail: when false, both
        /// commands execute but open nothing. NavigateToSeaPassageDialog passes it on as a
        /// parameter instead of checking it.
        /// </summary>
        public bool IsFuelConsumptionVerificationApplicable
        {
            get
            {
                return Entity != null ? Entity.IsFuelConsumptionVerificationApplicable : default;
            }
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
        public bool IsDigitalVerificationApplicable
        {
            get
            {
                return Entity != null ? Entity.IsDigitalVerificationApplicable : default;
            }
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
        /// Chooses the branch in NavigateToEventDetailAsync and in each verification dialog method.
        /// It also stops SetHeaderDetailsAsync and SetPortDetailsAsync from calling the service
        /// when true, so read it before FillParameter runs.
        /// </summary>
        public bool IsSeaPassage
        {
            get
            {
                return Entity != null ? Entity.IsSeaPassage : default;
            }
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
        public string ActivityName
        {
            get
            {
                return Entity != null ? Entity.ActivityName : default;
            }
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
        public string FromPortName
        {
            get
            {
                return Entity != null ? Entity.FromPortName : default;
            }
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
        public string FromPortCountryCode
        {
            get
            {
                return Entity != null ? Entity.FromPortCountryCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnFromPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.FromPortCountryCode, value))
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
            get
            {
                return Entity != null ? Entity.ToPortName : default;
            }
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
        public string ToPortCountryCode
        {
            get
            {
                return Entity != null ? Entity.ToPortCountryCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnToPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.ToPortCountryCode, value))
                    {
                        Entity.ToPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnToPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => ToPortCountryCode);

                }
            }
        }
        /// <summary>
        /// Start of the filter window in NavigateVoyageReportWithAutoOpen. When null, the filter
        /// start is null, and the filter end is also null unless ActivityEndDate is set.
        /// </summary>
        public DateTime? ActivityStartDate
        {
            get
            {
                return Entity != null ? Entity.ActivityStartDate : default;
            }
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
        /// <summary>
        /// Preferred source for the filter end in NavigateVoyageReportWithAutoOpen. When null, the
        /// end is taken from ActivityStartDate instead.
        /// </summary>
        public DateTime? ActivityEndDate
        {
            get
            {
                return Entity != null ? Entity.ActivityEndDate : default;
            }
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
        /// Voyage key for ViewVoyageDetails, and the VoyId of the report object built by
        /// FillVoyageActivity.
        /// </summary>
        public string VoyId
        {
            get
            {
                return Entity != null ? Entity.VoyId : default;
            }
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
        public string VoyNumber
        {
            get
            {
                return Entity != null ? Entity.VoyNumber : default;
            }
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
        /// <summary>
        /// Dialog view name for both fuel-consumption verification paths, and for the digital
        /// verification dialog when EnhancedNoonReportID is set.
        /// </summary>
        public string ViewName
        {
            get
            {
                return Entity != null ? Entity.ViewName : default;
            }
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
        /// <summary>
        /// Used instead of ViewName by NavigateToSeaPassageDialog when EnhancedNoonReportID is
        /// null, empty or whitespace.
        /// </summary>
        public string FallbackViewName
        {
            get
            {
                return Entity != null ? Entity.FallbackViewName : default;
            }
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
        /// <summary>
        /// Only whether it is blank matters here: it chooses between ViewName and FallbackViewName
        /// in NavigateToSeaPassageDialog.
        /// </summary>
        public string EnhancedNoonReportID
        {
            get
            {
                return Entity != null ? Entity.EnhancedNoonReportID : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnEnhancedNoonReportIDChanging(ref value);
                    if (!object.Equals(Entity.EnhancedNoonReportID, value))
                    {
                        Entity.EnhancedNoonReportID = value;
                        AddConditionalIsDirty();
                        OnEnhancedNoonReportIDChanged();
                    }
                    RaisePropertyChanged(() => EnhancedNoonReportID);

                }
            }
        }
        /// <summary>
        /// Assigning null over a value, or a value over null, is a change, because object.Equals is
        /// false when exactly one side is null.
        /// </summary>
        public decimal? TotalFuelConsumption
        {
            get
            {
                return Entity != null ? Entity.TotalFuelConsumption : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnTotalFuelConsumptionChanging(ref value);
                    if (!object.Equals(Entity.TotalFuelConsumption, value))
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
        /// int values compare by value after boxing. A zero here looks the same as what the getter
        /// reports when there is no Entity at all.
        /// </summary>
        public int NavigationSynopsisCount
        {
            get
            {
                return Entity != null ? Entity.NavigationSynopsisCount : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnNavigationSynopsisCountChanging(ref value);
                    if (!object.Equals(Entity.NavigationSynopsisCount, value))
                    {
                        Entity.NavigationSynopsisCount = value;
                        AddConditionalIsDirty();
                        OnNavigationSynopsisCountChanged();
                    }
                    RaisePropertyChanged(() => NavigationSynopsisCount);

                }
            }
        }
        public int EngineSynopsisCount
        {
            get
            {
                return Entity != null ? Entity.EngineSynopsisCount : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnEngineSynopsisCountChanging(ref value);
                    if (!object.Equals(Entity.EngineSynopsisCount, value))
                    {
                        Entity.EngineSynopsisCount = value;
                        AddConditionalIsDirty();
                        OnEngineSynopsisCountChanged();
                    }
                    RaisePropertyChanged(() => EngineSynopsisCount);

                }
            }
        }
        public bool IsSpeedOutsideRange
        {
            get
            {
                return Entity != null ? Entity.IsSpeedOutsideRange : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsSpeedOutsideRangeChanging(ref value);
                    if (!object.Equals(Entity.IsSpeedOutsideRange, value))
                    {
                        Entity.IsSpeedOutsideRange = value;
                        AddConditionalIsDirty();
                        OnIsSpeedOutsideRangeChanged();
                    }
                    RaisePropertyChanged(() => IsSpeedOutsideRange);

                }
            }
        }
        public bool IsDistanceOutsideRange
        {
            get
            {
                return Entity != null ? Entity.IsDistanceOutsideRange : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDistanceOutsideRangeChanging(ref value);
                    if (!object.Equals(Entity.IsDistanceOutsideRange, value))
                    {
                        Entity.IsDistanceOutsideRange = value;
                        AddConditionalIsDirty();
                        OnIsDistanceOutsideRangeChanged();
                    }
                    RaisePropertyChanged(() => IsDistanceOutsideRange);

                }
            }
        }
        public bool IsConsumptionOutsideRange
        {
            get
            {
                return Entity != null ? Entity.IsConsumptionOutsideRange : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsConsumptionOutsideRangeChanging(ref value);
                    if (!object.Equals(Entity.IsConsumptionOutsideRange, value))
                    {
                        Entity.IsConsumptionOutsideRange = value;
                        AddConditionalIsDirty();
                        OnIsConsumptionOutsideRangeChanged();
                    }
                    RaisePropertyChanged(() => IsConsumptionOutsideRange);

                }
            }
        }
        public string OutsideRangeAttributes
        {
            get
            {
                return Entity != null ? Entity.OutsideRangeAttributes : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnOutsideRangeAttributesChanging(ref value);
                    if (!object.Equals(Entity.OutsideRangeAttributes, value))
                    {
                        Entity.OutsideRangeAttributes = value;
                        AddConditionalIsDirty();
                        OnOutsideRangeAttributesChanged();
                    }
                    RaisePropertyChanged(() => OutsideRangeAttributes);

                }
            }
        }
        public int TotalRecords
        {
            get
            {
                return Entity != null ? Entity.TotalRecords : default;
            }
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
        /// <summary>
        /// View name passed to NavigateToPortEventView. The sea passage branch navigates to its
        /// noon report view without it.
        /// </summary>
        public string EventViewName
        {
            get
            {
                return Entity != null ? Entity.EventViewName : default;
            }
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
        /// Sent as StatusId to every verification dialog. EventVerificationStatus below is a
        /// separate value and is not put into any parameter here.
        /// </summary>
        public string PlkIdEventVerificationStatus
        {
            get
            {
                return Entity != null ? Entity.PlkIdEventVerificationStatus : default;
            }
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
        public string EventVerificationStatus
        {
            get
            {
                return Entity != null ? Entity.EventVerificationStatus : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnEventVerificationStatusChanging(ref value);
                    if (!object.Equals(Entity.EventVerificationStatus, value))
                    {
                        Entity.EventVerificationStatus = value;
                        AddConditionalIsDirty();
                        OnEventVerificationStatusChanged();
                    }
                    RaisePropertyChanged(() => EventVerificationStatus);

                }
            }
        }
        public int ReopenCount
        {
            get
            {
                return Entity != null ? Entity.ReopenCount : default;
            }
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
        public bool VesselAdditionalInfoReceived
        {
            get
            {
                return Entity != null ? Entity.VesselAdditionalInfoReceived : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselAdditionalInfoReceivedChanging(ref value);
                    if (!object.Equals(Entity.VesselAdditionalInfoReceived, value))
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
        /// Port key for OpenPortServices. PortAlertAdded, CompanyPortMapped, PortAgentMapped and
        /// PortServiceMapped become that dialog's tab flags.
        /// </summary>
        public string FromPortId
        {
            get
            {
                return Entity != null ? Entity.FromPortId : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnFromPortIdChanging(ref value);
                    if (!object.Equals(Entity.FromPortId, value))
                    {
                        Entity.FromPortId = value;
                        AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => FromPortId);

                }
            }
        }
        /// <summary>
        /// Becomes HasAlertTab for the departure-side dialog.
        /// </summary>
        public bool PortAlertAdded
        {
            get
            {
                return Entity != null ? Entity.PortAlertAdded : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => PortAlertAdded);

                }
            }
        }
        /// <summary>
        /// Becomes HasCompaniesTab for the departure-side dialog only. The arrival-side dictionary
        /// has no such key.
        /// </summary>
        public bool CompanyPortMapped
        {
            get
            {
                return Entity != null ? Entity.CompanyPortMapped : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyPortMappedChanging(ref value);
                    if (!object.Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        AddConditionalIsDirty();
                        OnCompanyPortMappedChanged();
                    }
                    RaisePropertyChanged(() => CompanyPortMapped);

                }
            }
        }
        /// <summary>
        /// Becomes HasAgentTab, again only for the departure-side dialog.
        /// </summary>
        public bool PortAgentMapped
        {
            get
            {
                return Entity != null ? Entity.PortAgentMapped : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnPortAgentMappedChanging(ref value);
                    if (!object.Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        AddConditionalIsDirty();
                        OnPortAgentMappedChanged();
                    }
                    RaisePropertyChanged(() => PortAgentMapped);

                }
            }
        }
        /// <summary>
        /// Becomes HasServiceTab for the departure side. ToPortServiceMapped feeds the same key for
        /// the arrival side.
        /// </summary>
        public bool PortServiceMapped
        {
            get
            {
                return Entity != null ? Entity.PortServiceMapped : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnPortServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => PortServiceMapped);

                }
            }
        }
        /// <summary>
        /// Port key for OpenToPortServices, which passes only the alert and service tab flags with
        /// it.
        /// </summary>
        public string ToPortId
        {
            get
            {
                return Entity != null ? Entity.ToPortId : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnToPortIdChanging(ref value);
                    if (!object.Equals(Entity.ToPortId, value))
                    {
                        Entity.ToPortId = value;
                        AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    RaisePropertyChanged(() => ToPortId);

                }
            }
        }
        /// <summary>
        /// Becomes HasAlertTab in the arrival-side dialog.
        /// </summary>
        public bool ToPortAlertAdded
        {
            get
            {
                return Entity != null ? Entity.ToPortAlertAdded : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnToPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.ToPortAlertAdded, value))
                    {
                        Entity.ToPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnToPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => ToPortAlertAdded);

                }
            }
        }
        /// <summary>
        /// Becomes HasServiceTab in the arrival-side dialog.
        /// </summary>
        public bool ToPortServiceMapped
        {
            get
            {
                return Entity != null ? Entity.ToPortServiceMapped : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnToPortServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.ToPortServiceMapped, value))
                    {
                        Entity.ToPortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnToPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => ToPortServiceMapped);

                }
            }
        }
        /// <summary>
        /// Read only by FillVoyageActivity, which copies it into the report object for both event
        /// view branches.
        /// </summary>
        public string ChtId
        {
            get
            {
                return Entity != null ? Entity.ChtId : default;
            }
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
        /// <summary>
        /// Sent as PlaId by NavigateVoyageReportWithAutoOpen, in place of this row's own PlaId.
        /// </summary>
        public string ActivityTypeId
        {
            get
            {
                return Entity != null ? Entity.ActivityTypeId : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityTypeIdChanging(ref value);
                    if (!object.Equals(Entity.ActivityTypeId, value))
                    {
                        Entity.ActivityTypeId = value;
                        AddConditionalIsDirty();
                        OnActivityTypeIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityTypeId);

                }
            }
        }
        public DateTime? AdditionalInfoReceivedDate
        {
            get
            {
                return Entity != null ? Entity.AdditionalInfoReceivedDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnAdditionalInfoReceivedDateChanging(ref value);
                    if (!object.Equals(Entity.AdditionalInfoReceivedDate, value))
                    {
                        Entity.AdditionalInfoReceivedDate = value;
                        AddConditionalIsDirty();
                        OnAdditionalInfoReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => AdditionalInfoReceivedDate);

                }
            }
        }
        public DateTime? ClarificationRequestedDate
        {
            get
            {
                return Entity != null ? Entity.ClarificationRequestedDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnClarificationRequestedDateChanging(ref value);
                    if (!object.Equals(Entity.ClarificationRequestedDate, value))
                    {
                        Entity.ClarificationRequestedDate = value;
                        AddConditionalIsDirty();
                        OnClarificationRequestedDateChanged();
                    }
                    RaisePropertyChanged(() => ClarificationRequestedDate);

                }
            }
        }

        /// <summary>
        /// Each command is built once by the ?? assignment and cached until Cleanup. None passes a
        /// can-execute predicate, so RelayCommand reports each of them as always executable.
        /// </summary>
        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices));
            }
        }


        public RelayCommand OpenToPortServicesCommand
        {
            get
            {
                return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
            }
        }

        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
            }
        }

        /// <summary>
        /// NavigateToEventDetail is async void because RelayCommand takes an Action. The command
        /// returns at the first await that yields, while the fetches continue.
        /// </summary>
        public RelayCommand NavigateToEventDetailCommand
        {
            get
            {
                return _navigateToEventDetailCommand ?? (_navigateToEventDetailCommand = new RelayCommand(NavigateToEventDetail));
            }
        }

        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        /// <summary>
        /// This command and ViewVerificationWithEngineStepDetailCommand share the same gate and
        /// routing and differ only in IsSelectEngineStep.
        /// </summary>
        public RelayCommand ViewVerificationCommand
        {
            get
            {
                return _viewVerificationCommand ?? (_viewVerificationCommand = new RelayCommand(ViewVerification));
            }
        }

        public RelayCommand ViewVerificationWithEngineStepDetailCommand
        {
            get
            {
                return _viewVerificationWithEngineStepDetailCommand ?? (_viewVerificationWithEngineStepDetailCommand = new RelayCommand(ViewVerificationWithEngineStepDetail));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Always starts from a new, empty entity with isNew true, so every property reads its
        /// default until it is set. isStartMarkingDirty and the final positional true are passed
        /// straight to the base constructor.
        /// </summary>
        public AwaitingEventVerificationOfficeApprovalResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AwaitingEventVerificationOfficeApprovalResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, true)
        {
            // Both hooks run after the base constructor has finished, OnCreated first and
            // OnInitialised second.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region open voyage,port services
        /// <summary>
        /// Opens the port services dialog for the departure side, keyed by FromPortId and the four
        /// from-port tab flags.
        /// </summary>
        private void OpenPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }
        /// <summary>
        /// Builds a fresh dictionary on each call. PosIdList is a one-item list holding PosId, so
        /// when PosId is null it is a list containing one null entry, not an empty list.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>()
            {
                {"ParentId", ID},
                {"PortId", FromPortId},
                {"VesselId", VesId},
                {"HasAlertTab", PortAlertAdded},
                {"HasCompaniesTab",CompanyPortMapped},
                {"HasAgentTab",PortAgentMapped },
                {"HasServiceTab",PortServiceMapped },
                {"IsVesselView", IsVesselView },
                {"PosIdList",new List<string>(){PosId}},
            };
        }
        /// <summary>
        /// Opens the same dialog for the arrival side, keyed by ToPortId.
        /// </summary>
        private void OpenToPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
        }
        /// <summary>
        /// Only five keys here: there are no companies or agent tab flags, no IsVesselView and no
        /// PosIdList.
        /// </summary>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            return new Dictionary<string, object>()
            {
                {"ParentId", ID},
                {"PortId", ToPortId},
                {"VesselId", VesId},
                {"HasAlertTab", ToPortAlertAdded},
                {"HasServiceTab",ToPortServiceMapped },
            };
        }

        /// <summary>
        /// Opens the voyage add/edit screen for VoyId and VesId with CanEditView set false. The ID
        /// of this row is passed as ParentId.
        /// </summary>
        private void ViewVoyageDetails()
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter() { VoyageId = VoyId, VesselId = VesId, ParentId = ID, CanEditView = false });
        }
        #endregion

        #region Navigate to event detail 

        /// <summary>
        /// FillParameter must finish before either parameter is built, because both read the three
        /// fields it fills.
        /// </summary>
        private async Task NavigateToEventDetailAsync()
        {
            // A null, empty or whitespace VesId ends the method before any fetch or navigation.
            if (!string.IsNullOrWhiteSpace(VesId))
            {
                // Only cancellation is caught during the fetches. Any other exception from them
                // passes out of FillParameter and stops the navigation here.
                await FillParameter();
                // Sea passage: a noon report view keyed by SpaId and PlaId, which gets the vessel
                // preview but no port details or header dates.
                if (IsSeaPassage)
                {
                    VoyageListParameter param = new VoyageListParameter
                    {
                        VesselId = VesId,
                        PosId = PosId,
                        SpaId = SpaId,
                        VesselDetail = _vesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        PlaId = PlaId,
                        IsViewMode = true,
                    };
                    // The sea passage view is reached without a view name, unlike the port branch.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
                }
                else
                {

                    // Port event: gets the port details and header dates loaded above, and the
                    // view is chosen by EventViewName. Either of those can be null if its fetch
                    // was skipped, cancelled or came back empty.
                    VoyageListParameter param = new VoyageListParameter
                    {
                        PosId = PosId,
                        VesselId = VesId,
                        PsfId = PsfId,
                        PpfId = PpfId,
                        EventName = EventName,
                        PortDetails = _portDetails?.Entity,
                        VesselDetail = _vesselHeaderDetail?.Entity,
                        VoyageActivity = FillVoyageActivity(),
                        HeaderDates = _portCallHeaderDetail,
                        IsViewMode = true
                    };
                    // EventViewName is read at this point, after the awaits, so it uses whatever
                    // value the property holds once loading is done.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, param);
                }
            }
        }

        /// <summary>
        /// Builds a new report object on each call, so the two branches never share one. ActivityId
        /// carries PosId.
        /// </summary>
        private EvraTo.Contracts.Custom.VoyageReporting.VoyageActivityReport FillVoyageActivity()
        {
            return new EvraTo.Contracts.Custom.VoyageReporting.VoyageActivityReport()
            {
                ChtId = ChtId,
                VoyId = VoyId,
                ActivityId = PosId
            };
        }

        /// <summary>
        /// Loads everything the event view needs, under one busy mark and one cancellation token.
        /// </summary>
        private async Task FillParameter()
        {
            // The busy mark is paired with RemoveIsBusy in finally, so it is removed whether the
            // fetches finish, are cancelled or throw.
            AddIsBusy();
            try
            {
                // Release is called before Get, so this run uses the token obtained after the
                // release rather than one left from an earlier run.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // The three fetches share one token and run concurrently. Each writes a different
                // field, so they do not overwrite one another, and WhenAll waits for all three
                // before navigation reads them.
                await Task.WhenAll(SetHeaderDetailsAsync(PosId, token), SetVesselHeaderDetailsAsync(VesId, token), SetPortDetailsAsync(PosId, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after a cancellation too, because the empty catch above swallows
                // OperationCanceledException before finally completes.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Skipped for sea passages and for a blank posId. In those cases _portCallHeaderDetail
        /// keeps whatever it held before.
        /// </summary>
        private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
        {
            if (!IsSeaPassage && !string.IsNullOrWhiteSpace(posId))
            {
                try
                {
                    // The result is assigned even when it is null, replacing any earlier header.
                    // PsfId is always sent as null from here.
                    _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new GetPortCallHeaderDetailRequest { PosId = posId, PsfId=null }, token);
                }
                catch (OperationCanceledException) { }
            }
        }
        /// <summary>
        /// There is no blank check on vesselId here. On the FillParameter path,
        /// NavigateToEventDetailAsync has already rejected a blank VesId.
        /// </summary>
        private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
        {
            VesselPreview response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
            }
            catch (OperationCanceledException) { }
            // A null or cancelled response keeps the previous _vesselHeaderDetail. A non-null
            // response replaces it with a new wrapper bound to this NavigationContext.
            if (response != null)
            {
                _vesselHeaderDetail = new VesselPreviewViewModel(response, NavigationContext);

            }
        }
        private async Task SetPortDetailsAsync(string posId, CancellationToken token)
        {
            // No service call is made for sea passages, whose event view does not use port
            // details.
            if (!IsSeaPassage)
            {
                PortActivityDetails response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
                }
                catch (OperationCanceledException) { }
                // Unlike the header, a null response leaves _portDetails unchanged. The field is
                // written directly, so no PortDetails change notification is raised.
                if (response != null)
                {
                    _portDetails = new PortActivityDetailsViewModel(response, NavigationContext);
                }
            }
        }
        #endregion

        #region Navigate to voyage from Activity

        /// <summary>
        /// Opens voyage reporting with a date filter around the activity and IsAutoViewOpen set.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            // The window runs from one month before the start date to one month after the end
            // date, both at midnight because of .Date. A start on the 10th at 14:00 and an end on
            // the 20th of the same month give a window from the 10th of the previous month to the
            // 20th of the next. AddMonths clamps the day, so a start on the 31st whose previous
            // month has 30 days gives the 30th.
            VoyageListParameter param = new VoyageListParameter
            {
                FilterStartDate = ActivityStartDate?.Date.AddMonths(-1) ?? null,
                FilterEndDate = ActivityEndDate?.Date.AddMonths(1) ?? ActivityStartDate?.Date.AddMonths(1) ?? null,
                VesselDetail = new VesselPreview() { Id = VesId, Name = VesselName },
                VesselId = VesId,
                PosId = PosId,
                PlaId = ActivityTypeId, 
                IsAutoViewOpen = true
            };
            // NavigateStart receives no NavigationContext, unlike the other navigation calls in
            // this class.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
        }

        /// <summary>
        /// Goes to the vessel listing item for VesId, and does nothing when VesId is null, empty or
        /// whitespace.
        /// </summary>
        private void NavigateVessel()
        {
            if (!String.IsNullOrWhiteSpace(VesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesId);
            }
        }

        #endregion

        /// <summary>
        /// Opens the fuel-consumption verification dialog in view mode, marked as coming from
        /// verification history.
        /// </summary>
        private void ViewVerification()
        {
            // Without fuel-consumption verification, this command does nothing.
            if (IsFuelConsumptionVerificationApplicable)
            {
                // IsSelectEngineStep false is the only difference from the parameter built in
                // ViewVerificationWithEngineStepDetail.
                VoyageListParameter param = new VoyageListParameter
                {
                    VesselId = VesId,
                    PsfId = PsfId,
                    DvrId = DvrId,
                    SpaId = SpaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = PlkIdEventVerificationStatus,
                    IsSelectEngineStep = false,
                    PosId = PosId
                };
                // Port and sea passage open different dialogs, but with the same ViewName and the
                // same parameter.
                if (!IsSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, ViewName, param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, ViewName, param);
                }
            }
        }
        /// <summary>
        /// Builds the digital verification dialog parameter. It carries
        /// IsFuelConsumptionVerificationApplicable as data instead of checking it, takes
        /// isSelectEngineStep from the caller and has no PsfId.
        /// </summary>
        private void NavigateToSeaPassageDialog(bool isSelectEngineStep)
        {
            VoyageListParameter param = new VoyageListParameter
            {
                PosId = PosId,
                VesselId = VesId,
                SpaId = SpaId,
                DvrId = DvrId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                IsFuelConsumptionVerificationApplicable = IsFuelConsumptionVerificationApplicable,
                StatusId = PlkIdEventVerificationStatus,
                IsSelectEngineStep = isSelectEngineStep,
            };
            // A set EnhancedNoonReportID selects ViewName. Null, empty or whitespace selects
            // FallbackViewName. The parameter is the same either way.
            if (!string.IsNullOrWhiteSpace(EnhancedNoonReportID))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, ViewName, param);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, FallbackViewName, param);
            }
        }

        /// <summary>
        /// Same gate and routing as ViewVerification, but with IsSelectEngineStep true.
        /// </summary>
        private void ViewVerificationWithEngineStepDetail()
        {
            if (IsFuelConsumptionVerificationApplicable)
            {
                VoyageListParameter param = new VoyageListParameter
                {
                    VesselId = VesId,
                    PsfId = PsfId,
                    DvrId = DvrId,
                    SpaId = SpaId,
                    IsViewMode = true,
                    IsFromVerificationHistory = true,
                    StatusId = PlkIdEventVerificationStatus,
                    IsSelectEngineStep = true,
                    PosId = PosId
                };
                // As in ViewVerification, both branches pass ViewName. Only the dialog method
                // changes with IsSeaPassage.
                if (!IsSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, ViewName, param);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, ViewName, param);
                }
            }
        }
        #region cleanup

        /// <summary>
        /// Child view models are cleaned up before they are dropped. base.Cleanup runs last, after
        /// this class has released its own state.
        /// </summary>
        public override void Cleanup()
        {
            // The header object has no Cleanup of its own here, so it is only released.
            if (_portCallHeaderDetail != null) _portCallHeaderDetail = null;
            // The port details and vessel preview wrappers get their own Cleanup first, so they
            // release their state before the references are dropped.
            if (_portDetails != null)
            {
                _portDetails.Cleanup();
                _portDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            // With the command fields cleared, a binding that reads a command after cleanup gets a
            // new instance rather than the old one.
            _navigateToEventDetailCommand = null;
            _openPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _navigateVoyageReportingWithAutoOpenCommand = null;
            _navigateVesselCommand = null;
            _viewVoyageDetailsCommand = null;
            _viewVerificationCommand = null;
            _viewVerificationWithEngineStepDetailCommand = null;
            
            base.Cleanup();
        }

        #endregion cleanup
        /// <summary>
        /// Each property has a Changing hook, which may rewrite the value by ref, and a Changed
        /// hook, which runs only after a real write. Under C# rules, a partial void method that has
        /// no body declared anywhere turns its calls into no-ops.
        /// </summary>
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnTechnicalOfficeChanging(ref string value);
        partial void OnTechnicalOfficeChanged();
        partial void OnSpaIdChanging(ref string value);
        partial void OnSpaIdChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnCrossIdlChanging(ref bool value);
        partial void OnCrossIdlChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnCourseChanging(ref decimal? value);
        partial void OnCourseChanged();
        partial void OnTimeSailedChanging(ref string value);
        partial void OnTimeSailedChanged();
        partial void OnBreakTimeChanging(ref string value);
        partial void OnBreakTimeChanged();
        partial void OnTotalDistanceChanging(ref decimal? value);
        partial void OnTotalDistanceChanged();
        partial void OnSpeedChanging(ref decimal? value);
        partial void OnSpeedChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnDvrIdChanging(ref string value);
        partial void OnDvrIdChanged();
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
        partial void OnIsSeaPassageChanging(ref bool value);
        partial void OnIsSeaPassageChanged();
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
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnVoyNumberChanging(ref string value);
        partial void OnVoyNumberChanged();
        partial void OnViewNameChanging(ref string value);
        partial void OnViewNameChanged();
        partial void OnFallbackViewNameChanging(ref string value);
        partial void OnFallbackViewNameChanged();
        partial void OnEnhancedNoonReportIDChanging(ref string value);
        partial void OnEnhancedNoonReportIDChanged();
        partial void OnTotalFuelConsumptionChanging(ref decimal? value);
        partial void OnTotalFuelConsumptionChanged();
        partial void OnNavigationSynopsisCountChanging(ref int value);
        partial void OnNavigationSynopsisCountChanged();
        partial void OnEngineSynopsisCountChanging(ref int value);
        partial void OnEngineSynopsisCountChanged();
        partial void OnIsSpeedOutsideRangeChanging(ref bool value);
        partial void OnIsSpeedOutsideRangeChanged();
        partial void OnIsDistanceOutsideRangeChanging(ref bool value);
        partial void OnIsDistanceOutsideRangeChanged();
        partial void OnIsConsumptionOutsideRangeChanging(ref bool value);
        partial void OnIsConsumptionOutsideRangeChanged();
        partial void OnOutsideRangeAttributesChanging(ref string value);
        partial void OnOutsideRangeAttributesChanged();
        partial void OnTotalRecordsChanging(ref int value);
        partial void OnTotalRecordsChanged();
        partial void OnEventViewNameChanging(ref string value);
        partial void OnEventViewNameChanged();
        partial void OnPlkIdEventVerificationStatusChanging(ref string value);
        partial void OnPlkIdEventVerificationStatusChanged();
        partial void OnEventVerificationStatusChanging(ref string value);
        partial void OnEventVerificationStatusChanged();
        partial void OnReopenCountChanging(ref int value);
        partial void OnReopenCountChanged();
        partial void OnVesselAdditionalInfoReceivedChanging(ref bool value);
        partial void OnVesselAdditionalInfoReceivedChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnPortAlertAddedChanging(ref bool value);
        partial void OnPortAlertAddedChanged();
        partial void OnCompanyPortMappedChanging(ref bool value);
        partial void OnCompanyPortMappedChanged();
        partial void OnPortAgentMappedChanging(ref bool value);
        partial void OnPortAgentMappedChanged();
        partial void OnPortServiceMappedChanging(ref bool value);
        partial void OnPortServiceMappedChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnToPortAlertAddedChanging(ref bool value);
        partial void OnToPortAlertAddedChanged();
        partial void OnToPortServiceMappedChanging(ref bool value);
        partial void OnToPortServiceMappedChanged();
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnActivityTypeIdChanging(ref string value);
        partial void OnActivityTypeIdChanged();
        partial void OnAdditionalInfoReceivedDateChanging(ref DateTime? value);
        partial void OnAdditionalInfoReceivedDateChanged();
        partial void OnClarificationRequestedDateChanging(ref DateTime? value);
        partial void OnClarificationRequestedDateChanged();

        /// <summary>
        /// The setter raises notification on every assignment, equal or not. SetPortDetailsAsync
        /// writes the backing field directly and so does not pass through here.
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
        /// Bridges the Action-based RelayCommand to NavigateToEventDetailAsync. As async void, it
        /// gives the command nothing to await.
        /// </summary>
        private async void NavigateToEventDetail()
        {
            await NavigateToEventDetailAsync();
        }
    }



}
