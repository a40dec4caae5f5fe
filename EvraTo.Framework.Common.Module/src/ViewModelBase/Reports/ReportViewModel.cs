/*
 * Presents one report as a tree node with an icon and context menu created on first access, and
 * turns the menu commands into navigation or My Reports updates. RunReport picks one of three
 * navigation routes from the wrapped Report's fields. The dynamic route first loads the report's
 * light definition to choose a parameters or listing view. Adding and removing both ask the report
 * service whether the report is already a favourite before changing it, and hold the busy
 * indicator across the calls.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses.ReportGroupLightTypes;
using System;
using EvraTo.Contracts.DtoClasses;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports
{
    public partial class ReportViewModel : BaseEntityWrapper<Report>, IReportNode
    {
        #region Context
        /// <summary>
        /// Optional callback run at the end of each remove attempt, including failures and
        /// cancellation, so a caller can reload its list; the add path never calls it.
        /// </summary>
        private Action RefreshReportList;
        private bool _isMyReport;
        private BaseIconViewModel _icon;
        private string _reportPath;
        private MenuItem _contextMenu;

        public BaseIconViewModel Icon
        {
            get
            {
                return _icon ?? (_icon = new ResourceIcon("DocumentGeometry"));
            }
        }

        public MenuItem ContextMenu
        {
            get
            {
                // The menu is built once and cached, so _isMyReport is read only on first access;
                // a later change to it leaves the existing Add or Remove entry in place.
                return _contextMenu ?? (_contextMenu = CreateContextMenu());
            }
        }
        private MenuItem CreateContextMenu()
        {
            MenuItem context = new MenuItem();
            context.Items.Add(new MenuItem("Run Report", "Run Report", new ResourceIcon("ApprovalToProceedGeometry"), new RelayCommand(RunReport)));
            if (!_isMyReport)
            {
                context.Items.Add(new MenuItem("Add to My Reports", "Add to My Reports", new ResourceIcon("PlusGeometry"), new RelayCommand(AddToMyReports)));
            }
            else
            {
                context.Items.Add(new MenuItem("Remove from My Reports", "Remove from My Reports", new ResourceIcon("DeleteGeometry"), new RelayCommand(RemoveFromMyReport)));
            }
            return context;
        }

        #endregion
        #region Methods
        /// <summary>
        /// Routes in priority order. A ReportTypeId equal to the fixed id (case-insensitive,
        /// current culture) goes to the dynamic flow. Otherwise a non-blank module name and view
        /// name open that custom view with the JSON parameters. Failing both, the report opens by
        /// RptId; for example, a module name with a blank view name falls through to RptId. A null
        /// Entity does nothing.
        /// </summary>
        public async void RunReport()
        {
           

            if (Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(this.Entity.ReportTypeId) 
                    && this.Entity.ReportTypeId.Equals("VSHP00000003", StringComparison.CurrentCultureIgnoreCase))
                {
                    await NavigateToDynamicReport();
                }
                else if (!string.IsNullOrWhiteSpace(Entity.NavigationModuleName) && !string.IsNullOrWhiteSpace(Entity.NavigationViewName))
                {
                    VMService.ModuleNavigationService.Reports.NavigateCustomView(Entity.NavigationModuleName, Entity.NavigationViewName, Entity.NavigationParameterJSon, NavigationContext);
                }
                else
                {
                    VMService.ModuleNavigationService.Reports.NavigateReport(Entity.RptId, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Does nothing for a blank RptId. A cancelled lookup is swallowed and leaves reportDto
        /// null, which skips navigation just as a null result from the service does.
        /// </summary>
        private async Task NavigateToDynamicReport()
        {
            if (!string.IsNullOrWhiteSpace(Entity.RptId))
            {
                this.ReleaseCurrentCancelationToken();
                ReportLight reportDto = null;
                try
                {
                    reportDto = await VMService.DataService.ReportMaintainerService.GetReportLightById(Entity.RptId, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException ex)
                { }

                if (reportDto != null)
                {
                    // A definition with at least one parameter opens the parameters view first; a
                    // null or empty parameter list goes straight to the listing.
                    if (reportDto.ReportParameters != null
                        && reportDto.ReportParameters.Any())
                    {
                        VMService.ModuleNavigationService.Common.NavigateToDynamicReportParametersView(NavigationContext, reportDto);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.Common.NavigateToDynamicReportListingView(NavigationContext, reportDto);
                    }
                }
            }
        }

        public void RemoveFromMyReport()
        {
            if (Entity != null && Entity.RptId != null)
            {
                // The task is started but not awaited, so this returns at once while the check and
                // removal continue; only a null RptId is rejected, an empty one still reaches the
                // service.
                var task = CheckAndRemoveFromMyReport();
            }
        }

        /// <summary>
        /// Removal is attempted only after the service confirms the report is a favourite; both
        /// calls share one token, and cancellation ends quietly without an alert.
        /// </summary>
        private async Task CheckAndRemoveFromMyReport()
        {
            this.AddIsBusy();
            bool alreadyExist = true;
            bool success = false;
            var token = this.GetCurrentCancellationToken();
            try
            {
                alreadyExist = await VMService.DataService.ReportMaintainerService.CheckIfReportExistsInMyFavourites(Entity.RptId, token);
                if (alreadyExist)
                {
                    success = await VMService.DataService.ReportMaintainerService.RemoveReportFromMyFavouriteList(Entity.RptId, token);
                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Report successfully removed from My Reports.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to remove report from My Reports.");
                    }

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report does not exists in My Reports.");
                }
            }
            catch (OperationCanceledException ex)
            { }
            finally
            {
                // In finally so the AddIsBusy above is matched even when an exception ends the
                // calls early.
                this.RemoveIsBusy();
            }

            if(RefreshReportList != null)
            {
                RefreshReportList();
            }
        }

        public void AddToMyReports()
        {
            if (Entity != null && Entity.RptId != null)
            {
                var task = CheckCanAddReportToFavouriteAndSave();
            }
        }

        /// <summary>
        /// Mirror of the remove flow with the check inverted: an existing favourite gives an error
        /// alert and no save, otherwise the add's boolean result picks the success or error alert.
        /// </summary>
        private async Task CheckCanAddReportToFavouriteAndSave()
        {
           
            this.AddIsBusy();
            bool alreadyExist = true;
            bool success = false;
            var token = this.GetCurrentCancellationToken();
            try
            {
                alreadyExist = await VMService.DataService.ReportMaintainerService.CheckIfReportExistsInMyFavourites(Entity.RptId, token);
                if (alreadyExist)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report already exists in My Reports.");
                }
                else
                {
                    success = await VMService.DataService.ReportMaintainerService.AddReportToMyFavouriteList(Entity.RptId, token);
                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Report successfully added to My Reports.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Report not added to My Reports.");
                    }

                }
            }
            catch (OperationCanceledException ex)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

        }

        #endregion
    }
}
