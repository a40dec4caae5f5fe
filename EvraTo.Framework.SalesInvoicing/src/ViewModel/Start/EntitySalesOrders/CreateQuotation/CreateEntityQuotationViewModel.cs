/*
 * Drives the screen for creating a new sales quotation or editing an existing one. Refresh reads
 * navigation parameters, and in edit mode it loads the general, customer and delivery details of
 * the order at the same time under one cancellation token. It then merges them into a single
 * CreateEntitySalesQuoteDetail wrapped in a detail view model; in new mode that entity starts
 * empty. Property changes on the wrapper re-evaluate SaveCommand, which is enabled only while the
 * navigation context is dirty. Save sends the entity as JSON, then broadcasts an update or add
 * message, alerts the user and closes. Close asks for confirmation while unsaved changes exist.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using Telerik.Windows.Controls.Navigation;
using EvraTo.DataServices.Shared.Tokens;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Resource;
using System.Threading;
#region Models
#endregion
#region ViewModel
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.SalesOrder;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.CreateQuotation
{
    public class CreateEntityQuotationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the OnRefreshComplete navigation parameter and cleared in Cleanup.
        /// </summary>
        private Action _refreshOnChange;
        /// <summary>
        /// Together with _orderNo, set by Refresh before the three detail fetches run, which use
        /// both as the lookup key.
        /// </summary>
        private string _coyId;
        private string _orderNo;
        private bool _isEdit;
        private CreateEntitySalesQuoteDetailViewModel _createEntSalesQuoteRequest;
        /// <summary>
        /// Filled by the three Get*Details fetches. A cancelled fetch leaves its field at whatever
        /// value it held before, which is null after Cleanup.
        /// </summary>
        private SalesOrderGeneralDetail _generalDetailViewModel;
        private SalesOrderCustomerDetail _customerDetailViewModel;
        private SalesOrderDeliveryDetail _deliveryDetailViewModel;

        private RelayCommand _saveCommand;

        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        public CreateEntitySalesQuoteDetailViewModel CreateEntSalesQuoteRequest
        {
            get { return _createEntSalesQuoteRequest; }
            set
            {
                Set(() => CreateEntSalesQuoteRequest, ref _createEntSalesQuoteRequest, value);
            }
        }

        public RelayCommand SaveCommand
        {
            // Created on first access. Its CanExecute is re-queried through RaiseCommandChanges
            // whenever the wrapper raises PropertyChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public CreateEntityQuotationViewModel() : base("New Quotation", "New Quotation", new ResourceIcon("PurchasingGeometry"))
        {

        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; parameter is processed; anything else goes
        /// straight to base.Refresh. A missing key yields null, or false for IsEditMode. A present
        /// value is cast directly, so a value of the wrong type throws InvalidCastException.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _refreshOnChange = (Action)(param.ContainsKey(NavigationParameterConstant.OnRefreshComplete) ? param[NavigationParameterConstant.OnRefreshComplete] : null);
                string _sloId = (string)(param.ContainsKey("SloId") ? param["SloId"] : null);
                _coyId = (string)(param.ContainsKey(NavigationParameterConstant.AccountingCompanyId) ? param[NavigationParameterConstant.AccountingCompanyId] : null);
                string _coyName = (string)(param.ContainsKey(NavigationParameterConstant.AccountingCompanyName) ? param[NavigationParameterConstant.AccountingCompanyName] : null);
                _orderNo = (string)(param.ContainsKey(NavigationParameterConstant.OrderNumber) ? param[NavigationParameterConstant.OrderNumber] : null);
                IsEdit = (bool)(param.ContainsKey(NavigationParameterConstant.IsEditMode) ? param[NavigationParameterConstant.IsEditMode] : false);

                // The previous wrapper is cleaned up before a new one is assigned below.
                if(CreateEntSalesQuoteRequest != null)
                {
                    _createEntSalesQuoteRequest.Cleanup();
                }

                if (IsEdit)
                {
                    // A fresh token is created after releasing the current one, and all three
                    // fetches share it.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // The fetches run concurrently. Each one swallows OperationCanceledException,
                    // so WhenAll still completes after a cancellation. Any other exception
                    // surfaces here.
                    await Task.WhenAll(GetGeneralDetails(token), GetCustomerDetails(token), GetDeliveryDetails(token));
                    Title = "Edit Quotation";

                    // A new wrapper is built only when all three detail objects are present.
                    if(_generalDetailViewModel != null && _customerDetailViewModel != null && _deliveryDetailViewModel != null)
                    {
                        // Quote name, currency, project and note come from the general detail, the
                        // customer fields from the customer detail, and the dates and location
                        // from the delivery detail. The wrapper also receives the company name,
                        // the edit flag and false.
                        CreateEntSalesQuoteRequest = new CreateEntitySalesQuoteDetailViewModel(new CreateEntitySalesQuoteDetail()
                        {
                            SloId = _sloId,
                            CoyId = _coyId,
                            OrderNo = _orderNo,
                            QuoteName = _generalDetailViewModel.OrderName,
                            CurId = _generalDetailViewModel.CurId,
                            ProjectId = _generalDetailViewModel.ProjectId,
                            CustCmpId = _customerDetailViewModel.CustCmpId,
                            CustReference = _customerDetailViewModel.CustReference,
                            CustCoyId = _customerDetailViewModel.CustCoyId,
                            CustOrderNumber = _customerDetailViewModel.CustOrderNumber,
                            ReqDeliveryDate = _deliveryDetailViewModel.ReqDeliveryDate,
                            ReqShipDate = _deliveryDetailViewModel.ReqShipDate,
                            ExpiryDate = _deliveryDetailViewModel.ExpiryDate,
                            ReqDeliveryLocation = _deliveryDetailViewModel.ReqDeliveryLocation,
                            Note = _generalDetailViewModel.Note
                        }, 
                        NavigationContext,
                        _coyName,
                        _isEdit, false);
                    } 
                }
                else
                {
                    Title = "New Quotation";
                    // New mode starts from an empty entity with no company name and the edit flag
                    // off.
                    CreateEntSalesQuoteRequest = new CreateEntitySalesQuoteDetailViewModel(new CreateEntitySalesQuoteDetail(), NavigationContext, null, false, false);
                }

                if (_createEntSalesQuoteRequest != null)
                {
                    // Any property change on the wrapper re-raises CanExecuteChanged, so the Save
                    // button follows the dirty state.
                    _createEntSalesQuoteRequest.PropertyChanged += (sender, eventArgs) => {
                        this.RaiseCommandChanges();
                    };
                }
            }

            // In edit mode this runs only after the awaited fetches have finished.
            base.Refresh(parameter);
        }
        /// <summary>
        /// AddIsBusy is paired with RemoveIsBusy in finally, so the busy count stays balanced on
        /// success, cancellation or error.
        /// </summary>
        public async Task GetGeneralDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _generalDetailViewModel = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(_coyId, _orderNo, token);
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
        /// Same busy and cancellation pattern as GetGeneralDetails, filling
        /// _customerDetailViewModel.
        /// </summary>
        public async Task GetCustomerDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _customerDetailViewModel = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderCustomerDetail(_coyId, _orderNo, token);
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
        /// Same busy and cancellation pattern as GetGeneralDetails, filling
        /// _deliveryDetailViewModel.
        /// </summary>
        public async Task GetDeliveryDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _deliveryDetailViewModel = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderDeliveryDetail(_coyId, _orderNo, token);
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
        /// False when there is no navigation context or nothing has changed.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Nothing happens unless a wrapper exists and its Validate returns true. If the call is
        /// cancelled, response stays null and the view stays open.
        /// </summary>
        private async void Save()
        {
            if (CreateEntSalesQuoteRequest != null && CreateEntSalesQuoteRequest.Validate())
            {
                ReleaseCurrentCancelationToken();
                UpdateResponse<CreateEntitySalesQuoteDetail> response = null;
                CreateEntSalesQuoteRequest request = new CreateEntSalesQuoteRequest();
                // The entity travels as a JSON string. RefetchAfterSave is set so the response
                // carries the saved entity, whose CoyId and OrderNo feed the message and alert
                // below.
                request.EntSalesQuoteRequest = Newtonsoft.Json.JsonConvert.SerializeObject(CreateEntSalesQuoteRequest.Entity);
                request.RefetchAfterSave = true;
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.CreateEntitySalesQuote(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.OperationSuccess && response.Result != null)
                {
                    // The dirty flag is cleared before Close so Close skips the confirmation
                    // prompt.
                    NavigationContext.ClearIsDirty();

                    if(IsEdit)
                    {
                        // Notifies listeners that the order changed, tagged Update and sourced
                        // from this context's ID, or from an empty string when there is no
                        // context.
                        Messenger.Default.Send(new EntityChangedMessage<EntitySalesOrderPreview>(new EntitySalesOrderPreview() { AccountingCompanyId = response.Result.CoyId, OrderNumber = response.Result.OrderNo }, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty));
                        this.VMService.DialogService.AlertOnUI(MessageType.Information, "Quotation details updated successfully.");
                    }
                    else
                    {
                        // Same message tagged Add. The alert shows the new key as company and
                        // order number, for example "C1 - 1001".
                        Messenger.Default.Send(new EntityChangedMessage<EntitySalesOrderPreview>(new EntitySalesOrderPreview() { AccountingCompanyId = response.Result.CoyId, OrderNumber = response.Result.OrderNo }, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty));
                        this.VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("New quotation {0} - {1} is created successfully.", response.Result.CoyId, response.Result.OrderNo) );
                    }
                    
                    Close();
                }
            }
        }

        public override void Close()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                // Only an explicit yes discards the changes and closes. No or a dismissed dialog
                // (null) leaves the view open and dirty.
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", delegate (bool? confirmed) {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                            base.Close();
                        }
                    }
                });
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// The null check skips the raise when SaveCommand has never been accessed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans up and releases the wrapper, then drops the callback, the fetched details and the
        /// command before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_createEntSalesQuoteRequest != null)
            {
                _createEntSalesQuoteRequest.Cleanup();
                _createEntSalesQuoteRequest = null;
            }

            if(_refreshOnChange != null)
            {
                _refreshOnChange = null;
            }

            if (_generalDetailViewModel != null)
            {
                _generalDetailViewModel = null;
            }

            if (_customerDetailViewModel != null)
            {
                _customerDetailViewModel = null;
            }

            if (_deliveryDetailViewModel != null)
            {
                _deliveryDetailViewModel = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
