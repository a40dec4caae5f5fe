/*
 * Shows the travel costs of one departure country. Refresh takes the departure country, loads its
 * destination countries into DestinationItems and selects one. Each selection writes the
 * destination's identifier into NavParameter.Entity.ShortCode and then refreshes the active and
 * inactive tabs in Items. Text typed into the side filter narrows the destination list by prefix.
 * A destination identifier received through the "DestinationCountryAdded" message, or returned by
 * the add dialog, is held in _newDestinationCountryId until the next destination load selects it.
 * Initialise must run before Refresh, because it creates the destination collection and the
 * filter.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer
{
	public class TravelCostMaintainerStartItemCopyViewModel : DetailViewModel<LookupViewModel>
	{
		#region Properties

		private TravelCostMaintainerActiveTabViewModel _activeTabViewModel;
		private TravelCostMaintainerActiveTabViewModel _inActiveTabViewModel;

		/// <summary>
		/// Destination identifier waiting to be selected after the next destination load;
		/// RefreshCompleted clears it once used, so later loads fall back to the first item.
		/// </summary>
		private string _newDestinationCountryId;

		#endregion

		#region Filter Region
		
		/// <summary>
		/// Destination chosen in DestinationItems; it is set by GetCrewTravelCostDetails, read by
		/// Add, and stays null until a selection happens.
		/// </summary>
		private LookupViewModel _destinationCountry;

		/// <summary>
		/// Departure country taken from the Refresh parameter; its identifier drives the
		/// destination query and is passed to the add dialog.
		/// </summary>
		private LookupViewModel _departureCountry;

		private TravelCostSideFilterViewModel _travelCostFilter;

		public TravelCostSideFilterViewModel TravelCostFilter
		{
			get { return _travelCostFilter; }
			set { Set(() => TravelCostFilter, ref _travelCostFilter, value); }
		}

		private SpecialisedObservableCollection<LookupViewModel> _destinationItems;

		public SpecialisedObservableCollection<LookupViewModel> DestinationItems
		{
			get { return _destinationItems; }
			set { _destinationItems = value; }
		}


		#endregion

		#region Commands

		private RelayCommand _addCommand;
		public RelayCommand AddCommand
		{ get { return _addCommand ?? (_addCommand = new RelayCommand(Add)); } }

		#endregion
		
		#region Constructor

		public TravelCostMaintainerStartItemCopyViewModel(INavigationContext context)
			: base(context)
		{
		}

		public TravelCostMaintainerStartItemCopyViewModel()
			: base(NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Callback handed to the add/edit dialog by Add; it forwards the returned destination
		/// identifier to the async reload.
		/// </summary>
		private void RefreshPage(string newDestinationCountryId)
		{
			RefreshPageAsync(newDestinationCountryId);
		}

		/// <summary>
		/// Handler for the "DestinationCountryAdded" message; it only stores the identifier, so the
		/// selection happens at the next destination load rather than at once.
		/// </summary>
		private void RefreshDestinationCountry(string newDestinationCountryId)
		{
			_newDestinationCountryId = newDestinationCountryId;
		}

		/// <summary>
		/// Declared async void, so callers such as RefreshPage cannot await it.
		/// </summary>
		private async void RefreshPageAsync(string newDestinationCountryId)
		{
			// A non-empty identifier means a destination was saved, so the destination list is
			// reloaded and that country selected; otherwise only the selected tab reloads with the
			// current navigation parameter.
			if (!string.IsNullOrWhiteSpace(newDestinationCountryId))
			{
				_newDestinationCountryId = newDestinationCountryId;

				await GetFilterDestinationAsync();
				RefreshCompleted();
			}
			else
			{
				if (Items != null)
				{
					// Items is the TabCollectionViewModel built in InitialiseItems, so this cast
					// matches what that override returns.
					var tabItems = Items as TabCollectionViewModel;
					var tabItem = tabItems.FirstOrDefault(x => x.IsSelected);
					tabItem?.Refresh(NavParameter);
				}
			}
		}

		/// <summary>
		/// Without a selected destination the dialog opens with none preset; needs a loaded
		/// departure country, as its identifier is read without a null check.
		/// </summary>
		private void Add()
		{
			var navigationParameter = new Dictionary<string, object>
			                          {
				                          {"DestinationCountryId", _destinationCountry?.Identifier},
				                          {"DepartureCountryId", _departureCountry.Identifier}
			                          };

			VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditTravelCostDialogView(NavigationContext, navigationParameter, RefreshPage);
		}

		#region Filter Methods

		/// <summary>
		/// Handler for the side filter: a non-blank value replaces the entity's ShortCode, and the
		/// whole view refreshes with NavParameter in either case.
		/// </summary>
		private void OnTravelCostFilterValueChanged(object sender, EventArgs<string> e)
		{
			if (NavParameter != null && NavParameter.Entity != null && e != null && !string.IsNullOrWhiteSpace(e.Data))
			{
				NavParameter.Entity.ShortCode = e.Data;
			}

			Refresh(NavParameter);
		}

		/// <summary>
		/// Asks the service for destinations of the given departure country. A cancelled request
		/// leaves response null and yields an empty list. The busy count is removed in finally, so
		/// it stays balanced when the call throws.
		/// </summary>
		private async Task<List<LookupViewModel>> GetFilteredDataAsync(string sourceCntId, CancellationToken token)
		{
			List<TravelCostsCountriesResponse> response = null;

			AddIsBusy();
			try
			{
				response = await VMService.DataService.CrewTravelAPI.GetDestinationCountriesForTravelCost(sourceCntId, token);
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

			// Case-insensitive prefix match on name or code: search text "in" keeps a country
			// described "India" or one with identifier "IND". Results are sorted by description
			// either way.
			if (TravelCostFilter != null && !string.IsNullOrWhiteSpace(TravelCostFilter.CountrySearchText))
			{
				return dataList.Where(country => country.Description.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower()) || 
												country.Identifier.ToLower().StartsWith(TravelCostFilter.CountrySearchText.ToLower()))
									.OrderBy(country => country.Description).ToList();
			}

			return dataList.OrderBy(country => country.Description).ToList();
		}

		#endregion

		/// <summary>
		/// Selection-changed handler: records the destination and, when a navigation parameter
		/// exists, points its entity at the chosen country before refreshing the tabs. A null
		/// selection only clears _destinationCountry.
		/// </summary>
		private void GetCrewTravelCostDetails(LookupViewModel selectedItem)
		{
			_destinationCountry = selectedItem;
			if (selectedItem != null && NavParameter != null)
			{
				NavParameter.Entity.ShortCode = DestinationItems.SelectedItem.Identifier;
				Items?.Refresh(NavParameter);
			}
		}

		#endregion

		/// <summary>
		/// Runs after each destination load. A pending identifier wins: if it is in the list it is
		/// selected, and if not the selection becomes null. With no pending identifier the first
		/// item is selected. An empty list leaves the selection and any pending identifier
		/// unchanged.
		/// </summary>
		private void RefreshCompleted()
		{
			if (DestinationItems != null && DestinationItems.Any() && !string.IsNullOrWhiteSpace(_newDestinationCountryId))
			{
				DestinationItems.SelectedItem = DestinationItems.Any(x => x.Identifier == _newDestinationCountryId) ? DestinationItems.FirstOrDefault(x => x.Identifier == _newDestinationCountryId) : null;
				//Set Destination Country Id new value as null to avoid new select item onrefresh complete from get filter data method
				_newDestinationCountryId = null;
			}
			else if (DestinationItems != null && DestinationItems.Any())
			{
				DestinationItems.SelectedItem = DestinationItems.FirstOrDefault();
			}
		}
        private async Task GetFilterDestinationAsync()
        {
            // A fresh token is created for every load and passed on to the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var dataList = await GetFilteredDataAsync(_departureCountry.Identifier, token);
            if (dataList != null && dataList.Any())
            {
                // The list is cleared in both branches, so an empty or cancelled result leaves no
                // stale destinations behind.
                DestinationItems.Clear();

                DestinationItems.AddRange(dataList);

            }
            else
            {
                DestinationItems.Clear();
            }
        }
        #region Overrides of BaseViewModel

        /// <summary>
        /// Subscribes to the destination-added message and wires the selection and filter handlers;
        /// DestinationItems and TravelCostFilter exist only after this runs.
        /// </summary>
        public override void Initialise()
        {
            Messenger.Default.Register<string>(this, "DestinationCountryAdded", RefreshDestinationCountry);

            DestinationItems = new SpecialisedObservableCollection<LookupViewModel>();
            DestinationItems.OnSelectedItemChanged += GetCrewTravelCostDetails;

            TravelCostFilter = new TravelCostSideFilterViewModel(NavigationContext);
            TravelCostFilter.ValueChanged += OnTravelCostFilterValueChanged;

            base.Initialise();
        }

		/// <summary>
		/// A null parameter only runs the base refresh. Otherwise the parameter becomes the
		/// departure country, its destinations are reloaded, and RefreshCompleted picks the
		/// selection.
		/// </summary>
		public override async void Refresh(object parameter)
		{
			base.Refresh(parameter);
			if (parameter != null)
			{
				var lookupParam = parameter as LookupViewModel;
				_departureCountry = lookupParam;
				await GetFilterDestinationAsync();
				RefreshCompleted();
			}
		}

		#endregion

        #region Implementation of MasterDetailViewModel

        #region Overrides of MasterDetailViewModel

        /// <summary>
        /// Both tab view models are created once, with true and false flags, and reused; each call
        /// wraps them in a new TabCollectionViewModel.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
		{
			if (_activeTabViewModel == null)
			{
				_activeTabViewModel = new TravelCostMaintainerActiveTabViewModel(NavigationContext, true);
			}

			if (_inActiveTabViewModel == null)
			{
				_inActiveTabViewModel = new TravelCostMaintainerActiveTabViewModel(NavigationContext, false);
			}

			return new TabCollectionViewModel(NavigationContext, _activeTabViewModel, _inActiveTabViewModel);
		}

		#endregion

		#endregion
        /// <summary>
        /// Unregisters the message first, then releases the collection, the filter and both country
        /// view models, setting each to null.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "DestinationCountryAdded", RefreshDestinationCountry);
            if (DestinationItems != null)
            {
                DestinationItems.Clear();
                DestinationItems.Cleanup();
                DestinationItems = null;
            }

            if (TravelCostFilter != null)
            {
                TravelCostFilter.ValueChanged -= OnTravelCostFilterValueChanged;
                TravelCostFilter.Cleanup();
                TravelCostFilter = null;
            }

            if (_departureCountry != null)
            {
                _departureCountry.Cleanup();
                _departureCountry = null;
            }
            if (_destinationCountry != null)
            {
                _destinationCountry.Cleanup();
                _destinationCountry = null;
            }
            base.Cleanup();
            GC.SuppressFinalize(this);
        }
    }
}
