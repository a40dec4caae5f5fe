/*
 * Runs a two-step wizard dialog that either approves a sales quote or converts it to a sales
 * order. RefreshAsync copies the navigation parameters into fields and properties and builds a new
 * SalesQuoteApproveWizardWrapper that both steps share. It then sets the title and finish button
 * text from the approve flag and rebuilds the steps. Finish chooses the target status from that
 * flag, and MoveToStage calls the matching sales order service, sending a sales email after a
 * successful conversion. A successful result shows an alert, invokes the caller's refresh callback
 * and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntitySalesQuoteApproveWizardDialogViewModel : WizardViewModel<SalesQuoteApproveWizardWrapper>
    {
        #region Variable
        /// <summary>
        /// Callback passed in under the "RefreshList" key and invoked only after a successful save;
        /// it may stay null.
        /// </summary>
        Action _refreshList;
        string _coyId;
        string _orderNo;
        string _selectedSupplierId;
        string _sloId;
        #endregion

        #region Properties

        private string _finishButtonText;
        public string FinishButtonText
        {
            get { return _finishButtonText; }
            set
            {
                 Set(() => FinishButtonText, ref _finishButtonText, value);
            }
        }


        private bool _isApprove;
        /// <summary>
        /// RefreshAsync writes _isApprove directly, so this setter's notification does not fire
        /// there; the title and button text are assigned explicitly instead.
        /// </summary>
        public bool IsApprove
        {
            get => _isApprove;
            set
            {
                // Set returns true only when the value actually changed, so FinishButtonText is
                // re-notified only on a real change.
                if (Set(() => IsApprove, ref _isApprove, value))
                {
                    RaisePropertyChanged(() => FinishButtonText);
                }
            }
        }

        private SalesOrderGeneralDetailViewModel _generalDetail;
        public SalesOrderGeneralDetailViewModel GeneralDetail
        {
            get => _generalDetail;
            set => Set(() => GeneralDetail, ref _generalDetail, value);
        }

        private SalesOrderCustomerDetailViewModel _customerDetail;
        public SalesOrderCustomerDetailViewModel CustomerDetail
        {
            get => _customerDetail;
            set => Set(() => CustomerDetail, ref _customerDetail, value);
        }

        private SalesOrderDeliveryDetailViewModel _deliveryDetail;
        public SalesOrderDeliveryDetailViewModel DeliveryDetail
        {
            get => _deliveryDetail;
            set => Set(() => DeliveryDetail, ref _deliveryDetail, value);
        }

        private string _projectDesc;
        public string ProjectDesc
        {
            get => _projectDesc;
            set => Set(() => ProjectDesc, ref _projectDesc, value);
        }

        private string _coyCurrencyId;
        public string CoyCurrencyId
        {
            get => _coyCurrencyId;
            set => Set(() => CoyCurrencyId, ref _coyCurrencyId, value);
        }

        private string _orderNote;
        public string OrderNote
        {
            get => _orderNote;
            set => Set(() => OrderNote, ref _orderNote, value);
        }

        /// <summary>
        /// Read from the "IsUploadQuoteDocToCloud" parameter and used only in the email request
        /// sent after a conversion.
        /// </summary>
        private bool _isUploadQuoteDocToCloud;

        #endregion

        #region Main Mehods
        public EntitySalesQuoteApproveWizardDialogViewModel() : base()
        {
        }

        /// <summary>
        /// Starts with an empty wrapper; RefreshAsync replaces it once the parameters arrive.
        /// </summary>
        protected override void Initialise()
        {
            SharedData = new SalesQuoteApproveWizardWrapper();
        }

        /// <summary>
        /// Each step receives the SharedData reference current at creation time, so steps must be
        /// recreated whenever SharedData is reassigned.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<SalesQuoteApproveWizardWrapper>> CreateItems(INavigationContext navigationContext)
        {
            var result = new List<WizardStepViewModel<SalesQuoteApproveWizardWrapper>>();

            // RaiseCommandChanges is handed to each step so it can refresh the wizard's command
            // states when its own state changes.
            result.Add(new EntitySalesQuoteApproveDetailsViewModel(NavigationContext, SharedData, RaiseCommandChanges));
            result.Add(new EntitySalesQuoteApproveOrderLinesViewModel(NavigationContext, SharedData, RaiseCommandChanges));

            // Every rebuild resets the wizard to the first step, the details page.
            CurrentStep = result.FirstOrDefault();
            return result;
        }


        protected override async Task Finish()
        {
            // With IsApprove true the quote moves to APPROVED; with false, including a missing or
            // non-bool parameter, it is converted to an order.
            EntitySalesOrderStatus statusType = _isApprove ? EntitySalesOrderStatus.APPROVED : EntitySalesOrderStatus.CONVERTTOORDER;
            await MoveToStage(statusType);
        }

        private async Task MoveToStage(EntitySalesOrderStatus statusType)
        {
            UpdateResponse<bool> result = null;
            try
            {
                // Busy markers are paired: each AddIsBusy here and in the email branch has its own
                // RemoveIsBusy in a finally block.
                AddIsBusy();
                if (statusType == EntitySalesOrderStatus.APPROVED)
                {
                    // The status is sent as the enum's key value obtained from EnumsHelper, not as
                    // the enum name.
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.UpdateSalesOrderStatus(
                       new UpdateSalesOrderStatusRequest()
                       {
                           SalesOrderId = _sloId,
                           Status = EnumsHelper.GetKeyValue(EntitySalesOrderStatus.APPROVED)
                       }, CreateCurrentCancelationToken());
                }
                else
                {
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.ConvertSalesQuoteToOrder(
                        new SalesOrderRequest()
                        {
                            AccountingCompanyId = _coyId,
                            OrderNumber = _orderNo
                        }, CreateCurrentCancelationToken());

                    // The email is sent only when the conversion reports OperationSuccess; its
                    // outcome does not affect whether the dialog closes.
                    if (result.OperationSuccess)
                    {
                        // The email call gets a new cancellation token rather than reusing the one
                        // from the conversion call.
                        var token = CreateCurrentCancelationToken();
                        var request = new SalesOrderSendEmailRequest()
                        {
                            CoyId = this._coyId,
                            OrderNumber = this._orderNo,
                            Slo_Id = this._sloId,
                            IsUploadQuoteDocToCloud = _isUploadQuoteDocToCloud,
                            IsIncludeNotes = true
                        };
                        AddIsBusy();
                        string resultSalesOrderEmail = string.Empty;
                        // Cancelling the email is swallowed here, so the conversion result is
                        // still processed below.
                        try
                        {
                            resultSalesOrderEmail = await VMService.DataService.AccountsServiceCoreAPI.SalesQuoteAndOrderSendEmail(request, token);
                        }
                        catch (OperationCanceledException)
                        {

                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // A cancelled service call is swallowed; if it happens before result is assigned,
                // result stays null and the dialog stays open.
                RemoveIsBusy();
            }

            // Both a non-null response and Result true are required. For example, a conversion
            // returning Result false shows no alert and keeps the dialog open, even if
            // OperationSuccess triggered the email.
            if (result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Sales order status updated successfully.");
                if (_refreshList != null) _refreshList();
                CloseAfterSave();
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary skips all reading, but the steps are still
            // rebuilt below.
            if (parameter is Dictionary<string, object> input)
            {
                if (input.ContainsKey("SelectedItem"))
                {
                    // The "as" casts yield null when a key holds a value of the wrong type.
                    _sloId = input["SelectedItem"] as string;
                }
                if (input.ContainsKey("AccountingCompanyId"))
                {
                    _coyId = input["AccountingCompanyId"] as string;
                }
                if (input.ContainsKey("OrderNumber"))
                {
                    _orderNo = input["OrderNumber"] as string;
                }
                if (input.ContainsKey("IsApprove"))
                {
                    // A value that is not a bool falls back to false, which selects the convert
                    // path.
                    _isApprove = input["IsApprove"] is bool ? (bool)input["IsApprove"] : false;
                }
                if (input.ContainsKey("RefreshList"))
                {
                    _refreshList = input["RefreshList"] as Action;
                }

                if (input.ContainsKey("BaseCurrency"))
                {
                    CoyCurrencyId = input["BaseCurrency"] as string;
                }

                if (input.ContainsKey("ProjectDesc"))
                {
                    ProjectDesc = input["ProjectDesc"] as string;
                }

                if (input.ContainsKey("GeneralDetail"))
                {
                    GeneralDetail = input["GeneralDetail"] as SalesOrderGeneralDetailViewModel;
                }

                if (input.ContainsKey("CustomerDetail"))
                {
                    CustomerDetail = input["CustomerDetail"] as SalesOrderCustomerDetailViewModel;
                }
                if (input.ContainsKey("DeliveryDetail"))
                {
                    DeliveryDetail = input["DeliveryDetail"] as SalesOrderDeliveryDetailViewModel;
                }
                if (input.ContainsKey("OrderNotes"))
                {
                    OrderNote = input["OrderNotes"] as string;
                }
                if (input.ContainsKey("IsUploadQuoteDocToCloud"))
                {
                    _isUploadQuoteDocToCloud = (bool)input["IsUploadQuoteDocToCloud"];
                }


                // Built after every key is read. Keys missing from this call keep values from
                // earlier calls, because the fields persist between refreshes.
                SharedData = new SalesQuoteApproveWizardWrapper()
                {
                    AccountingCompanyId = _coyId,
                    SloId = _sloId,
                    OrderNumber = _orderNo,
                    CustomerDetail = CustomerDetail,
                    GeneralDetail = GeneralDetail,
                    DeliveryDetail = DeliveryDetail,
                    ProjectDesc = ProjectDesc,
                    CoyCurrencyId = CoyCurrencyId,
                    Note = OrderNote
                };

                // IsApprove returns the _isApprove value just read, so the title and button text
                // follow the parameter.
                Title = IsApprove == true ? "Approve Quote" : "Convert to Order";
                FinishButtonText = IsApprove == true ? "Approve" : "Convert to Order";
            }


            // The steps are cleared and recreated so they reference the wrapper just built rather
            // than the one from Initialise.
            Steps.Clear();
            Steps.AddRange(CreateItems(NavigationContext));
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each detail view model is set to null after its Cleanup, so a repeated Cleanup does not
        /// clean it up twice.
        /// </summary>
        public override void Cleanup()
        {
            if (_generalDetail != null)
            {
                _generalDetail.Cleanup();
                _generalDetail = null;
            }
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }
            if (_deliveryDetail != null)
            {
                _deliveryDetail.Cleanup();
                _deliveryDetail = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
