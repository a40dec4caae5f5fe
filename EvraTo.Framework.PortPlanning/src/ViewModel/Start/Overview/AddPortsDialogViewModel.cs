/*
 * Lets the user search ports by country, free text or UN/LOCODE, tick results in a port collection
 * and send the ticked ports back by message. RefreshAsync reads the parent id, creates the port
 * list once and then loads the country choices. Edits to the search text, the country, the
 * UN/LOCODE and the port selection all end in RaiseCommandChanges, so the search and select
 * buttons re-check their enabled state. Search pushes the current filters into the port list and
 * refreshes it. Select sends the ticked port entities keyed by the parent id and closes the
 * dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
	public class AddPortsDialogViewModel: BaseNavigationViewModel
	{
		#region Private
		private string _parentId;

		private string _searchText;
		private PortScrollCollectionViewModel _portList;
		private List<CountryDetails> _countries;
		private CountryDetails _selectedCountry;
		private string _uNLocode;
		private string _countryId;
		private RelayCommand _selectCommand;
		private RelayCommand _searchCommand;
		#endregion

		#region Public
		public string SearchText
		{
			get { return _searchText; }
			set 
			{
				if (Set(() => SearchText, ref _searchText, value))
				{
					OnSearchTextChanged();
				}
			}
		}

		public PortScrollCollectionViewModel PortList
		{
			get { return _portList; }
			set { Set(() => PortList, ref _portList, value); }
		}

		public List<CountryDetails> Countries
		{
			get { return _countries; }
			set { Set(() => Countries, ref _countries, value); }
		}

		public CountryDetails SelectedCountry
		{
			get { return _selectedCountry; }
			set
			{
				if (Set(() => SelectedCountry, ref _selectedCountry, value))
				{
					OnSelectedCountryChanged();
				}
			}
		}

		public string UNLocode
		{
			get { return _uNLocode; }
			set 
			{ 
				if (Set(() => UNLocode, ref _uNLocode, value))
				{
					OnUNLocodeChanged();
				}
			}
		}

		public string CountryId
		{
			get { return _countryId; }
			set
			{
				Set(() => CountryId, ref _countryId, value);
			}
		}

		public RelayCommand SelectCommand
		{
			get
			{
				return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
			}
		}

		public RelayCommand SearchCommand
		{
			get
			{
				return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
			}
		}
		#endregion

		public AddPortsDialogViewModel() : base("Add Ports", "Add Ports")
		{
			// Sample data for the designer; setting SearchText and SelectedCountry here already
			// runs RaiseCommandChanges.
			if (IsInDesignMode)
			{
				PortList = new PortScrollCollectionViewModel(null);
				SearchText = "Panama";

				Countries = new List<CountryDetails>();
				Countries.Add(new CountryDetails { CntDesc = "India", CntActive = true, CntId = "411" });
				Countries.Add(new CountryDetails { CntDesc = "United Sate", CntActive = true });
				SelectedCountry = Countries.FirstOrDefault();
			}
		}

		public override async Task RefreshAsync(object parameter)
		{
			ExtractParameters(parameter);
			InitialisePortList();
			await GetCountries();
		}

		public override void RaiseCommandChanges()
		{
			// Reading SelectCommand builds it on demand, while the search command is refreshed
			// only if it already exists.
			if (SelectCommand != null)
			{
				SelectCommand.RaiseCanExecuteChanged();
			}
			if (_searchCommand != null)
			{
				SearchCommand.RaiseCanExecuteChanged();
			}
			base.RaiseCommandChanges();
		}

		#region Private Methods
		private void InitialisePortList()
		{
			// Creating the list only once also keeps the SelectionChanged handler from being
			// attached again on later refreshes.
			if (_portList == null)
			{
				PortList = new PortScrollCollectionViewModel(NavigationContext);
				PortList.SelectionChanged += OnSelectedPortChange;
			}
		}

		private void ExtractParameters(object parameter)
		{
			if (parameter is Dictionary<string, object>)
			{
				Dictionary<string, object> dictionary = parameter as Dictionary<string, object>;
				if (dictionary != null)
				{
					_parentId = Convert.ToString(dictionary["ParentId"]);
				}
			}
		}

		protected void Search()
		{
			SetSearchParameters();
			RefreshList();
		}

		private bool CanSearch()
		{
			// Enabled when any one filter is set: non-blank text, a country with a non-blank
			// CntId, or a non-blank UN/LOCODE. For example, blank text, no country and UN/LOCODE
			// "DEHAM" give true, while all three left empty give false.
			return !(string.IsNullOrWhiteSpace(SearchText) && (SelectedCountry == null || string.IsNullOrWhiteSpace(SelectedCountry.CntId))) || !string.IsNullOrWhiteSpace(UNLocode);
		}

		private void Select()
		{
			Messenger.Default.Send(GetSelectedPorts(), _parentId);
			CloseAfterSave();
		}
		#endregion

		#region Event Handler
		private void OnSelectedPortChange()
		{
			RaiseCommandChanges();
		}

		private void OnSearchTextChanged()
		{
			RaiseCommandChanges();
		}

		private void OnUNLocodeChanged()
		{
			RaiseCommandChanges();
		}

		private void OnSelectedCountryChanged()
		{
			RaiseCommandChanges();
		}
		#endregion

		#region Private Methods
		private void SetSearchParameters()
		{
			if (_portList != null)
			{
				// A missing country or null text is passed as an empty string, but UNLocode is
				// passed as it is, possibly null.
				PortList.SetSearchParameters(SelectedCountry != null ? SelectedCountry.CntId : "", SearchText ?? "", UNLocode);
			}
		}

		private void RefreshList()
		{
			if (_portList != null)
			{
				PortList.Refresh();
			}
		}

		private bool CanSelect()
		{
			// This keeps the select command disabled until at least one port in the list is
			// ticked.
			return PortList != null && PortList.Any(port => port.IsSelected);
		}

		private async Task GetCountries()
		{
			
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			AddIsBusy();

			List <CountryDetails> countries= null;
			try
			{
				countries = await VMService.DataService.SSSharedAPI.GetCountries(null, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
			// An empty or cancelled fetch leaves Countries as an empty list instead of null.
			Countries = (countries != null && countries.Any()) ? countries.ToList() : new List<CountryDetails>();
		}
		
		private List<PortDetail> GetSelectedPorts()
		{
			// Returns null when nothing is ticked, a state in which CanSelect keeps Select
			// disabled.
			if (_portList != null && _portList.Any(port => port.IsSelected))
			{
				List<PortDetail> ports = new List<PortDetail>();
				ports.AddRange(_portList.Where(port => port.IsSelected).Select(port => port.Entity).ToList());
				return ports;
			}
			return null;
		}

		public override void Cleanup()
		{
			if (_selectCommand != null)
			{
				_selectCommand = null;
			}
			if (_searchCommand != null)
			{
				_searchCommand = null;
			}
			// Clearing empties the same list object that Countries returns, before the field is
			// dropped.
			if (_countries != null)
			{
				_countries.Clear();
				_countries = null;
			}
			if (_portList != null)
			{
				// The port list gets its own Cleanup before it is dropped, and the
				// SelectionChanged handler is not detached first.
				_portList.Cleanup();
				_portList = null;
			}
			if (_selectedCountry != null)
			{
				_selectedCountry = null;
			}
			base.Cleanup();
		}
		#endregion
	}
}
