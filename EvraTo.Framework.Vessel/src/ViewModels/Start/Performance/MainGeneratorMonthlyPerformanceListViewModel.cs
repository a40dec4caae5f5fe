/*
 * Shows a vessel's main generator monthly performance records as a selectable list, with commands
 * to add, edit, view, delete and print them. Refresh loads the records for the Id of Parameter and
 * selects either the one that SelectedGeneratorId names or the first one. Add first checks that
 * the vessel has generators. Edit, view and add all open the same detail screen, and a flag
 * chooses view or edit mode. A successful delete sends a messenger message on
 * "MainGeneratorMonthlyRefreshListToken", which the owning sub tab handles by refreshing this
 * list. Printing looks up a report definition, fills in the selected record's ids and exports it
 * as a PDF while a progress indicator is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resx;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using ReportMaster = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster;
using EvraTo.DataServices.ShipSure.DAL;
using ReportService = EvraTo.Framework.Common.Module.ViewModel.VesselReports.VesselReportServices;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainGeneratorMonthlyPerformanceListViewModel :
        Common.ViewModel.BaseEntityCollection<Common.Module.ViewModel.VesselComponentPerformance.MainGeneratorPerformanceResponseViewModel>
    {
        #region Private Fields   
        private string _vesselId;
        private bool _isContextMenuVisible;
        private Common.ViewModel.ProgressIndicator _progress;
        private RelayCommand _viewReportCommand;
        private RelayCommand _printReportCommand;

        #endregion
        #region Public Property   

        /// <summary>
        /// Set to true only when InitialiseContextMenu grants the edit/delete permission; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool IsContextMenuVisible
        {
            get { return _isContextMenuVisible; }
            set
            {
                Set(() => IsContextMenuVisible, ref _isContextMenuVisible, value);
            }
        }
        /// <summary>
        /// The vessel whose records are listed; its Id drives Refresh and the generator check, and
        /// it is copied onto an item before navigation.
        /// </summary>
        public VesselPreviewViewModel Parameter { get; set; }
        /// <summary>
        /// One-shot selection hint: the next Refresh that loads any records consumes it and then
        /// clears it.
        /// </summary>
        public string SelectedGeneratorId { get; set; }
        public Common.ViewModel.ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
        /// <summary>
        /// Both commands are created lazily on first access, which is why RaiseCommandChanges and
        /// Cleanup treat them as possibly null.
        /// </summary>
        public RelayCommand ViewReportCommand
        {
            get
            {
                return _viewReportCommand ?? (_viewReportCommand = new RelayCommand(ViewReport, CanViewReport));
            }
        }
        public RelayCommand PrintReportCommand
        {
            get { return _printReportCommand ?? (_printReportCommand = new RelayCommand(PrintReport, CanPrintReport)); }
        }

        #endregion

        #region Constructor    

        public MainGeneratorMonthlyPerformanceListViewModel(Common.Services.INavigationContext context)
            : base(context)
        {

        }

        #endregion

        #region Cmommand Methods
        /// <summary>
        /// Data is fetched only when Parameter has a non-blank Id; a null or empty result leaves
        /// the items and the selection untouched.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<MainGeneratorPerformanceResponse> items = null;

            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Id))
                items = await this.VMService.DataService.SSMarineVesselPerformanceAPI.GetGeneratorPerformance(Parameter.Id, token);

            if (items != null)
            {
                if (items.Any())
                {
                    this.AddRange(items.Select(x => new MainGeneratorPerformanceResponseViewModel(x, NavigationContext)));
                    if (!string.IsNullOrWhiteSpace(SelectedGeneratorId))
                    {
                        // If the hint matches no record's VmpId, SelectedItem becomes null, and
                        // the hint is still cleared below.
                        this.SelectedItem = this.Items.Where(x => x.Entity != null && x.Entity.VmpId.Equals(SelectedGeneratorId)).FirstOrDefault();
                        SelectedGeneratorId = null;
                    }
                    else
                    {
                        this.SelectedItem = this.Items.FirstOrDefault();
                    }

                }
            }

            // Runs even when nothing was loaded, so the command states follow the current
            // selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Without the security permission an empty menu is returned and IsContextMenuVisible keeps
        /// its previous value.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var items = new List<MenuItem>();

            if (this.VMService.ModuleService.GetSecurityKey("Vessel", "01B347E5-4AD2-48E1-9711-5F6F8B0F4B5F").Permission)
            {
                items.Add(new MenuItem { Label = "Edit", Command = this.EditCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });
                items.Add(new MenuItem { Label = "Delete", Command = this.DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16 });

                IsContextMenuVisible = true;
            }
            return items;
        }

        protected override void RaiseCommandChanges()
        {
            if (_viewReportCommand != null)
            {
                _viewReportCommand.RaiseCanExecuteChanged();
            }

            if (_printReportCommand != null)
            {
                _printReportCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The check is started but not awaited, so this returns at once; the navigation or the
        /// warning comes later, when the lookup finishes.
        /// </summary>
        protected override void ExecuteAdd()
        {
            var task = CheckAnyGeneratorExist();

        }

        protected override bool CanEdit()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Passes false as the view flag and sets IsViewMode to false, which opens the detail
        /// screen for editing; ViewReport passes true.
        /// </summary>
        protected override void ExecuteEdit(MainGeneratorPerformanceResponseViewModel item)
        {
            item.VesselPreviewEntity = Parameter;
            item.ParentId = base.ID;
            item.IsViewMode = false;
            VMService.ModuleNavigationService.Vessel.VesselNavigationMainGeneratorMonthlyPerformance(item, false);
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// The handler is attached before Delete runs so that the result event raised during the
        /// delete is caught.
        /// </summary>
        protected async override Task ExecuteDelete(MainGeneratorPerformanceResponseViewModel item)
        {
            AddIsBusy();
            item.DeleteExecuted += item_DeleteExecuted;
            await item.Delete();
            RemoveIsBusy();
        }

        private bool CanViewReport()
        {
            return SelectedItem != null;
        }

        private void ViewReport()
        {
            // The guard is repeated because the method can run without the command's CanExecute,
            // and it also needs a non-blank VmpId.
            if (CanViewReport() && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VmpId))
            {
                SelectedItem.VesselPreviewEntity = Parameter;
                SelectedItem.ParentId = base.ID;
                SelectedItem.IsViewMode = true;
                VMService.ModuleNavigationService.Vessel.VesselNavigationMainGeneratorMonthlyPerformance(SelectedItem, true);
            }
        }
        /// <summary>
        /// Printing is disabled while the view model is busy, and the print itself marks it busy.
        /// </summary>
        private bool CanPrintReport()
        {
            return !IsBusy && SelectedItem != null;
        }
        private void PrintReport()
        {            
            var task = PrintGeneratorPerformanceReportAsync();           
        }
        #endregion

        #region Async Methods
        /// <summary>
        /// The order is: mark busy, replace the cancellation token, fetch the report definition by
        /// its file key, fill the parameters, then export. A missing definition only shows a
        /// warning. Cancellation is swallowed, and the finally block clears the busy state and the
        /// progress indicator on every path.
        /// </summary>
        private async Task PrintGeneratorPerformanceReportAsync()
        {
            this.AddIsBusy();
            // The previous token is released before a fresh one is created for this export.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {

                var reportRequest = await this.VMService.DataService.ReportMaintainerService
                                            .GetReportLightByFilename(EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.ReportMaster.GeneratorMonthlyPerformanceReport), token);


                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;


                    // Names are matched by substring, so every parameter whose name contains
                    // "@VMP_ID" or "@VES_ID" receives the selected record's matching id.
                    foreach (var item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@VMP_ID"))
                        {
                            item.ValueToSet = new List<object>() { SelectedItem.VmpId };
                        }

                        if (item.ParameterName.Contains("@VES_ID"))
                        {
                            item.ValueToSet = new List<object>() { SelectedItem.VesId };
                        }
                    }

                    // The indicator is created only when none exists, so the completion handler is
                    // attached only once.
                    CreateProgess();
                    await new ReportService().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
                // This may run after ProgressComplete has already cleaned up; the null check in
                // CleanupProgess makes the second call do nothing.
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                this.Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
     
        /// <summary>
        /// Opens the detail screen for a new record only if the vessel has at least one component
        /// listed as a generator. Parameter must be set, because its Id is read without a check. If
        /// the lookup is cancelled, generatorList stays null and the "No main generator found."
        /// warning is shown. The busy state is released before that decision.
        /// </summary>
        private async Task CheckAnyGeneratorExist()
        {
            // A blank item that carries only the vessel context; it becomes the new record on the
            // detail screen.
            var parameter = new MainGeneratorPerformanceResponseViewModel();
            parameter.VesselPreviewEntity = this.Parameter;

            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            List<VesselEngineDetailResponse> generatorList = null;
            var request = new ComponentParameterValueRequest()
            {
                VesselId = this.Parameter.Id,
                IsGenerator = true
            };

            try
            {
                generatorList = await this.VMService.DataService.SSMarineVesselPerformanceAPI
                                                    .GetVesComponentBySysAreaId(request, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            if (generatorList != null && generatorList.Any())
            {
                parameter.ParentId = base.ID;
                VMService.ModuleNavigationService.Vessel.VesselNavigationMainGeneratorMonthlyPerformance(parameter, false);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No main generator found.");
            }

        }

        #endregion      

        #region Action Events
        /// <summary>
        /// Only a successful delete (Data true) sends the message, and its payload is null. That
        /// clears the list's selection hint, so the refreshed list selects its first record.
        /// </summary>
        private void item_DeleteExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null)
            {
                if (eventArgs.Data)
                {
                    Messenger.Default.Send<string>(null, "MainGeneratorMonthlyRefreshListToken");
                }
            }
        }
        /// <summary>
        /// The handler is detached before the reference is dropped, so a late ProgressComplete
        /// cannot call back into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                this.Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }

        }

        #endregion

        /// <summary>
        /// Dropping the commands means the next access to them builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            _viewReportCommand = null;
            _printReportCommand = null;
            base.Cleanup();
        }

    }
}
