/*
 * Holds the search criteria for a ship-fleet listing (fleet name, office and an All/Yes/No active
 * status) and hands them to a FleetCollectionViewModel when the search command runs. Initialise
 * builds the fleet collection and the fixed status list, then starts an office lookup that appends
 * its results to OfficeList without being awaited, so the office dropdown can fill after the tab
 * is already in use. SearchFleet reads the current property values, turns the status into a
 * nullable flag and asks the collection to refresh. Cleanup releases the lookups and the
 * collection and drops the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
	public class FleetTabViewModel : TabItemViewModel
	{

		#region Private Members
		/// <summary>
		/// Starts empty in Initialise and is replaced by a new list, not mutated, when the office
		/// lookup returns.
		/// </summary>
		private List<LookupViewModel> _officeList;
		private LookupViewModel _selectedOffice;
		private string _fleetName;
		private List<LookupViewModel> _fleetActiveStatusList;
		private LookupViewModel _selectedFleetActiveStatus;
		/// <summary>
		/// Receives the filters in SearchFleet; while it is null, as before Initialise or after
		/// Cleanup, searching does nothing.
		/// </summary>
		private FleetCollectionViewModel _fleetList;
		#endregion

		#region Public Members
		/// <summary>
		/// Property for binding to office list dropdown
		/// </summary>
		public List<LookupViewModel> OfficeList
		{
			get { return _officeList; }
			set { Set(() => OfficeList, ref _officeList, value); }
		}
		/// <summary>
		/// Property for binding to office list dropdown
		/// </summary>
		public LookupViewModel SelectedOffice
		{
			get { return _selectedOffice; }
			set { Set(() => SelectedOffice, ref _selectedOffice, value); }
		}
		/// <summary>
		/// Property for binding to fleet name
		/// </summary>
		public String FleetName
		{
			get { return _fleetName; }
			set { Set(() => FleetName, ref _fleetName, value); }
		}
		/// <summary>
		/// Property for binding to active fleet status list
		/// </summary>
		public List<LookupViewModel> FleetActiveStatusList
		{
			get { return _fleetActiveStatusList; }
			set { Set(() => FleetActiveStatusList, ref _fleetActiveStatusList, value); }
		}
		/// <summary>
		/// Property for selecting the fleet status
		/// </summary>
		public LookupViewModel SelectedFleetActiveStatus
		{
			get
			{
				return _selectedFleetActiveStatus;
			}
			set
			{
				// A null assignment falls back to the first status entry ("All" once the list is
				// built), so clearing the selection restores the unfiltered choice; null is kept
				// only while the list is null or empty.
				if (value == null && FleetActiveStatusList != null && FleetActiveStatusList.Any())
					value = FleetActiveStatusList.FirstOrDefault();
				Set(() => SelectedFleetActiveStatus, ref _selectedFleetActiveStatus, value);
			}
		}
		/// <summary>
		/// Property for binding fleet list
		/// </summary>
		public FleetCollectionViewModel FleetList
		{
			get { return _fleetList; }
			set { Set(() => FleetList, ref _fleetList, value); }
		}
		#endregion

		#region Commands


		private RelayCommand _searchFleetCommand;
		public RelayCommand SearchFleetCommand
		{
			get
			{
				// Created on first read and cached; Cleanup clears the field, so a later read
				// builds a new command.
				return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet));
			}
		}

		#endregion

		#region Constructors
		public FleetTabViewModel(INavigationContext navigationContext)
			: base(navigationContext, "TECHNICAL FLEET", false)
		{
		}

		public FleetTabViewModel() { }
		#endregion

		#region Private Methods

		/// <summary>
		/// Initialises the fleet status list
		/// </summary>
		private void InitialiseFleetActiveStatusList()
		{
			// The identifiers "All", "Yes" and "No" are the values SearchFleet compares against,
			// so renaming them here changes how the active filter is worked out.
			FleetActiveStatusList = new List<LookupViewModel>
			{
				new LookupViewModel(
				new Lookup
				{
					Identifier = "All",
					Description ="All"
				
				},NavigationContext),
				new LookupViewModel(
				new Lookup
				{
					Identifier="Yes",
					Description ="Yes"

				},NavigationContext),
				new LookupViewModel(
				new Lookup{
					Identifier="No",
					Description ="No"
				},NavigationContext)
			};
			// Starts the status filter on "All".
			SelectedFleetActiveStatus = FleetActiveStatusList.FirstOrDefault();
		}

		/// <summary>
		/// Fill dropdowns
		/// </summary>
		private async Task FillDropdownsAsync()
		{
			List<Lookup> result = null;
	
			// Replaces any token from an earlier load with a fresh one, which is passed to the
			// lookup call.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();
			// Paired with RemoveIsBusy in the finally block, so the busy state is lifted whether
			// the lookup succeeds, is cancelled or throws.
			AddIsBusy();
			
			try
			{
				result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum> 
				{ CompanyTypeEnum.ShipForLocalServices, CompanyTypeEnum.ShipForWorldwilde }, cancelToken);
				
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			// On cancellation result stays null and OfficeList keeps its current entries; any
			// other exception leaves the method after the busy state is removed.
			if (result != null)
			{
				// Builds on the list created in Initialise, so OfficeList must already be
				// non-null when this runs.
				OfficeList = OfficeList.Concat(result.Select(x => new LookupViewModel(x, NavigationContext))).ToList();
			}
		}
		#endregion

		#region Command Methods

		/// <summary>
		/// Returns if the search can be performed 
		/// </summary>
		private bool CanSearchFleet()
		{
			// Always true, so this check never disables the search command.
			return true;
		}

		/// <summary>
		/// Search Fleet
		/// </summary>
		private void SearchFleet()
		{
			if (FleetList != null)
			{
				// Maps the status to the filter flag: "All" gives null, "Yes" gives true, and "No"
				// or any other identifier gives false.
				bool? isActive = SelectedFleetActiveStatus.Identifier == "All" ? null :
								SelectedFleetActiveStatus.Identifier == "Yes";
				// The office filter is the selected office's Identifier, or null when no office is
				// chosen.
				FleetList.SetFilters(FleetType.ShipFleet, FleetName, SelectedOffice != null ? SelectedOffice.Identifier : null, isActive);
				// Runs after SetFilters so the reload uses the new criteria.
				FleetList.Refresh();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initialize object members
		/// </summary>
		public override void Initialise()
		{
			// Must be created before FillDropdownsAsync, which extends it with the loaded offices.
			OfficeList = new List<LookupViewModel>();
			// ShipFleet here matches the type SearchFleet passes to SetFilters.
			FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.ShipFleet);
			InitialiseFleetActiveStatusList();
			// The task is not awaited, so base.Initialise runs at once and the offices arrive
			// later.
			Task task = FillDropdownsAsync();
			base.Initialise();
		}

		/// <summary>
		/// Release memory
		//// </summary>
		public override void Cleanup()
		{
			// Each child view model is cleaned up before its reference is dropped, and
			// base.Cleanup runs last.
			if (SelectedOffice != null)
			{
				SelectedOffice.Cleanup();
				SelectedOffice = null;
			}
			if (FleetList != null)
			{
				FleetList.Cleanup();
				FleetList = null;
			}
			if (OfficeList != null)
			{
				// Every office entry, including those appended by the lookup, is cleaned up before
				// the list is emptied and released.
				OfficeList.ForEach(x => x.Cleanup());
				OfficeList.Clear();
				OfficeList = null;
			}
			if (SelectedFleetActiveStatus != null)
			{
				SelectedFleetActiveStatus.Cleanup();
				SelectedFleetActiveStatus = null;
			}
			if (FleetActiveStatusList != null)
			{
				FleetActiveStatusList.ForEach(x => x.Cleanup());
				FleetActiveStatusList.Clear();
				FleetActiveStatusList = null;
			}
			_searchFleetCommand = null;
			base.Cleanup();
		}

		#endregion
	}
}
