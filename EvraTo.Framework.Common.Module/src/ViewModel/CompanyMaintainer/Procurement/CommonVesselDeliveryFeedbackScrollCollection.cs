/*
 * Pages supplier vessel delivery feedback into a scrolling list that is driven by a search form.
 * The constructor creates the request view model and listens to its changes so the search
 * command's can-execute state is raised again. Running the command validates the request and
 * refreshes the collection. GetItems validates once more, sends the request entity with the paging
 * details to the purchasing data service and wraps each returned row in a view model. Cleanup
 * unhooks the request's event before cleaning the request up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Common;


namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Procurement
{
    public partial class CommonVesselDeliveryFeedbackScrollCollection : BaseScrollCollection<VesselDeliveryFeedbackDetailResponseViewModel>
    {
        /// <summary>
        /// Search criteria; its Entity is the payload sent with every page request, and its
        /// Validate result gates both the command and loading.
        /// </summary>
        private VesselDeliveryFeedbackDetailRequestViewModel _supplierRequest;
        private RelayCommand _searchSupplierDeliveryCommand;

        public RelayCommand SearchSupplierDeliveryCommand
        {
            get
            {
                // Created on first read only; the change handler relies on the field staying null
                // until then.
                return _searchSupplierDeliveryCommand ?? (_searchSupplierDeliveryCommand = new RelayCommand(SearchSupplierDelivery));
            }
        }



        public CommonVesselDeliveryFeedbackScrollCollection(INavigationContext context)
         : base(context, false)
        {
            SupplierRequest = new VesselDeliveryFeedbackDetailRequestViewModel(context);
            SupplierRequest.PropertyChanged += SupplierRequest_PropertyChanged;

        }

        private void SupplierRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Checks the field rather than the property, so a change made before the command was
            // ever read does not create it just to raise the event.
            if (_searchSupplierDeliveryCommand != null)
            {
                SearchSupplierDeliveryCommand.RaiseCanExecuteChanged();
            }
        }
        private void SearchSupplierDelivery()
        {
            if (SupplierRequest != null)
            {
                if (SupplierRequest.Validate())
                {
                    this.Refresh();
                }
            }
        }
        protected override async Task<ScrollResult<List<VesselDeliveryFeedbackDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Checked here as well as in SearchSupplierDelivery, so any call reaching GetItems
            // with a missing or invalid request gets the empty result without a service call.
            if ((SupplierRequest != null) && (SupplierRequest.Entity != null) && (SupplierRequest.Validate()))
            {



                // Starts as an empty response, so when the call is cancelled the swallowed
                // exception leaves data non-null and the check below decides the result.
                PagedResponse<List<VesselDeliveryFeedbackDetailResponse>> data = new PagedResponse<List<VesselDeliveryFeedbackDetailResponse>>();
                try
                {

                    CorePagedRequest<VesselDeliveryFeedbackDetailRequest> corePagedRequest = new CorePagedRequest<VesselDeliveryFeedbackDetailRequest>(request, SupplierRequest.Entity);
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierVesselDeliveryFeedbackPaged(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                { }
                // Null, missing or empty results all fall through to the empty scroll result.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var result = data.Result.Select(x => new VesselDeliveryFeedbackDetailResponseViewModel(x, NavigationContext)).ToList();
                    // Paging totals come straight from the service response, not from the
                    // requested page.
                    return new ScrollResult<List<VesselDeliveryFeedbackDetailResponseViewModel>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

            }
            return ScrollResult<List<VesselDeliveryFeedbackDetailResponseViewModel>>.EmptyResult();
        }
        public override void Cleanup()
        {
            if (_supplierRequest != null)
            {
                // Unsubscribed before the request is cleaned up and dropped, so the handler no
                // longer ties the request to this collection.
                SupplierRequest.PropertyChanged -= SupplierRequest_PropertyChanged;
                _supplierRequest.Cleanup();
                _supplierRequest = null;
            }
            _searchSupplierDeliveryCommand = null;
            base.Cleanup();
        }

        public VesselDeliveryFeedbackDetailRequestViewModel SupplierRequest
        {
            get { return _supplierRequest; }
            set
            {
                // Only the constructor attaches the change handler; a request assigned here later
                // is not watched.
                _supplierRequest = value;
                RaisePropertyChanged(() => SupplierRequest);
            }
        }
    }
}
