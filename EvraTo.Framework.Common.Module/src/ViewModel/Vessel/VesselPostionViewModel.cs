/*
 * Wraps one VesselPosition for display, exposing map endpoints built from its coordinates, a
 * remaining-days label, a port-alert KPI with tooltip, and commands that open port services, the
 * vessel's position list or port-call agent details. The entity constructor copies identifiers,
 * maps the priority id to a KPI at once, and starts an unawaited load of an acknowledgement start
 * date. That load reads a vessel-specific attribute first and falls back to a global lookup
 * detail, then sets IsVisibleAlertIndication when the arrival date is later. The second
 * constructor stores only vessel id and name, so locations, KPI and alert indication keep their
 * defaults.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using Telerik.Windows.Controls.Map;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Marine.Enumerations;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Contracts.Custom.Common;

    public class VesselPostionViewModel : BaseWrapper<VesselPosition>
    {
        /// <summary>
        /// Computed on every read and never raised through PropertyChanged; a value of 0 or less
        /// gives "Arrived", 1 gives "1 Day to go", 5 gives "5 Days to go", and a missing entity
        /// gives an empty string.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (Entity != null)
                {
                    return this.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : this.Entity.RemainingDaysforArrival == 1 ? $"{this.Entity.RemainingDaysforArrival} Day to go" : $"{this.Entity.RemainingDaysforArrival} Days to go";
                }
                return "";
            }
        }

        /// <summary>
        /// Set only by the entity constructor; after the id-and-name constructor it stays the
        /// default Location.
        /// </summary>
        public Location FromLocation
        {
            get
            {
                return this._fromLocation;
            }
        }

        public Location ToLocation
        {
            get
            {
                return this._toLocation;
            }
        }

        /// <summary>
        /// Copied once in the entity constructor; the navigation commands read these copies, not
        /// the entity's current values.
        /// </summary>
        private readonly string _vesId;
        private readonly string _vesName;
        private readonly Location _fromLocation;
        private readonly Location _toLocation;
        private readonly string _priorityId;
        /// <summary>
        /// Written by the two async loaders and read only by SetVisibilityForAlertIndication; stays
        /// null when neither source yields a non-blank value.
        /// </summary>
        private DateTime? _alertAcknowledgementStartDate;


        public bool HasPortAlert
        {
            get
            {
                return Entity?.HasPortAlerts ?? false;
            }
        }
        private KPI _portAlertStatusKPI;
        /// <summary>
        /// Gets or sets the Port Alert status KPI.
        /// </summary>
        public KPI PortAlertStatusKPI
        {
            get
            {
                return this._portAlertStatusKPI;
            }

            set
            {
                // MvvmLight Set raises PropertyChanged only when the value actually changes.
                Set(() => this.PortAlertStatusKPI, ref this._portAlertStatusKPI, value);
            }
        }
        private string _portAlertStatusTooltip;
        /// <summary>
        /// Gets or sets the Port Alert status tooltip.
        /// </summary>
        public string PortAlertStatusTooltip
        {
            get
            {
                return this._portAlertStatusTooltip;
            }

            set
            {
                Set(() => this.PortAlertStatusTooltip, ref this._portAlertStatusTooltip, value);
            }
        }


        private bool _isVisibleAlertIndication;
        /// <summary>
        /// Gets or sets Is Arrival Alert indication is visible
        /// </summary>
        public bool IsVisibleAlertIndication
        {
            get
            {
                return this._isVisibleAlertIndication;
            }

            set
            {
                // Changed only after the asynchronous attribute load finishes, so a freshly built
                // instance reports false at first.
                Set(() => this.IsVisibleAlertIndication, ref this._isVisibleAlertIndication, value);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this is in view mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is in view mode; otherwise, <c>false</c>.
        /// </value>
        private bool _isViewMode;

        public bool IsViewMode
        {
            get
            {
                return this._isViewMode;
            }
            set
            {
                Set(() => this.IsViewMode, ref this._isViewMode, value);
            }
        }


        /// <summary>
        /// The _open port services command.
        /// </summary>
        private RelayCommand _openPortServicesCommand;

        /// <summary>
        /// Gets the open port services command.
        /// </summary>
        /// <value>
        /// The open port services command.
        /// </value>
        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                // Created on first access and reused until Cleanup clears it; with no CanExecute
                // delegate it is always enabled.
                return this._openPortServicesCommand ?? (this._openPortServicesCommand = new RelayCommand(this.OpenPortServices));
            }
        }

        /// <summary>
        /// The _navigate position list command.
        /// </summary>
        private RelayCommand _navigatePositionListCommand;

        /// <summary>
        /// Gets the navigate position list command.
        /// </summary>
        /// <value>
        /// The navigate position list command.
        /// </value>
        public RelayCommand NavigatePositionListCommand
        {
            get
            {
                // CanExecute is tied to a non-blank vessel id, and the execute method checks the
                // same rule again.
                return this._navigatePositionListCommand ?? (this._navigatePositionListCommand = new RelayCommand(this.NavigatePoitionList, this.CanNavigatePositionList));
            }
        }

        /// <summary>
        /// The _navigate agent details command
        /// </summary>
        private RelayCommand _navigateAgentDetailsCommand;

        /// <summary>
        /// Gets the navigate agent details command.
        /// </summary>
        /// <value>
        /// The navigate agent details command.
        /// </value>
        public RelayCommand NavigateAgentDetailsCommand
        {
            get
            {
                // No CanExecute delegate is passed, so the command stays enabled and does nothing
                // when CanNavigateAgentDetails is false.
                return this._navigateAgentDetailsCommand ?? (this._navigateAgentDetailsCommand = new RelayCommand(this.NavigateAgentDetails));
            }
        }


        public VesselPostionViewModel(VesselPosition entity, INavigationContext context)
            : base(entity, context)
        {
            if (entity != null)
            {
                this._vesId = entity.VesId;
                this._vesName = entity.VesName;
                this._priorityId = entity.PriorityId;
                this._fromLocation = new Location(entity.FromLatitudeCoordinate, entity.FromLongitudeCoordinate);
                this._toLocation = new Location(entity.ToLatitudeCoordinate, entity.ToLongitudeCoordinate);
                // The current cancellation token is released before a new one is created, and only
                // the new token goes to the load below.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = CreateCurrentCancelationToken();
                // The returned task is not awaited, so the constructor returns before the
                // attributes arrive and the alert indication is set later.
                var result = GetVesselSpecificAttributesAsync(this._vesId, token);
                // Runs synchronously, so the KPI and tooltip are ready as soon as construction
                // ends.
                SetAlertPriorityStatus();
            }
        }
        /// <summary>
        /// Does no loading and builds no locations; only the position-list command has what it
        /// needs, provided vesId is not blank.
        /// </summary>
        public VesselPostionViewModel(INavigationContext context, string vesId, string vesName) :
        base(context)
        {
            this._vesId = vesId;
            this._vesName = vesName;
        }

        private async Task GetVesselSpecificAttributesAsync(string vesselId, System.Threading.CancellationToken token)
        {
            // The busy count rises here and falls in the finally block below, so it stays balanced
            // even when the request is cancelled.
            this.AddIsBusy();
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>
            {
                VesselSpecificAttributeType.GlobalAttributeNextHighRiskVesselReviewAcknowledgementStartDate
            };
            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                // A blank vessel id skips the call, leaving attributeList null so the fallback
                // lookup runs.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    attributeList = await this.VMService.DataService.VesselServiceCoreAPI
                        .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                        {
                            VesselId = vesselId,
                            AttributeType = permissionList
                        }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // First cannot fail to find a match here because Any has just found one; a blank
            // attribute value yields null, and Convert.ToDateTime parses with the current culture
            // and throws FormatException on text it cannot parse.
            if (attributeList != null && attributeList.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.GlobalAttributeNextHighRiskVesselReviewAcknowledgementStartDate)))
            {
                var mapping = attributeList.First(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.GlobalAttributeNextHighRiskVesselReviewAcknowledgementStartDate));
                this._alertAcknowledgementStartDate = mapping != null && mapping.AttributeDetail != null && !string.IsNullOrWhiteSpace(mapping.AttributeDetail.AttributeValue) ? Convert.ToDateTime(mapping.AttributeDetail.AttributeValue) : null;
            }

            // Falls back to the global lookup whenever no date was obtained, including after a
            // blank id, a cancellation or a blank value; the same token is passed, so a cancelled
            // load also cancels the fallback.
            if (!this._alertAcknowledgementStartDate.HasValue || !this._alertAcknowledgementStartDate.HasValue)
            {
                await this.GetVesAttributeLookupDetails(token);
            }
            // Runs whether or not a date was found, so missing dates end with the indication set
            // to false.
            SetVisibilityForAlertIndication();
        }

        private void SetVisibilityForAlertIndication()
        {
            // True only when both dates exist and arrival is strictly later; arrival one day after
            // the start date gives true, the same instant gives false. RaisePropertyChanged below
            // fires even if the value did not change.
            IsVisibleAlertIndication = Entity?.DateOfArrival != null && Entity?.DateOfArrival != null && this._alertAcknowledgementStartDate != null && this._alertAcknowledgementStartDate != null && Entity?.DateOfArrival > this._alertAcknowledgementStartDate;
            RaisePropertyChanged(() => IsVisibleAlertIndication);
        }
        /// <summary>
        /// Gets the global attribute look up details.
        /// </summary>
        private async Task GetVesAttributeLookupDetails(System.Threading.CancellationToken token1)
        {
            this.AddIsBusy();
            try
            {
                List<VesAttributeLookupDetailResponse> vesGlobalAttributes = await this.VMService.DataService.VesselServiceCoreAPI
                        .GetVesAttributeLookupDetails(new VesAttributeLookupDetailRequest()
                        {
                            VlkIds = new List<string>() { "MRAA00000105" }
                        }, token1);
                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {
                    var item = vesGlobalAttributes.FirstOrDefault();
                    this._alertAcknowledgementStartDate = item != null && !string.IsNullOrWhiteSpace(item.VlkName) ? Convert.ToDateTime(item.VlkName) : null;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }


        private void OpenPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(
                this.NavigationContext,
                this.GetPortServicesDialog());
        }

        /// <summary>
        /// Builds the parameters the port services dialog reads. FromPortId, VesId and PosId are
        /// read from Entity without a null check, so a non-null entity is required. Only the alert
        /// tab can be switched on, following HasPortAlerts; the other tabs and vessel view are
        /// fixed to false, and PosIdList holds the single position id.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", this.ID },
                { "PortId", this.Entity.FromPortId },
                { "VesselId", this.Entity.VesId },
                { "HasAlertTab", this.Entity?.HasPortAlerts ?? false },
                { "HasCompaniesTab", false },
                { "HasAgentTab", false },
                { "HasServiceTab", false },
                { "IsVesselView", false },
                { "IsInViewMode", IsViewMode },
                { "PosIdList", new List<string>() { this.Entity.PosId } },
            };
        }
        private bool CanNavigatePositionList()
        {
            return !string.IsNullOrWhiteSpace(this._vesId);
        }

        private void NavigatePoitionList()
        {
            if (this.CanNavigatePositionList())
            {
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(this._vesId, this._vesName);
            }
        }
        private bool CanNavigateAgentDetails()
        {
            // Requires an entity, a non-blank position id and at least one agent.
            return Entity != null && !string.IsNullOrWhiteSpace(Entity.PosId) && Entity.NumberOfAgents > 0;
        }

        private void NavigateAgentDetails()
        {
            if (CanNavigateAgentDetails())
            {
                // The vessel id passed is the constructor copy, not the entity's current VesId.
                this.VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext,
                    new Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter() { PosId = this.Entity.PosId, VesselId = this._vesId });
            }
        }
        /// <summary>
        /// VeryHigh and High both map to KPI.Critical, Medium and Low both map to
        /// KPI.CriticalTrendUp, and the tooltip is the enum description. A blank or unmatched
        /// priority id leaves the KPI and tooltip at their earlier values.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            if (!string.IsNullOrWhiteSpace(this._priorityId))
            {
                if (this._priorityId == EnumsHelper.GetKeyValue(AlertPriority.VeryHigh))
                {
                    this.PortAlertStatusKPI = KPI.Critical;
                    this.PortAlertStatusTooltip = EnumsHelper.GetDescription(AlertPriority.VeryHigh);
                }
                else if (this._priorityId == EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    this.PortAlertStatusKPI = KPI.Critical;
                    this.PortAlertStatusTooltip = EnumsHelper.GetDescription(AlertPriority.High);
                }
                else if (this._priorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    this.PortAlertStatusKPI = KPI.CriticalTrendUp;
                    this.PortAlertStatusTooltip = EnumsHelper.GetDescription(AlertPriority.Medium);
                }
                else if (this._priorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    this.PortAlertStatusKPI = KPI.CriticalTrendUp;
                    this.PortAlertStatusTooltip = EnumsHelper.GetDescription(AlertPriority.Low);
                }
            }
        }

        public override void Cleanup()
        {
            // Clearing the backing fields makes the command getters build fresh commands if they
            // are read again after Cleanup.
            this._openPortServicesCommand = null;
            this._navigateAgentDetailsCommand = null;
            this._navigatePositionListCommand = null;
            base.Cleanup();
        }
    }
}
