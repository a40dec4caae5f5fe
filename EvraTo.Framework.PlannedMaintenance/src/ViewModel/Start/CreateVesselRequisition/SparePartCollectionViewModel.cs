/*
 * Observable collection of spare-part wrappers that tracks one SelectedItem and a select-all flag
 * kept in step with each item's Selected value. Setting IsSelectAll to a new value updates
 * Selected on every item. SelectionChangeAction recomputes the flag from the items and calls
 * RaiseParentCommandChanges so an owner can refresh its commands.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SparePartCollectionViewModel : SpecialisedObservableCollection<SparePartResponseWrapperViewModel>
    {
        #region Properties

        /// <summary>
        /// Delegates assigned by an owner; Cleanup clears both.
        /// </summary>
        public Action<IEnumerable> RemoveOrderLines;
        public Action RaiseParentCommandChanges;

        private SparePartResponseWrapperViewModel _selectedItem;
        public SparePartResponseWrapperViewModel SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }

        bool _isSelectAll = false;
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            // Set returns true only when the value changes, so assigning the current value leaves
            // the items untouched.
            set { if (Set(() => IsSelectAll, ref _isSelectAll, value))
                SelectAllAction(); 
            }

        }

        #endregion

        #region CTOR

        public SparePartCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        #endregion
        
        #region Methods and Commands

        void SelectionChangeAction(object sender, PropertyChangedEventArgs eventArgs)
        {

            // Writes the field directly and so skips SelectAllAction. The flag becomes true once
            // no item is unselected, which includes an empty collection.
            _isSelectAll = !Items.Any(x => !(x.Selected));
            this.RaisePropertyChanged(() => IsSelectAll);
            if (RaiseParentCommandChanges != null) 
                RaiseParentCommandChanges();
        }

        void SelectAllAction()
        {
            if (IsSelectAll)
            {
                Items.ToList().ForEach(x => x.Selected = true);
                // Reassigning the same value makes Set return false, so this does not recurse.
                IsSelectAll = true;
            }
            else
            {
                Items.ToList().ForEach(x => x.Selected = false);
            }

            this.RaisePropertyChanged(() => IsSelectAll);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {

            if (RemoveOrderLines != null)
                RemoveOrderLines = null;

            if (RaiseParentCommandChanges != null)
                RaiseParentCommandChanges = null;

            // The selected item is cleaned up together with the collection.
            if (_selectedItem != null)
            {
                _selectedItem.Cleanup();
                _selectedItem = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
