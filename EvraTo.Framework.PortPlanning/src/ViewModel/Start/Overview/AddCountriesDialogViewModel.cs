/*
 * Loads the country list, wraps each country for display, pre-ticks the countries whose ids the
 * caller passed in and returns the ticked ones by message. RefreshAsync reads the parameter
 * dictionary first, then awaits the load and only then applies the pre-selection, because ticking
 * needs both the id list and the finished collection. The add command sends the ticked entities
 * through the default Messenger, keyed by the parent id from the parameters, and then closes the
 * dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Contracts.Custom.PortPlanning;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
	public class AddCountriesDialogViewModel : BaseNavigationViewModel
	{
		#region Private
		private string _parentId;
		private List<string> _selectedCountryList;

		private SpecialisedObservableCollection<CountryListViewModel> _countryList;
		private RelayCommand _addCountriesCommand;
		#endregion

		#region Public

		public SpecialisedObservableCollection<CountryListViewModel> CountryList
		{
			get { return _countryList; }
			set { Set(() => CountryList, ref _countryList, value); }
		}

		public RelayCommand AddCountriesCommand
		{
			get
			{
				return _addCountriesCommand ??
					   (_addCountriesCommand = new RelayCommand(AddCountries, CanAddCountries));
			}
		}
		#endregion

		public AddCountriesDialogViewModel() : base("Add Country", "Add Country Dialog")
		{
			if (IsInDesignMode)
			{ }
		}

		public override async Task RefreshAsync(object parameter)
		{
			ExtractParameters(parameter);
			// Awaited so that SelectCountries runs against the new collection, not the previous
			// one.
			await GetCountryList();
			SelectCountries();
		}

		private async Task GetCountryList()
		{
			AddIsBusy();
			// Releases any earlier token before creating a new one, so that each load has its own
			// token.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			List<CountryList> countryList = null;
			try
			{
				countryList = await VMService.DataService.PortPlanningService.GetCountryList(token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (countryList != null && countryList.Any())
			{
				CountryList = new SpecialisedObservableCollection<CountryListViewModel>
				(
				 NavigationContext,
				 countryList.Select(country => new CountryListViewModel(country, NavigationContext))
				);
			}
			else
			{
				CountryList = new SpecialisedObservableCollection<CountryListViewModel>(NavigationContext);
			}
		}

		private void SelectCountries()
		{
			// Ticks nothing unless at least one passed id matches a loaded country.
			if (_selectedCountryList != null && _selectedCountryList.Any() && _countryList != null &&
			   _countryList.Any(country => _selectedCountryList.Any(selectedCountry => selectedCountry == country.CountryId)))
			{
				foreach (string selectedCountryId in _selectedCountryList)
				{
					// Ids with no matching country give null and are skipped by the ?. operator;
					// an id passed twice is selected twice.
					CountryList.FirstOrDefault(
						country => country.CountryId == selectedCountryId)?.SelectCountry();
				}
			}
		}

		#region Private Methods
		private void ExtractParameters(object parameter)
		{
			if (parameter is Dictionary<string, object>)
			{
				Dictionary<string, object> dictionary = parameter as Dictionary<string, object>;
				if (dictionary != null)
				{
					// The indexer throws if "ParentId" is missing, and Convert.ToString turns a
					// null value into an empty string.
					_parentId = Convert.ToString(dictionary["ParentId"]);
					// Becomes null when the value is not a List<string>, which turns
					// SelectCountries into a no-op.
					_selectedCountryList = dictionary["SelectedCountries"] as List<string>;
				}
			}
		}

		private bool CanAddCountries()
		{
			// Always true, so the add command is always enabled, even when no country is ticked.
			return true;
		}

		private void AddCountries()
		{
			// The parent id is the messenger token, so only recipients registered with that token
			// get the list; it can be empty.
			Messenger.Default.Send(_countryList.Where(country => country.IsSelected).Select(country => country.Entity).ToList(), _parentId);
			CloseAfterSave();
		}
		#endregion

		public override void Cleanup()
		{
			// Dropping the command means the property getter builds a new one if it is read again.
			_addCountriesCommand = null;
			base.Cleanup();
		}
	}
}
