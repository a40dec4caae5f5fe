/*
 * Drives a side panel tree of payroll fleets. Initialise seeds the tree with one root "Payroll
 * Fleets" group item, wraps it in a hierarchy item view model and selects it. The wrapped item
 * gets this panel's busy handler, the selection callback, the fleet-child flag and the current
 * FleetId, so FleetId should be set before Initialise. SetSelectedItem then expands the root and
 * selects the child matching FleetId, or the root when FleetId is blank.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel
{
    public class GrossPayrollCrewVesselListingSideViewModel_MV : FilterGroupTree<PayrollMenuHierarchyItem>
    {
        #region ========================> 1. Declarations



        /// <summary>
        /// The root item built in Initialise receives this callback. Cleanup clears it so it is no
        /// longer passed on.
        /// </summary>
        private Action<PayrollMenuHierarchyItem> _onMenuSelectionChanged;

        private bool _isVesselsOpen;
        private bool _isClearVisible;
        private bool _isVisible;
        private bool _showFleetChild;

        private RelayCommand _closeCommand;

        #endregion ========================> 1. Declarations

        #region ========================> 2. Properties

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                }
            }
        }

        public bool IsClearVisible
        {
            get { return _isClearVisible; }
            set { Set(() => IsClearVisible, ref _isClearVisible, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }

        /// <summary>
        /// This is a plain field with no change notification. Initialise copies its current value
        /// into the root item, while SetSelectedItem reads it again each time it runs.
        /// </summary>
        public string FleetId;

        #endregion ========================> 2. Properties

        #region ========================> 3. Commands

        public RelayCommand CloseCommand
        {
            get
            {
                // The command is built on first read and then cached. Cleanup nulls the cache, so
                // a later read creates a new command.
                return _closeCommand ?? (
                    _closeCommand = new RelayCommand(
                        () => { IsVisible = false; }));
            }
        }

        #endregion ========================> 3. Commands

        #region ========================> 4. CTor

        /// <summary>
        /// The base constructor gets only the navigation context; its other three arguments are
        /// null.
        /// </summary>
        public GrossPayrollCrewVesselListingSideViewModel_MV(INavigationContext navigationContext, Action<PayrollMenuHierarchyItem> onMenuSelectionChanged, bool showFleetChild)
            : base(navigationContext, null, null, null)

        {
            _showFleetChild = showFleetChild;
            _onMenuSelectionChanged = onMenuSelectionChanged;
        }

        #endregion ========================> 4. CTor

        #region ========================> 5. Methods

        public void Initialise()
        {
            List<PayrollMenuHierarchyItem> menuItems = null;
            AddIsBusy();

            menuItems = new List<PayrollMenuHierarchyItem> { new PayrollMenuHierarchyItem {
                Description = "Payroll Fleets",
                MenuItemType = UserMenuItemType.FleetGroup,
                HasChildren = true
            } };

            RemoveIsBusy();

            if (menuItems != null)
            {
                // The root item gets ManageBusyIndicator so its own loading can raise or lower
                // this panel's busy state. It has no parent and receives false as its final flag.
                AddRange(menuItems.Select(x => new PayrollHierarchyItemViewModel(NavigationContext, null, x, ManageBusyIndicator, _onMenuSelectionChanged, _showFleetChild, FleetId, false)).ToList());
            }
            if (Items != null && Items.Any())
            {
                Items.FirstOrDefault().IsSelected = true;

            }
        }
        public void SetSelectedItem()
        {
            // This expects Initialise to have filled Items. The root is expanded in both branches.
            var selectedItem = Items.FirstOrDefault();
            selectedItem.IsExpanded = true;
            if (!string.IsNullOrWhiteSpace(FleetId))
            {
                if (selectedItem != null)
                {
                    // For example, with FleetId "F1", the child whose Entity.Identifier is "F1" is
                    // selected through the root's SelectItemByValue. Children without an Entity
                    // are skipped, and if none match, nothing is selected.
                    if (selectedItem.Items != null && selectedItem.Items.Any(x => x.Entity != null && x.Entity.Identifier == FleetId))
                    {
                        selectedItem.SelectItemByValue(selectedItem.Items.FirstOrDefault(x => x.Entity != null && x.Entity.Identifier == FleetId).Entity);
                    }
                }

            }
            else
            {
                selectedItem.IsSelected = true;
            }
        }
        /// <summary>
        /// Each true call adds a busy mark and each false call removes one, so children report
        /// start and end of work in pairs.
        /// </summary>
        private void ManageBusyIndicator(bool isBusy)
        {
            if (isBusy)
                AddIsBusy();
            else
                RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (_onMenuSelectionChanged != null)
            {
                _onMenuSelectionChanged = null;
            }
            // The callback and cached command are released before base cleanup runs.
            _closeCommand = null;
            base.Cleanup();
        }

        #endregion ========================> 5. Methods
    }
}
