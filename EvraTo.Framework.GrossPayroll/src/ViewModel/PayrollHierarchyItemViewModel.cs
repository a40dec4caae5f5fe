/*
 * A lazily loaded node of the payroll menu tree. Each node wraps one PayrollMenuHierarchyItem,
 * shows an icon chosen by its menu item type, and until loaded holds only a shared placeholder
 * child so the tree shows an expander. A change of IsExpanded on an unloaded node fetches the real
 * children from the gross payroll service. It then replaces the placeholder with child nodes that
 * inherit the busy and selection callbacks, and it can preselect one child by fleet identifier.
 * Selecting a node hands its entity to the selection callback, and Cleanup drops the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel
{
    public class PayrollHierarchyItemViewModel : FilterItemTree<PayrollMenuHierarchyItem>
    {
        #region Fields

        /// <summary>
        /// Invoked with the node's entity when it becomes selected, and handed unchanged to every
        /// child created in LoadItems.
        /// </summary>
        private Action<PayrollMenuHierarchyItem> _onSelectedMenuItemChanged;
        /// <summary>
        /// Invoked at the end of every LoadItems call, whether the load succeeded, failed or was
        /// skipped because the node was busy.
        /// </summary>
        public Action LoadComplete;
        /// <summary>
        /// Receives the node's IsBusy value right after the busy count rises and again after it
        /// falls, so an owner can show or hide a shared indicator.
        /// </summary>
        private Action<bool> ManageBusyIndicator;

        /// <summary>
        /// Guards against a second fetch. It is set before loading starts and reset to false when
        /// the fetch returns nothing or the node is busy, so the next IsExpanded change retries.
        /// </summary>
        private bool _isLoaded;
        private bool _isExpanded;

        /// <summary>
        /// One placeholder instance, created on first use and shared by every node.
        /// </summary>
        private static PayrollHierarchyItemViewModel _dummyItem;

        private bool _isDummyItem;

        /// <summary>
        /// When false, loaded children are forced to HasChildren false, so they get no placeholder
        /// and cannot be expanded further.
        /// </summary>
        private bool _showFleetChild;

        /// <summary>
        /// Identifier of the child to select once children load. Children are built with null, so
        /// preselection reaches only one level down.
        /// </summary>
        private string _fleetId;
        /// <summary>
        /// Copied onto the entity before each fetch and passed on to every child node.
        /// </summary>
        private bool _fetchDirectCrewClients;

        #endregion

        #region Public Properties

        public override bool HasItems
        {
            // True as soon as the entity reports children, before they load, and also whenever
            // Items holds anything, the placeholder included.
            get { return Entity != null && Entity.HasChildren || Items != null && Items.Any(); }
        }

        /// <summary>
        /// Overrides IsExpanded Setter to ensure the children are filled when expanded.
        /// </summary>
        public override bool IsExpanded
        {
            get { return _isExpanded; }
            // Set returns true only when the value actually changes, so loading runs on the first
            // real change, which for a collapsed node is the expand.
            set { if (Set(() => IsExpanded, ref _isExpanded, value))
                    if (!_isLoaded)
                    {
                        _isLoaded = true;
                        LoadItems();
                    }
                }
        }

        /// <summary>
        /// Used to store an instance of the DummyItem.
        /// </summary>
        public static PayrollHierarchyItemViewModel DummyItem
        {
            get
            {
                    // Built with the design-time context, an empty description and no callbacks.
                    // It is flagged through _isDummyItem, which IsDummyItem exposes.
                    return _dummyItem ?? (_dummyItem = new PayrollHierarchyItemViewModel(NavigationContext.DesignContext(), null, new PayrollMenuHierarchyItem {Description = ""}, null, null, false, null, false) { _isDummyItem = true });
            }
        }

        public bool IsDummyItem
        {
            get { return _isDummyItem; }
        }

        #endregion

        #region Constructor

        public PayrollHierarchyItemViewModel(INavigationContext navigationContext, FilterItemTree<PayrollMenuHierarchyItem> parent, PayrollMenuHierarchyItem entity,
            Action<bool> manageBusyIndicator, Action<PayrollMenuHierarchyItem> onSelectedMenuItemChanged, bool showFleetChild, string fleetId, bool fetchDirectCrewClients)
            : base(navigationContext, parent, entity?.Description, GetIconByType(entity.MenuItemType), "", entity)
        {
            // The placeholder is inserted only when the entity reports children. It is what lets
            // an unloaded node show an expander until LoadItems clears it.
            ManageBusyIndicator = manageBusyIndicator;
            _onSelectedMenuItemChanged = onSelectedMenuItemChanged;
            _showFleetChild = showFleetChild;

            //If this item has children, then create the dummy item.
            if (entity != null && entity.HasChildren)
                Items.Insert(0, DummyItem);
            _fleetId = fleetId;
            _fetchDirectCrewClients = fetchDirectCrewClients;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the icon resource key based on the
        /// input enum value.
        /// </summary>
        private static ResourceIcon GetIconByType(UserMenuItemType dataType)
        {
            string key;
            // Several licence-level types share the key of their plain counterpart. Any type not
            // listed throws ArgumentOutOfRangeException, which makes the node's constructor fail.
            switch (dataType)
            {
                case UserMenuItemType.AllCompanies:
                    key = "AllVesselsGeometry";
                    break;

                case UserMenuItemType.AllOffices:
                case UserMenuItemType.OfficeLevelLicense:
                    key = "OfficesGeometry";
                    break;

                case UserMenuItemType.Group:
                case UserMenuItemType.GroupLevelLicense:
                    key = "GroupGeometry";
                    break;

                case UserMenuItemType.Company:
                case UserMenuItemType.ClientLevelLicense:
                    key = "ClientsGeometry";
                    break;

                case UserMenuItemType.FleetType:
                case UserMenuItemType.FleetTypeLevelLicense:
                    key = "VesselTypeGeometry";
                    break;

                case UserMenuItemType.FleetLocations:
                case UserMenuItemType.FleetLocationLevelLicense:
                    key = "LocationGeometry";
                    break;

                case UserMenuItemType.Fleet:
                case UserMenuItemType.FleetLevelLicense:
                case UserMenuItemType.Shore:
                case UserMenuItemType.AttentionShore:
                    key = "FleetGeometry";
                    break;

                case UserMenuItemType.Vessel:
                case UserMenuItemType.VesselLevelLicense:
                case UserMenuItemType.ShoreOffice:
                    key = "VesselGeometry";
                    break;

                case UserMenuItemType.ExpiredVesselLicense:
                    key = "VesselLeftManagementGeometry";
                    break;

                case UserMenuItemType.CompanyInactive:
                    key = "CoyInActiveGeometry";
                    break;

                default:
                    throw new ArgumentOutOfRangeException("dataType");
            }

            return new ResourceIcon(key);
        }

        private async void LoadItems()
        {
            // A node that is already busy skips the fetch and clears _isLoaded, so the load is
            // retried on the next IsExpanded change.
            if (IsBusy == false)
            {
                List<PayrollMenuHierarchyItem> resultList = null;
                _isLoaded = true;

                if (Entity != null && Entity.HasChildren)
                {                
                    AddIsBusy();
                 
                    // Reports the raised busy state before the await, so the owner can show its
                    // indicator while the request runs.
                    ManageBusyIndicator(IsBusy);

                    try
                    {             
                        // The flag is written onto the entity itself, which is then sent as the
                        // request.
                        Entity.FetchDirectCrewClients = _fetchDirectCrewClients;
                        // A cancelled request ends as OperationCanceledException. That exception
                        // is swallowed below and leaves resultList null, which marks the node as
                        // not loaded.
                        resultList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollMenuTree(Entity, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        // Runs after success, cancellation or any other exception, so the busy
                        // count and the owner's indicator are restored.
                        RemoveIsBusy();
                        ManageBusyIndicator(IsBusy);
                    }

                    if (resultList != null)
                    {
                        if (!_showFleetChild)
                        {
                            // With fleet children hidden, every returned item becomes a leaf
                            // before its node is built, so the constructor adds no placeholder for
                            // it.
                            resultList.ForEach(x => x.HasChildren = false);
                        }

                        // Clearing first removes the placeholder before the real children are
                        // added.
                        Items.Clear();
                        Items.AddRange(resultList.Select(x => new PayrollHierarchyItemViewModel(NavigationContext, this, x, ManageBusyIndicator, _onSelectedMenuItemChanged, _showFleetChild, null, _fetchDirectCrewClients)).ToList());
                        _isLoaded = true;
                        // Preselection runs only when a fleet identifier was given. The first
                        // child whose entity Identifier equals it is marked selected; with no
                        // match, nothing is selected.
                        if (!string.IsNullOrWhiteSpace(_fleetId))
                        {
                            var selecteditem = Items.FirstOrDefault();
                            if (selecteditem != null)
                            {
                                if (Items != null && Items.Any(x => (x as PayrollHierarchyItemViewModel).Entity != null && (x as PayrollHierarchyItemViewModel).Entity.Identifier == _fleetId))
                                {
                                    Items.FirstOrDefault(x => (x as PayrollHierarchyItemViewModel).Entity != null && (x as PayrollHierarchyItemViewModel).Entity.Identifier == _fleetId).IsSelected = true;
                                }
                            }
                        }

                    }
                    else
                        _isLoaded = false;
                }
            }
            else
                _isLoaded = false;
            // Reached on every path, including the busy and failed ones.
            if (LoadComplete != null)
                LoadComplete();
        }
        #endregion
       
        #region Events

        protected override void OnIsSelectedChanged()
        {
            // Only a change to selected is reported; deselection does not call the callback.
            if (IsSelected)
            {
                _onSelectedMenuItemChanged?.Invoke(Entity);
            }
        }

        public override void Cleanup()
        {
            // Dropping the delegates releases this node's references to its owner's methods before
            // base cleanup runs.
            LoadComplete = null;

            if (_onSelectedMenuItemChanged != null)
            {
                _onSelectedMenuItemChanged = null;
            }

            if (ManageBusyIndicator != null)
            {
                ManageBusyIndicator = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
