/*
 * Lists the main-engine trials of one vessel as PerformanceAddEditViewModel rows and drives the
 * add, edit, delete, view and print actions on them. Refresh takes the vessel id and name from
 * Parameter, loads the trial list from the vessel performance API, and selects either the row
 * matching SelectedTrialId or the first row. Add first asks the API whether the vessel's
 * system-area parameters are valid for a trial and only then navigates to the trial editor; edit
 * and view navigate there directly with the selected trial id. A message under
 * "RefreshTrialIdToken" reloads the list and records which trial to select, and Cleanup
 * unregisters it. Print exports one PDF report per engine detail returned for the vessel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceListViewModel : BaseEntityCollection<PerformanceAddEditViewModel>
    {
        /// <summary>
        /// Called after a "RefreshTrialIdToken" message has been handled, so the owner can read
        /// SelectedTrialId. It is a public delegate field rather than an event, and Cleanup sets it
        /// to null.
        /// </summary>
        public System.Action SelectedTrialUpdated;

        #region Private Members

        /// <summary>
        /// Selection target for a single load: Refresh selects the matching row and then clears
        /// this value, so it only affects the next load.
        /// </summary>
        private string _selectedTrialId;
        private string _vesselId;
        /// <summary>
        /// Vessel name passed to each row as its VesselName. Refresh sets it from Parameter every
        /// time, and it is empty when Parameter or its Entity is missing.
        /// </summary>
        private string _title;
        /// <summary>
        /// Created lazily for each print export. It is dropped when the export reports completion
        /// or when the print method ends.
        /// </summary>
        private ProgressIndicator _progress;

        #endregion

        #region Public Properties

        public string SelectedTrialId
        {
            get { return _selectedTrialId; }
            set { Set(() => SelectedTrialId, ref _selectedTrialId, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Supplies the vessel for Refresh. When this or its Entity is null, Refresh keeps whatever
        /// _vesselId already held.
        /// </summary>
        public VesselPreviewViewModel Parameter { get; set; }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _viewPerformanceReportCommand;
        public RelayCommand ViewPerformanceReportCommand
        {
            // Created on first access. Their CanExecute state is re-evaluated only through
            // RaiseCommandChanges.
            get { return _viewPerformanceReportCommand ?? (_viewPerformanceReportCommand = new RelayCommand(ViewReport, CanViewReport)); }
        }

        private RelayCommand _printReportCommand;
        public RelayCommand PrintReportCommand
        {
            get { return _printReportCommand ?? (_printReportCommand = new RelayCommand(PrintReport, CanPrintReport)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The default messenger keeps this registration until Cleanup unregisters it, so Cleanup
        /// must run before the instance stops receiving refresh messages.
        /// </summary>
        public PerformanceListViewModel(INavigationContext context)
                : base(context)
        {
            //Register collection for Listning
            Messenger.Default.Register<string>(this, "RefreshTrialIdToken", OnTrailIdUpdatedRaiseAction);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Edit and Delete are added only when the module service grants the given "Vessel"
        /// security key. View Report is always added.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var res = new List<MenuItem>();

            //Edit
            if (VMService.ModuleService.GetSecurityKey("Vessel", "01B347E5-4AD2-48E1-9711-5F6F8B0F4B5F").Permission)
            {
                res.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
                res.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
            }            

            //View
            res.Add(new MenuItem { Label = "View Report", Command = ViewPerformanceReportCommand, Icon = new ResourceIcon("ViewGeometry")});
                       
            return res;
        }

        protected override async Task Refresh(CancellationToken token)
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                // The entity id from Parameter replaces any VesselId set earlier; without that
                // entity, the previous _vesselId is reused.
                _vesselId = Parameter.Entity.Id;
            }

            _title = Parameter != null ? (Parameter.Entity != null ? Parameter.Entity.Name : "") : "";

            // With no vessel id no API call is made, but the selection step below still runs on
            // any rows already present.
            if (_vesselId != null)
            {
                var result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetMainEngineTrialsList(_vesselId, token);
                // Each row gets a null trial id argument; the rows' trial id is read from
                // Entity.PerformanceTrialId instead.
                if (result != null)
                    AddRange(result.Select(x => new PerformanceAddEditViewModel(NavigationContext, new MainEngineTrialPreviewViewModel(x, NavigationContext), _vesselId, _title, null)));
            } 

            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(SelectedTrialId))
                {
                    // Example: with SelectedTrialId "T2" and rows T1 and T2, T2 is selected; an id
                    // not in the list falls back to the first row. Clearing the id afterwards
                    // makes later refreshes select the first row.
                    SelectedItem = Items
                        .Where(x => x.Entity.PerformanceTrialId == SelectedTrialId).FirstOrDefault() ?? Items.FirstOrDefault();
                    SelectedTrialId = null;
                }
                else
                {
                    SelectedItem = Items.FirstOrDefault();
                }

                // Command state is re-evaluated only when at least one row was loaded.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Adds the view and print commands to the command refresh before calling the base
        /// implementation.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ViewPerformanceReportCommand != null)
            {
                ViewPerformanceReportCommand.RaiseCanExecuteChanged();
            }

            if (PrintReportCommand != null)
            {
                PrintReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The task is started but not awaited, so the add action returns at once; cancellation is
        /// handled inside ValidateInformationAsync.
        /// </summary>
        protected override void ExecuteAdd()
        {
            Task validateTask = ValidateInformationAsync(Parameter);
        }

        /// <summary>
        /// parameter must be non-null because its Id is read. The validation request uses
        /// parameter.Id, while the navigation parameter uses VesselId.
        /// </summary>
        private async Task ValidateInformationAsync(VesselPreviewViewModel parameter)
        {
            AddIsBusy();
            
            ReleaseCurrentCancelationToken();
            // Replaces the current cancellation token with a new one for this request.
            var token = CreateCurrentCancelationToken();

            var request = new ComponentParameterValueRequest()
            {
                VesselId = parameter.Id
            };

            try
            {
                var res = await VMService.DataService.SSMarineVesselPerformanceAPI.CheckSysAreaParamValForTrial(request, token);

                // A null response or a null IsValid counts as invalid. When the result is valid,
                // navigation to the trial editor carries no TrialId, unlike edit and view.
                if (res != null && res.IsValid.GetValueOrDefault())
                {
                    var trialParam = new TrialReportParameter
                    {
                        VesselId = VesselId,
                        ParentId = ID
                    };
                    VMService.ModuleNavigationService.Vessel.VesselNavigateToAddEditPerformanceTrial(NavigationContext, trialParam);
                }
                else
                {
                    // When the result is invalid and no engine details are returned, nothing is
                    // shown to the user.
                    if (res != null && res.EngineDetails != null && res.EngineDetails.Any())
                    {
                        VMService.ModuleNavigationService.Vessel.VesselNavigateInvalidEngineDetails(NavigationContext, res.EngineDetails);
                    }
                }                
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                // The busy flag is cleared whether the call succeeds, throws or is cancelled.
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Uses the same navigation as add and view, but passes the row's trial id and does not set
        /// IsViewMode.
        /// </summary>
        protected override void ExecuteEdit(PerformanceAddEditViewModel item)
        {
            var trialParam = new TrialReportParameter
            {
                TrialId = item.Entity.PerformanceTrialId,
                VesselId = VesselId,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Vessel.VesselNavigateToAddEditPerformanceTrial(NavigationContext, trialParam);
        }

        /// <summary>
        /// Only opens a confirmation dialog and ignores the item argument; ConfirmDelete then
        /// deletes SelectedItem.
        /// </summary>
        protected override async Task ExecuteDelete(PerformanceAddEditViewModel item)
        {
            VMService.DialogService.Confirm("Do you want to delete the selected trial?", ConfirmDelete);
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        /// <summary>
        /// Starts a reload, stores the requested id and then notifies the owner. The owning trial
        /// tab copies SelectedTrialId so it can reapply the id when it builds a new list.
        /// </summary>
        private void OnTrailIdUpdatedRaiseAction(string selectedTrialId)
        {
            base.Refresh();
            SelectedTrialId = selectedTrialId;

            if (SelectedTrialUpdated != null)
            {
                SelectedTrialUpdated();
            }
        }

        private async Task DeleteSelectedItem()
        {
            // Starts as a fresh response, so if the call is cancelled the outcome below is judged
            // from this default object.
            var result = new UpdateResponse<bool>();

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();

            try
            {
                result = await VMService.DataService.SSMarineVesselPerformanceAPI.DeleteVesPerformanceTrial(SelectedItem.Entity.PerformanceTrialId, cancelToken);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // On success the list is reloaded so the deleted trial disappears; any other outcome
            // shows an error alert.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Trial deleted succesfully!");
                base.Refresh();

            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Trial delete failed!");
            }
        }

        private void ConfirmDelete(bool? result)
        {
            // Only an explicit true deletes; false and null both leave the trial in place.
            if (result == true)
            {
                Task delResult = DeleteSelectedItem();
            }
        }

        /// <summary>
        /// Navigates to the same editor as edit, with IsViewMode set.
        /// </summary>
        private void ViewReport()
        {
            var trialParam = new TrialReportParameter
            {
                TrialId = SelectedItem.Entity.PerformanceTrialId,
                VesselId = VesselId,
                IsViewMode = true,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Vessel.VesselNavigateToAddEditPerformanceTrial(NavigationContext, trialParam);
        }

        private bool CanViewReport()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }

        /// <summary>
        /// Unlike viewing, printing is also blocked while the list is busy.
        /// </summary>
        private bool CanPrintReport()
        {
            return !IsBusy && SelectedItem != null && SelectedItem.Entity != null;
        }

        private void PrintReport()
        {
            Task reportResult = PrintMainEngineTrialReportAsync();
        }

        /// <summary>
        /// Fetches the vessel's system-area parameter details, then, for each detail, loads the sea
        /// trial report definition, fills its parameters and exports a PDF. Example: two engine
        /// details lead to two definition fetches and two exports. Both use the same trial and
        /// vessel ids, and each uses its own VesselParticularId.
        /// </summary>
        private async Task PrintMainEngineTrialReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = new ComponentParameterValueRequest()
            {
                VesselId = _vesselId
            };

            var engineDetailList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesselSystemAreaParamDetl(request, token);

            try
            {
                if (engineDetailList != null)
                {
                    foreach (var v in engineDetailList)
                    {
                        var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VesselSeaTrialReport), token);
                        if (reportRequest != null)
                        {
                            reportRequest.ReportFormat = ReportExportTypes.PDF;
                            foreach (var reportParameter in reportRequest.ReportParameters)
                            {
                                // Parameters are matched by substring, so any parameter name that
                                // contains "@VPT_ID" receives the trial id. Each of the three
                                // checks runs for every parameter.
                                if (reportParameter.ParameterName.Contains("@VPT_ID"))
                                {
                                    reportParameter.ValueToSet = new List<object>() { SelectedItem.Entity.PerformanceTrialId };
                                }

                                if (reportParameter.ParameterName.Contains("@VES_ID"))
                                {
                                    reportParameter.ValueToSet = new List<object>() { _vesselId };
                                }

                                if (reportParameter.ParameterName.Contains("@PTR_ID"))
                                {
                                    reportParameter.ValueToSet = new List<object>() { v.VesselParticularId };
                                }
                            }

                            // An indicator that is still set is reused; its completion handler
                            // clears it.
                            CreateProgess();
                            var service = new VesselReportServices();
                           
                            await service.ExportVesselReport(reportRequest, this.Progress, token);

                        }
                        else
                        {
                            // This alert is shown once for each engine detail whose report
                            // definition lookup returns null.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                        }
                    }
                }
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                // Busy state and the progress indicator are cleared after all exports finish, or
                // on cancellation.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Subscribes the completion handler once for each new indicator. CleanupProgess
        /// unsubscribes the handler before dropping the indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                this.Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unregisters the message handler and drops the commands, the callback and Parameter, then
        /// calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshTrialIdToken", OnTrailIdUpdatedRaiseAction);
            _viewPerformanceReportCommand = null;
            _printReportCommand = null;

            if (this.SelectedTrialUpdated != null)
            {
                SelectedTrialUpdated = null;
            }

            if (Parameter != null)
            {
                Parameter = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
