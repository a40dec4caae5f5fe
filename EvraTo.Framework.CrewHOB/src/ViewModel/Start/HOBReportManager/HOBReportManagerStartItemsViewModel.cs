/*
 * Side list of the HOB report manager. Its paged list is always empty, and what it offers comes
 * from a UserVesselHierarchy tree and a CrewHOBGroupVesselLookupControlViewModel, both built in
 * Initialise. If the lookup has no selection once the tree is initialised, the tree is asked to
 * select its default item. Cleanup releases both objects before the base class cleans up.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using static EvraTo.Framework.CrewHOB.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
	public class HOBReportManagerStartItemsViewModel : SideListViewModel<BaseScrollItem<UserVesselHierarchyItem>>
	{
		private UserVesselHierarchy _userVessel;
		private CrewHOBGroupVesselLookupControlViewModel _hobGroupVesselLookUp;

		public UserVesselHierarchy UserVessel
		{
			get
			{
				return _userVessel;
			}
			set
			{
				Set(() => UserVessel, ref _userVessel, value);
			}
		}

		public CrewHOBGroupVesselLookupControlViewModel HobGroupVesselLookUp
		{
			get
			{
				return _hobGroupVesselLookUp;
			}
			set
			{
				Set(() => HobGroupVesselLookUp, ref _hobGroupVesselLookUp, value);
			}
		}

		public HOBReportManagerStartItemsViewModel(INavigationContext navigationContext) : base(navigationContext, @"HOB Report Manager")
		{
			// Empty
		}

		/// <summary>
		/// No paging source; the base scroll list always receives an empty result.
		/// </summary>
		protected override Task<ScrollResult<List<BaseScrollItem<UserVesselHierarchyItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
		{
			return Task.FromResult(ScrollResult<List<BaseScrollItem<UserVesselHierarchyItem>>>.EmptyResult());
		}

		public override void Initialise()
		{
			UserVessel = new UserVesselHierarchy(NavigationContext);
			// The lookup reports a chosen vessel through SelectedVesselChanged.
			HobGroupVesselLookUp = new CrewHOBGroupVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged);

			UserVessel.Initialise();

			// The default tree selection is applied only when the lookup has not already chosen a
			// vessel.
			if (HobGroupVesselLookUp != null && HobGroupVesselLookUp.SelectedItem == null)
			{
				UserVessel.SetSelectedItem();
			}
		}

		/// <summary>
		/// A null row or entity is ignored. Otherwise the vessel becomes a childless vessel-type
		/// menu item whose parent is CrewPoolId, and a new tree item wrapping it is marked
		/// selected.
		/// </summary>
		private void SelectedVesselChanged(BaseScrollItem<HOBGroupVesselSearchResponse> vesselDetails)
		{
			if (vesselDetails != null && vesselDetails.Entity != null)
			{
				var userMenuItem = new HOBGroupUserMenuItem
				{
					Identifier = vesselDetails.Entity.VesselId,
                    HasChildren = false,
                    UserMenuItemType = EnumsHelper.GetKeyValue(HOBGroupUserMenuItemType.HOBVessel),
                    DisplayText = vesselDetails.Entity.VesselName,
                    ParentIdentifier = vesselDetails.Entity.CrewPoolId
				};

				var treeItem = new UserVesselHierarchyItem(NavigationContext, null, userMenuItem);
				treeItem.IsSelected = true;

            }
		}

		/// <summary>
		/// Each object is cleaned up and then set to null, so a second Cleanup call skips them.
		/// </summary>
		public override void Cleanup()
		{
			if (UserVessel != null)
			{
                UserVessel.Cleanup();
                UserVessel = null;
            }

			if (HobGroupVesselLookUp != null)
			{
                HobGroupVesselLookUp.Cleanup();
                HobGroupVesselLookUp = null;
            }

            base.Cleanup();
		}
	}

}
