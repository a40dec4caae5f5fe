/*
 * Wraps one pending digital verification row for a list view. Its entity fields are exposed as
 * bindable properties that write through to the entity and mark the row dirty. Commands open port
 * services, voyage, charter, vessel, event and verification views. A row built with the
 * five-argument constructor also carries an activity flag, a selection callback into its owner and
 * child event rows wrapped the same way. Opening an event detail first fetches the port call
 * header, vessel preview and port call detail together under one cancellation token per row, then
 * passes them to the navigation service; Cleanup releases children, details, the callback and
 * cached commands before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Port;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification;

public partial class DigitalVerificationPendingForSubmissionResponseViewModel : BaseEntityWrapper<DigitalVerificationPendingForSubmissionResponse>
{
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public DigitalVerificationPendingForSubmissionResponseViewModel(DigitalVerificationPendingForSubmissionResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public DigitalVerificationPendingForSubmissionResponseViewModel(DigitalVerificationPendingForSubmissionResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has stored the wrapped entity, so
            // the hook can already read every entity property. Unlike the new-entity constructor,
            // this path never calls OnCreated. The base call also gets false as its third
            // argument, where the new-entity path passes true.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public DigitalVerificationPendingForSubmissionResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

    /// <summary>
    /// Assigned only by the five-argument constructor and invoked from IsSelected when the
    /// selection really changes. It stays null for rows built any other way, child event rows
    /// included, so selecting those rows notifies nobody.
    /// </summary>
    private Action<DigitalVerificationPendingForSubmissionResponseViewModel> _onSelectionChange;
    /// <summary>
    /// Holds the port call detail that SetPortDetailsAsync fetched for a port event, and it is
    /// handed to the port event view. The PortDetails property reads and writes this same field, so
    /// a value assigned there is also what the next navigation sends, unless a newer fetch replaces
    /// it first.
    /// </summary>
    private PortActivityDetailsViewModel _portDetails;
    /// <summary>
    /// Holds the vessel preview that is fetched on every event detail navigation, for sea passages
    /// as well as port events. It is only passed on in the port event parameter.
    /// </summary>
    private VesselPreviewViewModel _vesselHeaderDetail;
    /// <summary>
    /// Holds the port call header, which is fetched only for port events that have a position id.
    /// It shares its backing with the PortCallHeaderDetail property, and Cleanup drops it without
    /// calling any cleanup on it.
    /// </summary>
    private PortCallHeaderDetail _portCallHeaderDetail;
    #region Variables
    /// <summary>
    /// Written only by the five-argument constructor, so it is false for new rows, for rows built
    /// from an entity alone and for every child event row.
    /// </summary>
    private bool _isActivity;
    private bool _isSelected;
    /// <summary>
    /// Child event rows. The field stays null unless the five-argument constructor receives at
    /// least one event, so code that reads it has to allow null.
    /// </summary>
    private SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResponseViewModel> _eventsList;
    /// <summary>
    /// Written only through SetCharterDetails, which joins the non-blank charter fields with
    /// slashes. Setting Charter or the Cht fields does not update it by itself.
    /// </summary>
    private string _charterDetails;
    /// <summary>
    /// Written only through SetCrwFullName as "last, fore". Setting the name properties does not
    /// update it by itself.
    /// </summary>
    private string _crwFullName;
    // commands
    private RelayCommand _openPortServicesCommand;
    private RelayCommand _openToPortServicesCommand;
    private RelayCommand _viewVoyageDetailsCommand;
    private RelayCommand _navigateToEventDetailCommand;
    private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
    private RelayCommand _navigateVesselCommand;
    private RelayCommand _viewVerificationCommand;
    private RelayCommand _viewVerificationWithEngineStepDetailCommand;
    private RelayCommand _viewCharterDetailsCommand;
    #endregion

    #region Base Entity Properties
    /// <summary>
    /// Every entity property below follows one rule. With no entity the setter does nothing. The
    /// Changing hook may rewrite the value before it is compared. The row is marked dirty and the
    /// Changed hook runs only when the stored value differs. A property change is raised even when
    /// the value is unchanged.
    /// </summary>
    public string PosId
    {
        // PosId does several jobs in this class. It is the position id for the event view, the key
        // for the header and port detail lookups, the activity id in FillVoyageActivity and the
        // single entry of PosIdList for the from-port dialog.
        get => Entity?.PosId;
        set
        {
            if (Entity == null) return;
            // The hook receives the value by ref, so an implementation can replace it before the
            // comparison below decides whether anything is stored or marked dirty.
            OnPosIdChanging(ref value);
            if (!Equals(Entity.PosId, value))
            {
                Entity.PosId = value;
                // AddConditionalIsDirty runs before the Changed hook, so the hook already sees the
                // dirty bookkeeping updated for the new value.
                AddConditionalIsDirty();
                OnPosIdChanged();
            }
            RaisePropertyChanged(() => PosId);
        }
    }
    /// <summary>
    /// A blank VesId makes NavigateToEventDetailAsync and NavigateVessel do nothing. The port
    /// services, voyage, charter and voyage list paths still pass it on unchanged, even when it is
    /// null.
    /// </summary>
    public string VesId
    {
        get => Entity?.VesId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// In this class the vessel name is used only as the Name of the vessel detail inside the
    /// voyage list filter built by NavigateVoyageReportWithAutoOpen.
    /// </summary>
    public string VesselName
    {
        get => Entity?.VesselName;
        set
        {
            if (Entity == null) return;
            OnVesselNameChanging(ref value);
            if (!Equals(Entity.VesselName, value))
            {
                Entity.VesselName = value;
                AddConditionalIsDirty();
                OnVesselNameChanged();
            }
            RaisePropertyChanged(() => VesselName);
        }
    }
    public string TechnicalOffice
    {
        get => Entity?.TechnicalOffice;
        set
        {
            if (Entity == null) return;
            OnTechnicalOfficeChanging(ref value);
            if (!Equals(Entity.TechnicalOffice, value))
            {
                Entity.TechnicalOffice = value;
                AddConditionalIsDirty();
                OnTechnicalOfficeChanged();
            }
            RaisePropertyChanged(() => TechnicalOffice);
        }
    }
    /// <summary>
    /// SpaId goes with PlaId when a sea passage event is opened, and with DvrId on every
    /// verification dialog path, both digital and fuel consumption.
    /// </summary>
    public string SpaId
    {
        get => Entity?.SpaId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Read only by the sea passage event view. The voyage list navigation fills its own PlaId from
    /// ActivityTypeId, not from this property.
    /// </summary>
    public string PlaId
    {
        get => Entity?.PlaId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Equals on two DateTime values compares ticks only. A new value that differs from the stored
    /// one only in its Kind is therefore not stored and does not mark the row dirty, though the
    /// change notification still fires.
    /// </summary>
    public DateTime? FromDate
    {
        get => Entity?.FromDate;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Equals on boxed decimals compares numeric value, not scale. Setting 1.00 over a stored 1.0
    /// is therefore treated as no change, so the entity keeps 1.0 and the row is not marked dirty.
    /// </summary>
    public decimal? TotalDistance
    {
        get => Entity?.TotalDistance;
        set
        {
            if (Entity == null) return;
            OnTotalDistanceChanging(ref value);
            if (!Equals(Entity.TotalDistance, value))
            {
                Entity.TotalDistance = value;
                AddConditionalIsDirty();
                OnTotalDistanceChanged();
            }
            RaisePropertyChanged(() => TotalDistance);
        }
    }
    /// <summary>
    /// Sent to the port event view and to both fuel consumption dialogs. The header lookup in
    /// SetHeaderDetailsAsync sends a null PsfId instead of this value.
    /// </summary>
    public string PsfId
    {
        get => Entity?.PsfId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// DvrId is sent on every verification path and on no navigation path.
    /// </summary>
    public string DvrId
    {
        get => Entity?.DvrId;
        set
        {
            if (Entity == null) return;
            OnDvrIdChanging(ref value);
            if (!Equals(Entity.DvrId, value))
            {
                Entity.DvrId = value;
                AddConditionalIsDirty();
                OnDvrIdChanged();
            }
            RaisePropertyChanged(() => DvrId);
        }
    }
    public string PpfId
    {
        get => Entity?.PpfId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Like FromDate, this is compared by ticks, so a change of Kind alone is not stored.
    /// </summary>
    public DateTime? ToDate
    {
        get => Entity?.ToDate;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// The port event view receives ActivityName as its EventName, so this property is not sent by
    /// any navigation in this class.
    /// </summary>
    public string EventName
    {
        get => Entity?.EventName;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Flag getters read false and count getters read 0 when there is no entity, so bindings never
    /// see null for these types.
    /// </summary>
    public bool IsFuelConsumptionVerificationApplicable
    {
        get => Entity?.IsFuelConsumptionVerificationApplicable ?? false;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Both verification commands check this flag before IsFuelConsumptionVerificationApplicable. A
    /// row with both flags set always gets the digital verification dialog, and the fuel
    /// consumption flag is then only copied into that dialog's parameter.
    /// </summary>
    public bool IsDigitalVerificationApplicable
    {
        get => Entity?.IsDigitalVerificationApplicable ?? false;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// This flag picks the branch in NavigateToEventDetailAsync. It also skips the header and port
    /// detail lookups and chooses between the Eosp and the port fuel consumption dialog. Changing
    /// it later does not clear details fetched while it had its old value.
    /// </summary>
    public bool IsSeaPassage
    {
        get => Entity?.IsSeaPassage ?? false;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// The port event view receives this value as its EventName.
    /// </summary>
    public string ActivityName
    {
        get => Entity?.ActivityName;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Becomes PortId of the from-port services dialog. The to-port dialog uses ToPortId instead.
    /// </summary>
    public string FromPortId
    {
        get => Entity?.FromPortId;
        set
        {
            if (Entity == null) return;
            OnFromPortIdChanging(ref value);
            if (!Equals(Entity.FromPortId, value))
            {
                Entity.FromPortId = value;
                AddConditionalIsDirty();
                OnFromPortIdChanged();
            }
            RaisePropertyChanged(() => FromPortId);
        }
    }
    public string FromPortName
    {
        get => Entity?.FromPortName;
        set
        {
            if (Entity == null) return;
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
    public string FromPortCountryCode
    {
        get => Entity?.FromPortCountryCode;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// This flag and the three mapped flags below each switch one tab of the from-port services
    /// dialog. The to-port dialog has matching flags only for the alert and service tabs.
    /// </summary>
    public bool PortAlertAdded
    {
        get => Entity?.PortAlertAdded ?? false;
        set
        {
            if (Entity == null) return;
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
    public bool PortServiceMapped
    {
        get => Entity?.PortServiceMapped ?? false;
        set
        {
            if (Entity == null) return;
            OnPortServiceMappedChanging(ref value);
            if (!Equals(Entity.PortServiceMapped, value))
            {
                Entity.PortServiceMapped = value;
                AddConditionalIsDirty();
                OnPortServiceMappedChanged();
            }
            RaisePropertyChanged(() => PortServiceMapped);
        }
    }
    public bool PortAgentMapped
    {
        get => Entity?.PortAgentMapped ?? false;
        set
        {
            if (Entity == null) return;
            OnPortAgentMappedChanging(ref value);
            if (!Equals(Entity.PortAgentMapped, value))
            {
                Entity.PortAgentMapped = value;
                AddConditionalIsDirty();
                OnPortAgentMappedChanged();
            }
            RaisePropertyChanged(() => PortAgentMapped);
        }
    }
    public bool CompanyPortMapped
    {
        get => Entity?.CompanyPortMapped ?? false;
        set
        {
            if (Entity == null) return;
            OnCompanyPortMappedChanging(ref value);
            if (!Equals(Entity.CompanyPortMapped, value))
            {
                Entity.CompanyPortMapped = value;
                AddConditionalIsDirty();
                OnCompanyPortMappedChanged();
            }
            RaisePropertyChanged(() => CompanyPortMapped);
        }
    }
    /// <summary>
    /// Becomes PortId of the to-port services dialog opened by OpenToPortServices.
    /// </summary>
    public string ToPortId
    {
        get => Entity?.ToPortId;
        set
        {
            if (Entity == null) return;
            OnToPortIdChanging(ref value);
            if (!Equals(Entity.ToPortId, value))
            {
                Entity.ToPortId = value;
                AddConditionalIsDirty();
                OnToPortIdChanged();
            }
            RaisePropertyChanged(() => ToPortId);
        }
    }
    public string ToPortName
    {
        get => Entity?.ToPortName;
        set
        {
            if (Entity == null) return;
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
    public string ToPortCountryCode
    {
        get => Entity?.ToPortCountryCode;
        set
        {
            if (Entity == null) return;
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
    public bool ToPortAlertAdded
    {
        get => Entity?.ToPortAlertAdded ?? false;
        set
        {
            if (Entity == null) return;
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
    public bool ToPortServiceMapped
    {
        get => Entity?.ToPortServiceMapped ?? false;
        set
        {
            if (Entity == null) return;
            OnToPortServiceMappedChanging(ref value);
            if (!Equals(Entity.ToPortServiceMapped, value))
            {
                Entity.ToPortServiceMapped = value;
                AddConditionalIsDirty();
                OnToPortServiceMappedChanged();
            }
            RaisePropertyChanged(() => ToPortServiceMapped);
        }
    }
    /// <summary>
    /// Together with ActivityEndDate, this is the source of the padded filter window in
    /// NavigateVoyageReportWithAutoOpen, where only its date part is used.
    /// </summary>
    public DateTime? ActivityStartDate
    {
        get => Entity?.ActivityStartDate;
        set
        {
            if (Entity == null) return;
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
    public DateTime? ActivityEndDate
    {
        get => Entity?.ActivityEndDate;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Sent as VoyageId when the voyage opens read-only and as VoyId in every voyage activity
    /// report built by FillVoyageActivity.
    /// </summary>
    public string VoyId
    {
        get => Entity?.VoyId;
        set
        {
            if (Entity == null) return;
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
    public string VoyNumber
    {
        get => Entity?.VoyNumber;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Passed to the charter view and copied into each voyage activity report.
    /// </summary>
    public string ChtId
    {
        get => Entity?.ChtId;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Names the view for both fuel consumption dialogs. It is also used for the digital
    /// verification dialog, but only when EnhancedNoonReportID is not blank.
    /// </summary>
    public string ViewName
    {
        get => Entity?.ViewName;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Names the digital verification view only when EnhancedNoonReportID is null, empty or
    /// whitespace.
    /// </summary>
    public string FallbackViewName
    {
        get => Entity?.FallbackViewName;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Only whether this value is blank matters in this class. Whitespace counts as blank, so "  "
    /// selects FallbackViewName just as null does.
    /// </summary>
    public string EnhancedNoonReportID
    {
        get => Entity?.EnhancedNoonReportID;
        set
        {
            if (Entity == null) return;
            OnEnhancedNoonReportIDChanging(ref value);
            if (!Equals(Entity.EnhancedNoonReportID, value))
            {
                Entity.EnhancedNoonReportID = value;
                AddConditionalIsDirty();
                OnEnhancedNoonReportIDChanged();
            }
            RaisePropertyChanged(() => EnhancedNoonReportID);
        }
    }
    public decimal? TotalFuelConsumption
    {
        get => Entity?.TotalFuelConsumption;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Reads 0 when there is no entity. The Equals check works on boxed ints, so setting the same
    /// number again stores nothing.
    /// </summary>
    public int TotalRecords
    {
        get => Entity?.TotalRecords ?? 0;
        set
        {
            if (Entity == null) return;
            OnTotalRecordsChanging(ref value);
            if (!Equals(Entity.TotalRecords, value))
            {
                Entity.TotalRecords = value;
                AddConditionalIsDirty();
                OnTotalRecordsChanged();
            }
            RaisePropertyChanged(() => TotalRecords);
        }
    }
    /// <summary>
    /// Passed as the view name to NavigateToPortEventView. The sea passage branch does not use it.
    /// </summary>
    public string EventViewName
    {
        get => Entity?.EventViewName;
        set
        {
            if (Entity == null) return;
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
    /// <summary>
    /// Sent as StatusId to every verification dialog, digital and fuel consumption alike.
    /// </summary>
    public string PlkIdEventVerificationStatus
    {
        get => Entity?.PlkIdEventVerificationStatus;
        set
        {
            if (Entity == null) return;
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
    public int ReopenCount
    {
        get => Entity?.ReopenCount ?? 0;
        set
        {
            if (Entity == null) return;
            OnReopenCountChanging(ref value);
            if (!Equals(Entity.ReopenCount, value))
            {
                Entity.ReopenCount = value;
                AddConditionalIsDirty();
                OnReopenCountChanged();
            }
            RaisePropertyChanged(() => ReopenCount);
        }
    }
    public bool VesselAdditionalInfoReceived
    {
        get => Entity?.VesselAdditionalInfoReceived ?? false;
        set
        {
            if (Entity == null) return;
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
    public DateTime? VerifiedOn
    {
        get => Entity?.VerifiedOn;
        set
        {
            if (Entity == null) return;
            OnVerifiedOnChanging(ref value);
            if (!Equals(Entity.VerifiedOn, value))
            {
                Entity.VerifiedOn = value;
                AddConditionalIsDirty();
                OnVerifiedOnChanged();
            }
            RaisePropertyChanged(() => VerifiedOn);
        }
    }
    /// <summary>
    /// CrwForeName and CrwLastName are the sources for CrwFullName through SetCrwFullName.
    /// </summary>
    public string CrwForeName
    {
        get => Entity?.CrwForeName;
        set
        {
            if (Entity == null) return;
            OnCrwForeNameChanging(ref value);
            if (!Equals(Entity.CrwForeName, value))
            {
                Entity.CrwForeName = value;
                AddConditionalIsDirty();
                OnCrwForeNameChanged();
            }
            RaisePropertyChanged(() => CrwForeName);
        }
    }
    public string CrwLastName
    {
        get => Entity?.CrwLastName;
        set
        {
            if (Entity == null) return;
            OnCrwLastNameChanging(ref value);
            if (!Equals(Entity.CrwLastName, value))
            {
                Entity.CrwLastName = value;
                AddConditionalIsDirty();
                OnCrwLastNameChanged();
            }
            RaisePropertyChanged(() => CrwLastName);
        }
    }
    public string RnkDescription
    {
        get => Entity?.RnkDescription;
        set
        {
            if (Entity == null) return;
            OnRnkDescriptionChanging(ref value);
            if (!Equals(Entity.RnkDescription, value))
            {
                Entity.RnkDescription = value;
                AddConditionalIsDirty();
                OnRnkDescriptionChanged();
            }
            RaisePropertyChanged(() => RnkDescription);
        }
    }
    public string RnkShortCode
    {
        get => Entity?.RnkShortCode;
        set
        {
            if (Entity == null) return;
            OnRnkShortCodeChanging(ref value);
            if (!Equals(Entity.RnkShortCode, value))
            {
                Entity.RnkShortCode = value;
                AddConditionalIsDirty();
                OnRnkShortCodeChanged();
            }
            RaisePropertyChanged(() => RnkShortCode);
        }
    }
    public DateTime? ApprovedOn
    {
        get => Entity?.ApprovedOn;
        set
        {
            if (Entity == null) return;
            OnApprovedOnChanging(ref value);
            if (!Equals(Entity.ApprovedOn, value))
            {
                Entity.ApprovedOn = value;
                AddConditionalIsDirty();
                OnApprovedOnChanged();
            }
            RaisePropertyChanged(() => ApprovedOn);
        }
    }
    public string UsrNameApprovedBy
    {
        get => Entity?.UsrNameApprovedBy;
        set
        {
            if (Entity == null) return;
            OnUsrNameApprovedByChanging(ref value);
            if (!Equals(Entity.UsrNameApprovedBy, value))
            {
                Entity.UsrNameApprovedBy = value;
                AddConditionalIsDirty();
                OnUsrNameApprovedByChanged();
            }
            RaisePropertyChanged(() => UsrNameApprovedBy);
        }
    }
    public string RoleNameApprovedBy
    {
        get => Entity?.RoleNameApprovedBy;
        set
        {
            if (Entity == null) return;
            OnRoleNameApprovedByChanging(ref value);
            if (!Equals(Entity.RoleNameApprovedBy, value))
            {
                Entity.RoleNameApprovedBy = value;
                AddConditionalIsDirty();
                OnRoleNameApprovedByChanged();
            }
            RaisePropertyChanged(() => RoleNameApprovedBy);
        }
    }
    /// <summary>
    /// Charter is always the first segment of CharterDetails, even when it is blank. The other Cht
    /// parts are appended only when they are not blank.
    /// </summary>
    public string Charter
    {
        get => Entity?.Charter;
        set
        {
            if (Entity == null) return;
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
    public string ChtVessel
    {
        get => Entity?.ChtVessel;
        set
        {
            if (Entity == null) return;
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
    public string ChtType
    {
        get => Entity?.ChtType;
        set
        {
            if (Entity == null) return;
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
    public string ChtNum
    {
        get => Entity?.ChtNum;
        set
        {
            if (Entity == null) return;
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
    public string ChtVoyage
    {
        get => Entity?.ChtVoyage;
        set
        {
            if (Entity == null) return;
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
    public string ActivityFromStatus
    {
        get => Entity?.ActivityFromStatus;
        set
        {
            if (Entity == null) return;
            OnActivityFromStatusChanging(ref value);
            if (!Equals(Entity.ActivityFromStatus, value))
            {
                Entity.ActivityFromStatus = value;
                AddConditionalIsDirty();
                OnActivityFromStatusChanged();
            }
            RaisePropertyChanged(() => ActivityFromStatus);
        }
    }
    public string ActivityToStatus
    {
        get => Entity?.ActivityToStatus;
        set
        {
            if (Entity == null) return;
            OnActivityToStatusChanging(ref value);
            if (!Equals(Entity.ActivityToStatus, value))
            {
                Entity.ActivityToStatus = value;
                AddConditionalIsDirty();
                OnActivityToStatusChanged();
            }
            RaisePropertyChanged(() => ActivityToStatus);
        }
    }
    /// <summary>
    /// The voyage list navigation sends this value as its PlaId.
    /// </summary>
    public string ActivityTypeId
    {
        get => Entity?.ActivityTypeId;
        set
        {
            if (Entity == null) return;
            OnActivityTypeIdChanging(ref value);
            if (!Equals(Entity.ActivityTypeId, value))
            {
                Entity.ActivityTypeId = value;
                AddConditionalIsDirty();
                OnActivityTypeIdChanged();
            }
            RaisePropertyChanged(() => ActivityTypeId);
        }
    }
    #endregion
    /// <summary>
    /// Read-only after construction because the property has no setter. Only the five-argument
    /// constructor writes the field, and it raises the change by hand.
    /// </summary>
    public bool IsActivity => _isActivity;
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Set returns true only when the value actually changes. Re-selecting an already
            // selected row therefore neither marks it dirty nor calls the selection callback.
            if (Set(() => IsSelected, ref _isSelected, value))
            {
                // Only selecting marks the row dirty. Deselecting still notifies the owner but
                // leaves the dirty state alone.
                if (value)
                {
                    AddConditionalIsDirty();
                }
                // The owner receives this row so it can react to the change, for example by
                // updating other rows. The callback is cleared in Cleanup.
                _onSelectionChange?.Invoke(this);
            }
        }
    }


    public SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResponseViewModel> EventsList
    {
        get => _eventsList;
        // Set raises the change only when the reference differs. Cleanup clears the backing field
        // directly, with no notification.
        set => Set(() => EventsList, ref _eventsList, value);
    }
    public string CharterDetails
    {
        get => _charterDetails;
        // Set compares strings, so calling SetCharterDetails again with unchanged parts raises no
        // notification.
        set => Set(() => CharterDetails, ref _charterDetails, value);
    }
    public string CrwFullName
    {
        get => _crwFullName;
        set => Set(() => CrwFullName, ref _crwFullName, value);
    }
    /// <summary>
    /// Each command is created on first use and kept until Cleanup resets it.
    /// </summary>
    public RelayCommand OpenPortServicesCommand
    {
        get => _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices));
    }
    public RelayCommand OpenToPortServicesCommand
    {
        get => _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
    }
    public RelayCommand ViewVoyageDetailsCommand
    {
        get => _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
    }
    public RelayCommand NavigateToEventDetailCommand
    {
        // This command wraps the async void NavigateToEventDetail. Execution returns to the caller
        // at the first incomplete await while the fetch and the navigation carry on.
        get => _navigateToEventDetailCommand ?? (_navigateToEventDetailCommand = new RelayCommand(NavigateToEventDetail));
    }
    public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
    {
        get => _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
    }
    public RelayCommand NavigateVesselCommand
    {
        get => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
    }
    public RelayCommand ViewVerificationCommand
    {
        get => _viewVerificationCommand ?? (_viewVerificationCommand = new RelayCommand(ViewVerification));
    }
    public RelayCommand ViewVerificationWithEngineStepDetailCommand
    {
        get => _viewVerificationWithEngineStepDetailCommand ?? (_viewVerificationWithEngineStepDetailCommand = new RelayCommand(ViewVerificationWithEngineStepDetail));
    }
    public RelayCommand ViewCharterDetailsCommand
    {
        get => _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails));
    }
    /// <summary>
    /// A fresh, empty entity is created for this row. OnCreated runs before OnInitialised.
    /// </summary>
    public DigitalVerificationPendingForSubmissionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new(), context, true, isStartMarkingDirty, true)
    {
        OnCreated();
        OnInitialised();
    }

    /// <summary>
    /// This constructor first runs the entity constructor, then adds the activity flag, the
    /// selection callback and any child event rows.
    /// </summary>
    public DigitalVerificationPendingForSubmissionResponseViewModel(DigitalVerificationPendingForSubmissionResponse entity, INavigationContext context,
        bool isActivity, Action<DigitalVerificationPendingForSubmissionResponseViewModel> selectionChange, List<DigitalVerificationPendingForSubmissionResponse> events) : this(entity, context)
    {
        // IsActivity is set only here and has no setter, so the change is raised by hand for
        // bindings.
        _isActivity = isActivity;
        RaisePropertyChanged(() => IsActivity);
        _onSelectionChange = selectionChange;
        // EventsList stays null when events is null or empty, so bindings must allow a missing
        // list. Child rows are built through the two-argument constructor and so have no selection
        // callback and IsActivity false.
        if(events != null && events.Any())
        {
            // Child rows share this row's NavigationContext and are all built when the parent is
            // constructed. Each child gets its own lookups and its own cancellation token when its
            // commands are used.
            EventsList = new SpecialisedObservableCollection<DigitalVerificationPendingForSubmissionResponseViewModel>(NavigationContext,
                events.Select((x) => new DigitalVerificationPendingForSubmissionResponseViewModel(x, NavigationContext)));
        }
    }
    
    /// <summary>
    /// The last name comes first. A missing part is left empty, so a row with neither name shows
    /// only ", ".
    /// </summary>
    private void SetCrwFullName()
    {
        CrwFullName = $"{CrwLastName}, {CrwForeName}";
    }

    /// <summary>
    /// Blank parts are skipped, so no slash is ever doubled. For example, Charter "A", ChtVessel
    /// "B", blank ChtType, ChtNum "7" and blank ChtVoyage give "A/B/7". A blank Charter with
    /// ChtVessel "B" gives "/B".
    /// </summary>
    private void SetCharterDetails()
    {
        // Starting from Charter keeps it first. A null Charter with no other non-blank parts
        // leaves CharterDetails null, because every later step runs only for a non-blank part.
        CharterDetails = Charter;
        if (!string.IsNullOrWhiteSpace(ChtVessel))
        {
            CharterDetails = $"{CharterDetails}/{ChtVessel}";
        }
        if (!string.IsNullOrWhiteSpace(ChtType))
        {
            CharterDetails = $"{CharterDetails}/{ChtType}";
        }
        if (!string.IsNullOrWhiteSpace(ChtNum))
        {
            CharterDetails = $"{CharterDetails}/{ChtNum}";
        }
        if (!string.IsNullOrWhiteSpace(ChtVoyage))
        {
            CharterDetails = $"{CharterDetails}/{ChtVoyage}";
        }
    }

    /// <summary>
    /// The dialog is opened for the departure port of this row. OpenToPortServices does the same
    /// for the destination port.
    /// </summary>
    private void OpenPortServices()
    {
        // The dictionary is rebuilt on each run, so the dialog always gets the row's current port
        // id and tab flags.
        VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
    }

    /// <summary>
    /// The from-port dialog gets every tab flag plus the vessel view flag. PosIdList always holds
    /// exactly this row's position id, even when that id is null.
    /// </summary>
    private Dictionary<string, object> GetPortServicesDialog()
    {
        // Keys come from nameof on PortServicesParameter members, so they follow those member
        // names exactly. The values are boxed, so the bools, strings and the list all travel as
        // object.
        return new()
        {
            {nameof(PortServicesParameter.ParentId), ID},
            {nameof(PortServicesParameter.PortId), FromPortId},
            {nameof(PortServicesParameter.VesselId), VesId},
            {nameof(PortServicesParameter.HasAlertTab), PortAlertAdded},
            {nameof(PortServicesParameter.HasCompaniesTab), CompanyPortMapped},
            {nameof(PortServicesParameter.HasAgentTab), PortAgentMapped},
            {nameof(PortServicesParameter.HasServiceTab), PortServiceMapped},
            {nameof(PortServicesParameter.IsVesselView), IsVesselView},
            {nameof(PortServicesParameter.PosIdList), new List<string> { PosId} },
        };
    }

    private void OpenToPortServices()
    {
        VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
    }

    /// <summary>
    /// The to-port dialog sets only the alert and service tabs. The companies and agent tabs,
    /// IsVesselView and PosIdList are not passed for the destination port.
    /// </summary>
    private Dictionary<string, object> GetToPortServicesDialog()
    {
        return new()
        {
            {nameof(PortServicesParameter.ParentId), ID},
            {nameof(PortServicesParameter.PortId), ToPortId},
            {nameof(PortServicesParameter.VesselId), VesId},
            {nameof(PortServicesParameter.HasAlertTab), ToPortAlertAdded},
            {nameof(PortServicesParameter.HasServiceTab), ToPortServiceMapped},
        };
    }

    /// <summary>
    /// The voyage is always opened read-only, with this row's id as the parent.
    /// </summary>
    private void ViewVoyageDetails()
    {
        // CanEditView is false, so this path never offers editing. The parameter carries the
        // voyage and vessel ids but no PosId.
        VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter
        {
            VoyageId = VoyId,
            VesselId = VesId,
            ParentId = ID,
            CanEditView = false
        });
    }
    /// <summary>
    /// The edit permission comes from the module security key and is passed through, so the charter
    /// view decides what may be changed.
    /// </summary>
    private void ViewCharterDetails()
    {
        // The security key is looked up each time the command runs, with a fixed module name and
        // key, and only its Permission value is passed to the charter view.
        VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, ChtId, ID,
            VMService.ModuleService.GetSecurityKey("VoyageReporting", "FBD6EDD5-10A1-4366-B747-6B83D8172DFD").Permission);
    }
    /// <summary>
    /// Nothing happens when the row has no vessel id. Otherwise the header, vessel and port details
    /// are loaded first, so the port event view gets them in one parameter object.
    /// </summary>
    private async Task NavigateToEventDetailAsync()
    {
        if (!string.IsNullOrWhiteSpace(VesId))
        {
            // The fetch is awaited before IsSeaPassage is read. The sea passage branch still waits
            // for the vessel lookup, even though it does not use the result.
            await FillParameter();
            if (IsSeaPassage)
            {
                // Sea passage events are opened in view mode by SpaId and PlaId and need none of
                // the prefetched port details.
                var param = new VoyageListParameter()
                {
                    VesselId = VesId,
                    PosId = PosId,
                    SpaId = SpaId,
                    VoyageActivity = FillVoyageActivity(),
                    PlaId = PlaId,
                    IsViewMode = true,
                };
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, param);
            }
            else
            {
                // The port path hands over the prefetched details. If a lookup was cancelled or
                // returned nothing, PortDetails, VesselDetail or HeaderDates may be null or come
                // from an earlier run.
                var param = new VoyageListParameter()
                {
                    PosId = PosId,
                    VesselId = VesId,
                    PsfId = PsfId,
                    PpfId = PpfId,
                    EventName = ActivityName,
                    PortDetails = _portDetails?.Entity,
                    VesselDetail = _vesselHeaderDetail?.Entity,
                    VoyageActivity = FillVoyageActivity(),
                    HeaderDates = _portCallHeaderDetail,
                    IsViewMode = true,
                };
                // EventViewName chooses which port event view opens, and the same parameter object
                // carries every prefetched detail.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, param);
            }
        }
    }

    /// <summary>
    /// The activity id is the position id. A new report object is built on each call, so the two
    /// navigation paths never share one.
    /// </summary>
    private VoyageActivityReport FillVoyageActivity()
    {
        return new()
        {
            ChtId = ChtId,
            VoyId = VoyId,
            ActivityId = PosId
        };
    }
    /// <summary>
    /// Prefetches the header, vessel and port details into fields and returns nothing. Callers read
    /// the fields once it completes.
    /// </summary>
    private async Task FillParameter()
    {
        // The busy counter goes up here and comes down in the finally block. The two stay paired
        // even when the wait is cancelled or a lookup throws.
        AddIsBusy();
        try
        {
            // The previous token is released before a new one is taken, so starting another fetch
            // cancels any fetch still running for this row. Only the newest call then writes the
            // header, vessel and port fields.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // The three lookups run at the same time under one token. Cancellation is caught
            // inside each lookup and again here, so a cancelled run finishes quietly and leaves
            // earlier values in place.
            await Task.WhenAll(
                SetHeaderDetailsAsync(PosId, token),
                SetVesselHeaderDetailsAsync(VesId, token),
                SetPortDetailsAsync(PosId, token));
        }
        catch (OperationCanceledException) { }
        finally
        {
            RemoveIsBusy();
        }
    }
    /// <summary>
    /// The request sets PsfId to null even when the row has one, so only the position id goes to
    /// the header lookup.
    /// </summary>
    private async Task SetHeaderDetailsAsync(string posId, CancellationToken token)
    {
        // The port call header is fetched only for port events that have a position id. For sea
        // passages _portCallHeaderDetail is left untouched, and it is not sent on that path
        // anyway.
        if (!IsSeaPassage && !string.IsNullOrWhiteSpace(posId))
        {

            try
            {
                // Unlike the vessel and port lookups, the result is stored even when it is null. A
                // completed lookup that returns nothing therefore clears an earlier header.
                _portCallHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetPortCallHeaderDetail(new() { PosId = posId, PsfId = null},token);
            }
            catch (OperationCanceledException) { }
        }
    }
    /// <summary>
    /// Runs for port events and sea passages alike. The service response is wrapped in a vessel
    /// preview view model bound to this row's navigation context.
    /// </summary>
    private async Task SetVesselHeaderDetailsAsync(string vesselId, CancellationToken token)
    {
        EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview response = null;
        try
        {
            response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, token);
        }
        catch (OperationCanceledException) { }
        // A cancelled or empty lookup leaves _vesselHeaderDetail as it was, so it may still hold
        // the result of an earlier call.
        if (response != null)
        {
            _vesselHeaderDetail = new(response, NavigationContext);
        }
    }
    private async Task SetPortDetailsAsync(string posId, CancellationToken token)
    {
        // Sea passages need no port call detail. Their dialog is opened from SpaId and PlaId
        // instead.
        if (!IsSeaPassage)
        {
            PortActivityDetails response = null;
            try
            {
                // posId is not checked for blankness here, unlike the header lookup, so the call
                // is made whenever the row is not a sea passage.
                response = await VMService.DataService.VesselServiceCoreAPI.GetSelectedPortCallDetail(posId, token);
            }
            catch (OperationCanceledException) { }
            // As with the vessel header, a null response keeps whatever _portDetails held before.
            if (response != null)
            {
                _portDetails = new(response, NavigationContext);
            }
        }
    }
    /// <summary>
    /// Opens the voyage list start view filtered to this row's vessel and position, with
    /// IsAutoViewOpen set to true. No VesId check is made here, unlike NavigateVessel, and PlaId is
    /// filled from ActivityTypeId.
    /// </summary>
    private void NavigateVoyageReportWithAutoOpen()
    {
        var voyageNavigation = VMService.ModuleNavigationService.VoyageReporting;
        // The voyage list is opened with a window padded by one month on each side, taken at
        // midnight. For example, a start on day 15 at 10:00 and an end on day 20 give a window
        // from day 15 of the previous month to day 20 of the next month. With no end date, the end
        // is one month after the start date. With no start date, the start is null. AddMonths
        // clamps to the month length, so day 31 becomes day 30 or the last day of February.
        voyageNavigation.NavigateStart(new VoyageListParameter()
        {
            FilterStartDate = ActivityStartDate is null ? null : ActivityStartDate.Value.Date.AddMonths(-1),
            FilterEndDate = ActivityEndDate is null ? (ActivityStartDate is null ? null : ActivityStartDate.Value.Date.AddMonths(1)) : ActivityEndDate.Value.Date.AddMonths(1),
            VesselDetail = new() { Id = VesId, Name = VesselName },
            VesselId = VesId,
            PosId = PosId,
            PlaId = ActivityTypeId,
            IsAutoViewOpen = true
        });
    }

    /// <summary>
    /// Nothing happens when the row has no vessel id.
    /// </summary>
    private void NavigateVessel()
    {
        if (!string.IsNullOrWhiteSpace(VesId))
        {
            // Vessel navigation takes only the vessel id, without the row's navigation context.
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesId);
        }
    }
    /// <summary>
    /// Digital verification takes precedence. The fuel consumption dialog opens only when digital
    /// verification does not apply, and nothing opens when neither flag is set.
    /// </summary>
    public void ViewVerification()
    {
        if (IsDigitalVerificationApplicable)
        {
            NavigateToSeaPassageDialog(false);
        }
        else if(IsFuelConsumptionVerificationApplicable)
        {
            // This parameter has no PosId and does not carry the fuel consumption flag, unlike the
            // digital verification parameter built in NavigateToSeaPassageDialog.
            VoyageListParameter parameter = new()
            {
                VesselId = VesId,
                PsfId = PsfId,
                DvrId = DvrId,
                SpaId = SpaId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                StatusId = PlkIdEventVerificationStatus,
                IsSelectEngineStep = false
            };
            // Port events and sea passages use different fuel consumption dialogs but share the
            // same ViewName and parameter.
            if (!IsSeaPassage)
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, ViewName, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, ViewName, parameter);
            }
        }
    }
    /// <summary>
    /// The dialog is always opened in view mode and marked as coming from verification history.
    /// isSelectEngineStep chooses whether the engine step detail is selected on open.
    /// </summary>
    private void NavigateToSeaPassageDialog(bool isSelectEngineStep)
    {
        // IsFuelConsumptionVerificationApplicable is copied from the row, so it reads true here
        // when both verification flags are set.
        VoyageListParameter temp = new()
        {
            PosId = PosId,
            VesselId = VesId,
            SpaId = SpaId,
            DvrId = DvrId,
            IsViewMode = true,
            IsFromVerificationHistory = true,
            IsFuelConsumptionVerificationApplicable = IsFuelConsumptionVerificationApplicable,
            StatusId = PlkIdEventVerificationStatus,
            IsSelectEngineStep = isSelectEngineStep
        };
        // ViewName is used only when an enhanced noon report id is present. Otherwise
        // FallbackViewName names the view to open.
        if (!string.IsNullOrWhiteSpace(EnhancedNoonReportID))
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, ViewName, temp);
        }
        else
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, FallbackViewName, temp);
        }
    }
    /// <summary>
    /// This mirrors ViewVerification with the same order of checks, but sets IsSelectEngineStep to
    /// true on both paths.
    /// </summary>
    private void ViewVerificationWithEngineStepDetail()
    {
        if (IsDigitalVerificationApplicable)
        {
            NavigateToSeaPassageDialog(true);
        }
        else if (IsFuelConsumptionVerificationApplicable)
        {
            // This parameter differs from the one in ViewVerification only in IsSelectEngineStep.
            // The two are built separately, so editing one leaves the other as it was.
            VoyageListParameter parameter = new()
            {
                VesselId = VesId,
                PsfId = PsfId,
                DvrId = DvrId,
                SpaId = SpaId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                StatusId = PlkIdEventVerificationStatus,
                IsSelectEngineStep = true
            };
            if (!IsSeaPassage)
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, ViewName, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, ViewName, parameter);
            }
        }
    }
    /// <summary>
    /// Child collections and detail view models are cleaned up before their references are dropped.
    /// The commands are reset to null, so any later use of a command getter builds a new command.
    /// The base cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
        if (_eventsList is not null)
        {
            _eventsList.Cleanup();
            // The collection is dropped without a change notification, so a view bound to
            // EventsList keeps its last reference until it reads the property again.
            _eventsList = default;
        }
        if (_portDetails is not null)
        {
            _portDetails.Cleanup();
            _portDetails = null;
        }
        // The header detail is dropped without a Cleanup call, unlike the two view models around
        // it.
        if (_portCallHeaderDetail is not null)
        {
            _portCallHeaderDetail = null;
        }
        if (_vesselHeaderDetail is not null)
        {
            _vesselHeaderDetail.Cleanup();
            _vesselHeaderDetail = null;
        }
        // Dropping the callback stops a cleaned-up row from calling back into its owner.
        _onSelectionChange = default;
        // Only later reads of the command getters get new instances. A view that still holds an
        // old command keeps that instance.
        _openPortServicesCommand = default;
        _openToPortServicesCommand = default;
        _viewVoyageDetailsCommand = default;
        _navigateToEventDetailCommand = default;
        _navigateVesselCommand = default;
        _navigateVoyageReportingWithAutoOpenCommand = default;
        _viewVerificationCommand = default;
        _viewVerificationWithEngineStepDetailCommand = default;
        _viewCharterDetailsCommand = default;
        base.Cleanup();
    }
    /// <summary>
    /// Each Changing hook can replace the incoming value by ref, and each Changed hook runs after
    /// the new value is stored. When no other part of the class implements a hook, the calls to it
    /// do nothing, and the setters then only compare, store, mark dirty and notify.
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
    partial void OnFromDateChanging(ref DateTime? value);
    partial void OnFromDateChanged();
    partial void OnTotalDistanceChanging(ref decimal? value);
    partial void OnTotalDistanceChanged();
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
    partial void OnFromPortIdChanging(ref string value);
    partial void OnFromPortIdChanged();
    partial void OnFromPortNameChanging(ref string value);
    partial void OnFromPortNameChanged();
    partial void OnFromPortCountryCodeChanging(ref string value);
    partial void OnFromPortCountryCodeChanged();
    partial void OnPortAlertAddedChanging(ref bool value);
    partial void OnPortAlertAddedChanged();
    partial void OnPortServiceMappedChanging(ref bool value);
    partial void OnPortServiceMappedChanged();
    partial void OnPortAgentMappedChanging(ref bool value);
    partial void OnPortAgentMappedChanged();
    partial void OnCompanyPortMappedChanging(ref bool value);
    partial void OnCompanyPortMappedChanged();
    partial void OnToPortIdChanging(ref string value);
    partial void OnToPortIdChanged();
    partial void OnToPortNameChanging(ref string value);
    partial void OnToPortNameChanged();
    partial void OnToPortCountryCodeChanging(ref string value);
    partial void OnToPortCountryCodeChanged();
    partial void OnToPortAlertAddedChanging(ref bool value);
    partial void OnToPortAlertAddedChanged();
    partial void OnToPortServiceMappedChanging(ref bool value);
    partial void OnToPortServiceMappedChanged();
    partial void OnActivityStartDateChanging(ref DateTime? value);
    partial void OnActivityStartDateChanged();
    partial void OnActivityEndDateChanging(ref DateTime? value);
    partial void OnActivityEndDateChanged();
    partial void OnVoyIdChanging(ref string value);
    partial void OnVoyIdChanged();
    partial void OnVoyNumberChanging(ref string value);
    partial void OnVoyNumberChanged();
    partial void OnChtIdChanging(ref string value);
    partial void OnChtIdChanged();
    partial void OnViewNameChanging(ref string value);
    partial void OnViewNameChanged();
    partial void OnFallbackViewNameChanging(ref string value);
    partial void OnFallbackViewNameChanged();
    partial void OnEnhancedNoonReportIDChanging(ref string value);
    partial void OnEnhancedNoonReportIDChanged();
    partial void OnTotalFuelConsumptionChanging(ref decimal? value);
    partial void OnTotalFuelConsumptionChanged();
    partial void OnTotalRecordsChanging(ref int value);
    partial void OnTotalRecordsChanged();
    partial void OnEventViewNameChanging(ref string value);
    partial void OnEventViewNameChanged();
    partial void OnPlkIdEventVerificationStatusChanging(ref string value);
    partial void OnPlkIdEventVerificationStatusChanged();
    partial void OnReopenCountChanging(ref int value);
    partial void OnReopenCountChanged();
    partial void OnVesselAdditionalInfoReceivedChanging(ref bool value);
    partial void OnVesselAdditionalInfoReceivedChanged();
    partial void OnVerifiedOnChanging(ref DateTime? value);
    partial void OnVerifiedOnChanged();
    partial void OnCrwForeNameChanging(ref string value);
    partial void OnCrwForeNameChanged();
    partial void OnCrwLastNameChanging(ref string value);
    partial void OnCrwLastNameChanged();
    partial void OnRnkDescriptionChanging(ref string value);
    partial void OnRnkDescriptionChanged();
    partial void OnRnkShortCodeChanging(ref string value);
    partial void OnRnkShortCodeChanged();
    partial void OnApprovedOnChanging(ref DateTime? value);
    partial void OnApprovedOnChanged();
    partial void OnUsrNameApprovedByChanging(ref string value);
    partial void OnUsrNameApprovedByChanged();
    partial void OnRoleNameApprovedByChanging(ref string value);
    partial void OnRoleNameApprovedByChanged();
    partial void OnCharterChanging(ref string value);
    partial void OnCharterChanged();
    partial void OnChtVesselChanging(ref string value);
    partial void OnChtVesselChanged();
    partial void OnChtTypeChanging(ref string value);
    partial void OnChtTypeChanged();
    partial void OnChtNumChanging(ref string value);
    partial void OnChtNumChanged();
    partial void OnChtVoyageChanging(ref string value);
    partial void OnChtVoyageChanged();
    partial void OnActivityFromStatusChanging(ref string value);
    partial void OnActivityFromStatusChanged();
    partial void OnActivityToStatusChanging(ref string value);
    partial void OnActivityToStatusChanged();
    partial void OnActivityTypeIdChanging(ref string value);
    partial void OnActivityTypeIdChanged();

        /// <summary>
        /// This property shares _portDetails with the event detail fetch, but the fetch writes the
        /// field directly, so bindings to this property are not told about fetched values. The
        /// setter stores and notifies even when the reference is unchanged.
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
        /// The fetch in SetHeaderDetailsAsync writes the backing field directly, so bindings here
        /// are not notified of fetched headers. A value set here is what the next port event
        /// navigation sends, unless a newer fetch replaces it first.
        /// </summary>
        public PortCallHeaderDetail PortCallHeaderDetail
        {
            get { return _portCallHeaderDetail; }
            set
            {
                _portCallHeaderDetail = value;
                RaisePropertyChanged(() => PortCallHeaderDetail);
            }
        }

    /// <summary>
    /// RelayCommand is built here from a synchronous Action, so this async void wrapper starts the
    /// navigation and returns to the caller at the first incomplete await.
    /// </summary>
    private async void NavigateToEventDetail()
    {
        await NavigateToEventDetailAsync();
    }
}
