/*
 * Lists active countries in the maintainer's side list and filters them by the search text from
 * PortCrewChangeSideFilter. Each refresh fetches all active countries and wraps them as
 * LookupViewModel items. It keeps those matching the search text and sorts them by description.
 * The result is returned as a single page. Initialise connects the filter's ValueChanged to
 * Refresh and adds a completion handler that selects the first item; Cleanup removes both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortCrewChangeCostMaintainer
{
    public class PortCrewChangeCostMaintainerItemsViewModel : SideListViewModel<LookupViewModel>
    {
        private PortCrewChangeSideFilter _portChangeCostFilter;
        public PortCrewChangeSideFilter PortChangeCostFilter
        {
            get { return _portChangeCostFilter; }
            set { Set(() => PortChangeCostFilter, ref _portChangeCostFilter, value); }
        }

        /// <summary>
        /// The filter is created here, but its event is only hooked in Initialise, so filter
        /// changes before Initialise do not trigger a refresh.
        /// </summary>
        public PortCrewChangeCostMaintainerItemsViewModel(INavigationContext context) : base(context, "Port Crew Change Cost Maintainer")
        {
            PortChangeCostFilter = new PortCrewChangeSideFilter(context);
        }

        public PortCrewChangeCostMaintainerItemsViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
            }
        }

        private void OnPortChangeCostFilterValueChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        /// <summary>
        /// If the fetch is cancelled, response stays null and an empty list is returned. A
        /// non-blank search text keeps countries whose description or identifier starts with it,
        /// ignoring case. For example, "ge" keeps "Germany" and "Georgia" but not "Nigeria", since
        /// matches count only at the start.
        /// </summary>
        private async Task<List<LookupViewModel>> GetFilteredDataAsync(CancellationToken token)
        {
            //get all countries
            List<Lookup> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSSharedAPI.GetCountriesByActiveStatus(true, token);

            }
            catch (System.OperationCanceledException)
            {
                //nothing to throw
            }
            finally
            {
                RemoveIsBusy();
            }

            List<LookupViewModel> dataList = new List<LookupViewModel>();

            if (response != null && response.Any())
            {
                dataList = response.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
            }


            // Filter By FilterText
            if (!string.IsNullOrWhiteSpace(PortChangeCostFilter.SearchCountryText))
            {
                // PortChangeCostFilter is read without a null check, so this must not run after
                // Cleanup has set it to null.
                return dataList.Where(country => country.Description.ToLower().StartsWith(PortChangeCostFilter.SearchCountryText.ToLower()) ||
                                country.Identifier.ToLower().StartsWith(PortChangeCostFilter.SearchCountryText.ToLower()))
                                .OrderBy(country => country.Description).ToList();
            }

            return dataList.OrderBy(country => country.Description).ToList();
        }
        /// <summary>
        /// After each refresh the first list item becomes SelectedItem, or null when the list is
        /// empty.
        /// </summary>
        private void OnRefreshCompleted()
        {
            //updating here the SelectedItem (property of our viewmodel) in order to select the first item
            SelectedItem = this.FirstOrDefault<LookupViewModel>();
        }

        #region Overrides of BaseViewModel

        public override void Initialise()
        {
            PortChangeCostFilter.ValueChanged += OnPortChangeCostFilterValueChanged;
            // The handler is combined explicitly so Cleanup can remove exactly this delegate by
            // subtraction.
            OnRefreshComplete = OnRefreshComplete + OnRefreshCompleted;
        }

        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var dataList = await GetFilteredDataAsync(token);
            if (dataList != null)
            {
                // The request's paging values are not used; the full filtered list goes back in
                // one result.
                return new ScrollResult<List<LookupViewModel>>(dataList, 1, dataList.Count, 1, 1);
            }

            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Detaches both handlers before cleaning up the filter and dropping it, then runs the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = OnRefreshComplete - OnRefreshCompleted;
            if (PortChangeCostFilter != null)
            {
                PortChangeCostFilter.ValueChanged -= OnPortChangeCostFilterValueChanged;
                PortChangeCostFilter.Cleanup();
                PortChangeCostFilter = null;
            }
            base.Cleanup();
        }

        #endregion //Overrides of BaseViewModel
    }
}
