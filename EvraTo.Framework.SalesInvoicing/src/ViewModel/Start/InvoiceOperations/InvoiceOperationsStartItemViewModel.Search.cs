/*
 * Drives the search side of the sales-invoice start view. Each status toggle button stores its
 * status description and reruns the search. The search turns that description into a status, maps
 * the shared from/to dates onto either invoice-date or due-date filters, and hands the request to
 * the invoice list for a refresh. It then reloads the status counts and rebuilds the toggle menu.
 * Other handlers open memo dialogs for the selected invoices, download and open an issued
 * document, show the side details view, and decide whether reversal or credit-note creation is
 * allowed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.ShipSure;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Copies the document count from an updated invoice onto the matching row among the
        /// selected items, then clears that row's dirty flag. If the invoice is null or not
        /// currently selected, nothing changes.
        /// </summary>
        public void RefreshDocumentCountOnUI(Contracts.Custom.Accounts.SalesInvoiceDetail invoice)
        {
            if (invoice != null && SalesInvoiceList.SelectedItems.Where(x => x.InvoiceId == invoice.InvoiceId).Any())
            {
                // The Any check above guarantees a match here. If the same InvoiceId is selected
                // twice, only the first row is updated.
                SalesInvoiceList.SelectedItems.Where(x => x.InvoiceId == invoice.InvoiceId).FirstOrDefault().DocumentCount = invoice.DocumentCount;
                SalesInvoiceList.SelectedItems.Where(x => x.InvoiceId == invoice.InvoiceId).FirstOrDefault().ClearIsDirty();
            }
        }

        /// <summary>
        /// Runs the search only when a request exists and validates. The context menu and the
        /// ShowReasonColumn notification below are refreshed even when validation fails.
        /// </summary>
        private async void Search()
        {
            if (SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.Validate())
            {
                // The selection holds a display description, so it is mapped back to the enum
                // member name and parsed into the status used below.
                SalesInvoiceSearchRequest.Status = (SalesInvoiceStatus)Enum.Parse(typeof(SalesInvoiceStatus), EnumsHelper.GetEnumItemFromDescription(typeof(SalesInvoiceStatus), SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription));
                if (SalesInvoiceSearchRequest.DateParameterEnableFlag)
                {
                    // Only an Issued search with IsSearchByInvoiceDate not true filters by due
                    // date. For example, Issued with the flag false sends FromDate/ToDate as
                    // FromDueDate/ToDueDate, while Draft with the flag false still sends them as
                    // invoice dates.
                    if (SalesInvoiceSearchRequest.IsSearchByInvoiceDate == true || (SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.Issued))
                    {
                        SalesInvoiceSearchRequest.FromInvoiceDate = _salesInvoiceSearchRequest.FromDate;
                        SalesInvoiceSearchRequest.ToInvoiceDate = _salesInvoiceSearchRequest.ToDate;
                        // The other pair is cleared so only one date range ever reaches the
                        // request.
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
                    // With the date parameters disabled, all four bounds are cleared and no date
                    // filter is sent.
                    SalesInvoiceSearchRequest.FromDueDate = null;
                    SalesInvoiceSearchRequest.ToDueDate = null;
                    SalesInvoiceSearchRequest.FromInvoiceDate = null;
                    SalesInvoiceSearchRequest.ToInvoiceDate = null;
                }
                // Remembers the status of the last run search, which stays fixed even if the
                // description selection changes later.
                _selectedInvoiceType = SalesInvoiceSearchRequest.Status;
                SalesInvoiceSearchRequest.SetFetchAdditionalColumnData();
                if (SalesInvoiceList != null)
                {
                    // The list receives the request's Entity and is refreshed; with no list, only
                    // counts and menu are updated.
                    SalesInvoiceList.SearchRequest = SalesInvoiceSearchRequest.Entity;
                    SalesInvoiceList.Refresh();
                }
                RaiseCommandChanges();
                // The counts are awaited before GetStatusActions, so the Awaiting Approval button
                // is built with the freshly loaded AwaitingApprovalCount.
                await GetSalesInvoicingStatusCount(GetCurrentCancellationToken());
                GetStatusActions();
            }
            InitialiseContextMenu();
            RaisePropertyChanged(() => ShowReasonColumn);
        }

        /// <summary>
        /// Rebuilds the status menu as seven toggle buttons in a fixed order. A button is checked
        /// when its description equals the selected status description, and only Awaiting Approval
        /// shows a count. Old items are cleared and the group is then replaced by a new one.
        /// </summary>
        private void GetStatusActions()
        {
            var menuLevel1 = new List<MenuItemToggleButton>();

            if (InvoicingActions != null)
            {
                InvoicingActions.Items.Clear();
            }

            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Draft), "DraftVouchersGeometry", new RelayCommand(DraftSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Draft)) });
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.DraftCreditNote), "DraftVouchersGeometry", new RelayCommand(DraftCreditNoteSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.DraftCreditNote)) });
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.AwaitingApproval), "AuthorisationPendingGeometry", new RelayCommand(AwaitingApprovalSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.AwaitingApproval)), ShowCount = true, Count = AwaitingApprovalCount });
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Approved), "CheckGeometry", new RelayCommand(ApprovedSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Approved)) });
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Issued), "IssueInvoiceGeometry", new RelayCommand(IssuedSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Issued)) });
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Rejected), "CloseGeometry", new RelayCommand(RejectedSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Rejected)) });
            // The Process button is wired to MasterSearch rather than a plain status search.
            menuLevel1.Add(new MenuItemToggleButton(EnumsHelper.GetDescription(SalesInvoiceStatus.Process), "CreateInvoiceGeometry", new RelayCommand(MasterSearch)) { DisplaySize = DisplaySize.Compact, IsChecked = Convert.ToBoolean(SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription == EnumsHelper.GetDescription(SalesInvoiceStatus.Process)) });
            InvoicingActions = new MenuItemGroup("Invoice Status");
            InvoicingActions.Items.AddRange(menuLevel1);
        }

        private void ResetNotRequiredMenuItem(SalesInvoiceStatus requiredMenuItem)
        {
            // Unchecks every button whose label differs from the chosen status's description; the
            // matching button is left as it is.
            InvoicingActions.Items.Where(x => x.Label != EnumsHelper.GetDescription(requiredMenuItem)).ToList().ForEach(x => x.IsChecked = false);
        }

        /// <summary>
        /// Each status handler follows the same order: clear the master flag, uncheck the other
        /// buttons, then search with that status's description.
        /// </summary>
        private void AwaitingApprovalSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.AwaitingApproval);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.AwaitingApproval));
        }

        private void ApprovedSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Approved);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.Approved));
        }

        private void DraftSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Draft);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.Draft));
        }

        private void DraftCreditNoteSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.DraftCreditNote);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.DraftCreditNote));
        }

        private void IssuedSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Issued);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.Issued));
        }
        private void MasterSearch()
        {
            // Unlike the other handlers, Process sets the master flag. When both column wrappers
            // exist, it also clears every additional-column choice and fetch flag before
            // searching, so SetFetchAdditionalColumnData starts from nothing selected.
            _isMasterSelected = true;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Process);
            if (SalesInvoiceSearchRequest != null && AdditionalColumnsWrapper != null && SalesInvoiceSearchRequest != null && SalesInvoiceSearchRequest.AdditionalColumnsWrapper != null)
            {
                SalesInvoiceSearchRequest.AdditionalColumnsWrapper.Clear();
                AdditionalColumnsWrapper.ToList().ForEach(x => { x.IsSelected = false; });
                AdditionalColumnsWrapper.SelectedItemCount = 0;
                SalesInvoiceSearchRequest.FetchEffectiveClient = false;
                SalesInvoiceSearchRequest.FetchManagementType = false;
                SalesInvoiceSearchRequest.FetchOwner = false;
                SalesInvoiceSearchRequest.FetchResponsibleOffice = false;
                SalesInvoiceSearchRequest.FetchVessel = false;
                SalesInvoiceSearchRequest.FetchServicePeriodFromDate = false;
            }
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.Process));
        }

        private void RejectedSearch()
        {
            _isMasterSelected = false;
            ResetNotRequiredMenuItem(SalesInvoiceStatus.Rejected);
            SetSearch(EnumsHelper.GetDescription(SalesInvoiceStatus.Rejected));
        }

        /// <summary>
        /// Search reads the status from this description, so it must be set before the call; Search
        /// then rebuilds the menu from it.
        /// </summary>
        private void SetSearch(string invStatus)
        {
            SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription = invStatus;
            Search();
        }

        /// <summary>
        /// Only makes the side details view visible; nothing happens when it is null.
        /// </summary>
        private void ShowAttachments()
        {
            if (SideDetailsView != null)
            {
                SideDetailsView.IsVisible = true;
            }
        }

        /// <summary>
        /// Opens a memo dialog for the current selection. With exactly one row, the choice of
        /// dialog depends on the status of the last search: Issued uses the common entity-invoice
        /// memo dialog and any other status uses the sales memo dialog. Any other count up to 20,
        /// including zero, passes the list of invoice ids; 21 or more shows a warning instead.
        /// </summary>
        private void CreateMemo()
        {
            if (SalesInvoiceList != null)
            {
                if (SalesInvoiceList.SelectedItems.Count() == 1)
                {
                    var sinv = SalesInvoiceList.SelectedItems.FirstOrDefault();
                    if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued)
                    {
                        EntityInvoiceHeader invHeader = new EntityInvoiceHeader();
                        invHeader.AccountingCompanyID = sinv.AccountingCompanyId;
                        invHeader.VoucherNumber = sinv.VoucherNumber;
                        invHeader.InvoiceHeaderId = sinv.ARInvoiceHeaderId;
                        // The customer's id, email and name are placed in the header's supplier
                        // fields, and InvoiceOrigin is set to "R".
                        invHeader.SupplierId = sinv.CustomerId;
                        invHeader.SupplierEMail = sinv.SupEMail;
                        invHeader.SupplierName = sinv.CustomerName;
                        invHeader.InvoiceOrigin = "R";
                        VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, invHeader);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.SalesInvoicing.CreateEntitySalesMemoDialog(NavigationContext, sinv.InvoiceId);
                    }
                }
                else
                {
                    if (SalesInvoiceList.SelectedItems.Count() <= 20)
                    {
                        VMService.ModuleNavigationService.SalesInvoicing.CreateEntitySalesMemoDialog(NavigationContext, SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList());
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum 20 invoices can be selected for creating memo.");
                    }
                }
            }
        }
        /// <summary>
        /// Resets the request to its defaults and reruns the search, which also rebuilds the menu
        /// from the reset description.
        /// </summary>
        private void ClearRequest()
        {
            SalesInvoiceSearchRequest.SetDefaultParamters();
            Search();
        }
        /// <summary>
        /// Acts only when the row has a document id or an entity id. The current token is released
        /// and the download runs under the token returned afterwards. The busy counter is always
        /// removed in finally.
        /// </summary>
        private async void ShowIssuedDocument(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            if (salesInvoiceSelected != null && (!string.IsNullOrEmpty(salesInvoiceSelected.InvoiceDocumentId) || !string.IsNullOrEmpty(salesInvoiceSelected.DocumentEttId)))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();

                ProgressIndicator progress = new ProgressIndicator();
                string path = null;
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = salesInvoiceSelected.DocumentEttId,
                        IndId = salesInvoiceSelected.InvoiceDocumentId
                    }, null, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // The downloaded file's path is handed to Process.Start, which opens it
                    // outside the application.
                    System.Diagnostics.Process.Start(path);
                }

            }
        }

        /// <summary>
        /// Makes the clicked row the list's current item, then shows the side details view if it
        /// exists.
        /// </summary>
        private void ShowDocumentList(SalesInvoiceSearchDetailViewModel salesInvoiceSelected)
        {
            SalesInvoiceList.SelectedItem = salesInvoiceSelected;
            if (SideDetailsView != null)
            {
                SideDetailsView.IsVisible = true;
            }
        }

        /// <summary>
        /// True only when exactly one row is selected. A non-credit invoice also needs a
        /// non-negative Amount and the first security key's permission; a credit invoice needs only
        /// the second key's permission. For example, one non-credit invoice with Amount -50 gives
        /// false whatever the permission.
        /// </summary>
        private bool CanCreateReverseAndCreditNote()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
            {
                if (!SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice)
                    return SalesInvoiceList.SelectedItems.FirstOrDefault().Amount >= 0 && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "00AA152F-44C8-4661-BC1D-636AF9822122").Permission;
                else
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "63ABF7BD-20F4-4187-A317-0A27DAA064B2").Permission;
            }
            else
            {
                return false;
            }
        }
    }
}
