/*
 * Wraps a port planning header entity so a view can bind to it, edit it and open related dialogs.
 * Most properties read from and write to the wrapped entity, marking the wrapper dirty only when a
 * value really changes. On construction it derives display state from the entity: whether the
 * activity status shows, the start and end date labels taken from the first and last events, and
 * the day count to the start date. Commands build parameter objects or dictionaries from the
 * current values and pass them to the module navigation service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningHeaderDetailViewModel : BaseEntityWrapper<PortPlanningHeaderDetail>
    {
        /// <summary>
        /// Days from today to StartDate, filled by SetRemainingDays at construction; stays 0 when
        /// there is no start date.
        /// </summary>
        private int _remainingDays;
        /// <summary>
        /// True only when the entity's activity status key matches the Proposed status, set once in
        /// OnInitialised.
        /// </summary>
        private bool _isActivityStatusVisible;

        #region Properties

        /// <summary>
        /// Every entity-backed property here follows one pattern: the getter yields null (or the
        /// default shown) when there is no entity, and the setter does nothing then. The setter
        /// marks the wrapper dirty only when object.Equals finds a different value, yet it raises
        /// PropertyChanged even for an unchanged value.
        /// </summary>
        public string PortId
        {
            get
            {
                return this.Entity?.PortId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        // Dirty marking sits inside the equality check, so writing back the same
                        // value leaves the dirty state alone.
                        base.AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so bound views refresh even when
                    // nothing changed.
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PosId
        {
            get
            {
                return this.Entity?.PosId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PosId, value))
                    {
                        this.Entity.PosId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return this.Entity?.PortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string CountryCode
        {
            get
            {
                return this.Entity?.CountryCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryCode, value))
                    {
                        this.Entity.CountryCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryCode);
                }
            }
        }

        public string ActivityName
        {
            get
            {
                return this.Entity?.ActivityName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityName, value))
                    {
                        this.Entity.ActivityName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        public string ActivityId
        {
            get
            {
                return this.Entity?.ActivityId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityId, value))
                    {
                        this.Entity.ActivityId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        public DateTime? StartDate
        {
            get
            {
                return this.Entity?.StartDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartDate, value))
                    {
                        this.Entity.StartDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get
            {
                return this.Entity?.EndDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndDate, value))
                    {
                        this.Entity.EndDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }

        /// <summary>
        /// Reads as false, not null, when there is no entity, because of the null-coalescing
        /// fallback.
        /// </summary>
        public bool HasPortAgent
        {
            get
            {
                return this.Entity?.HasPortAgent ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasPortAgent, value))
                    {
                        this.Entity.HasPortAgent = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasPortAgent);
                }
            }
        }

        public string CharterId
        {
            get
            {
                return this.Entity?.CharterId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterId, value))
                    {
                        this.Entity.CharterId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterId);
                }
            }
        }

        /// <summary>
        /// Falls back to false without an entity. OpenPortCall copies this value into both edit
        /// flags of its parameter.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return this.Entity?.IsEditable ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsEditable, value))
                    {
                        this.Entity.IsEditable = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsEditable);
                }
            }
        }

        public string CharterCompanyCode
        {
            get
            {
                return this.Entity?.CharterCompanyCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterCompanyCode, value))
                    {
                        this.Entity.CharterCompanyCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterCompanyCode);
                }
            }
        }

        public string CharterVessel
        {
            get
            {
                return this.Entity?.CharterVessel;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterVessel, value))
                    {
                        this.Entity.CharterVessel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterVessel);
                }
            }
        }

        public string CharterType
        {
            get
            {
                return this.Entity?.CharterType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterType, value))
                    {
                        this.Entity.CharterType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        public string CharterNumber
        {
            get
            {
                return this.Entity?.CharterNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterNumber, value))
                    {
                        this.Entity.CharterNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }

        public int? CharterVoyage
        {
            get
            {
                return this.Entity?.CharterVoyage;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterVoyage, value))
                    {
                        this.Entity.CharterVoyage = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterVoyage);
                }
            }
        }

        /// <summary>
        /// Stays nullable, unlike HasPortAgent, so a missing entity and an unset flag both read as
        /// null.
        /// </summary>
        public bool? HasPortAlert
        {
            get
            {
                return this.Entity?.HasPortAlert;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasPortAlert, value))
                    {
                        this.Entity.HasPortAlert = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasPortAlert);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity.
        /// </summary>
        public int NumberOfAgents
        {
            get
            {
                return this.Entity?.NumberOfAgents ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NumberOfAgents, value))
                    {
                        this.Entity.NumberOfAgents = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NumberOfAgents);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this key with the Proposed status key to decide
        /// IsActivityStatusVisible.
        /// </summary>
        public string PlkIdActivityStatus
        {
            get
            {
                return this.Entity?.PlkIdActivityStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlkIdActivityStatus, value))
                    {
                        this.Entity.PlkIdActivityStatus = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PlkIdActivityStatus);
                }
            }
        }

        /// <summary>
        /// OnInitialised appends a fixed suffix to this name on the entity itself, so the stored
        /// value changes. Each new wrapper over the same entity appends the suffix again.
        /// </summary>
        public string ActivityStatusName
        {
            get
            {
                return this.Entity?.ActivityStatusName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityStatusName, value))
                    {
                        this.Entity.ActivityStatusName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityStatusName);
                }
            }
        }

        /// <summary>
        /// Start label used when the entity has no events, since SetDateLabels only overwrites it
        /// when events exist.
        /// </summary>
        private string _startDateLabel = "E.O.S.P.";
        #endregion
        /// <summary>
        /// End label kept when there are no events; otherwise it comes from the last event.
        /// </summary>
        private string _endDateLabel = "ETS";

        #region Constructors

        /// <summary>
        /// Wraps an existing entity. It passes false as the base's third flag, where the
        /// parameterless-entity constructor passes true, and forwards the caller's
        /// isStartMarkingDirty.
        /// </summary>
        public PortPlanningHeaderDetailViewModel(PortPlanningHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a fresh empty entity and wraps it. Without events or a start date, the labels
        /// keep their defaults and RemainingDays ends up 0.
        /// </summary>
        public PortPlanningHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortPlanningHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs once from each base-calling constructor and derives the display state from the
        /// entity. The order matters only in that every step reads the entity as it stands after
        /// the base constructor.
        /// </summary>
        private void OnInitialised()
        {
            this.IsActivityStatusVisible = this.PlkIdActivityStatus == EnumsHelper.GetKeyValue(POSActivityStatus.Proposed);

            // Appending to a null name gives just the suffix, because C# string concatenation
            // treats null as empty.
            this.Entity.ActivityStatusName += " port call activity.";
            // The entity field is written directly, bypassing the property setter, so the change
            // notice is raised by hand and no dirty marking happens.
            this.RaisePropertyChanged(() => this.ActivityStatusName);
            this.SetDateLabels();
            this.SetRemainingDays();
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created lazily on first access and cached in its backing field, so
        /// bindings always get the same instance.
        /// </summary>
        private RelayCommand _showAgentInformationCommand;
        public RelayCommand ShowAgentInformationCommand => this._showAgentInformationCommand ?? (this._showAgentInformationCommand = new RelayCommand(this.ShowAgentInformation));
        private RelayCommand _openPortCallCommand;
        public RelayCommand OpenPortCallCommand => this._openPortCallCommand ?? (this._openPortCallCommand = new RelayCommand(this.OpenPortCall, this.CanOpenPortCall));
        private RelayCommand _openPortServicesCommand;
        public RelayCommand OpenPortServicesCommand => this._openPortServicesCommand ?? (this._openPortServicesCommand = new RelayCommand(this.OpenPortServices, this.CanOpenPortServices));

        /// <summary>
        /// Builds the argument bag for the port services dialog. It turns on the alert, companies,
        /// agent and service tabs, and wraps the single PosId in a one-item list under PosIdList.
        /// ParentId comes from the wrapper's ID, and IsVesselView is passed through from the base.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>
            {
                { "ParentId",  this.ID },
                { "VesselId",  this.VesselId },
                { "PortId",  this.PortId },
                { "HasAlertTab",  true},
                { "HasCompaniesTab",  true },
                { "HasAgentTab", true },
                { "HasServiceTab", true },
                { "IsVesselView", this.IsVesselView },
                { "PosIdList", new List<string> { this.PosId } }
            };
        }

        /// <summary>
        /// Opens the port services dialog in the current navigation context with the dictionary
        /// built above.
        /// </summary>
        private void OpenPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, this.GetPortServicesDialog());
        }

        /// <summary>
        /// Passes only PosId and VesselId, through GetAgentPortCallParameter, to the agents detail
        /// navigation.
        /// </summary>
        private void ShowAgentInformation()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(this.NavigationContext, this.GetAgentPortCallParameter());
        }

        /// <summary>
        /// Builds the voyage parameter for creating a port call. CanEditView and
        /// CanModifyActivityType both take IsEditable, so a non-editable header opens the port call
        /// read-only and with a fixed activity type.
        /// </summary>
        private void OpenPortCall()
        {
            VoyageListParameter param = new VoyageListParameter()
            {
                VesselId = this.VesselId,
                PosId = this.PosId,
                CanEditView = this.IsEditable,
                CanModifyActivityType = this.IsEditable,
            };

            this.VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(this.NavigationContext, param);
        }

        /// <summary>
        /// Joins country code and port name with " - " only when both are non-blank. For example,
        /// "AB" and "Harbour" give "AB - Harbour", "AB" alone gives "AB", and two blanks give an
        /// empty string.
        /// </summary>
        private string GetFullPortName()
        {
            string portName = string.Empty;

            if (!string.IsNullOrWhiteSpace(this.CountryCode))
            {
                portName += this.CountryCode;
            }

            if (!string.IsNullOrWhiteSpace(this.CountryCode)
                && !string.IsNullOrWhiteSpace(this.PortName))
            {
                portName += " - ";
            }

            if (!string.IsNullOrWhiteSpace(this.PortName))
            {
                portName += this.PortName;
            }

            return portName;
        }

        /// <summary>
        /// Minimal parameter for the agents view, holding only the position and vessel ids.
        /// </summary>
        private VoyageListParameter GetAgentPortCallParameter()
        {
            return new VoyageListParameter()
            {
                PosId = this.PosId,
                VesselId = this.VesselId
            };
        }

        /// <summary>
        /// Start label comes from the first event and end label from the last, so with a single
        /// event both labels come from that one event. With no events, or a null event list, the
        /// field defaults "E.O.S.P." and "ETS" remain.
        /// </summary>
        private void SetDateLabels()
        {
            if (this.Entity != null && this.Entity.Events != null && this.Entity.Events.Any())
            {
                this.StartDateLabel = this.GetStatus(this.Entity.Events.FirstOrDefault());
                // A status outside the four handled cases makes GetStatus return null, which
                // clears the label.
                this.EndDateLabel = this.GetStatus(this.Entity.Events.LastOrDefault());
            }
        }

        /// <summary>
        /// Recomputed only at construction; later changes to StartDate do not update it.
        /// </summary>
        private void SetRemainingDays()
        {
            // Reset first so that a missing start date yields 0, not a stale value.
            this._remainingDays = 0;            
            if(this.StartDate.HasValue)
            {
                // Subtracts today's midnight and keeps whole days, since TimeSpan.Days truncates
                // toward zero. For example, a start 5 days ahead at 18:00 gives 5 days 18 hours,
                // so 5. A start date already past gives a negative count.
                this._remainingDays = this.StartDate.Value.Subtract(DateTime.Now.Date).Days;
            }

            // The field is written directly, not through the RemainingDays setter, so the change
            // notice is raised here.
            this.RaisePropertyChanged(() => this.RemainingDays);
        }

        /// <summary>
        /// Maps an event to a label, choosing between an estimate label and an actual label by
        /// IsEstimatedEventDate. For example, an FA event with an estimated date gives "ETA", and
        /// with an actual date gives "E.O.S.P.".
        /// </summary>
        private string GetStatus(PositionListPreviewEvent reportEvent)
        {
            if (reportEvent != null)
            {
                switch (reportEvent.Status)
                {
                    case PositionListEventStatus.FA:
                        return reportEvent.IsEstimatedEventDate ? "ETA" : "E.O.S.P.";
                    case PositionListEventStatus.FAOP:
                        return reportEvent.IsEstimatedEventDate ? "ETS" : "F.A.O.P.";
                    case PositionListEventStatus.BF:
                        return reportEvent.IsEstimatedEventDate ? "ETB" : "BTHD";
                    case PositionListEventStatus.UF:
                        return reportEvent.IsEstimatedEventDate ? "ETD BRTH" : "UNBTHD";
                }
            }

            // A null event gives "ETA". A non-null event whose status has no case above gives
            // null.
            return reportEvent == null ? "ETA" : null;
        }

        /// <summary>
        /// Builds a slash-separated charter description. A blank CharterId short-circuits to "No
        /// Charter". Otherwise it starts from the company code and appends each non-blank part in
        /// turn: vessel, type, number, then voyage. For example, company "C1", vessel "V" and
        /// voyage 3 give "C1/V/3". If the company code is null, the result starts with a slash.
        /// </summary>
        private string GetOfficeName()
        {
            if (string.IsNullOrWhiteSpace(this.CharterId))
            {
                return "No Charter";
            }

            string officeName = string.Empty;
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
                // The voyage number is turned into text with Convert.ToString before joining.
                officeName += "/" + Convert.ToString(this.CharterVoyage.Value);
            }
            return officeName;
        }

        #endregion

        /// <summary>
        /// Setter raises a change notice. SetRemainingDays bypasses it and writes the backing
        /// field.
        /// </summary>
        public int RemainingDays
        {
            get { return _remainingDays; }
            set
            {
                _remainingDays = value;
                RaisePropertyChanged(() => RemainingDays);
            }
        }

        /// <summary>
        /// Bound visibility flag. OnInitialised sets it through this setter, so a change notice is
        /// raised at construction.
        /// </summary>
        public bool IsActivityStatusVisible
        {
            get { return _isActivityStatusVisible; }
            set
            {
                _isActivityStatusVisible = value;
                RaisePropertyChanged(() => IsActivityStatusVisible);
            }
        }

        /// <summary>
        /// Overwritten from the first event by SetDateLabels; each set raises a change notice for
        /// the view.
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

        /// <summary>
        /// Overwritten from the last event by SetDateLabels when there are events.
        /// </summary>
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
        /// Convenience overload that wraps an entity with isStartMarkingDirty set to true.
        /// </summary>
        public PortPlanningHeaderDetailViewModel(PortPlanningHeaderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Convenience overload that creates a new entity with isStartMarkingDirty set to true.
        /// </summary>
        public PortPlanningHeaderDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Both flags start false, and nothing shown here sets them.
        /// </summary>
        private bool _canOpenPortCall;
        private bool _canOpenPortServices;

        /// <summary>
        /// Settable flag with change notification. OpenPortCallCommand is built with this name as
        /// its second constructor argument.
        /// </summary>
        public bool CanOpenPortCall
        {
            get { return _canOpenPortCall; }
            set
            {
                _canOpenPortCall = value;
                RaisePropertyChanged(() => CanOpenPortCall);
            }
        }

        /// <summary>
        /// Settable flag with change notification, named in OpenPortServicesCommand's construction.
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
    }
}
