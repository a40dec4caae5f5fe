/*
 * Lets the user choose a vessel either from a vessel tree or through a vessel lookup, and writes
 * the choice into a shared PlannedMaintenanceStartParameter as its MenuItem. Each selection, and
 * any RaiseFilterChanged event from that parameter, is forwarded to ApplyFilterAction for the
 * owner to apply. The vessel tree is built lazily: it is initialised the first time IsVesselsOpen
 * changes. Once the tree reports Initialised, its office nodes are adjusted and extra nodes are
 * loaded asynchronously. Cleanup detaches the handlers and cleans up the tree, the lookup and the
 * filter.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
	/// <summary>
	/// Side filter for selecting the vessel of the lube oil consumption view
	/// </summary>
	public class LubeOilConsumptionSideFilterViewModel : BaseFilterViewModel
	{
		#region Data Members

		private CommonVesselLookupControlViewModel _vesselLookup;
		private VesselFilters _vessels;
		private PlannedMaintenanceStartParameter _filter;
		/// <summary>
		/// This public field is set by the owner. While it is null, filter changes are not
		/// forwarded anywhere.
		/// </summary>
		public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
		private bool _isVesselsOpen;



		#endregion

		#region Property

		public CommonVesselLookupControlViewModel VesselLookup
		{
			get { return _vesselLookup; }
			set { Set(() => VesselLookup, ref _vesselLookup, value); }
		}

		public VesselFilters Vessels { get { return _vessels; } }

		public PlannedMaintenanceStartParameter Filter { get { return _filter; } }

		public bool IsVesselsOpen
		{
			get { return _isVesselsOpen; }
			set
			{
				// Only a real change of value triggers the lazy tree initialisation.
				if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
					OnIsVesselsOpenChanged();
			}
		}


		#endregion


		#region Constructor

		/// <summary>
		/// Constructor with navigation context
		/// </summary>
		/// <param name="navigationContext"></param>
		/// <param name="filter"></param>
		public LubeOilConsumptionSideFilterViewModel(INavigationContext navigationContext, PlannedMaintenanceStartParameter filter): base(navigationContext)
		{
			_filter = filter;
			// The filter's own change event is forwarded only when a filter is supplied at
			// construction.
			if (_filter != null)
				_filter.RaiseFilterChanged += RaiseFilterChange;
			Initialise();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public LubeOilConsumptionSideFilterViewModel() : base(NavigationContext.DesignContext())
		{
			// Builds sample data for the designer only. At runtime this constructor leaves the
			// tree and the lookup unset.
			if (IsInDesignMode)
			{
				_vessels = new VesselFilters(null, true, UserMenuItemType.AccountingCompany);
				_vessels.Initialise();

				VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true)
				{
					SelectedItem =
						new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail
						{
							VesselId = "DEMO001",
							VesselName = "Sample Vessel",
							AccountingCompanyId = "1492"
						}))
				};
            }
		}
		#endregion

		#region Public Method

		/// <summary>
		/// Raise the filter change notification
		/// </summary>
		protected override void RaiseFilterChange()
		{
			if (ApplyFilterAction != null)
				ApplyFilterAction(_filter);
		}

		#endregion

		#region Private

		/// <summary>
		/// Initialise the view
		/// </summary>
		private void Initialise()
		{
			AddIsBusy();
			// The tree is constructed here with accounting company and office levels, but it is
			// not initialised until it is first opened.
			_vessels = new VesselFilters(null, true, UserMenuItemType.AccountingCompany, UserMenuItemType.Office)
			{
				IsVesselWithoutCoyRequired = 1
			};
			_vessels.ValueChanged += VesselsOnValueChanged;
			_vessels.Initialised += VesselTreeInitialised;
			VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
			RemoveIsBusy();
		}

		private void VesselTreeInitialised(object sender, EventArgs eventArgs)
		{
			// Runs the async follow-up without awaiting it, because event handlers return void.
			Task oTask = VesselTreeInitialisedAsync();
		}

		private async Task VesselTreeInitialisedAsync()
		{
			AddIsBusy();
			try
			{
				// The office node is replaced synchronously before the extra nodes are awaited.
				// The busy state stays raised until both steps finish.
				SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
				await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
			}
			finally { RemoveIsBusy(); }
		}

		private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
		{
			// Only vessel-level tree nodes update the filter. Choosing a company or office node
			// keeps the previous MenuItem but still raises the filter change.
			if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && 
				Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
			{
				this.Filter.MenuItem = Vessels.SelectedItem.Entity;
			}
			RaiseFilterChange();
		}

		private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
		{
			if (VesselLookup != null && VesselLookup.SelectedItem != null)
			{
				// A lookup item without an entity clears the vessel. Otherwise a vessel menu item
				// is built from the lookup's vessel name and id.
				Filter.MenuItem = VesselLookup.SelectedItem.Entity == null
					? null
					: new UserMenuItem
					{
						DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
						Identifier = VesselLookup.SelectedItem.Entity.VesselId,
						UserMenuItemType = UserMenuItemType.Vessel
					};

                // Deselecting the tree node stops the tree from still showing an earlier vessel
                // after the lookup has set a different one.
                if (Vessels != null && Vessels.SelectedItem != null)
                    Vessels.SelectedItem.IsSelected = false;
                RaiseFilterChange();
			}
		}

		private void OnIsVesselsOpenChanged()
		{
			// The IsInitialised check ensures the tree is initialised at most once, however often
			// it is reopened.
			if (_vessels != null && !_vessels.IsInitialised)
			{
				_vessels.Initialise();
			}
		}

		/// <summary>
		/// Refresh the filter with the selected item
		/// </summary>
		/// <param name="filter"></param>
		public void Refresh(PlannedMaintenanceStartParameter filter)
		{
			AddIsBusy();
			// Later selections write into this new parameter object.
			_filter = filter;
			RemoveIsBusy();
		}

		/// <summary>
		/// Call to cleanup Memory when closing
		/// </summary>
		public override void Cleanup()
		{
			if (_vessels != null)
			{
				_vessels.ValueChanged -= VesselsOnValueChanged;
				_vessels.Initialised -= VesselTreeInitialised;
				_vessels.Cleanup();
				_vessels = null;
			}

			if (ApplyFilterAction != null)
			{
				ApplyFilterAction = null;
			}

			if (_vesselLookup != null)
			{
				_vesselLookup.Cleanup();
				_vesselLookup = null;
			}

			// The filter passed in is cleaned up here as well, so the owner must not keep using it
			// after this Cleanup.
			if (_filter != null)
			{
				_filter.Cleanup();
				_filter = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
