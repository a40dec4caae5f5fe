/*
 * Wraps a port planning report entity for data binding in a port planning view. Most properties
 * forward straight to that entity, and the wrapper is flagged dirty only when a forwarded value
 * actually changes. Commands are created lazily. They pass parameter objects, or a key/value
 * dictionary built from the current entity values, to the module navigation service to open port
 * call, voyage reporting, port services, agent and yard dialogs. Helper methods turn entity data
 * into display text: event-based date captions, a country-and-port name and an alert-indication
 * flag. Charter details are fetched asynchronously by PosId into a child view model, which this
 * wrapper owns and tears down in Cleanup together with its cached commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Port.Planning;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Threading;
using Telerik.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningReportViewModel : BaseEntityWrapper<PortPlanningReport>
    {
        #region Fields

        /// <summary>
        /// Child view model filled by GetCharterDetailsAsync; this class owns it and calls its
        /// Cleanup before dropping it.
        /// </summary>
        private PortCharterDetailViewModel _charterDetails = null;
        private bool _isDryDockMapped = false;
        /// <summary>
        /// Yard identifier kept only on the wrapper, not on the entity, so changing it never
        /// touches the dirty state; ViewYardDetails acts only when it is non-blank.
        /// </summary>
        private string _yrdId;
        private KPI _priorityKPI;
        private bool _isVisibleAlertIndication;
        /// <summary>
        /// Backing fields for the lazily built commands; Cleanup sets five of them back to null so
        /// the next access builds a new command.
        /// </summary>
        private RelayCommand _openPortServicesCommand;
        private RelayCommand _showAgentInformationCommand;
        private RelayCommand _getCharterDetailsCommand;
        private RelayCommand _openPortCallCommand;
        private RelayCommand _openVoyageReportingCommand;
        private RelayCommand _viewYardDetailsCommand;
        /// <summary>
        /// Default captions for the start and end date columns, kept while the entity has no
        /// events; SetDateLabels overwrites them from the first and last event.
        /// </summary>
        private string _startDateLabel = "E.O.S.P.";
        private string _endDateLabel = "ETS";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the PosId for the Entity
        /// </summary>
        public string PosId
        {
            get
            {
                // Null when no entity is wrapped, so a binding shows an empty value instead of
                // failing.
                return Entity?.PosId;
            }
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals compares strings and boxed values by value, so assigning the
                    // same text again neither writes the entity nor marks the wrapper dirty.
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding always re-reads after
                    // a set; every entity-forwarding setter below follows this same order of
                    // write, mark dirty, then notify.
                    RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CountryCode for the Entity
        /// </summary>
        public string CountryCode
        {
            get
            {
                return Entity?.CountryCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PortId for the Entity
        /// </summary>
        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PortName for the Entity
        /// </summary>
        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the EospDate for the Entity
        /// </summary>
        public DateTime? EospDate
        {
            get
            {
                return Entity?.EospDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable dates here, so two nulls count as equal and no
                    // dirty mark is added for them.
                    if (!object.Equals(Entity.EospDate, value))
                    {
                        Entity.EospDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EospDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the EtdDate for the Entity
        /// </summary>
        public DateTime? EtdDate
        {
            get
            {
                return Entity?.EtdDate;
            }
            // Used as the start of the voyage reporting filter window and as the base of its end
            // when EospDate is null.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EtdDate, value))
                    {
                        Entity.EtdDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EtdDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActivityId for the Entity
        /// </summary>
        public string ActivityId
        {
            get
            {
                return Entity?.ActivityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActivityName for the Entity
        /// </summary>
        public string ActivityName
        {
            get
            {
                return Entity?.ActivityName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterId for the Entity
        /// </summary>
        public string CharterId
        {
            // GetOfficeName treats a blank CharterId as no charter, whatever the other charter
            // fields hold.
            get
            {
                return Entity?.CharterId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId for the Entity
        /// </summary>
        public string VesselId
        {
            // Sent with every navigation this wrapper performs, including as the Id of a minimal
            // VesselPreview for voyage reporting.
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the HasPortAgent for the Entity
        /// </summary>
        public bool HasPortAgent
        {
            get
            {
                // The null-conditional access yields a nullable bool, so ?? false turns a missing
                // entity into false.
                return Entity?.HasPortAgent ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPortAgent, value))
                    {
                        Entity.HasPortAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasPortAgent);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsEditable for the Entity
        /// </summary>
        public bool IsEditable
        {
            get
            {
                // Also feeds both edit flags passed by OpenPortCall, so with no entity both flags
                // go out as false.
                return Entity?.IsEditable ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEditable, value))
                    {
                        Entity.IsEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsEditable);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterCompanyCode for the Entity
        /// </summary>
        public string CharterCompanyCode
        {
            get
            {
                return Entity?.CharterCompanyCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterCompanyCode, value))
                    {
                        Entity.CharterCompanyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterCompanyCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterVessel for the Entity
        /// </summary>
        public string CharterVessel
        {
            get
            {
                return Entity?.CharterVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterVessel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterType for the Entity
        /// </summary>
        public string CharterType
        {
            get
            {
                return Entity?.CharterType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterNumber for the Entity
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return Entity?.CharterNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CharterVoyage for the Entity
        /// </summary>
        public int? CharterVoyage
        {
            get
            {
                // GetOfficeName appends this number only when it has a value; a null voyage adds
                // no trailing segment.
                return Entity?.CharterVoyage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVoyage, value))
                    {
                        Entity.CharterVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterVoyage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the HasPortAlert for the Entity
        /// </summary>
        public bool HasPortAlert
        {
            get
            {
                return Entity?.HasPortAlert ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPortAlert, value))
                    {
                        Entity.HasPortAlert = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasPortAlert);
                }
            }
        }
        /// <summary>
        /// Agent count from the entity, or 0 when no entity is wrapped.
        /// </summary>
        public int NumberOfAgents
        {
            get
            {
                return Entity?.NumberOfAgents ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfAgents, value))
                    {
                        Entity.NumberOfAgents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberOfAgents);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsKeyHubPort for the Entity
        /// </summary>
        public bool IsKeyHubPort
        {
            get
            {
                return Entity?.IsKeyHubPort ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsKeyHubPort, value))
                    {
                        Entity.IsKeyHubPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsKeyHubPort);
                }
            }
        }


        /// <summary>
        /// Gets or sets the LastAcknowledgeDateOnVessel for the Entity
        /// </summary>
        public DateTime? LastAcknowledgeDateOnVessel
        {
            get
            {
                return Entity?.LastAcknowledgeDateOnVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAcknowledgeDateOnVessel, value))
                    {
                        Entity.LastAcknowledgeDateOnVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastAcknowledgeDateOnVessel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LastAcknowledgeDateOnOffice for the Entity
        /// </summary>
        public DateTime? LastAcknowledgeDateOnOffice
        {
            get
            {
                return Entity?.LastAcknowledgeDateOnOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastAcknowledgeDateOnOffice, value))
                    {
                        Entity.LastAcknowledgeDateOnOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastAcknowledgeDateOnOffice);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PlkIdActivityStatus for the Entity
        /// </summary>
        public string PlkIdActivityStatus
        {
            get
            {
                return Entity?.PlkIdActivityStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdActivityStatus, value))
                    {
                        Entity.PlkIdActivityStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlkIdActivityStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActivityStatusName for the Entity
        /// </summary>
        public string ActivityStatusName
        {
            get
            {
                return Entity?.ActivityStatusName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatusName, value))
                    {
                        Entity.ActivityStatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityStatusName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Priority for the Entity
        /// </summary>
        public string Priority
        {
            get
            {
                return Entity?.Priority;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Priority);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PriorityId for the Entity
        /// </summary>
        public string PriorityId
        {
            // Read by both SetVisibilityForAlertIndication and GetKPIForPriority; a blank value
            // means no priority in both.
            get
            {
                return Entity?.PriorityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PriorityId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity; the base receives false as its third argument, where the other
        /// constructor passes true together with a freshly created entity. OnInitialised runs after
        /// the base constructor completes.
        /// </summary>
        public PortPlanningReportViewModel(PortPlanningReport entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a new empty PortPlanningReport, so every forwarding property starts from that
        /// entity's own defaults.
        /// </summary>
        public PortPlanningReportViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortPlanningReport(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #endregion

        #region Commands

        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                // Created on first access and cached; after Cleanup clears the field, a later
                // access builds a fresh command.
                return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(this.OpenPortServices, this.CanOpenPortServices));
            }
        }

        public RelayCommand ShowAgentInformationCommand
        {
            get
            {
                // No can-execute condition is given, so this command is always enabled.
                return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(this.ShowAgentInformation));
            }
        }

        public RelayCommand GetCharterDetailsCommand
        {
            get
            {
                // Executes GetCharterDetails, which starts the fetch and returns without waiting
                // for it.
                return _getCharterDetailsCommand ?? (_getCharterDetailsCommand = new RelayCommand(this.GetCharterDetails, this.CanGetCharterDetails));
            }
        }

        public RelayCommand OpenPortCallCommand
        {
            get
            {
                return _openPortCallCommand ?? (_openPortCallCommand = new RelayCommand(this.OpenPortCall, this.CanOpenPortCall));
            }
        }

        public RelayCommand OpenVoyageReportingCommand
        {
            get
            {
                return _openVoyageReportingCommand ?? (_openVoyageReportingCommand = new RelayCommand(this.OpenVoyageReporting, this.CanOpenVoyageReporting));
            }
        }

        public RelayCommand ViewYardDetailsCommand
        {
            get
            {
                // Always executable; ViewYardDetails itself does nothing while YrdId is blank.
                return _viewYardDetailsCommand ?? (_viewYardDetailsCommand = new RelayCommand(this.ViewYardDetails));
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// The marker shows only when four things hold: the entity has an alert-acknowledge enable
        /// date, EospDate is set, EospDate is strictly later than that date, and PriorityId is
        /// non-blank. For example, an EospDate equal to the enable date gives false. A null or
        /// blank input falls to the false branch instead of throwing, because the &amp;&amp; chain
        /// stops at the first failed check.
        /// </summary>
        private void SetVisibilityForAlertIndication()
        {
            if (Entity != null
               && Entity.AlertAckEnableDate != null
               && Entity.AlertAckEnableDate != null
               && this.EospDate != null
               && EospDate != null
               && this.EospDate > Entity.AlertAckEnableDate && !string.IsNullOrWhiteSpace(this.PriorityId))
            {
                IsVisibleAlertIndication = true;
            }
            else
            {
                IsVisibleAlertIndication = false;
            }

            this.RaisePropertyChanged(() => this.IsVisibleAlertIndication);
        }

        #region Open Child Window

        private void OpenPortCall()
        {
            // Both edit flags come from IsEditable, so the port call window allows viewing edits
            // and changing the activity type only together.
            var _portCallParams = new VoyageListParameter() { VesselId = VesselId, PosId = PosId, CanEditView = IsEditable,CanModifyActivityType = IsEditable };
            VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(NavigationContext, _portCallParams);
        }
        private void OpenVoyageReporting()
        {
            // The filter window uses dates with the time cut off. The start is the ETD day. The
            // end is one month after the EOSP day, or one month after the ETD day when EospDate is
            // null. For example, an ETD at 14:30 with no EOSP gives a start at that day's midnight
            // and an end at midnight on the same day of the next month, and AddMonths clamps a
            // 31st to the last day of a shorter month. With both dates null, both bounds stay
            // null.
            var voyageListParams = new VoyageListParameter()
            {
                FilterStartDate = EtdDate == null ? null : EtdDate.Value.Date,

                FilterEndDate = EospDate == null ? (EtdDate == null ? null : EtdDate.Value.Date.AddMonths(1)) : (DateTime?)EospDate.Value.Date.AddMonths(1),
                VesselDetail = new VesselPreview() { Id = VesselId },
                VesselId = VesselId,
                PosId = PosId,
                PlaId = ActivityId,
                IsAutoViewOpen = false,
            };
            // NavigateStart takes no navigation context, unlike the port call and dialog
            // navigations in this class.
            var voyageReporting = VMService.ModuleNavigationService.VoyageReporting;
            voyageReporting.NavigateStart(voyageListParams);
        }

        #endregion

        /// <summary>
        /// The first event sets the start caption and the last sets the end caption, so with a
        /// single event both come from the same event. A null or empty event list leaves the
        /// current captions unchanged.
        /// </summary>
        private void SetDateLabels()
        {
            if (this.Entity != null && this.Entity.Events != null && this.Entity.Events.Any())
            {
                this.StartDateLabel = GetStatus(this.Entity.Events.FirstOrDefault());
                this.EndDateLabel = GetStatus(this.Entity.Events.LastOrDefault());
            }
        }

        /// <summary>
        /// Maps an event's status to a caption, using the estimated form when the event date is
        /// estimated and the actual form otherwise. For example, DepartureFromBerth gives ETD BRTH
        /// when estimated and UNBTHD when actual. A null event yields ETA, while a status outside
        /// the four handled cases yields null, which then becomes the caption.
        /// </summary>
        private string GetStatus(PositionListPreviewEvent reportEvent)
        {
            if (reportEvent != null)
            {
                switch (reportEvent.Status)
                {
                    case PositionListEventStatus.ArrivalAtRoads:
                        return reportEvent.IsEstimatedEventDate ? "ETA" : "E.O.S.P.";
                    case PositionListEventStatus.DepartureFromRoads:
                        return reportEvent.IsEstimatedEventDate ? "ETS" : "F.A.O.P.";
                    case PositionListEventStatus.ArriveAtBerth:
                        return reportEvent.IsEstimatedEventDate ? "ETB" : "BTHD";
                    case PositionListEventStatus.DepartureFromBerth:
                        return reportEvent.IsEstimatedEventDate ? "ETD BRTH" : "UNBTHD";
                }
            }

            return reportEvent == null ? "ETA" : null;
        }

        /// <summary>
        /// Builds a slash-joined charter description: the company code first, then each of vessel,
        /// type, number and voyage only when present. For example, code AB, vessel V1, no type,
        /// number 12 and voyage 3 give AB/V1/12/3. A blank CharterId short-circuits to No Charter.
        /// A null company code with other parts present makes the text start with a slash, because
        /// concatenating null adds nothing.
        /// </summary>
        private string GetOfficeName()
        {
            if (string.IsNullOrWhiteSpace(CharterId))
            {
                return "No Charter";
            }

            var officeName = string.Empty;
            officeName = this.CharterCompanyCode;

            if (!string.IsNullOrWhiteSpace(this.CharterVessel))
            {
                officeName += "/" + this.CharterVessel;
            }

            if (!string.IsNullOrWhiteSpace(this.CharterType))
            {
                officeName += "/" + this.CharterType;
            }

            if (!string.IsNullOrWhiteSpace(this.CharterNumber))
            {
                officeName += "/" + this.CharterNumber;
            }

            if (this.CharterVoyage.HasValue)
            {
                officeName += "/" + Convert.ToString(this.CharterVoyage.Value);
            }

            return officeName;
        }

        /// <summary>
        /// Example: CountryCode XX with a blank PortName gives XX alone, and both blank give an
        /// empty string, never null.
        /// </summary>
        private string GetFullPortName()
        {
            string portName = string.Empty;

            if (!string.IsNullOrWhiteSpace(this.CountryCode))
            {
                portName += this.CountryCode;
            }

            if (!string.IsNullOrWhiteSpace(this.CountryCode) && !string.IsNullOrWhiteSpace(this.PortName))
            {
                portName += " - ";
            }

            if (!string.IsNullOrWhiteSpace(this.PortName))
            {
                portName += this.PortName;
            }

            return portName;
        }

        #region Get Charter Details

        /// <summary>
        /// Marks the view busy and swaps in a fresh cancellation token; when PosId is non-blank, it
        /// asks the port planning data service for the charter details.
        /// </summary>
        private async Task GetCharterDetailsAsync()
        {
            this.AddIsBusy();
            // The previous token is released before a new one is created, so each fetch runs under
            // its own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            PortCharterDetail portCharterDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this.PosId))
                {
                    portCharterDetail = await this.VMService.DataService.PortPlanningService.GetCharterDetailsByPosId(this.PosId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy sits in finally, so the busy mark set by AddIsBusy is removed on
                // success, on cancellation and on any other exception. Cancellation itself is
                // swallowed and ends the fetch with no result.
                this.RemoveIsBusy();
            }

            // Only a non-null result replaces CharterDetails, so a blank PosId, a cancelled call
            // or an empty reply keeps whatever details were shown before.
            if (portCharterDetail != null)
            {
                this.CharterDetails = new PortCharterDetailViewModel(portCharterDetail, this.NavigationContext);
            }
        }

        #endregion

        /// <summary>
        /// Starts the asynchronous fetch and returns at once. The task is kept only in a local, so
        /// the command finishes before the data arrives, and exceptions other than cancellation
        /// surface on that task rather than here.
        /// </summary>
        private void GetCharterDetails()
        {
            var task = GetCharterDetailsAsync();
        }

        #region Open Port Services

        private void OpenPortServices()
        {
            // The dialog is driven by the key/value dictionary from GetPortServicesDialog rather
            // than by a typed parameter object.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        private void ShowAgentInformation()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, GetAgentPortCallParameter());
        }

        /// <summary>
        /// All four tab flags are fixed to true. PosIdList wraps the single PosId in a one-element
        /// list, StartDate carries EospDate (which may be null), and ParentId is the wrapper's ID.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", this.ID },
                { "VesselId", this.VesselId },
                { "PortId", this.PortId },
                { "HasAlertTab", true },
                { "HasCompaniesTab", true },
                { "HasAgentTab", true },
                { "HasServiceTab", true },
                { "IsVesselView", this.IsVesselView },
                { "PosIdList", new List<string> { this.PosId } },
                { "StartDate", this.EospDate }
            };
        }

        #endregion

        /// <summary>
        /// Only PosId and VesselId are set; the remaining VoyageListParameter members keep their
        /// defaults.
        /// </summary>
        private VoyageListParameter GetAgentPortCallParameter()
        {
            return new VoyageListParameter()
            {
                PosId = this.PosId,
                VesselId = this.VesselId,
            };
        }

        /// <summary>
        /// Opens the yard dialog only for a non-blank YrdId; otherwise the command runs and does
        /// nothing.
        /// </summary>
        private void ViewYardDetails()
        {
            if (!string.IsNullOrWhiteSpace(this.YrdId))
            {
                MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
                parameter.YardId = this.YrdId;
                parameter.VesselId = this.VesselId;
                this.VMService.ModuleNavigationService.Common.NavigateToYardDetailsDialog(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// A blank PriorityId leaves alertPriority null, which the switch sends to the default
        /// branch, Priority_None. The two concern levels collapse into Priority_Ops_Concern,
        /// Moderate and Low both map to Priority_Moderate, and any other AlertPriority value also
        /// gives Priority_None.
        /// </summary>
        private KPI GetKPIForPriority()
        {
            AlertPriority? alertPriority = null;
            if (!string.IsNullOrWhiteSpace(PriorityId))
                alertPriority = EnumsHelper.GetEnumById<AlertPriority>(PriorityId);
            switch (alertPriority)
            {
                case AlertPriority.OPS_Biggest_Concern:
                case AlertPriority.OPS_Concern:
                    return KPI.Priority_Ops_Concern;
                case AlertPriority.Moderate:
                case AlertPriority.Low:
                    return KPI.Priority_Moderate;
                default:
                    return KPI.Priority_None;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Clears the cached commands so a later access would build new ones, then cleans up and
        /// drops the owned charter details child, and only then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            this._getCharterDetailsCommand = null;
            this._showAgentInformationCommand = null;
            this._openPortCallCommand = null;
            this._openVoyageReportingCommand = null;
            this._openPortServicesCommand = null;

            if (this._charterDetails != null)
            {
                this._charterDetails.Cleanup();
                this._charterDetails = null;
            }

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Set by GetCharterDetailsAsync; raises a change on every assignment, even when the same
        /// instance is assigned again.
        /// </summary>
        public PortCharterDetailViewModel CharterDetails
        {
            get { return _charterDetails; }
            set
            {
                _charterDetails = value;
                RaisePropertyChanged(() => CharterDetails);
            }
        }

        public string YrdId
        {
            get { return _yrdId; }
            set
            {
                _yrdId = value;
                RaisePropertyChanged(() => YrdId);
            }
        }

        /// <summary>
        /// Written by SetVisibilityForAlertIndication; raises a change on every assignment.
        /// </summary>
        public bool IsVisibleAlertIndication
        {
            get { return _isVisibleAlertIndication; }
            set
            {
                _isVisibleAlertIndication = value;
                RaisePropertyChanged(() => IsVisibleAlertIndication);
            }
        }

        /// <summary>
        /// Holds the caption shown for the start date; SetDateLabels assigns GetStatus output here,
        /// which can be null.
        /// </summary>
        public string StartDateLabel
        {
            get { return _startDateLabel; }
            set
            {
                _startDateLabel = value;
                RaisePropertyChanged(() => StartDateLabel);
            }
        }

        public string EndDateLabel
        {
            get { return _endDateLabel; }
            set
            {
                _endDateLabel = value;
                RaisePropertyChanged(() => EndDateLabel);
            }
        }

        /// <summary>
        /// Convenience overload that wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public PortPlanningReportViewModel(PortPlanningReport entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// As above, but wrapping a newly created empty report.
        /// </summary>
        public PortPlanningReportViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Plain flags with no link to entity state; they start false and change only through their
        /// setters.
        /// </summary>
        private bool _canOpenPortServices;
        private bool _canGetCharterDetails;
        private bool _canOpenPortCall;
        private bool _canOpenVoyageReporting;

        public bool CanOpenPortServices
        {
            get { return _canOpenPortServices; }
            set
            {
                _canOpenPortServices = value;
                RaisePropertyChanged(() => CanOpenPortServices);
            }
        }

        public bool CanGetCharterDetails
        {
            get { return _canGetCharterDetails; }
            set
            {
                _canGetCharterDetails = value;
                RaisePropertyChanged(() => CanGetCharterDetails);
            }
        }

        public bool CanOpenPortCall
        {
            get { return _canOpenPortCall; }
            set
            {
                _canOpenPortCall = value;
                RaisePropertyChanged(() => CanOpenPortCall);
            }
        }

        public bool CanOpenVoyageReporting
        {
            get { return _canOpenVoyageReporting; }
            set
            {
                _canOpenVoyageReporting = value;
                RaisePropertyChanged(() => CanOpenVoyageReporting);
            }
        }
        /// <summary>
        /// Country code and port name, e.g. "XX - Port"; the separator only when both are present.
        /// </summary>
        public string FullPortName
        {
            get
            {
                // Recomputed on each read. No change notification is raised for this property when
                // CountryCode or PortName change, since those setters notify only their own names.
                return GetFullPortName();
            }
        }

        /// <summary>
        /// The charter (cruise) number the port call is made under, printed as the header's
        /// charter/cruise number.
        /// </summary>
        public string OfficeName => CharterNumber;

        /// <summary>
        /// Whether a dry dock is linked to the port call.
        /// </summary>
        public bool IsDryDockMapped
        {
            get { return _isDryDockMapped; }
            // MvvmLight's Set writes the field and raises PropertyChanged only when the value
            // differs, unlike the other wrapper-only properties here, which notify on every
            // assignment.
            set { Set(() => IsDryDockMapped, ref _isDryDockMapped, value); }
        }
    }
}
