/*
 * Keeps the vessel filter for the vessel cash account mapping start screen, made of a vessel tree
 * and a vessel lookup. A selection in either one rewrites Filter.Filter.MenuItem and then passes
 * the parameter to the owner's callback. Choosing in one source clears the other, and both clear
 * SearchText. Here the tree's Initialise is called only when IsVesselsOpen changes and the tree is
 * not yet initialised. After initialisation, permission-gated top-level nodes are appended; once
 * Cleanup has run, the handlers find nulls and skip their work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    public class VesselCashAccountMappingItemsFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Owner's callback, set to null in Cleanup, after which RaiseFilterChange does nothing.
        /// </summary>
        private Action<EntityAccountingCompanyStartParameter> _applyFilterAction;
        /// <summary>
        /// Both selection handlers change this parameter in place rather than replacing it; only
        /// Refresh and Cleanup swap the reference.
        /// </summary>
        private EntityAccountingCompanyStartParameter _filter;
        private VesselFilters _vessels;
        private bool _isVesselsOpen;
        private VesselLookupControlViewModel _vesselLookup;
        public EntityAccountingCompanyStartParameter Filter => _filter;
        public VesselFilters Vessels => _vessels;
        /// <summary>
        /// Set returns true only on an actual change, so setting the same value again does not
        /// reach OnIsVesselsOpenChanged.
        /// </summary>
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                if(Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                    OnIsVesselsOpenChanged();
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        /// <summary>
        /// Tree events are wired before anything can call Initialise, so the Initialised
        /// notification that adds permission nodes cannot be missed.
        /// </summary>
        public VesselCashAccountMappingItemsFilterViewModel(INavigationContext navigationContext, EntityAccountingCompanyStartParameter filter,
            Action<EntityAccountingCompanyStartParameter> applyFilterAction) : base(navigationContext)
        {
            _applyFilterAction = applyFilterAction;
            _filter = filter;

            // The tree is created but not initialised here; building it waits until IsVesselsOpen
            // first changes.
            _vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.VesselAccountingcompany });
            _vessels.Initialised += VesselTreeInitialised;
            _vessels.ValueChanged += VesselsOnValueChanged;

            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
        }

        /// <summary>
        /// Hands over the current Filter, which is null after Cleanup or after Refresh(null).
        /// </summary>
        protected override void RaiseFilterChange()
        {
            _applyFilterAction?.Invoke(Filter);
        }

        /// <summary>
        /// A tree change clears the lookup selection so that only one source defines MenuItem; any
        /// callback this triggers with no entity is ignored by VesselLookup_SelectedItemChanged.
        /// </summary>
        private void VesselsOnValueChanged(object sender, Framework.Common.Events.EventArgs<Framework.Common.Model.IFilterItem> eventArgs)
        {
            if(Vessels != null)
            {
                SearchText = string.Empty;
                // With no selected node, MenuItem becomes null, and the change is still raised.
                if(Filter != null && Filter.Filter != null)
                    Filter.Filter.MenuItem = Vessels.SelectedItem?.Entity;
                if(VesselLookup != null)
                    VesselLookup.SelectedItem = null;
                RaiseFilterChange();
            }
        }
        /// <summary>
        /// This is an event handler, so it has to be async void to await the node additions.
        /// </summary>
        private async void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            await GetAdditionalVesselTreeNode(NavigationContext, Vessels);
        }

        /// <summary>
        /// Appends up to five nodes in a fixed order. Each one is added only when some permission's
        /// ControlId, compared as a case-insensitive string, matches its id and Permission is true.
        /// For example, matches on only the third and fifth ids add "Leaving Management" and then
        /// "Responsible Left Management".
        /// </summary>
        public async Task GetAdditionalVesselTreeNode(INavigationContext context,VesselFilters nodes)
        {
            if (nodes == null)
                return;
            var permissions =await GetPermissions();

            // A null result from a cancelled fetch, or an empty list, adds no nodes.
            if (permissions == null || !permissions.Any())
                return;

            if (permissions.Any(x =>
                    string.Equals(x.ControlId.ToString(), "06FD701B-BC14-440B-9119-D749B0ED965C",
                        StringComparison.CurrentCultureIgnoreCase) && x.Permission))
            {
                nodes.Add(GetFilterItem("Entering Management", UserMenuItemType.EnteringManagementAccountingCompany));
            }

            if (permissions.Any(x =>
                    string.Equals(x.ControlId.ToString(), "BB8BBDDE-E174-4795-8989-9A7C6F0ABF6C",
                        StringComparison.CurrentCultureIgnoreCase) && x.Permission))
            {
                nodes.Add(GetFilterItem("Responsible Entering Management", UserMenuItemType.ResponsibleEnteringAccountingCompany));
            }

            if (permissions.Any(x =>
                    string.Equals(x.ControlId.ToString(), "7E8DC9CA-8E59-4E3A-A377-BD34E9160203",
                        StringComparison.CurrentCultureIgnoreCase) && x.Permission))
            {
                nodes.Add(GetFilterItem("Leaving Management", UserMenuItemType.LayupAccountingcompany));
            }

            if (permissions.Any(x =>
                    string.Equals(x.ControlId.ToString(), "EFE36B40-67BC-4B44-A76C-A7D19B398F96",
                        StringComparison.CurrentCultureIgnoreCase) && x.Permission))
            {
                nodes.Add(GetFilterItem("Left Management", UserMenuItemType.LeftManagementCompany));
            }

            if (permissions.Any(x =>
                    string.Equals(x.ControlId.ToString(), "29417C9F-2031-4C67-AE76-ACA7F5D856A0",
                        StringComparison.CurrentCultureIgnoreCase) && x.Permission))
            {
                nodes.Add(GetFilterItem("Responsible Left Management", UserMenuItemType.ResponsibleLeftAccountingCompany));
            }
        }

        /// <summary>
        /// Fetches the "Vessel" control permissions through the service locator. A cancellation
        /// returns null instead of throwing; any other exception reaches the caller.
        /// </summary>
        private static async Task<List<ControlPermission>> GetPermissions()
        {
            List<ControlPermission> permissions = null;
            try
            {
                permissions = await ServiceLocator.Current
                    .GetInstance<EvraTo.Framework.Common.DataServices.IDataService>()
                    .SSSharedAPI.GetControlPermissionsByName("Vessel", new System.Threading.CancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            return permissions;
        }
        /// <summary>
        /// Builds a top-level node with no parent and no identifier. HasChildren is true so the
        /// node can expand like a vessel group.
        /// </summary>
        private VesselFilterItem GetFilterItem(string displayText, UserMenuItemType userMenuItemType)
        {
            return new VesselFilterItem(NavigationContext, null, new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                DisplayText = displayText,
                HasChildren = true,
                Identifier = null,
                UserMenuItemType = userMenuItemType
            }, false);
        }

        /// <summary>
        /// A null entity is ignored, so clearing the lookup leaves the filter alone. Otherwise
        /// MenuItem becomes a Vessel item keyed by VesselId, with the accounting company stored
        /// under "CoyId". For example, vessel "Aurora" in company 12 is shown as "Aurora - 12".
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem?.Entity != null)
            {
                SearchText = string.Empty;
                var otherIdentifiers = new Dictionary<string, object>
                {
                    {
                        "CoyId", VesselLookup.SelectedItem.Entity.AccountingCompanyId
                    }
                };

                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // Unselects the tree node so the tree stops showing a choice that the filter
                    // no longer reflects.
                    Vessels.SelectedItem.IsSelected = false;
                }
                if (Filter != null && Filter.Filter != null)
                {
                    Filter.Filter.MenuItem = selectedItem?.Entity == null
                        ? null
                        : new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                        {
                            DisplayText = selectedItem.Entity.VesselName + " - " +selectedItem.Entity.AccountingCompanyId,
                            Identifier = selectedItem.Entity.VesselId,
                            UserMenuItemType = UserMenuItemType.Vessel,
                            OtherIdentifiers = otherIdentifiers
                        };
                }
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Only swaps the reference; it does not raise a change or reset either selection.
        /// </summary>
        public void Refresh(EntityAccountingCompanyStartParameter filter)
        {
            _filter = filter;
        }

        /// <summary>
        /// The IsInitialised guard means closing and reopening the tree does not build it again.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if(_vessels != null && !_vessels.IsInitialised)
                _vessels.Initialise();
        }
        /// <summary>
        /// The tree and the lookup are each cleaned and cleared before being dropped. VesselLookup
        /// is nulled through its property, so a change notification is raised, and base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if(_applyFilterAction != null)
                _applyFilterAction = null;
            if(_filter != null)
                _filter = null;
            if(_vessels != null)
            {
                _vessels.Cleanup();
                _vessels.Clear();
                _vessels = null;
            }

            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup.Clear();
                VesselLookup = null;
            }

            base.Cleanup();
        }
    }
}
