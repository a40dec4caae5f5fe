/*
 * Builds a side-panel tree with a single "Payroll Fleets" root, wraps it in a
 * PayrollHierarchyItemViewModel and selects it straight away. The constructor stores the
 * menu-selection callback and the fleet-child flag, and Initialise passes both down to the root
 * node together with FleetId and ManageBusyIndicator. Child nodes report loading through
 * ManageBusyIndicator, which drives this tree's own busy state. FleetId must be set before
 * Initialise runs, because the node only receives the value current at that moment. Cleanup drops
 * the callback and the close command before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel
{
    public class GrossPayrollCrewVesselListingSideViewModel_NS : FilterGroupTree<PayrollMenuHierarchyItem>
    {
        private Action<PayrollMenuHierarchyItem> _onMenuSelectionChanged;
        private bool _showFleetChild;
        private bool _isVesselsOpen;
        /// <summary>
        /// The setter only stores the value and raises change notification when it differs.
        /// </summary>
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
        /// <summary>
        /// Created on first access and cached in _closeCommand; executing it hides the panel by
        /// setting IsVisible to false.
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(new Action(() => IsVisible = false)));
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
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        private string _fleetId;
        public string FleetId
        {
            get { return _fleetId; }
            set
            {
                Set(() => FleetId, ref _fleetId, value);
            }
        }
        private RelayCommand _closeCommand;
        /// <summary>
        /// Passes null for the three remaining base arguments and keeps the callback and flag for
        /// Initialise to hand to the root node.
        /// </summary>
        public GrossPayrollCrewVesselListingSideViewModel_NS(INavigationContext navigationContext, Action<PayrollMenuHierarchyItem> onMenuSelectionChanged, bool showFleetChild) : base(navigationContext, null, null, null)
        {
            _showFleetChild = showFleetChild;
            _onMenuSelectionChanged = onMenuSelectionChanged;
        }
        /// <summary>
        /// Builds the fixed root list between paired busy calls, wraps each entry with this tree's
        /// busy handler, the selection callback, the fleet-child flag and the current FleetId,
        /// appends them, then selects the first.
        /// </summary>
        public void Initialise()
        {
            var payrollFleetsMenuItems = (List<PayrollMenuHierarchyItem>)null;
            AddIsBusy();
            payrollFleetsMenuItems = new List<PayrollMenuHierarchyItem>
            {
                new PayrollMenuHierarchyItem() { Description = "Payroll Fleets", MenuItemType = UserMenuItemType.GrossPayrollFleets, HasChildren = true, FetchDirectCrewClients = true}
            };
            RemoveIsBusy();
            if (payrollFleetsMenuItems != null)
            {
                AddRange(payrollFleetsMenuItems.Select(x => new PayrollHierarchyItemViewModel(NavigationContext, null, x, new Action<bool>(ManageBusyIndicator), _onMenuSelectionChanged, _showFleetChild, FleetId, true)).ToList());
            }
            if (Items != null && Items.Any())
            {
                var item = Items.FirstOrDefault();
                // Marks the root as selected so the panel opens with the fleet node already
                // chosen.
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// Lets child nodes switch this tree's busy indicator on and off; each call with true needs
        /// a matching call with false so the indicator can clear.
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
        /// <summary>
        /// Releases the callback and command references before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if ((object)_onMenuSelectionChanged != null)
            {
                _onMenuSelectionChanged = null;
            }
            _closeCommand = null;
            base.Cleanup();
        }
    }
}
