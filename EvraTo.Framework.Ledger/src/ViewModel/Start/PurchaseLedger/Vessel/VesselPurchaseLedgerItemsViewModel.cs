using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel
{
    /// <summary>
    /// Vessel side list of the purchase, crew and agents ledgers: a fleet tree and a vessel
    /// search. Either selection is sent to the detail as a VesselFilterItem; a vessel found by
    /// the search carries its accounting company under "CoyId".
    /// </summary>
    public class VesselPurchaseLedgerItemsViewModel : SideListViewModel<BaseScrollItem<VesselFilterItem>>
    {
        #region Fields

        private VesselFilters _vessels;
        private bool _isVesselsOpen;
        private VesselLookupControlViewModel _vesselLookup;

        #endregion

        #region Properties

        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        #endregion

        #region Constructors

        public VesselPurchaseLedgerItemsViewModel(INavigationContext context) : base(context, "")
        {
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, false, false, false, true);
            VesselLookup.IsPostFixtureCoy = false;
        }

        public VesselPurchaseLedgerItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the direct children of a node whose accounting company is still pending, so
        /// only activated companies can be picked.
        /// </summary>
        private void RemovePendingAccountingCompanies(FilterItemTree<UserMenuItem> currentNode)
        {
            if (currentNode.Items != null)
            {
                var nodesToRemove = currentNode.Items.Where(v => v.Entity.OtherIdentifiers != null && v.Entity.OtherIdentifiers.ContainsKey(AcccompanyFields.AscId.Name)
                                                               && ((v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.PENDINGACCOUNTINGCOMPANY))
                                                                || (v.Entity.OtherIdentifiers[AcccompanyFields.AscId.Name] as string == EnumsHelper.GetKeyValue(AccountingCompanyStatus.PENDINGACCOUNTINGCOMPANYARCHIVED)))).ToList();

                // Copied into a list first so the collection is not changed while it is read.
                nodesToRemove.ForEach(v => currentNode.Items.Remove(v));
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs e)
        {
            if (_vessels != null)
            {
                // Root nodes for the management status of the vessels.
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Entering Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.EnteringManagement }, false, RemovePendingAccountingCompanies, 0));
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Left Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeftManagement }, false, RemovePendingAccountingCompanies, 0));
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Leaving Management", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.LeavingManagement }, false));
                _vessels.Add(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = "Inactive", HasChildren = true, Identifier = null, UserMenuItemType = UserMenuItemType.InactiveScenario }, false));
            }
        }

        /// <summary>
        /// Rebuilds the fleet tree and clears the vessel search.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (VesselLookup != null && VesselLookup.Any())
            {
                VesselLookup.SelectedItem = null;
            }

            CleanupVessels();
            _vessels = new VesselFilters(NavigationContext, true, RemovePendingAccountingCompanies, UserMenuItemType.ExcludingManagement);
            IsVesselsOpen = true;
            _vessels.ValueChanged += Vessels_ValueChanged;
            _vessels.Initialised += VesselTreeInitialised;
            _vessels.Initialise();
            RaisePropertyChanged(() => Vessels);
        }

        protected override Task<ScrollResult<List<BaseScrollItem<VesselFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // The list itself is the tree and the search; there are no paged items.
            return Task.FromResult(ScrollResult<List<BaseScrollItem<VesselFilterItem>>>.EmptyResult());
        }

        private void OnIsVesselsOpenChanged()
        {
            // Opening the vessel panel starts loading the tree if it has not run yet.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Picking a tree node clears the vessel search, so only one selection is active.
        /// </summary>
        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (VesselLookup != null)
            {
                VesselLookup.Clear();
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A cleared search sends nothing.
            if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
            {
                var vessel = VesselLookup.SelectedItem.Entity;
                var otherIdentifiers = new Dictionary<string, object>();
                otherIdentifiers.Add("CoyId", vessel.AccountingCompanyId);
                Messenger.Default.Send(new SelectionMessage<VesselFilterItem>(new VesselFilterItem(NavigationContext, null, new UserMenuItem() { DisplayText = vessel.VesselName + " - " + vessel.AccountingCompanyId, Identifier = vessel.VesselId, UserMenuItemType = UserMenuItemType.Vessel, OtherIdentifiers = otherIdentifiers }, true, null, false), NavigationContext == null ? string.Empty : NavigationContext.ID));

                // The tree selection is cleared so the vessel search wins.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
            }
        }

        #endregion

        #region Cleanup

        private void CleanupVessels()
        {
            if (_vessels != null)
            {
                // Handlers are detached before the tree is cleared so clearing does not call back.
                _vessels.ValueChanged -= Vessels_ValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Clear();
                _vessels = null;
            }
        }

        public override void Cleanup()
        {
            CleanupVessels();

            if (VesselLookup != null)
            {
                VesselLookup.CleanupItems();
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
