/*
 * Wraps one PortCallPendingAlertDetail entity for binding. It exposes the entity's fields as
 * properties that write through to it and adds commands that open related voyage, charter, agent,
 * port-service and activity views through VMService.ModuleNavigationService. Each entity-backed
 * setter does the same steps in the same order: a Changing hook that may rewrite the value, an
 * equality check, the write, dirty marking, a Changed hook, then a change notification. The
 * navigation methods build their parameters from the current property values when they run,
 * together with ID, NavigationContext and IsVesselView from the base wrapper. PriorityKPI is not
 * stored; it is worked out from PriorityId on every read.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class PortCallPendingAlertDetailViewModel : BaseEntityWrapper<PortCallPendingAlertDetail>
    {
        /// <summary>
        /// Wraps an entity that already exists. Unlike the constructor that creates a fresh entity,
        /// it passes false as the third base argument and does not call OnCreated or OnInitialised.
        /// </summary>
        public PortCallPendingAlertDetailViewModel(PortCallPendingAlertDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public String VesId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // With no entity the getter returns null rather than throwing. VesId goes into
                // every navigation this class starts.
                return Entity != null ? Entity.VesId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // With no entity the whole setter is skipped, so no hook runs, nothing is marked
                // dirty and no notification is raised.
                if (Entity != null)
                {
                    // The value is passed by ref, so a Changing hook can replace it before the
                    // comparison below. The comparison and the write then use the replaced value.
                    OnVesIdChanging(ref value);
                    // Object.Equals treats two nulls as equal. Setting null over null therefore
                    // leaves the dirty state alone.
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // Dirty marking and the Changed hook happen only when the stored value
                        // really changes. Example: setting "A" when the entity already holds "A"
                        // skips both.
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // The notification sits outside the equality check, so it fires even for an
                    // unchanged value. Bound views still refresh when a Changing hook rewrote what
                    // was typed.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public String PosId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // PosId is passed to agent details, to activity editing, and as the single entry
                // of PosIdList for the port services dialog.
                return Entity != null ? Entity.PosId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        public DateTime? FromDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Object.Equals in the setter boxes both nullable dates. A null and a set date
                // differ, and two equal dates compare equal.
                return Entity == null ? default(DateTime?) : Entity.FromDate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!Object.Equals(Entity.FromDate, value))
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
        /// The Id of the Port in the PCL
        /// </summary>
        public String FromPortId
        {
            // Both CanOpenPortServices and the port services dialog parameters read this value. A
            // blank id disables OpenPortServicesCommand.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return Entity != null ? Entity.FromPortId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromPortIdChanging(ref value);
                    if (!Object.Equals(Entity.FromPortId, value))
                    {
                        Entity.FromPortId = value;
                        AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => FromPortId);
                }
            }
        }

        public String FromStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Like the other string properties, this follows the same write-through pattern as
                // VesId.
                return Entity != null ? Entity.FromStatus : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromStatusChanging(ref value);
                    if (!Object.Equals(Entity.FromStatus, value))
                    {
                        Entity.FromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }
                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }

        public String PortLocationTypeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // No method in this class reads this value; it is only held and bound.
                return Entity != null ? Entity.PortLocationTypeName : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPortLocationTypeNameChanging(ref value);
                    if (!Object.Equals(Entity.PortLocationTypeName, value))
                    {
                        Entity.PortLocationTypeName = value;
                        AddConditionalIsDirty();
                        OnPortLocationTypeNameChanged();
                    }
                    RaisePropertyChanged(() => PortLocationTypeName);
                }
            }
        }

        public String FromPortName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Exposed for display only; nothing in this class derives anything from it.
                return Entity != null ? Entity.FromPortName : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromPortNameChanging(ref value);
                    if (!Object.Equals(Entity.FromPortName, value))
                    {
                        Entity.FromPortName = value;
                        AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }

        public String FromPortCountryCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Stored as given; no format or length check is applied here.
                return Entity != null ? Entity.FromPortCountryCode : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromPortCountryCodeChanging(ref value);
                    if (!Object.Equals(Entity.FromPortCountryCode, value))
                    {
                        Entity.FromPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnFromPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => FromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Whether port alerts are added for the port
        /// </summary>
        public Boolean? FromPortAlertAdded
        {
            // Turned into the HasAlertTab flag of the port services dialog, with null read as
            // false.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return Entity == null ? default(Boolean?) : Entity.FromPortAlertAdded;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnFromPortAlertAddedChanging(ref value);
                    // With nullable booleans, null and false are different values, so setting
                    // false over null marks the record dirty.
                    if (!Object.Equals(Entity.FromPortAlertAdded, value))
                    {
                        Entity.FromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnFromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => FromPortAlertAdded);
                }
            }
        }

        public String ActivityStatusName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The name is not compared with anything here; IsActivityStatusVisible is a
                // separate flag and is not derived from it.
                return Entity != null ? Entity.ActivityStatusName : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnActivityStatusNameChanging(ref value);
                    if (!Object.Equals(Entity.ActivityStatusName, value))
                    {
                        Entity.ActivityStatusName = value;
                        AddConditionalIsDirty();
                        OnActivityStatusNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityStatusName);
                }
            }
        }

        /// <summary>
        /// The short name of the source application
        /// </summary>
        public String ExternalSourceName
        {
            // Only passed through for display; no code here branches on it.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return Entity != null ? Entity.ExternalSourceName : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnExternalSourceNameChanging(ref value);
                    if (!Object.Equals(Entity.ExternalSourceName, value))
                    {
                        Entity.ExternalSourceName = value;
                        AddConditionalIsDirty();
                        OnExternalSourceNameChanged();
                    }
                    RaisePropertyChanged(() => ExternalSourceName);
                }
            }
        }

        public String ActivityName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Held for binding; no command in this class uses it.
                return Entity != null ? Entity.ActivityName : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!Object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }

        public String PlaId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Stored and compared as a plain string, with no lookup.
                return Entity != null ? Entity.PlaId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!Object.Equals(Entity.PlaId, value))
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
        /// Whether the activity has port agents or not
        /// </summary>
        public Boolean? HasPortAgent
        {
            // Gates ShowAgentInformation, where only true navigates, and becomes the HasAgentTab
            // flag of the port services dialog.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return Entity == null ? default(Boolean?) : Entity.HasPortAgent;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnHasPortAgentChanging(ref value);
                    if (!Object.Equals(Entity.HasPortAgent, value))
                    {
                        Entity.HasPortAgent = value;
                        AddConditionalIsDirty();
                        OnHasPortAgentChanged();
                    }
                    RaisePropertyChanged(() => HasPortAgent);
                }
            }
        }

        /// <summary>
        /// Whether port service are added for the port or not
        /// </summary>
        public Boolean? PortServiceMapped
        {
            // Becomes the HasServiceTab flag of the port services dialog, with null read as false.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return Entity == null ? default(Boolean?) : Entity.PortServiceMapped;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPortServiceMappedChanging(ref value);
                    if (!Object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => PortServiceMapped);
                }
            }
        }

        public String ChtId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // ViewCharterDetails passes this id along with VesId and ID.
                return Entity != null ? Entity.ChtId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnChtIdChanging(ref value);
                    if (!Object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                        OnChtIdChanged();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }

        public String CharterNo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Only exposed for display; ViewCharterDetails uses ChtId, not this number.
                return Entity != null ? Entity.CharterNo : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnCharterNoChanging(ref value);
                    if (!Object.Equals(Entity.CharterNo, value))
                    {
                        Entity.CharterNo = value;
                        AddConditionalIsDirty();
                        OnCharterNoChanged();
                    }
                    RaisePropertyChanged(() => CharterNo);
                }
            }
        }

        public String VoyId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // ViewVoyageDetails sends this value as VoyageId.
                return Entity != null ? Entity.VoyId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnVoyIdChanging(ref value);
                    if (!Object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }

        public String VoyageNo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Display only; voyage navigation uses VoyId rather than this number.
                return Entity != null ? Entity.VoyageNo : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnVoyageNoChanging(ref value);
                    if (!Object.Equals(Entity.VoyageNo, value))
                    {
                        Entity.VoyageNo = value;
                        AddConditionalIsDirty();
                        OnVoyageNoChanged();
                    }
                    RaisePropertyChanged(() => VoyageNo);
                }
            }
        }

        public Boolean IsAcknowledged
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Non-nullable, so with no entity the getter returns false, not null.
                return Entity != null ? Entity.IsAcknowledged : default(Boolean);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnIsAcknowledgedChanging(ref value);
                    // Object.Equals boxes both bools and compares their values, so writing the
                    // same flag again does not mark the record dirty.
                    if (!Object.Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        AddConditionalIsDirty();
                        OnIsAcknowledgedChanged();
                    }
                    RaisePropertyChanged(() => IsAcknowledged);
                }
            }
        }

        public String Priority
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Not used by PriorityKPI; the KPI is derived from PriorityId only.
                return Entity != null ? Entity.Priority : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public String PriorityId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Read by GetKPIForPriority each time PriorityKPI is read. This setter raises a
                // notification for PriorityId only.
                return Entity != null ? Entity.PriorityId : default(String);
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Entity != null)
                {
                    OnPriorityIdChanging(ref value);
                    if (!Object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                        OnPriorityIdChanged();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        /// <summary>
        /// Kept in the view model, not in the entity, so changing it never marks the record dirty.
        /// </summary>
        private Boolean _isActivityStatusVisible;
        public Boolean IsActivityStatusVisible
        {
            get { return _isActivityStatusVisible; }
            // Set compares before assigning and raises a notification only when the value actually
            // changes, unlike the entity setters above.
            set { Set(() => IsActivityStatusVisible, ref _isActivityStatusVisible, value); }
        }
        
        public KPI PriorityKPI
        {
            // Recomputed on every read with no caching, so it always reflects the PriorityId at
            // that moment.
            get { return GetKPIForPriority(); }
        }

        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same command
                // instance. It has no can-execute check.
                return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand
                           = new RelayCommand(NavigateVoyageReportWithAutoOpen));
            }
        }

        private RelayCommand<object> _openPortServicesCommand;
        public RelayCommand<object> OpenPortServicesCommand
        {
            get
            {
                // CanOpenPortServices is the can-execute predicate. The command parameter is
                // ignored there and only read by OpenPortServices.
                return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand<object>(OpenPortServices, CanOpenPortServices));
            }
        }

        private RelayCommand _showAgentInformationCommand;
        public RelayCommand ShowAgentInformationCommand
        {
            get
            {
                // No can-execute predicate; the HasPortAgent check happens inside
                // ShowAgentInformation instead.
                return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation));
            }
        }

        private RelayCommand _viewCharterDetailsCommand;
        public RelayCommand ViewCharterDetailsCommand
        {
            // Lazily created and cached like the other commands.
            get { return _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails)); }
        }

        private RelayCommand _viewVoyageDetailsCommand;
        public RelayCommand ViewVoyageDetailsCommand
        {
            // Lazily created and cached; always executable.
            get { return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails)); }
        }

        /// <summary>
        /// Creates a fresh, empty entity and passes true as the third base argument. It then calls
        /// OnCreated before OnInitialised, and that order is kept.
        /// </summary>
        public PortCallPendingAlertDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortCallPendingAlertDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        private void ViewVoyageDetails()
        {
            // ID from the base wrapper is sent as ParentId. CanEditView is false here, while
            // EditActivity sets it to true.
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext,
                    new VoyageListParameter()
                     {
                         VoyageId = VoyId,
                         VesselId = VesId,
                         ParentId = ID,
                         CanEditView = false,
                     });
        }

        private void ViewCharterDetails()
        {
            // ID is passed as the parent id, alongside the vessel and charter ids, with false as
            // the final argument.
            VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, ChtId, ID, false);
        }

        private void ShowAgentInformation()
        {
            // Only true navigates. When HasPortAgent is null or false, the command does nothing
            // and shows no message.
            if ((HasPortAgent).GetValueOrDefault())
            {
                VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext,
                    new VoyageListParameter()
                    {
                        PosId = PosId,
                        VesselId = VesId
                    });
            }
        }

        /// <summary>
        /// The port services dialog opens on a port of a vessel, so both must be set.
        /// </summary>
        private bool CanOpenPortServices(object parameter)
        {
            // Whitespace counts as missing. Example: FromPortId "  " with VesId "V1" returns
            // false, and the command stays disabled.
            return !string.IsNullOrWhiteSpace(FromPortId) && !string.IsNullOrWhiteSpace(VesId);
        }

        private void OpenPortServices(object parameter)
        {
            // Stays null unless the parameter is a bool or a string that parses as one.
            // GetPortServicesDialog then treats null as false.
            bool? isViewMode = null;

            // A boxed bool, for example from a binding with a bool value, is used as is.
            if (parameter is bool)
            {
                isViewMode = (bool)parameter;
            }
            else if (parameter is string)
            {
                bool result;
                // Boolean.TryParse ignores case, so a string parameter such as "True" or "false"
                // from XAML works. Example: "yes" fails to parse, isViewMode stays null, and
                // IsInViewMode becomes false.
                if (Boolean.TryParse((string)parameter, out result))
                {
                    isViewMode = result;
                }
            }

            // No check is repeated here, so calling this directly bypasses the CanOpenPortServices
            // condition.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog(isViewMode));
        }

        private Dictionary<string, object> GetPortServicesDialog(bool? isViewMode)
        {
            // Each nullable flag collapses to false when null, so the dialog always receives plain
            // bools. PosIdList always holds exactly one entry, even when PosId is null.
            var parameter = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "PortId", FromPortId },
                { "VesselId", VesId },
                { "HasAlertTab", FromPortAlertAdded != null && (bool)FromPortAlertAdded },
                { "HasAgentTab", HasPortAgent != null && (bool)HasPortAgent },
                { "HasServiceTab", PortServiceMapped != null && (bool)PortServiceMapped },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string>() { PosId } },
                { "IsInViewMode", isViewMode != null && (bool)isViewMode }
            };
            // A new dictionary is built on each call, so later property changes do not affect a
            // dialog that is already open.
            return parameter;
        }

        private void NavigateVoyageReportWithAutoOpen()
        {
            // The prompt text is a literal string, not a resource. The callback gets a nullable
            // bool.
            VMService.DialogService.Confirm("Activity status must be Confirmed to add an event. Will you like to update the status for activity?", confirmed =>
            {
                // Only an explicit true continues. A null from a dismissed prompt and a false both
                // do nothing.
                if (confirmed.HasValue && confirmed.Value)
                {
                    EditActivity();
                }
            });
        }

        /// <summary>
        /// Public, so it can also be called without the confirmation prompt. It opens the port call
        /// editor for the current vessel and port call, with editing and activity type changes
        /// allowed.
        /// </summary>
        public void EditActivity()
        {
            // Only VesId and PosId come from the entity. No voyage, charter or parent id is passed
            // here.
            var parameter = new VoyageListParameter()
            {
                VesselId = VesId,
                PosId = PosId,
                CanEditView = true,
                CanModifyActivityType = true
            };

            VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, parameter);
        }

        private KPI GetKPIForPriority()
        {
            // Stays null when PriorityId is blank, and null falls through to the default case
            // below.
            AlertPriority? priority = null;
            if (!string.IsNullOrWhiteSpace(PriorityId))
                priority = EnumsHelper.GetEnumById<AlertPriority>(PriorityId);

            // Switching on the nullable enum lets null reach the default case.
            switch (priority)
            {
                // Example: a PriorityId that resolves to Immediate gives KPI.HighPriority, the
                // same as High.
                case AlertPriority.High:
                case AlertPriority.Immediate:
                    return KPI.HighPriority;

                // Low and Medium share one result, so the KPI tells only two levels apart.
                case AlertPriority.Low:
                case AlertPriority.Medium:
                    return KPI.LowPriority;
                // Blank ids and any AlertPriority not listed above end here.
                default:
                    {
                        return KPI.NA;
                    }
            }
        }
        /// <summary>
        /// Hooks called by the setters above. A Changing hook may rewrite the incoming value, and a
        /// Changed hook runs only after a real change. If no part of the class implements a hook,
        /// calls to it have no effect and the value passes through unchanged.
        /// </summary>
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnPosIdChanging(ref String value);
        partial void OnPosIdChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnFromPortIdChanging(ref String value);
        partial void OnFromPortIdChanged();
        partial void OnFromStatusChanging(ref String value);
        partial void OnFromStatusChanged();
        partial void OnPortLocationTypeNameChanging(ref String value);
        partial void OnPortLocationTypeNameChanged();
        partial void OnFromPortNameChanging(ref String value);
        partial void OnFromPortNameChanged();
        partial void OnFromPortCountryCodeChanging(ref String value);
        partial void OnFromPortCountryCodeChanged();
        partial void OnFromPortAlertAddedChanging(ref Boolean? value);
        partial void OnFromPortAlertAddedChanged();
        partial void OnActivityStatusNameChanging(ref String value);
        partial void OnActivityStatusNameChanged();
        partial void OnExternalSourceNameChanging(ref String value);
        partial void OnExternalSourceNameChanged();
        partial void OnActivityNameChanging(ref String value);
        partial void OnActivityNameChanged();
        partial void OnPlaIdChanging(ref String value);
        partial void OnPlaIdChanged();
        partial void OnHasPortAgentChanging(ref Boolean? value);
        partial void OnHasPortAgentChanged();
        partial void OnPortServiceMappedChanging(ref Boolean? value);
        partial void OnPortServiceMappedChanged();
        partial void OnChtIdChanging(ref String value);
        partial void OnChtIdChanged();
        partial void OnCharterNoChanging(ref String value);
        partial void OnCharterNoChanged();
        partial void OnVoyIdChanging(ref String value);
        partial void OnVoyIdChanged();
        partial void OnVoyageNoChanging(ref String value);
        partial void OnVoyageNoChanged();
        partial void OnIsAcknowledgedChanging(ref Boolean value);
        partial void OnIsAcknowledgedChanged();
        partial void OnPriorityChanging(ref String value);
        partial void OnPriorityChanged();
        partial void OnPriorityIdChanging(ref String value);
        partial void OnPriorityIdChanged();
    }

}
