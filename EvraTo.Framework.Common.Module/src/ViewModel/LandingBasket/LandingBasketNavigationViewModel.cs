/*
 * Drives a landing basket screen: it reads a navigation parameter, loads a vessel header, and
 * lists the vessel's basket items so the user can pick some for a landing form. RefreshAsync runs
 * three steps in order: copy the parameter into fields, await the vessel header lookup, then
 * rebuild the item collection from the vessel id and landing form type id. The add and create
 * commands are enabled while any item is selected or dirty. Each one validates the items, copies
 * the selected items into LandingFormItemDetail objects, and sends them through the default
 * Messenger under a token built from the parent id. It then closes the view. Cleanup releases the
 * header, the items and the commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    /// <summary>
    /// Landing Basket Navigation View Model class.
    /// </summary>
    public partial class LandingBasketNavigationViewModel : BaseNavigationViewModel
    {
        #region Private members

        /// <summary>
        /// Vessel id taken from the navigation parameter. It is used for the header lookup, the
        /// basket request and vessel navigation, and when it is blank the header lookup and
        /// navigation are both skipped.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Parent id from the navigation parameter, used as the prefix of both Messenger tokens so
        /// the message goes to the receiver registered for that parent.
        /// </summary>
        private string _parentId;
        private List<string> _addedVivIds;
        private List<string> _addedSerialNumbers;
        private List<string> _addedDamagedGoodsOrderLines;
        private List<string> _addedIncorrectItemOrderLines;
        private List<string> _addedComponents;
        /// <summary>
        /// Sent with the vessel id in the basket request, so it decides which basket items are
        /// loaded.
        /// </summary>
        private string _landingFormTypeId;

        private VesselPreviewViewModel _vesselHeaderDetail;
        private LandingBasketItemEditableCollection _landingItems;
        /// <summary>
        /// Set only while the navigation parameter is extracted; the read-only property exposes it,
        /// so the change notification is raised by hand there.
        /// </summary>
        private bool _createLandingFormFlag;
        private RelayCommand _addToLandingFormCommand;
        private RelayCommand _createLandingFormCommand;
        private RelayCommand _navigateVesselCommand;

        #endregion Private members

        #region Public / Internal members

        /// <summary>
        /// Gets or sets the Vessel Header Detail to facilitate the get/set of VesselHeaderDetail.
        /// </summary>
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // MvvmLight Set raises PropertyChanged only when the new value differs from the stored
            // one.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the Landing Items to facilitate the get/set of LandingItems .
        /// </summary>
        public LandingBasketItemEditableCollection LandingItems
        {
            get { return _landingItems; }
            set { Set(() => LandingItems, ref _landingItems, value); }
        }

        /// <summary>
        /// Gets the Create Landing Form flag.
        /// </summary>
        public bool CreateLandingFormFlag => _createLandingFormFlag;

        /// <summary>
        /// Gets the Add To Landing Form command.
        /// </summary>
        public RelayCommand AddToLandingFormCommand
        {
            // The command is created on first access. CanExecute is re-evaluated only when
            // RaiseCommandChanges runs, and the item collection triggers that through its
            // ExternalChange hook.
            get { return _addToLandingFormCommand ?? (_addToLandingFormCommand = new RelayCommand(AddToLandingForm, CanAddToLandingForm)); }
        }

        /// <summary>
        /// Gets the Create Landing Form command.
        /// </summary>
        public RelayCommand CreateLandingFormCommand
        {
            get { return _createLandingFormCommand ?? (_createLandingFormCommand = new RelayCommand(CreateLandingForm, CanCreateLandingForm)); }
        }

        /// <summary>
        /// Gets the Navigate Vessel command.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            // No CanExecute predicate is given, so the command is always enabled; NavigateVessel
            // checks itself for a blank vessel id.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        /// <summary>
        /// Landing Basket Navigation View Model constructor
        /// </summary>
        public LandingBasketNavigationViewModel()
            : base("Landing Basket", "Landing Basket")
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// Refreshes the data in the view model.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>The task to await.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because the header lookup and the item request read _vesselId and
            // _landingFormTypeId. If the parameter is not a LandingBasketNavigationParameter, the
            // fields keep their earlier values, which are null on the first refresh.
            ExtractNavigationParameters(parameter);

            // Awaited so the header is in place before the item collection is rebuilt.
            await GetVesselHeaderDetail();

            InitialiseLandingItems();
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getters create the commands when they are missing, so this also rebuilds them
            // after Cleanup has set them to null.
            AddToLandingFormCommand?.RaiseCanExecuteChanged();
            CreateLandingFormCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validate child entities.
        /// </summary>
        /// <returns>True or False</returns>
        public override bool Validate()
        {
            bool isValid = true;

            // An empty or null item collection is valid, so the method returns true.
            if (LandingItems != null && LandingItems.Any())
            {
                foreach (LandingBasketItemResponseViewModel landingItem in LandingItems)
                {
                    // The && short-circuits: once one item fails, Validate is not called on the
                    // items after it, and the result stays false.
                    isValid = isValid && landingItem.Validate();
                }
            }

            return isValid;
        }

        #endregion Public / Internal members

        #region Private methods

        /// <summary>
        /// Loads the basket items of the vessel for the landing form type the view was opened with.
        /// </summary>
        private void InitialiseLandingItems()
        {
            // The previous collection is cleaned up before a new one replaces it, because every
            // refresh builds a fresh collection.
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
            }

            // The request carries the vessel id and landing form type id that were extracted from
            // the navigation parameter.
            LandingItems = new LandingBasketItemEditableCollection(NavigationContext, new EvraTo.Contracts.Custom.LandingBasket.LandingBasketRequest { VesselId = _vesselId, LandingFormTypeId = _landingFormTypeId });
            // The hook is set before Refresh, so every change the collection reports re-evaluates
            // whether the add and create commands are enabled.
            LandingItems.ExternalChange = RaiseCommandChanges;
            LandingItems.Refresh();
        }

        /// <summary>
        /// Extract the navigation parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractNavigationParameters(object parameter)
        {
            // The as cast gives null for any other type, and then none of the fields change.
            LandingBasketNavigationParameter navigationParameter = parameter as LandingBasketNavigationParameter;

            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _parentId = navigationParameter.ParentId;
                _addedVivIds = navigationParameter.AddedVivIds;
                _addedSerialNumbers = navigationParameter.AddedSerialNumbers;
                _addedDamagedGoodsOrderLines = navigationParameter.AddedDamagedGoodsOrderLines;
                _addedIncorrectItemOrderLines = navigationParameter.AddedIncorrectItemOrderLines;
                _addedComponents = navigationParameter.AddedComponents;
                _createLandingFormFlag = navigationParameter.CreateLandingFormFlag;
                _landingFormTypeId = navigationParameter.LandingFormTypeId;
                
                // Needed because CreateLandingFormFlag has no setter that would raise the
                // notification through Set.
                RaisePropertyChanged(() => CreateLandingFormFlag);
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <returns>
        /// The task to await
        /// </returns>
        private async Task GetVesselHeaderDetail()
        {
            AddIsBusy();

            // Swaps the current cancellation token for a fresh one, and that token is passed to
            // the service call below.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Stays null when the vessel id is blank or the call is cancelled, which leads to the
            // empty preview further down.
            VesselPreview vesselDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The vessel header is fetched only for a non-blank vessel id.
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so each AddIsBusy is matched even when the call throws.
                // Cancellation is swallowed above, while other exceptions still propagate after
                // this line.
                RemoveIsBusy();
            }

            // VesselHeaderDetail always ends up non-null: it is built from the loaded data when
            // there is some, and otherwise it is an empty preview bound to the same navigation
            // context.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Navigates to vessel.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Hands the vessel id to the vessel module's navigation service.
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// Determines whether this instance can add to landing form.
        /// </summary>
        private bool CanAddToLandingForm()
        {
            // True when at least one item is selected or has unsaved edits; a null collection
            // disables the command.
            return LandingItems != null && LandingItems.Any(x => x.IsSelected || x.IsDirty);
        }

        /// <summary>
        /// Adds to landing form.
        /// </summary>
        private void AddToLandingForm()
        {
            // When validation fails, nothing is sent and the view stays open so the user can
            // correct the items.
            if (Validate())
            {
                List<LandingFormItemDetail> landingItems = TransformSelectedItems();

                // The token is the parent id followed by a fixed suffix; for example, parent id
                // "P1" gives "P1AddItemsFromBasket". Only receivers registered under that exact
                // token get the list.
                Messenger.Default.Send(landingItems, $"{_parentId}AddItemsFromBasket");
                // Runs after the send, so the parent has the items before this view closes.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Determines whether this instance can create landing form.
        /// </summary>
        private bool CanCreateLandingForm()
        {
            // Uses the same condition as the add command, so the two commands are always enabled
            // together.
            return LandingItems != null && LandingItems.Any(x => x.IsSelected || x.IsDirty);
        }

        /// <summary>
        /// Creates the landing form.
        /// </summary>
        private void CreateLandingForm()
        {
            if (Validate())
            {
                List<LandingFormItemDetail> landingItems = TransformSelectedItems();

                // The "CreateLandingFormToken" suffix lets the parent tell a create request apart
                // from an add request, even though both carry the same kind of list.
                Messenger.Default.Send(landingItems, $"{_parentId}CreateLandingFormToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Transforms the selected items.
        /// </summary>
        private List<LandingFormItemDetail> TransformSelectedItems()
        {
            // Every selected item is carried to the landing form, whether or not it was edited.
            // An edited item that is not selected stays in the basket.
            var selectedItems = LandingItems.Where(x => x.IsSelected);

            // Stays null when nothing is selected, and the list is only allocated once at least
            // one selected item exists.
            List<LandingFormItemDetail> landingItems = null;

            if (selectedItems != null && selectedItems.Any())
            {
                landingItems = new List<LandingFormItemDetail>();
                foreach (LandingBasketItemResponseViewModel selectedItem in selectedItems)
                {
                    // PtrId takes LandingComponentId for component-sourced items and ComponentId
                    // for all others. Both reason fields prefer the reason the user picked
                    // (SelectedLandingReason) and fall back to the item's original reason when
                    // none was picked. MlaIdLandingBasketReason always keeps the original reason
                    // id.
                    var landingItem = new LandingFormItemDetail
                                          {
                                              VesId = selectedItem.VesId,
                                              VivId = selectedItem.VivId,
                                              ItemName = selectedItem.ItemName,
                                              MakerReferenceNumber = selectedItem.MakerReferenceNumber,
                                              DrawingPosition = selectedItem.DrawingPosition,
                                              MeasurementUnit = selectedItem.MeasurementUnit,
                                              IsDangerousGoods = selectedItem.IsDangerousGood,
                                              ComponentName = selectedItem.ComponentName,
                                              PtrId = selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Component) ? selectedItem.LandingComponentId : selectedItem.ComponentId,
                                              PgrId = selectedItem.PgrId,
                                              CoyId = selectedItem.CoyId,
                                              OrderNumber = selectedItem.OrderNumber,
                                              OrderLineId = selectedItem.OrderLineId,
                                              SupplierName = selectedItem.SupplierName,
                                              ReceivedDate = selectedItem.ReceivedDate,
                                              PilId = selectedItem.PilId,
                                              Location = selectedItem.Location,
                                              LocationId = selectedItem.LocationId,
                                              Condition = selectedItem.Condition,
                                              ConditionId = selectedItem.ConditionId,
                                              AvailableStock = selectedItem.AvailableStock,
                                              LandingQuantity = selectedItem.LandingQuantity,
                                              PackageNumber = selectedItem.PackageNumber,
                                              MlaIdLandingReason = selectedItem.SelectedLandingReason != null ? selectedItem.SelectedLandingReason.AttributeId : selectedItem.MlaIdReason,
                                              LandingReason = selectedItem.SelectedLandingReason != null ? selectedItem.SelectedLandingReason.AttributeName : selectedItem.LandingReason,
                                                                                            ReturnBackToVessel = selectedItem.IsReceiveApplicable,
                                                                                            MlaIdSource = selectedItem.MlaIdLandingItemSource,
                                                                                            SsnId = selectedItem.SsnId,
                                                                                            SerialNumber = selectedItem.SerialNumber,
                                                                                            MlaIdLandingBasketReason = selectedItem.MlaIdReason,
                                                                                            LandingBasketSourceId = selectedItem.LandingBasketSourceId,
                                                                                            MlaIdLandingBasketSource = selectedItem.MlaIdLandingBasketSource,
                                                                                            ComponentClassCode = selectedItem.ComponentClassCode,
                                                                                            ComponentMaker = selectedItem.ComponentMaker,
                                                                                            ComponentModel = selectedItem.ComponentModel,
                                                                                            ComponentPosition = selectedItem.ComponentPosition,
                                                                                            ComponentWarrantyDate = selectedItem.ComponentWarrantyDate,
                                                                                            IsComponentActive = selectedItem.IsComponentActive,
                                                                                            PlateSheetNumber = selectedItem.PlateSheetNumber,
                                          };

                    // The source key picks SourceId, SourceDescription and ItemType. Damaged
                    // goods, non-contractual and rejected items use VivId with the rejected-item
                    // description and "Spares". By-request items also get the rejected-item
                    // description and "Spares", but take SsnId as their source id.
                    if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.DamagedGoods))
                    {
                        landingItem.SourceId = selectedItem.VivId;
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.RejectedItem);
                        landingItem.ItemType = "Spares";
                    }
                    else if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.ByRequest))
                    {
                        landingItem.SourceId = selectedItem.SsnId;
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.RejectedItem);
                        landingItem.ItemType = "Spares";
                    }
                    else if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.NonContractualItem))
                    {
                        landingItem.SourceId = selectedItem.VivId;
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.RejectedItem);
                        landingItem.ItemType = "Spares";
                    }
                    else if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.RejectedItem))
                    {
                        landingItem.SourceId = selectedItem.VivId;
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.RejectedItem);
                        landingItem.ItemType = "Spares";
                    }
                    else if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Component))
                    {
                        // Component items use the landing component id and the item type
                        // "Component".
                        landingItem.SourceId = selectedItem.LandingComponentId;
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Component);
                        landingItem.ItemType = "Component";
                    }
                    else if (selectedItem.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.OrderLine))
                    {
                        // Order line items get a description and item type but no SourceId. A
                        // source matching none of these branches gets none of the three values.
                        landingItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.OrderLine);
                        landingItem.ItemType = EnumsHelper.GetDescription(LandingItemSource.OrderLine);
                    }

                    // The item is added whichever branch ran, so each selected item appears in the
                    // list exactly once and in the collection's order.
                    landingItems.Add(landingItem);
                }
            }

            // The result is null when no item is selected and otherwise holds one entry per
            // selected item.
            return landingItems;
        }

        #endregion Private methods
        #region IDisposable Support

        /// <summary>
        /// Cleanup before dispose.
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model is cleaned up before its field is cleared, so a later access
            // finds null rather than a stale child.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            // Only the cached commands are dropped here; their getters create new ones if the view
            // model is used again.
            _addToLandingFormCommand = null;
            _createLandingFormCommand = null;
            _navigateVesselCommand = null;

            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
        #endregion IDisposable Support
    }
}
