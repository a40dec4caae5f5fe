/*
 * Holds one side of a pair of vessel lists, between which CrewPoolVesselViewModel rows are moved.
 * VesselsToRemoveList points at the other side, and adding vessels here takes them out of that
 * side. AddVessels is the one path for moving rows: Drop feeds it drag data, and AddVesselCommand
 * and RemoveVesselCommand both push the current selection into VesselsToRemoveList through that
 * side's AddVessels, with RemoveVesselCommand first marking the rows cancelled. GetCrewPoolType
 * sets which drop flag AddVessels filters on. The maintainer flag together with
 * UserHasCellPermission gates both commands, and RaiseCommandChanges refreshes the CanExecute
 * state of both after changes.
 */
namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    using GalaSoft.MvvmLight.Command;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    public class CrewPoolVesselCollectionsViewModel : BaseEditableCollection<CrewPoolVesselViewModel>, IDropTarget
    {
        /// <summary>
        /// Set only through GetCrewPoolType. It chooses which drop flag AddVessels filters on and
        /// whether new rows require a selected crew-pool user.
        /// </summary>
        private bool _isCrewPoolPlanningCell;
        /// <summary>
        /// When true, both commands also need UserHasCellPermission; when false, the permission is
        /// ignored.
        /// </summary>
        private bool _isForCrewCellMaintainer;
        private bool _userHasCellPermission;
        /// <summary>
        /// The other collection of the pair: vessels added here are removed from it, and both
        /// commands send their selection to it.
        /// </summary>
        private CrewPoolVesselCollectionsViewModel _vesselsToRemoveList;

        /// <summary>
        /// AddVessels appends each source vessel it takes in here, as the original object rather
        /// than the new wrapper.
        /// </summary>
        private List<CrewPoolVesselViewModel> _vesselListDeletedFromHobGroup;

        private RelayCommand<IEnumerable> _addVesselCommand;
        private RelayCommand<IEnumerable> _removeVesselCommand;

        public bool UserHasCellPermission
        {
            get
            {
                return _userHasCellPermission;
            }

            set
            {
                Set(() => UserHasCellPermission, ref _userHasCellPermission, value);
            }
        }

        public CrewPoolVesselCollectionsViewModel VesselsToRemoveList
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

        public List<CrewPoolVesselViewModel> VesselListDeletedFromHobGroup
        {
            get
            {
                return _vesselListDeletedFromHobGroup;
            }

            set
            {
                Set(() => VesselListDeletedFromHobGroup, ref _vesselListDeletedFromHobGroup, value);
            }
        }

        public RelayCommand<IEnumerable> AddVesselCommand
        {
            get
            {
                // Created on first read, so RaiseCommandChanges always finds a command.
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
        /// <summary>
        /// isForCrewCellMaintainer defaults to true, which makes the permission check apply.
        /// </summary>
        public CrewPoolVesselCollectionsViewModel(INavigationContext navigationContext, bool isForCrewCellMaintainer = true) : base(navigationContext)
        {
            _isForCrewCellMaintainer = isForCrewCellMaintainer;
            VesselListDeletedFromHobGroup = new List<CrewPoolVesselViewModel>();
        }

        protected override void UpdateItem(CrewPoolVesselViewModel item)
        {
            // An edited row only refreshes command state; base.UpdateItem is not called.
            RaiseCommandChanges();
        }

        public void AddVessels(IEnumerable selectedVessel)
        {
            List<CrewPoolVesselViewModel> vesselList = selectedVessel.OfType<CrewPoolVesselViewModel>().ToList();
            // The filter uses CanDropVessel for a planning cell and CanDropMobilisationCellVessel
            // otherwise; until GetCrewPoolType is called, the second one applies.
            if (_isCrewPoolPlanningCell)
            {
                if (vesselList != null && vesselList.Any())
                {
                    selectedVessel = vesselList.Where(x => x.CanDropVessel).ToList();
                }
            }
            else
            {
                if (vesselList != null && vesselList.Any())
                {
                    selectedVessel = vesselList.Where(x => x.CanDropMobilisationCellVessel).ToList();
                }
            }
            bool isVesselAdded = false;
            // Items that are not CrewPoolVesselViewModel rows are skipped here.
            foreach (var vessel in selectedVessel.OfType<CrewPoolVesselViewModel>().ToList())
            {
                // Matching is by VesselId, so a vessel already present is skipped even when it is
                // a different object.
                var existingVesselInList = Items.Any(x => x.VesselId == vessel.VesselId);
                if (!existingVesselInList)
                {
                    // A new wrapper is made around the same Entity with this collection's
                    // callback. It starts uncancelled and droppable, even when the source row was
                    // marked cancelled by RemoveFromVesselGroup.
                    Add(new CrewPoolVesselViewModel(vessel.Entity, NavigationContext, SelectionChangeAction, true, vessel.SelectedCrewPoolUser) { CanDropVessel = true, IsCancelled = false, IsSelectedCrewPoolUserRequired = !_isCrewPoolPlanningCell });

                    if (VesselsToRemoveList != null)
                    {
                        VesselsToRemoveList.Remove(vessel);
                    }
                    VesselListDeletedFromHobGroup.Add(vessel);
                    isVesselAdded = true;
                }
            }
            // The other side refreshes its commands only when something moved; this side refreshes
            // in either case.
            if (isVesselAdded && VesselsToRemoveList != null)
            {
                VesselsToRemoveList.SelectionChangeAction();
            }
            SelectionChangeAction();

        }

        public void SelectionChangeAction()
        {
            RaiseCommandChanges();
        }

        private void RemoveFromVesselGroup(IEnumerable selectedItems)
        {
            if (selectedItems != null)
            {
                List<CrewPoolVesselViewModel> vesselList = selectedItems.OfType<CrewPoolVesselViewModel>().ToList();
                // Needs VesselsToRemoveList to be set. The originals are flagged cancelled before
                // the other side wraps them, and they leave this list only if the other side's
                // VesselsToRemoveList points back here.
                vesselList.ForEach(x => x.IsCancelled = true);
                VesselsToRemoveList.AddVessels(vesselList);
                RaiseCommandChanges();
            }
        }
        private bool CanRemoveFromVesselGroup(IEnumerable selectedVessel)
        {
            // The parameter is not read: removal needs at least one selected row in Items and, for
            // a cell maintainer, UserHasCellPermission.
            return (((_isForCrewCellMaintainer && UserHasCellPermission) || !_isForCrewCellMaintainer) && Items != null && Items.Where(x => x.IsVesselSelected).Any());
        }

        private void AddToVesselGroup(IEnumerable selectedVessel)
        {
            List<CrewPoolVesselViewModel> vesselList = selectedVessel.OfType<CrewPoolVesselViewModel>().ToList();
            // Only selected rows that may be dropped count for this check, but the full selection
            // is passed on and filtered again by the other side's own AddVessels rules.
            vesselList = vesselList.Where(x => x.CanDropVessel).ToList();
            if (vesselList != null && vesselList.Any() && CanAddToVesselGroup(vesselList))
            {
                VesselsToRemoveList.AddVessels(selectedVessel);
            }
            RaiseCommandChanges();
        }
        private bool CanAddToVesselGroup(IEnumerable vessel)
        {
            if (_isForCrewCellMaintainer)
            {
                // The planning-cell case is taken from the first selected row, and is false when
                // nothing is selected. For example, if the first selected row is a planning cell
                // and no selected row has CanDropVessel, the command stays disabled even with
                // permission.
                var planningCell = Items.Where(x => x.IsVesselSelected).Select(y => y.IsPlanningCell).FirstOrDefault();
                if (planningCell)
                {
                    return (UserHasCellPermission && (Items != null && Items.Where(x => x.IsVesselSelected && x.CanDropVessel).Any()));
                }
                else
                {
                    return (UserHasCellPermission && (Items != null && Items.Where(x => x.IsVesselSelected).Any()));
                }
            }
            else
            {
                // The maintainer flag is already false on this branch, so only a selected row is
                // needed.
                return (!_isForCrewCellMaintainer && Items != null && Items.Where(x => x.IsVesselSelected).Any());
            } 
        }

        public void GetCrewPoolType(bool isCrewPoolPlanningCell)
        {
            // Must be called before vessels are added for the planning-cell filter to apply.
            _isCrewPoolPlanningCell = isCrewPoolPlanningCell;
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // The expression ends in || true, so a drop is always accepted; AddVessels does the
            // filtering.
            return ((_isForCrewCellMaintainer && UserHasCellPermission && VesselsToRemoveList.Where(x => x.IsVesselSelected).Any()) || true);
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // The drag data goes straight to AddVessels, which keeps only the items that are
            // CrewPoolVesselViewModel rows.
            AddVessels(data);
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is loaded here; rows arrive only through AddVessels.
            return null;
        }

        protected override void RaiseCommandChanges()
        {
            if (AddVesselCommand != null)
            {
                AddVesselCommand.RaiseCanExecuteChanged();
            }
            if (RemoveVesselCommand != null)
            {
                RemoveVesselCommand.RaiseCanExecuteChanged();
            }
            // The base refresh runs after both commands are refreshed.
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The link to the other side is dropped without cleaning up that side; the rows it
            // holds stay there.
            if (VesselsToRemoveList != null)
            {
                VesselsToRemoveList = null;
            }
            if (VesselListDeletedFromHobGroup != null)
            {
                VesselListDeletedFromHobGroup.Clear();
                VesselListDeletedFromHobGroup = null;
            }
            // Reading either command after this creates a new one.
            _addVesselCommand = null;
            _removeVesselCommand = null;
            base.Cleanup();
        }
    }
}
