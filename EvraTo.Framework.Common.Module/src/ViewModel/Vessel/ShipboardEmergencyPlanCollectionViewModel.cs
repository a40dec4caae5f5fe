using CefSharp;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    /// <summary>
    /// Bookmark Collection ViewModel
    /// </summary>
    public class ShipboardEmergencyPlanCollectionViewModel : BaseEntityCollection<BookmarkDetailViewModel>
    {
        #region -- Public Action Methods --

        /// <summary>
        /// Delegate to notify the Selection changed
        /// </summary>
        public Action selectedItemChanged;


        /// <summary>
        /// Delegate to notify the Selection changed
        /// </summary>
        public Action selectionChanged;
        #endregion


        #region -- Declaration --

        /// <summary>
        /// Boolean to create new Risk assessment
        /// </summary>
        private bool _isCreateNewRiskAssessment;

        /// <summary>
        /// Boolean value to set available SEP select all
        /// </summary>
        private bool _isAvailableSelectAll;
        /// <summary>
        /// Boolean value to set all selected SEP select all
        /// </summary>
        private bool _isSelectAllRecords;

        /// <summary>
        /// Integer value to set count of selected SEP
        /// </summary>
        private int _selectedShipboardEmergencyPlanCount;

        /// <summary>
        /// Integer value to set count of available SEP
        /// </summary>
        private int _availableSEPCount;

        /// <summary>
        /// Integer value to set count of SEP
        /// </summary>
        private int _sEPCount;

        /// <summary>
        /// Boolean value for select all checkbox
        /// </summary>
        private bool _isSelectAll;

        /// <summary>
        /// Available Grid ContextMenu
        /// </summary>
        private List<MenuItem> _availableSEPContextMenu;

        /// <summary>
        /// SEP Grid ContextMenu
        /// </summary>
        private List<MenuItem> _sEPContextMenu;
        #endregion


        #region -- Properties --
        /// <summary>
        /// Gets or sets boolean value to set available SEP select all
        /// </summary>
        public bool IsAvailableSelectAll
        {
            get
            {
                return _isAvailableSelectAll;
            }
        }
        /// <summary>
        /// Gets or sets boolean value to set all selected SEP select all
        /// </summary>
        public bool IsSelectAllRecords
        {
            get
            {
                return _isSelectAllRecords;
            }
        }

        /// <summary>
        /// Gets or sets integer value to set count of selected shipboard emergency plan
        /// </summary>
        public int SelectedShipboardEmergencyPlanCount
        {
            get
            {
                return _selectedShipboardEmergencyPlanCount;
            }
            set
            {
                _selectedShipboardEmergencyPlanCount = value;
                RaisePropertyChanged(() => SelectedShipboardEmergencyPlanCount);
            }
        }

        /// <summary> 
        /// Gets or sets Total Available SEP Count
        /// </summary>
        public int AvailableSEPCount
        {
            get
            {
                return _availableSEPCount;
            }
            set
            {
                _availableSEPCount = value;
                RaisePropertyChanged(() => AvailableSEPCount);
            }
        }

        /// <summary> 
        /// Gets or sets Total SEP Count
        /// </summary>
        public int SEPCount
        {
            get
            {
                return _sEPCount;
            }
            set
            {
                _sEPCount = value;
                RaisePropertyChanged(() => SEPCount);
            }
        }

        /// <summary>
        /// Gets or sets boolean value for select all checkbox
        /// </summary>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
        }

        /// <summary>
        /// Gets Available SEP Grid Context menu
        /// </summary>
        public List<MenuItem> AvailableSEPContextMenu
        {
            get
            {
                return _availableSEPContextMenu;
            }
            private set
            {
                _availableSEPContextMenu = value;
                RaisePropertyChanged(() => AvailableSEPContextMenu);
            }
        }

        /// <summary>
        /// Gets SEP Grid Context menu
        /// </summary>
        public List<MenuItem> SEPContextMenu
        {
            get
            {
                return _sEPContextMenu;
            }
            private set
            {
                _sEPContextMenu = value;
                RaisePropertyChanged(() => SEPContextMenu);
            }
        }

        #endregion
        #region -- Constructor --
        /// <summary>
        /// Constructor to initialize ShipboardEmergencyPlanCollectionViewModel
        /// </summary>
        /// <param name="context"></param>
        public ShipboardEmergencyPlanCollectionViewModel(INavigationContext context) : base(context)
        {
            //Register to update changes on button actions
            Messenger.Default.Register<bool>(this, "AvailableSEP", AvailableGridSelectionChanged);
            // The bool payload of both messages is ignored; each handler recomputes its select-all
            // state from the items.
            Messenger.Default.Register<bool>(this, "SEPSelection", GridSelectionChanged);

            // Must run after the base constructor so AddCommand and DeleteCommand exist when the
            // menu items capture them.
            InitialiseContextMenu();
        }
        #endregion
        #region -- Protected Method --
        /// <summary>
        /// Used to refresh particular view model
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null when the request is cancelled, which the check after the try block relies
            // on.
            List<BookmarkDetail> shipboardEmergencyPlan = null;
            AddIsBusy();

            try
            {
                shipboardEmergencyPlan = await VMService.DataService.VesselServiceCoreAPI.GetBookmarkDetail(BookmarkType.SEP, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even when the request is cancelled or throws, so the busy indicator is
                // always released; any error other than cancellation still leaves the method.
                RemoveIsBusy();
            }

            // A cancelled or empty load leaves the collection and all counts as they were, with no
            // error raised.
            if (shipboardEmergencyPlan != null && shipboardEmergencyPlan.Any())
            {
                // IsSEPVisible true means the item sits in the available list, false means it is
                // in the selected list; every count and check below relies on that meaning.
                // _isCreateNewRiskAssessment is never assigned here, so it stays false and every
                // loaded item starts as available.
                AddRange(shipboardEmergencyPlan.Select(x => new BookmarkDetailViewModel(x, NavigationContext) { IsSEPVisible = _isCreateNewRiskAssessment ? false : true }).ToList());

                // This counts the same items as AvailableSEPCount, so right after a load both
                // equal the number of loaded items. Later moves change only AvailableSEPCount and
                // SEPCount, not this value.
                SelectedShipboardEmergencyPlanCount = Items.Count(x => x.IsSEPVisible);
                AvailableSEPCount = Items.Count(x => x.IsSEPVisible);
                // After a load this is always zero, since every item starts visible. With 5 items
                // loaded: available 5, selected 0.
                SEPCount = Items.Count(x => !x.IsSEPVisible);

                SelectedItem = Items.FirstOrDefault();
            }
        }

        /// <summary>
        /// Method to do add operation
        /// </summary>
        protected override void ExecuteAdd()
        {
            if (Items != null && Items.Any())
            {
                foreach (var record in Items)
                {
                    if (record.IsAvailableSEPChecked)
                    {
                        // Clearing the check as the item moves keeps it from still counting as
                        // checked once it is back in the available list.
                        record.IsSEPVisible = false;
                        record.IsAvailableSEPChecked = false;
                        // Marks the item changed so the new placement is treated as unsaved.
                        record.AddIsDirty();

                        // The counts change one per moved item instead of being recounted. The
                        // guards keep them within zero and ItemsCount, so a count that has already
                        // drifted is capped rather than going negative or over the total.
                        if (AvailableSEPCount > 0) AvailableSEPCount -= 1;
                        if (SEPCount < ItemsCount) SEPCount += 1;
                    }
                }

                // Nothing is left checked in the available list after the move, so its select-all
                // box is cleared.
                _isAvailableSelectAll = false;
                RaisePropertyChanged(() => IsAvailableSelectAll);
            }
            // Runs even when nothing moved, so listeners and command states are refreshed on every
            // add.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to delete particular type
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override async Task ExecuteDelete(BookmarkDetailViewModel item)
        {
            // The item argument is ignored; every item checked for removal is moved back to the
            // available list.
            if (Items != null && Items.Any())
            {
                foreach (var record in Items)
                {
                    if (record.IsSEPRemoveCheck)
                    {
                        record.IsSEPVisible = true;
                        record.IsSEPRemoveCheck = false;
                        record.AddIsDirty();

                        // Mirror of the add path: one step per moved item, capped at ItemsCount
                        // and at zero.
                        if (AvailableSEPCount < ItemsCount) AvailableSEPCount += 1;
                        if (SEPCount > 0) SEPCount -= 1;
                    }
                }

                _isSelectAll = false;
                RaisePropertyChanged(() => IsSelectAll);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Delete validation method
        /// </summary>
        /// <returns></returns>
        protected override bool CanDelete()
        {
            // Only checks on items in the selected list count, so a stale remove check on an
            // available item does not enable Remove.
            return Items != null && Items.Any(x => x.IsSEPRemoveCheck == true && x.IsSEPVisible == false);
        }

        /// <summary>
        /// Add validation method
        /// </summary>
        /// <returns></returns>
        protected override bool CanAdd()
        {
            // Only checks on items in the available list count, matching what ExecuteAdd will
            // move.
            return Items != null && Items.Any(x => x.IsAvailableSEPChecked == true && x.IsSEPVisible == true);
        }

        /// <summary>
        /// Called when SelectedItem is changed
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            //Check if any method is attached to this delegate
            selectedItemChanged?.Invoke();
            // The delegate fires before the base handling of the new selection.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Raises Command Changes
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            //Check if any method is attached to this delegate
            selectionChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        #endregion


        #region -- Private Methods --

        /// <summary>
        /// Method to initialise Grid Context Menu
        /// </summary>
        private void InitialiseContextMenu()
        {
            AvailableSEPContextMenu = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Add" , Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry"),EllipseSize=17
                }
            };

            SEPContextMenu = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Remove" , Command = DeleteCommand,
                    Icon = new ResourceIcon("RemoveGeometry")
                }
            };
        }

        /// <summary>
        /// Method to Select all records in available ssep
        /// </summary>
        /// <param name="selectionValue"></param>
        private void AvailableGridSelectionChanged(bool selectionValue)
        {
            if (Items != null)
            {
                // True only when the collection is non-empty and no available item is unchecked.
                // An empty available list inside a non-empty collection also counts as all
                // selected.
                _isAvailableSelectAll = Items.Any()
                    && !Items.Where(x => x.IsAvailableSEPChecked == false && x.IsSEPVisible == true).Any();
            }
            RaisePropertyChanged(() => IsAvailableSelectAll);
            RaiseCommandChanges();
        }
        /// <summary>
        /// Method to Select all records in ssep
        /// </summary>
        /// <param name="selectionValue"></param>
        private void GridSelectionChanged(bool selectionValue)
        {
            if (Items != null)
            {
                // Same rule for the selected list: true unless some item in it has no remove
                // check.
                _isSelectAll = Items.Any()
                    && !Items.Where(x => x.IsSEPRemoveCheck == false && x.IsSEPVisible == false).Any();
            }
            RaisePropertyChanged(() => IsSelectAll);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to Select all records in ssep grid
        /// </summary>
        private void SelectAllSEPs()
        {
            if (Items != null && Items.Any())
            {
                // The flag is read once so every item gets the same value even if the property
                // changes during the loop.
                var selectAll = IsSelectAll;
                Items.ToList().ForEach(x =>
                {
                    // Only items in the selected list are changed; available items keep their
                    // remove check.
                    if (!x.IsSEPVisible)
                        x.IsSEPRemoveCheck = selectAll;
                });
            }
        }

        /// <summary>
        /// Method to Select all records in available ssep
        /// </summary>
        private void SelectAllAvailableSEP()
        {
            if (Items != null && Items.Any())
            {
                var selectAll = IsAvailableSelectAll;
                foreach (var item in Items)
                {
                    // Only items in the available list are changed.
                    if (item.IsSEPVisible)
                        item.IsAvailableSEPChecked = selectAll;
                }
            }
        }

        /// <summary>
        /// Method to Select all records in selected ssep
        /// </summary>
        private void RemoveAllSelectedShipboardEmergencyPlan()
        {
            if (Items != null && Items.Any())
            {
                var selectAll = IsSelectAllRecords;
                // Unlike SelectAllSEPs, this sets the remove check on every item, in either list.
                Items.ToList().ForEach(x => x.IsSEPRemoveCheck = selectAll);
            }
        }
        #endregion
        #region Events

        #region Cleanup

        /// <summary>
        /// Used to cleanup all the resources like events command etc on unload
        /// </summary>
        public override void Cleanup()
        {
            // The token and handler must match the ones registered in the constructor, or the
            // messenger keeps a reference to this instance.
            Messenger.Default.Unregister<bool>(this, "AvailableSEP", AvailableGridSelectionChanged);
            Messenger.Default.Unregister<bool>(this, "SEPSelection", GridSelectionChanged);

            if (AvailableSEPContextMenu != null)
            {
                // Clearing the lists drops the menu items' references to AddCommand and
                // DeleteCommand before the base cleanup runs.
                AvailableSEPContextMenu.Clear();
                AvailableSEPContextMenu = null;
            }

            if (SEPContextMenu != null)
            {
                SEPContextMenu.Clear();
                SEPContextMenu = null;
            }

            //Check if any method is attached to this delegate
            if (selectedItemChanged != null)
            {
                // Dropping the delegates stops listeners from being called, and kept alive, after
                // unload.
                selectedItemChanged = null;
            }
            //Check if any method is attached to this delegate
            if (selectionChanged != null)
            {
                selectionChanged = null;
            }
            // Runs last so the base class cleans up only after the handlers here are detached.
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
