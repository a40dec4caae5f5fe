/*
 * Supplies the side panel tree for gross payroll, holding one "Payroll Fleets" root item wrapped
 * in a PayrollHierarchyItemViewModel. The selection callback, the child-fleet flag and FleetId are
 * handed to that root item when Initialise builds it, along with ManageBusyIndicator so child
 * loading drives this tree's busy state. SetSelectedItem then expands the root and selects either
 * the fleet matching FleetId or the root itself. Initialise has to run first, because
 * SetSelectedItem reads the root item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.GrossPayroll.ViewModel
{
    public class GrossPayrollCrewVesselListingSideViewModel : FilterGroupTree<PayrollMenuHierarchyItem>
    {
        /// <summary>
        /// Kept until Cleanup so that the root item built in Initialise can report menu selections
        /// back to the owner.
        /// </summary>
        private System.Action<PayrollMenuHierarchyItem> _onMenuSelectionChanged;
        /// <summary>
        /// Read when Initialise builds the root item and again in SetSelectedItem, so it must be
        /// set before Initialise for both to agree.
        /// </summary>
        public string FleetId;
        private bool _isVesselsOpen;
        public bool IsVesselsOpen {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                }
            }
        }

        private bool _isClearVisible;
        public bool IsClearVisible
        {
            get { return _isClearVisible; }
            set
            {
                Set(() => IsClearVisible, ref _isClearVisible, value);
            }
        }
        private bool _isVisible;
        public bool IsVisible {
            get { return _isVisible; }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }


        private bool _showFleetChild;
        public GrossPayrollCrewVesselListingSideViewModel(
            INavigationContext navigationContext,
            Action<PayrollMenuHierarchyItem> onMenuSelectionChanged, bool showFleetChild) : base(navigationContext)
        {
            _showFleetChild = showFleetChild;
            _onMenuSelectionChanged = onMenuSelectionChanged;
        }

        /// <summary>
        /// Adds the Payroll Fleets root item and selects it, bracketing the build with AddIsBusy
        /// and RemoveIsBusy.
        /// </summary>
        public void Initialise()
        {
            List<PayrollMenuHierarchyItem> menuItems = null;
            AddIsBusy();

            menuItems = new List<PayrollMenuHierarchyItem> { new PayrollMenuHierarchyItem
                {
                    Description = "Payroll Fleets",
                    MenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Fleet,
                    HasChildren = true
                } };
            RemoveIsBusy();
            if (menuItems != null)
            {
                // Each item gets ManageBusyIndicator and the selection callback, with null as its
                // parent since it is a root item.
                AddRange(menuItems.Select(x => new PayrollHierarchyItemViewModel(this.NavigationContext, null, x, ManageBusyIndicator, _onMenuSelectionChanged, _showFleetChild, this.FleetId, false)).ToList());
            }

            if ((this.Items != null) && (this.Items.Any()))
            {
                this.Items.FirstOrDefault().IsSelected = true;
            }
        }



        /// <summary>
        /// Expands the root, then selects the child whose Entity.Identifier equals FleetId; a blank
        /// FleetId, or one that no child matches, leaves the selection on the root.
        /// </summary>
        public void SetSelectedItem()
        {
            var fleet = this.Items.FirstOrDefault();
            fleet.IsExpanded = true;
            if (!string.IsNullOrWhiteSpace(FleetId))
            {
                if (fleet != null && fleet.Items != null && fleet.Items.Any(x => x.Entity?.Identifier == FleetId))
                {
                    fleet.SelectItemByValue(fleet.Items.FirstOrDefault(x => x.Entity?.Identifier == FleetId).Entity);
                }
            }
            else
            {
                fleet.IsSelected = true;
            }
        }

        /// <summary>
        /// Given to each hierarchy item, so every true it sends should be followed by a false to
        /// undo its AddIsBusy.
        /// </summary>
        private void ManageBusyIndicator(bool isBusy)
        {
            if (isBusy)
            {
                AddIsBusy();
            }
            else
            {
                RemoveIsBusy();
            }
        }

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand {
            get
            {
                // Created on first use; it only hides the panel by setting IsVisible to false.
                return _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVisible = false));
            }
        }

        /// <summary>
        /// Drops the callback and the cached command before base cleanup, so later selections do
        /// not call back into the owner.
        /// </summary>
        public override void Cleanup()
        {
            if (this._onMenuSelectionChanged != null)
            {
                this._onMenuSelectionChanged = null;
            }
            this._closeCommand = null;
            base.Cleanup();
        }
    }
}
