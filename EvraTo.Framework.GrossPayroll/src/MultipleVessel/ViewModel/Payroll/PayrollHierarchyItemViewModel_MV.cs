/*
 * A tree node view model for a payroll menu hierarchy whose children are loaded lazily. A node
 * whose entity reports children starts with a shared placeholder child, so the tree can show it as
 * expandable. The first change to IsExpanded fetches the real children from the gross payroll
 * service, swaps out the placeholder, and builds child nodes of the same type that inherit the
 * busy, selection and fleet settings. Selecting a node passes its entity to the selection
 * callback, and Cleanup drops the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class PayrollHierarchyItemViewModel_MV : FilterItemTree<PayrollMenuHierarchyItem>
    {
        private Action<PayrollMenuHierarchyItem> _onSelectedMenuItemChanged;

        /// <summary>
        /// Fires on Load Completion
        /// </summary>
        public Action LoadComplete;

        private Action<bool> ManageBusyIndicator;

        /// <summary>
        /// The icon comes from the entity's menu item type, so a type that GetIconByType does not
        /// map throws here. A node with children gets the placeholder at index 0 until LoadItems
        /// replaces it.
        /// </summary>
        public PayrollHierarchyItemViewModel_MV(INavigationContext navigationContext, FilterItemTree<PayrollMenuHierarchyItem> parent, PayrollMenuHierarchyItem entity, Action<bool> manageBusyIndicator, Action<PayrollMenuHierarchyItem> onSelectedMenuItemChanged, bool showFleetChild, string fleetId)
            : base(navigationContext, parent, entity?.Description, GetIconByType(entity.MenuItemType), "", entity)
        {
            ManageBusyIndicator = manageBusyIndicator;
            _onSelectedMenuItemChanged = onSelectedMenuItemChanged;
            _showFleetChild = showFleetChild;
            if (entity != null && entity.HasChildren)
                Items.Insert(0, DummyItem);
            this._fleetId = fleetId;
        }

        /// <summary>
        /// This is true from the entity's HasChildren flag alone, before any children have been
        /// fetched.
        /// </summary>
        public override bool HasItems => (Entity != null && Entity.HasChildren) || (Items != null && Items.Any());

        public override bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Set returns true only when the value actually changes. _isLoaded is set before
                // LoadItems runs, so toggling again does not fetch again. LoadItems resets the
                // flag when it gets no result, so a later toggle retries.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    if (!_isLoaded)
                    {
                        _isLoaded = true;
                        LoadItems();
                    }
                }
            }
        }

        /// <summary>
        /// One instance is created on first use and shared by every node as its placeholder child.
        /// It has a design-time navigation context, an empty description and no callbacks.
        /// </summary>
        public static PayrollHierarchyItemViewModel_MV DummyItem
        {
            get
            {
                if (_dummyItem == null)
                    _dummyItem = new PayrollHierarchyItemViewModel_MV(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, new PayrollMenuHierarchyItem { Description = "" }, null, null, false, null) { _isDummyItem = true };
                return _dummyItem;
            }
        }
        private static PayrollHierarchyItemViewModel_MV _dummyItem;

        public bool IsDummyItem => _isDummyItem;
        private bool _isDummyItem;


        #region Icon
        /// <summary>
        /// Maps each menu item type to an icon resource key, and several related types share one
        /// key. Any other type throws ArgumentOutOfRangeException.
        /// </summary>
        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            switch (dataType)
            {
                case UserMenuItemType.CompanyGroup:
                    return new ResourceIcon("AllVesselsGeometry");
                case UserMenuItemType.Office:
                case UserMenuItemType.OfficeWithNoVessel:
                    return new ResourceIcon("OfficesGeometry");
                case UserMenuItemType.Group:
                case UserMenuItemType.GroupWithNoVessel:
                    return new ResourceIcon("GroupGeometry");
                case UserMenuItemType.Client:
                case UserMenuItemType.ClientWithNoVessel:
                    return new ResourceIcon("ClientsGeometry");
                case UserMenuItemType.VesselType:
                case UserMenuItemType.VesselTypeWithNoVessel:
                    return new ResourceIcon("VesselTypeGeometry");
                case UserMenuItemType.Location:
                case UserMenuItemType.LocationWithNoVessel:
                    return new ResourceIcon("LocationGeometry");
                case UserMenuItemType.Fleet:
                case UserMenuItemType.FleetForCompany:
                case UserMenuItemType.FleetWithNoVessel:
                case UserMenuItemType.OperatorPoolTeam:
                    return new ResourceIcon("FleetGeometry");
                case UserMenuItemType.Vessel:
                case UserMenuItemType.VesselForLeave:
                case UserMenuItemType.VesselForIHM:
                    return new ResourceIcon("VesselGeometry");
                case UserMenuItemType.VesselLeftManagement:
                    return new ResourceIcon("VesselLeftManagementGeometry");
                case UserMenuItemType.CompanyGroupNoVessel:
                    return new ResourceIcon("CoyInActiveGeometry");
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType));
            }
        }
        #endregion Icon


        #region LoadItems
        private bool _isLoaded;
        private bool _isExpanded;
        private bool _showFleetChild = false;
        private string _fleetId = null;
        /// <summary>
        /// The result is cleared to not-loaded in two cases: when the node is already busy, and
        /// when the fetch yields null or is cancelled. The busy callback gets the current IsBusy
        /// once after AddIsBusy and again after RemoveIsBusy.
        /// </summary>
        private async void LoadItems()
        {
            if (!IsBusy)
            {
                List<PayrollMenuHierarchyItem> resultList = null;
                this._isLoaded = true;
                if (Entity != null && Entity.HasChildren)
                {
                    AddIsBusy();
                    ManageBusyIndicator.Invoke(IsBusy);
                    try
                    {
                        resultList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollMenuTree(this.Entity, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                        ManageBusyIndicator.Invoke(IsBusy);
                    }
                    if (resultList != null)
                    {
                        // When fleet children are hidden, each fetched item loses its HasChildren
                        // flag. Its node then gets no placeholder and never fetches children of
                        // its own.
                        if (!_showFleetChild)
                            resultList.ForEach(x => x.HasChildren = false);

                        // Clearing the list first removes the placeholder inserted by the
                        // constructor.
                        Items.Clear();
                        // Children receive a null fleet id, so preselection applies only to this
                        // node's direct children.
                        Items.AddRange(resultList.Select(x => new PayrollHierarchyItemViewModel_MV(NavigationContext, this, x, ManageBusyIndicator, _onSelectedMenuItemChanged, _showFleetChild, null)).ToList());
                        this._isLoaded = true;


                        // With a fleet id such as "F1", the first child whose entity Identifier
                        // equals "F1" is selected. Setting IsSelected runs OnIsSelectedChanged,
                        // which reports that child's entity through the selection callback.
                        if (!string.IsNullOrWhiteSpace(_fleetId))
                        {
                            FilterItemTree<PayrollMenuHierarchyItem> selecteditem = Items.FirstOrDefault();
                            if (selecteditem != null)
                            {
                                if (Items != null && Items.Any(x => x.Entity != null && x.Entity.Identifier == _fleetId))
                                    Items.FirstOrDefault(x => x.Entity != null && x.Entity.Identifier == _fleetId).IsSelected = true;
                            }
                        }

                    }
                    else
                        this._isLoaded = false;
                }
            }
            else
                this._isLoaded = false;

            // LoadComplete is raised on every call, including when the node was busy or the fetch
            // returned nothing.
            if (LoadComplete != null)
                LoadComplete();
        }
        #endregion LoadItems


        #region pipeline
        /// <summary>
        /// Only a change to selected invokes the callback; deselection reports nothing.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                if (_onSelectedMenuItemChanged != null)
                    _onSelectedMenuItemChanged(this.Entity);
            }
        }
        #endregion pipeline

        /// <summary>
        /// Nulling the callbacks releases this node's references to the owner's handlers before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            LoadComplete = null;
            if (_onSelectedMenuItemChanged != null)
                _onSelectedMenuItemChanged = null;

            if (ManageBusyIndicator != null)
                ManageBusyIndicator = null;
            base.Cleanup();
        }
    }
}
