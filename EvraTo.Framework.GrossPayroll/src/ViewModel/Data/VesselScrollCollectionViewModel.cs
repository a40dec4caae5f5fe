namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;

    using Common.ViewModel;
    using Common.Module;
    using DataServices.Shared;
    using Common.Module.ViewModelBase;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Services;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Contracts;

    /// <summary>
    /// Holds one side of a pair of vessel lists. Vessels are moved to and from the partner list in
    /// VesselsToRemoveList by the commands or by drag and drop.
    /// </summary>
    public class VesselScrollCollectionViewModel : BaseScrollCollection<LookupViewModel>, IDropTarget
    {
        private System.Action _updateVesselList;
        private VesselScrollCollectionViewModel _vesselsToRemoveList;
        public VesselScrollCollectionViewModel VesselsToRemoveList
        {
            get { return _vesselsToRemoveList; }

            set
            {
                Set(() => this.VesselsToRemoveList, ref _vesselsToRemoveList, value);
            }
        }

        private RelayCommand<IEnumerable> _addVesselCommand;
        public RelayCommand<IEnumerable> AddVesselCommand
        {
            // The command is created on first access, and that same instance is then returned on
            // every later read.
            get { return this._addVesselCommand ?? (this._addVesselCommand = new RelayCommand<IEnumerable>(this.AddToSelectedVessel, this.CanAddSelectedVessel)); }
        }
        private RelayCommand<IEnumerable> _removeVesselCommand;
        public RelayCommand<IEnumerable> RemoveVesselCommand
        {
            get { return _removeVesselCommand ?? (_removeVesselCommand = new RelayCommand<IEnumerable>(RemoveFromSelectedVessel, CanRemoveSelectedVessel)); }
        }
        public VesselScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
        }
        /// <summary>
        /// The callback is optional and is invoked after each move into this list.
        /// </summary>
        public VesselScrollCollectionViewModel(INavigationContext navigationContext, System.Action updateVesselList) : base(navigationContext, false)
        {
            _updateVesselList = updateVesselList;
        }
        /// <summary>
        /// Gets the paged result of vessels mapped to the user.
        /// </summary>
        /// <param name="request">This parameter contain the page size, page number and filter to apply</param>
        /// <returns>Paged result of vessels</returns>
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<Lookup>> result = null;

            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetMappedVesselsByUserIdPaged(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled load leaves result null, so an empty page is returned instead of an
            // error.
            this.RemoveIsBusy();
            // Null, missing or empty results all produce an empty page.
            if (result != null && result.Result != null && result.Result.Any())
            {
                List<LookupViewModel> allVesselsList = new List<LookupViewModel>();
                allVesselsList.AddRange(
                 result.Result.Select(
                     vessel =>
                     new LookupViewModel(vessel, base.NavigationContext, this.SelectionActionChange)));
                // Paging figures are passed through from the service response unchanged.
                return new ScrollResult<List<LookupViewModel>>(allVesselsList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }
        /// <summary>
        /// Determines whether this drop target can accept the dragged data.
        /// </summary>
        /// <param name="data">The dragged data.</param>
        /// <returns>True if this drop target can accept the data</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only the partner list's selection is checked; the dragged data is not inspected. A
            // drop is refused when no partner is set or nothing in it is selected.
            return VesselsToRemoveList != null && VesselsToRemoveList.Any(vessel => vessel.IsSelected);
        }

        /// <summary>
        /// Processes the specified data.  Adds the dragged vessels to this list.
        /// </summary>
        /// <param name="data">The dragged data.</param>
        public void Drop(IEnumerable<IDragData> data)
        {
            this.AddVessels(data);
        }

        /// <summary>
        /// Adds the specified vessels and removes them from the list of items to remove.
        /// </summary>
        public void AddVessels(IEnumerable selectedVessel)
        {
            // Capture the originals before new wrappers are added, because the other list is
            // cleared by these instances and not by the copies.
            List<LookupViewModel> selectedVesselsList = selectedVessel.OfType<LookupViewModel>().ToList();
            // Each vessel is re-wrapped so that its selection callback points at this list. The
            // wrapped entity is shared, not copied.
            this.AddRange(
                selectedVessel.OfType<LookupViewModel>().Where(x => x != null).Select(
                    x =>
                    new LookupViewModel(
                        x.Entity,
                        this.NavigationContext,
                        this.SelectionActionChange)));
                                    
            // The two lists are expected to reference each other through this property. Adding
            // here removes the same vessels from the partner, so a move in either direction is a
            // single AddVessels call on the receiving side.
            if (this.VesselsToRemoveList != null)
            {
                this.VesselsToRemoveList.RemoveRange(selectedVesselsList);
                // The partner lost items, so its button states must be re-evaluated as well as
                // this list's.
                this.VesselsToRemoveList.SelectionActionChange(null);
            }
            // Runs after both lists are updated, so the callback sees the final state of the move.
            if (this._updateVesselList != null)
            {
                this._updateVesselList();
            }
            this.SelectionActionChange(null);
        }
        /// <summary>
        /// Action when selection of vessel is changed
        /// </summary>
        /// <param name="selectedVessel">Selected vessel</param>
        public void SelectionActionChange(LookupViewModel selectedVessel)
        {                        
            // Every selection change in any wrapped vessel re-evaluates both buttons, which keeps
            // them enabled only while something is selected.
            this.RaiseCommandChanges();
        }
        /// <summary>
        /// Moves the selected vessels to the other list.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        private void RemoveFromSelectedVessel(IEnumerable selectedItems)
        {
            List<LookupViewModel> selectedVesselsList = selectedItems.OfType<LookupViewModel>().ToList();
            // The move is done by the partner list. Its AddVessels removes these items from this
            // list only while its own VesselsToRemoveList points back here.
            this.VesselsToRemoveList.AddVessels(selectedItems);
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether the selected vessels can be removed.
        /// </summary>
        /// <returns>
        /// True/False.
        /// </returns>
        private bool CanRemoveSelectedVessel(IEnumerable selectedVessel)
        {
            return this.Items != null && this.Items.Where(x => x.IsSelected).Any();
        }

        /// <summary>
        /// Adds the selected vessels to the other list.
        /// </summary>
        /// <param name="selectedVessel">The selected items.</param>
        private void AddToSelectedVessel(IEnumerable selectedVessel)
        {
            List<LookupViewModel> selectedVesselsList = selectedVessel.OfType<LookupViewModel>().ToList();
            // The CanAddSelectedVessel check looks only at this list's own selected items, not at
            // the argument, so both this list and the passed items must have a selection before
            // anything moves.
            if (selectedVesselsList != null && selectedVesselsList.Any() && this.CanAddSelectedVessel(selectedVesselsList))
            {
                this.VesselsToRemoveList.AddVessels(selectedVessel);
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether the selected vessels can be added.
        /// </summary>
        /// <returns>True/False</returns>
        private bool CanAddSelectedVessel(IEnumerable vessel)
        {
            return this.Items != null && this.Items.Where(x => x.IsSelected).Any();
        }

        /// <summary>
        /// Raise changes to command
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this.AddVesselCommand != null)
            {
                this.AddVesselCommand.RaiseCanExecuteChanged();
            }
            if (RemoveVesselCommand != null)
            {
                RemoveVesselCommand.RaiseCanExecuteChanged();
            }                     
        }
        /// <summary>
        /// The overrideable cleanup method.  Cleanup is called when the viewmodel is being discarded.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselsToRemoveList != null)
            {
                _vesselsToRemoveList = null;
            }
            if (_updateVesselList != null)
            {
                _updateVesselList = null;
            }
            if (_addVesselCommand != null)
            {
                _addVesselCommand = null;
            }
            if (_removeVesselCommand!=null)
            {
                _removeVesselCommand = null;
            }
            base.Cleanup();
        }
    }
}
