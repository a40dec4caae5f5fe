/*
 * Lists the performance trials recorded for a vessel's main generators and lets the user add,
 * edit, view, delete and print them. The vessel preview passed to the constructor drives every
 * data call, and it is copied onto each trial before navigating to the add/edit screen. Loading
 * runs through the Refresh override, and any string message sent with this instance's ID as token
 * reloads the list. Each service call is bracketed by AddIsBusy/RemoveIsBusy, and a cancelled call
 * is swallowed so the code after it runs with whatever result it already held. Cleanup must run to
 * drop the messenger registration and the generator list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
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

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainGeneratorCollectionViewModel : BaseEntityCollection<MainGeneratorPerformanceTrialResponseViewModel>
    {
        /// <summary>
        /// Vessel whose Id scopes the trial, component and delete queries; also handed to every
        /// trial before navigation.
        /// </summary>
        private VesselPreviewViewModel _vesselPreviewParameter;
        private bool _isContextMenuVisible;
        /// <summary>
        /// Generators found for the vessel by the last add attempt; only its emptiness decides
        /// whether adding can go on.
        /// </summary>
        private SpecialisedObservableCollection<VesselEngineDetailResponseViewModel> _mainGeneratorList;
        /// <summary>
        /// Progress sink passed to the report export; exists only while a print is running.
        /// </summary>
        private ProgressIndicator _progress;

        private RelayCommand _viewReportCommand;
        private RelayCommand _printReportCommand;

        public bool IsContextMenuVisible { get => _isContextMenuVisible; set => Set(() => IsContextMenuVisible, ref _isContextMenuVisible, value); }
        public SpecialisedObservableCollection<VesselEngineDetailResponseViewModel> MainGeneratorList { get => _mainGeneratorList; set => Set(() => MainGeneratorList, ref _mainGeneratorList, value); }
        public ProgressIndicator Progress { get => _progress; set => Set(() => Progress, ref _progress, value); }

        public RelayCommand ViewReportCommand
        {
            get
            {
                return _viewReportCommand
                    ?? (_viewReportCommand = new RelayCommand(
                        ViewReport,
                        CanViewReport));
            }
        }

        public RelayCommand PrintReportCommand
        {
            get
            {
                return _printReportCommand
                    ?? (_printReportCommand = new RelayCommand(
                        PrintReport,
                        CanPrintReport));
            }
        }

        #region Constructor

        public MainGeneratorCollectionViewModel(INavigationContext context, VesselPreviewViewModel parameter)
            : base(context)
        {
            // Subscribes with string.Empty as recipient and this instance's ID as token, so only
            // messages sent with that token trigger a reload; Cleanup unregisters the same pair.
            Messenger.Default.Register<string>(string.Empty, ID, RefreshDetails);
          
            _vesselPreviewParameter = parameter;
            // The vessel parameter is stored first because the trial query reads it and skips
            // loading when it is null or its Id is blank.
            base.Refresh();
        }
               #endregion

        protected override async Task Refresh(CancellationToken token)
        {
            await GetMainGeneratorTrialDetails(token);
        }

        protected override void ExecuteAdd()
        {
            // Fire-and-forget: the task is not awaited, so the command returns at once and the
            // lookup and navigation finish later.
            var task = AddGeneratorTrial();
        }

        protected override void ExecuteEdit(MainGeneratorPerformanceTrialResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // ParentId = ID links the add/edit screen back to this list, matching the token
                // RefreshDetails listens on.
                selectedItem.ParentId = ID;
                selectedItem.IsViewMode = false;
                selectedItem.VesselPreviewEntity = _vesselPreviewParameter;
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditMainGeneratorTrial(selectedItem);
            }
        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override async Task ExecuteDelete(MainGeneratorPerformanceTrialResponseViewModel item)
        {
            // Only asks for confirmation; the item parameter is unused, and the actual delete acts
            // on SelectedItem in ConfirmDelete.
            VMService.DialogService.Confirm("Do you want to delete the selected trial?", ConfirmDelete);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {

            var menuItems = new List<MenuItem>();
            // Edit and Delete entries appear only when the security key grants permission;
            // otherwise an empty menu is returned and IsContextMenuVisible is left unchanged.
            if (VMService.ModuleService.GetSecurityKey("Vessel", "01B347E5-4AD2-48E1-9711-5F6F8B0F4B5F").Permission)
            {
                menuItems.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
                menuItems.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
    
                IsContextMenuVisible = true;
            }

            return menuItems;
        }

        protected override void RaiseCommandChanges()
        {
            // Re-evaluates the report commands' can-execute state along with the base commands, so
            // buttons follow selection and busy changes.
            if (_viewReportCommand != null)
            {
                ViewReportCommand.RaiseCanExecuteChanged();
            }

            if (PrintReportCommand != null)
            {
                PrintReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanViewReport()
        {
            return SelectedItem != null;
        }

        private void ViewReport()
        {
            if (CanViewReport())
            {
                // A trial without a VptId cannot be opened; nothing happens in that case.
                if (!string.IsNullOrWhiteSpace(SelectedItem.VptId))
                {
                    SelectedItem.ParentId = ID;
                    SelectedItem.IsViewMode = true;
                    SelectedItem.VesselPreviewEntity = _vesselPreviewParameter;
                    // The extra true argument together with IsViewMode = true opens the trial
                    // read-only, unlike ExecuteEdit.
                    VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditMainGeneratorTrial(SelectedItem,true);
                };
            }
        }

        private void ConfirmDelete(bool? result)
        {
            // A null result (dialog dismissed) is treated like false, so nothing is deleted.
            if (result == true)
            {
                var task = DeleteSelectedItem();
            }
        }
        private async Task DeleteSelectedItem()
        {
            UpdateResponse<bool> result = new UpdateResponse<bool>();

            AddIsBusy();
            // Releases any earlier token before taking the current one, so this delete runs under
            // its own cancellation scope.
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();

            try
            {
                // If this call is cancelled, result keeps the freshly constructed response and the
                // outcome below is judged on that object.
                result = await VMService.DataService.SSMarineVesselPerformanceAPI.DeleteVesPerformanceTrial(SelectedItem.VptId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Trial deleted succesfully!");
                // Successful deletes reload the whole list through the base Refresh rather than
                // removing the item locally.
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Trial delete failed!");
            }
        }

        private void RefreshDetails(string refreshParameter)
        {
            Refresh();
        }

        #region Add

        private async Task AddGeneratorTrial()
        {
            List<VesselEngineDetailResponse> result = null;
            var token = GetCurrentCancellationToken();

            ComponentParameterValueRequest request = new ComponentParameterValueRequest
            {
                VesselId = _vesselPreviewParameter.Id,
                IsGenerator = true
            };

            AddIsBusy();
            try
            {
                // Asks only for generator components (IsGenerator = true) of this vessel, used
                // solely to decide whether a trial can be added.
                result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesComponentBySysAreaId(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Replaces the list only when the query returned items; an empty or null result
                // leaves any list from an earlier call in place.
                MainGeneratorList = new SpecialisedObservableCollection<VesselEngineDetailResponseViewModel>(result.Select(x => new VesselEngineDetailResponseViewModel(x, NavigationContext)).ToList());
            }

            if (MainGeneratorList != null && MainGeneratorList.Any())
            {
                // A new, empty trial carries the vessel and ParentId so the add screen can save
                // against the right vessel and notify this list.
                var selectedItem = new MainGeneratorPerformanceTrialResponseViewModel { VesselPreviewEntity = _vesselPreviewParameter,ParentId=ID };
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditMainGeneratorTrial(selectedItem);
            }
            else
            {
                // Busy state is raised around the alert, so the view stays busy until the dialog
                // call returns.
                AddIsBusy();
                try
                {
                    VMService.DialogService.Alert("No main generator found.");
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }         
        }
        #endregion

        private async Task GetMainGeneratorTrialDetails(CancellationToken token)
        {
            // Starts as an empty list, so a skipped query or a cancelled call adds nothing; the
            // null check below covers a null from the service.
            List<MainGeneratorPerformanceTrialResponse> result = new List<MainGeneratorPerformanceTrialResponse>();

            if (_vesselPreviewParameter != null && !string.IsNullOrWhiteSpace(_vesselPreviewParameter.Id))
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetGeneratorPerfTrial(_vesselPreviewParameter.Id, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (result != null)
            {
                AddRange(result.Select(x => new MainGeneratorPerformanceTrialResponseViewModel(x, NavigationContext)).ToList());
                if (Items != null && Items.Any())
                {
                    // Selects the first trial after loading, so view, print, edit and delete are
                    // enabled immediately.
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        #region Print

        private bool CanPrintReport()
        {
            // Printing is blocked while any busy operation is running, preventing a second export
            // from starting.
            return !IsBusy && SelectedItem != null;
        }

        private void PrintReport()
        {
            var task = PrintGeneratorPerformanceReportAsync();
        }

        private async Task PrintGeneratorPerformanceReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Creates a fresh token for this export after releasing the previous one.
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is fetched by the key of the generator performance trial
                // report, then rendered as PDF.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.Query_5174_GetGeneratorPerformanceTrialReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, so any parameter whose name includes "@VPT_ID"
                        // or "@VES_ID" receives the selected trial's id or vessel id.
                        if (reportParameter.ParameterName.Contains("@VPT_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.VptId };
                        }

                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedItem.VesId };
                        }
                    }

                    CreateProgess();

                    var vesselReportService = new VesselReportServices();
                    await vesselReportService.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs whether the export finished, was cancelled or threw, so Progress is never
                // left set after a print; the null check makes a second cleanup harmless.
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // Reuses an existing indicator, so the completion handler is subscribed only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // The completion event and the finally block both call cleanup; whichever runs second
            // finds Progress null and does nothing.
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Must match the constructor's recipient and token, otherwise later messages would
            // still reach this disposed instance.
            Messenger.Default.Unregister<string>(string.Empty, ID);
            if (MainGeneratorList != null)
            {
                MainGeneratorList.CleanupItems();
                MainGeneratorList.Clear();
                MainGeneratorList.Cleanup();
                MainGeneratorList = null;
            }

            // Only the print command is dropped here; the view command stays cached.
            _printReportCommand = null;
            base.Cleanup();
        
        }
    }
}
