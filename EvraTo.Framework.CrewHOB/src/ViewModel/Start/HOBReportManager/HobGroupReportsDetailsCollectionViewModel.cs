/*
 * Shows HOB group report details as a paged, scrolling list from the CrewHOB service, with Edit,
 * Mark Active/Inactive and Sync commands on a context menu that act on the selected item. GetItems
 * copies the base paging values into the shared _request filter and wraps each returned row in a
 * view model. Selection changes re-evaluate which commands are enabled. The add/edit dialog and
 * the status toggle both end in SingleRefreshAsync, which reloads one report and replaces, removes
 * or appends it in place. Sync posts to the service and then reloads the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HobGroupReportsDetailsCollectionViewModel : BaseScrollCollection<HobGroupReportsDetailsResponseViewModel>
    {
        /// <summary>
        /// Callback handed to the add/edit dialog, bound to SingleRefresh, so the dialog can
        /// trigger a reload of one report by id; the group id it passes is not used.
        /// </summary>
        Action<string,string> _refreshAction;

        /// <summary>
        /// Filter sent with every page load; GetItems overwrites its paging fields, and
        /// SingleRefreshAsync reads IncludeInactiveReport to decide whether an updated report stays
        /// listed.
        /// </summary>
        HobGroupReportsDetailsRequest _request;
        public HobGroupReportsDetailsRequest Request
        {
            get => _request;
            set => Set(() => Request, ref _request, value);
        }

        List<MenuItem> _contextMenu;
        public List<MenuItem> ContextMenu
        {
            get => _contextMenu;
            set => Set(() => ContextMenu, ref _contextMenu, value);
        }

        /// <summary>
        /// Commands are created on first read; InitialiseContextMenu reads them, so the menu items
        /// and RaiseCommandChanges share the same instances.
        /// </summary>
        RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                if (_addCommand == null)
                    _addCommand = new RelayCommand(AddHOBReport);

                return _addCommand;
            }
        }

        RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                    _editCommand = new RelayCommand(EditHOBReport, CanEditHOBReport);

                return _editCommand;
            }
        }

        RelayCommand _markAsActiveInactiveCommand;
        public RelayCommand MarkAsActiveInactiveCommand
        {
            get
            {
                if (_markAsActiveInactiveCommand == null)
                    _markAsActiveInactiveCommand = new RelayCommand(MarkAsActiveInactive, CanMarkActiveInactive);

                return _markAsActiveInactiveCommand;
            }
        }

        RelayCommand _syncCommand;
        public RelayCommand SyncCommand
        {
            get
            {
                if (_syncCommand == null)
                    _syncCommand = new RelayCommand(SyncData, CanSyncData);

                return _syncCommand;
            }
        }

        /// <summary>
        /// _refreshAction and the commands must exist before the menu is built, since the menu
        /// captures them.
        /// </summary>
        public HobGroupReportsDetailsCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;

            _refreshAction = SingleRefresh;
            ContextMenu = InitialiseContextMenu();
            Request = new HobGroupReportsDetailsRequest();
        }

        protected override async Task<ScrollResult<List<HobGroupReportsDetailsResponseViewModel>>> GetItems(PagedRequest request,
           CancellationToken token)
        {
            PagedResponse<List<HobGroupReportsDetailsResponse>> response = null;
            // The page size is forced to 1500 whatever the caller asked for, and copied into
            // _request so the service sees the same paging.
            request.PageSize = 1500;
            _request.PageNumber = request.PageNumber;
            _request.PageSize = request.PageSize;

            AddIsBusy();
            // A cancelled load is swallowed; response stays null and the method returns an empty
            // result instead of throwing.
            try
            {
                response = await VMService.DataService.CrewHOBService.GetAllHobGroupReportsDetails(_request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result or an empty list all produce EmptyResult.
            if (response != null && response.Result != null && response.Result.Any())
            {
                List<HobGroupReportsDetailsResponseViewModel> hobGrpDetails = new List<HobGroupReportsDetailsResponseViewModel>();
                hobGrpDetails.AddRange(response.Result.Select(x => new HobGroupReportsDetailsResponseViewModel(x, NavigationContext, false)));

                return new ScrollResult<List<HobGroupReportsDetailsResponseViewModel>>(
                    hobGrpDetails,
                response.TotalPages,
                response.TotalRecords,
                response.PageSize,
                response.PageNumber);
            }

            return ScrollResult<List<HobGroupReportsDetailsResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Every Can method reads SelectedItem, so each selection change must re-query command
        /// availability.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = new List<MenuItem>();

            menu.Add(new MenuItem()
            {
                Label = "Edit",
                Command = EditCommand,
                Icon = new ResourceIcon("EditGeometry"),
                EllipseSize = 15
            });

            menu.Add(new MenuItem()
            {
                Label = "Mark Active/Inactive",
                Command = MarkAsActiveInactiveCommand,
                Icon = new ResourceIcon("AuthorisedGeometry"),
                EllipseSize = 15
            });

            menu.Add(new MenuItem()
            {
                Label = "Sync",
                Command = SyncCommand,
                Icon = new ResourceIcon("SyncGeometry"),
                EllipseSize = 15
            });

            return menu;
        }

        /// <summary>
        /// An async void wrapper so the refresh fits Action&lt;string,string&gt;; the caller cannot
        /// await it or observe its exceptions.
        /// </summary>
        private async void SingleRefresh(string reportId, string hobGroupId)
        {
            await SingleRefreshAsync(reportId, hobGroupId);
        }
        /// <summary>
        /// Queries only the report with ReportId and includes inactive reports, so a report just
        /// marked inactive is still returned.
        /// </summary>
        private async Task SingleRefreshAsync(string ReportId, string hobGroupId)
        {
            PagedResponse<List<HobGroupReportsDetailsResponse>> data = null;
            HobGroupReportsDetailsRequest request = new HobGroupReportsDetailsRequest();
            request.HobReportId = ReportId;
            request.IncludeInactiveReport = true;
            request.PageSize = 1500;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewHOBService.GetAllHobGroupReportsDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The current row is found before the reload result is checked, so it can be replaced
            // or removed in place.
            var existingItem = this.FirstOrDefault(x => x.HrpId == ReportId);
            // If the reload failed, was cancelled or does not contain the report, the list and
            // selection are left unchanged.
            if (data != null && data.Result != null && data.Result.Any(x => x.HrpId == ReportId))
            {
                var newItem = new HobGroupReportsDetailsResponseViewModel(data.Result.FirstOrDefault(x => x.HrpId == ReportId), NavigationContext);
                var index = -1;
                if (existingItem != null)
                {
                    index = IndexOf(existingItem);
                }

                // Example: report found at index 3. If the list shows inactive reports, or the
                // first returned row is active, the old view model is cleaned up and replaced at
                // 3. Otherwise the row is removed. A report not yet listed is appended whatever
                // its status. A null _request also leads to removal.
                if (index >= 0)
                {
                    if (_request != null && (_request.IncludeInactiveReport || data.Result.First().IsHobReportActive))
                    {
                        existingItem.Cleanup();
                        this[index] = newItem;
                    }
                    else
                    {
                        RemoveAt(index);
                    }
                }
                else
                {
                    Add(newItem);
                }

                // Selection moves to the newly built view model in every branch.
                SelectedItem = newItem;
            }
        }
        protected void AddHOBReport()
        {
            // Opens the add/edit dialog with no report id and gives it _refreshAction for
            // reporting back.
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBReportDialogView(NavigationContext, null, null, _refreshAction);
        }
        bool CanEditHOBReport()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.HrpId);
        }
        protected void EditHOBReport()
        {
            // Repeats the CanEditHOBReport check because Execute can be called without consulting
            // CanExecute.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.HrpId))
            {
                VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBReportDialogView(NavigationContext, null, SelectedItem.HrpId, _refreshAction);
            }
        }

        /// <summary>
        /// Requires a loaded entity and a report id, and excludes reports for extra crew; the same
        /// extra-crew rule applies to Sync.
        /// </summary>
        bool CanMarkActiveInactive()
        {
            return SelectedItem != null
                && SelectedItem.Entity != null
                && !string.IsNullOrWhiteSpace(SelectedItem.HrpId)
                && !SelectedItem.IsReportForExtraCrew;
        }
        private async void MarkAsActiveInactive()
        {
            // The target status is the inverse of the entity's current flag, captured before the
            // dialog so the prompt and the save agree.
            bool newStatus = !SelectedItem.Entity.IsHobReportActive;
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = $"Do you want to mark the selected report as {(newStatus ? "Active" : "Inactive")}?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    // Only an explicit true from the dialog counts as Yes. The local flag is
                    // flipped first and the save runs without being awaited.
                    if (Equals(returnValue, true))
                    {
                        SelectedItem.Entity.IsHobReportActive = newStatus;
                        _ = SaveReportDetails(newStatus);
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
            await Task.FromResult(0);
        }

        bool CanSyncData()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.HrpId) && !SelectedItem.IsReportForExtraCrew;
        }
        private async void SyncData()
        {
            // The request is built from the selected row's current values, including its active
            // flag.
            SyncHOBGroupReportDetailsRequest request = new SyncHOBGroupReportDetailsRequest();
            request.HobReportId = SelectedItem.HrpId;
            request.CPLId = SelectedItem.CplId;
            request.IsHobReportActive = SelectedItem.IsHobReportActive;
            AddIsBusy();
            try
            {
                var result = await VMService.DataService.CrewingDataserviceAPI.SyncHOBGroupReportDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Refresh runs in finally, so the whole list reloads even when the sync is
                // cancelled; the sync result is not inspected.
                Refresh();
            }
        }
        private async Task SaveReportDetails(bool newStatus)
        {
            // responseId stays null when nothing is selected, the call is cancelled or the service
            // returns null; all three end in the warning.
            string responseId = null;
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                MarkHobReportDetailsRequest request = new MarkHobReportDetailsRequest();
                request.HobReportId = SelectedItem.Entity.HrpId;
                request.HobGroupId = SelectedItem.Entity.CplId;
                request.IsHobReportActive = newStatus;
                AddIsBusy();
                try
                {
                    responseId = await VMService.DataService.CrewingDataserviceAPI.MarkHobGroupReportActiveInactive(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (responseId != null)
            {
                // The reload uses the id returned by the service, not the selected item's id.
                await SingleRefreshAsync(responseId, null);
                if (newStatus)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Successfully changed status to active");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Successfully changed status to inactive");
                    // After a report is made inactive, the selection set by SingleRefreshAsync is
                    // cleared.
                    if (SelectedItem != null)
                    {
                        SelectedItem = null;
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to change status");
            }
        }

        /// <summary>
        /// Each getter creates its command if needed, so every null check passes and all four
        /// commands are notified.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (MarkAsActiveInactiveCommand != null)
            {
                MarkAsActiveInactiveCommand.RaiseCanExecuteChanged();
            }

            if (SyncCommand != null)
            {
                SyncCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Drops the filter, the menu and the command references.
        /// </summary>
        public override void Cleanup()
        {
            _request = null;
            _contextMenu = null;
            _addCommand = null;
            _editCommand = null;
            _markAsActiveInactiveCommand = null;
            _syncCommand = null;
        }
    }
}
