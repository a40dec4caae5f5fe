/*
 * A dialog view model that either authorises or disputes one comparator invoice. RefreshAsync
 * takes the invoice, the mode flag and a callback from a dictionary, and in dispute mode it loads
 * the list of dispute reasons. Edits to the comment or the reason mark the form dirty once data is
 * loaded, and that turns on Save. Save validates the form, then runs AuthoriseInvoice or
 * DisputeInvoice. Each of these reads the company's exchange rate setting, calls the accounts
 * service, and on success clears the dirty state, shows a message, calls the callback and closes
 * the dialog. The dispute path also sends an entity-changed message for the order.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.AuthoriseDispute
{
    public class AuthoriseDisputeInvoiceViewModel : BaseNavigationViewModel
    {
        RelayCommand _navigateOrderCommand;
        RelayCommand _downloadInvoiceCommand;
        RelayCommand _saveCommand;

        private InvoiceComparatorDetailViewModel _selectedInvoiceForComparator;
        private string _comment;
        private bool _isAuthorised;
        /// <summary>
        /// Given by the caller under the "Action" key in RefreshAsync and called after a successful
        /// save.
        /// </summary>
        private Action _refreshComparatorList;
        private List<InvoiceDisputeReasonDetail> _disputeInvoiceReasons;
        private InvoiceDisputeReasonDetail _selectedDisputeInvoiceReason;

        #region Commands

        public RelayCommand NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder));
            }
        }

        public RelayCommand DownloadInvoiceCommand
        {
            get
            {
                return _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(DownloadInvoice));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave reads IsDirty, so the Comment and SelectedDisputeInvoiceReason setters
                // call RaiseCanExecuteChanged whenever they change.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Properties

        public InvoiceComparatorDetailViewModel SelectedInvoiceForComparator
        {
            get => _selectedInvoiceForComparator;
            set => Set(() => SelectedInvoiceForComparator, ref _selectedInvoiceForComparator, value);
        }

        public string Comment
        {
            get => _comment;
            set
            {
                if (Set(() => Comment, ref _comment, value))
                {
                    // The form is marked dirty only after IsDataLoaded, so values set during
                    // design mode or loading do not turn on Save.
                    if (IsDataLoaded)
                    {
                        AddIsDirty();
                    }

                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsAuthorised
        {
            get => _isAuthorised;
            // True selects authorise and false selects dispute. The reason validation rule also
            // reads it.
            set => Set(() => IsAuthorised, ref _isAuthorised, value);
        }

        public List<InvoiceDisputeReasonDetail> DisputeInvoiceReasons
        {
            get => _disputeInvoiceReasons;
            set => Set(() => DisputeInvoiceReasons, ref _disputeInvoiceReasons, value);
        }

        public InvoiceDisputeReasonDetail SelectedDisputeInvoiceReason
        {
            get => _selectedDisputeInvoiceReason;
            set
            {
                // Same rule as Comment: a real change marks the form dirty once data is loaded and
                // updates Save.
                if (Set(() => SelectedDisputeInvoiceReason, ref _selectedDisputeInvoiceReason, value))
                {
                    if (IsDataLoaded)
                    {
                        AddIsDirty();
                    }

                    SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion

        #region Constructors

        public AuthoriseDisputeInvoiceViewModel()
            : base("", "", null)
        {
            // Sample data for the designer only. At run time the invoice, mode and callback come
            // from RefreshAsync.
            if (IsInDesignMode)
            {
                Comment = "Test comment";
                var details = new InvoiceComparatorDetail();
                details.AccountingCompanyId = "1234";
                details.OrderNumber = "54987";
                details.InvoiceNumber = "InvoiceNumber";

                DisputeInvoiceReasons = new List<InvoiceDisputeReasonDetail>();
                DisputeInvoiceReasons.Add(new InvoiceDisputeReasonDetail()
                {
                    DirId = "GLAS00000001",
                    Description = "Duplicate Invoice",
                    SciId = 11
                });
                SelectedDisputeInvoiceReason = DisputeInvoiceReasons.FirstOrDefault();

                SelectedInvoiceForComparator = new InvoiceComparatorDetailViewModel(details, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "");
            }

            // Validation rules are added in both design and run time.
            AddValidationRules();
        }

        #endregion

        private async Task GetInvoiceDisputeReasons()
        {
            // Releases the token of any earlier request and makes a new one for this load; later
            // saves replace it again in the same way.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // A cancelled load leaves DisputeInvoiceReasons unchanged. Any other exception
                // goes to the caller after the finally block lowers the busy count.
                DisputeInvoiceReasons = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceDisputeReasons(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void NavigateOrder()
        {
            // Navigation needs both the company id and the order number; if either is missing the
            // command does nothing.
            if (SelectedInvoiceForComparator != null && !string.IsNullOrEmpty(SelectedInvoiceForComparator.AccountingCompanyId)
                && !string.IsNullOrEmpty(SelectedInvoiceForComparator.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(SelectedInvoiceForComparator.OrderNumber, SelectedInvoiceForComparator.AccountingCompanyId);
            }
        }

        private void DownloadInvoice()
        {
            // The task is not awaited. The outer finally in DownloadInvoiceAsync lowers the busy
            // count even when the download throws.
            var task = DownloadInvoiceAsync();
        }

        private async Task DownloadInvoiceAsync()
        {
            AddIsBusy();
            try
            {

            // Either document id is enough; both are sent in the request, even if one is blank.
            if (SelectedInvoiceForComparator != null &&
                   (!string.IsNullOrWhiteSpace(SelectedInvoiceForComparator.EttId) || !string.IsNullOrWhiteSpace(SelectedInvoiceForComparator.InvoiceDocumentId)))
            {

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var downloadInvoiceRequest = new DownloadInvoiceDocumentRequest()
                {
                    EttId = SelectedInvoiceForComparator.EttId,
                    IndId = SelectedInvoiceForComparator.InvoiceDocumentId
                };
                string path = "";
                try
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(downloadInvoiceRequest, null, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                // A cancelled download leaves path as "", which leads to the same warning as a
                // missing document.
                if (!string.IsNullOrWhiteSpace(path))
                {
                    // The downloaded path is passed to Process.Start.
                    System.Diagnostics.Process.Start(path);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Document not found.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Document not found.");
            }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task AuthoriseInvoice()
        {
            bool result = false;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // The enum description is used as a format string, with the invoice number as its
            // argument.
            string memoTitle = string.Format(EnumsHelper.GetDescription(OrderMemoTitle.InvoiceAuthorisedAndReceived), SelectedInvoiceForComparator.InvoiceNumber );

            // This call sits outside the try below. A failed lookup gives null and stops the
            // authorisation.
            var accCompRateApplicable = await IsAccountingCompanyRateApplicable(new List<string>() { SelectedInvoiceForComparator.AccountingCompanyId }, cancelToken);
            if (accCompRateApplicable == null)
            {
                // The early return skips the try/finally below, so the busy count has to be
                // lowered here.
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The exchange rate setting of the accounting company could not be read. The invoice was not authorised.");
                return;
            }

            // True only when an entry for this company has the flag set; an empty list, from a
            // skipped or cancelled lookup, gives false.
            bool isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == SelectedInvoiceForComparator.AccountingCompanyId);

            string coyCurrency = null;

            try
            {
                // The company currency is read only when its rate applies, and only a non-blank
                // value is sent. Otherwise CoyCurrency stays null.
                if (isAccRateApplicable)
                {
                    var companyInfo = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyBasicInfoById(SelectedInvoiceForComparator.AccountingCompanyId, cancelToken);

                    if (companyInfo != null && !string.IsNullOrWhiteSpace(companyInfo.CoyCurr))
                    {
                        coyCurrency = companyInfo.CoyCurr;
                    }
                }
                // Cancellation leaves result false, so the form stays dirty and open with no
                // message. Other exceptions leave the method once the finally block runs.
                result = await VMService.DataService.AccountsServiceCoreAPI.AuthoriseComparatorInvoice(new UpdateComparatorInvoiceRequest()
                {
                    InvoiceComparatorId = SelectedInvoiceForComparator.InvoiceId,
                    Reason = Comment,
                    MemoTitle = memoTitle,
                    OfficeTitleForMemo = "Glasgow",
                    IsApplicableForAccCompanyRate = isAccRateApplicable,
                    CoyCurrency = coyCurrency
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result)
            {
                // On success the dirty state is cleared before the callback and CloseAfterSave, in
                // that order.
                ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice authorised successfully.");
                _refreshComparatorList?.Invoke();
                CloseAfterSave();
            }
        }

        private async Task DisputeInvoice()
        {
            bool result = false;

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();


            string memoTitle = string.Format(EnumsHelper.GetDescription(OrderMemoTitle.InvoiceNotAuthorisedAndNotReceived), SelectedInvoiceForComparator.InvoiceNumber);

            // Same rate lookup as in AuthoriseInvoice; a null result stops the dispute and lowers
            // the busy count itself.
            var accCompRateApplicable = await IsAccountingCompanyRateApplicable(new List<string>() { SelectedInvoiceForComparator.AccountingCompanyId }, cancelToken);
            if (accCompRateApplicable == null)
            {
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The exchange rate setting of the accounting company could not be read. The invoice was not disputed.");
                return;
            }

            bool isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == SelectedInvoiceForComparator.AccountingCompanyId);

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.SaveDisputedComparatorInvoice(new UpdateComparatorInvoiceRequest()
                {
                    InvoiceComparatorId = SelectedInvoiceForComparator.InvoiceId,
                    Reason = $"Reason: {SelectedDisputeInvoiceReason?.Description}{Environment.NewLine}Comment: {Comment}",
                    MemoTitle = memoTitle,
                    OfficeTitleForMemo = "Glasgow",
                    DirId = SelectedDisputeInvoiceReason?.DirId,
                    SciId = SelectedDisputeInvoiceReason != null ? SelectedDisputeInvoiceReason.SciId : 0,
                    IsApplicableForAccCompanyRate = isAccRateApplicable
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result)
            {
                ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice disputed successfully.");
                // Tells listeners that the purchase order with this company id and order number
                // changed. The sender id is the navigation context's ID, or empty when there is no
                // context.
                Messenger.Default.Send(new EntityChangedMessage<PurchorderEntity>(new PurchorderEntity()
                {
                    CoyId = SelectedInvoiceForComparator.AccountingCompanyId,
                    OrdOrderNo = SelectedInvoiceForComparator.OrderNumber
                }, ChangeTypes.Changed, NavigationContext != null ? NavigationContext.ID : string.Empty));
                _refreshComparatorList?.Invoke();
                CloseAfterSave();
            }
        }

        private void AddValidationRules()
        {
            // Each rule returns a message when the field is invalid and an empty string when it is
            // valid.
            ValidationRules.Add(nameof(Comment), () =>
            {
                if (string.IsNullOrWhiteSpace(Comment))
                {
                    // The comment is required in both modes.
                    return "Comments is mandatory.";
                }

                return string.Empty;
            });
            ValidationRules.Add(nameof(SelectedDisputeInvoiceReason), () =>
            {
                // A reason is required only when disputing.
                if (!IsAuthorised && SelectedDisputeInvoiceReason == null)
                {
                    return "Reason is mandatory.";
                }

                return string.Empty;
            });
        }

        #region Command Action Methods

        private bool CanSave()
        {
            return IsDirty;
        }
        private void Save()
        {
            // Nothing happens when validation fails or no invoice is loaded. The save task is
            // started and not awaited.
            if (Validate() && SelectedInvoiceForComparator != null)
            {
                if (IsAuthorised)
                {
                    var task = AuthoriseInvoice();
                }
                else
                {
                    var task = DisputeInvoice();
                }
            }
        }

        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // The parameter has to be a Dictionary<string, object> with the keys
                // "SelectedInvoiceDetail", "IsAuthorised" and "Action". Any other type makes input
                // null, and the indexer then throws NullReferenceException; a missing key throws
                // KeyNotFoundException.
                var input = parameter as Dictionary<string, object>;
                SelectedInvoiceForComparator = new InvoiceComparatorDetailViewModel((InvoiceComparatorDetail)input["SelectedInvoiceDetail"], NavigationContext, "");
                IsAuthorised = (bool)input["IsAuthorised"];
                _refreshComparatorList = (Action)input["Action"];
                Title = IsAuthorised ? "Authorise" : "Dispute";

            }
            // With a null parameter IsAuthorised keeps its value, which is false at first, so the
            // reasons are still loaded.
            if (!IsAuthorised)
            {
                await GetInvoiceDisputeReasons();
            }
        }

        public override bool CanClose()
        {
            // The dialog cannot close while a load, download or save still holds the busy count.
            return !IsBusy;
        }

        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, CancellationToken cancellationToken)
        {
            List<AccCompanyApplicableRateRes> accCompRateApplicable = new List<AccCompanyApplicableRateRes>();
            try
            {
                if (coyIds != null && coyIds.Any())
                {
                    // Duplicate ids are removed first, so ["A", "A"] is sent as ["A"]. A null or
                    // empty list makes no call and returns the empty list.
                    accCompRateApplicable = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct()
                        .ToList(), cancellationToken);
                }

            }
            catch (Exception) { }

            // The service client answers a failed call with null, which is passed on as a failure;
            // a skipped or cancelled call gives an empty list.
            return accCompRateApplicable;
        }

        public override void Cleanup()
        {
            // The setter is used here, so a change notification is raised as the invoice is
            // released.
            if (SelectedInvoiceForComparator != null)
            {
                SelectedInvoiceForComparator.Cleanup();

                SelectedInvoiceForComparator = null;
            }

            if (_navigateOrderCommand != null)
            {
                _navigateOrderCommand = null;
            }

            if (_downloadInvoiceCommand != null)
            {
                _downloadInvoiceCommand = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }

            if (_disputeInvoiceReasons != null)
            {
                // The reasons list is emptied before its field is dropped.
                _disputeInvoiceReasons.Clear();
                _disputeInvoiceReasons = null;
            }

            if (_selectedDisputeInvoiceReason != null)
            {
                _selectedDisputeInvoiceReason = null;
            }

            base.Cleanup();
        }
    }
}
