using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// The t o m category lookup control view model.
    /// </summary>
    public class TOMCategoryLookupControlViewModel : BaseLookupViewModel<PtomcategoryDetailMainViewModel>
    {
        //allowing to set the initial parameter as an optional parameter if parameter is null then user will able select all TOM categories
        private int? _level;
        /// <summary>
        /// A null filter means no restriction, so the server is asked for both active and inactive
        /// categories.
        /// </summary>
        private bool? _isActive;
        private string _searchText;
        public int? Level
        {
            get
            {
                return _level;
            }
        }

        public bool? IsActive
        {
            get
            {
                return _isActive;
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TOMCategoryLookupControlViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="categorySelectionAction">
        /// The category selection action.
        /// </param>
        /// <param name="hasDefault">
        /// The active status filter.
        /// </param>
        /// <param name="defaultTypeId">
        /// The category level filter.
        /// </param>
        public TOMCategoryLookupControlViewModel(INavigationContext context, Action<PtomcategoryDetailMainViewModel> categorySelectionAction, bool? hasDefault, int? defaultTypeId) : base(
            context, categorySelectionAction, false)
        {
            // Level and active status are fixed for this control's lifetime and are passed on to
            // every search and to the fuller lookup.
            AllowLookup = true;
            _isActive = hasDefault;
            _level = defaultTypeId;
        }


        /// <summary>
        /// The get items.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="searchText">
        /// The search text.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        protected override async Task<ScrollResult<List<PtomcategoryDetailMainViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text never reaches the server and gives an empty result.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // A null Level or IsActive leaves that criterion unset, so all levels or statuses
                // match.
                var vesselFilter = new EvraTo.Contracts.Custom.Purchasing.CategoryListFilter { SearchText = searchText, CategoryLevel = Level, IsActive = IsActive };

                AddIsBusy();
                List<PtomcategoryDetailMain> items = null;
                try
                {
                    items = await VMService.DataService.PurchasingDataserviceAPI.GetTOMCategoryList(vesselFilter, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs once on every path, so any exception other than cancellation still
                    // lowers the busy count before it propagates.
                    RemoveIsBusy();
                }

                if (items != null)
                {
                    // The server returns the whole matching list at once, so this builds a single
                    // page that holds every item.
                    var data = new PagedResponse<List<PtomcategoryDetailMainViewModel>>
                    {
                        Result = items.Select(x => new PtomcategoryDetailMainViewModel(x, NavigationContext)).ToList(),
                        TotalPages = 1, //For local search Control no need to do pagination
                        TotalRecords = items.Count,
                        PageSize = 1,
                    };

                    // PageNumber is never set above, so it stays at its default.
                    return new ScrollResult<List<PtomcategoryDetailMainViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<PtomcategoryDetailMainViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The lookup.
        /// </summary>
        protected override void Lookup()
        {
            if (this.CanLookup())
            {
                // The fixed filters are passed on, so the fuller screen opens with the same level
                // and status this control uses.
                VMService.ModuleNavigationService.Common.NavigateCategoryLookupView(NavigationContext, this.IsActive, this.Level, SelectedItemChanged);
            }
        }

        /// <summary>
        /// The selected item changed.
        /// </summary>
        /// <param name="selectedCategory">
        /// The selected category.
        /// </param>
        private void SelectedItemChanged(object selectedCategory)
        {
            // A direct cast throws InvalidCastException for any other type, unlike the pattern
            // match in the vessel control. A null selection leaves the current item unchanged.
            var selectedCategoryViewModel = (PtomcategoryDetailMainViewModel)selectedCategory;
            if (selectedCategoryViewModel != null)
            {
                this.SelectedItem = selectedCategoryViewModel;
            }
        }
    }
}
