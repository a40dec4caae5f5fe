/*
 * Editable list of airport rows used in the mapping dialog, paired with a second list through
 * AirportsToRemoveList so rows can move between the two. AddAirport copies each incoming row into
 * a new row wired to this list's SelectionChangeAction. It then removes the originals from the
 * partner list and refreshes both lists' command states. Dropping rows and both commands all go
 * through AddAirport, either on this list or on the partner. RefreshItems loads nothing, so the
 * contents change only through these moves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortAirportMaintainer
{
    public class PortAirportMappedCollectionViewModel : BaseEditableCollection<PortAirportMappedFilterViewModel>, IDropTarget
    {
        #region variables
        /// <summary>
        /// Partner list that rows move to and from. While it is null, drops are refused and both
        /// commands do nothing.
        /// </summary>
        private PortAirportMappedCollectionViewModel _airportToRemoveList;
        private RelayCommand<System.Collections.IEnumerable> _addAirportCommand;
        private RelayCommand<System.Collections.IEnumerable> _removeAirportCommand;
        #endregion
        #region properties
        public PortAirportMappedCollectionViewModel AirportsToRemoveList
        {
            get
            {
                return _airportToRemoveList;
            }
            set
            {
                Set(() => AirportsToRemoveList, ref _airportToRemoveList, value);
            }
        }

        public RelayCommand<System.Collections.IEnumerable> AddAirportCommand => _addAirportCommand ?? (_addAirportCommand = new RelayCommand<System.Collections.IEnumerable>(AddToSelectedAirportsList, CanAddToSelectedAirportsList));

        public RelayCommand<System.Collections.IEnumerable> RemoveAirportCommand => _removeAirportCommand ?? (_removeAirportCommand = new RelayCommand<System.Collections.IEnumerable>(RemoveFromAirportsList, CanRemoveFromAirportsList));
        #endregion
        #region Constructors
        public PortAirportMappedCollectionViewModel(INavigationContext navigationContext) : base(navigationContext) { }
        #endregion
        #region Base Functions
        public override Task RefreshItems(CancellationToken token)
        {
            // Returns an already-completed task.
            return Task.FromResult<object>(null);
        }
        #endregion   

        #region  Interface - IDropTarget

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // A drop is accepted only if the partner list has at least one checked row.
            return AirportsToRemoveList != null && AirportsToRemoveList.Any(x => x.IsAirportSelected);
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Only dropped items that are PortAirportMappedFilterViewModel are taken; AddAirport
            // filters them with OfType.
            AddAirport(data);
        }
        #endregion


        #region Commomn functions
        public void AddAirport(System.Collections.IEnumerable selectedAirport)
        {
            if (selectedAirport != null)
            {
                System.Collections.Generic.List<PortAirportMappedFilterViewModel> airportList = selectedAirport.OfType<PortAirportMappedFilterViewModel>().ToList();
                // New instances are made so each row calls back into this list when its checkbox
                // changes. For example, dropping two rows adds two new rows here and removes the
                // two originals from the partner.
                AddRange(airportList.Select(x => new PortAirportMappedFilterViewModel(x.Entity, NavigationContext, SelectionChangeAction)).ToList());
                if (AirportsToRemoveList != null)
                {
                    AirportsToRemoveList.RemoveRange(airportList);
                    // The partner's rows have changed, so its commands are re-evaluated as well.
                    AirportsToRemoveList.SelectionChangeAction();
                }
                SelectionChangeAction();
            }
        }
        public void SelectionChangeAction()
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Command functions
        protected override void RaiseCommandChanges()
        {
            if (AddAirportCommand != null)
            {
                AddAirportCommand.RaiseCanExecuteChanged();
            }
            if (RemoveAirportCommand != null)
                RemoveAirportCommand.RaiseCanExecuteChanged();

        }
        private bool CanRemoveFromAirportsList(System.Collections.IEnumerable arg)
        {
            // Both predicates ignore the argument and check only whether any row in this list is
            // checked.
            return Items != null && Items.Any(x => x.IsAirportSelected);
        }
        private void RemoveFromAirportsList(System.Collections.IEnumerable selectedAirport)
        {
            if (selectedAirport != null && AirportsToRemoveList != null)
            {
                System.Collections.Generic.List<AirportDetailsViewModel> airportList = selectedAirport.OfType<AirportDetailsViewModel>().ToList();
                // The rows go into the partner. Removal from this list happens inside the
                // partner's AddAirport, and only if the partner's own AirportsToRemoveList points
                // back to this list.
                AirportsToRemoveList.AddAirport(selectedAirport);
                RaiseCommandChanges();
            }
        }

        private bool CanAddToSelectedAirportsList(System.Collections.IEnumerable arg)
        {
            return Items != null && Items.Any(x => x.IsAirportSelected);
        }
        private void AddToSelectedAirportsList(System.Collections.IEnumerable selectedAirport)
        {
            if (selectedAirport != null && AirportsToRemoveList != null)
            {
                System.Collections.Generic.List<AirportDetailsViewModel> airportList = selectedAirport.OfType<AirportDetailsViewModel>().ToList();
                // Moves rows only if the argument has AirportDetailsViewModel items, which filter
                // rows are through inheritance, and some row here is checked.
                if (airportList != null && airportList.Any())
                {
                    if (CanAddToSelectedAirportsList(airportList))
                    {
                        AirportsToRemoveList.AddAirport(selectedAirport);
                    }


                }
                RaiseCommandChanges();
            }
        }
        #endregion

        public override void Cleanup()
        {

            // The partner is only dereferenced, not cleaned up.
            if (AirportsToRemoveList != null) { AirportsToRemoveList = null; }
            _addAirportCommand = null;
            _removeAirportCommand = null;
            base.Cleanup();
        }
    }
}
