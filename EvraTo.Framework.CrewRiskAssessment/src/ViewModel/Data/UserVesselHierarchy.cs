using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    /// <summary>
    /// Hierarchy Class to populate the Vessel Tree
    /// </summary>
    public class UserVesselHierarchy : FilterGroupTree<UserMenuItem>
    {
        /// <summary>
        /// backing field for Is Initialised 
        /// </summary>
        private bool _isInitialised = false;

        /// <summary>
        /// Backing Filed for Filters 
        /// </summary>
        private List<UserVesselHierarchyItem> _filters;

        /// <summary>
        /// backing field for is planning cell restrict
        /// </summary>
        private bool _isPlanningCellRestrict = false;

        /// <summary>
        /// Backing File for Show Vessel Search Warning
        /// </summary>
        private bool _showVesselSearchWarning;

        /// <summary>
        /// Event called when initialised.
        /// </summary>
        public event EventHandler<EventArgs> Initialised = delegate { };

        /// <summary>
        /// Creates the vessel tree of the given screen.
        /// </summary>
        public UserVesselHierarchy(INavigationContext navigationContext)
            : base(navigationContext, "Vessels", new ResourceIcon("VesselGeometry"), "Vessel Selection")
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialised.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is initialised; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialised
        {
            get { return _isInitialised; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is planning cell restrict.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is planning cell restrict; otherwise, <c>false</c>.
        /// </value>
        public bool IsPlanningCellRestrict
        {
            get { return _isPlanningCellRestrict; }
            set { Set(() => IsPlanningCellRestrict, ref _isPlanningCellRestrict, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show vessel search warning].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show vessel search warning]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowVesselSearchWarning
        {
            get { return _showVesselSearchWarning; }
            set { Set(() => ShowVesselSearchWarning, ref _showVesselSearchWarning, value); }
        }

        /// <summary>
        /// Initialises the tree - the top level nodes permitted for the user are created.
        /// </summary>
        public async Task Initialise(bool isSetSelectedToFirst = true)
        {
            // Must run before any group is built, because it sets ShowVesselSearchWarning from
            // IsPlanningCellRestrict, and that same flag decides below whether only the
            // planning-cell group can appear.
            await SetPlanningCellCountAsync(GetCurrentCancellationToken());

            var resultList = new List<UserMenuItem>();

            // For Iteam under Planning cell 
            if (VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "801F6813-4E96-4837-9479-E3CAE085F9DC").Permission)
            {
                UserMenuItem tempItem = new UserMenuItem()
                {
                    DisplayText = "My Planning Cells",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.MyPlanningCellGroup
                };

                UserMenuItem item = null;

                try
                {
                    // A cancelled fetch is swallowed and leaves item null, so the planning-cell
                    // group is left out instead of the whole initialisation failing.
                    item = await VMService.DataService.CrewingDataserviceAPI.GetUserVesselTreeLevel(tempItem, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }

                // The planning-cell group is added only when the fetch returned at least one
                // child, so a user with the permission but no cells never sees an empty "My
                // Planning Cells" node.
                if (item != null && item.Children != null && item.Children.Any())
                {
                    // The fetched children are copied onto the local node rather than using the
                    // returned item, so the display text and group type set above stay on the node
                    // shown in the tree.
                    tempItem.Children = item.Children;
                    tempItem.HasChildren = item.Children != null;

                    resultList.Add(tempItem);
                }
            }

            //For Inventory Level Filters for Offices Top Level 1 to 3 
            if (!IsPlanningCellRestrict && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment",
                "808856C6-98C4-4235-A1DF-B610EE66197A").Permission)
            {
                // When IsPlanningCellRestrict is true, this and every later group are skipped,
                // leaving planning cells as the only possible top level.
                resultList.Add(new UserMenuItem()
                {
                    DisplayText = "Offices",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.OfficeGroup
                });
            }

            //For Inventory Level Filters for Clients Top Level 1 to 3 
            if (!IsPlanningCellRestrict && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment",
                "12114ED0-1B0C-4C50-9D01-5B1AA105A2B6").Permission)
            {
                resultList.Add(new UserMenuItem()
                {
                    DisplayText = "Clients",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.ClientGroup
                });
            }

            // For Iteam under My Crew
            if (!IsPlanningCellRestrict && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "E8CC96C5-8AE7-49B6-9189-A3D4F95E50CD").Permission)
            {
                resultList.Add(new UserMenuItem()
                {
                    DisplayText = "My Group",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.MyCrewGroup
                });
            }

            // For Iteam under Vessel(s)
            if (!IsPlanningCellRestrict && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "32257598-F765-487F-9114-9D6065DB8DE0").Permission)
            {
                resultList.Add(new UserMenuItem()
                {
                    DisplayText = "My Vessels",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.MyVesselGroup
                });
            }

            // For Iteam under Fleet(s)
            if (!IsPlanningCellRestrict && VMService.ModuleService.GetSecurityKey("CrewRiskAssessment", "1D6C90C4-A501-4189-A5D1-13A67913A7B4").Permission)
            {
                resultList.Add(new UserMenuItem()
                {
                    DisplayText = "My Fleets",
                    HasChildren = true,
                    Identifier = null,
                    UserMenuItemType = UserMenuItemType.MyFleetGroup
                });
            }

            // Create the filter items and prepopulate the tree
            if (resultList != null && resultList.Any())
            {
                // Each group becomes a root filter item with no parent; the order of resultList is
                // the order the tree shows them in.
                var filters = resultList.Select(x => new UserVesselHierarchyItem(NavigationContext, null, x)).ToList();
                AddRange(filters);

                // Kept so SetSelectedItem can find the first group without searching the tree.
                this._filters = filters;

                // If no group was permitted, nothing is added, IsInitialised stays false and
                // Initialised is never raised, so listeners waiting on it get no call.
                _isInitialised = true;
                Initialised(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the planning cell count asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task SetPlanningCellCountAsync(System.Threading.CancellationToken token)
        {
            // The crew-pool lookup only runs under the planning-cell restriction, since that is
            // the only case where the warning can be shown.
            if (IsPlanningCellRestrict)
            {
                List<Lookup> response = null;
                AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewPoolByType(CrewPoolType.PlanningCell, this.IsPlanningCellRestrict, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // Runs in finally so the busy count added above is released even when the call
                    // throws or is cancelled.
                    RemoveIsBusy();
                }

                // The warning shows when the lookup was cancelled, returned null or returned an
                // empty list, which all mean no planning cells to search under.
                ShowVesselSearchWarning = response == null || response.Count == 0;
            }
            else
            {
                ShowVesselSearchWarning = false;
            }
        }

        /// <summary>
        /// Sets the selected item.
        /// </summary>
        public void SetSelectedItem()
        {
            if (_filters != null)
            {
                UserVesselHierarchyItem firstItem = _filters.FirstOrDefault();
                if (firstItem != null)
                {
                    // Selects without raising the normal change notification; the explicit message
                    // below does that job instead.
                    firstItem.SetSelectedWithoutRaise(true);

                    // Tagged with the navigation context ID so only listeners for this screen
                    // react; with no context the ID is empty.
                    Messenger.Default.Send(new SelectionMessage<UserVesselHierarchyItem>(firstItem, NavigationContext != null ? NavigationContext.ID : string.Empty, null));
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Initialised is given an empty handler when declared, so it is non-null until Cleanup
            // clears it; nulling it drops every subscriber reference.
            if (Initialised != null)
            {
                Initialised = null;
            }
            if (_filters != null)
            {
                // The list is cleared before the reference is dropped because the same item
                // objects were also added to the tree itself.
                _filters.Clear();
                _filters = null;
            }
            base.Cleanup();
        }
    }
}
