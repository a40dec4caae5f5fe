using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Admin.Shared.DtoClasses;
using EvraTo.Framework.Common.Cancellation;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Mapping;
using EvraTo.Framework.Common.Mapping.Upper;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.Reports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Service.Common.Authorization;
using EvraTo.Framework.Service.Common.Services;
using EvraTo.Shared.Common.Service.AppProcess;
using EvraTo.Shared.Common.Service.AppProcess.Report;
using EvraTo.Framework.Common.Module.ApplicationEngine.AppProcess.CheckingSpace.Report;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports
{
    /// <summary>
    /// Wraps a report as a report-tree node. The isMyReport flag is fixed at construction and
    /// decides which favourites action the context menu offers.
    /// </summary>
    public class ReportViewModel : BaseEntityWrapper<Contracts.DtoClasses.ReportGroupLightTypes.Report>, IReportNode
    {
        #region private fields

        private Action RefreshReportList;

        private bool _isMyReport;
        private BaseIconViewModel _icon;
        #endregion

        #region IReportNode

        public string Label
        {
            get { return Entity.ReportName; }
        }

        public BaseIconViewModel Icon
        {
            get
            {
                // Created on first access and cached. Cleanup drops it, so it is rebuilt if read
                // again.
                return _icon ?? (_icon = new ResourceIcon("DocumentGeometry"));
            }
        }

        public bool IsReport
        {
            get { return true; }
        }
        #endregion

        private string _reportPath;
        public string ReportPath
        {
            get { return _reportPath; }
        }

        private MenuItem _contextMenu;
        public MenuItem ContextMenu
        {
            // Built once on first access, so it reflects _isMyReport as it was at that time.
            get { return _contextMenu ?? (_contextMenu = CreateContextMenu()); }
        }

        #region constructors
        public ReportViewModel(Contracts.DtoClasses.ReportGroupLightTypes.Report entity, INavigationContext context, string reportPath, bool isMyReport, Action RefreshList)
            : base(entity, context, false, true)
        {
            _reportPath = reportPath;
            _isMyReport = isMyReport;
            RefreshReportList = RefreshList;
        }
        #endregion

        #region IMovementTreeResult
        public void DoubleClick()
        {
            RunReport();
        }
        #endregion

        #region private methods

        private MenuItem CreateContextMenu()
        {
            MenuItem root = new MenuItem();

            // run report menu item
            root.Items.Add(new MenuItem("Run Report", "Run Report", new ResourceIcon("ApprovalToProceedGeometry"),
                new RelayCommand(this.RunReport)));

            if (!_isMyReport)
            {
                // Add to My Report menu item
                root.Items.Add(new MenuItem("Add to My Reports", "Add to My Reports", new ResourceIcon("PlusGeometry"),
                    new RelayCommand(this.AddToMyReports)));
            }
            else
            {
                // Remove from My Report menu item
                root.Items.Add(new MenuItem("Remove from My Reports", "Remove from My Reports", new ResourceIcon("DeleteGeometry"),
                   new RelayCommand(this.RemoveFromMyReport)));
            }

            return root;
        }

        /// <summary>
        /// Checks in a fixed order. A dynamic report type id wins, compared case-insensitively. A
        /// custom view is used next, but only when both the module name and the view name are set.
        /// Otherwise the standard report is opened by RptId.
        /// </summary>
        public async void RunReport()
        {
            if (Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(Entity.ReportTypeId) && Entity.ReportTypeId.Equals("VSHP00000003", StringComparison.CurrentCultureIgnoreCase))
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

        private async Task NavigateToDynamicReport()
        {
            // A blank RptId means nothing is loaded and no navigation happens.
            if (!string.IsNullOrWhiteSpace(Entity.RptId))
            {
                ReleaseCurrentCancelationToken();
                Contracts.DtoClasses.ReportLight reportLight = null;
                try
                {
                    reportLight = await VMService.DataService.ReportMaintainerService.GetReportLightById(Entity.RptId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }

                // A cancelled lookup leaves reportLight null, so no view is opened.
                if (reportLight != null)
                {
                    // Reports with parameters go to the parameter view first. Reports without
                    // parameters go straight to the listing.
                    if (reportLight.ReportParameters != null && reportLight.ReportParameters.Any())
                    {
                        VMService.ModuleNavigationService.Common.NavigateToDynamicReportParametersView(NavigationContext, reportLight);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.Common.NavigateToDynamicReportListingView(NavigationContext, reportLight);
                    }
                }
            }
        }

        public void RemoveFromMyReport()
        {
            if (Entity != null && Entity.RptId != null)
            {
                // The task is not awaited. Only cancellation is caught inside it.
                var t = CheckAndRemoveFromMyReport();
            }
        }

        /// <summary>
        /// Checks existence before removing, so a report missing from My Reports gets a failure
        /// alert instead of a remove call. The busy count is always released in finally. The list
        /// refresh runs after that even when the call was cancelled or failed.
        /// </summary>
        private async Task CheckAndRemoveFromMyReport()
        {
            AddIsBusy();
            bool alreadyExist = true;
            bool success = false;

            var token = GetCurrentCancellationToken();

            try
            {
                alreadyExist = await VMService.DataService.ReportMaintainerService.CheckIfReportExistsInMyFavourites(Entity.RptId, token);
                //if the report exists in your favourite list then remove it
                if (alreadyExist)
                {
                    success = await VMService.DataService.ReportMaintainerService.RemoveReportFromMyFavouriteList(Entity.RptId, token);
                    if (success)
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Report successfully removed from My Reports.");
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to remove report from My Reports.");
                }
                else
                {
                    //if the report does not exists in your favourite list then
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Report does not exists in My Reports.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (RefreshReportList != null)
                RefreshReportList();
        }

        public void AddToMyReports()
        {
            if (Entity != null && Entity.RptId != null)
            {
                var t = CheckCanAddReportToFavouriteAndSave();
            }
        }

        /// <summary>
        /// Same check-then-act pattern as removal. However, no list refresh follows an add.
        /// </summary>
        private async Task CheckCanAddReportToFavouriteAndSave()
        {
            AddIsBusy();

            bool alreadyExist = true;
            bool success = false;

            var token = GetCurrentCancellationToken();

            try
            {
                alreadyExist = await VMService.DataService.ReportMaintainerService.CheckIfReportExistsInMyFavourites(Entity.RptId, token);
                if (alreadyExist)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Report already exists in My Reports.");
                }
                else
                {
                    success = await VMService.DataService.ReportMaintainerService.AddReportToMyFavouriteList(Entity.RptId, token);
                    if (success)
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Report successfully added to My Reports.");
                    else VMService.DialogService.AlertOnUI(MessageType.Failure, "Report not added to My Reports.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears the cached icon and menu, and the refresh callback, so a removal finishing
        /// afterwards does not refresh the list.
        /// </summary>
        public override void Cleanup()
        {
            _icon = null;
            RefreshReportList = null;
            _contextMenu = null;
            base.Cleanup();
        }

        #endregion

    }
}
