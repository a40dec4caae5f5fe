/*
 * Backs an inline lookup control for TOM types. Typed text runs a name search through the
 * purchasing data service, and the matches are wrapped as a single-page scroll result. Lookup
 * opens the full type lookup view and takes the pick made there back as SelectedItem. Paging, item
 * selection and the busy indicator come from BaseLookupViewModel.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using ViewModelBase;
    using ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Linq;
    using Services;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;
    using GetTOMTypeListRequest = EvraTo.Framework.Common.Model.Purchasing.GetTOMTypeListRequest;

    public class TOMTypeLookupControlViewModel : BaseLookupViewModel<PTOMTypeDetailViewModel>
    {
        /// <summary>
        /// Holds the loadEmptyRecord constructor argument; only the constructor writes it.
        /// </summary>
        private bool? _isActive;

        public bool? IsActive
        {
            get
            {
                return _isActive;
            }
            private set
            {
                _isActive = value;
            }
        }

        public TOMTypeLookupControlViewModel(INavigationContext context, Action<PTOMTypeDetailViewModel> typeSelectionAction, bool? loadEmptyRecord)
            : base(context, typeSelectionAction, false)
        {
            AllowLookup = true;
            IsActive = loadEmptyRecord;
        }

        protected override async Task<ScrollResult<List<PTOMTypeDetailViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns an empty result without calling the service or
            // showing the busy indicator.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<PTOMTypeDetailViewModel>>.EmptyResult();
            }

            try
            {
                AddIsBusy();

                // The request carries the search text as Name and a null IsActive.
                var req = new GetTOMTypeListRequest
                {
                    Name = searchText,
                    IsActive = null
                };

                var items = await VMService.DataService.PurchasingDataserviceAPI
                    .GetTOMTypeList(req, token);

                // RemoveIsBusy is called once, in the finally block, on success, cancellation or
                // any other exception.

                if (items != null)
                {
                    // The whole reply is treated as one page. For five matching types this gives
                    // TotalPages 1, TotalRecords 5 and PageSize 1. PageNumber is not set, so it
                    // keeps whatever PagedResponse holds by default.
                    var data = new PagedResponse<List<PTOMTypeDetailViewModel>>
                    {
                        Result = items
                            .Select(x => new PTOMTypeDetailViewModel(x, NavigationContext)).ToList(),
                        TotalPages = 1,
                        TotalRecords = items.Count,
                        PageSize = 1
                    };

                    return new ScrollResult<List<PTOMTypeDetailViewModel>>(
                           data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Reached when the service returned null or the call was cancelled.
            return ScrollResult<List<PTOMTypeDetailViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The navigation callback receives the chosen item as object; SelectedItemChanged
                // casts it back.
                VMService.ModuleNavigationService.Common.NavigateTypeLookupView(NavigationContext, null, SelectedItemChanged);
            }

            // base.Lookup runs whether or not CanLookup allowed navigation.
            base.Lookup();
        }

        private void SelectedItemChanged(object selectedCategory)
        {
            // This is a direct cast. A null pick is ignored below, but an object of another type
            // throws here.
            var selected = (PTOMTypeDetailViewModel)selectedCategory;

            if (selected != null)
            {
                SelectedItem = selected;
            }
        }
    }
}
