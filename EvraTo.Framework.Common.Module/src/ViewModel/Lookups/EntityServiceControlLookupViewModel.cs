/*
 * Provides a lookup control that searches entity services for one accounting company, either with
 * paged queries as the user types or through a separate search view. GetItems queries only when
 * both the company id from the constructor and the search text are non-blank, and it wraps each
 * response in a view model with the shared navigation context. Lookup opens the search view with
 * the company id and a callback, and the callback writes the item picked there into SelectedItem.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class EntityServiceControlLookupViewModel : BaseLookupViewModel<EntityPartSearchResponseViewModel>
    {
        #region Fields

        private string _accountingCompanyId;

        #endregion
        #region Properties
        /// <summary>
        /// Read-only, and fixed by the constructor for the life of the view model.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
        }

        #endregion
        #region Constructor

        public EntityServiceControlLookupViewModel(INavigationContext context, string accountingCompanyId,
           Action<EntityPartSearchResponseViewModel> selectionAction
           ) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _accountingCompanyId = accountingCompanyId;
        }


        #region Events
        private void SelectedItemChanged(object selectedService)
        {
            if (selectedService != null)
            {
                // A null selection is ignored, which leaves the current SelectedItem unchanged.
                SelectedItem = (EvraTo.Framework.Common.Module.ViewModelBase.EntityPartSearchResponseViewModel)selectedService;
            }
        }
        #endregion

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // These keys are the ones EntityServiceLookupViewModel.Refresh reads back from its
                // parameter.
                var tempData = new Dictionary<string, object>();
                tempData.Add("AccountingCompanyId", _accountingCompanyId);
                tempData.Add("SelectedAction", new Action<EntityPartSearchResponseViewModel>(SelectedItemChanged));
                VMService.ModuleNavigationService.Common.NavigateEntityServiceLookupView(NavigationContext, tempData);
            }
            // The base lookup runs whether or not the navigation happened.
            base.Lookup();
        }

        protected override async Task<ScrollResult<List<EntityPartSearchResponseViewModel>>> GetItems(
            PagedRequest request,
            string searchText,
            System.Threading.CancellationToken token)
        {
            // If either value is blank, no request is made. For example, an empty company id with
            // the text "pump" returns the empty result below.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(searchText))
            {
                AddIsBusy();
                // Stays null if the request is cancelled, which leads to the empty result.
                PagedResponse<List<EntityPartSearchResponse>> items = null;
                try
                {
                    items = await VMService.DataService.PurchasingDataserviceAPI.GetEntityServicesByCoyPaged(
                    new CorePagedRequest<GetEntityServicesByCoyRequest>(request,
                    new GetEntityServicesByCoyRequest()
                    {
                        CoyId = AccountingCompanyId,
                        ServiceName = searchText
                    }),
                    token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (items != null && items.Result != null)
                {
                    var services = items.Result
                        .Select(x => new EntityPartSearchResponseViewModel(x, NavigationContext))
                        .ToList();

                    // The paging figures are copied from the service response as they are.
                    return new ScrollResult<List<EntityPartSearchResponseViewModel>>(
                        services,
                        items.TotalPages, items.TotalRecords,
                        items.PageSize, items.PageNumber);
                }
            }
            return ScrollResult<List<EntityPartSearchResponseViewModel>>.EmptyResult();
        }




        #endregion
    }
}
