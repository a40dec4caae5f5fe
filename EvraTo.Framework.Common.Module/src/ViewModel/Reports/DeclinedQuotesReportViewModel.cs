/*
 * View model for a screen that queues a declined quotes report as an Excel export, scoped to a
 * vessel, an office or a fleet over a date range. Initialise defaults the scope to vessel, builds
 * the vessel and fleet child controls, starts loading the office list and registers validation
 * rules. Print validates, then PrintAsync fetches the report definition, fills its parameters from
 * the chosen scope and dates, and queues it, keeping the returned id in _reportRequestId.
 * ReportCreated, subscribed in the constructor, compares queue responses with that id and shows
 * the outcome. Cleanup removes that subscription and tears down the child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model.VesselSharedService;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// IsVessel, IsOffice and IsFleet are independent flags, not an enum. When more than one is
    /// true, PrintAsync picks vessel, then office, then fleet for the identifier and menu type, but
    /// fleet first for FleetName.
    /// </summary>
    public class DeclinedQuotesReportViewModel : BaseNavigationViewModel
    {
        #region DataMembers
        /// <summary>
        /// Created in Initialise with a fleet search limited to FleetType.C; PrintAsync reads the
        /// identifier and description of FleetLookup.SelectedItem from it.
        /// </summary>
        FleetVesselsListControlViewModel _fleetControl;
        /// <summary>
        /// Filled by GetOfficeList, always starting with a synthetic "AllOffice" entry that has no
        /// identifier, followed by the fetched offices.
        /// </summary>
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        private bool _isVessel;
        private bool _isOffice;
        private bool _isFleet;
        /// <summary>
        /// Holds the id returned by InitiateReportRequest; ReportCreated matches incoming responses
        /// against it, and PrintAsync resets it to null at the start of each print.
        /// </summary>
        private string _reportRequestId;
        private VesselLookupControlViewModel _vesselLookupControl;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Mirrors the vessel lookup selection only so the VesselId validation rule has a property
        /// to check; PrintAsync reads the vessel from VesselLookupControl directly.
        /// </summary>
        private string _vesselId;

        public FleetVesselsListControlViewModel FleetControl
        {
            get { return _fleetControl; }
            set { Set(() => FleetControl, ref _fleetControl, value); }
        }

        public List<LookupViewModel> OfficeList
        {
            get { return _officeList; }
            set { Set(() => OfficeList, ref _officeList, value); }
        }

        public LookupViewModel SelectedOffice
        {
            get { return _selectedOffice; }
            set { Set(() => SelectedOffice, ref _selectedOffice, value); }
        }
        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                // MvvmLight Set returns true only when the value actually changed, so assigning
                // the current value again leaves the existing selections alone.
                if (Set(() => IsVessel, ref _isVessel, value))
                {
                    LookupTypeChange();
                }
            }
        }

        public bool IsOffice
        {
            get { return _isOffice; }
            set
            {
                if (Set(() => IsOffice, ref _isOffice, value))
                {
                    LookupTypeChange();
                }
            }
        }

        public bool IsFleet
        {
            get { return _isFleet; }
            set
            {
                if (Set(() => IsFleet, ref _isFleet, value))
                {
                    LookupTypeChange();
                }
            }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// LookupTypeChange sets this to null and the selection callback sets it to an empty
        /// string; the vessel rule rejects both.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        #endregion DataMembers

        #region Constructor
        /// <summary>
        /// The handler stays attached until Cleanup runs, so every queue response from the
        /// notification service reaches this instance until then.
        /// </summary>
        public DeclinedQuotesReportViewModel() : base("Declined Quotes Report", "Declined Quotes Report")
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion Constructor

        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            // Created lazily on first access; Cleanup drops it so a later access would build a new
            // command.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #endregion Commands

        #region DataLoaders
        protected override void Initialise()
        {
            // Runs before the child controls exist, so the LookupTypeChange this triggers finds
            // them null, which is why that method checks each one.
            IsVessel = true;
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged);
            FleetControl = new FleetVesselsListControlViewModel(NavigationContext, null, new SearchFleetRequest
            {
                FleetTypes = new List<FleetType> { FleetType.C }
            });

            // Replaces any earlier cancellation token with a fresh one, which is handed to the
            // office load.
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();
            // Not awaited, so Initialise returns before the office list arrives; the busy mark
            // taken inside keeps CanClose false until the load ends.
            GetOfficeList(cancelationToken);

            CreateValidationRules();
        }

        /// <summary>
        /// The screen cannot close while any load or print still holds a busy mark.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Example: if the service returns three offices, OfficeList ends with four entries,
        /// "AllOffice" first. On cancellation, only the "AllOffice" entry is published.
        /// </summary>
        private async Task GetOfficeList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> officeList = new List<Lookup> { new Lookup { Description = "AllOffice" } };
            try
            {
                // Requests fleets with fixed type and department ids; a failure other than
                // cancellation leaves this task after the busy mark is removed, and OfficeList is
                // not set.
                officeList.AddRange(await VMService.DataService.VesselServiceCoreAPI.GetFleetsByTypeAndDept(new GetFleetsByTypeAndDeptRequest
                {
                    FleetTypeId = "O",
                    DepartmentId = "TECH"
                }, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
				RemoveIsBusy();
            }
            if (officeList != null)
            {
                // Each lookup is wrapped in a LookupViewModel bound to this navigation context;
                // Cleanup calls Cleanup on each of these wrappers.
                OfficeList = officeList.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
            }
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Notifications arrive for every queued request, so only the response whose id matches
            // this screen's last request is handled; any other response is ignored. PrintAsync
            // has already released its busy mark, so none is removed here.
            if (reportResponse != null && String.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Declined quotes report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Declined quotes report has failed");
                }
            }
        }
        #endregion DataLoaders

        #region Validations
        /// <summary>
        /// Each rule returns an error message, or null when valid; the rules read the current scope
        /// flags, so their results follow whichever scope is active.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    return "From date should not be empty.";
                }
                return null;
            });
            // Only the date parts are compared: a From of 17:00 and a To of 09:00 on the same day
            // pass, because both reduce to that day.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return "To date should not be empty.";
                }
                else if (FromDate.HasValue && FromDate.HasValue && ToDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return null;
            });
            // Only enforced for vessel scope; in office or fleet scope an empty VesselId is
            // accepted.
            AddPropertyValidation(() => VesselId, () =>
            {
                if (IsVessel && String.IsNullOrWhiteSpace(VesselId))
                {
                    return "Select vessel.";
                }
                return null;
            });
            AddPropertyValidation(() => SelectedOffice, () =>
            {
                // && binds tighter than ||, so the rule fails when no office is chosen, or when
                // the chosen office has a blank identifier and is not the "AllOffice" entry;
                // choosing "AllOffice" passes.
                if (IsOffice && (SelectedOffice == null || String.IsNullOrWhiteSpace(SelectedOffice.Identifier) && SelectedOffice.Description != "AllOffice"))
                {
                    return "Office is mandatory.";
                }
                return null;
            });
        }
        #endregion Validations

        #region Print and Como
        private void Print()
        {
            // The fleet check runs only after the screen rules pass, and only in fleet scope,
            // because only then does PrintAsync read the fleet lookup.
            if (this.Validate())
            {
                if (IsFleet)
                {
                    if (FleetControl.Validate())
                    {
                        // Started without being awaited, so Print returns while the request is
                        // still in progress; the busy mark set inside PrintAsync covers that time.
                        PrintAsync();
                    }
                }
                else
                {
                    PrintAsync();
                }
            }
        }

        /// <summary>
        /// Each print releases the current token and creates a new one, then fills the report
        /// definition's parameters and queues the report. Its outcome is reported by the alerts in
        /// the finally block.
        /// </summary>
        private async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();
            try
            {
                // Looks up the report definition by the key of ReportMaster.FN_DeclinedQuotesExl;
                // a null result takes the "No details found" branch.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FN_DeclinedQuotesExl.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.EXCEL;
                    // Parameter names are matched with Contains, not equality. A name that
                    // contains several of the markers is set by each matching block in turn, and
                    // the last one wins.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sIdentifier"))
                        {
                            if (IsVessel)
                            {
                                // Relies on the VesselId rule: VesselId is non-blank only after
                                // the selection callback saw an item whose entity has a vessel id.
                                reportParameter.ValueToSet = new List<object> { VesselLookupControl.SelectedItem.Entity.VesselId };
                            }
                            else if (IsOffice)
                            {
                                // For the "AllOffice" entry this sends the identifier that
                                // GetOfficeList never set on it.
                                reportParameter.ValueToSet = new List<object> { SelectedOffice.Identifier };
                            }
                            else if (IsFleet)
                            {
                                // Relies on FleetControl.Validate having passed in Print before
                                // PrintAsync started.
                                reportParameter.ValueToSet = new List<object> { FleetControl.FleetLookup.SelectedItem.Identifier };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object> { string.Empty };
                            }
                        }
                        if (reportParameter.ParameterName.Contains("@sCoyId"))
                        {
                            // Only vessel scope supplies a company id; office and fleet scopes
                            // send an empty string.
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object> { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object> { string.Empty };
                            }
                        }
                        if (reportParameter.ParameterName.Contains("@dFromDate"))
                        {
                            // FromDate.Value depends on the date rules having passed. The time is
                            // cut off and the kind is reset to Unspecified, so an entry of 14:30
                            // is sent as midnight of that day with no local or UTC marker.
                            reportParameter.ValueToSet = new List<object> { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@dToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("FleetName"))
                        {
                            if (IsFleet)
                            {
                                reportParameter.ValueToSet = new List<object> { FleetControl.FleetLookup.SelectedItem.Description };
                            }
                            else if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object> { VesselLookupControl.SelectedItem.Entity.VesselName };
                            }
                            else if (IsOffice)
                            {
                                reportParameter.ValueToSet = new List<object> { SelectedOffice.Description };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object> { string.Empty };
                            }
                        }
                        // Tells the report which scope the identifier belongs to, using the same
                        // vessel, office, fleet order as the identifier block.
                        if (reportParameter.ParameterName.Contains("@sMenuType"))
                        {
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object> { "Vessel" };
                            }
                            else if (IsOffice)
                            {
                                reportParameter.ValueToSet = new List<object> { "Office" };
                            }
                            else if (IsFleet)
                            {
                                reportParameter.ValueToSet = new List<object> { "Fleet" };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object> { string.Empty };
                            }
                        }
                    }
                    // The returned id is what ReportCreated later matches; if this call is
                    // cancelled, the id stays null.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
				else{
					// The report definition was not found by file name, so nothing is queued.
					VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
				}
            }
            catch (OperationCanceledException) { }
            finally
            {
				// The finally block runs after cancellation and after the "No details found"
				// branch too. In both cases _reportRequestId is still null, so the error alert is
				// also shown.
				RemoveIsBusy();
                // _reportRequestId is cleared at the start of each print, so only this attempt's
                // queue result decides the message here.
                if (String.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }
        #endregion Print and Como

        /// <summary>
        /// Callback passed to VesselLookupControl in Initialise. Any missing item, entity or vessel
        /// id sets VesselId to an empty string, which fails the vessel rule.
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !String.IsNullOrWhiteSpace(selectedItem.Entity.VesselId))
            {
                VesselId = selectedItem.Entity.VesselId;
            }
            else
            {
                VesselId = String.Empty;
            }
        }

        /// <summary>
        /// Clears every scope's selection so that a value chosen under the previous scope cannot
        /// reach the report parameters or pass validation under the new one.
        /// </summary>
        private void LookupTypeChange()
        {
            VesselId = null;
            if (VesselLookupControl != null)
            {
                VesselLookupControl.SelectedItem = null;
            }
            // FleetLookup is checked separately because FleetControl can exist before its lookup
            // is set.
            if (FleetControl != null && FleetControl.FleetLookup != null)
            {
                FleetControl.FleetLookup.SelectedItem = null;
            }
            if (SelectedOffice != null)
            {
                SelectedOffice = null;
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Unsubscribes first so that later queue responses no longer reach this instance, then
        /// cleans up the child view models and drops the references before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }
            if (_officeList != null)
            {
                // Calls Cleanup on each office wrapper before clearing the list; the selected
                // office is one of these entries and is cleaned up again below.
                _officeList.ForEach(x => x.Cleanup());
                _officeList.Clear();
                _officeList = null;
            }
            if (_selectedOffice != null)
            {
                _selectedOffice.Cleanup();
                _selectedOffice = null;
            }
            if (_fleetControl != null)
            {
                _fleetControl.Cleanup();
                _fleetControl = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
