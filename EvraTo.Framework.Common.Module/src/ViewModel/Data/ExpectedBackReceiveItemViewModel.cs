/*
 * Backs one row in a list of items expected back or received, adding selection, pending-quantity
 * and history state to the inherited landing-form item detail. Its commands are built lazily. One
 * loads the item's receipt history from the vessel PMS data service, and the others open the
 * landing form dialog, the landing form browse view or the component editor. All of them use the
 * inherited vessel, landing form and item identifiers. Loading the history replaces ItemHistory
 * and recomputes PendingQuantity. Cleanup releases the history collection, the cached commands and
 * the selection callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Contracts.Custom.LandingForm;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class ExpectedBackReceiveItemViewModel: LandingFormItemDetailViewModel
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set reports whether the stored value changed, so OnIsSelectedChanged runs only
                // on a real change; assigning the same value again does nothing.
                if (Set(() => IsSelected, ref _isSelected, value))
                    OnIsSelectedChanged();
            }
        }

        private SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel> _itemHistory;
        public SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel> ItemHistory
        {
            get { return _itemHistory; }
            set { Set(() => ItemHistory, ref _itemHistory, value); }
        }

        /// <summary>
        /// Net quantity still pending, set only by ViewItemHistoryAsync from the loaded history; it
        /// keeps its previous value when the history comes back empty or the load is cancelled.
        /// </summary>
        private int _pendingQuantity;
        public int PendingQuantity
        {
            get { return _pendingQuantity; }
            set { Set(() => PendingQuantity, ref _pendingQuantity, value); }
        }

        private bool _isInventory;
        public bool IsInventory
        {
            get { return _isInventory; }
            set { Set(() => IsInventory, ref _isInventory, value); }
        }

        private bool _isNewItem;
        public bool IsNewItem
        {
            get { return _isNewItem; }
            set { Set(() => IsNewItem, ref _isNewItem, value); }
        }

        /// <summary>
        /// Callback for the owner of the row; RaiseSelectionChanged invokes it only when one is
        /// assigned, and Cleanup clears it.
        /// </summary>
        public Action SelectionChanged;

        private RelayCommand _viewItemHistoryCommand;
        public RelayCommand ViewItemHistoryCommand
        {
            get
            {
                // Created on first access and cached, so bindings get the same command instance
                // until Cleanup drops it.
                return _viewItemHistoryCommand ?? (_viewItemHistoryCommand = new RelayCommand(ViewItemHistory));
            }
        }

        private RelayCommand _navigateLandingFormCommand;
        public RelayCommand NavigateLandingFormCommand
        {
            get
            {
                // The can-execute check disables this command while the row has no landing form
                // id.
                return _navigateLandingFormCommand ?? (_navigateLandingFormCommand = new RelayCommand(
                    NavigateLandingForm,
                    CanNavigateLandingForm));
            }
        }

        private RelayCommand _navigateLandingFormBrowseViewCommand;
        public RelayCommand NavigateLandingFormBrowseViewCommand
        {
            get
            {
                return _navigateLandingFormBrowseViewCommand ?? (_navigateLandingFormBrowseViewCommand = new RelayCommand(
                    NavigateLandingFormBrowseView));
            }
        }

        private RelayCommand _viewComponentCommand;
        public RelayCommand ViewComponentCommand
        {
            get
            {
                return _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent));
            }
        }

        private void RaiseSelectionChanged()
        {
            // The null check covers rows with no subscriber assigned.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Starts loading the item's receipt history without waiting for it.
        /// </summary>
        private void ViewItemHistory()
        {
            // The returned task is only kept in a local, so the history load carries on by itself
            // after this method returns.
            var task = ViewItemHistoryAsync();
        }

        private async Task ViewItemHistoryAsync()
        {
            // The busy indicator is raised first and lowered in the finally block, so it is
            // balanced whether the request completes, is cancelled or throws.
            AddIsBusy();
            // The current token is released before a new one is created, so each load runs with a
            // fresh token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<ExpectedItemHistoryResponse> itemHistory = null;

            ExpectedItemHistoryRequest request = new ExpectedItemHistoryRequest
            {
                VesId = VesId,
                LandingFormId = LandingFormId,
                SourceId = SourceId,
                MlaIdReason = MlaIdLandingReason
            };

            try
            {
                // A cancellation is swallowed and leaves itemHistory null, which falls through to
                // the empty-collection branch below.
                itemHistory = await VMService.DataService.VesselPMSService.GetExpectedLandedItemHistory(request, cancelToken);
            }
            catch(OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (itemHistory != null && itemHistory.Any())
            {
                ItemHistory = new SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel>(NavigationContext, itemHistory.Select(history => new ExpectedItemHistoryResponseViewModel(history, NavigationContext)));
                // Non-scrapped quantities are summed and scrapped quantities subtracted, with a
                // missing quantity counting as zero; for example, entries of 5 and 3 of another
                // type plus 2 scrapped give 8 - 2 = 6, and a history with only scrapped entries
                // yields a negative value.
                PendingQuantity = (itemHistory.Any(y => y.Type != "Scrapped") ? itemHistory.Where(y => y.Type != "Scrapped").Sum(x => x.Quantity.GetValueOrDefault()) : 0) - (itemHistory.Any(y => y.Type == "Scrapped") ? itemHistory.Where(y => y.Type == "Scrapped").Sum(x => x.Quantity.GetValueOrDefault()) : 0);
            }
            else
            {
                // An empty collection rather than null, so bound views show no rows.
                ItemHistory = new SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel>(NavigationContext);
            }
        }

        private bool CanNavigateLandingForm()
        {
            return !string.IsNullOrWhiteSpace(LandingFormId);
        }

        private void NavigateLandingForm()
        {
            // Opens the landing form dialog read-only (IsInViewMode) for this item, titled with
            // the landing form reference number.
            LandingFormNavigationParameter lfdNavParam = new LandingFormNavigationParameter()
            {
                ParentId = ID,
                VesselId = VesId,
                LfdId = LandingFormId,
                LandingFormTitle = GetLandingFormTitle(),
                IsInViewMode = true
            };
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, lfdNavParam);
        }

        private string GetLandingFormTitle()
        {
            return LandingFormReferenceNumber;
        }

        private void NavigateLandingFormBrowseView()
        {
            // Opens the browse view for this vessel, filtered to confirmed-final supply forms and
            // searched by the reference number, including forms both with and without a port.
            LandingFormNavigationParameter lfdNavParam = new LandingFormNavigationParameter()
            {

                SelectedVessel = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = VesId
                },
                LfdId = LandingFormId,
                StatusIds = new List<string>
                {
                   EnumsHelper.GetKeyValue(LandingFormStatus.ConfirmedFinal)
                },
                TypeIds = new List<string>
                {
                   EnumsHelper.GetKeyValue(LandingType.Supply)
                },
                SearchText = LandingFormReferenceNumber,
                GetLandingFormsWithoutPort=true,
                GetLandingFormsWithPort=true
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormBrowseView(lfdNavParam);
        }

        private void ViewComponent()
        {
            UserMenuItem selectedVessel = new UserMenuItem();
            selectedVessel.Identifier = VesId;
            selectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
            // Passes the item ID with PgrId and PtrId and a vessel menu item built from VesId; the
            // remaining arguments are fixed values.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, PtrId, null, selectedVessel, null, true, false, false, null, false);
        }

        public override void Cleanup()
        {
            // The history collection is cleaned up before it is dropped, and the cached commands
            // are nulled so a later access rebuilds them.
            if (_itemHistory != null)
            {
                _itemHistory.Cleanup();
                _itemHistory = null;
            }

            _viewItemHistoryCommand = null;
            _navigateLandingFormCommand = null;
            _navigateLandingFormBrowseViewCommand = null;
            SelectionChanged = null;

            base.Cleanup();
        }
    }
}
