/*
 * Implements the first step of the copy-quotation wizard, where the user reviews and edits the
 * header of the new quotation. The host wizard fills GeneralDetailResponse and
 * CustomerDetailResponse from the source order and then calls SetData, which combines them with
 * the source company and order in SharedData into an editable CreateEntSalesQuoteRequest. When the
 * user moves on, GoNext copies the edited values back into the shared
 * CopySalesOrderRequestViewModel, which later steps and the final copy call read. SetData must run
 * after both responses are set, or the step keeps no request and Validate fails.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary.CopyQuote
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Concurrent;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.SalesOrder;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
    using EvraTo.Framework.Common.Services;

    public class SalesOrderCopyDetailsViewModel : WizardStepViewModel<CopySalesOrderRequestViewModel>
    {
        #region Private members

        /// <summary>
        /// Source order header as loaded by the wizard; null until that fetch succeeds.
        /// </summary>
        private SalesOrderGeneralDetail _generalDetailResponse;
        private SalesOrderCustomerDetail _customerDetailResponse;
        /// <summary>
        /// Editable request built by SetData; owned by this step and released through its Cleanup
        /// before it is replaced or dropped.
        /// </summary>
        private CreateEntitySalesQuoteDetailViewModel _createEntSalesQuoteRequest;

        #endregion 

        #region Public properties

        public SalesOrderGeneralDetail GeneralDetailResponse
        {
            get
            {
                return this._generalDetailResponse;
            }

            set
            {
                // Assigned through Set rather than directly, so bindings on this property are
                // notified.
                Set(()=>this.GeneralDetailResponse, ref this._generalDetailResponse, value);
            }
        }

        public SalesOrderCustomerDetail CustomerDetailResponse
        {
            get
            {
                return this._customerDetailResponse;
            }

            set
            {
                this.Set(()=>this.CustomerDetailResponse, ref this._customerDetailResponse, value);
            }
        }

        public CreateEntitySalesQuoteDetailViewModel CreateEntSalesQuoteRequest
        {
            get
            {
                return this._createEntSalesQuoteRequest;
            }

            set
            {
                Set(() => this.CreateEntSalesQuoteRequest, ref this._createEntSalesQuoteRequest, value);
            }
        }

        #endregion

        #region Constructors and Destructors

        public SalesOrderCopyDetailsViewModel(INavigationContext context, Action raiseCommandChangesAction, CopySalesOrderRequestViewModel copyOrderRequest, int stepNumber) : base(context, "Quotation Details", raiseCommandChangesAction, copyOrderRequest, stepNumber)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Support the steps when going next
        /// </summary>
        public override void GoNext()
        {
            // With no request or no shared data nothing is copied, but base.GoNext still runs.
            if (this.CreateEntSalesQuoteRequest != null && this.SharedData != null)
            {
                // DestinationCoyId starts as SourceCoyId, because SetData seeds CoyId from it, so
                // the copy targets the source company unless the user changes it.
                this.SharedData.DestinationCoyId = this.CreateEntSalesQuoteRequest.CoyId;
                this.SharedData.QuoteName = this.CreateEntSalesQuoteRequest.QuoteName;
                this.SharedData.CurId = this.CreateEntSalesQuoteRequest.CurId;
                this.SharedData.ProjectId = this.CreateEntSalesQuoteRequest.ProjectId;
                this.SharedData.CustCmpId = this.CreateEntSalesQuoteRequest.CustCmpId;
                this.SharedData.CustReference = this.CreateEntSalesQuoteRequest.CustReference;
                this.SharedData.CustCoyId = this.CreateEntSalesQuoteRequest.CustCoyId;
                this.SharedData.CustOrderNumber = this.CreateEntSalesQuoteRequest.CustOrderNumber;
                this.SharedData.ReqDeliveryDate = this.CreateEntSalesQuoteRequest.ReqDeliveryDate;
                this.SharedData.ReqShipDate = this.CreateEntSalesQuoteRequest.ReqShipDate;
                this.SharedData.ExpiryDate = this.CreateEntSalesQuoteRequest.ExpiryDate;
                this.SharedData.ReqDeliveryLocation = this.CreateEntSalesQuoteRequest.ReqDeliveryLocation;
                this.SharedData.Note = this.CreateEntSalesQuoteRequest.Note;
                // Set so that the data is fetched again once the copy has been saved.
                this.SharedData.RefetchAfterSave = true;
            }

            base.GoNext();
        }

        /// <summary>
        ///     Validate data before navigating to next
        /// </summary>
        /// <returns>Validity state</returns>
        public override bool Validate()
        {
            // Uses the non-short-circuit & so base.Validate() always runs, even when the request
            // is missing or invalid; a null request yields false.
            return (this.CreateEntSalesQuoteRequest != null && this.CreateEntSalesQuoteRequest.Validate()) & base.Validate();
        }

        public void SetData()
        {
            // Any earlier request is cleaned up and cleared through the field, without Set, so a
            // repeated refresh never leaves two live requests.
            if (this.CreateEntSalesQuoteRequest != null)
            {
                this._createEntSalesQuoteRequest.Cleanup();
                this._createEntSalesQuoteRequest = null;
            }
            // If either response is still null, for example when its fetch was cancelled, no
            // request is built and Validate returns false.
            if (_generalDetailResponse != null && this._customerDetailResponse != null && SharedData != null)
            {
                // CoyId and OrderNo come from the source, the name, currency, project and customer
                // fields from the fetched responses, and the order number, dates, delivery
                // location and note start empty for the new quotation.
                this.CreateEntSalesQuoteRequest = new CreateEntitySalesQuoteDetailViewModel(
                    new CreateEntitySalesQuoteDetail()
                    {
                        CoyId = SharedData.SourceCoyId,
                        OrderNo = SharedData.SourceOrderNo,
                        QuoteName = _generalDetailResponse.OrderName,
                        CurId = _generalDetailResponse.CurId,
                        ProjectId = _generalDetailResponse.ProjectId,
                        CustCmpId = _customerDetailResponse.CustCmpId,
                        CustReference = _customerDetailResponse.CustReference,
                        CustCoyId = _customerDetailResponse.CustCoyId,
                        CustOrderNumber = null,
                        ReqDeliveryDate = null,
                        ReqShipDate = null,
                        ExpiryDate = null,
                        ReqDeliveryLocation = null,
                        Note = null,
                    },
                    this.NavigationContext,
                    this.SharedData.SourceCoyName,
                    false,
                    true);
            }
        }

        public override void Cleanup()
        {
            // Releases the request and both responses before the base cleanup, so a reused step
            // starts with no data from the source order.
            if (this.CreateEntSalesQuoteRequest != null)
            {
                this._createEntSalesQuoteRequest.Cleanup();
                this._createEntSalesQuoteRequest = null;
            }
            if (_generalDetailResponse != null)
            {
                this._generalDetailResponse = null;
            }
            if (_customerDetailResponse != null)
            {
                this._customerDetailResponse = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
