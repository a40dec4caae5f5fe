/*
 * Holds fleet-name and All/Yes/No active-status criteria for a fund-request fleet listing and
 * applies them to a FleetCollectionViewModel built for FleetType.Request. Unlike the other two
 * tabs shown it has no office dropdown, so the office filter is always passed as null. Initialise
 * creates the collection first, then the status list, then a right-click menu whose entries point
 * at the collection's Edit and Map User commands, each entry added only when its security key
 * grants permission; the action bar is shown when any of three keys does. Cleanup releases the
 * collection, the status lookups and the menu.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Security.ViewModel.Fleet.SubViewModel
{
	public class FundRequestFleetTabViewModel : TabItemViewModel
	{
		#region Private Members

		private string _fleetName;
		private List<LookupViewModel> _fleetActiveStatusList;
		private LookupViewModel _selectedFleetActiveStatus;
		private FleetCollectionViewModel _fleetList;
		/// <summary>
		/// Rebuilt from scratch by AddAccountsFleetContextMenu and left empty when no permission
		/// applies.
		/// </summary>
		private SpecialisedObservableCollection<MenuItem> _accountFleetContextMenu;
		/// <summary>
		/// Set once in Initialise from the permission checks; nothing else in this class changes
		/// it.
		/// </summary>
		private bool _isActionBarVisible;
		#endregion

		#region Public Members
		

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
				// built); null is kept only while the list is null or empty.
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

		/// <summary>
		/// Right Click Context Menu for Account Fleet Grid
		/// </summary>

		public SpecialisedObservableCollection<MenuItem> AccountFleetContextMenu
		{
			get { return _accountFleetContextMenu; }
			set { Set(() => AccountFleetContextMenu, ref _accountFleetContextMenu, value); }
		}
		/// <summary>
		/// Property binded to the visibilty of the action bar.
		/// Shown only if actions are available
		/// </summary>

		public bool IsActionBarVisible
		{
			get { return _isActionBarVisible; }
			set { Set(() => IsActionBarVisible, ref _isActionBarVisible, value); }
		}
		#endregion

		#region Commands


		private RelayCommand _searchFleetCommand;
		public RelayCommand SearchFleetCommand
		{
			get
			{
				// Created on first read and cached until Cleanup clears the field.
				return _searchFleetCommand ?? (_searchFleetCommand = new RelayCommand(SearchFleet, CanSearchFleet));
			}
		}

		#endregion

		#region Constructors
		public FundRequestFleetTabViewModel(INavigationContext navigationContext)
			: base(navigationContext, "FUND REQUEST FLEET", false)
		{
		}

		public FundRequestFleetTabViewModel() { }
		#endregion

		#region Private Methods

		/// <summary>
		/// Initialises the fleet status list
		/// </summary>
		private void InitialiseFleetActiveStatusList()
		{
			// SearchFleet compares against these identifiers, so they must stay "All", "Yes" and
			// "No".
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
				// "All" gives null, "Yes" gives true, and "No" or any other identifier gives
				// false.
				bool? isActive = SelectedFleetActiveStatus.Identifier == "All" ? null :
								SelectedFleetActiveStatus.Identifier == "Yes";
				// Passes null for the office because this tab has no office selection.
				FleetList.SetFilters(FleetType.Request, FleetName, null, isActive);
				FleetList.Refresh();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Add item to Accounts Fleet Context Menu
		/// </summary>
		private void AddAccountsFleetContextMenu()
		{
			// A new collection is made on each call, so the menu stays empty if FleetList is null
			// or neither key grants permission.
			AccountFleetContextMenu = new SpecialisedObservableCollection<MenuItem>();
			if (FleetList != null)
			{
				// The Edit entry binds FleetList.EditCommand, so the menu keeps pointing at the
				// commands of the collection that existed when it was built.
				if (VMService.ModuleService.GetSecurityKey("Security", "E157F931-B210-41F2-8315-875A8407F2A2").Permission)
				{
					AccountFleetContextMenu.Add(new MenuItem { Label = "Edit", Command = FleetList.EditCommand, Icon = new ResourceIcon("EditGeometry") });
				}
				// Map User depends on a second, separate key, so a user can see either entry
				// without the other.
				if (VMService.ModuleService.GetSecurityKey("Security", "9E586B56-E650-48BE-817D-C62202568FD1").Permission)
				{
					AccountFleetContextMenu.Add(new MenuItem { Label = "Map User", Command = FleetList.MapUserCommand, Icon = new ResourceIcon("MapGeometry") });
				}
			}
		}
		/// <summary>
		///  Initialize object members
		/// </summary>
		public override void Initialise()
		{
			// Must come before AddAccountsFleetContextMenu, which reads this collection's commands
			// and adds nothing while it is null.
			FleetList = new FleetCollectionViewModel(NavigationContext, FleetType.Request);
			InitialiseFleetActiveStatusList();
			AddAccountsFleetContextMenu();
			// True when any of three keys grants permission: the two used for menu entries plus a
			// third that adds no menu item here, so with only the third granted the bar shows
			// while the menu stays empty. The || stops querying once a key returns true.
			IsActionBarVisible = VMService.ModuleService.GetSecurityKey("Security", "E157F931-B210-41F2-8315-875A8407F2A2").Permission ||
								VMService.ModuleService.GetSecurityKey("Security", "144D27AB-5190-4841-8646-206C836366E8").Permission ||
								VMService.ModuleService.GetSecurityKey("Security", "9E586B56-E650-48BE-817D-C62202568FD1").Permission;
			base.Initialise();
		}

		/// <summary>
		/// Release memory
		//// </summary>
		public override void Cleanup()
		{
			if (FleetList != null)
			{
				FleetList.Cleanup();
				FleetList = null;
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
			// The menu is cleaned up as one collection and then released after the fleet lookups.
			if (AccountFleetContextMenu != null)
			{
				AccountFleetContextMenu.Cleanup();
				AccountFleetContextMenu = null;
			}
			// A later read of SearchFleetCommand builds a new command.
			_searchFleetCommand = null;
			base.Cleanup();
		}

		#endregion
	}
}
