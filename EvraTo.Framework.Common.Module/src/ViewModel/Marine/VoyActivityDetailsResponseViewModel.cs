/*
 * Wraps one voyage activity row (a VoyActivityDetailsResponse) for binding and drill-through
 * navigation. Entity-backed properties pass reads and writes straight to the entity through the
 * Changing hook, object.Equals check, dirty marking, Changed hook and notification. OnInitialised
 * derives two kinds of view-only state from the entity: a visibility flag taken from the activity
 * status text, and a port-alert colour and tooltip taken from the priority key. Both constructors
 * run OnInitialised, and nothing else recomputes that state. Commands are created lazily and pass
 * the row's ids (VesId, PosId, VoyId, ChtId, ID) to navigation or dialog services; the auto-open
 * command first asks for confirmation and then calls EditActivity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    /// <summary>
    /// ViewModel for the VoyActivityDetailsResponse entity.
    /// Adds activity-status visibility flag, computed port-alert priority KPI / tooltip,
    /// and the drill-through commands.
    /// </summary>
    public partial class VoyActivityDetailsResponseViewModel : BaseEntityWrapper<VoyActivityDetailsResponse>
    {
        /// <summary>
        /// Backing field for CanOpenPortServices. It starts false, and nothing in this class
        /// assigns it apart from that property's setter.
        /// </summary>
        private bool _canOpenPortServices;
        #region Fields

        /// <summary>
        /// Nothing in this file reads or writes this field.
        /// </summary>
        private EvraTo.Framework.Common.Model.Marine.VoyageReporting.DigitalVerificationEventListResponse _digitalVerificationEventList;
        /// <summary>
        /// Starts false and is set in OnInitialised from ActivityStatusName.
        /// </summary>
        private bool _isActivityStatusVisible;
        /// <summary>
        /// Holds its default until SetAlertPriorityStatus matches one of the four priority keys.
        /// </summary>
        private KPI _portAlertStatusKPI;
        /// <summary>
        /// Starts null and, like the KPI, changes only when a priority key matches.
        /// </summary>
        private string _portAlertStatusTooltip;
        /// <summary>
        /// Each command is created on first read and then cached, so bindings always get the same
        /// instance.
        /// </summary>
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand = null;
        /// <summary>
        /// Cached with the same lazy pattern as the command above.
        /// </summary>
        private RelayCommand _openPortServicesCommand = null;
        private RelayCommand _showAgentInformationCommand = null;
        private RelayCommand _viewCharterDetailsCommand = null;
        private RelayCommand _viewVoyageDetailsCommand = null;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Plain view state that is not backed by the entity, so setting it never marks the record
        /// dirty.
        /// </summary>
        public bool IsActivityStatusVisible
        {
            get
            {
                return _isActivityStatusVisible;
            }
            set
            {
                Set(() => IsActivityStatusVisible, ref _isActivityStatusVisible, value);
            }
        }

        /// <summary>
        /// Only SetAlertPriorityStatus writes it inside this class, so it follows PriorityId only
        /// at initialisation.
        /// </summary>
        public KPI PortAlertStatusKPI
        {
            get
            {
                return _portAlertStatusKPI;
            }
            set
            {
                Set(() => PortAlertStatusKPI, ref _portAlertStatusKPI, value);
            }
        }

        /// <summary>
        /// Holds the description text of the matched AlertPriority member, which is what separates
        /// Critical from High when both are red.
        /// </summary>
        public string PortAlertStatusTooltip
        {
            get
            {
                return _portAlertStatusTooltip;
            }
            set
            {
                Set(() => PortAlertStatusTooltip, ref _portAlertStatusTooltip, value);
            }
        }

        // ---- Pass-through entity projections ----

        public string VesId
        {
            get
            {
                // Reads fall back to null while no entity is wrapped, so bindings see an empty
                // value rather than throw.
                return Entity != null ? Entity.vesId : null;
            }
            set
            {
                // Writes with no wrapped entity are dropped silently, and no change notification
                // is raised.
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref, so it can replace the incoming
                    // value before it is compared and stored.
                    OnvesIdChanging(ref value);
                    // Compares with object.Equals, so two nulls count as equal and rewriting the
                    // same value does not mark the record dirty.
                    if (!object.Equals(Entity.vesId, value))
                    {
                        Entity.vesId = value;
                        AddConditionalIsDirty();
                        OnvesIdChanged();
                    }
                    // This notification runs even when the value is unchanged, so the view
                    // re-reads a value the Changing hook may have rewritten.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Also used as the key for the agent details view, the single entry in the dialog's
        /// PosIdList, and the port-call editor in EditActivity.
        /// </summary>
        public string PosId
        {
            get
            {
                return Entity != null ? Entity.posId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnposIdChanging(ref value);
                    if (!object.Equals(Entity.posId, value))
                    {
                        Entity.posId = value;
                        AddConditionalIsDirty();
                        OnposIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// Nullable, unlike the date in the project header wrapper. A null Nullable boxes to null,
        /// so object.Equals treats null-to-null as no change.
        /// </summary>
        public Nullable<DateTime> FromDate
        {
            get
            {
                // The null-conditional read gives a null date when no entity is wrapped.
                return Entity?.fromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromDateChanging(ref value);
                    if (!object.Equals(Entity.fromDate, value))
                    {
                        Entity.fromDate = value;
                        AddConditionalIsDirty();
                        OnfromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Sent to the port services dialog under the key "PortId".
        /// </summary>
        public string FromPortId
        {
            get
            {
                return Entity != null ? Entity.fromPortId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortIdChanging(ref value);
                    if (!object.Equals(Entity.fromPortId, value))
                    {
                        Entity.fromPortId = value;
                        AddConditionalIsDirty();
                        OnfromPortIdChanged();
                    }
                    RaisePropertyChanged(() => FromPortId);
                }
            }
        }

        public string FromStatus
        {
            get
            {
                return Entity != null ? Entity.fromStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromStatusChanging(ref value);
                    if (!object.Equals(Entity.fromStatus, value))
                    {
                        Entity.fromStatus = value;
                        AddConditionalIsDirty();
                        OnfromStatusChanged();
                    }
                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }

        public string PortLocationTypeName
        {
            get
            {
                return Entity != null ? Entity.portLocationTypeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnportLocationTypeNameChanging(ref value);
                    if (!object.Equals(Entity.portLocationTypeName, value))
                    {
                        Entity.portLocationTypeName = value;
                        AddConditionalIsDirty();
                        OnportLocationTypeNameChanged();
                    }
                    RaisePropertyChanged(() => PortLocationTypeName);
                }
            }
        }

        public string FromPortName
        {
            get
            {
                return Entity != null ? Entity.fromPortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortNameChanging(ref value);
                    if (!object.Equals(Entity.fromPortName, value))
                    {
                        Entity.fromPortName = value;
                        AddConditionalIsDirty();
                        OnfromPortNameChanged();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }

        public string FromPortCountryCode
        {
            get
            {
                return Entity != null ? Entity.fromPortCountryCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortCountryCodeChanging(ref value);
                    if (!object.Equals(Entity.fromPortCountryCode, value))
                    {
                        Entity.fromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnfromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => FromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Becomes the dialog's HasAlertTab flag, where null counts as false.
        /// </summary>
        public Nullable<bool> FromPortAlertAdded
        {
            get
            {
                return Entity?.fromPortAlertAdded;
            }
            set
            {
                if (Entity != null)
                {
                    OnfromPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.fromPortAlertAdded, value))
                    {
                        Entity.fromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnfromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => FromPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this value. A later write through this setter does not recompute
        /// IsActivityStatusVisible.
        /// </summary>
        public string ActivityStatusName
        {
            get
            {
                return Entity != null ? Entity.activityStatusName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityStatusNameChanging(ref value);
                    if (!object.Equals(Entity.activityStatusName, value))
                    {
                        Entity.activityStatusName = value;
                        AddConditionalIsDirty();
                        OnactivityStatusNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityStatusName);
                }
            }
        }

        public string ExternalSourceName
        {
            get
            {
                return Entity != null ? Entity.externalSourceName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnexternalSourceNameChanging(ref value);
                    if (!object.Equals(Entity.externalSourceName, value))
                    {
                        Entity.externalSourceName = value;
                        AddConditionalIsDirty();
                        OnexternalSourceNameChanged();
                    }
                    RaisePropertyChanged(() => ExternalSourceName);
                }
            }
        }

        public string ActivityName
        {
            get
            {
                return Entity != null ? Entity.activityName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnactivityNameChanging(ref value);
                    if (!object.Equals(Entity.activityName, value))
                    {
                        Entity.activityName = value;
                        AddConditionalIsDirty();
                        OnactivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }

        public string PlaId
        {
            get
            {
                return Entity != null ? Entity.plaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnplaIdChanging(ref value);
                    if (!object.Equals(Entity.plaId, value))
                    {
                        Entity.plaId = value;
                        AddConditionalIsDirty();
                        OnplaIdChanged();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        /// <summary>
        /// Gates ShowAgentInformation and sets the dialog's HasAgentTab flag; null counts as false
        /// in both.
        /// </summary>
        public Nullable<bool> HasPortAgent
        {
            get
            {
                return Entity?.hasPortAgent;
            }
            set
            {
                if (Entity != null)
                {
                    OnhasPortAgentChanging(ref value);
                    if (!object.Equals(Entity.hasPortAgent, value))
                    {
                        Entity.hasPortAgent = value;
                        AddConditionalIsDirty();
                        OnhasPortAgentChanged();
                    }
                    RaisePropertyChanged(() => HasPortAgent);
                }
            }
        }

        /// <summary>
        /// Becomes the dialog's HasServiceTab flag, where null counts as false.
        /// </summary>
        public Nullable<bool> PortServiceMapped
        {
            get
            {
                return Entity?.portServiceMapped;
            }
            set
            {
                if (Entity != null)
                {
                    OnportServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.portServiceMapped, value))
                    {
                        Entity.portServiceMapped = value;
                        AddConditionalIsDirty();
                        OnportServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => PortServiceMapped);
                }
            }
        }

        /// <summary>
        /// Passed as the charter id to the charter view in ViewCharterDetails.
        /// </summary>
        public string ChtId
        {
            get
            {
                return Entity != null ? Entity.chtId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnchtIdChanging(ref value);
                    if (!object.Equals(Entity.chtId, value))
                    {
                        Entity.chtId = value;
                        AddConditionalIsDirty();
                        OnchtIdChanged();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }

        public string CharterNo
        {
            get
            {
                return Entity != null ? Entity.charterNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    OncharterNoChanging(ref value);
                    if (!object.Equals(Entity.charterNo, value))
                    {
                        Entity.charterNo = value;
                        AddConditionalIsDirty();
                        OncharterNoChanged();
                    }
                    RaisePropertyChanged(() => CharterNo);
                }
            }
        }

        /// <summary>
        /// Passed as VoyageId when the voyage view is opened read-only.
        /// </summary>
        public string VoyId
        {
            get
            {
                return Entity != null ? Entity.voyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnvoyIdChanging(ref value);
                    if (!object.Equals(Entity.voyId, value))
                    {
                        Entity.voyId = value;
                        AddConditionalIsDirty();
                        OnvoyIdChanged();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }

        public string VoyageNo
        {
            get
            {
                return Entity != null ? Entity.voyageNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnvoyageNoChanging(ref value);
                    if (!object.Equals(Entity.voyageNo, value))
                    {
                        Entity.voyageNo = value;
                        AddConditionalIsDirty();
                        OnvoyageNoChanged();
                    }
                    RaisePropertyChanged(() => VoyageNo);
                }
            }
        }

        /// <summary>
        /// Key matched against AlertPriority keys in SetAlertPriorityStatus; a change here does not
        /// update the colour or tooltip, which are set only during initialisation.
        /// </summary>
        public string PriorityId
        {
            get
            {
                return Entity != null ? Entity.PriorityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPriorityIdChanging(ref value);
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                        OnPriorityIdChanged();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Has no can-execute check, so the command is always enabled; the confirmation dialog is
        /// the only gate before EditActivity runs.
        /// </summary>
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                if (_navigateVoyageReportingWithAutoOpenCommand == null)
                {
                    // The method group is bound once, and each execution reads the entity values
                    // current at that moment.
                    _navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen);
                }

                return _navigateVoyageReportingWithAutoOpenCommand;
            }
        }

        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                if (_openPortServicesCommand == null)
                {
                    // CanOpenPortServices is the can-execute check. RelayCommand re-queries it
                    // only when the command manager asks, so it may not follow field changes at
                    // once.
                    _openPortServicesCommand = new RelayCommand(OpenPortServices, CanOpenPortServices);
                }

                return _openPortServicesCommand;
            }
        }

        /// <summary>
        /// Has no can-execute check; ShowAgentInformation tests HasPortAgent itself, so the button
        /// stays enabled even when clicking it does nothing.
        /// </summary>
        public RelayCommand ShowAgentInformationCommand
        {
            get
            {
                if (_showAgentInformationCommand == null)
                {
                    _showAgentInformationCommand = new RelayCommand(ShowAgentInformation);
                }

                return _showAgentInformationCommand;
            }
        }

        public RelayCommand ViewCharterDetailsCommand
        {
            get
            {
                if (_viewCharterDetailsCommand == null)
                {
                    _viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails);
                }

                return _viewCharterDetailsCommand;
            }
        }

        public RelayCommand ViewVoyageDetailsCommand
        {
            get
            {
                if (_viewVoyageDetailsCommand == null)
                {
                    _viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails);
                }

                return _viewVoyageDetailsCommand;
            }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// The base is given a new empty entity, so at construction time every projected field
        /// reads null. Status flags and alert priority computed here reflect that empty entity
        /// unless the partial hooks fill it first.
        /// </summary>
        public VoyActivityDetailsResponseViewModel(Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new VoyActivityDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything the creation hook sets up is
            // already present when the derived flags are computed.
            OnCreated();
            // OnInitialised is public, so a caller that replaces entity values later can run it
            // again to refresh the derived state.
            OnInitialised();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Derives display-only state from the current entity values. Call it again after loading a
        /// different entity, because nothing else recomputes this state.
        /// </summary>
        public void OnInitialised()
        {
            // The status field holds display text, so it is compared against the enum description,
            // not a key. If the description wording differs, the flag stays false.
            IsActivityStatusVisible = ActivityStatusName == POSActivityStatus.Proposed.GetDescription();

            // Alert priority colouring / tooltip
            SetAlertPriorityStatus();
        }

        /// <summary>
        /// Maps the priority key to a traffic-light KPI. Critical and High give red, Low and Normal
        /// give green. An empty or unknown key leaves the previous KPI and tooltip unchanged rather
        /// than clearing them.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            // A null, empty or whitespace key skips all branches. For example, "  " keeps whatever
            // KPI and tooltip were there before.
            if (!string.IsNullOrWhiteSpace(PriorityId))
            {
                // The == operator on strings is ordinal and case-sensitive, so a key that differs
                // from the enum key only in case falls through every branch.
                if (PriorityId == AlertPriority.Critical.GetKeyValue<AlertPriority>())
                {
                    // Critical and High both map to KPI_RED, so only the tooltip text tells them
                    // apart.
                    PortAlertStatusKPI = KPI.KPI_RED;
                    PortAlertStatusTooltip = AlertPriority.Critical.GetDescription<AlertPriority>();
                }
                else if (PriorityId == AlertPriority.High.GetKeyValue<AlertPriority>())
                {
                    PortAlertStatusKPI = KPI.KPI_RED;
                    PortAlertStatusTooltip = AlertPriority.High.GetDescription<AlertPriority>();
                }
                else if (PriorityId == AlertPriority.Low.GetKeyValue<AlertPriority>())
                {
                    PortAlertStatusKPI = KPI.KPIGreen;
                    PortAlertStatusTooltip = AlertPriority.Low.GetDescription<AlertPriority>();
                }
                else if (PriorityId == AlertPriority.Normal.GetKeyValue<AlertPriority>())
                {
                    PortAlertStatusKPI = KPI.KPIGreen;
                    PortAlertStatusTooltip = AlertPriority.Normal.GetDescription<AlertPriority>();
                }
            }
        }

        /// <summary>
        /// VoyId, VesId and ID are read when the command runs, not when it was created.
        /// </summary>
        private void ViewVoyageDetails()
        {
            // Opens the voyage read-only: CanEditView is false, and ParentId links back to this
            // record's ID.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext,
                new VoyageListParameter()
                {
                    VoyageId = VoyId,
                    VesselId = VesId,
                    ParentId = ID,
                    CanEditView = false,
                });
        }

        /// <summary>
        /// VesId, ChtId and ID are passed by position and all three are strings, so swapping them
        /// would still compile.
        /// </summary>
        private void ViewCharterDetails()
        {
            // The final false argument opens the charter view without edit rights, matching the
            // voyage drill-through.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext
                , VesId
                , ChtId
                , ID
                , false);
        }

        private void ShowAgentInformation()
        {
            // A null HasPortAgent counts as false, so the command does nothing when agent presence
            // is unknown.
            if (HasPortAgent.GetValueOrDefault())
            {
                // Only PosId and VesId are sent; the voyage and charter ids are left unset on the
                // parameter.
                VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, new VoyageListParameter() { PosId = PosId, VesselId = VesId });
            }
        }

        /// <summary>
        /// Does not test CanOpenPortServices itself; only the command's can-execute path does.
        /// </summary>
        private void OpenPortServices()
        {
            // The dictionary is rebuilt on each execution, so the dialog receives the flags and
            // ids as they are at that moment.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        /// <summary>
        /// Keys are looked up by name by the dialog, so renaming any of them breaks the dialog. A
        /// null nullable flag turns into a false tab flag.
        /// </summary>
        private Dictionary<string, Object> GetPortServicesDialog()
            => new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "PortId", FromPortId },
                { "VesselId", VesId },
                { "HasAlertTab", FromPortAlertAdded.HasValue && FromPortAlertAdded.Value },
                { "HasAgentTab", HasPortAgent.HasValue && HasPortAgent.Value },
                { "HasServiceTab", PortServiceMapped.HasValue && PortServiceMapped.Value },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string>() { PosId } }
            };

        /// <summary>
        /// Shown when adding an event while the activity is not Confirmed. Only an explicit yes
        /// opens the editor; cancel or a null result does nothing.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            // The callback receives a nullable bool, and only a value of true leads to
            // EditActivity.
            VMService.DialogService.Confirm("Activity status must be Confirmed to add an event. Will you like to update the status for activity?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    EditActivity();
                }
            });
        }

        /// <summary>
        /// Opens the port-call editor with both the view and the activity type editable, so the
        /// user can change the status there.
        /// </summary>
        public void EditActivity()
        {
            // Both edit flags are true, unlike the read-only voyage and charter drill-throughs.
            // Voyage and charter ids are not sent.
            var portCallParameter = new VoyageListParameter()
            {
                VesselId = VesId,
                PosId = PosId,
                CanEditView = true,
                CanModifyActivityType = true
            };
            VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, portCallParameter);
        }

        #endregion Methods
        /// <summary>
        /// Hooks for the entity-backed setters. The Changing hooks take ref parameters so they can
        /// replace a value before it is compared.
        /// </summary>
        partial void OnvesIdChanging(ref string value);
        partial void OnvesIdChanged();
        partial void OnposIdChanging(ref string value);
        partial void OnposIdChanged();
        partial void OnfromDateChanging(ref Nullable<DateTime> value);
        partial void OnfromDateChanged();
        partial void OnfromPortIdChanging(ref string value);
        partial void OnfromPortIdChanged();
        partial void OnfromStatusChanging(ref string value);
        partial void OnfromStatusChanged();
        partial void OnportLocationTypeNameChanging(ref string value);
        partial void OnportLocationTypeNameChanged();
        partial void OnfromPortNameChanging(ref string value);
        partial void OnfromPortNameChanged();
        partial void OnfromPortCountryCodeChanging(ref string value);
        partial void OnfromPortCountryCodeChanged();
        partial void OnfromPortAlertAddedChanging(ref Nullable<bool> value);
        partial void OnfromPortAlertAddedChanged();
        partial void OnactivityStatusNameChanging(ref string value);
        partial void OnactivityStatusNameChanged();
        partial void OnexternalSourceNameChanging(ref string value);
        partial void OnexternalSourceNameChanged();
        partial void OnactivityNameChanging(ref string value);
        partial void OnactivityNameChanged();
        partial void OnplaIdChanging(ref string value);
        partial void OnplaIdChanged();
        partial void OnhasPortAgentChanging(ref Nullable<bool> value);
        partial void OnhasPortAgentChanged();
        partial void OnportServiceMappedChanging(ref Nullable<bool> value);
        partial void OnportServiceMappedChanged();
        partial void OnchtIdChanging(ref string value);
        partial void OnchtIdChanged();
        partial void OncharterNoChanging(ref string value);
        partial void OncharterNoChanged();
        partial void OnvoyIdChanging(ref string value);
        partial void OnvoyIdChanged();
        partial void OnvoyageNoChanging(ref string value);
        partial void OnvoyageNoChanged();
        partial void OnPriorityIdChanging(ref string value);
        partial void OnPriorityIdChanged();

        /// <summary>
        /// The setter neither compares nor marks the record dirty, so assigning the same value
        /// still raises a notification.
        /// </summary>
        public bool CanOpenPortServices
        {
            get { return _canOpenPortServices; }
            set
            {
                _canOpenPortServices = value;
                RaisePropertyChanged(() => CanOpenPortServices);
            }
        }
        /// <summary>
        /// Wraps an entity supplied by the caller, passing false as the base's third argument where
        /// the other constructor passes true. OnCreated is not called. OnInitialised then derives
        /// the flags from the loaded values: for example, a PriorityId equal to the High key gives
        /// KPI_RED and the High description as the tooltip.
        /// </summary>
        public VoyActivityDetailsResponseViewModel(VoyActivityDetailsResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
