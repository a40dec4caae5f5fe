/*
 * Tears down the consumables order-lines wizard step. It unregisters six messenger handlers,
 * detaches event handlers from the part and catalogue lists and from their items, and calls
 * Cleanup on the child view models it holds. It then drops its references to lists, the section
 * tree and commands before running the base cleanup. Each field is null-checked first, so fields
 * that were never set are skipped.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Helper;
using System.Linq;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        #region Cleanup
        public override void Cleanup()
        {
            // Each Unregister must use the same message type, token and handler that were
            // registered, or the messenger keeps delivering to this step after teardown.
            Messenger.Default.Unregister<List<VesselInventoryResponseWrapper>>(this, "AddToWorkingOrderLine", AddToWorkingOrderLine);
            Messenger.Default.Unregister<VesselInventoryResponse>(this, "AddEditSpare", UpdateSpare);
            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, "SparePartEditedToken", UpdateEditedSpare);
            Messenger.Default.Unregister<string>(this, "SupplierList", GetSuplierList);
            Messenger.Default.Unregister<string>(this, "RemoveOldSpareQuantiy", RemoveOldSpareQuantiy);
            // Unlike the other tokens, this one is the instance's ID value rather than a fixed
            // string, so only the registration made under that ID is removed.
            Messenger.Default.Unregister<ValidateCatalogueResponse>(this, ID, UpdateCatalogueItem);

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_partList != null)
            {
                // Item handlers are detached before the list reference is dropped; once the field
                // is null, the items could no longer be reached to unsubscribe them. ToList takes
                // a copy of the current items so ForEach can be used.
                _partList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= QuantityRequiredChanged);

                // List-level handlers are removed as well, so a refresh finishing after cleanup
                // does not call back into this step.
                _partList.OnRefreshComplete -= PartListLoaded;
                _partList.RaiseCommandChanges -= RaiseCommandChanged;
                _partList = null;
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

            if (_availableCatalogueList != null)
            {
                // Every catalogue entry is cleaned up before the list is cleared and released; an
                // empty list skips straight to Clear.
                _availableCatalogueList.ForEach(x => x.Cleanup());
                _availableCatalogueList.Clear();
                _availableCatalogueList = null;
            }

            if (_selectedCatalogue != null)
            {
                _selectedCatalogue.Cleanup();
                _selectedCatalogue = null;
            }

            if (_selectedSectionGroup != null)
            {
                _selectedSectionGroup = null;
            }

            if (_sectionsGroupTree != null)
            {
                _sectionsGroupTree = null;
            }

            if (_cataloguePartList != null)
            {
                // Same pattern as the part list, but with the catalogue quantity handler; this
                // list has no command-change handler to detach.
                _cataloguePartList.ToList().ForEach(x => x.RaiseQuantityRequiredChanged -= CatalogueQuantityRequiredChanged);

                _cataloguePartList.OnRefreshComplete -= OnCataloguePartListLoaded;
                _cataloguePartList = null;
            }

            // The command fields are reset without null checks, because assigning null is harmless
            // whether or not a command was ever created.
            _viewHistoryCommand = null;
            _editPartCommand = null;
            _addNewPartCommand = null;
            _validateFromCatalogueCommand = null;
            _showImagePreviewCommand = null;
            _showCatalogueImagePreviewCommand = null;
            _navigateURLCommand = null;
            _navigateComponentDetailCommand = null;
            _viewConsumableImageCommand = null;
            _validateCatalogItemWithMarketplaceCommand = null;

            // Base teardown runs last, after all of this step's own subscriptions and child
            // objects have been released.
            base.Cleanup();
        }
        #endregion
    }
}
