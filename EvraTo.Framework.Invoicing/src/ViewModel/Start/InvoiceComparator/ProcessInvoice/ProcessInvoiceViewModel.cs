/*
 * Lets the user process one comparator invoice into accounts, choosing an invoice date and whether
 * the order's remaining balance should be cleared. RefreshAsync takes the invoice id, order stage
 * and a list-refresh callback, loads the comparator detail, and from it sets the projected
 * outstanding goods, freight and packaging amounts and the two clear-outstanding flags. Turning
 * IsClearOutstanding on zeroes the amounts, and turning it off restores the projection. Save
 * validates the date, looks up whether the accounting company's own exchange rate applies, then
 * sends the process request; on success it broadcasts a purchase order update, closes the view and
 * refreshes the list.
 */
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.ProcessInvoice
{
    public class ProcessInvoiceViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the loaded comparator detail; setting it recalculates the projected amounts.
        /// </summary>
        private InvoiceProcessDetailViewModel _invoiceComparatorDetail;
        /// <summary>
        /// Sent as IsPaymentCompleted when processing; true means nothing should stay outstanding
        /// on the order.
        /// </summary>
        private bool _isClearOutstanding;
        /// <summary>
        /// Whether the user may change IsClearOutstanding; RefreshAsync sets it from the invoice
        /// type and the projected amounts.
        /// </summary>
        private bool _isAllowClearOutstanding;
        private bool _isPurchaseCreditNotePOSystem;
        public InvoiceProcessDetailViewModel InvoiceComparatorDetail
        {
            get => _invoiceComparatorDetail;
            set
            {
                // Runs SetProjectedAmount only on an actual change, including a change to null,
                // where its null check makes it do nothing.
                if (Set(() => InvoiceComparatorDetail, ref _invoiceComparatorDetail, value))
                {
                    SetProjectedAmount();
                }
            }
        }
        public bool IsClearOutstanding
        {
            get => _isClearOutstanding;
            set
            {
                if (Set(() => IsClearOutstanding, ref _isClearOutstanding, value))
                {
                    // Only changes made after loading mark the view dirty.
                    if (IsDataLoaded)
                    {
                        AddIsDirty();
                    }
                    // Clearing the outstanding balance leaves nothing projected, so the amounts
                    // drop to zero; unticking restores the projected values from the detail.
                    if (IsClearOutstanding)
                    {
                        GoodsAmount = decimal.Zero;
                        FreightAmount = decimal.Zero;
                        PackagingAmount = decimal.Zero;
                    }
                    else
                        SetProjectedAmount();
                }
            }
        }
        public bool IsAllowClearOutstanding
        {
            get => _isAllowClearOutstanding;
            set => Set(() => IsAllowClearOutstanding, ref _isAllowClearOutstanding, value);
        }
        public bool IsPurchaseCreditNotePOSystem
        {
            get => _isPurchaseCreditNotePOSystem;
            set => Set(() => IsPurchaseCreditNotePOSystem, ref _isPurchaseCreditNotePOSystem, value);
        }
        private bool _isFreightOrderStage;
        public bool IsFreightOrderStage
        {
            get => _isFreightOrderStage;
            set => Set(() => IsFreightOrderStage, ref _isFreightOrderStage, value);
        }
        private decimal _goodsAmount;
        private decimal _freightAmount;
        /// <summary>
        /// Comparator invoice id taken from RefreshAsync and sent with the process request.
        /// </summary>
        private string _invoiceId;
        /// <summary>
        /// Callback from the opener, invoked after a successful save so the comparator list can
        /// reload.
        /// </summary>
        private Action _refreshComparatorList;
        public decimal GoodsAmount
        {
            get => _goodsAmount;
            set => Set(() => GoodsAmount, ref _goodsAmount, value);
        }
        public decimal FreightAmount
        {
            get => _freightAmount;
            set => Set(() => FreightAmount, ref _freightAmount, value);
        }
        private DateTime? _invoiceDate;
        public DateTime? InvoiceDate
        {
            get => _invoiceDate;
            set => Set(() => InvoiceDate, ref _invoiceDate, value);
        }
        private decimal _packagingAmount;
        public decimal PackagingAmount
        {
            get => _packagingAmount;
            set => Set(() => PackagingAmount, ref _packagingAmount, value);
        }


        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save));

        public ProcessInvoiceViewModel()
            : base("Process Invoice", "Process Invoice")
        {
            // Design-time sample: if the invoice is not disputed, the setter projects goods 300 -
            // 100 = 200 and freight 120 - 80 = 40, then IsClearOutstanding true zeroes them.
            if (IsInDesignMode)
            {
                InvoiceComparatorDetail = new InvoiceProcessDetailViewModel(NavigationContext.DesignContext())
                {
                    OrderGoodsAmount = 300,
                    OrderFreightAmount = 120,
                    InvoiceGoodsAmount = 100,
                    InvoiceFreightAmount = 80,
                    InvoiceDate = DateTime.Now.Date,
                    IsFinalInvoice = true
                };
                InvoiceDate = InvoiceComparatorDetail.InvoiceDate;
                IsClearOutstanding = true;
                IsAllowClearOutstanding = false;
            }
        }


        private void AddValidationRules()
        {
            // A missing invoice date blocks Save, and returning null means the rule passes. The
            // rule is registered from RefreshAsync after the detail loads, not in the constructor.
            ValidationRules.Add(nameof(InvoiceDate), () =>
            {
                if (!InvoiceDate.HasValue)
                    return "Invoice date is mandatory.";
                return null;
            });
        }

        /// <summary>
        /// Projects what remains outstanding on the order. For a disputed invoice the full order
        /// amounts stay outstanding; otherwise each amount is ordered minus invoiced, so goods
        /// ordered 300 and invoiced 100 leave 200. Negative differences are kept as they are.
        /// </summary>
        private void SetProjectedAmount()
        {
            if (InvoiceComparatorDetail != null)
            {
                if (InvoiceComparatorDetail.IsDisputed)
                {
                    GoodsAmount = InvoiceComparatorDetail.OrderGoodsAmount;
                    FreightAmount = InvoiceComparatorDetail.OrderFreightAmount;
                    PackagingAmount = InvoiceComparatorDetail.OrderPackagingAmount;
                }
                else
                {
                    GoodsAmount = InvoiceComparatorDetail.OrderGoodsAmount - InvoiceComparatorDetail.InvoiceGoodsAmount;
                    FreightAmount = InvoiceComparatorDetail.OrderFreightAmount -
                                    InvoiceComparatorDetail.InvoiceFreightAmount;
                    PackagingAmount = InvoiceComparatorDetail.OrderPackagingAmount -
                                    InvoiceComparatorDetail.InvoicePackagingAmount;
                }
            }
        }

        /// <summary>
        /// Expects a dictionary with InvoiceId, OrderStage and Action, where OrderStage holds a
        /// PurchaseOrderStage value. With a blank id only the stage flag and the callback are set
        /// and nothing is loaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                _invoiceId = (string)input["InvoiceId"];
                var stage = (EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStage)input["OrderStage"];
                _refreshComparatorList = (Action)input["Action"];
                IsFreightOrderStage = stage == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStage.FreightOrder;
                if (!string.IsNullOrWhiteSpace(_invoiceId))
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    EvraTo.Contracts.Custom.Common.InvoiceProcessDetail details = null;
                    try
                    {
                        // A cancelled fetch leaves details null.
                        details = await VMService.DataService.AccountsServiceCoreAPI.GetComparatorDetailForProcess(_invoiceId, cancelToken);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Assigning the detail runs SetProjectedAmount, so the amounts tested below
                    // are already the projected ones.
                    InvoiceComparatorDetail = new InvoiceProcessDetailViewModel(details, NavigationContext);
                    InvoiceDate = InvoiceComparatorDetail.InvoiceDate;
                    AddValidationRules();
                    // Purchase credit notes never clear the outstanding balance;
                    // IsAllowClearOutstanding keeps its current value.
                    if (InvoiceComparatorDetail.JournalType == EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.PCN_Purchase_Credit_NotePO)
                    {
                        IsPurchaseCreditNotePOSystem = true;
                        IsClearOutstanding = false;
                    }
                    else
                    {
                        // A final invoice always clears the outstanding balance, and the user
                        // cannot change that.
                        if (InvoiceComparatorDetail.IsFinalInvoice)
                        {
                            IsClearOutstanding = true;
                            IsAllowClearOutstanding = false;
                        }
                        else
                        {
                            // Once the comparator limit is exceeded, nothing is cleared and the
                            // choice is locked.
                            if (InvoiceComparatorDetail.IsComparatorLimitExceed)
                            {
                                IsAllowClearOutstanding = false;
                                IsClearOutstanding = false;
                            }
                            else
                            {
                                // On a freight order stage only freight counts; otherwise any
                                // positive amount does. With goods 0, freight 40 and packaging 0
                                // the choice is allowed and starts with nothing cleared; with all
                                // amounts zero it is locked and clearing is on, since nothing
                                // remains.
                                IsAllowClearOutstanding = IsFreightOrderStage ? FreightAmount > decimal.Zero : (GoodsAmount > decimal.Zero || FreightAmount > decimal.Zero || PackagingAmount > decimal.Zero);
                                IsClearOutstanding = !IsAllowClearOutstanding;
                            }
                        }
                    }
                }
            }
        }


        private void Save()
        {
            // Validate checks the invoice date rule; if it fails, nothing is sent.
            if (Validate())
            {
                // Fire-and-forget so the synchronous RelayCommand can start the async save.
                _ = AsyncSave();
            }
        }

        private async Task AsyncSave()
        {
            // Swaps the shared current cancellation token for a new one used by both the rate
            // lookup and the process call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            bool result = false;
            // Raised before the rate lookup; the early return below releases it itself, and the
            // later finally covers the process call.
            AddIsBusy();

            // Get applicable for exchange rate of accounting companies.
            var accCompRateApplicable = await IsAccountingCompanyRateApplicable(new List<string>() { InvoiceComparatorDetail.AccountingCompanyId }, cancelToken);
            // The flag is true only when the service returns a row for this exact company with the
            // flag set. An empty lookup sends false, and a failed lookup stops the save.
            if (accCompRateApplicable == null)
            {
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, "The exchange rate setting of the accounting company could not be read. The invoice was not processed.");
                return;
            }
            bool isAccRateApplicable = accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == InvoiceComparatorDetail.AccountingCompanyId);

            try
            {
                // A cancelled call leaves result false.
                result = await VMService.DataService.AccountsServiceCoreAPI.ProcessInvoiceFromComparator(
                    new ProcessInvoiceRequest() 
                    { 
                        ComparatorInvoiceId = _invoiceId, 
                        IsPaymentCompleted = IsClearOutstanding, 
                        InvoiceDate = InvoiceDate,
                        IsApplicableForAccCompanyRate = isAccRateApplicable 
                    }, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // On false nothing is cleared or closed, so the user can try again.
            if (result)
            {
                ClearIsDirty();
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, "Invoice processed successfully.");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<PurchorderEntity>(new PurchorderEntity() { CoyId = InvoiceComparatorDetail.AccountingCompanyId, OrdOrderNo = InvoiceComparatorDetail.OrderNumber }, ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
                // The view closes before the list callback runs.
                CloseAfterSave();
                _refreshComparatorList?.Invoke();
            }
        }

        /// <summary>
        /// Wraps the service lookup: duplicate ids are removed before the call, and a null or empty
        /// id list returns an empty result without calling the service. Cancellation also returns
        /// the empty list, so the caller continues with the flag false, while any other exception
        /// returns null.
        /// </summary>
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(
                                                                List<string> coyIds,
                                                                CancellationToken cancellationToken)
        {
            var accCompRateApplicable = new List<AccCompanyApplicableRateRes>();
            try
            {
                if (coyIds != null && coyIds.Any())
                    accCompRateApplicable = await VMService.DataService.AccountsServiceCoreAPI
                                                .IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { return null; }

            // The service client answers a failed call with null, which is passed on as a failure.
            return accCompRateApplicable;
        }

        public override void Cleanup()
        {
            // Setting the detail to null goes through the property setter, where
            // SetProjectedAmount's null check leaves the amounts as they were; the command and
            // callback are dropped so no references outlive the view.
            if (InvoiceComparatorDetail != null)
            {
                InvoiceComparatorDetail = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }
            base.Cleanup();
        }
    }
}
