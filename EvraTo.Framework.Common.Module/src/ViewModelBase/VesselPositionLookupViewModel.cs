/*
 * Wraps a vessel position lookup entity for binding and turns its data into labels and navigation
 * requests. The two-argument constructors run OnInitialised, which sets activity status visibility
 * and derives the start and end date labels from the entity's first and last events. Three
 * commands are built on first read and cached in fields that Cleanup clears. Each command sends
 * the lookup's vessel, position and port ids to a navigation service, and two of them also send
 * FromDate. Labels and visibility are computed only at construction, so later edits to the status
 * or events do not refresh them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPositionLookupViewModel : BaseEntityWrapper<VesselPositionLookup>
    {
        #region Init
        /// <summary>
        /// Set once in OnInitialised from the status key; changing PlkIdActivityStatus afterwards
        /// does not recompute it.
        /// </summary>
        private bool _isActivityStatusVisible;
        /// <summary>
        /// Cached command instances, built lazily by the command properties and set back to null in
        /// Cleanup.
        /// </summary>
        private RelayCommand _openVoyageReportingCommand;
        private RelayCommand _openPortServicesCommand;
        private RelayCommand _showAgentInformationCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Unlike FromDate and ToDate, this is non-nullable, so with no entity the getter returns
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PositionDate
        {
            get { return Entity?.PositionDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PositionDate, value))
                    {
                        Entity.PositionDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PositionDate);
                }
            }
        }

        /// <summary>
        /// FromDate is read when a command runs, by OpenVoyageReporting and GetPortServicesDialog,
        /// so the value current at that moment is what gets sent.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        /// <summary>
        /// Defaults shown until SetDateLabels finds events; they are replaced only when the entity
        /// has at least one event.
        /// </summary>
        private string _startDateLabel = "E.O.S.P.";
        private string _endDateLabel = "ETS";
        #endregion

        #region Constructor

        /// <summary>
        /// OnInitialised runs after the base constructor has received the entity, so the labels and
        /// visibility reflect the entity passed here.
        /// </summary>
        public VesselPositionLookupViewModel(VesselPositionLookup entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above, but wraps a freshly created entity and passes true as the
        /// third base argument.
        /// </summary>
        public VesselPositionLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselPositionLookup(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs only from the two constructors that take isStartMarkingDirty. The parameterless
        /// constructor skips it, which leaves visibility false and the default labels.
        /// ActivityStatusName is raised here once so bindings read it after construction, although
        /// nothing in this method changes it.
        /// </summary>
        private void OnInitialised()
        {
            // The activity status is shown only for positions whose status key is Proposed.
            IsActivityStatusVisible = PlkIdActivityStatus == POSActivityStatus.Proposed.GetKeyValue();
            RaisePropertyChanged(() => ActivityStatusName);
            SetDateLabels();
        }

        public RelayCommand OpenVoyageReportingCommand
        {
            // CanOpenVoyageReporting always returns true, so this command is always enabled.
            get { return _openVoyageReportingCommand ?? (_openVoyageReportingCommand = new RelayCommand(OpenVoyageReporting, CanOpenVoyageReporting)); }
        }

        public RelayCommand OpenPortServicesCommand
        {
            get { return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices, CanOpenPortServices)); }
        }

        public RelayCommand ShowAgentInformationCommand
        {
            // Built without a can-execute delegate, so RelayCommand treats it as always
            // executable.
            get { return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation)); }
        }

        /// <summary>
        /// Adds the separator only when both parts are non-blank, unlike CountryPortName.
        /// CountryCode "GB" and Port "Dover" give "GB - Dover". "GB" with a blank or
        /// whitespace-only Port gives "GB", and both blank give an empty string.
        /// </summary>
        private string GetFullPortName()
        {
            var fullPort = string.Empty;
            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                fullPort += CountryCode;
            }

            if (!string.IsNullOrWhiteSpace(CountryCode) && !string.IsNullOrWhiteSpace(Port))
            {
                fullPort += " - ";
            }

            if (!string.IsNullOrWhiteSpace(Port))
            {
                fullPort += Port;
            }

            return fullPort;
        }

        /// <summary>
        /// Opens the voyage list for a three-month window. A FromDate at 14:30 is cut to midnight
        /// of that day, and the end is midnight three months later. With no FromDate, the window
        /// starts at the current local time, time of day included. AddMonths clamps to the last day
        /// of a shorter month, so a start on day 31 can end on day 30 or earlier.
        /// </summary>
        private void OpenVoyageReporting()
        {
            var navigator = VMService.ModuleNavigationService.VoyageReporting;

            var parameters = new VoyageListParameter
            {
                FilterStartDate = (FromDate != null ? FromDate.Value.Date : DateTime.Now),
                FilterEndDate = (FromDate != null ? FromDate.Value.Date.AddMonths(3) : DateTime.Now.AddMonths(3)),
                VesselDetail = new VesselPreview { Id = VesId },
                VesselId = VesId,
                PosId = PosId,
                PlaId = PlaId,
                IsAutoViewOpen = true
            };

            // VesId is sent both as VesselId and inside a VesselPreview that carries only the id;
            // IsAutoViewOpen is always true from here.
            navigator.NavigateStart(parameters);
        }

        /// <summary>
        /// The first event sets the start label and the last sets the end label; a single event
        /// sets both from the same event.
        /// </summary>
        private void SetDateLabels()
        {
            // Null or empty Events leave both labels at their field defaults.
            if (Entity != null && Entity.Events != null && Entity.Events.Any())
            {
                StartDateLabel = GetStatus(Entity.Events.FirstOrDefault());
                EndDateLabel = GetStatus(Entity.Events.LastOrDefault());
            }
        }

        /// <summary>
        /// Each status maps to an estimated label or an actual label, chosen by
        /// IsEstimatedEventDate. A null event gives "ETA", but a status outside these four gives
        /// null, which blanks the label.
        /// </summary>
        private string GetStatus(PositionListPreviewEvent reportEvent)
        {
            if (reportEvent != null)
            {
                switch (reportEvent.Status)
                {
                    case PositionListEventStatus.SailFromLastPort:
                        // For example, an estimated SailFromLastPort event gives "ETA", and an
                        // actual one gives "E.O.S.P.", the same text as the start label default.
                        return reportEvent.IsEstimatedEventDate ? "ETA" : "E.O.S.P.";
                    case PositionListEventStatus.SailToNextPort:
                        return reportEvent.IsEstimatedEventDate ? "ETS" : "F.A.O.P.";
                    case PositionListEventStatus.ArriveAtBerth:
                        return reportEvent.IsEstimatedEventDate ? "ETB" : "BTHD";
                    case PositionListEventStatus.LeaveTheBerthStopClock:
                        return reportEvent.IsEstimatedEventDate ? "ETD BRTH" : "UNBTHD";
                }
            }

            // SetDateLabels calls this only with a non-empty list, so the null branch is reached
            // there only when the list itself holds a null element at its first or last position.
            return reportEvent == null ? "ETA" : null;
        }

        /// <summary>
        /// Builds the named arguments for the port services dialog; ID and IsVesselView come from
        /// the base wrapper. StartDate is null when FromDate is unset. PosIdList always holds
        /// exactly one entry, which may itself be null.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", VesId},
                { "PortId", PortId},
                { "HasAlertTab", true },
                { "HasCompaniesTab", true },
                { "HasAgentTab", true },
                { "HasServiceTab", true },
                { "IsVesselView", IsVesselView},
                { "PosIdList", new List<string> { PosId } },
                { "StartDate", FromDate }
            };
        }
        private VoyageListParameter GetAgentPortCallParameter()
        {
            // Carries only the position and vessel ids; the other VoyageListParameter fields keep
            // their defaults.
            return new VoyageListParameter { PosId = PosId, VesselId = VesId };
        }
        #endregion
    }
}
