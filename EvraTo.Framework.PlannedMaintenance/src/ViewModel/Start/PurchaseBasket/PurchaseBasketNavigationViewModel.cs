/*
 * Drives a purchase-basket page: it lists a vessel's components, shows the basket spare parts of
 * the selected component, and lets the user choose extra part columns. Refresh reads the vessel id
 * and the component to preselect from a navigation dictionary. It then starts loading the
 * component list and the column dropdown side by side. Setting SelectedMainComponent disposes the
 * current PartList, builds a new one for that component and hooks its DeleteSpares and
 * OnCreateRequisition events. Part and component deletes call the service, broadcast a
 * basket-count refresh message and then reload either the part list or the whole page. Cleanup
 * unhooks those events and releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket
{
    /// <summary>
    /// View Model for Purchase Basket Module.
    /// </summary>
    public class PurchaseBasketNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Set true in the constructor and false after the first column build, so
        /// GetAdditonalColumnList builds the column list and reads the currency only once per
        /// instance.
        /// </summary>
        private bool _isInitialPopupLoad;
        /// <summary>
        /// Keeps the navigation dictionary so the delete handlers can run Refresh again with the
        /// same arguments.
        /// </summary>
        private Dictionary<string, object> _parameter;
        private string _vesselId;
        private Contracts.Custom.SpareForecast.SpareForecastSummaryDetail _spareForecastSummaryDetail;
        /// <summary>
        /// Id of the component to select once the component list loads; RefreshComponentsList
        /// replaces it after a merge.
        /// </summary>
        private string _puchareBasketComponentId;
        private string _currencyName;
        private bool _isSpecificsVisible;
        private bool _isPlateSheetVisible;
        private bool _isMinReorderLevelVisible;
        private bool _isLastPurchaseCostVisible;
        private bool _isEstimatedCostVisible;
        /// <summary>
        /// Rebuilt by GetPurchaseBasketComponent on each selection change; the view model
        /// subscribes to its DeleteSpares and OnCreateRequisition events.
        /// </summary>
        private PurchaseBasketScrollCollectionViewModel _partList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private int _partListCount;
        private bool _isComponentListingOpen;
        private SpecialisedObservableCollection<ComponentSearchResponseViewModel> _mainComponentList;
        private ComponentSearchResponseViewModel _selectedMainComponent;
        private RelayCommand<string> _deleteComponentCommand;
        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand _mergePotentialMatchedItemsCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the currency name.
        /// </summary>
        public string CurrencyName
        {
            get
            {
                return _currencyName;
            }

            set
            {
                Set(() => CurrencyName, ref _currencyName, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the specifics option is visible or not .
        /// </summary>
        public bool IsSpecificsVisible
        {
            get
            {
                return _isSpecificsVisible;
            }

            set
            {
                Set(() => IsSpecificsVisible, ref _isSpecificsVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the plate/sheet option is visible or not .
        /// </summary>
        public bool IsPlateSheetVisible
        {
            get
            {
                return _isPlateSheetVisible;
            }

            set
            {
                Set(() => IsPlateSheetVisible, ref _isPlateSheetVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the min reorder level option is visible or not .
        /// </summary>
        public bool IsMinReorderLevelVisible
        {
            get
            {
                return _isMinReorderLevelVisible;
            }

            set
            {
                Set(() => IsMinReorderLevelVisible, ref _isMinReorderLevelVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the last purchase cost option is visible or not .
        /// </summary>
        public bool IsLastPurchaseCostVisible
        {
            get
            {
                return _isLastPurchaseCostVisible;
            }

            set
            {
                Set(() => IsLastPurchaseCostVisible, ref _isLastPurchaseCostVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the estimated option is visible or not .
        /// </summary>
        public bool IsEstimatedCostVisible
        {
            get
            {
                return _isEstimatedCostVisible;
            }

            set
            {
                Set(() => IsEstimatedCostVisible, ref _isEstimatedCostVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the purchase basket part list
        /// </summary>
        public PurchaseBasketScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }

            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// Gets or sets the additional list of the columns
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }

            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        /// <summary>
        /// Gets or sets the purchase basket part list count
        /// </summary>
        public int PartListCount
        {
            get
            {
                return _partListCount;
            }

            set
            {
                Set(() => PartListCount, ref _partListCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if component listing is open or not.
        /// </summary>
        public bool IsComponentListingOpen
        {
            get
            {
                return _isComponentListingOpen;
            }

            set
            {
                Set(() => IsComponentListingOpen, ref _isComponentListingOpen, value);
            }
        }

        /// <summary>
        /// Gets or sets the list of the components
        /// </summary>
        public SpecialisedObservableCollection<ComponentSearchResponseViewModel> MainComponentList
        {
            get
            {
                return _mainComponentList;
            }

            set
            {
                Set(() => MainComponentList, ref _mainComponentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected main component.
        /// </summary>
        public ComponentSearchResponseViewModel SelectedMainComponent
        {
            get
            {
                return _selectedMainComponent;
            }

            set
            {
                // Set returns true only when the value changes, so choosing the same item again
                // neither re-evaluates commands nor reloads parts. The merge command's CanExecute
                // depends on the selection. Setting null runs RaiseCommandChanges, but
                // GetPurchaseBasketComponent then skips the reload and the old PartList stays.
                if (Set(() => SelectedMainComponent, ref _selectedMainComponent, value))
                {
                    RaiseCommandChanges();
                    GetPurchaseBasketComponent();
                }
            }
        }

        /// <summary>
        /// Gets the command to delete component.
        /// </summary>
        public RelayCommand<string> DeleteComponentCommand
        {
            get
            {
                // The command is created on first access. Its CanExecute ignores the argument and
                // depends only on the user's permission.
                return _deleteComponentCommand ??
                        (_deleteComponentCommand = new RelayCommand<string>(DeleteComponent, CanDeleteComponent));
            }
        }

        /// <summary>
        /// Gets the command to update the visible additional columns.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Bound to the dropdown's check and uncheck actions; each toggle recomputes the
                // header count and every column visibility flag.
                return _additionalColumnCheckUnchecked ??
                        (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }


        /// <summary>
        /// Gets the command to launch merge purchase basket 
        /// </summary>
        public RelayCommand MergePotentialMatchedItemsCommand
        {
            get
            {
                return _mergePotentialMatchedItemsCommand ??
                        (_mergePotentialMatchedItemsCommand = new RelayCommand(MergePotentialMatchedItems, CanMergePotentialMatchedItems));
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseBasketNavigationViewModel" /> class.
        /// </summary>
        public PurchaseBasketNavigationViewModel() : base("Purchase Basket", "Purchase Basket")
        {
            // Starts true so the first Refresh builds the additional column list.
            _isInitialPopupLoad = true;
            // Design-time branch: fills sample components, columns and an empty part list so the
            // designer has data to render.
            if (IsInDesignMode)
            {
                this.IsEstimatedCostVisible = true;
                this.IsComponentListingOpen = true;
                this.MainComponentList = new SpecialisedObservableCollection<ComponentSearchResponseViewModel>();
                this.GetDummyComponents();
                this.SelectedMainComponent = MainComponentList.FirstOrDefault();
                List<Lookup> additionColumnList = new List<Lookup>()
            {
                new Lookup()
                {
                    Description = "Min Reorder Level",
                    Identifier = "Min Reorder Level"
                },
                new Lookup()
                {
                    Description = string.Format("Last Purchase Cost ({0})", "USD"),
                    Identifier = "Last Purchase Cost ({0})"
                },
                new Lookup()
                {
                    Description = string.Format("Estimated Cost ({0})", "USD"),
                    Identifier = "Estimated Cost ({0})"
                },
                new Lookup()
                {
                    Description = "Specifics",
                    Identifier = "Specifics"
                },
                new Lookup()
                {
                    Description = "Plate/Sheet No.",
                    Identifier = "Plate/Sheet No."
                }
            };
                this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
                this.PartList = new PurchaseBasketScrollCollectionViewModel();
            }

            // At runtime the listing starts open, whatever the design branch set.
            this.IsComponentListingOpen = true;

            // GetComponents calls Cleanup and AddRange on this list without a null check, so it
            // must exist before the first Refresh.
            if (MainComponentList == null)
                MainComponentList = new SpecialisedObservableCollection<ComponentSearchResponseViewModel>();
        }

        /// <summary>
        /// overridden method to Refresh data for the page.
        /// </summary>
        /// <param name="parameter">navigation paramater.</param>
        protected override void Refresh(object parameter)
        {
            // A null parameter leaves the page untouched. A non-dictionary parameter still starts
            // the loads, but with the vessel id and component id kept from the previous call.
            if (parameter != null)
            {
                _parameter = parameter as Dictionary<string, object>;
                if (_parameter != null)
                {
                    _vesselId = _parameter.ContainsKey("VesselId") ? Convert.ToString(_parameter["VesselId"]) : null;
                    // The Dictionary indexer throws when the key is absent, so a dictionary
                    // parameter is expected to carry this key. A value that is not a string gives
                    // null, and the first component is then selected.
                    _puchareBasketComponentId = _parameter["PurchaseBasketParameter"] as string;
                }
                // Both loads share one token from the base class, so cancelling it stops both.
                var token = GetCurrentCancellationToken();
                // The combined task is not awaited, so Refresh returns while both loads are still
                // running.
                Task.WhenAll(GetComponents(_vesselId, token), GetAdditonalColumnList(token));
                // GetPurchaseBasketComponent only rebuilds an existing PartList. The first
                // selection's parts therefore load only if this list exists by the time
                // GetComponents sets SelectedMainComponent. This list hooks DeleteSpares but not
                // OnCreateRequisition.
                if (PartList == null)
                {
                    PartList = new PurchaseBasketScrollCollectionViewModel(this.NavigationContext, _vesselId, true);
                    PartList.DeleteSpares += DeleteSelectedSpares;
                }
            }
        }

        /// <summary>
        /// overridden method for command state changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only raises the event if the command has been created already. Reading the property
            // here would create it just to notify.
            if (_mergePotentialMatchedItemsCommand != null)
            {
                MergePotentialMatchedItemsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the additional list of the columns
        /// </summary>
        /// <param name="token">cancellation token.</param>
        /// <returns>task.</returns>
        private async Task GetAdditonalColumnList(CancellationToken token)
        {
            // After the first build this method does nothing. Later refreshes keep the existing
            // columns, their check states and the currency read the first time.
            if (_isInitialPopupLoad)
            {
                Contracts.Custom.PlannedMaintenance.AccountCompanyInfo result = null;
                // Stays empty if the request is cancelled or returns null, so the cost columns
                // then read "Last Purchase Cost ()".
                string currencyName = "";
                // Only cancellation is caught. Any other exception leaves the method before the
                // columns are built and before the flag is cleared.
                try
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId, token);
                }
                catch (OperationCanceledException)
                {
                    //operation aborted
                }
                if (result != null)
                {
                    // CurrencyName is updated only on a result; otherwise it keeps its previous
                    // value.
                    CurrencyName = currencyName = result.CUR_ID;
                }
                // Descriptions carry the currency for display, while the two cost Identifiers keep
                // the literal "{0}". For example, CUR_ID "EUR" shows "Estimated Cost (EUR)" but
                // the Identifier stays "Estimated Cost ({0})", which is what
                // SetSelectedColumnsNumber matches on.
                List<Lookup> additionColumnList = new List<Lookup>()
                {
                    new Lookup()
                    {
                        Description = "Min Reorder Level",
                        Identifier = "Min Reorder Level"
                    },
                    new Lookup()
                    {
                        Description = string.Format("Last Purchase Cost ({0})", currencyName),
                        Identifier = "Last Purchase Cost ({0})"
                    },
                    new Lookup()
                    {
                        Description = string.Format("Estimated Cost ({0})", currencyName),
                        Identifier = "Estimated Cost ({0})"
                    },
                    new Lookup()
                    {
                        Description = "Specifics",
                        Identifier = "Specifics"
                    },
                    new Lookup()
                    {
                        Description = "Plate/Sheet No.",
                        Identifier = "Plate/Sheet No."
                    }
                };
                // Replacing the collection drops any earlier check states. The flags are not
                // recomputed until the dropdown command runs.
                this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(additionColumnList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
                // Cleared even after a cancelled request, so the columns are not rebuilt later
                // with the currency.
                _isInitialPopupLoad = false;
            }
        }

        /// <summary>
        /// Setting the selected columns number , to dispaly in the drop down header
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // Header count. For example, checking Specifics and Estimated Cost gives 2.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
                // Iterates a snapshot copy. Each item sets its flag to its own check state, so in
                // the example IsSpecificsVisible and IsEstimatedCostVisible become true and the
                // other three become false.
                foreach (MultiSelectDropdownItemViewModel<Lookup> item in AdditionalColumns.ToList())
                {
                    // Matches on Identifier rather than Description, so the currency text does not
                    // affect matching. An unknown identifier changes no flag.
                    switch (item.Entity.Identifier)
                    {
                        case "Min Reorder Level":
                            IsMinReorderLevelVisible = item.IsSelected;
                            break;
                        case "Last Purchase Cost ({0})":
                            IsLastPurchaseCostVisible = item.IsSelected;
                            break;
                        case "Estimated Cost ({0})":
                            IsEstimatedCostVisible = item.IsSelected;
                            break;
                        case "Specifics":
                            IsSpecificsVisible = item.IsSelected;
                            break;
                        case "Plate/Sheet No.":
                            IsPlateSheetVisible = item.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the components with spare parts.
        /// </summary>
        /// <param name="vesselId">vessel Id.</param>
        /// <param name="token">cancellation token.</param>       
        private async Task GetComponents(string vesselId, CancellationToken token)
        {
            // Stays null on cancellation, which leaves the list empty.
            List<Contracts.Custom.PlannedMaintenance.ComponentSearchResponse> result = null;
            // The old components are cleared from the list before the request is sent.
            MainComponentList.Cleanup();
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state ends even
            // on cancellation or an exception.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.GetComponentList(vesselId, token);
            }
            catch (OperationCanceledException)
            {
                //operation aborted
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves the list empty and SelectedMainComponent unchanged,
            // even though that item is no longer in the list.
            if (result != null && result.Any())
            {
                MainComponentList.AddRange(result.Select(x => new ComponentSearchResponseViewModel(x, this.NavigationContext)));
                // With a preselect id, the matching ComponentId is chosen. If nothing matches,
                // FirstOrDefault returns null and no parts load. Without an id, the first
                // component is chosen. For example, id "C2" against components C1 and C2 selects
                // C2, and the setter then loads C2's parts.
                SelectedMainComponent = !string.IsNullOrWhiteSpace(_puchareBasketComponentId) ? MainComponentList.FirstOrDefault(x => x.ComponentId == _puchareBasketComponentId) : MainComponentList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Get the purchase basket component by component.
        /// </summary>
        private void GetPurchaseBasketComponent()
        {
            // Does nothing until Refresh has created the first PartList or while nothing is
            // selected.
            if (PartList != null && SelectedMainComponent != null)
            {
                // The old list is cleaned up before it is replaced.
                PartList.Cleanup();
                PartList = null;
                PartList = new PurchaseBasketScrollCollectionViewModel(this.NavigationContext, _vesselId, true);
                // Both handlers are attached to each new list; OnCreateRequisition closes this
                // page once a requisition is created.
                PartList.DeleteSpares += DeleteSelectedSpares;
                PartList.OnCreateRequisition += Close;
                // Parts are requested for the selected component only, passed as a one-item list.
                PartList.GetPurchaseBasketSpareParts(new List<string> { SelectedMainComponent.ComponentId });
            }
        }

        /// <summary>
        /// Get the dummy component list
        /// </summary>
        private void GetDummyComponents()
        {
            this.MainComponentList.Add(
                new ComponentSearchResponseViewModel(
                    new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                    {
                        ComponentId = "Component1",
                        ComponentName = "Main Engine",
                        ComponentPosition = "ER",
                        ComponentClassCode = "LRS00017",
                        Model = "6S70MC6",
                        MakerName = "HYUNDAI HEAVY INDUSTRIES CO. Ltd",
                        IsCritical = true,
                        SerialNo = "AA2863",
                        Designer = "",
                        WarrantyDate = new DateTime(2020, 3, 10)
                    },
                    this.NavigationContext));
            this.MainComponentList.Add(
                new ComponentSearchResponseViewModel(
                    new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                    {
                        ComponentId = "Component2",
                        ComponentName = "Main Generator Set No.1",
                        ComponentPosition = "AE1",
                        ComponentClassCode = "LRS00017",
                        Model = "6S70MC6",
                        MakerName = "HYUNDAI HEAVY INDUSTRIES CO. Ltd",
                        SerialNo = "AA2863",
                        IsCritical = true,
                        Designer = "",
                        WarrantyDate = new DateTime(2025, 5, 7),
                    },
                    this.NavigationContext));
            this.MainComponentList.Add(
                new ComponentSearchResponseViewModel(
                    new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                    {
                        ComponentId = "Component3",
                        ComponentName = "Propeller",
                        ComponentPosition = "PR",
                        ComponentClassCode = "LRS00017",
                        Model = "6S70MC6",
                        MakerName = "HYUNDAI HEAVY INDUSTRIES CO. Ltd",
                        SerialNo = "AA2863",
                        IsCritical = true,
                        Designer = "",
                        WarrantyDate = new DateTime(2019, 10, 12),
                    },
                    this.NavigationContext));
        }

        /// <summary>
        /// Deletes a component
        /// </summary>
        /// <param name="componentId">Component Id.</param>
        private void DeleteComponent(string componentId)
        {
            DialogParameters dialogMessage = new DialogParameters()
            {
                Content = "Are you sure you want to delete the component?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (y) =>
                {
                    // The callback gets the dialog result as an object. Only a boxed true counts
                    // as confirmation; null or false does nothing.
                    if (object.Equals(y, true))
                    {
                        // A blank id is skipped without calling the service.
                        if (!string.IsNullOrWhiteSpace(componentId))
                        {
                            // The task is not awaited, so the dialog callback returns while the
                            // delete runs.
                            InvokeDeleteComponent(componentId);
                        }
                    }
                }
            };

            VMService.DialogService.Confirm(dialogMessage);
        }

        /// <summary>
        /// Method to determine if the component can be deleted based on the user's security permission.
        /// </summary>
        /// <param name="arg">command argument.</param>
        /// <returns>true if the component can be deleted.</returns>
        private bool CanDeleteComponent(string arg)
        {
            // The same permission key is checked whatever the argument is.
            return this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5889CB96-0BBF-4F50-B5E7-F21DDC21EB6C").Permission;
        }

        /// <summary>
        /// Removed selected spares.
        /// </summary>
        /// <param name="purchaseBasketIds">removes selected spares from purchase basket.</param>
        private void DeleteSelectedSpares(List<string> purchaseBasketIds)
        {
            InvokeDeleteSelectedSpares(purchaseBasketIds);
        }

        /// <summary>
        /// API call to delete selected spares.
        /// </summary>
        /// <param name="purchaseBasketIds"> array of purchase basket ids</param>
        private async Task InvokeDeleteSelectedSpares(List<string> purchaseBasketIds)
        {
            // Measured before the request. For example, with 5 parts, 5 selected and 5 ids the
            // value is true; with 2 ids it is false.
            bool isAllPartsSelectedForDelete = PartList != null && PartList.Count(x => x.IsSelected) == purchaseBasketIds.Count;
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = null;
            Contracts.Custom.PlannedMaintenance.DeletePurchaseBasketInventoryRequest request = new Contracts.Custom.PlannedMaintenance.DeletePurchaseBasketInventoryRequest()
            {
                VesselId = _vesselId,
                PtrIdMain = SelectedMainComponent != null ? SelectedMainComponent.ComponentId : null,
                PbtIds = purchaseBasketIds
            };

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselPMSService.DeletePurchaseBasketInventory(request, token);
            }
            catch (OperationCanceledException)
            {
                //Aborted
            }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing happens on cancellation or when OperationSuccess is false, and the user gets
            // no message.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Part(s) deleted sucessfully.");
                // Listeners registered with this token update the basket count.
                Messenger.Default.Send<bool>(true, "RefreshPurchaseBasketCountToken");

                //call after successful delete .
                if (isAllPartsSelectedForDelete)
                {
                    // If Refresh has never received a dictionary, _parameter is null and this call
                    // does nothing. PartList already exists, so Refresh reloads the components but
                    // keeps the list object it has.
                    Refresh(_parameter);
                }
                else
                {
                    // This branch dereferences PartList, which is non-null whenever
                    // isAllPartsSelectedForDelete is false, since that flag's check requires it.
                    PartList.Refresh();
                }
            }
        }

        /// <summary>
        /// API to delete Component.
        /// </summary>
        /// <param name="componentId">Component Id.</param>
        private async Task InvokeDeleteComponent(string componentId)
        {
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = null;

            AddIsBusy();
            try
            {
                // Deletes the basket entries for the whole component.
                result = await VMService.DataService.VesselPMSService.DeletePurchaseBasketByCompId(componentId, token);
            }
            catch (OperationCanceledException)
            {
                //Aborted
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Component deleted sucessfully.");
                // Reloads the components, which reselects according to _puchareBasketComponentId,
                // before the count message is sent.
                Refresh(_parameter);
                Messenger.Default.Send<bool>(true, "RefreshPurchaseBasketCountToken");
            }
        }

        /// <summary>
        /// determines whether merge purchase basket items command should be enabled or not.
        /// </summary>
        /// <returns>true if the merge can be launched.</returns>
        private bool CanMergePotentialMatchedItems()
        {
            // Needs both the permission and a selection. The SelectedMainComponent setter
            // re-raises CanExecute so the button follows the selection.
            return this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FB37CAC8-C9D0-4DB4-969C-7DF35F1AE42D").Permission
                   && this.SelectedMainComponent != null;
        }

        /// <summary>
        /// launches merge purchase basket items view.
        /// </summary>
        private void MergePotentialMatchedItems()
        {
            Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter pMSNavigationParameter = new Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter()
            {
                VesselId = this._vesselId,
                ComponentId = this.SelectedMainComponent != null ? this.SelectedMainComponent.ComponentId : null,
                OnPurchaseBasketItemsMerged = RefreshComponentsList

            };
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToMergePurchaseBasketItemView(this.NavigationContext, pMSNavigationParameter);
        }

        /// <summary>
        /// refreshes Components list.
        /// </summary>
        /// <param name="componentId">component Id to select.</param>
        private void RefreshComponentsList(string componentId)
        {
            _puchareBasketComponentId = componentId;
            // Default gives CancellationToken.None, so this reload cannot be cancelled. The
            // returned task is not awaited.
            GetComponents(_vesselId, default);
        }

        /// <summary>
        /// Free up resources held by this view model.
        /// </summary>
        public override void Cleanup()
        {
            // Each member is checked for null because Cleanup may find parts never loaded.
            if (MainComponentList != null)
            {
                MainComponentList.Cleanup();
                MainComponentList = null;
            }
            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }

            if (_additionalColumnCheckUnchecked != null)
            {
                // Dropping the cached command means the next property read creates a new one.
                _additionalColumnCheckUnchecked = null;
            }
            if (AdditionalColumns != null)
            {
                AdditionalColumns.Cleanup();
                AdditionalColumns = null;
            }

            // The selection is cleared before PartList, so the setter's reload sees a null
            // selection and does not build a new list during teardown.
            if (SelectedMainComponent != null)
            {
                SelectedMainComponent.Cleanup();
                SelectedMainComponent = null;
            }
            if (PartList != null)
            {
                // Removing a handler that was never added is a no-op. That covers the list created
                // by Refresh, which has no OnCreateRequisition handler.
                PartList.OnCreateRequisition -= Close;
                PartList.DeleteSpares -= DeleteSelectedSpares;
                PartList.Cleanup();
                PartList = null;
            }
            // The base cleanup runs last, after this class has released its own members.
            base.Cleanup();
        }
    }
}
