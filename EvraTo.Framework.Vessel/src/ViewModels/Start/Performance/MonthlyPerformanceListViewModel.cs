/*
 * Lists a vessel's main engine monthly performance records and runs the view, print, add, edit and
 * delete actions on them. The owner sets Parameter to the vessel, and Refresh then loads the
 * records for Parameter.Entity.Id. It wraps each record in a preview view model, hooks that item's
 * delete event and restores the selection remembered in _selectedItemId. Other views can send a
 * performance id on "RefreshMonthlyPerformanceToken" to reload the list and reselect that record.
 * Adding first asks the service whether the vessel's parameters are valid, then navigates to
 * either the entry screen or the invalid engine details list. Printing exports one Excel report
 * for each engine entry returned for the vessel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using MessageType = EvraTo.Framework.Common.Model.MessageType;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MonthlyPerformanceListViewModel : BaseEntityCollection<MainEngineMonthlyPerformancePreviewViewModel>
    {

        /// <summary>
        /// Refresh sets this from Parameter.Entity.Id, and the print export reads it, so printing
        /// depends on an earlier Refresh that had a vessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Holds the performance id to reselect after the next Refresh. It is cleared when no item
        /// matches or when no id was given.
        /// </summary>
        private string _selectedItemId;
        private RelayCommand _printReportCommand;
        private RelayCommand _viewMonthlyPerformanceReportCommand;
        /// <summary>
        /// CreateProgess creates this when an export starts, and it is dropped when progress
        /// completes or the print method ends.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Must be set before Refresh. If it or its Entity is null, Refresh loads nothing and
        /// leaves the list empty.
        /// </summary>
        public VesselPreviewViewModel Parameter { get; set; }

        public ProgressIndicator Progress
        {
            get => _progress;
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }


        public MonthlyPerformanceListViewModel(INavigationContext context)
            : base(context)
        {
            // The registration stays in place until Cleanup removes it. The string payload is the
            // performance id to select after the reload.
            Messenger.Default.Register<string>(this, "RefreshMonthlyPerformanceToken", RefreshList);
        }

        #region Commands

        /// <summary>
        /// Both commands are created on first access. Cleanup nulls their fields, so a later access
        /// builds new instances.
        /// </summary>
        public RelayCommand PrintReportCommand => _printReportCommand ?? (_printReportCommand = new RelayCommand(PrintReport, CanPrintReport));

        public RelayCommand ViewMonthlyPerformanceReportCommand => _viewMonthlyPerformanceReportCommand ?? (_viewMonthlyPerformanceReportCommand = new RelayCommand(ViewReport, CanViewReport));

        #endregion

        #region Commend Methods

        /// <summary>
        /// The id is stored before Refresh so Refresh can reselect it. A null or blank id makes
        /// Refresh select the first item instead.
        /// </summary>
        private void RefreshList(string selectedItemId)
        {
            _selectedItemId = selectedItemId;
            Refresh();
        }

        private void ViewReport()
        {
            if (SelectedItem != null)
            {
                // Uses the same navigation call as ExecuteEdit, but with IsViewMode true and true
                // as the second argument.
                SelectedItem.VesselHeaderEntity = Parameter;
                SelectedItem.ParentId = ID;
                SelectedItem.IsViewMode = true;
                VMService.ModuleNavigationService.Vessel.VesselNavigationMonthlyPerformance(SelectedItem, true);
            }
        }

        /// <summary>
        /// View and print both require a selection that has an Entity and no running operation.
        /// RaiseCommandChanges re-evaluates both checks after each refresh.
        /// </summary>
        private bool CanViewReport() => !IsBusy && SelectedItem != null && SelectedItem.Entity != null;

        private bool CanPrintReport() => !IsBusy && SelectedItem != null && SelectedItem.Entity != null;

        /// <summary>
        /// Starts the export without waiting for it. While the export runs, AddIsBusy keeps IsBusy
        /// set, and CanPrintReport checks that flag.
        /// </summary>
        private void PrintReport() => PrintMainEnginePerformanceReportAsync();

        private async Task PrintMainEnginePerformanceReportAsync()
        {
            AddIsBusy();
            // The previous token is released before this export creates its own. Every service
            // call below receives the new token, and a cancellation ends up in the empty
            // OperationCanceledException catch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                ComponentParameterValueRequest request = new ComponentParameterValueRequest { VesselId = _vesselId };
                // Each returned engine entry produces its own report. For example, two entries
                // lead to two definition fetches and two exports, each with a different
                // @PTR_ID_MainEngine value.
                var engineDetailList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesselSystemAreaParamDetl(request, token);
                if (engineDetailList != null)
                {
                    foreach (var engineDetail in engineDetailList)
                    {
                        // The report definition is fetched inside the loop, once per engine entry.
                        var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.VSL_Engine_Performance.GetKeyValue(), token);

                        //No permissions are involved here
                        if (reportRequest != null)
                        {
                            reportRequest.ReportFormat = ReportExportTypes.Excel;
                            foreach (var parameter in reportRequest.ReportParameters)
                            {
                                // Matching uses Contains, so a name that includes the marker
                                // anywhere gets the value. The three checks are independent, and
                                // parameters that match none keep their existing values.
                                if (parameter.ParameterName.Contains("@VMP_ID"))
                                {
                                    // Every engine's report uses the selected record's
                                    // PerformanceId and the same _vesselId. Only the engine
                                    // parameter differs between reports.
                                    parameter.ValueToSet = new List<object> { SelectedItem.PerformanceId };
                                }

                                if (parameter.ParameterName.Contains("@VES_ID"))
                                {
                                    parameter.ValueToSet = new List<object> { _vesselId };
                                }

                                if (parameter.ParameterName.Contains("@PTR_ID_MainEngine"))
                                {
                                    parameter.ValueToSet = new List<object> { engineDetail.VesselParticularId };
                                }
                            }
                            // If an earlier indicator has not completed yet, it is reused instead
                            // of being replaced.
                            CreateProgess();
                            await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                        }
                        else
                        {
                            // This alert is raised once for each engine entry whose report
                            // definition could not be found.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                        }
                    }
                }

            }
            catch (OperationCanceledException)
            {
                //Do nothing, its ok
            }
            finally
            {
                // The busy count and the progress indicator are reset after success, cancellation
                // or an error.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private bool CanComparePerformance() => true;

        /// <summary>
        /// Navigates by the vessel's Id and does nothing when Parameter is null.
        /// </summary>
        private void ComparePerformance()
        {
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationComparePerformance(Parameter.Id);
            }
        }

        #endregion


        protected override List<MenuItem> InitialiseContextMenu()
        {
            var items = new List<MenuItem>();
            // Edit and Delete are added only when the security key grants permission. View Report
            // is added in every case.
            if (VMService.ModuleService.GetSecurityKey("Vessel",
                    "01B347E5-4AD2-48E1-9711-5F6F8B0F4B5F").Permission)
            {
                items.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
                items.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });
            }
            items.Add(new MenuItem { Label = "View Report", Command = ViewMonthlyPerformanceReportCommand, Icon = new ResourceIcon("ViewGeometry") });
            return items;
        }

        #region Main IBaseCollection methods
        protected override void ExecuteAdd()
        {
            // The new model is linked to the vessel and to this list's ID. ValidateInformation
            // then decides where to navigate.
            var model = new MainEngineMonthlyPerformancePreviewViewModel();
            model.VesselHeaderEntity = Parameter;
            model.ParentId = ID;
            ValidateInformation(model);
        }

        private async Task ValidateInformation(MainEngineMonthlyPerformancePreviewViewModel parameter)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Reads the vessel id from VesselHeaderEntity.Id, which is Parameter.Id, while
                // Refresh uses Parameter.Entity.Id.
                ComponentParameterValueRequest request = new ComponentParameterValueRequest { VesselId = parameter.VesselHeaderEntity.Id };
                var res = await VMService.DataService.SSMarineVesselPerformanceAPI.CheckSysAreaParamValForPerf(request, token);
                // There are three outcomes. A valid result opens the entry screen in edit mode, an
                // invalid result with engine details opens the invalid details list, and a null
                // result or one without details does nothing.
                if (res != null && res.IsValid == true)
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigationMonthlyPerformance(parameter, false);
                }
                else if (res != null && res.EngineDetails != null && res.EngineDetails.Any())
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigateInvalidEngineDetails(NavigationContext, res.EngineDetails);
                }
            }
            catch (OperationCanceledException)
            {
                //ok
            }
            finally
            {
                RemoveIsBusy();                
            }
        }
        #endregion

        #region Main BaseCollection Methods
        /// <summary>
        /// Edit and delete only need a selection, while view and print also need an Entity and no
        /// running operation.
        /// </summary>
        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        protected override void ExecuteEdit(MainEngineMonthlyPerformancePreviewViewModel item)
        {
            item.VesselHeaderEntity = Parameter;
            item.ParentId = ID;
            item.IsViewMode = false;
            VMService.ModuleNavigationService.Vessel.VesselNavigationMonthlyPerformance(item, false);
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override async Task ExecuteDelete(MainEngineMonthlyPerformancePreviewViewModel item)
        {
            // The list is not reloaded here. Reloading happens through item_DeleteExecuted when
            // the item raises DeleteExecuted with a true result.
            await item.Delete();
        }

        protected override void RaiseCommandChanges()
        {
            // The two commands owned by this class are re-evaluated before the base class raises
            // its own command changes.
            ViewMonthlyPerformanceReportCommand?.RaiseCanExecuteChanged();
            PrintReportCommand?.RaiseCanExecuteChanged();           
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each refresh replaces the collection: items are cleaned up first, then the new records
        /// are loaded and added.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            //Do the cleanup
            this.CleanupItems();

            List<MainEngineMonthlyPerformancePreview> result = null;
            if (Parameter != null && Parameter.Entity != null)
            {
                _vesselId = Parameter.Entity.Id;
                result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetMainEngineMonthlyPerformanceList(_vesselId, token);
            }
            if (result != null)
            {
                // Every record becomes a new preview view model that shares this list's
                // NavigationContext.
                this.AddRange(result.Select(x => new MainEngineMonthlyPerformancePreviewViewModel(x, NavigationContext)));
                if (Items != null && Items.Any())
                {
                    foreach (var item in Items)
                    {
                        // Handlers are attached to the freshly created items so that a successful
                        // delete on any item reloads the list.
                        item.DeleteExecuted += item_DeleteExecuted;
                    }
                    // For example, if _selectedItemId is "A" and an item's Entity.PerformanceId is
                    // "A", that item is selected and the id is kept. With no match, the first item
                    // is selected and the id is cleared. If the result is empty, this block is
                    // skipped and the id stays as it was.
                    if (!string.IsNullOrWhiteSpace(_selectedItemId))
                    {
                        if (Items.ToList().Where(x => x.Entity.PerformanceId == _selectedItemId).Any())
                        {
                            SelectedItem = Items.ToList().Where(x => x.Entity.PerformanceId == _selectedItemId).FirstOrDefault();
                        }
                        else
                        {
                            SelectedItem = Items.FirstOrDefault();
                            _selectedItemId = null;
                        }
                    }
                    else
                    {
                        SelectedItem = Items.FirstOrDefault();
                        _selectedItemId = null;
                    }
                }
            }

            //Do this last
            RaiseCommandChanges();
        }

        private void item_DeleteExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // The list is reloaded only when the event reports success (Data true), so a failed or
            // declined delete leaves it unchanged.
            if (eventArgs != null && eventArgs.Data)
            {
                Refresh();
            }
        }

        /// <summary>
        /// An indicator is created and subscribed only when none exists, so one export never holds
        /// two subscriptions.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// The handler is detached before the field is cleared, so the dropped indicator no longer
        /// calls back into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public override void Cleanup()
        {
            // Unregistering uses the same token and handler as the constructor's registration,
            // which stops this instance from answering refresh messages.
            Messenger.Default.Unregister<string>(this, "RefreshMonthlyPerformanceToken", RefreshList);

            if (_printReportCommand != null)
            {
                _printReportCommand = null;
            }

            if (_viewMonthlyPerformanceReportCommand != null)
            {
                _viewMonthlyPerformanceReportCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
