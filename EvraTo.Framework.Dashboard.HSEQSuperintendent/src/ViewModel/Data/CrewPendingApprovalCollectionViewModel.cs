/*
 * Shows a paged list of crew assignments awaiting approval and drives approve, dispute, memo and
 * Excel export actions on it. GetItems loads rows in pages of 1500 through the dashboard service
 * and numbers them. Command enablement is re-raised whenever the selection or the navigation
 * context's busy flag changes. Approving or disputing runs a chain of steps: reliever and lock
 * checks, overlap and NAN checks, prompts to cancel clashing records, then mobilisation cell,
 * requirement notes, crew rank and wage contract, and finally UpdateCrewServiceDetail. These steps
 * pass state through the _serviceDetailsToSave record and the _isRefershAfterSaveRequired flag
 * across dialog callbacks, so only one status change can safely be in progress at a time. After a
 * save the row is either re-fetched in place or removed from the list.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.EntityWrapper;
using EvraTo.Framework.Resource.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Infragistics.Controls.Interactions;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.ModuleNavigation.Crew;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Data
{
    /// <summary>
    /// Display the pending approvals view model
    /// </summary>
    public class CrewPendingApprovalCollectionViewModel : BaseScrollCollection<PendingApprovalDetailsResponseViewModel>
    {
        /// <summary>
        /// Allowed overlap in days between this assignment and another one on the same berth before
        /// approval is refused; read only by the overlap tests in UpdateCrewServiceRecordAsync. It
        /// stays 0 when the parameterless constructor is used. Example: with 5, a clash of 3 days
        /// passes and a clash of 10 days is refused.
        /// </summary>
        private int _crewOverlapGracePeriod;

        /// <summary>
        /// Status-change payload built in UpdateCrewServiceRecordAsync. Later steps and dialog
        /// callbacks fill it in (cancelled records, memos, rank flag, requirement notes) until
        /// SaveCrewServiceDetail sends it. Each new approve or dispute replaces it, so a callback
        /// from an earlier action that is still open would write into the newer payload.
        /// </summary>
        private CrewListDetail _serviceDetailsToSave;
        /// <summary>
        /// Decides what SaveCrewServiceDetail does after a successful save: true re-fetches the
        /// selected row in place and false removes it from the list. It is set in
        /// GetUserConfirmationToUpdatePlanningStatus, read there and in SaveMemoDetails, and reset
        /// to false after every save attempt.
        /// </summary>
        private bool _isRefershAfterSaveRequired;

        #region fields
        /// <summary>
        /// Backing field for the <see cref="CrewActions"/> property.
        /// </summary>
        private MenuItem _crewActions;

        /// <summary>
        /// Backing field for the <see cref="CrewActionContextMenu"/> property.
        /// </summary>
        private List<MenuItem> _crewActionContextMenu;

        /// <summary>
        /// Backing field for the <see cref="ApprovalsRequest"/> property.
        /// </summary>
        private CrewPendingApprovalRequest _approvalsRequest;

        /// <summary>
        /// Backing field for the <see cref="ApproveCommand"/> property.
        /// </summary>
        private RelayCommand _approveCommand;

        /// <summary>
        /// Backing field for the <see cref="DisputeCommand"/> property.
        /// </summary>
        private RelayCommand _disputeCommand;

        /// <summary>
        /// Backing field for the <see cref="AddMemoCommand"/> property.
        /// </summary>
        private RelayCommand _addMemoCommand;

        /// <summary>
        /// Backing field for the <see cref="OpenMemoCommand"/> property.
        /// </summary>
        private RelayCommand<PendingApprovalDetailsResponseViewModel> _openMemoCommand;

        /// <summary>
        /// Backing field for ExportCommand. Like the other commands it is created on first read,
        /// but RaiseCommandChange does not refresh it.
        /// </summary>
        private RelayCommand _exportCommand;

        #endregion

        #region properties
        /// <summary>
        /// Gets the crew actions menu item.
        /// </summary>
        /// <value>The crew actions menu item.</value>
        public MenuItem CrewActions
        {
            get
            {
                return _crewActions;
            }

            set
            {
                Set(() => CrewActions, ref _crewActions, value);
            }
        }

        /// <summary>
        /// Gets the crew actions context menu.
        /// </summary>
        /// <value>The crew actions context menu.</value>
        public List<MenuItem> CrewActionContextMenu
        {
            get
            {
                return _crewActionContextMenu;
            }

            set
            {
                Set(() => CrewActionContextMenu, ref _crewActionContextMenu, value);
            }
        }

        /// <summary>
        /// Gets the filter request criteria.
        /// </summary>
        /// <value>The dashboard request.</value>
        public CrewPendingApprovalRequest ApprovalsRequest
        {
            get
            {
                return _approvalsRequest;
            }

            set
            {
                // Must be assigned before the first page loads, because GetItems writes the page
                // number and size straight into this instance and sends it to the service.
                Set(() => ApprovalsRequest, ref _approvalsRequest, value);
            }
        }

        public string ApprovalListExportFileName
        {
            get
            {
                // Built again on every read, so each export proposes a fresh name. It is the
                // prefix followed by a twelve-digit local timestamp: two digits each for year,
                // month, day, hour, minute and second. string.Format gets no arguments here and
                // returns the concatenated text unchanged.
                return string.Format("Pending Approvals_" + DateTime.Now.ToString("yyMMddHHmmss"));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Gets the approve crew command.
        /// </summary>
        /// <value>The approve command.</value>
        public RelayCommand ApproveCommand
        {
            get
            {
                // Created on first read and reused after that. RaiseCommandChange refreshes only
                // commands whose backing field is already set, so this command joins CanExecute
                // updates only after something reads this property.
                return _approveCommand ?? (_approveCommand = new RelayCommand(ApproveAssignments, CanApproveAssignments));
            }
        }

        /// <summary>
        /// Gets the dispute crew command.
        /// </summary>
        /// <value>The dispute command.</value>
        public RelayCommand DisputeCommand
        {
            get
            {
                // Same lazy pattern as ApproveCommand. CanDisputeAssignments also requires the
                // selected row to be in Proposed planning status.
                return _disputeCommand ?? (_disputeCommand = new RelayCommand(DisputeAssignments, CanDisputeAssignments));
            }
        }

        /// <summary>
        /// Gets the add memo command.
        /// </summary>
        /// <value>The value for the command.</value>
        public RelayCommand AddMemoCommand
        {
            get
            {
                // Needs both a crew id and a service id on the selected row. Both are checked in
                // CanNavigateToCreateMemo and again in NavigateToCreateMemo.
                return _addMemoCommand ?? (_addMemoCommand = new RelayCommand(NavigateToCreateMemo, CanNavigateToCreateMemo));
            }
        }

        /// <summary>
        /// Gets the open row edit memo dialog command.
        /// </summary>
        /// <value>The value for the command.</value>
        public RelayCommand<PendingApprovalDetailsResponseViewModel> OpenMemoCommand
        {
            get
            {
                // Takes the row as its parameter and has no CanExecute check, so it works on any
                // row passed in. NavigateToViewMemo makes that row the selection first.
                return _openMemoCommand ?? (_openMemoCommand = new RelayCommand<PendingApprovalDetailsResponseViewModel>(NavigateToViewMemo));
            }
        }

        /// <summary>
        /// Gets the click to export command.
        /// </summary>
        /// <value>The click to expots the list.</value>
        public RelayCommand ExportCommand
        {
            get
            {
                // CanExport requires at least one row and IsAllPagesLoaded, so the export is the
                // whole result and not just the pages loaded so far.
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export, CanExport));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewPendingApprovalCollectionViewModel" /> class.
        /// </summary>
        public CrewPendingApprovalCollectionViewModel() : base(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewPendingApprovalCollectionViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context (instance of view)</param>
        /// <param name="crewOverlapGracePeriod">The allowed overlap period in days.</param>
        public CrewPendingApprovalCollectionViewModel(INavigationContext navigationContext, int crewOverlapGracePeriod) : base(navigationContext, false)
        {
            // Turns on the base collection's automatic paging. The grace period is stored for the
            // overlap tests run during approval.
            AutoPage = true;
            _crewOverlapGracePeriod = crewOverlapGracePeriod;

            // Subscribing lets the approve, dispute and memo commands re-evaluate whenever busy
            // state changes, since all three require the context not to be busy. Cleanup removes
            // this handler. With no context the three commands stay disabled, because each
            // CanExecute tests for one.
            if (NavigationContext != null)
            {
                NavigationContext.IsBusyChanged += Context_IsBusyChanged;
            }
        }

        /// <summary>
        /// Get the items.
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="token">The cancelation token</param>
        /// <returns>The <see cref="Task"/></returns>
        protected override async Task<ScrollResult<List<PendingApprovalDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The requested page size is replaced with 1500 before it is copied into the shared
            // request. Every call therefore asks for up to 1500 pending approvals, whatever size
            // the base class asked for.
            request.PageSize = 1500;
            // Only the paging fields are copied. Every other criterion comes from whatever the
            // ApprovalsRequest instance already holds.
            _approvalsRequest.PageNumber = request.PageNumber;
            _approvalsRequest.PageSize = request.PageSize;

            PagedResponse<List<PendingApprovalDetailsResponse>> result = null;

            // AddIsBusy and RemoveIsBusy wrap the call in try/finally, so the busy count is
            // restored even if the call throws. A cancelled load is swallowed and leaves result
            // null, which leads to the empty result below.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SuperintendentDashboardService.GetCrewPendingApprovalDetails(_approvalsRequest, token);
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null list and an empty list all produce ScrollResult.EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                List<PendingApprovalDetailsResponseViewModel> approvalDetails = new List<PendingApprovalDetailsResponseViewModel>();
                approvalDetails.AddRange(result.Result.Select(x => new PendingApprovalDetailsResponseViewModel(x, NavigationContext, false)));

                // Numbering restarts at 1 on every call, so each page returned is numbered from 1.
                // For example, two pages of 1500 are both numbered 1 to 1500.
                int count = 1;

                foreach (var i in approvalDetails)
                {
                    i.SerialNumber = count++;
                }

                // Paging totals come from the service response, not from the request, so the base
                // class sees the server's own page and record counts.
                return new ScrollResult<List<PendingApprovalDetailsResponseViewModel>>(approvalDetails, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<PendingApprovalDetailsResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Command states are refreshed before the base handling runs, because approve, dispute
            // and add memo all depend on SelectedItem.
            RaiseCommandChange();
            base.OnSelectedItemChanged();
        }

        private void Context_IsBusyChanged(object sender, EventArgs e)
        {
            // Busy state feeds all three CanExecute methods, so every start or end of a busy
            // period re-raises them.
            RaiseCommandChange();
        }

        private void RaiseCommandChange()
        {
            // Only the three commands that depend on selection and busy state are refreshed here.
            // The null checks skip commands not yet created, so this method never creates one.
            // Export and open memo are not refreshed here.
            if (_addMemoCommand != null)
            {
                _addMemoCommand.RaiseCanExecuteChanged();
            }
            if (_approveCommand != null)
            {
                _approveCommand.RaiseCanExecuteChanged();
            }
            if (_disputeCommand != null)
            {
                _disputeCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Creates the crew actions sub menu.
        /// </summary>
        public void CreateCrewActions()
        {
            //Sub Menu
            List<MenuItem> subMenu = new List<MenuItem>();

            // Each entry binds to a command property. Building this menu therefore creates those
            // commands, which brings them under RaiseCommandChange.
            MenuItem approveCrew = new MenuItem("Approve", "Approve", "AuthorisedGeometry", ApproveCommand)
            {
                DisplaySize = DisplaySize.SubMenuOption
            };

            subMenu.Add(approveCrew);

            MenuItem disputeCrew = new MenuItem("Dispute", "DisputeDispute", "ExitChangeOverGeometry", DisputeCommand)
            {
                DisplaySize = DisplaySize.SubMenuOption
            };

            subMenu.Add(disputeCrew);

            MenuItem addMemo = new MenuItem("Add Memo", "Add Memo", "PlusGeometry", AddMemoCommand)
            {
                DisplaySize = DisplaySize.SubMenuOption
            };

            subMenu.Add(addMemo);

            // The finished list is assigned once through the setter, so change notification fires
            // once for the whole menu. CrewActions is not set here.
            CrewActionContextMenu = subMenu;
        }

        #region Commands' Actions
        /// <summary>
        /// Determines whether this instance [can approve crew] the specified sender.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can approve crew] the specified sender; otherwise, <c>false</c>.
        /// </returns>
        private bool CanApproveAssignments()
        {
            // Requires a navigation context that is neither busy nor dirty, and a selected row
            // with a non-blank crew id. The CanApproveCrew permission is checked later in
            // ApproveAssignments, so an enabled command can still end in a warning.
            return NavigationContext != null && !NavigationContext.IsBusy && !NavigationContext.IsDirty && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId);
        }

        /// <summary>
        /// Approve Crew
        /// </summary>
        private void ApproveAssignments()
        {
            // A missing permission value counts as denied, through GetValueOrDefault(false). If
            // SelectedItem or its Entity is null, the permission check is skipped and control
            // passes to ChangeStatusAsync, which returns early only when SelectedItem is null.
            if (SelectedItem != null && SelectedItem.Entity != null && !SelectedItem.Entity.CanApproveCrew.GetValueOrDefault(false))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, $"You don't have access to update planning status for selected crew. Please contact vessel CMP or Superintendent.");
                return;
            }
            // ChangeStatusAsync is async void and is not awaited, so this handler returns at once
            // while the checks and dialogs carry on.
            ChangeStatusAsync(CrewPlanningStatus.Approved);
        }

        /// <summary>
        /// Determines whether this instance [can dispute assignments] the specified sender.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can dispute assignments] the specified sender; otherwise, <c>false</c>.
        /// </returns>
        private bool CanDisputeAssignments()
        {
            // Same preconditions as approval, plus the row's planning status id must equal the key
            // value of Proposed. Only proposed assignments can be disputed.
            return NavigationContext != null && !NavigationContext.IsBusy && !NavigationContext.IsDirty && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId) && SelectedItem.CrewPlanningStatusId.Equals(EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposed));
        }

        /// <summary>
        /// Dispute Crew
        /// </summary>
        private void DisputeAssignments()
        {
            // Mirrors the approval permission check using CanDisputeCrew; a null value counts as
            // no access.
            if (SelectedItem != null && SelectedItem.Entity != null && !SelectedItem.Entity.CanDisputeCrew.GetValueOrDefault(false))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, $"You don't have access to update planning status for selected crew. Please contact vessel CMP or Superintendent.");
                return;
            }
            // A dispute does not save straight away. GetUserConfirmationToUpdatePlanningStatus
            // sends it through the memo dialog first.
            ChangeStatusAsync(CrewPlanningStatus.Disputed);
        }

        /// <summary>
        /// Determines whether this instance [can navigate to create memo] the specified sender.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can navigate to create memo] the specified sender; otherwise, <c>false</c>.
        /// </returns>
        private bool CanNavigateToCreateMemo()
        {
            // On top of the approval preconditions, the row must also have a non-blank service id,
            // because the memo dialog is opened for a specific service.
            return NavigationContext != null && !NavigationContext.IsBusy && !NavigationContext.IsDirty && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId) && !string.IsNullOrWhiteSpace(SelectedItem.ServiceId);
        }

        /// <summary>
        /// Navigates to create memo.
        /// </summary>
        private void NavigateToCreateMemo()
        {
            // Repeats the id checks, because GetNavigationParametersToAddMemo reads both ids from
            // SelectedItem without checking them.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId) && !string.IsNullOrWhiteSpace(SelectedItem.ServiceId))
            {
                VMService.ModuleNavigationService.Common.NavigateToAddDisputeMemoDialog(NavigationContext, GetNavigationParametersToAddMemo());
            }
        }

        /// <summary>
        /// Navigates to view memo.
        /// </summary>
        private void NavigateToViewMemo(PendingApprovalDetailsResponseViewModel selectedItem)
        {
            // The passed row must become the selection first, because
            // GetNavigationParametersToAddMemo and its SaveExecuted callback read SelectedItem
            // rather than the parameter.
            SelectedItem = selectedItem;
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.CrewId) && !string.IsNullOrWhiteSpace(SelectedItem.ServiceId))
            {
                VMService.ModuleNavigationService.Common.NavigateToAddDisputeMemoDialog(NavigationContext, GetNavigationParametersToAddMemo());
            }
        }

        /// <summary>
        /// Gets the navigation parameters to add memo.
        /// </summary>
        /// <returns>Collection of navigation parameter.</returns>
        private CrewNavParam GetNavigationParametersToAddMemo()
        {
            // Builds the memo dialog parameters from the selected row. The planning status is
            // fixed at Proposed (key, description and enum name) whatever the row's actual status
            // is. IsLocalSave false leaves saving to the dialog.
            CrewNavParam crewNavParameter = new CrewNavParam();

            crewNavParameter.CrewId = SelectedItem.CrewId;
            crewNavParameter.SetId = SelectedItem.ServiceId;
            crewNavParameter.PlanningStatusId = EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposed);
            crewNavParameter.PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Proposed);
            crewNavParameter.PlanningStatusDescription = CrewPlanningStatus.Proposed.ToString();
            crewNavParameter.FirstName = SelectedItem.CrewForeName;
            crewNavParameter.LastName = SelectedItem.CrewSurName;
            crewNavParameter.CrewSignOn = SelectedItem.PlannedToJoinOn;
            crewNavParameter.CrewDueRelief = SelectedItem.ServiceEndDate;
            crewNavParameter.IsLocalSave = false;
            // SelectedItem is read when the dialog reports its save, so the row refreshed is
            // whichever one is selected at that moment. An unsuccessful save changes nothing in
            // the list.
            crewNavParameter.SaveExecuted = async (isSuccessful, summaryDetails) =>
            {
                if (isSuccessful)
                {
                    await RefreshSelectedItemAsync(SelectedItem.ServiceId);
                }
            };

            return crewNavParameter;
        }

        /// <summary>
        /// Refreshes the selected item details asynchronous.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        private async Task RefreshSelectedItemAsync(string serviceId)
        {
            // A blank id does nothing. The request carries only ServiceId, so the service is asked
            // for that one assignment with every other criterion unset.
            if (!string.IsNullOrWhiteSpace(serviceId))
            {
                PagedResponse<List<PendingApprovalDetailsResponse>> previousSelectedUpdatedItem = null;
                AddIsBusy();
                try
                {
                    previousSelectedUpdatedItem = await VMService.DataService.SuperintendentDashboardService.GetCrewPendingApprovalDetails(new CrewPendingApprovalRequest() { ServiceId = serviceId }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled fetch leaves the response null and skips the update. this.Any()
                // skips it when the list has since been emptied.
                if (previousSelectedUpdatedItem != null && previousSelectedUpdatedItem.Result != null && previousSelectedUpdatedItem.Result.Any() && this.Any())
                {
                    RefreshSelectedCrewServiceDetails(previousSelectedUpdatedItem.Result);
                }
            }
        }

        /// <summary>
        /// Refreshes the pending approval selected crew service details.
        /// </summary>
        /// <param name="previousSelectedUpdatedItem">The previous selected updated item.</param>
        private void RefreshSelectedCrewServiceDetails(List<PendingApprovalDetailsResponse> previousSelectedUpdatedItem)
        {
            var updatedItemsList = new ObservableCollection<PendingApprovalDetailsResponseViewModel>();
            // The selected row is replaced only when the service returned exactly one record and
            // that row is still in the list. With zero or several records, or an index of -1,
            // nothing changes.
            if (previousSelectedUpdatedItem != null && previousSelectedUpdatedItem.Count == 1 && SelectedItem != null)
            {
                int index = IndexOf(SelectedItem);
                // The old serial number is carried over so the numbering stays continuous; for
                // example, row 7 is still 7 after the refresh.
                int serialNumber = SelectedItem.SerialNumber;

                if (index >= 0)
                {
                    var updatedItem = new PendingApprovalDetailsResponseViewModel(previousSelectedUpdatedItem.FirstOrDefault(), NavigationContext, false)
                    {
                        SerialNumber = serialNumber
                    };
                    // Assigning through the indexer keeps the row in the same position and drops
                    // the old view model instance.
                    this[index] = updatedItem;
                    updatedItemsList.Add(updatedItem);
                }
            }
            if (updatedItemsList != null && updatedItemsList.Any())
            {
                // Selects the new instance, since the previously selected object is no longer in
                // the list.
                SelectedItem = updatedItemsList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Determines whether this instance [can export] the specified sender.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can export] the specified sender; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExport()
        {
            // Needs at least one row and every page loaded, so a partly paged list cannot be
            // exported.
            return this.Any() && IsAllPagesLoaded;
        }

        /// <summary>
        /// Clicks to export.
        /// </summary>
        private void Export()
        {
            IWorkbookFormatProvider exportFileFormat = new XlsxFormatProvider();
            string customFilePath = string.Empty;

            // The null first argument is formatted as empty text. The pattern uses the format
            // provider's first supported extension, so the dialog offers only that file type.
            FileDialogParameters fileDialogParameters = new FileDialogParameters(false)
            {
                FileName = ApprovalListExportFileName,
                Filter = string.Format("{0} Excel Files|*{1}", null, exportFileFormat.SupportedExtensions.First())
            };

            // customFilePath is set only inside this callback, and only when the user confirms.
            // The check below relies on the dialog service having run the callback before
            // SaveFileDialog returns. Cancelling leaves the path empty, and nothing is written.
            VMService.DialogService.SaveFileDialog(fileDialogParameters, delegate (bool? res, FileDialogParameters param)
            {
                if (res.HasValue && res.Value)
                {
                    customFilePath = param.FileName;
                }
            });

            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // File.Create replaces any existing file at that path. The using block
                    // disposes the stream after the export, even if building the workbook throws.
                    using (Stream output = File.Create(customFilePath))
                    {
                        // Rows are taken from View, cast back to the row type, so the file follows
                        // that view's order and content rather than the list's own.
                        var workbook = CreateWorkbook(View.Cast<PendingApprovalDetailsResponseViewModel>().ToList());
                        exportFileFormat.Export(workbook, output);
                    }
                }
                catch (IOException ex)
                {
                    // An IOException, such as the file being open elsewhere, is logged through the
                    // ILoggerService resolved from the service locator, and the method returns
                    // without the success alert. Other exception types are not caught here.
                    var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
                    logger.Error("The process cannot access the file because it is being used by another process.", ex.Message, ex, false);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            if (!string.IsNullOrEmpty(customFilePath) && !string.IsNullOrWhiteSpace(customFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Passing the saved path to Process.Start asks the shell to open the file right
                // after the success alert.
                Process.Start(customFilePath);
            }
        }

        /// <summary>
        /// Creates Excel workbook by provided pending approval details.
        /// </summary>
        /// <param name="crewPendingApprovalsList">The pending approval details.</param>
        /// <returns>Excel orkbook</returns>
        private Workbook CreateWorkbook(List<PendingApprovalDetailsResponseViewModel> crewPendingApprovalsList)
        {
            // A null list still produces a workbook with one empty sheet and no header row.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            if (crewPendingApprovalsList != null)
            {
                // startRowIndex is passed by ref to AddHeaderRow, which moves it from 0 to 1, so
                // the data rows begin directly under the header.
                int startRowIndex = 0;
                int headerColumnStartIndex = 0;
                var columnWidth = GetColumnWidthByHeaderName();

                AddHeaderRow(workbook, worksheet, ref startRowIndex, headerColumnStartIndex, columnWidth);
                AddDataRows(workbook, worksheet, startRowIndex, headerColumnStartIndex, crewPendingApprovalsList);
            }

            return workbook;
        }

        /// <summary>
        /// Gets the column width by header name.
        /// </summary>
        /// <returns>
        /// The column width.
        /// </returns>
        private Dictionary<string, double> GetColumnWidthByHeaderName()
        {
            // The keys are the header captions and the values are widths in points, converted to
            // pixels in AddHeaderRow; for example, SN is 35 / 0.75 ≈ 46.7. Headers are laid out in
            // Keys order, while AddDataRows writes its fifteen cells in a fixed sequence. The
            // entries here must therefore stay in the same order as the data columns.
            return new Dictionary<string, double>()
            {
                { "SN", 35 },
                { "MEMOS", 150 },
                { "STATUS", 80 },
                { "STATUS NOTES", 90 },
                { "PCN", 110 },
                { "NAME", 160 },
                { "NAT", 60 },
                { "VESSEL", 160 },
                { "RANK", 85 },
                { "CATEGORY", 110 },
                { "PLAN TO JOIN", 110 },
                { "DAYS", 50 },
                { "PLANNED BY", 150 },
                { "PLANNED ON", 110 },
                { "ELAPSED", 45 }
            };
        }

        /// <summary>
        /// Add header values to worksheet
        /// </summary>
        /// <param name="workbook">Workbook</param>
        /// <param name="worksheet">The worksheet</param>
        /// <param name="startRowIndex">The start row index</param>
        /// <param name="headerColumnStartIndex">The header column start index</param>
        /// <param name="columns">The column width by header name</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, Dictionary<string, double> columns)
        {
            const double HeaderRowHeight = 18;
            // Row height is given in points and converted to pixels: 18 / 0.75 = 24.
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(HeaderRowHeight), true));

            CellStyle gridHeaderRowStyle;
            // Reuses the named style if the workbook already has one, so Add is never called twice
            // with the same name. CreateWorkbook always passes a new workbook, so it takes the Add
            // branch.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            // The helper's return value replaces the local reference. Cells refer to the style by
            // name, so its settings reach every header cell.
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            
            var columnsName = columns.Keys.ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                ColumnSelection column = worksheet.Columns[headerColumnStartIndex + i];
                // Column i gets the width stored under the i-th key; for example, MEMOS gets 150 /
                // 0.75 = 200 pixels. It also gets the text format, wrapping and font size from
                // ApplyDefaultFormatting, which apply to the data cells in that column as well.
                column.SetWidth(new ColumnWidth(PointToPixelConverter(columns[columnsName[i]]), false));

                ApplyDefaultFormatting(column);

                CellSelection cell = worksheet.Cells[startRowIndex, headerColumnStartIndex + i];
                cell.SetIsBold(true);
                cell.SetValue(columnsName[i]);
                cell.SetStyleName("GridHeaderRowStyle");
                cell.SetHorizontalAlignment(RadHorizontalAlignment.Center);
                cell.SetVerticalAlignment(RadVerticalAlignment.Center);

                // FreezePanes(startRowIndex + 1, 0) freezes every row above the first data row,
                // which is just the header at row 0. It runs on each iteration with the same
                // arguments.
                worksheet.ViewState.FreezePanes(startRowIndex + 1, 00); // set first row as frozen row
            }

            // Moves the caller's row index past the header through the ref parameter.
            startRowIndex += 1;
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">Workbook</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Index of the start row.</param>
        /// <param name="startColumnIndex">Index of the start column.</param>
        /// <param name="items">Items</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, List<PendingApprovalDetailsResponseViewModel> items)
        {
            if (items != null)
            {
                // Added without a Contains check. This method is only called with the new workbook
                // built in CreateWorkbook.
                CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);

                gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);

                // The left and centre alignment on the style are defaults. Cells below override
                // them: right for numbers and centre for dates.
                gridDataRowStyle.HorizontalAlignment = RadHorizontalAlignment.Left;
                gridDataRowStyle.VerticalAlignment = RadVerticalAlignment.Center;

                const double ContentRowHeight = 16;
                int columnIndex = 0;

                for (int i = 0; i < items.Count; i++)
                {
                    // columnIndex restarts at 0 for each row and is pre-incremented before every
                    // later cell, so cell k of a row lines up with header k from
                    // GetColumnWidthByHeaderName.
                    columnIndex = 0;

                    // 16 points becomes 16 / 0.75 ≈ 21.3 pixels for every data row.
                    worksheet.Rows[startRowIndex + i].SetHeight(new RowHeight(PointToPixelConverter(ContentRowHeight), true));
                    var approvalDetail = items[i];
                    int currentRow = startRowIndex + i;

                    worksheet.Cells[currentRow, columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    // The serial number is the one assigned when the page loaded, or renumbered
                    // after a removal, so it matches what the list shows.
                    worksheet.Cells[currentRow, columnIndex].SetValue(approvalDetail.SerialNumber);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    // Null or whitespace-only text is written as an empty string, so SetValue
                    // never receives null; the same applies to every text column below.
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.CrewServiceLastMemoDesc) ? approvalDetail.CrewServiceLastMemoDesc : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.CrewPlanningStatusDesc) ? approvalDetail.CrewPlanningStatusDesc : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.StatusNotes) ? approvalDetail.StatusNotes : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.PersonalCompanyNumber) ? approvalDetail.PersonalCompanyNumber : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.CrewFullName) ? approvalDetail.CrewFullName : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.NationalityDesc) ? approvalDetail.NationalityDesc : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.VesselName) ? approvalDetail.VesselName : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.RankDescription) ? approvalDetail.RankDescription : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.RankCategoryDesc) ? approvalDetail.RankCategoryDesc : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    // The date is written as text in ApplicationDateFormat under the '@' text
                    // format, so spreadsheet programs show it exactly as formatted instead of as a
                    // serial date. A missing date leaves the cell empty.
                    worksheet.Cells[currentRow, columnIndex].SetFormat(new CellValueFormat("@"));
                    worksheet.Cells[currentRow, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    worksheet.Cells[currentRow, columnIndex].SetValue(approvalDetail.PlannedToJoinOn.HasValue ? approvalDetail.PlannedToJoinOn.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    // The day count is written as a string and right-aligned to line up like a
                    // number; null leaves the cell empty.
                    worksheet.Cells[currentRow, columnIndex].SetValue(approvalDetail.PlannedToJoinInDays.HasValue ? approvalDetail.PlannedToJoinInDays.Value.ToString() : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetValue(!string.IsNullOrWhiteSpace(approvalDetail.CrewPlannedBy) ? approvalDetail.CrewPlannedBy : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetFormat(new CellValueFormat("@"));
                    worksheet.Cells[currentRow, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    worksheet.Cells[currentRow, columnIndex].SetValue(approvalDetail.CrewPlannedOn.HasValue ? approvalDetail.CrewPlannedOn.Value.Date.ToString(Constants.ApplicationDateFormat) : string.Empty);

                    worksheet.Cells[currentRow, ++columnIndex].SetStyleName("GridDataRowStyle");
                    worksheet.Cells[currentRow, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    // Elapsed hours get an " H" suffix; for example, 5 becomes "5 H". Null leaves
                    // the cell empty.
                    worksheet.Cells[currentRow, columnIndex].SetValue(approvalDetail.ElapsedHoursToApprove.HasValue ? approvalDetail.ElapsedHoursToApprove.Value.ToString() + " H" : string.Empty);
                }
            }
        }

        /// <summary>
        /// Apply formatting and style in cells.
        /// </summary>
        /// <param name="column">CellSelection (Column, Row)</param>
        private void ApplyDefaultFormatting(SelectionBase column)
        {
            const double FontSize = 8;

            // Marks the whole column as text, so values written to it are stored as text.
            column.SetFormat(new CellValueFormat("@")); //Text Format
            column.SetIsWrapped(true);
            // 8 points converts to 8 / 0.75 ≈ 10.67, which is the value passed as the font size.
            column.SetFontSize(PointToPixelConverter(FontSize));
        }

        private double PointToPixelConverter(double point)
        {
            // At 96 pixels per inch one pixel is 0.75 point, so pixels = points / 0.75. For
            // example, 18 gives 24 and 8 gives about 10.67; 0 gives 0.
            return (point / 0.75);
        }

        /// <summary>
        /// Changes the status asynchronous.
        /// </summary>
        /// <param name="selectedStatus">The selected status.</param>
        private async void ChangeStatusAsync(CrewPlanningStatus selectedStatus)
        {
            // A null selection makes the whole method do nothing.
            if (SelectedItem != null)
            {
                bool relieverNotRequired = false;

                // A blank berth id skips the reliever check and is treated as a reliever being
                // required.
                if (!string.IsNullOrWhiteSpace(SelectedItem.BerthId))
                {
                    relieverNotRequired = await CheckRelieverNotRequired(SelectedItem.BerthId);
                }

                // When the berth is flagged as needing no reliever, the status change stops with a
                // warning and nothing is saved.
                if (relieverNotRequired)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "A crew cannot be planned for a berth when the berth is set as 'Reliever is Not Required'.\nPlease update the Budgeted Crew List to resolve.");
                }
                else
                {
                    await UpdateCrewServiceRecordAsync(SelectedItem, selectedStatus);
                }
            }
        }

        /// <summary>
        /// Checks if reliever is required for the provided berth or not.
        /// </summary>
        /// <param name="berthId">Berth identifier</param>
        /// <returns>True if reliever is not required, else false</returns>
        private async Task<bool> CheckRelieverNotRequired(string berthId)
        {
            // Starts as false, so a blank berth or a cancelled call lets the status change
            // continue.
            bool _isRelieverNotRequired = false;
            if (!string.IsNullOrWhiteSpace(berthId))
            {
                AddIsBusy();
                try
                {
                    // The busy count wraps the call, which disables the approve, dispute and memo
                    // commands while it runs.
                    _isRelieverNotRequired = await VMService.DataService.CrewingDataserviceAPI.CheckIfRelieverNotRequiredOnBerth(berthId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return _isRelieverNotRequired;
        }

        private async Task<List<CrewPlanningPreview>> GetCrewFutureAndOverlapServiceRecords(PendingApprovalDetailsResponseViewModel serviceRecord)
        {
            // Starts as an empty list, so a cancelled call returns an empty list instead of null.
            List<CrewPlanningPreview> overlapFromServiceRecords = new List<CrewPlanningPreview>();

            AddIsBusy();
            try
            {
                // The query covers the row's crew, berth, vessel and service, and its planned
                // join-to-end range, with IsFetchBerthOverlap set. Its result feeds every overlap
                // test in UpdateCrewServiceRecordAsync.
                overlapFromServiceRecords = await VMService.DataService.CrewingDataserviceAPI.CheckCrewPlanningOverlap(new CrewServicePlanned { BerthId = serviceRecord.BerthId, CrewId = serviceRecord.CrewId, VesselId = serviceRecord.VesselId, SignOnDate = serviceRecord.PlannedToJoinOn, SignOffDate = serviceRecord.ServiceEndDate, CrewServiceId = serviceRecord.ServiceId, IsFetchBerthOverlap = true });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return overlapFromServiceRecords;
        }

        /// <summary>
        /// Updates the crew service record asynchronous.
        /// </summary>
        /// <param name="crewData">The crew data.</param>
        /// <param name="selectedStatus">The selected status.</param>
        /// <returns>Updated or not</returns>
        public async Task<bool> UpdateCrewServiceRecordAsync(PendingApprovalDetailsResponseViewModel crewData, CrewPlanningStatus selectedStatus)
        {
            if (crewData != null)
            {
                // A new payload is built for each action. It holds the row's ids, dates, contract
                // length and rank plus the target status key. Later callbacks read it through the
                // field, not through a parameter.
                _serviceDetailsToSave = new CrewListDetail();
                _serviceDetailsToSave.CrewId = crewData.CrewId;
                _serviceDetailsToSave.CrewServiceId = crewData.ServiceId;
                _serviceDetailsToSave.CrewSignOn = crewData.PlannedToJoinOn;
                _serviceDetailsToSave.CrewDueRelief = crewData.ServiceEndDate;
                _serviceDetailsToSave.SvlId = crewData.BerthId;
                _serviceDetailsToSave.ContractDays = crewData.ContractDays;
                _serviceDetailsToSave.ContractLengthUnits = crewData.ContractLengthUnits;
                _serviceDetailsToSave.PlanningStatusId = EnumsHelper.GetKeyValue(selectedStatus);
                _serviceDetailsToSave.RankId = crewData.RankId;

                // A record the optimiser reports as locked stops here; CheckRecordIsLockedAsync
                // has already shown why.
                bool isLocked = await CheckRecordIsLockedAsync(crewData.BerthId, crewData.CrewId, crewData.ServiceId);

                if (isLocked)
                {
                    return false;
                }

                bool isApprovedOverLap = false;

                // Dispute
                if (selectedStatus == CrewPlanningStatus.Disputed)
                {
                    isApprovedOverLap = false;
                    if (!string.Equals(crewData.CrewPersonalRankId, crewData.RankId) && selectedStatus.Equals(CrewPlanningStatus.Proposed))
                    {
                        DialogParameters dialogParameters = new DialogParameters()
                        {
                            Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",
                            Closed = async (value) =>
                            {
                                if (Equals(value, true))
                                {
                                    _serviceDetailsToSave.IsCrewRankUpdateRequired = true;
                                }

                                await UpdateServiceDetail(crewData, _serviceDetailsToSave);
                            }
                        };

                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        // A dispute goes on to UpdateServiceDetail, which skips the wage dialog
                        // for non-approved statuses and continues to
                        // GetUserConfirmationToUpdatePlanningStatus. The memo dialog there
                        // collects the dispute text.
                        await UpdateServiceDetail(crewData, _serviceDetailsToSave);
                    }
                }

                // Approved Overlap
                if (selectedStatus == CrewPlanningStatus.Approved)
                {
                    List<CrewPlanningPreview> overlapFromServiceRecords = new List<CrewPlanningPreview>();
                    // Approval loads every related planning record once, and each overlap test
                    // below reuses the same list.
                    overlapFromServiceRecords = await GetCrewFutureAndOverlapServiceRecords(crewData);
                    bool isOverlapServiceRecordsExists = false;
                    bool isOverlapLocalServiceRecordsExists = false;

                    // First rule: the same crew already holds an Approved or Ready assignment on a
                    // different berth. This filter applies no date test, and any match refuses
                    // approval.
                    isOverlapServiceRecordsExists = overlapFromServiceRecords != null && overlapFromServiceRecords.Any(x => (x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ready)) && x.CrewId == crewData.Entity.CrewId && x.SvlId != crewData.Entity.BerthId);

                    if (isOverlapServiceRecordsExists)
                    {
                        isApprovedOverLap = true;
                        const string crewAprproveReadyOverlapMessage = "This seafarer is already approved or is in process. Please check planning details.";
                        VMService.DialogService.AlertOnUI(MessageType.Warning, crewAprproveReadyOverlapMessage);

                        return false;
                    }

                    // Second rule: another Approved or Ready service on the same berth whose range
                    // meets this one, with an overlap beyond the grace period. The overlap is
                    // |join − other end| when the other record starts earlier, or |end − other
                    // start| when it ends later. Example with grace 5: this row runs day 10 to 100
                    // and another runs day 0 to 20; 0 < 10 and |10 − 20| = 10 > 5, so approval is
                    // refused. Had it ended on day 13, the overlap is 3 and approval passes. Both
                    // of this row's dates need values, because .Value is read whenever records
                    // exist.
                    isOverlapLocalServiceRecordsExists = overlapFromServiceRecords != null && overlapFromServiceRecords.Any(x => x.StartDate <= crewData.ServiceEndDate.Value.Date &&
                    crewData.PlannedToJoinOn.Value.Date <= x.ContractEndDate && !x.ServiceId.Equals(crewData.ServiceId) &&
                    (x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ready)) &&
                    x.SvlId == crewData.BerthId &&
                        ((x.StartDate < crewData.PlannedToJoinOn.Value.Date && Math.Abs((crewData.PlannedToJoinOn.Value.Date - x.ContractEndDate).Days) > _crewOverlapGracePeriod) || (x.ContractEndDate > crewData.ServiceEndDate.Value.Date && Math.Abs((crewData.ServiceEndDate.Value.Date - x.StartDate).Days) > _crewOverlapGracePeriod)));

                    if (isOverlapLocalServiceRecordsExists)
                    {
                        isApprovedOverLap = true;
                        string crewAprproveReadyOverlapMessage = string.Format("You cannot approve/ready current assignment because its overlap with another assignment on this berth is exceeding allowed overlap period of {0} days.Please amend joining date of assignment.", _crewOverlapGracePeriod);
                        VMService.DialogService.AlertOnUI(MessageType.Warning, crewAprproveReadyOverlapMessage);

                        return false;
                    }

                    // Third rule: when the vessel uses the NAN process and the crew's LOI status
                    // is one of the two NAN-sent states, approval is refused until the NAN is
                    // accepted.
                    if (!isApprovedOverLap && crewData.IsNANProcessRequired.HasValue && crewData.IsNANProcessRequired.Value && (crewData.Entity.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NanSent) || crewData.Entity.LOIStatus == EnumsHelper.GetKeyValue(CrewLOIStatus.NanSentUnverifiedHavingLegacyPayScaleId)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "NAN needs to be accepted  for this crew. Please accept NAN or remove Use Nan process from the vessel configuration to continue.");
                        return false;
                    }
                    else
                    {
                        if (!isApprovedOverLap)
                        {
                            List<CrewPlanningPreview> planningRecordsToBeCancelled = new List<CrewPlanningPreview>();
                            bool isLocalOverlappingPlanningRecordExits = false;
                            bool isOverlapInOtherPlaningRecordExist = false;

                            // Collects same-berth records that clash beyond the grace period,
                            // using the same range test as the second rule but over Approved,
                            // Ready, Planned, Adviced and Proposed statuses. These become
                            // candidates for cancellation.
                            planningRecordsToBeCancelled.AddRange(overlapFromServiceRecords.Where(x => x.StartDate <= crewData.ServiceEndDate?.Date &&
                            crewData.PlannedToJoinOn.Value.Date <= x.ContractEndDate && !x.ServiceId.Equals(crewData.ServiceId) && x.SvlId.Equals(crewData.BerthId) &&
                                (x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Ready) ||
                                x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Adviced) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposed)) &&
                                ((x.StartDate < crewData.PlannedToJoinOn.Value.Date && Math.Abs((crewData.PlannedToJoinOn.Value.Date - x.ContractEndDate).Days) > _crewOverlapGracePeriod) || (x.ContractEndDate > crewData.ServiceEndDate.Value.Date && Math.Abs((crewData.ServiceEndDate.Value.Date - x.StartDate).Days) > _crewOverlapGracePeriod))));

                            if (planningRecordsToBeCancelled != null && planningRecordsToBeCancelled.Any())
                            {
                                isLocalOverlappingPlanningRecordExits = true;
                            }

                            // Adds records for the same crew under another service on another
                            // berth in Planned, Adviced or Proposed status, again with no date
                            // test. Finding any sets the second flag, which changes the prompt
                            // wording.
                            if (overlapFromServiceRecords != null && overlapFromServiceRecords.Any() && overlapFromServiceRecords.Any(x => (x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Adviced) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposed)) && (x.CrewId == crewData.Entity.CrewId && x.ServiceId != crewData.ServiceId && x.SvlId != crewData.BerthId)))
                            {
                                isOverlapInOtherPlaningRecordExist = true;
                                planningRecordsToBeCancelled.AddRange(overlapFromServiceRecords.Where(x => (x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Planned) || x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Adviced) ||
                                x.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposed)) && (x.CrewId == crewData.Entity.CrewId && x.ServiceId != crewData.ServiceId && x.SvlId != crewData.BerthId)));
                            }
                            // Passes both flags and the combined list on. From here approval
                            // continues only through dialogs and their callbacks.
                            ConfirmCancellationOfRecordsAfterApproval(isLocalOverlappingPlanningRecordExits, isOverlapInOtherPlaningRecordExist, planningRecordsToBeCancelled, crewData);
                        }
                    }
                }
            }

            // Every path returns false, including the ones that go on to save. The outcome is
            // reported through the alerts in SaveCrewServiceDetail instead.
            return false;
        }

        /// <summary>
        /// Closes all pop up and updates crew planning status.
        /// </summary>
        private async Task UpdateServiceDetail(PendingApprovalDetailsResponseViewModel crewData, CrewListDetail serviceDetailsToSave)
        {
            // Navigate to contract wages dialog for approval when a wage scale setting is required.
            if (crewData != null && Equals(serviceDetailsToSave.PlanningStatusId, EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved)) && string.IsNullOrWhiteSpace(crewData.CrewWagesContractId) && crewData.IsWageScaleSettingRequired.GetValueOrDefault() && (Equals(Convert.ToString(crewData.WageScaleRequiredType.GetValueOrDefault()), EnumsHelper.GetKeyValue(CrewWageScaleRequiredType.Mandatory)) || Equals(Convert.ToString(crewData.WageScaleRequiredType.GetValueOrDefault()), EnumsHelper.GetKeyValue(CrewWageScaleRequiredType.Manual))))
            {
                // Approving a row that has no wages contract, and whose wage scale setting is
                // required with type Mandatory or Manual, first goes through the contract wages
                // dialog. The type is compared as a string against the enum key value; a null type
                // becomes 0 before the comparison.
                CrewServicePlannedDetailViewModel selectedPlannedCrew = new CrewServicePlannedDetailViewModel(NavigationContext, false)
                {
                    CrewId = crewData.CrewId,
                    VesselId = crewData.VesselId,
                    CrewContractId = crewData.CrewContractDetailId,
                    CrewWagesContractId = crewData.CrewWagesContractId,
                    ServiceId = crewData.ServiceId,
                    StartDate = crewData.PlannedToJoinOn,
                    ContractLength = crewData.ContractDays.GetValueOrDefault(),
                    ContractLengthUnit = crewData.ContractLengthUnits,
                };

                // The flow resumes only when the dialog raises its saved event, which calls the
                // confirmation step with the same payload. Without that event, no save follows
                // from this path.
                selectedPlannedCrew.CrewContractDetailSavedEvent = () => GetUserConfirmationToUpdatePlanningStatus(crewData, serviceDetailsToSave);

                VMService.ModuleNavigationService.Crew.NavigateCrewContractWagesDialogView(NavigationContext, selectedPlannedCrew);
            }
            else
            {
                // Every other status, and any approval that needs no wage contract, continues at
                // once.
                await GetUserConfirmationToUpdatePlanningStatus(crewData, serviceDetailsToSave);
            }
        }

        private async Task GetUserConfirmationToUpdatePlanningStatus(PendingApprovalDetailsResponseViewModel crewData, CrewListDetail serviceDetailsToSave)
        {
            if (crewData != null && serviceDetailsToSave != null)
            {
                // The default for statuses other than Approved and Disputed is to re-fetch the row
                // in place after saving.
                _isRefershAfterSaveRequired = true;

                bool canUpdateMemoDetails = false;

                // GetEnumById maps the stored key back to the enum so the switch can branch on it.
                var serviceStatusType = EnumsHelper.GetEnumById<CrewPlanningStatus>(serviceDetailsToSave.PlanningStatusId);
                switch (serviceStatusType)
                {
                    case CrewPlanningStatus.Approved:
                        {
                            // An approved row leaves the pending list, so SaveCrewServiceDetail
                            // removes it instead of re-fetching it.
                            _isRefershAfterSaveRequired = false;
                            break;
                        }

                    case CrewPlanningStatus.Disputed:
                        {
                            // A dispute needs a memo first, so its save is deferred to
                            // SaveMemoDetails.
                            canUpdateMemoDetails = true;
                            _isRefershAfterSaveRequired = true;
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                // Navigate to add memo
                if (canUpdateMemoDetails)
                {
                    CrewNavParam parameter = new CrewNavParam();

                    // The memo parameters are read from SelectedItem rather than crewData, so the
                    // selection must still be the disputed row. The short code below is found by
                    // turning the status key back into an enum name, parsing it and taking its
                    // description.
                    parameter.CrewId = SelectedItem.CrewId;
                    parameter.SetId = SelectedItem.ServiceId;
                    parameter.PlanningStatusId = serviceDetailsToSave.PlanningStatusId;
                    parameter.PlanningStatusShortCode = EnumsHelper.GetDescription((CrewPlanningStatus)Enum.Parse(typeof(CrewPlanningStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewPlanningStatus), serviceDetailsToSave.PlanningStatusId)));
                    parameter.PlanningStatusDescription = EnumsHelper.GetEnumById<CrewPlanningStatus>(serviceDetailsToSave.PlanningStatusId).ToString();
                    parameter.FirstName = SelectedItem.CrewForeName;
                    parameter.LastName = SelectedItem.CrewSurName;
                    parameter.CrewSignOn = SelectedItem.PlannedToJoinOn;
                    parameter.CrewDueRelief = SelectedItem.ServiceEndDate;
                    // With IsLocalSave true, the memos come back through SaveExecutedFromPMD to
                    // SaveMemoDetails, which attaches them to the payload and sends one status
                    // update.
                    parameter.IsLocalSave = true;
                    parameter.SaveExecutedFromPMD += SaveMemoDetails;
                    parameter.IsSubStatusSelectionRequired = false;
                    VMService.ModuleNavigationService.Common.NavigateToAddDisputeMemoDialog(NavigationContext, parameter);
                }
                else
                {
                    // Call the update service method.
                    await SaveCrewServiceDetail(serviceDetailsToSave, _isRefershAfterSaveRequired);
                }
            }
        }

        /// <summary>
        /// Works on the shared payload and refresh flag rather than on arguments, so it completes
        /// whichever status change is in progress. Nothing is saved unless the dialog reports
        /// success with a non-empty List&lt;CrewApprovalMemoDetail&gt;.
        /// </summary>
        private async void SaveMemoDetails(bool isSuccess, object memoDetailsList, string selectedSubStatus)
        {
            if (_serviceDetailsToSave != null && isSuccess && memoDetailsList != null && memoDetailsList is List<CrewApprovalMemoDetail> && (memoDetailsList as List<CrewApprovalMemoDetail>).Any())
            {
                _serviceDetailsToSave.SubStatus = selectedSubStatus;
                _serviceDetailsToSave.CrewApprovalMemoDetails = (List<CrewApprovalMemoDetail>)memoDetailsList;
                // Notes and Reason both take the notes of the first memo with a blank AmeId. The
                // list must contain such a memo, because the result of FirstOrDefault is
                // dereferenced directly.
                _serviceDetailsToSave.Notes = (memoDetailsList as List<CrewApprovalMemoDetail>).FirstOrDefault(x => string.IsNullOrEmpty(x.AmeId)).Notes;
                _serviceDetailsToSave.Reason = (memoDetailsList as List<CrewApprovalMemoDetail>).FirstOrDefault(x => string.IsNullOrEmpty(x.AmeId)).Notes;

                await SaveCrewServiceDetail(_serviceDetailsToSave, _isRefershAfterSaveRequired);
            }
        }

        /// <summary>
        /// To update service status in sevices table
        /// </summary>
        private async Task SaveCrewServiceDetail(CrewListDetail serviceDetailsToSave, bool isRefershAfterSaveRequired)
        {
            // This overload sends the payload. The overload that takes a row view model runs the
            // checks and prompts that come before it. A null payload does nothing and leaves the
            // refresh flag unchanged.
            if (serviceDetailsToSave != null)
            {
                UpdateCrewServiceDetailResponse result = null;
                AddIsBusy();
                try
                {
                    // A cancelled update leaves result null and is reported as a failure below.
                    result = await VMService.DataService.CrewingDataserviceAPI.UpdateCrewServiceDetail(serviceDetailsToSave, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null or unsuccessful result shows the failure alert and keeps the row in the
                // list.
                if (result != null && result.IsSuccessful)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew planning status updated successfully");

                    // Refresh pending approval record.
                    if (isRefershAfterSaveRequired)
                    {
                        // The row is re-fetched by ServiceId, so a status that keeps it pending
                        // shows its new values in place.
                        await RefreshSelectedItemAsync(SelectedItem.ServiceId);
                    }
                    else
                    {
                        // The Send argument is evaluated first, so RemoveCancelledRecords drops
                        // the rows whose services were cancelled along with this approval before
                        // the selected row itself is removed. The count goes to listeners on the
                        // RefreshPendingApprovalCountToken token.
                        Messenger.Default.Send(RemoveCancelledRecords(), "RefreshPendingApprovalCountToken");
                        this.Remove(SelectedItem);
                        // The remaining rows are renumbered from 1 in list order; for example,
                        // removing row 2 of 4 leaves 1, 2, 3.
                        int count = 1;
                        foreach (var i in this)
                        {
                            i.SerialNumber = count++;
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to update crew planning status");
                }

                // Reset after every attempt, successful or not, so the next action starts from the
                // default.
                _isRefershAfterSaveRequired = false;
            }
        }

        private int RemoveCancelledRecords()
        {
            // Returns 1 plus the number of rows removed. With two rows whose ServiceId is in
            // ServiceRecordsToBeCancelled, the value is 3: those two plus the selected row removed
            // right after. With nothing to cancel it stays 1.
            int count = 1;
            if (_serviceDetailsToSave != null && _serviceDetailsToSave.ServiceRecordsToBeCancelled != null)
            {
                // Matches are copied into a list with ToList before removal, so the collection is
                // not changed while it is being enumerated.
                var serviceIds = this.Where(pendingApproval => _serviceDetailsToSave.ServiceRecordsToBeCancelled.Any(service => service == pendingApproval.ServiceId)).ToList();
                foreach (var item in serviceIds)
                {
                    count = count + 1;
                    this.Remove(item);
                }
            }
            return count;
        }

        private void ConfirmCancellationOfRecordsAfterApproval(bool isLocalPlanningRecordExits, bool isOverlapInOtherPlaningRecordExist, List<CrewPlanningPreview> recordsToBeCancelled, PendingApprovalDetailsResponseViewModel plannedDetail)
        {
            // The prompt depends on which kinds of clash were found. When both flags are set, the
            // combined wording overrides the two single ones. With neither flag there is no
            // prompt.
            string message = null;
            // crewName is null when the row or its entity is missing, and string.Format turns that
            // into empty text.
            string crewName = plannedDetail != null && plannedDetail.Entity != null ? plannedDetail.CrewSurName + ", " + plannedDetail.CrewForeName : null;
            if (isLocalPlanningRecordExits)
            {
                message = "Planned/proposed records exist for the same dates. Would you like to Cancel previous records?";
            }

            if (isOverlapInOtherPlaningRecordExist)
            {
                message = string.Format("{0} is planned/proposed for other positions on the same dates. Would you like to Cancel previous records?", crewName);
            }

            if (isLocalPlanningRecordExits && isOverlapInOtherPlaningRecordExist)
            {
                message = string.Format("Planned/proposed records exist for the same dates. {0} is also planned/proposed for other positions on the same dates. Would you like to Cancel previous records?", crewName);
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                // Either answer continues to the mobilisation step. Only Yes stores the service
                // ids of recordsToBeCancelled in the payload, so they travel with the update and
                // are removed from this list after a successful approval. A null result counts as
                // No.
                VMService.DialogService.Confirm(message, (result) =>
                {
                    if (result.HasValue && result.Value)
                    {
                        if (_serviceDetailsToSave != null)
                        {
                            _serviceDetailsToSave.ServiceRecordsToBeCancelled = new List<string>();
                            _serviceDetailsToSave.ServiceRecordsToBeCancelled.AddRange(recordsToBeCancelled.Select(x => x.ServiceId));
                        }
                        // call Add Mobilisation cell method.
                        GetAddMobilisationCellDialog(plannedDetail);
                    }
                    else
                    {
                        GetAddMobilisationCellDialog(plannedDetail);
                    }
                });
            }
            else
            {
                // call Add Mobilisation cell method.
                GetAddMobilisationCellDialog(plannedDetail);
            }
        }

        /// <summary>
        /// Public entry point for the mobilisation step. A row with no mobilisation cell opens that
        /// dialog and resumes in UpdateCrewMobilisationCell. A row that already has one, or has no
        /// entity, goes straight to the pre-save checks in the row-based SaveCrewServiceDetail.
        /// </summary>
        public void GetAddMobilisationCellDialog(PendingApprovalDetailsResponseViewModel selectedRecord)
        {
            if (selectedRecord != null && selectedRecord.Entity != null && string.IsNullOrWhiteSpace(selectedRecord.CrewMobilisationCellId))
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddMobilisationCellDialogView(NavigationContext, selectedRecord.CrewId, selectedRecord.ServiceId, UpdateCrewMobilisationCell);
            }
            else
            {
                // The task is discarded, so this method returns before the checks finish; overload
                // resolution picks the row-based SaveCrewServiceDetail.
                _ = SaveCrewServiceDetail(selectedRecord, _serviceDetailsToSave);
            }
        }

        private void UpdateCrewMobilisationCell(string crewId, string serviceId, string crewPoolDescription, string managerName)
        {
            // Only crewPoolDescription is used. The dialog's crew and service ids are ignored and
            // SelectedItem is passed on, so the selection must still be the row being approved. A
            // blank description ends the approval with an info message.
            if (string.IsNullOrWhiteSpace(crewPoolDescription))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Crew cannot be moved to Approved or Ready stage without a mobilisation cell.");
            }
            else
            {
                _ = SaveCrewServiceDetail(SelectedItem, _serviceDetailsToSave);
            }
        }

        private async Task<bool> CheckIfCrewExistsInRecruitmentCandidates(string berthId, List<string> crewIds, CancellationToken token)
        {
            // No busy indicator is shown for this call. A cancellation yields false, which is
            // treated as the crew not being an endorsed candidate.
            bool isCrewExistsEndorsedList = false;
            try
            {
                isCrewExistsEndorsedList = await VMService.DataService.CrewingDataserviceAPI.CheckRequirementCandidateExistByBerthId(berthId, crewIds, token);
            }
            catch (OperationCanceledException)
            {
            }

            return isCrewExistsEndorsedList;
        }

        /// <summary>
        /// Runs the final checks before UpdateServiceDetail. When an approved row is tied to a
        /// requirement, the requirement is flagged for cancellation. If the crew is not among that
        /// berth's endorsed candidates, cancellation notes are collected first and the flow resumes
        /// in AddCancellationNotes. Otherwise, a crew rank that differs from the berth rank brings
        /// up a Yes/No prompt; Yes sets IsCrewRankUpdateRequired and either answer continues.
        /// </summary>
        private async Task SaveCrewServiceDetail(PendingApprovalDetailsResponseViewModel selectedRecord, CrewListDetail serviceDetailsToSave)
        {
            if (selectedRecord != null && serviceDetailsToSave != null)
            {
                List<string> crewIds = new List<string>() { selectedRecord.CrewId };
                // Checked before knowing whether the result is needed. CancellationToken.None
                // means the view's token cannot cancel this call.
                bool iscrewExistsInEndorsedCandidates = await CheckIfCrewExistsInRecruitmentCandidates(selectedRecord.BerthId, crewIds, CancellationToken.None);
                if (!string.IsNullOrWhiteSpace(selectedRecord.RequirementId) && serviceDetailsToSave.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved))
                {
                    // Set on the shared payload before any dialog opens, so the flag travels with
                    // the later update.
                    serviceDetailsToSave.IsCancelledRequirmentRequest = true;
                    if (!iscrewExistsInEndorsedCandidates)
                    {
                        VMService.ModuleNavigationService.Crew.CrewingNavigateAddRecruitementCancelNotesDialogView(NavigationContext, AddCancellationNotes, false);
                    }
                    else
                    {
                        // Endorsed candidates skip the notes dialog and go straight to the rank
                        // check.
                        if (!string.Equals(selectedRecord.CrewPersonalRankId, selectedRecord.RankId))
                        {
                            DialogParameters dialogParameters = new DialogParameters()
                            {
                                Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                                CancelButtonContent = "No",
                                OkButtonContent = "Yes",
                                Closed = async (value) =>
                                {
                                    if (Equals(value, true))
                                    {
                                        serviceDetailsToSave.IsCrewRankUpdateRequired = true;
                                    }

                                    await UpdateServiceDetail(selectedRecord, serviceDetailsToSave);
                                }
                            };

                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            await UpdateServiceDetail(selectedRecord, serviceDetailsToSave);
                        }
                    }
                }
                else
                {
                    if (!string.Equals(selectedRecord.CrewPersonalRankId, selectedRecord.RankId))
                    {
                        DialogParameters dialogParameters = new DialogParameters()
                        {
                            Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",
                            Closed = async (value) =>
                            {
                                if (Equals(value, true))
                                {
                                    serviceDetailsToSave.IsCrewRankUpdateRequired = true;
                                }

                                await UpdateServiceDetail(selectedRecord, serviceDetailsToSave);
                            }
                        };

                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        await UpdateServiceDetail(selectedRecord, serviceDetailsToSave);
                    }
                }
            }
        }

        private void AddCancellationNotes(string notes, int? cancelSubStatus)
        {
            // Blank notes, a missing payload or a missing selection end the flow without saving.
            // Otherwise the notes and sub-status are stored, and the same rank prompt as in
            // SaveCrewServiceDetail runs before UpdateServiceDetail.
            if (!string.IsNullOrWhiteSpace(notes) && _serviceDetailsToSave != null && SelectedItem != null)
            {
                _serviceDetailsToSave.RequirementCancelNotes = notes;
                _serviceDetailsToSave.RequirementSubStatus = cancelSubStatus;
                if (!string.Equals(SelectedItem.CrewPersonalRankId, SelectedItem.RankId))
                {
                    DialogParameters dialogParameters = new DialogParameters()
                    {
                        Content = "The crew rank and the berth rank do not match. Would you like to update crew rank?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = async (value) =>
                        {
                            if (Equals(value, true))
                            {
                                _serviceDetailsToSave.IsCrewRankUpdateRequired = true;
                            }

                            await UpdateServiceDetail(SelectedItem, _serviceDetailsToSave);
                        }
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    // Not awaited: the discard lets this void callback start the update and
                    // return.
                    _ = UpdateServiceDetail(SelectedItem, _serviceDetailsToSave);
                }
            }
        }

        /// <summary>
        /// Checks if the record is locked or not.
        /// </summary>
        /// <param name="berthId">The berth identifier.</param>
        /// <param name="crewId">The crew identifier.</param>
        /// <param name="crewServiceId">The crew service identifier.</param>
        /// <returns>If response != null then locked, else not locked.</returns>
        public async Task<bool> CheckRecordIsLockedAsync(string berthId, string crewId, string crewServiceId)
        {
            // Only non-blank ids are added, so the request may carry any subset of the berth, crew
            // and slot lists.
            OptimisedRecordLockRequest lockRequest = new OptimisedRecordLockRequest();

            if (!string.IsNullOrWhiteSpace(berthId))
            {
                lockRequest.BerthIds = new List<string>() { berthId };
            }

            if (!string.IsNullOrWhiteSpace(crewId))
            {
                lockRequest.CrewIds = new List<string>() { crewId };
            }

            if (!string.IsNullOrWhiteSpace(crewServiceId))
            {
                lockRequest.SlotIds = new List<string>() { crewServiceId };
            }

            OptimisedRecordLockResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingWestDataserviceAPI.CheckIfRecordLockedInOptimiser(lockRequest);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Any non-null response counts as locked. AlreadyLocked gets a message naming the
            // record type, planning cell and manager; every other status gets the generic
            // try-later message. A null response, including one from a cancelled call, counts as
            // unlocked.
            if (response != null)
            {
                if (response.RecordLockStatus == OptimiserLockingStatus.AlreadyLocked)
                {
                    string displayAlertMessage = null;
                    if (response.RecordType == OptimiserLockObjectType.Seafarer)
                    {
                        displayAlertMessage = string.Format("Seafarer is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.", response.PlanningCell, response.PlanningCellManager);
                    }
                    else if (response.RecordType == OptimiserLockObjectType.Berth)
                    {
                        displayAlertMessage = string.Format("Berth is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.", response.PlanningCell, response.PlanningCellManager);
                    }
                    else if (response.RecordType == OptimiserLockObjectType.Slot)
                    {
                        displayAlertMessage = string.Format("Slot is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.", response.PlanningCell, response.PlanningCellManager);
                    }

                    VMService.DialogService.Alert(displayAlertMessage);
                }
                else
                {
                    VMService.DialogService.Alert("Please plan this Berth/Slot/Seafarer after sometime as the selected Berth/Slot/Seafarer is currently reviewed by Optimiser engine.");
                }
            }

            return response != null;
        }

        #endregion Commands' Actions

        /// <summary>
        /// Drops the lazily created commands, clears the menu and releases the payload. It then
        /// unsubscribes from IsBusyChanged so the context no longer holds this instance through the
        /// constructor's handler. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _approveCommand = null;
            _disputeCommand = null;
            _addMemoCommand = null;
            _openMemoCommand = null;
            _exportCommand = null;

            if (_crewActions != null)
            {
                // The menu item's own Cleanup runs before the reference is released.
                _crewActions.Cleanup();
                _crewActions = null;
            }

            if (_crewActionContextMenu != null)
            {
                _crewActionContextMenu.Clear();
                _crewActionContextMenu = null;
            }
            if (_serviceDetailsToSave != null)
            {
                _serviceDetailsToSave = null;
            }
            if (NavigationContext != null)
            {
                NavigationContext.IsBusyChanged -= Context_IsBusyChanged;
            }
            base.Cleanup();
        }
    }
}
