/*
 * Tears down the order-line view model once it is no longer needed. It first removes the messenger
 * registrations made under named tokens. It then detaches event handlers from child part lists,
 * calls Cleanup on each child view model and clears the fields. The command fields are released
 * next, and the base class teardown runs last.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Unity;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using EvraTo.Contracts.Custom.Catalogue;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model.Marine.PMSOrders;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using EvraTo.Framework.Resource;

    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        #region Construction/Start Up

        /// <summary>
        /// The messenger registrations are removed before any field is cleared. After that, a
        /// message sent under one of these tokens no longer reaches a handler that would read the
        /// fields set to null further down.
        /// </summary>
        public override void Cleanup()
        {
            // AddToWorkingOrderLine is registered for two message types, a list of wrappers here
            // and a bool under another token. MVVM Light matches on message type, token and
            // action, so each pairing has to be unregistered on its own.
            Messenger.Default.Unregister<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Unregister<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Unregister<bool>(this, "AddOrderlineFromValidateSpareView", AddToWorkingOrderLine);

            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);
            Messenger.Default.Unregister<string>(this, "SupplierList", GetSuplierList);
            Messenger.Default.Unregister<string>(this, "RemoveOldSpareQuantiy", RemoveOldSpareQuantiy);

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_partList != null)
            {
                // The handler is detached before the child's Cleanup runs, so the child's event no
                // longer holds a delegate that points back at this view model.
                _partList.ParentRaiseNavigationChangedCommand -= RaiseCommandChanges;
                _partList.Cleanup();
                _partList = null;
            }
            if (_localPartList != null)
            {
                // The quantity-changed subscription belongs to each item rather than to the list.
                // Removing the list's refresh handler below would leave these per-item delegates
                // attached. ToList takes a copy of the items before they are walked.
                _localPartList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);
                _localPartList.OnRefreshComplete -= PartListLoaded;
                _localPartList.Cleanup();
                _localPartList = null;
            }

            if (_consumableLookup != null)
            {
                _consumableLookup.Cleanup();
                _consumableLookup = null;
            }

            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
            }

            // Only the reference is dropped here; unlike the other children, no Cleanup call is
            // made on it.
            if (_componentDetails != null)
            {
                _componentDetails = null;
            }

            if (_consumablePartList != null)
            {
                _consumablePartList.OnRefreshComplete -= ConsumablePartListLoaded;
                _consumablePartList.Cleanup();
                _consumablePartList = null;
            }

            if (_validatePartList != null)
            {
                _validatePartList.OnRefreshComplete -= ValidatePartListLoaded;
                _validatePartList.Cleanup();
                _validatePartList = null;
            }

            if (_request != null)
            {
                _request = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }

            // Clearing the command fields releases the delegates they capture, so nothing keeps
            // this instance reachable through a command still held by a view.
            _additionalColumnCheckUnchecked = null;
            _addOrderLineCommand = null;
            _closeCommand = null;
            _viewHistoryCommand = null;
            _editPartCommand = null;
            _addNewPartCommand = null;
            _suggestedOrderLineCommand = null;
            _viewHideSelectedPartsCommand = null;
            _searchCommand = null;
            _validateFromCatalogueCommand = null;

            // The base teardown runs only after everything owned by this class has been released.
            base.Cleanup();
        }
        #endregion
    }
}
