/*
 * Lists the departure countries that have travel costs, fetched from the service and narrowed by
 * the side filter's search text, and selects the first one after every refresh. When a
 * "DepartureCountryAdded" message arrives with a saved travel cost header, the list reloads and
 * the header's departure country is selected. The header's destination identifier is then sent on
 * as "DestinationCountryAdded" for the detail view to select. The filter is created in the runtime
 * constructor and hooked up in Initialise, and Cleanup undoes both subscriptions.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
	public class TravelCostMaintainerStartItemsCopyViewModel : SideListViewModel<LookupViewModel>
	{
		#region Filter

		private TravelCostSideFilterViewModel _travelCostFilter;

		public TravelCostSideFilterViewModel TravelCostFilter
		{
			get { return _travelCostFilter; }
			set { Set(() => TravelCostFilter, ref _travelCostFilter, value); }
		}

		#endregion

		#region Commands

		private RelayCommand _refreshCommand;
		public RelayCommand RefreshCommand
		{ get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage)); } }

		#endregion

		#region Constructor

		public TravelCostMaintainerStartItemsCopyViewModel(INavigationContext context)
			: base(context, "Travel Cost Maintainer")
		{
			// The filter must exist before Initialise subscribes to it and before GetItems reads
			// its search text.
			TravelCostFilter = new TravelCostSideFilterViewModel(context);
		}

		/// <summary>
		/// Design-time constructor: fills the list with sample countries and creates no filter.
		/// </summary>
		public TravelCostMaintainerStartItemsCopyViewModel()
			: base(Common.Services.Default.NavigationContext.DesignContext(), "")
		{
			if (IsInDesignMode)
			{
				GenerateDummyData();
			}
		}

		#endregion

		#region Filter Methods

		/// <summary>
		/// Any filter change reloads the whole list through the base Refresh.
		/// </summary>
		private void OnTravelCostFilterValueChanged(object sender, EventArgs<string> e)
		{
			Refresh();
		}

		private void GenerateDummyData()
		{
			AddRange(new List<LookupViewModel>
			         {
				         new LookupViewModel(NavigationContext) {Description = "India", Identifier = "IND"},
				         new LookupViewModel(NavigationContext) {Description = "Russia", Identifier = "RSA"},
				         new LookupViewModel(NavigationContext) {Description = "Bhutan", Identifier = "BHT"},
				         new LookupViewModel(NavigationContext) {Description = "USA", Identifier = "USA"},
				         new LookupViewModel(NavigationContext) {Description = "Dubai", Identifier = "DBU"},
				         new LookupViewModel(NavigationContext) {Description = "India", Identifier = "IND"},
				         new LookupViewModel(NavigationContext) {Description = "SLanka", Identifier = "SLN"},
				         new LookupViewModel(NavigationContext) {Description = "India", Identifier = "IND"},
				         new LookupViewModel(NavigationContext) {Description = "India", Identifier = "IND"},
				         new LookupViewModel(NavigationContext) {Description = "India", Identifier = "IND"},
			         });
		}

		/// <summary>
		/// Same flow as the destination query but with no departure country. Cancellation yields an
		/// empty list, and the busy count is balanced in finally. A search text such as "us" keeps
		/// entries whose description or identifier starts with it, ignoring case, sorted by
		/// description.
		/// </summary>
		private async Task<List<LookupViewModel>> GetFilteredDataAsync(CancellationToken token)
		{
			List<TravelCostsCountriesResponse> response = null;

			AddIsBusy();
			try
			{
				response = await VMService.DataService.CrewTravelAPI.GetSourceCountriesForTravelCost(token);
			}
			catch (OperationCanceledException)
			{
				//Do nothing
			}
			finally
			{
				RemoveIsBusy();
			}

			var dataList = new List<LookupViewModel>();

			if (response != null && response.Any())
			{
				dataList = response.Select(x => new LookupViewModel(new Lookup {Identifier = x.CntId, Description = x.CountryName}, NavigationContext)).ToList();
			}

			if (!string.IsNullOrWhiteSpace(TravelCostFilter.CountrySearchText))
			{
				return dataList.Where(country => country.Description.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower()) || country.Identifier.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower()))
				               .OrderBy(country => country.Description).ToList();
			}

			return dataList.OrderBy(country => country.Description).ToList();
		}

		#endregion

		/// <summary>
		/// Runs on each refresh completion, so the first country in description order becomes
		/// selected, or null when the list is empty.
		/// </summary>
		private void OnRefreshCompleted()
		{
			SelectedItem = this.FirstOrDefault();
		}

		private void OnAddNewTravelCost(TravelCostHeaderResponse travelConst)
		{
			OnAddNewTravelCostAsync(travelConst);
		}

		/// <summary>
		/// After the reload, the saved header's departure country is selected, or null if it is
		/// absent. Then its destination identifier is broadcast; the detail view stores it and
		/// selects it at its next destination load. Nothing is sent when the reloaded list is
		/// empty.
		/// </summary>
		private async void OnAddNewTravelCostAsync(TravelCostHeaderResponse travelConst)
		{
			await RefreshAsync();
			if (this != null && this.Any())
			{
				SelectedItem = this.FirstOrDefault(x => x.Identifier == travelConst.CntIdFrom);

				Messenger.Default.Send(travelConst.CntIdTo, "DestinationCountryAdded");
			}
		}

		private void RefreshPage()
		{
			Refresh();
		}
		#region Overrides of BaseViewModel

		/// <summary>
		/// Registers for saved travel costs and hooks the filter and refresh-completion handlers;
		/// Cleanup removes the same three.
		/// </summary>
		public override void Initialise()
		{
			Messenger.Default.Register<TravelCostHeaderResponse>(this, "DepartureCountryAdded", OnAddNewTravelCost);

			TravelCostFilter.ValueChanged += OnTravelCostFilterValueChanged;
			OnRefreshComplete += OnRefreshCompleted;
		}


		#endregion

		#region Implementation of SpecialisedObservableCollectionViewModel<LookupViewModel>

		/// <summary>
		/// The paging request and parameter are not used: the whole filtered list comes back as one
		/// result together with its count.
		/// </summary>
		protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
		{
			var dataList = await GetFilteredDataAsync(token);

			if (dataList != null)
			{
				return new ScrollResult<List<LookupViewModel>>(dataList, 1, dataList.Count, 1, 1);
			}
			return ScrollResult<List<LookupViewModel>>.EmptyResult();
		}

        #endregion

        public override void Cleanup()
        {
            Messenger.Default.Unregister<TravelCostHeaderResponse>(this, "DepartureCountryAdded", OnAddNewTravelCost);
            _refreshCommand = null;
            OnRefreshComplete -= OnRefreshCompleted;

            if (TravelCostFilter != null)
            {
                TravelCostFilter.ValueChanged -= OnTravelCostFilterValueChanged;
                TravelCostFilter.Cleanup();
                TravelCostFilter = null;
            }
            base.Cleanup();
        }
    }
}
