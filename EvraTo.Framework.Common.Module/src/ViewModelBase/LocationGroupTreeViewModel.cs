/*
 * Wraps one node of a location group tree. When initialised, it builds child view models from the
 * entity's subgroups and classifies the node as a top-level group, a subgroup or a location based
 * on which ids are filled in. Cleanup releases the children before this node.
 */
using System.Linq;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LocationGroupTreeViewModel : BaseEntityWrapper<LocationGroupTree>
    {
        private bool _isExpanded;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _childLocationGroup;

        private bool _isLocation;
        private bool _isLocationGroup;
        private bool _isTopLevelLocationGroup;

        private void OnInitialised()
        {
            if (this.Entity != null && this.Entity.SubGroups != null)
            {
                // Each child gets this node's navigation context. A null entity or null SubGroups
                // leaves ChildLocationGroup unset.
                this.ChildLocationGroup = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(
                    this.Entity.SubGroups.Select(x => new LocationGroupTreeViewModel(x, this.NavigationContext))
                          .ToList());
            }
            this.SetLocationType();
        }

        private void SetLocationType()
        {
            // The branches run in order and this method sets at most one flag. The
            // unmapped-locations description wins even when PltId is set. A parent id without
            // PltId marks a subgroup, and any PltId otherwise marks a location. With every id
            // blank and another description, no flag is set.
            if ((!string.IsNullOrWhiteSpace(this.PigId) && string.IsNullOrWhiteSpace(this.PigParentId) &&
                 string.IsNullOrWhiteSpace(this.PltId)) || this.GroupDescription == "UNMAPPED LOCATIONS")
            {
                this.IsTopLevelLocationGroup = true;
            }
            else if (!string.IsNullOrWhiteSpace(this.PigParentId) && string.IsNullOrWhiteSpace(this.PltId))
            {
                this.IsLocationGroup = true;
            }
            else if (!string.IsNullOrWhiteSpace(this.PltId))
            {
                this.IsLocation = true;
            }
        }

        public override void Cleanup()
        {
            if (this.ChildLocationGroup != null)
            {
                // The children are cleaned before the reference is dropped and before the base
                // cleanup runs.
                this.ChildLocationGroup.Cleanup();
                this.ChildLocationGroup = null;
            }

            base.Cleanup();
        }
    }
}
