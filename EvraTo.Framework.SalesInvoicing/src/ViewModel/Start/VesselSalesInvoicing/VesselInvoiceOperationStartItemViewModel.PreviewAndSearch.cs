/*
 * Part of the vessel sales invoice operations view model: it previews an invoice through a queued
 * print request, decides which invoice commands are enabled, runs the invoice search and builds
 * the status filter menu. Search is the central path. It copies the chosen date range into either
 * the invoice-date or the due-date fields, turns the selected status description back into an enum
 * and sets the extra-column fetch flags. It then hands the request entity to SalesInvoiceList,
 * refreshes it and re-evaluates every command. PreviewInvoiceDocument stores the returned request
 * id in _reportRequestId, and SendRequestMessenger reads that field, so the two must run in that
 * order.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Methods
        /// <summary>
        /// Picks a report from the selected invoice's template type, asks the accounts service to
        /// queue a print of that invoice, and tells the user whether it was queued. It does nothing
        /// when the selection is not exactly one invoice.
        /// </summary>
        private async void PreviewInvoiceDocument()
        {
            ReportLight reportRequest = null;

            // Replaces any token left from an earlier call with a fresh one, which is passed to
            // each awaited service call below.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            try
            {
                // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared
                // on success, on an error alert and on cancellation.
                AddIsBusy();

                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1)
                {
                    // The cast yields null when Parameter is another type; that null then sends
                    // the flow to the error alert at the end.
                    var currentParameter = this.Parameter as AccountingCompanyPreviewWrapperViewModel;


                    // Only the BYVOY and BYVES templates map to a report file. Any other
                    // TemplateId leaves reportRequest null, and the user gets the missing-template
                    // error.
                    if (SalesInvoiceList.SelectedItems.FirstOrDefault().TemplateId == EnumsHelper.GetKeyValue(FNVesINVTemplateType.BYVOY))
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SalesInvoicesByVoyageFilenameVessel.GetKeyValue(), cancellationToken);
                    }
                    else if (SalesInvoiceList.SelectedItems.FirstOrDefault().TemplateId == EnumsHelper.GetKeyValue(FNVesINVTemplateType.BYVES))
                    {
                        reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SalesInvoicesByVesselFilenameVessel.GetKeyValue(), cancellationToken);
                    }

                    if (reportRequest != null && currentParameter != null && SalesInvoiceList.SelectedItems.First() != null)
                    {
                        // The returned id is kept in a field, not a local, because
                        // SendRequestMessenger reads it after this call.
                        _reportRequestId = await VMService.DataService.AccountsServiceCoreAPI.PrintSalesInvoiceRequest(new Contracts.Custom.Accounts.InvoiceDocumentRequest()
                        {
                            InvoiceId = SalesInvoiceList.SelectedItems.First().InvoiceId,
                            Status = SalesInvoiceSearchRequest != null ? SalesInvoiceSearchRequest.Status : SalesInvoiceStatus.AuthorisationPending
                        }, cancellationToken);

                        // An empty or null id means the request was not queued. In that case no
                        // queue message is sent.
                        if (string.IsNullOrEmpty(_reportRequestId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                            // Must follow the assignment of _reportRequestId above, since the
                            // message carries that id.
                            SendRequestMessenger();
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Print template does not exists for selected Invoice.");
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Broadcasts a CustomQueueRequest for the queued report, asking that the downloaded file
        /// be opened and a completion message shown.
        /// </summary>
        private void SendRequestMessenger()
        {
            var customQueueRequestModel = new CustomQueueRequest();

            customQueueRequestModel.RequestId = _reportRequestId;
            customQueueRequestModel.HideDownloadedDocumentOnUI = false;
            customQueueRequestModel.OpenDownloadedFile = true;
            customQueueRequestModel.ShowFileDownloadedMessage = true;

            var currentParameter = this.Parameter as AccountingCompanyPreviewWrapperViewModel;
            // The messages and file name are set only when a parameter exists. Otherwise they keep
            // the CustomQueueRequest defaults.
            if (this.Parameter != null)
            {
                customQueueRequestModel.FailureMessage = string.Format("Failed to generate vessel sales invoice report for coy {0}.", currentParameter.AccountingCompanyId);
                customQueueRequestModel.SuccessMessage = string.Format("Vessel sales invoice report generated successfully for coy {0}.", currentParameter.AccountingCompanyId);
                // The name is the company id, an underscore and a 12-digit local timestamp
                // (yyMMddHHmmss), so repeated prints for one company get distinct names down to
                // the second.
                customQueueRequestModel.ShortFileName = currentParameter.AccountingCompanyId + "_" + DateTime.Now.ToString("yyMMddHHmmss");
            }

            // Tagged with this view's NavigationContext.ID and ChangeTypes.Delivered, so receivers
            // can match the message to this view.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequestModel, ChangeTypes.Delivered, NavigationContext.ID));
        }

        /// <summary>
        /// Uses the same condition as the guard inside PreviewInvoiceDocument, so the command is
        /// disabled whenever the method would do nothing.
        /// </summary>
        private bool CanPreviewInvoiceDocument()
        {
            return (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1);
        }

        /// <summary>
        /// Date editing works on one or more selected invoices but needs a loaded entity that is
        /// not inactive.
        /// </summary>
        private bool CanEditDate()
        { return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive; }

        /// <summary>
        /// Memo creation has the same entity checks as date editing but needs exactly one selected
        /// invoice.
        /// </summary>
        private bool CanCreateMemo()
        { return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && _parameterValue != null && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive; }

        private void EditDateAction()
        {
            // Passes the ids of all selected invoices, so a single dialog edits them together.
            VMService.ModuleNavigationService.SalesInvoicing.VesselEditDateDialog(NavigationContext, SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList(), "Invoice Operations");
        }

        private bool CanShowInvoiceSummary()
        { return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1; }

        /// <summary>
        /// Opens the details dialog for the single selected invoice after setting a few flags on
        /// it.
        /// </summary>
        private void ShowInvoiceSummary()
        {
            var currentParameter = this.Parameter as AccountingCompanyPreviewWrapperViewModel;

            // The conditions are checked again here because the method also needs the parameter
            // for the base currency.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount == 1 && currentParameter != null)
            {
                SalesInvoiceList.SelectedItems.First().IsVessel = true;
                SalesInvoiceList.SelectedItems.First().FunctionalCurrency = currentParameter.BaseCurrency;
                // The invoice is flagged as a master invoice only when the current status filter
                // is MasterInvoices.
                SalesInvoiceList.SelectedItems.First().IsMasterInvoice = (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.MasterInvoices);

                // The dialog receives the invoice object itself under the key "SelectedInvoices",
                // so the flags set above travel with it.
                var dialogParam = new Dictionary<string, object>()
                {
                    {"SelectedInvoices", SalesInvoiceList.SelectedItems.First() }
                };

                VMService.ModuleNavigationService.SalesInvoicing.SalesInvoiceDetailsDialog(NavigationContext, dialogParam);
            }
        }

        private bool CanEnableCreateAPInvoice()
        {
            // Enabled when at least one selected invoice has APEnable set to CanEnableAP; other
            // selected invoices do not block it.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0 && _parameterValue != null && _parameterValue.Entity != null && !_parameterValue.Entity.IsInactive && SalesInvoiceList.SelectedItems.Any(x => x.APEnable == APEnableEnum.CanEnableAP);
        }

        private async void EnableCreateAPInvoice()
        {
            // Checked again because the method can be reached without the command's own check.
            if (CanEnableCreateAPInvoice())
            {
                // Awaited before Search, so the refreshed list shows the updated attribute.
                await UpdateInvoiceAttribute(TemporaryInvoiceHeaderAttribute.EnableAPForReprocessing);
                Search();
            }
        }

        /// <summary>
        /// Needs at least one selected invoice.
        /// </summary>
        private bool CanExportSelectedInvoices()
        {
            return (SalesInvoiceList != null && SalesInvoiceList.SelectedItemCount > 0);
        }

        private void ExportSelectedInvoices()
        {
        }

        /// <summary>
        /// Makes every invoice command re-query its can-execute predicate after the selection or
        /// filter changes. Each command is null-checked because it may not have been created yet.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (EditInvoiceCommand != null) { EditInvoiceCommand.RaiseCanExecuteChanged(); }
            if (DeleteInvoiceCommand != null) { DeleteInvoiceCommand.RaiseCanExecuteChanged(); }
            if (RequestApprovalCommand != null) { RequestApprovalCommand.RaiseCanExecuteChanged(); }
            if (IssueCommand != null) { IssueCommand.RaiseCanExecuteChanged(); }
            if (ApproveCommand != null) { ApproveCommand.RaiseCanExecuteChanged(); }
            if (DisapproveInvoiceCommand != null) { DisapproveInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CopyInvoiceCommand != null) { CopyInvoiceCommand.RaiseCanExecuteChanged(); }
            if (AttachToEmailCommand != null) { AttachToEmailCommand.RaiseCanExecuteChanged(); }
            if (PreviewInvoiceCommand != null) { PreviewInvoiceCommand.RaiseCanExecuteChanged(); }
            if (InvoiceSummaryCommand != null) { InvoiceSummaryCommand.RaiseCanExecuteChanged(); }
            if (EditDateCommand != null) { _editDateCommand.RaiseCanExecuteChanged(); }
            if (CreateMemoCommand != null) { _createMemoCommand.RaiseCanExecuteChanged(); }
            if (EnableCreateAPInvoiceCommand != null) { EnableCreateAPInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CreateInvoiceCommand != null) { CreateInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CreateMasterInvoiceCommand != null) { CreateMasterInvoiceCommand.RaiseCanExecuteChanged(); }
            if (CreateCreditInvoiceCommand != null) { CreateCreditInvoiceCommand.RaiseCanExecuteChanged(); }
            if (BatchProcessingCommand != null) { BatchProcessingCommand.RaiseCanExecuteChanged(); }
            if (DownloadDocumentsCommand != null) { DownloadDocumentsCommand.RaiseCanExecuteChanged(); }
            if (ExportCommand != null) { ExportCommand.RaiseCanExecuteChanged(); }
            if (ReverseInvoiceCommand != null) { ReverseInvoiceCommand.RaiseCanExecuteChanged(); }
            if (ShowAttachmentsCommand != null) { ShowAttachmentsCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Copies each additional-column choice into the matching fetch flag on the search request.
        /// Settings for other columns are ignored, and if a column appears twice the last setting
        /// wins.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (SalesInvoiceSearchRequest.AdditionalColumnsWrapper != null && SalesInvoiceSearchRequest.AdditionalColumnsWrapper.Any())
            {
                foreach (var setting in SalesInvoiceSearchRequest.AdditionalColumnsWrapper)
                {
                    if (setting.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.ManagementType)
                    {
                        SalesInvoiceSearchRequest.FetchManagementType = setting.IsSelected;
                    }
                    else if (setting.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.Owner)
                    {
                        SalesInvoiceSearchRequest.FetchOwner = setting.IsSelected;
                    }
                    else if (setting.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.ResponsibleOffice)
                    {
                        SalesInvoiceSearchRequest.FetchResponsibleOffice = setting.IsSelected;
                    }
                    else if (setting.AdditionalColumn == SalesInvoiceListAdditionalColumnsEnum.Vessel)
                    {
                        SalesInvoiceSearchRequest.FetchVessel = setting.IsSelected;
                    }
                }
            }
            else
            {
                // A null or empty column list turns all four optional columns off.
                SalesInvoiceSearchRequest.FetchManagementType = false;
                SalesInvoiceSearchRequest.FetchOwner = false;
                SalesInvoiceSearchRequest.FetchResponsibleOffice = false;
                SalesInvoiceSearchRequest.FetchVessel = false;
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Search is always allowed; its checks happen inside Search.
        /// </summary>
        private bool CanSearch()
        { return true; }

        private void Search()
        {
            // When the request is missing or fails validation, the list is left as it is, but the
            // context menu and ShowReasonColumn are still refreshed below.
            if (SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.Validate())
            {
                // The single FromDate/ToDate range goes into one pair of fields and the other pair
                // is cleared, so a range from an earlier search cannot filter too. Example: with
                // IsSearchByInvoiceDate true, FromDate and ToDate become FromInvoiceDate and
                // ToInvoiceDate, and both due dates become null.
                if (SalesInvoiceSearchRequest.DateParameterEnableFlag)
                {
                    if (_salesInvoiceSearchRequest.IsSearchByInvoiceDate)
                    {
                        SalesInvoiceSearchRequest.FromInvoiceDate = _salesInvoiceSearchRequest.FromDate;
                        SalesInvoiceSearchRequest.ToInvoiceDate = _salesInvoiceSearchRequest.ToDate;
                        SalesInvoiceSearchRequest.FromDueDate = null;
                        SalesInvoiceSearchRequest.ToDueDate = null;
                    }
                    else
                    {
                        SalesInvoiceSearchRequest.FromDueDate = _salesInvoiceSearchRequest.FromDate;
                        SalesInvoiceSearchRequest.ToDueDate = _salesInvoiceSearchRequest.ToDate;
                        SalesInvoiceSearchRequest.FromInvoiceDate = null;
                        SalesInvoiceSearchRequest.ToInvoiceDate = null;
                    }
                }
                else
                {
                    // With date filtering off, all four date bounds are cleared.
                    SalesInvoiceSearchRequest.FromDueDate = null;
                    SalesInvoiceSearchRequest.ToDueDate = null;
                    SalesInvoiceSearchRequest.FromInvoiceDate = null;
                    SalesInvoiceSearchRequest.ToInvoiceDate = null;
                }

                {
                    // The status is found by matching the selected description to an enum member
                    // name, then parsing that name. Enum.Parse throws if the name is not a
                    // SalesInvoiceStatus member.
                    SalesInvoiceSearchRequest.Status = (SalesInvoiceStatus)Enum.Parse(typeof(SalesInvoiceStatus), EnumsHelper.GetEnumItemFromDescription(typeof(SalesInvoiceStatus), SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription));
                }
                // Remembers the status this search used.
                _selectedInvoiceType = SalesInvoiceSearchRequest.Status;

                // Must run before the list gets the request entity, so the refresh fetches the
                // selected columns.
                SetColumnVisibility();
                if (SalesInvoiceList != null)
                {
                    SalesInvoiceList.SearchRequest = SalesInvoiceSearchRequest.Entity;
                    SalesInvoiceList.Refresh();
                }
                // The set of enabled commands can change with the new status and the refreshed
                // list.
                RaiseCommandChanges();
            }
            InitialiseContextMenu();
            RaisePropertyChanged(() => ShowReasonColumn);
        }
        #endregion

        /// <summary>
        /// Rebuilds the "Vessel Invoice Status" menu with one toggle for each of six statuses. Each
        /// toggle runs its own search command, and a toggle is checked only when its description
        /// equals the selected status description.
        /// </summary>
        private void GetStatusActions()
        {
            var items = new List<MenuItemToggleButton>();
            if (InvoicingActions != null)
            {
                // Empties the existing group's items before the group is replaced below.
                InvoicingActions.Items.Clear();
            }
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Draft), "DraftVouchersGeometry", new RelayCommand(DraftSearch)) { DisplaySize = DisplaySize.Expanded, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Draft)) });
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.AuthorisationPending), "AuthorisationPendingGeometry", new RelayCommand(AwaitingApprovalSearch)) { DisplaySize = DisplaySize.Expanded, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.AuthorisationPending)) });
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Approved), "CheckGeometry", new RelayCommand(ApprovedSearch)) { DisplaySize = DisplaySize.Expanded, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Approved)) });
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Issued), "IssueInvoiceGeometry", new RelayCommand(IssuedSearch)) { DisplaySize = DisplaySize.Expanded, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Issued)) });
            // Only the Rejected toggle sets EllipseSize to 24.
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Rejected), "CloseGeometry", new RelayCommand(RejectedSearch)) { DisplaySize = DisplaySize.Expanded, EllipseSize = 24, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Rejected)) });
            items.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.MasterInvoices), "CreateInvoiceGeometry", new RelayCommand(MasterSearch)) { DisplaySize = DisplaySize.Expanded, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.MasterInvoices)) });
            // A new group is created and assigned, then filled, so bindings see a fresh
            // InvoicingActions instance.
            InvoicingActions = new MenuItemGroup("Vessel Invoice Status");
            InvoicingActions.Items.AddRange(items);
        }
    }
}
