/*
 * This is the view model for a side filter where the user picks a vessel, either from a vessel
 * tree (VesselFilters) or from a lookup box. Each choice is written into a shared
 * InspectionsStartParameters object and passed on through ApplyFilterAction. Initialise builds the
 * tree and the lookup and wires their callbacks. The tree is initialised only when IsVesselsOpen
 * changes and it is not yet initialised, and extra nodes are added asynchronously once it reports
 * Initialised. Both selection paths set Filter.MenuItem and then call RaiseFilterChange.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
	public class InspectionComponentSideFilterViewModel : BaseFilterViewModel
	{
		private CommonVesselLookupControlViewModel _vesselLookup;
		private VesselFilters _vessels;
		private InspectionsStartParameters _filter;
		private bool _isVesselsOpen;
		/// <summary>
		/// The owner assigns this callback; while it is null, RaiseFilterChange does nothing, so
		/// filter changes are dropped.
		/// </summary>
		public Action<InspectionsStartParameters> ApplyFilterAction;

		#region ViewModel Properties

		public VesselFilters Vessels => _vessels;

		public CommonVesselLookupControlViewModel VesselLookup
		{
			get => _vesselLookup;
			set => Set(() => VesselLookup, ref _vesselLookup, value);
		}

		public InspectionsStartParameters Filter => _filter;

		public bool IsVesselsOpen
		{
			get => _isVesselsOpen;
			set
			{
				// OnIsVesselsOpenChanged runs only when Set reports that the value actually
				// changed.
				if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged();
			}
		}

		#endregion

		#region Constructors

		public InspectionComponentSideFilterViewModel(InspectionsStartParameters filter, INavigationContext context) : base(context)
		{
			_filter = filter;
			Initialise();
		}

		/// <summary>
		/// This design-time constructor leaves _filter null and attaches no event handlers, so
		/// selections here never reach a filter.
		/// </summary>
		public InspectionComponentSideFilterViewModel() : base(NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
				_vessels = new VesselFilters(null, true, UserMenuItemType.BunkerCompany);
				_vessels.IsVesselWithoutCoyRequired = 1;
				VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true)
				{
					SelectedItem = new BaseScrollItem<VesselLookupWrapper>
					{
						Entity = new VesselLookupWrapper(new ManagementVesselDetail
						{
							VesselId = "GLAS001",
							VesselName = "Silver Whisper",
							AccountingCompanyId = "1492"
						})
					}
				};

				_vessels.Initialise();
			}
		}

		#endregion

		protected override void RaiseFilterChange()
		{
			ApplyFilterAction?.Invoke(_filter);
		}

		private void OnIsVesselsOpenChanged()
		{
			// Both opening and closing trigger this check, but the IsInitialised guard means the
			// tree is loaded once.
			if (_vessels != null && !_vessels.IsInitialised)
			{
				_vessels.Initialise();
			}
		}

		private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
		{
			var selectedItem = Vessels?.SelectedItem;
			// Only nodes of type Vessel update the filter; selecting a node of any other type
			// raises no change.
			if (Vessels != null && selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
			{
				// When _filter is null, the change is still raised, so ApplyFilterAction receives
				// null.
				if (_filter != null)
				{
					_filter.MenuItem = selectedItem.Entity;
				}

				RaiseFilterChange();
			}
		}

		#region Methods

		private void Initialise()
		{
			AddIsBusy();
			_vessels = new VesselFilters(null, true, UserMenuItemType.BunkerCompany, UserMenuItemType.Agency);
			_vessels.IsVesselWithoutCoyRequired = 1;
			_vessels.ValueChanged += VesselsOnValueChanged;
			_vessels.Initialised += VesselTreeInitialised;
			// The lookup calls VesselLookup_SelectedItemChanged when its selection changes.
			VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
			RemoveIsBusy();
		}

		private void VesselTreeInitialised(object sender, EventArgs eventArgs)
		{
			#pragma warning disable 4014
			// The event handler cannot await, so the task is started and not awaited; it balances
			// its own busy state.
			VesselTreeInitialisedAsync();
			#pragma warning restore 4014
		}

		private async Task VesselTreeInitialisedAsync()
		{
			AddIsBusy();
			try
			{
				// Add vessel tree nodes to replace the office nodes.
				SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
				// Add additional vessel tree nodes.
				await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
			}
			finally
			{
				// The finally block keeps AddIsBusy and RemoveIsBusy paired even if loading the
				// extra nodes throws.
				RemoveIsBusy();
			}
		}

		private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
		{
			if ((VesselLookup != null) && (VesselLookup.SelectedItem != null))
			{
				// This reads VesselLookup.SelectedItem rather than the parameter. If its Entity is
				// null, MenuItem is cleared and a change is still raised.
				Filter.MenuItem = (VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null) ? new UserMenuItem
				{
					DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
					Identifier = VesselLookup.SelectedItem.Entity.VesselId,
					UserMenuItemType = UserMenuItemType.Vessel
				}
				: null;

				RaiseFilterChange();
			}
		}

		public void Refresh(InspectionsStartParameters filter)
		{
			AddIsBusy();
			// Refresh only swaps the reference and raises no change; later selections write into
			// the new object.
			_filter = filter;
			RemoveIsBusy();
		}

		public override void Cleanup()
		{
			// Cleanup also cleans up the filter it was given, treating that filter as owned by
			// this view model.
			if (VesselLookup != null)
			{
				VesselLookup.Cleanup();
				VesselLookup = null;
			}

			if (_filter != null)
			{
				_filter.Cleanup();
				_filter = null;
			}

			if (_vessels != null)
			{
				// The handlers are detached before the tree is cleaned up, so its events no longer
				// reach this view model.
				_vessels.ValueChanged -= VesselsOnValueChanged;
				_vessels.Initialised -= VesselTreeInitialised;
				_vessels.Cleanup();
				_vessels = null;
			}

			base.Cleanup();
		}

		#endregion
	}
}
