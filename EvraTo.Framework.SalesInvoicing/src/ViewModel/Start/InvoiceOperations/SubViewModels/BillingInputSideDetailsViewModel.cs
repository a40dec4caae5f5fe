/*
 * Drives the side panel for a sales invoice customer's billing input lines: it loads the lines,
 * validates a selection and sends it to the finance API to start HOB invoice generation or HOB
 * report recalculation, manages supporting documents, and exports HOB reports. Refresh stores the
 * selected customer response, builds the paged request and a
 * BillingInputsInvBillsCollectionViewModel whose selection callback re-raises every command's
 * CanExecute. Most actions read the current selection from BillingLinesList and then refresh it
 * and invoke the refresh callback passed to the constructor. Two messenger registrations made in
 * the constructor refresh the lines when outside code reports changes; Cleanup releases them
 * together with the collections, requests and cached commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// This class contains properties that a BillingInputSideDetailsView can data bind to.
    ///
    /// </summary>
    public class BillingInputSideDetailsViewModel : BaseDetailsViewModel<BillInputsSalesInvResponseViewModel>
    {
        /// <summary>
        /// HVS id of the line whose documents were last loaded by GetDocuments; ViewAttachedFile
        /// uses it to request the crew details report for the synthetic report entry.
        /// </summary>
        private string _hvsId;
        /// <summary>
        /// Distinct non-blank HVS ids of the lines chosen by the last ExportHOBReport call, one
        /// report request per id.
        /// </summary>
        private List<string> _distinctHVSIds;
        private SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private BillingInputsInvBillsCollectionViewModel _billingLinesList;
        private bool _isFetchHOBRank;
        private bool _isFetchHOBCategory;
        private bool _isFetchHOBNationality;
        private bool _IsFetchServiceType;
        /// <summary>
        /// Request built by Refresh for the current customer; CanOpenAuxAndTaxCode needs it,
        /// TaxCode passes it on, and CleanRequest clears it.
        /// </summary>
        private RNRAndHOBDetailsPagedRequest _rNRHOBRequest;
        /// <summary>
        /// Source company id (CoyId) of the current customer response, set by Refresh and sent to
        /// the home server check, the batch request and the attachment dialogs.
        /// </summary>
        private string _accountingCompanyId;
        private string _hbiId;
        private string _invoiceType;
        /// <summary>
        /// Last request built by GetAuxCodeRequest; it is returned again when no new one can be
        /// built.
        /// </summary>
        private CompleteAuxCodeRequest _auxRequest;
        /// <summary>
        /// Customer response given to the last Refresh with a non-null entity; its customer ids
        /// feed the batch request and a set ScheduleDate blocks both generation and recalculation.
        /// </summary>
        private BillInputsSalesInvResponseViewModel _billingInputsResponse;
        private AddAttachmentEditableCollectionViewModel _docList;
        private bool _isHOBBatchProcessed;
        /// <summary>
        /// Callback from the owning view model, run after a batch process or recalculation succeeds
        /// so the outer data reloads too; Cleanup sets it to null.
        /// </summary>
        private Action _refreshSideData;

        /// <summary>
        /// Gets / Sets AdditionalColumnsWrapper
        /// </summary>
        public SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        /// <summary>
        /// Gets / Sets BillingLinesList
        /// </summary>
        public BillingInputsInvBillsCollectionViewModel BillingLinesList
        {
            get { return _billingLinesList; }
            set
            {
                Set(() => BillingLinesList, ref _billingLinesList, value);
            }
        }

        /// <summary>
        /// Gets / Sets IsFetchHOBRank
        /// </summary>
        public bool IsFetchHOBRank
        {
            // The four IsFetch flags mirror the checked state of the matching entries in
            // AdditionalColumnsWrapper and are only written by SetFetchAdditionalColumnData.
            get { return _isFetchHOBRank; }
            set
            {
                Set(() => IsFetchHOBRank, ref _isFetchHOBRank, value);
            }
        }

        /// <summary>
        /// Gets / Sets IsFetchHOBCategory
        /// </summary>
        public bool IsFetchHOBCategory
        {
            get { return _isFetchHOBCategory; }
            set
            {
                Set(() => IsFetchHOBCategory, ref _isFetchHOBCategory, value);
            }
        }

        /// <summary>
        /// Gets / Sets IsFetchHOBNationality
        /// </summary>
        public bool IsFetchHOBNationality
        {
            get { return _isFetchHOBNationality; }
            set
            {
                Set(() => IsFetchHOBNationality, ref _isFetchHOBNationality, value);
            }
        }

        /// <summary>
        /// Gets / Sets IsFetchServiceType
        /// </summary>
        public bool IsFetchServiceType
        {
            get { return _IsFetchServiceType; }
            set
            {
                Set(() => IsFetchServiceType, ref _IsFetchServiceType, value);
            }
        }

        /// <summary>
        /// Gets / Sets DocList
        /// </summary>
        public AddAttachmentEditableCollectionViewModel DocList
        {
            get { return _docList; }
            set
            {
                Set(() => DocList, ref _docList, value);
            }
        }

        /// <summary>
        /// Gets / Sets IsHOBBatchProcessed
        /// </summary>
        public bool IsHOBBatchProcessed
        {
            // Result of the last GetGenerateInvForSplitRNR call; true selects the success alert
            // and the refreshes in OnGenerateSalesInvoice.
            get { return _isHOBBatchProcessed; }
            set
            {
                Set(() => IsHOBBatchProcessed, ref _isHOBBatchProcessed, value);
            }
        }

        #region Commands

        /// <summary>
        /// Each command is created on first access and cached in its field; Cleanup sets the fields
        /// to null, so a later access builds a fresh command, and RaiseCommandChanges skips
        /// commands that were never built.
        /// </summary>
        private RelayCommand _generateSalesInvoiceCommand;
        /// <summary>
        /// Gets GenerateSalesInvoiceCommand
        /// </summary>
        public RelayCommand GenerateSalesInvoiceCommand
        {
            get
            {
                return _generateSalesInvoiceCommand
                    ?? (_generateSalesInvoiceCommand = new RelayCommand(OnGenerateSalesInvoice, CanGenerateSalesInvoice));
            }
        }

        private RelayCommand _recalculateCommand;
        /// <summary>
        /// Gets RecalculateCommand
        /// </summary>
        public RelayCommand RecalculateCommand
        {
            get
            {
                return _recalculateCommand
                    ?? (_recalculateCommand = new RelayCommand(RecalculateHob, CanRecalculateHob));
            }
        }

        private RelayCommand _generateSalesInvoiceWithTaxCommand;
        /// <summary>
        /// Gets GenerateSalesInvoiceWithTaxCommand
        /// </summary>
        public RelayCommand GenerateSalesInvoiceWithTaxCommand
        {
            get
            {
                return _generateSalesInvoiceWithTaxCommand
                    ?? (_generateSalesInvoiceWithTaxCommand = new RelayCommand(OnGenerateSalesInvoiceWithTax, CanGenerateSalesInvoiceWithTax));
            }
        }

        /// <summary>
        /// Bound to the check boxes of the additional column list; the clicked wrapper arrives as
        /// an object parameter and the command has no CanExecute check.
        /// </summary>
        private RelayCommand<object> _additionalColumnCheckUnchecked;
        /// <summary>
        /// Gets AdditionalColumnCheckUnchecked
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked
                    ?? (_additionalColumnCheckUnchecked = new RelayCommand<object>(SetFetchAdditionalColumnData));
            }
        }

        private RelayCommand _showDocumentListCommand;
        /// <summary>
        /// Gets ShowDocumentListCommand
        /// </summary>
        public RelayCommand ShowDocumentListCommand
        {
            get
            {
                return _showDocumentListCommand
                    ?? (_showDocumentListCommand = new RelayCommand(AddAttachments, CanAddAttachments));
            }
        }

        private RelayCommand _delDocumentListCommand;
        /// <summary>
        /// Gets DelDocumentListCommand
        /// </summary>
        public RelayCommand DelDocumentListCommand
        {
            get
            {
                return _delDocumentListCommand
                    ?? (_delDocumentListCommand = new RelayCommand(DelAttachments, CanDelAttachments));
            }
        }

        /// <summary>
        /// Receives the grid itself as the command parameter, so clearing works on whichever grid
        /// the view binds it from.
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;
        /// <summary>
        /// Gets ClearFilterCommand
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand
                    ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand _showAdditionalDetailsCommand;
        /// <summary>
        /// Gets ShowAdditionalDetailsCommand
        /// </summary>
        public RelayCommand ShowAdditionalDetailsCommand
        {
            get
            {
                return _showAdditionalDetailsCommand
                    ?? (_showAdditionalDetailsCommand = new RelayCommand(ShowAdditionalDetails));
            }
        }

        private RelayCommand _taxCodeCommand;
        /// <summary>
        /// Gets TaxCodeCommand
        /// </summary>
        public RelayCommand TaxCodeCommand
        {
            // The tax code and aux code commands share CanOpenAuxAndTaxCode, so both become
            // available only after Refresh has stored a request and a response.
            get
            {
                return _taxCodeCommand
                    ?? (_taxCodeCommand = new RelayCommand(TaxCode, CanOpenAuxAndTaxCode));
            }
        }

        private RelayCommand _completeAuxCodeCommand;
        /// <summary>
        /// Gets CompleteAuxCodeCommand
        /// </summary>
        public RelayCommand CompleteAuxCodeCommand
        {
            get
            {
                return _completeAuxCodeCommand
                    ?? (_completeAuxCodeCommand = new RelayCommand(CompleteAuxCode, CanOpenAuxAndTaxCode));
            }
        }

        private RelayCommand<SalesInvoicingSupportingDocumentWrapper> _viewFileCommand;
        /// <summary>
        /// Gets the ViewFileCommand
        /// </summary> 
        public RelayCommand<SalesInvoicingSupportingDocumentWrapper> ViewFileCommand
        {
            get
            {
                return _viewFileCommand
                   ?? (_viewFileCommand = new RelayCommand<SalesInvoicingSupportingDocumentWrapper>(ViewAttachedFile));
            }
        }

        private RelayCommand<BillingInputsInvBillLinesResponseViewModel> _getDocumentsCommand;
        /// <summary>
        /// Gets GetDocumentsCommand
        /// </summary>
        public RelayCommand<BillingInputsInvBillLinesResponseViewModel> GetDocumentsCommand
        {
            get
            {
                return _getDocumentsCommand
                    ?? (_getDocumentsCommand = new RelayCommand<BillingInputsInvBillLinesResponseViewModel>(GetDocuments));
            }
        }

        private RelayCommand _exportToExcelCommand;
        /// <summary>
        /// Gets ExportToExcelCommand
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand
                    ?? (_exportToExcelCommand = new RelayCommand(ExportHOBReport));
            }
        }

        #endregion Commands

        /// <summary>
        /// Initializes a new instance of the BillingInputSideDetailsViewModel class.
        /// </summary>
        public BillingInputSideDetailsViewModel(INavigationContext context, bool isDetailVisible, Action refreshData)
            : base(context)
        {
            // The detail section starts shown or hidden as the caller chooses;
            // ShowAdditionalDetails toggles it afterwards.
            this.IsVisible = isDetailVisible;
            // One wrapper per value of the additional column enum, all unchecked, so every
            // optional column starts off and SetFetchAdditionalColumnData can toggle each one.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntityHOBBillingInputLinesAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntityHOBBillingInputLineAdditionalColumnEnum>()
                                                                                            .Select(x => new EntityHOBBillingInputLinesAdditionalColumnsWrapper
                                                                                            {
                                                                                                IsSelected = false,
                                                                                                AdditionalColumn = x
                                                                                            }).ToList());
            _refreshSideData = refreshData;
            // Both registrations refresh the billing lines: the first only for collection messages
            // sent with this exact token, the second for any supporting document change. Cleanup
            // must unregister them with the same type, token and handler.
            Messenger.Default.Register<BillingInputsInvBillsCollectionViewModel>(this, "Add tax code token", OnBillingListUpdated);
            Messenger.Default.Register<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, DocumentUpdated);
        }

        #region Filter Commands

        private bool CanClearFilters(VGridView arg)
        {
            return true;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // A null grid or missing filter collection is ignored.
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while each column clears its filter, so the grid is
                // not notified once per column but once on resume.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Enabled only while at least one billing line is selected; the detailed rules are checked
        /// later by Validate.
        /// </summary>
        private bool CanGenerateSalesInvoice() => BillingLinesList != null && BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Count() > 0;

        private async void OnGenerateSalesInvoice()
        {
            // The home server check receives the accounting company id wrapped as the Description
            // of a single lookup entry.
            var request = new List<EvraTo.Framework.Common.Model.APILookup> { new EvraTo.Framework.Common.Model.APILookup
                                                                                     { Description = _accountingCompanyId}};
            UpdateResponse<string> serverCheck = null;
            // Validate returns true when a rule fails and it has already shown an alert, so the
            // invoice request is built only when it returns false.
            if (!Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    serverCheck = await VMService.DataService.SSFinanceAPI.ValidateHomeServer(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy state is released here only when the check failed or was cancelled;
                    // a successful check keeps it until the success branch below releases it, so
                    // each AddIsBusy is matched by one RemoveIsBusy.
                    if (serverCheck == null || !string.IsNullOrEmpty(serverCheck.Result))
                    {
                        RemoveIsBusy();
                    }
                }

                // An empty or null Result means the company is mapped to the user's home server. A
                // cancelled call leaves serverCheck null and falls through to the not-mapped
                // alert.
                if (serverCheck != null && string.IsNullOrEmpty(serverCheck.Result))
                {
                    RemoveIsBusy();

                    // A new token is taken for the batch call so it is cancelled independently of
                    // the finished server check.
                    ReleaseCurrentCancelationToken();
                    var token2 = GetCurrentCancellationToken();
                    GenerateInvForSplitRNRRequest hOBBatchProcReq = new GenerateInvForSplitRNRRequest
                    {
                        SRC_CoyID = _accountingCompanyId,
                        CustomerData = new List<CustomerData>
                           {
                            new CustomerData
                            {
                                  // Blank customer ids are sent as null rather than empty strings;
                                  // the request always holds exactly one customer entry and never
                                  // asks for all HOB or all R&R lines.
                                  HBSID = string.IsNullOrEmpty(_billingInputsResponse.HbsId) == true ? null : _billingInputsResponse.HbsId,
                                  CmpId = string.IsNullOrEmpty(_billingInputsResponse.CustomerCompanyId) == true ? null : _billingInputsResponse.CustomerCompanyId,
                                  CustCoyId = string.IsNullOrEmpty(_billingInputsResponse.CustomerCoyId) == true ? null : _billingInputsResponse.CustomerCoyId
                            }
                        }.ToList(),
                        RNRAndHOBIdWithTypes = new List<RNRAndHOBIdWithType>(),
                        IsCreateAllHOB = false,
                        IsCreateAllRNR = false
                    };
                    // Each selected line contributes at most one id/type pair; lines with none of
                    // the four ids are skipped by the check after the ifs.
                    foreach (var item in BillingLinesList.SelectedItems)
                    {
                        var RNRId = new RNRAndHOBIdWithType();
                        if (!string.IsNullOrEmpty(item.GltId))
                        {
                            RNRId.RNRAndHOBId = item.GltId;
                            RNRId.Type = EnumsHelper.GetKeyValue(RNRAndHOBIdsTypes.GLTId);
                        }
                        if (!string.IsNullOrEmpty(item.GlrId))
                        {
                            RNRId.RNRAndHOBId = item.GlrId;
                            RNRId.Type = EnumsHelper.GetKeyValue(RNRAndHOBIdsTypes.GLRId);
                        }
                        if (!string.IsNullOrEmpty(item.IdrId))
                        {
                            RNRId.RNRAndHOBId = item.IdrId;
                            RNRId.Type = EnumsHelper.GetKeyValue(RNRAndHOBIdsTypes.IDRId);
                        }
                        // The checks run in order and each overwrites the previous one, so the
                        // last non-empty id wins: a line with both a GltId and an HBIId is sent as
                        // HBIId, giving the priority HBIId, IdrId, GlrId, GltId.
                        if (!string.IsNullOrEmpty(item.HBIId))
                        {
                            RNRId.RNRAndHOBId = item.HBIId;
                            RNRId.Type = EnumsHelper.GetKeyValue(RNRAndHOBIdsTypes.HBIId);
                        }
                        if (RNRId != null && RNRId.RNRAndHOBId != null && RNRId.Type != null)
                        {
                            hOBBatchProcReq.RNRAndHOBIdWithTypes.Add(RNRId);
                        }
                    }
                    AddIsBusy();
                    try
                    {
                        // A cancelled call leaves IsHOBBatchProcessed at its previous value, which
                        // then decides which alert is shown.
                        IsHOBBatchProcessed = await VMService.DataService.SSFinanceAPI.GetGenerateInvForSplitRNR(hOBBatchProcReq, token2);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // On success both the local line list and the owner's data are reloaded so
                    // processed lines show their new state.
                    if (IsHOBBatchProcessed == true)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Hob Invoice Creation Batch Process Initaited Successfully.");
                        if (BillingLinesList != null)
                        {
                            BillingLinesList.Refresh();
                        }
                        if (_refreshSideData != null)
                        {
                            _refreshSideData();
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Hob Invoice Creation Batch Process Cannot Be Initaited.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The selected Coy is not mapped to your Home Server.");
                }
            }
        }
        
        /// <summary>
        /// Requires a selection with no line of type "R&amp;R", since recalculation applies only to
        /// HOB report lines.
        /// </summary>
        public bool CanRecalculateHob() => BillingLinesList != null && BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Any() && !BillingLinesList.SelectedItems.Any(x => x.LineType == "R&R");

        public async void RecalculateHob()
        {
            var req = new HOBRepDetToBillingInputReq();

            List<string> distinctHvsId = new List<string>();
            // A schedule date on the customer response blocks recalculation before any selection
            // rule is checked.
            if (_billingInputsResponse != null && _billingInputsResponse.ScheduleDate.HasValue == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected items have schedule date assigned.");
            }
            else
            {
                if (BillingLinesList != null && BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Any())
                {
                    // Lines without an HVS id are ignored when counting reports, so a selection of
                    // HOB lines from one report plus lines with no HVS id still counts as one
                    // report.
                    distinctHvsId = BillingLinesList.SelectedItems.Where(y => !string.IsNullOrEmpty(y.HVSId)).Select(x => x.HVSId).Distinct().ToList();
                }

                // Exactly one distinct HVS id is needed; zero or several give the single-report
                // alert.
                if (distinctHvsId != null && distinctHvsId.Count() == 1)
                {
                    // Every line of that report must be selected: with 4 lines of report A in the
                    // list and 3 selected, 3 differs from 4 and the select-all alert is shown.
                    var hbiCount = BillingLinesList.Where(x => x.HVSId == distinctHvsId.First()).Count();
                    if (BillingLinesList.SelectedItems.Where(x => x.HVSId == distinctHvsId.First()).Count() == hbiCount)
                    {
                        // The report id is read from the first selected line, and only that one
                        // report is sent for recalculation.
                        req.Hvs_Ids = new List<string> { BillingLinesList.SelectedItems.FirstOrDefault().HVSId };

                        req.IsRecalculate = true;

                        var result = false;
                        ReleaseCurrentCancelationToken();
                        var token = GetCurrentCancellationToken();
                        AddIsBusy();
                        try
                        {
                            result = await VMService.DataService.SSFinanceAPI.CalculateHOBReportDetToBillingInput(req, token);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // A false result or a cancelled call shows no message and refreshes
                        // nothing.
                        if (result == true)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "HOB report Recalculated successfully.");
                            if (BillingLinesList != null)
                            {
                                BillingLinesList.Refresh();
                            }
                            if (_refreshSideData != null)
                            {
                                _refreshSideData();
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Select all HOB lines of the respective report to Recalculate.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Select lines of single HOB report to Recalculate.");
                }
            }
        }

        public bool CanGenerateSalesInvoiceWithTax() => BillingLinesList != null && BillingLinesList.Count() > 0;

        private void OnGenerateSalesInvoiceWithTax()
        {
        }

        public void SetFetchAdditionalColumnData(object item)
        {
            // The command passes its parameter as object; anything other than a column wrapper
            // ends up as null and resets all flags below.
            EntityHOBBillingInputLinesAdditionalColumnsWrapper temp = null;

            if (item != null)
            {
                temp = item as EntityHOBBillingInputLinesAdditionalColumnsWrapper;
            }

            // The selected count is recomputed from every wrapper, not adjusted by one, so it
            // stays correct whichever box changed.
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any() && temp != null)
            {
                // Only the flag that matches the clicked column is updated; the others keep their
                // values.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                if (temp.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBRank)
                {
                    this.IsFetchHOBRank = temp.IsSelected;
                }
                else if (temp.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBCategory)
                {
                    this.IsFetchHOBCategory = temp.IsSelected;
                }
                else if (temp.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.HOBNationality)
                {
                    this.IsFetchHOBNationality = temp.IsSelected;
                }
                else if (temp.AdditionalColumn == EntityHOBBillingInputLineAdditionalColumnEnum.ServiceType)
                {
                    this.IsFetchServiceType = temp.IsSelected;
                }
            }
            else
            {
                // With no valid wrapper or an empty column list every optional column is switched
                // off.
                this.IsFetchHOBRank = false;
                this.IsFetchHOBCategory = false;
                this.IsFetchHOBNationality = false;
                this.IsFetchServiceType = false;
            }
        }

        private void AddAttachments()
        {
            // The first selected line's type decides whether the dialog opens; only HOB lines have
            // attachments here.
            _invoiceType = BillingLinesList.SelectedItems.FirstOrDefault().LineType;
            if (BillingLinesList != null && BillingLinesList.SelectedItems != null && _invoiceType == "HOB")
            {
                _hbiId = BillingLinesList.SelectedItems.FirstOrDefault().HBIId;
                // RefreshOnChange is handed to the dialog so the billing lines reload after
                // attachments change.
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToAddAttachmentDialog(NavigationContext, _accountingCompanyId, _hbiId, false, RefreshOnChange);
            }
        }

        private bool CanAddAttachments()
        {
            // Exactly one selected line of type HOB; the same rule guards deleting attachments.
            return BillingLinesList != null && BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Count == 1 && BillingLinesList.SelectedItems.FirstOrDefault().LineType == "HOB";
        }

        private void DelAttachments()
        {
            _invoiceType = BillingLinesList.SelectedItems.FirstOrDefault().LineType;
            if (BillingLinesList != null && BillingLinesList.SelectedItems != null && _invoiceType == "HOB")
            {
                _hbiId = BillingLinesList.SelectedItems.FirstOrDefault().HBIId;
                // Same dialog and arguments as AddAttachments, apart from the boolean flag, which
                // is true here.
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToAddAttachmentDialog(NavigationContext, _accountingCompanyId, _hbiId, true, RefreshOnChange);
            }
        }

        private bool CanDelAttachments()
        {
            return BillingLinesList != null && BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Count == 1 && BillingLinesList.SelectedItems.FirstOrDefault().LineType == "HOB";
        }

        public void ShowAdditionalDetails()
        {
            // Flips the visibility set by the constructor.
            this.IsVisible = !this.IsVisible;
        }

        private void CleanupDocumentList()
        {
            // Empties and cleans up the line collection and sets it to null, which turns off every
            // command whose CanExecute needs BillingLinesList.
            if (BillingLinesList != null)
            {
                BillingLinesList.Clear();
                BillingLinesList.Cleanup();
                BillingLinesList = null;
            }
        }

        /// <summary>
        /// Asks the UI to re-query CanExecute; called after each Refresh and each selection change
        /// through OnSelectionChange.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (_generateSalesInvoiceCommand != null)
            {
                this._generateSalesInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_recalculateCommand != null)
            {
                this._recalculateCommand.RaiseCanExecuteChanged();
            }
            if (_generateSalesInvoiceWithTaxCommand != null)
            {
                this._generateSalesInvoiceWithTaxCommand.RaiseCanExecuteChanged();
            }
            if (_showDocumentListCommand != null)
            {
                this._showDocumentListCommand.RaiseCanExecuteChanged();
            }
            if (_delDocumentListCommand != null)
            {
                this._delDocumentListCommand.RaiseCanExecuteChanged();
            }
            if (_completeAuxCodeCommand != null)
            {
                this._completeAuxCodeCommand.RaiseCanExecuteChanged();
            }
            if (_taxCodeCommand != null)
            {
                this._taxCodeCommand.RaiseCanExecuteChanged();
            }
            if (_exportToExcelCommand != null)
            {
                this._exportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Both values are set together by Refresh and cleared together by CleanRequest.
        /// </summary>
        private bool CanOpenAuxAndTaxCode() => _rNRHOBRequest != null && _billingInputsResponse != null;

        private void CompleteAuxCode()
        {
            if (_billingInputsResponse != null)
            {
                // The dialog receives the aux code request built from the current customer
                // response and reloads the lines through RefreshOnChange.
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToCompleteAuxCodeGenerateBillsDialogView(NavigationContext, GetAuxCodeRequest(_billingInputsResponse), RefreshOnChange);
            }
        }

        private void TaxCode()
        {
            if (_rNRHOBRequest != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToTaxCodeDialog(NavigationContext, _rNRHOBRequest);
            }
        }

        public object GetAuxCodeRequest(BillInputsSalesInvResponseViewModel parameter)
        {
            // A new request is built only when a response is given and lines are loaded; otherwise
            // the previously stored request, or null if none was built, is returned.
            if (parameter != null && BillingLinesList != null)
            {
                var req = new CompleteAuxCodeRequest
                {
                    CompanyId = parameter.CustomerCompanyId,
                    CompanyCoyId = parameter.CustomerCoyId,
                    SrcCoyId = parameter.CoyId
                };
                _auxRequest = req;
            }
            // Returned as object because it is passed on to the navigation service as is.
            return _auxRequest;
        }

        /// <summary>
        /// The message payload is ignored; any message on the tax code token just reloads the
        /// current lines.
        /// </summary>
        private void OnBillingListUpdated(BillingInputsInvBillsCollectionViewModel obj)
        {
            if (BillingLinesList != null)
            {
                BillingLinesList.Refresh();
            }
        }

        /// <summary>
        /// Refreshes the billing lines when a supporting document changes
        /// </summary>
        /// <param name="message"></param>
        private void DocumentUpdated(EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper> message)
        {
            if (BillingLinesList != null)
            {
                BillingLinesList.Refresh();
            }
        }

        /// <summary>
        /// Passed as a callback to dialogs; it reuses the message handler with no payload to reload
        /// the lines.
        /// </summary>
        private void RefreshOnChange()
        {
            OnBillingListUpdated(null);
        }

        private void AddRPTDocInList()
        {
            // The collection is created on demand so the synthetic entry can be added even if
            // GetDocuments has not built it yet.
            if (DocList == null)
            {
                DocList = new AddAttachmentEditableCollectionViewModel(NavigationContext, _accountingCompanyId, null, true, null);
            }
            // Adds a placeholder row for the HOB report; ViewAttachedFile recognises it by this
            // exact file name and builds the report instead of downloading a file.
            DocList.Add(new SalesInvoicingSupportingDocumentWrapper
            {
                DocumentFilename = "HOB Report Document",
                DocumentDescription = "HOB Report Document",
                UploadDate = DateTime.Now.Date
            });
        }
        private void GetDocuments(BillingInputsInvBillLinesResponseViewModel billLine)
        {
            if (billLine != null)
            {
                // Each call replaces the document list with one for the line's HBI id and passes
                // AddRPTDocInList as a callback to the collection.
                DocList = new AddAttachmentEditableCollectionViewModel(NavigationContext, _accountingCompanyId, billLine.HBIId, true, AddRPTDocInList);
                DocList.Refresh();
                // Stored for ViewAttachedFile; a null line clears it, so a later report request
                // would carry a null HVS id.
                _hvsId = billLine.Entity.HVSId;
            }
            else
            {
                _hvsId = null;
            }
        }

        private async void ViewAttachedFile(SalesInvoicingSupportingDocumentWrapper document)
        {
            // The file name marks the synthetic entry added by AddRPTDocInList.
            if (document.DocumentFilename == "HOB Report Document")
            {
                AddIsBusy();
                try
                {
                    // Requests the non-Excel crew details report for the HVS id saved by
                    // GetDocuments; the returned value is not used here.
                    await VMService.DataService.SSFinanceAPI.GetHobCrewDetailsReport(new HobCrewDetailsReportRequest { HvsId = new List<string> { _hvsId }, IsExcel = false }, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                var EttId = document.CloudDocumentIdentifier;
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    string documentPath = null;
                    DocList.AddIsBusy();
                    try
                    {
                        // Downloads by the document's cloud identifier and gets back a local file
                        // path; the busy state is shown on the document list rather than on this
                        // view model.
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = EttId, EtxId = "GLAS00000206" }, null, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        DocList.RemoveIsBusy();
                    }

                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        // The path is opened with Process.Start, which hands it to the application
                        // the system associates with the file type.
                        if (File.Exists(documentPath))
                        {
                            Process.Start(documentPath);
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                        }
                    }
                }
            }
        }

        private async void ExportHOBReport()
        {
            if (BillingLinesList != null && BillingLinesList.Any())
            {
                // Selected lines take precedence; with no selection every loaded line is used.
                // Lines without an HVS id are dropped in both cases.
                var itemForReport = BillingLinesList.SelectedItems != null && BillingLinesList.SelectedItems.Any() ?
                    BillingLinesList.SelectedItems.Where(y => !string.IsNullOrWhiteSpace(y.HVSId))
                    .ToList() : BillingLinesList.Where(y => !string.IsNullOrWhiteSpace(y.HVSId))
                    .ToList();

                if (itemForReport.Count() == 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "HOB Report does not exist.");
                }
                else
                {
                    // One report per distinct HVS id: 5 selected lines from reports A and B give
                    // two requests.
                    _distinctHVSIds = itemForReport.Select(y => y.HVSId).Distinct().ToList();
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    // All requests run at once and share one token, so cancelling it stops the
                    // whole export; each request shows its own alert.
                    var tasks = _distinctHVSIds.Select(distinctHVSId => GenerateSelectedHOBReport(distinctHVSId, cancelToken)).ToList();
                    if (tasks.Any())
                    {
                        await Task.WhenAll(tasks);
                    }
                }
            }
        }

        private async Task GenerateSelectedHOBReport(string distinctHVSId, CancellationToken cancelToken)
        {
            // Blank ids are skipped without any alert.
            if (!string.IsNullOrWhiteSpace(distinctHVSId))
            {
                AddIsBusy();
                string response = null;
                try
                {
                    response = await VMService.DataService.SSFinanceAPI.GetHobCrewDetailsReport(new HobCrewDetailsReportRequest
                    { HvsId = new List<string> { distinctHVSId }, IsExcel = true }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-empty response is the id of the queued report request; a failure or
                // cancellation leaves it null and shows the retry alert.
                if (!string.IsNullOrEmpty(response))
                {
                    SendRequestMessengerForDocument(response, distinctHVSId);
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
        }

        private void SendRequestMessengerForDocument(string reportRequestId, string distinctHVSId)
        {
            // The HVS id travels in AdditionalInformation next to the request id, and the message
            // is tagged with this navigation context's id.
            var mReq = new CustomQueueRequest
            { AdditionalInformation = distinctHVSId, RequestId = reportRequestId };

            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(mReq, ChangeTypes.AddedOrUpdated, NavigationContext.ID));
        }

        #endregion Command Methods

        /// <summary>
        /// Method to implement for any validation required before saving changes to the viewmodel
        /// If the method does not return true, save will not proceed
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // The report rules apply only to selected lines that carry an HVS id; other lines go
            // straight to the schedule date check.
            if (BillingLinesList.SelectedItems.Any(x => !string.IsNullOrEmpty(x.HVSId)))
            {
                List<string> distinctHVSIds = new List<string>();
                distinctHVSIds.AddRange(BillingLinesList.SelectedItems.Where(y => !string.IsNullOrEmpty(y.HVSId))
                    .Select(x => x.HVSId).Distinct());

                // For each report in the selection, count how many of its lines are selected and
                // how many the list holds in total.
                var check = BillingLinesList.SelectedItems.Where(y => !string.IsNullOrEmpty(y.HVSId))
                    .GroupBy(x => new { hvs = x.HVSId })
                    .Select(x => new
                    {
                        hvs = x.Key.hvs,
                        count = x.Count(),
                        totalCount = BillingLinesList.Where(m => m.HVSId == x.Key.hvs).Count()
                    }).ToList();

                // Example: report A has 4 lines in the list and 3 are selected, so 3 differs from
                // 4, the alert is shown and true is returned.
                if (!check.All(x => x.totalCount == x.count))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Select all HOB lines of the respective report to generate invoice.");
                    return true;
                }

                // Grouping by group description and report means a report whose selected lines
                // span several groups produces several entries, each smaller than the report's
                // total.
                var check2 = BillingLinesList.SelectedItems.Where(y => !string.IsNullOrEmpty(y.HVSId))
                    .GroupBy(x => new { group = x.GCH_GroupDesc, hvs = x.HVSId })
                    .Select(x => new
                    {
                        group = x.Key.group,
                        hvs = x.Key.hvs,
                        count = x.Count(),
                        totalCount = BillingLinesList.Where(m => m.HVSId == x.Key.hvs).Count()
                    }).ToList();

                // Example: report A's 4 lines split into groups G1 (3 lines) and G2 (1 line) give
                // counts 3 and 1 against a total of 4, so the group alert is shown.
                if (!check2.All(x => x.totalCount == x.count))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "HOB lines must be in a same group.");
                    return true;
                }
            }
            // This rule holds for any selection, including lines without an HVS id.
            if (_billingInputsResponse != null && _billingInputsResponse.ScheduleDate.HasValue == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected items have schedule date assigned.");
                return true;
            }
            // False means every rule passed.
            return false;
        }

        /// <summary>
        /// Resets values on the ViewModel
        /// </summary>
        protected override void Reset()
        {
            // Resetting drops the loaded lines so nothing from the previous customer stays on
            // screen.
            CleanupDocumentList();
        }

        /// <summary>
        /// Populates data for ViewModel
        /// </summary>
        /// <param name="entity">Entity to use to populate the ViewModel</param>
        /// <param name="token">Token to pass to backend if the operation is cancelled</param>
        /// <returns></returns>
        protected override async Task Refresh(BillInputsSalesInvResponseViewModel entity, CancellationToken token)
        {
            if (entity != null)
            {
                // A null entity keeps the previous response, request and lines, and only re-raises
                // the command states.
                _billingInputsResponse = entity;
                var request = new RNRAndHOBDetailsPagedRequest
                {
                    CoyId = entity.CoyId,
                    CustomerCoyId = entity.CustomerCoyId,
                    CustomerCompId = entity.CustomerCompanyId
                };
                // The collection calls OnSelectionChange when its selection changes, which keeps
                // the command buttons in step with the selection.
                BillingLinesList = new BillingInputsInvBillsCollectionViewModel(NavigationContext, request, OnSelectionChange);
                _rNRHOBRequest = request;
                _accountingCompanyId = entity.CoyId;
                BillingLinesList.Refresh();
            }
            // Runs for null entities too, so the buttons always reflect the current state after a
            // refresh.
            RaiseCommandChanges();
        }

        public void CleanRequest()
        {
            // Clearing these disables the tax code and aux code commands; CanExecute is not
            // re-raised here.
            if (_rNRHOBRequest != null)
            {
                _rNRHOBRequest = null;
            }
            if (_billingInputsResponse != null)
            {
                _billingInputsResponse = null;
            }
        }

        public void OnSelectionChange()
        {
            // Called by BillingLinesList when its selection changes.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Unloads and Detaches stuffs when no longer required.
        /// </summary>
        public override void Cleanup()
        {
            // Each collection is emptied and cleaned up before its field is set to null.
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_billingLinesList != null)
            {
                _billingLinesList.Clear();
                _billingLinesList.Cleanup();
                _billingLinesList = null;
            }

            if (_docList != null)
            {
                _docList.Clear();
                _docList.Cleanup();
                _docList = null;
            }

            // Clean the delegate on window close
            _refreshSideData = null;

            // Clears the stored request and customer response.
            CleanRequest();

            // Setting the cached commands to null means any later access to a command property
            // builds a new command.
            _generateSalesInvoiceCommand = null;
            _recalculateCommand = null;
            _generateSalesInvoiceWithTaxCommand = null;
            _additionalColumnCheckUnchecked = null;
            _showDocumentListCommand = null;
            _delDocumentListCommand = null;
            _clearFilterCommand = null;
            _showAdditionalDetailsCommand = null;
            _taxCodeCommand = null;
            _completeAuxCodeCommand = null;
            _getDocumentsCommand = null;
            _viewFileCommand = null;
            _exportToExcelCommand = null;

            // Must match the constructor's registrations, including the token, or the messenger
            // keeps calling this instance.
            Messenger.Default.Unregister<BillingInputsInvBillsCollectionViewModel>(this, "Add tax code token", OnBillingListUpdated);
            Messenger.Default.Unregister<EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>>(this, DocumentUpdated);

            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }
    }
}
