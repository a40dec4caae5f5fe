/*
 * Hosts the two-step wizard that copies a sales order into a new quotation, using a
 * CopySalesOrderRequestViewModel as the data the steps share. CreateItems builds the details step
 * and the order-lines step, and RefreshAsync then reads the source company and order from a
 * parameter dictionary. It fetches the general details, customer details, chart header and company
 * currency in parallel, then feeds the results into the two steps. Finish sends SharedData.Entity
 * to the CopySalesOrder service, announces the new order with an EntityChangedMessage and closes
 * the wizard. The fetch methods read the _coyId and _orderNo fields that RefreshAsync sets, so
 * they rely on RefreshAsync having stored them first.
 */
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary.CopyQuote
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.SalesOrder;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.OrderLines;

    public class SalesOrderCopyQuoteViewModel : WizardViewModel<CopySalesOrderRequestViewModel>
    {
        #region Private members
        /// <summary>
        /// Chart header id of the source company, handed to the line collection; it keeps its
        /// previous value when a lookup returns a blank identifier.
        /// </summary>
        string _chhId = null;
        /// <summary>
        /// Source company id and order number, set by RefreshAsync and read by every fetch method.
        /// </summary>
        string _coyId;
        string _orderNo = null;

        /// <summary>
        /// Step references are kept so that refresh results can be pushed into them; they are null
        /// until CreateItems runs.
        /// </summary>
        private SalesOrderCopyDetailsViewModel _salesOrderCopyDetails;
        private SalesOrderCopyOrderLinesViewModel _salesOrderCopyOrderLines;

        /// <summary>
        /// Currency of the source company, given to the line collection as CoyCurrId.
        /// </summary>
        private string _coyCurr;

        #endregion

        #region Constructors and Destructors

        public SalesOrderCopyQuoteViewModel() : base("Copy Quotation", "Copy Quotation", new ResourceIcon("CopyGeometry"))
        {
            // Creates the shared request at construction time, so CreateItems can hand it to both
            // steps.
            this.SharedData = new CopySalesOrderRequestViewModel(new CopySalesOrderRequest(), this.NavigationContext);
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     This method refreshes the data in the view model
        /// </summary>
        /// <param name="parameter">The context for the refresh encapsulated as a dictionary containing inter alia: companyId, orderId</param>
        /// <returns>Task enabling asynchronous code execution</returns>
        
        public override async Task RefreshAsync(object parameter)
        {            
            // Any parameter other than a Dictionary<string, object> is ignored. Values must be
            // strings or null, as the casts throw InvalidCastException otherwise.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;

                // The fields are overwritten even when a key is absent, so a refresh without these
                // keys leaves them null.
                _coyId = param.ContainsKey("AccountingCompanyId") ? (string)param["AccountingCompanyId"] : null;
                _orderNo = param.ContainsKey("OrderNumber") ? (string)param["OrderNumber"] : null;
                var _coyName = param.ContainsKey("AccountingCompanyName") ? (string)param["AccountingCompanyName"] : null;
                var _curId = param.ContainsKey("CurrencyId") ? (string)param["CurrencyId"] : null;

                if (this.SharedData == null)
                {
                    this.SharedData = new CopySalesOrderRequestViewModel(new CopySalesOrderRequest(), this.NavigationContext);
                }

                // Without both a company id and an order number nothing is fetched, but the first
                // step is still selected below.
                if (!String.IsNullOrWhiteSpace(_coyId) && !String.IsNullOrWhiteSpace(_orderNo))
                {
                    this.SharedData.SourceCoyId = _coyId;
                    this.SharedData.SourceOrderNo = _orderNo;
                    this.SharedData.SourceCoyName = _coyName;
                    this.SharedData.CurId = _curId;

                    // Replaces the current cancellation token with a fresh one, which all four
                    // fetches then share.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    // Each fetch handles OperationCanceledException itself, so this await
                    // completes normally after a cancellation and the steps simply keep their
                    // earlier data.
                    await Task.WhenAll(
                        this.GetGeneralDetails(token),
                        this.GetCustomerDetails(token),
                        this.GetCoyChhIdAsync(token),
                        this.GetCoyCurrency(token));

                    if (this._salesOrderCopyDetails != null)
                    {
                        // Runs only after both detail fetches have finished, because SetData needs
                        // the general and customer responses.
                        this._salesOrderCopyDetails.SetData();
                    }

                    if (this._salesOrderCopyOrderLines != null)
                    {
                        // The collection is created once; OnRefreshComplete is hooked only then,
                        // so line edits update the wizard commands.
                        if (this._salesOrderCopyOrderLines.OrderLineCollection == null)
                        {
                            this._salesOrderCopyOrderLines.OrderLineCollection = new EntSalesOrderLineEditableCollectionViewModel(this.NavigationContext, null);
                            this._salesOrderCopyOrderLines.OrderLineCollection.OnRefreshComplete += this.AttachPropertyChangeEvents;
                        }
                        // ChhId and CoyCurrId are set before SetData and Refresh, so the refresh
                        // runs with the values fetched above.
                        this._salesOrderCopyOrderLines.OrderLineCollection.ChhId = this._chhId;
                        this._salesOrderCopyOrderLines.OrderLineCollection.CoyCurrId = this._coyCurr;
                        this._salesOrderCopyOrderLines.OrderLineCollection.SetData(_coyId, _orderNo, _coyName, _curId);
                        this._salesOrderCopyOrderLines.OrderLineCollection.Refresh();
                    }
                }
                if (this.Steps != null && this.Steps.Any())
                {
                    // Returns the wizard to its first step on every refresh.
                    this.CurrentStep = this.Steps.FirstOrDefault();
                    this.CurrentStep.IsSelected = true;

                    this.RaisePropertyChanged(() => this.Steps);
                }
            }
        }
        
        /// <summary>
        ///     Create the wizard steps
        /// </summary>
        /// <param name="navigationContext">The current navigation context</param>
        /// <returns>The collection of wizard steps</returns>
        protected override IEnumerable<WizardStepViewModel<CopySalesOrderRequestViewModel>> CreateItems(INavigationContext navigationContext)
        {
            // The step numbers 1 and 2 set the order: the quotation details come before the order
            // lines, and both share the same SharedData instance.
            this._salesOrderCopyDetails = new SalesOrderCopyDetailsViewModel(this.NavigationContext, this.RaiseCommandChanges, this.SharedData, 1);
            this.Steps.Add(this._salesOrderCopyDetails);

            this._salesOrderCopyOrderLines = new SalesOrderCopyOrderLinesViewModel(this.NavigationContext, this.RaiseCommandChanges, this.SharedData, 2);
            this.Steps.Add(this._salesOrderCopyOrderLines);

            return this.Steps;
        }

        /// <summary>
        ///     Perform the action for the "Finish" wizard operation
        /// </summary>
        /// <returns>Task enabling asynchronous code execution</returns>
        protected override async Task Finish()
        {
            // Stays null when the call is cancelled, which leads to the close-without-message path
            // below.
            UpdateResponse<SalesOrderIdentifier> result = null;

            this.AddIsBusy();

            try
            {
                this.ReleaseCurrentCancelationToken();

                var cancelToken = this.CreateCurrentCancelationToken();

                // Sends the entity built by the steps: the header values from step 1's GoNext and
                // the line list from step 2's GoNext.
                result = await this.VMService.DataService.SalesOrderServiceCoreAPI.CopySalesOrder(this.SharedData.Entity, cancelToken);
            }
            catch (OperationCanceledException ex)
            {}

            this.RemoveIsBusy();

            // Dirty flags are cleared whether or not the copy succeeded, before the wizard closes.
            this.PrepareCancel();
            this.ClearAllIsDirty();

            if (result != null && result.Result != null)
            {
                // Announces the new order as Added, tagged with the navigation context id, or an
                // empty string when there is no context.
                Messenger.Default.Send(new EntityChangedMessage<EntitySalesOrderPreview>(
                    new EntitySalesOrderPreview()
                    {
                        AccountingCompanyId = result.Result.CoyId,
                        OrderNumber = result.Result.OrderNo
                    },
                    ChangeTypes.Added,
                    this.NavigationContext != null ? this.NavigationContext.ID : string.Empty));

                this.Close();

                // Closes first, then reports the new company id and order number to the user.
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, string.Format("Quote copied successfully. A new quotation {0} - {1} has been created.", result.Result.CoyId, result.Result.OrderNo));
            }
            else
            {
                this.Close();
            }
        }

        public override void PrepareCancel()
        {
            if (this.SharedData != null)
            {
                // Clears dirty state on both the shared request and the navigation context before
                // the base cancel logic runs.
                this.SharedData.ClearIsDirty();
            }
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
            base.PrepareCancel();
        }

        public async Task GetGeneralDetails(CancellationToken token)
        {
            SalesOrderGeneralDetail generalDetailResponse = null;
            // The busy counter is always decremented in finally. A cancelled call leaves the
            // response null, so the step keeps its previous general details.
            this.AddIsBusy();
            try
            {
                generalDetailResponse = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(_coyId, _orderNo, token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (generalDetailResponse != null)
            {
                if (this._salesOrderCopyDetails != null)
                {
                    this._salesOrderCopyDetails.GeneralDetailResponse = generalDetailResponse;
                }
            }
        }

        public async Task GetCustomerDetails(CancellationToken token)
        {
            SalesOrderCustomerDetail customerDetailResponse = null;
            this.AddIsBusy();
            try
            {
                // Same pattern as GetGeneralDetails, but it fills the details step's
                // CustomerDetailResponse.
                customerDetailResponse = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderCustomerDetail(_coyId, _orderNo, token);
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (customerDetailResponse != null)
            {
                if (this._salesOrderCopyDetails != null)
                {
                    this._salesOrderCopyDetails.CustomerDetailResponse = customerDetailResponse;
                }
            }
        }


        void AttachPropertyChangeEvents()
        {
            // Runs when the line collection finishes refreshing and subscribes each loaded line,
            // so that any property change on a line raises the wizard's command changes.
            if (this._salesOrderCopyOrderLines.OrderLineCollection != null && this._salesOrderCopyOrderLines.OrderLineCollection.Any())
            {
                // ToList takes a snapshot, so the subscription loop does not enumerate the live
                // collection.
                this._salesOrderCopyOrderLines.OrderLineCollection.ToList().ForEach(x => x.PropertyChanged += OrderLine_PropertyChanged);
            }
        }

        void OrderLine_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private async Task GetCoyChhIdAsync(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                // Looks up the chart header for the source company; a null response or a blank
                // identifier leaves _chhId unchanged.
                var responseObj = await this.VMService.DataService.AccountsServiceCoreAPI.GetChartHeaderForAccCompany(new GetChartHeaderForAccCompanyRequest { AccountingCompanyId = _coyId }, token);
                if (responseObj != null && !string.IsNullOrWhiteSpace(responseObj.Identifier))
                {
                    _chhId = responseObj.Identifier;
                }
            }
            catch (OperationCanceledException ex)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private async Task GetCoyCurrency(CancellationToken token)
        {
            // Skipped when there is no company id; when the lookup is cancelled or returns null,
            // _coyCurr keeps its previous value.
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                AccCompanyDetail Acccompany = null;
                this.AddIsBusy();
                try
                {
                    Acccompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_coyId, token);
                }
                catch (OperationCanceledException ex)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (Acccompany != null)
                {
                    _coyCurr = Acccompany.CoyCurr;
                }
            }
        }

        public override void Cleanup()
        {
            // Cleans up both steps, which release their own request and collection, and then drops
            // the references before the base cleanup.
            if (this._salesOrderCopyDetails != null)
            {
                this._salesOrderCopyDetails.Cleanup();
                this._salesOrderCopyDetails = null;
            }
            if (_salesOrderCopyOrderLines != null)
            {
                _salesOrderCopyOrderLines.Cleanup();
                _salesOrderCopyOrderLines = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
