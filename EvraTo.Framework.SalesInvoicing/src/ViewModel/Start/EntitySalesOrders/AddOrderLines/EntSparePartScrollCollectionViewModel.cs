/*
 * Supplies an auto-paging list of spare parts from the purchasing data service and hides parts
 * already on the order. The owner calls SetSearchFilters with a request entity and the existing
 * parts, then runs SearchSpares or SearchCommand, which calls Refresh. GetItems fetches each page
 * the base collection asks for, using the request entity. It removes any result matching an
 * existing part, lowers the reported total by the same count, and wraps the remaining results in
 * detail view models. Drops of spare parts are forwarded to AddPartsAction.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AddOrderLines
{
    public class EntSparePartScrollCollectionViewModel : BaseScrollCollection<EntSparePartResponseDetailViewModel>, IDropTarget
    {

        #region Field Declarations

        public Action<IEnumerable<IDragData>> AddPartsAction;
        public Action<List<Lookup>> _updateSpareDetailsList;
        private EntSparePartRequestViewModel _sparePartRequest = null;
        private List<EntSparePartResponseDetailViewModel> _sparePartList = null;
        /// <summary>
        /// A result is hidden when its EpiId equals a lookup's Identifier and its EppId equals that
        /// lookup's Description.
        /// </summary>
        private List<Lookup> _existingSpareParts = null;
        #endregion

        #region Properties
        public EntSparePartRequestViewModel SparePartRequest
        {
            get { return _sparePartRequest; }
            set { Set(() => SparePartRequest, ref _sparePartRequest, value); }
        }
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpares));
            }
        }

        #endregion

        #region Constructors

        public EntSparePartScrollCollectionViewModel(INavigationContext context, Action<List<Lookup>> updateSpareDetailsList) : base(context, false)
        {

            base.AutoPage = true;
            // The request view model is created here because SetSearchFilters assigns its Entity
            // without a null check. SetSearchFilters therefore cannot run after Cleanup has set it
            // to null.
            SparePartRequest = new EntSparePartRequestViewModel();
            _updateSpareDetailsList = updateSpareDetailsList;
        }

        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<EntSparePartResponseDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Before SetSearchFilters has supplied an entity, no service call is made and an empty
            // result is returned.
            if (_sparePartRequest != null && _sparePartRequest.Entity != null)
            {
                PagedResponse<List<EntSparePartResponse>> response = null;
                // The paging request is stored on the entity so the service receives the page and
                // the filters in one object.
                _sparePartRequest.Entity.PageRequest = request;

                // The finally block always undoes this busy mark, even when the call is cancelled
                // or fails, and CanDrop refuses drops while busy.
                AddIsBusy();

                try
                {
                    // A cancellation is swallowed, leaving the response null, so a cancelled load
                    // yields an empty result. Other exceptions propagate after the busy mark is
                    // removed.
                    response = await base.VMService.DataService.PurchasingDataserviceAPI.GetEntSparePartsPaged(_sparePartRequest.Entity, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (response != null && response.Result != null && response.Result.Any())
                {
                    if (_sparePartList == null)
                    {
                        _sparePartList = new List<EntSparePartResponseDetailViewModel>();
                    }
                    if (_existingSpareParts != null && _existingSpareParts.Any())
                    {
                        int removedCount = 0;
                        foreach (var item in _existingSpareParts)
                        {
                            // Only the first matching result is removed for each existing part.
                            var selectedPart = response.Result.FirstOrDefault(x => x.EpiId == item.Identifier && x.EppId == item.Description);
                            if(selectedPart != null)
                            {
                                response.Result.Remove(selectedPart);
                                removedCount++;
                            }
                        }
                        // The total is reduced by the parts removed from this page. For example, 50
                        // records with 2 of this page's 20 already on the order report 48.
                        response.TotalRecords -= removedCount;

                    }

                    // Each remaining result is wrapped together with the request's CoyId and this
                    // collection's navigation context.
                    var orderLines = response.Result.Select(x => new EntSparePartResponseDetailViewModel(x , _sparePartRequest.CoyId, NavigationContext)).ToList();

                    // The paging metadata comes from the response, except that the total has
                    // already been reduced.
                    return new ScrollResult<List<EntSparePartResponseDetailViewModel>>(orderLines, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
                
            }
            return ScrollResult<List<EntSparePartResponseDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<EntSparePartResponseDetailViewModel> items)
        {
            base.OnSelectedItemsChanged(items);
        }
        #endregion

        #region Implementing IDropTarget
        public bool CanDrop(IEnumerable<IDragData> selectedItems)
        {
            if (selectedItems != null)
            {
                IEnumerable<EntSparePartResponseDetailViewModel> partsList = selectedItems.OfType<EntSparePartResponseDetailViewModel>();
                return !IsBusy && partsList != null && partsList.Any();
            }
            return false;
        }

        public void Drop(IEnumerable<IDragData> selectedItems)
        {
            if (this.CanDrop(selectedItems))
            {
                AddPartsAction?.Invoke(selectedItems);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// This must run before SearchSpares so that GetItems has an entity to send. The
        /// existing-parts list is kept by reference, not copied.
        /// </summary>
        public void SetSearchFilters(EntSparePartRequest searchRequest, List<Lookup> existingSpareParts)
        {
            if (_sparePartList != null && _sparePartList.Any())
            {
                // Each cached detail view model is cleaned up before the list is emptied.
                _sparePartList.ForEach(x => x.Cleanup());
                _sparePartList.Clear();
            }
            _sparePartRequest.Entity = searchRequest;
            _existingSpareParts = existingSpareParts;
        }
        public void SearchSpares()
        {
            if (_sparePartRequest != null)
            {
                // No search runs once Cleanup has set the request to null.
                Refresh();
            }
        }


        public override void Cleanup()
        {
            if (_sparePartRequest != null)
            {
                _sparePartRequest = null;
            }
            if (_sparePartList != null)
            {
                _sparePartList.Clear();
                _sparePartList = null;
            }
            if (_existingSpareParts != null)
            {
                // This empties the same list object the caller passed to SetSearchFilters.
                _existingSpareParts.Clear();
                _existingSpareParts = null;
            }
            AddPartsAction = null;
            _updateSpareDetailsList = null;
            _searchCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
