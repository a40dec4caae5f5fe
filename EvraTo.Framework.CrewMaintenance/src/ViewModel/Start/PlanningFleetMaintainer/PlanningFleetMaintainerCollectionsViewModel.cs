/*
 * Holds one side of a pair of vessel lists and moves selected vessels between them. Each instance
 * keeps a reference to the other list in VesselsToRemoveList. Every move ends in AddVessels on the
 * receiving list, which adds fresh copies of the droppable vessels and removes the originals from
 * the sending list. Both commands and the drop target route into that method, and after a move the
 * lists re-query their commands' can-execute state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    public class PlanningFleetMaintainerCollectionsViewModel : SpecialisedObservableCollection<CrewPoolVesselViewModel>, IDropTarget
    {
        private PlanningFleetMaintainerCollectionsViewModel _vesselsToRemoveList;

        /// <summary>
        /// The opposite list. Selections sent from this list are added to it, and vessels added
        /// here are removed from it.
        /// </summary>
        public PlanningFleetMaintainerCollectionsViewModel VesselsToRemoveList
        {
            get
            {
                return _vesselsToRemoveList;
            }
            set
            {
                Set(() => VesselsToRemoveList, ref _vesselsToRemoveList, value);
            }
        }

        private RelayCommand<IEnumerable> _addVesselCommand;

        private RelayCommand<IEnumerable> _removeVesselCommand;

        public PlanningFleetMaintainerCollectionsViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public RelayCommand<IEnumerable> AddVesselCommand
        {
            get
            {
                // Created on first access and cached. RaiseCommandChanges reads these getters, so
                // it also creates the commands if they do not exist yet.
                return _addVesselCommand ?? (_addVesselCommand = new RelayCommand<IEnumerable>(AddToVesselGroup, CanAddToVesselGroup));
            }
        }

        public RelayCommand<IEnumerable> RemoveVesselCommand
        {
            get
            {
                return _removeVesselCommand ?? (_removeVesselCommand = new RelayCommand<IEnumerable>(RemoveFromVesselGroup, CanRemoveFromVesselGroup));
            }
        }

        public void AddVessels(IEnumerable selectedVessel)
        {
            // OfType keeps only CrewPoolVesselViewModel items, so nulls and other objects in the
            // selection are dropped here.
            List<CrewPoolVesselViewModel> selected = selectedVessel.OfType<CrewPoolVesselViewModel>().ToList();

            if (selected != null && selected.Any())
            {
                // With a non-empty selection, only droppable vessels go on to be copied. The full
                // selection stays in selected for the removal step below.
                selectedVessel = selected.Where(x => x.CanDropVessel).ToList();
            }

            // Each vessel is re-created from its Entity rather than moved, and the copies are
            // appended in owner-name order. For example, picking vessels owned by Nord and then
            // Atlas adds Atlas first, then Nord.
            AddRange(selectedVessel.OfType<CrewPoolVesselViewModel>().Where(x => x != null).OrderBy(x => x.VesselOwnerName).Select(x => new CrewPoolVesselViewModel(x.Entity, NavigationContext, SelectionChangeAction, true, null)));

            if (VesselsToRemoveList != null)
            {
                // The added items are new copies, so the original instances are removed from the
                // other list. A vessel that cannot be dropped stays there, unless none of the
                // selection can (vessels taken out of the fleet, which are never added here).
                var moved = selected.Where(x => x.CanDropVessel).ToList();
                VesselsToRemoveList.RemoveRange(moved.Any() ? moved : selected);
                VesselsToRemoveList.SelectionChangeAction();
            }

            this.SelectionChangeAction();
        }

        public void SelectionChangeAction()
        {
            RaiseCommandChanges();
        }

        private void RemoveFromVesselGroup(IEnumerable selectedItems)
        {
            // When the two lists reference each other, the partner's AddVessels then removes the
            // originals from this list.
            VesselsToRemoveList.AddVessels(selectedItems);
            RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter is not read; the command is enabled whenever any vessel in this list is
        /// selected.
        /// </summary>
        private bool CanRemoveFromVesselGroup(IEnumerable selectedVessel)
        {
            return Items != null && Items.Where(x => x.IsVesselSelected).Any();
        }

        private void AddToVesselGroup(IEnumerable selectedVessel)
        {
            var groupFiltered = selectedVessel.OfType<CrewPoolVesselViewModel>().ToList();
            groupFiltered = groupFiltered.Where(x => x.CanDropVessel).ToList();

            // CanAddToVesselGroup ignores its argument and checks this list's own selected,
            // droppable items. The unfiltered selection is passed on because the receiving
            // AddVessels filters it again and needs the full set to decide what to remove.
            if (groupFiltered != null && groupFiltered.Any() && CanAddToVesselGroup(groupFiltered))
            {
                VesselsToRemoveList.AddVessels(selectedVessel);
            }

            RaiseCommandChanges();
        }

        private bool CanAddToVesselGroup(IEnumerable vessel)
        {
            return Items != null && Items.Where(x => x.IsVesselSelected && x.CanDropVessel).Any();
        }

        private void RaiseCommandChanges()
        {
            if (AddVesselCommand != null)
            {
                AddVesselCommand.RaiseCanExecuteChanged();
            }

            if (RemoveVesselCommand != null)
            {
                RemoveVesselCommand.RaiseCanExecuteChanged();
            }
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Dropping is allowed only while the partner list has a selected vessel; the dragged
            // data itself is not inspected.
            return VesselsToRemoveList.Where(x => x.IsVesselSelected).Any();
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Dragged items that are not CrewPoolVesselViewModel instances are discarded by the
            // OfType filtering in AddVessels.
            AddVessels(data);
        }

        public override void Cleanup()
        {
            if (VesselsToRemoveList != null)
            {
                VesselsToRemoveList = null;
            }

            // Clearing the cached commands means a later read of AddVesselCommand or
            // RemoveVesselCommand builds new ones.
            this._addVesselCommand = null;

            this._removeVesselCommand = null;

            base.Cleanup();
        }
    }
}
