/*
 * Hosts the landing basket dialog. It reads the navigation parameter, builds a details tab and a
 * logs tab, and loads the vessel header. Its two commands validate every basket row, turn the
 * selected rows into landing form items and send them through the MVVM Light messenger. The token
 * is tied to the parent id, and the dialog then closes. The details tab is held in a field, so
 * validation, the command predicates and the mapping all read the same row list. It calls back
 * into this class to refresh commands and to report tab selection. RefreshAsync must run first:
 * until then the details tab is null and neither command can execute.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public class LandingBasketDialogViewModel : BaseNavigationViewModel
    {
        #region :: Declaration ::

        /// <summary>
        /// Taken from the navigation parameter and passed to the logs tab and the vessel header; it
        /// stays null if no parameter of the expected type has arrived.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Prefix of both messenger tokens; when null, C# concatenation yields just the suffix,
        /// e.g. "AddItemsFromBasket".
        /// </summary>
        private string _parentId;
        private LandingBasketNavigationParameter _navigationParameter;

        #region Navigation Tabs
        /// <summary>
        /// Kept apart from Items so Validate, the Can methods and TransformSelectedItems can reach
        /// LandingItems directly; it is null before RefreshAsync and after Cleanup, and each of
        /// those checks for that.
        /// </summary>
        private LandingBasketDetailsTabViewModel _detailsTab;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Read-only to the view; only ExtractNavigationParameters sets it.
        /// </summary>
        private bool _createLandingFormFlag;
        public bool CreateLandingFormFlag
        {
            get { return _createLandingFormFlag; }
        }

        /// <summary>
        /// Starts true because the details tab is the first tab; OnDetailsTabSelected updates it
        /// when the tab reports a selection change.
        /// </summary>
        private bool _isDetailsTabSelected = true;
        public bool IsDetailsTabSelected
        {
            get { return _isDetailsTabSelected; }
        }


        #endregion  
        
        #region :: Commands  ::

        private RelayCommand _addToLandingFormCommand;
        public RelayCommand AddToLandingFormCommand
        {
            get
            {
                // Created on first access; CanAddToLandingForm is only re-queried when
                // RaiseCommandChanges runs.
                return this._addToLandingFormCommand ?? (this._addToLandingFormCommand = new RelayCommand(this.AddToLandingForm, this.CanAddToLandingForm));
            }
        }

        private RelayCommand _createLandingFormCommand;
        public RelayCommand CreateLandingFormCommand
        {
            get
            {
                return this._createLandingFormCommand ?? (this._createLandingFormCommand = new RelayCommand(this.CreateLandingForm, this.CanCreateLandingForm));
            }
        }

        #endregion  

        #endregion


        #region :: Constructor ::
        public LandingBasketDialogViewModel() : base("Landing Basket", "Landing Basket")
        {
            if (base.IsInDesignMode)
            {
                return;
            }
        }
        #endregion


        #region :: Functions ::
        /// <summary>
        /// Each call rebuilds both tabs and the tab collection from the current parameter.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            try
            {
                // Must run before the tabs are built, since they take _navigationParameter and
                // _vesselId.
                this.ExtractNavigationParameters(parameter);

                // The details tab comes first, so it is selected and loads the basket items; the
                // logs tab loads the vessel's audit logs when it is chosen.
                this._detailsTab = new LandingBasketDetailsTabViewModel(this.NavigationContext, this._navigationParameter, this.RaiseCommandChanges, this.OnDetailsTabSelected);
                this.Items = new TabCollectionViewModel(this.NavigationContext, this._detailsTab, new LandingBasketLogsTabViewModel(this.NavigationContext, this._vesselId));

                // The header loads after the tabs exist, so the tabs are in place even if the
                // header load fails.
                await this.GetVesselHeaderDetail();
            }
            catch (Exception exception)
            {
               
            }
            finally
            {
                // The finally runs even when the catch has swallowed an error, so the view still
                // gets current flags and command states.
                this.RefreshStateProperties();
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Tells the view the dialog's state flags again.
        /// </summary>
        private void RefreshStateProperties()
        {
            this.RaisePropertyChanged(() => this.CreateLandingFormFlag);
            this.RaisePropertyChanged(() => this.IsDetailsTabSelected);
        }

        public override void RaiseCommandChanges()
        {
            // The getters create the commands if needed, so each command's CanExecute is
            // re-queried here.
            if (AddToLandingFormCommand != null) AddToLandingFormCommand.RaiseCanExecuteChanged();
            if (CreateLandingFormCommand != null) CreateLandingFormCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // An empty or missing row list gives true. The && short-circuits: with rows A valid, B
            // invalid, C, C.Validate() is never called.
            bool validate = true;
            if (this._detailsTab != null && this._detailsTab.LandingItems != null
                && this._detailsTab.LandingItems.Any())
            {
                foreach (var item in this._detailsTab.LandingItems)
                {
                    validate = validate && item.Validate();
                }
            }
            return validate;
        }

        private void ExtractNavigationParameters(object parameter)
        {
            // The as cast yields null for any other type, and the fields then keep the values from
            // an earlier call.
            this._navigationParameter = parameter as LandingBasketNavigationParameter;
            if (this._navigationParameter != null)
            {
                this._vesselId = this._navigationParameter.VesselId;
                this._parentId = this._navigationParameter.ParentId;
                this._createLandingFormFlag = this._navigationParameter.CreateLandingFormFlag;
                this.RaisePropertyChanged(() => this.CreateLandingFormFlag);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // Created once and reused on later refreshes; only the vessel id changes before each
            // reload.
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = this._vesselId;
            // The busy counter is raised for the header load and lowered after it completes.
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        private void OnDetailsTabSelected()
        {
            // Passed to the details tab as a callback; it copies the tab's IsSelected and is false
            // when the tab is gone.
            this._isDetailsTabSelected = this._detailsTab != null ? this._detailsTab.IsSelected : false;
            this.RaisePropertyChanged(() => this.IsDetailsTabSelected);
        }

        /// <summary>
        /// Enabled when any row is selected or dirty, a looser test than TransformSelectedItems,
        /// which takes the selected rows only.
        /// </summary>
        private bool CanAddToLandingForm()
        {
            return this._detailsTab != null && this._detailsTab.LandingItems != null
                && this._detailsTab.LandingItems.Any(x => x.IsSelected || x.IsDirty);
        }

        private void AddToLandingForm()
        {
            // If any row fails validation, nothing is sent and the dialog stays open.
            if (this.Validate())
            {
                List<LandingFormItemDetail> landingFormItems = TransformSelectedItems();
                // The message token is the parent id plus a fixed suffix, so only the receiver
                // registered for this parent gets it. The list can be null when no row is
                // selected.
                Messenger.Default.Send<List<LandingFormItemDetail>>(landingFormItems, this._parentId + "AddItemsFromBasket");
                // MVVM Light's Send invokes registered receivers synchronously, so they have
                // handled the list before the dialog closes.
                this.CloseAfterSave();
            }
        }

        private bool CanCreateLandingForm()
        {
            // Same test as CanAddToLandingForm, so both commands are enabled and disabled
            // together.
            return this._detailsTab != null && this._detailsTab.LandingItems != null
                && this._detailsTab.LandingItems.Any(x => x.IsSelected || x.IsDirty);
        }

        private void CreateLandingForm()
        {
            if (this.Validate())
            {
                List<LandingFormItemDetail> landingFormItems = TransformSelectedItems();
                // Uses a different suffix from AddToLandingForm, so a separate receiver registered
                // for the same parent handles it.
                Messenger.Default.Send<List<LandingFormItemDetail>>(landingFormItems, this._parentId + "CreateLandingFormToken");
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no items or none is selected; receivers
        /// must allow for null. A selected row is carried whether or not it was edited.
        /// </summary>
        private List<LandingFormItemDetail> TransformSelectedItems()
        {
            // The Where is deferred and is evaluated again by Any and by the foreach.
            IEnumerable<LandingBasketItemResponseViewModel> selectedLandingItems = this._detailsTab != null && this._detailsTab.LandingItems != null
                && this._detailsTab.LandingItems.Any() ? this._detailsTab.LandingItems
                .Where(x => x.IsSelected) : null;
            List<LandingFormItemDetail> landingFormItems = null;
            if (selectedLandingItems != null && selectedLandingItems.Any())
            {
                landingFormItems = new List<LandingFormItemDetail>();
                foreach (var item in selectedLandingItems)
                {
                    // PtrId takes LandingComponentId for Direct sources and ComponentId otherwise.
                    // MlaIdLandingReason and LandingReason prefer the reason the user picked and
                    // fall back to the stored one. MlaIdLandingBasketReason always keeps the
                    // stored reason.
                    LandingFormItemDetail landingFormItem = new LandingFormItemDetail
                    {
                        VesId = item.VesId,
                        VivId = item.VivId,
                        ItemName = item.ItemName,
                        MakerReferenceNumber = item.MakerReferenceNumber,
                        DrawingPosition = item.DrawingPosition,
                        MeasurementUnit = item.MeasurementUnit,
                        IsDangerousGoods = item.IsDangerousGood,
                        ComponentName = item.ComponentName,
                        PtrId = item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Direct) ? item.LandingComponentId : item.ComponentId,
                        PgrId = item.PgrId,
                        CoyId = item.CoyId,
                        OrderNumber = item.OrderNumber,
                        OrderLineId = item.OrderLineId,
                        SupplierName = item.SupplierName,
                        ReceivedDate = item.ReceivedDate,
                        PilId = item.PilId,
                        Location = item.Location,
                        LocationId = item.LocationId,
                        Condition = item.Condition,
                        ConditionId = item.ConditionId,
                        AvailableStock = item.AvailableStock,
                        LandingQuantity = item.LandingQuantity,
                        PackageNumber = item.PackageNumber,
                        MlaIdLandingReason = item.SelectedLandingReason != null ? item.SelectedLandingReason.AttributeId : item.MlaIdReason,
                        LandingReason = item.SelectedLandingReason != null ? item.SelectedLandingReason.AttributeName : item.LandingReason,
                        ReturnBackToVessel = item.IsReceiveApplicable,
                        MlaIdSource = item.MlaIdLandingItemSource,
                        SsnId = item.SsnId,
                        SerialNumber = item.SerialNumber,
                        MlaIdLandingBasketReason = item.MlaIdReason,
                        LandingBasketSourceId = item.LandingBasketSourceId,
                        MlaIdLandingBasketSource = item.MlaIdLandingBasketSource,
                        ComponentClassCode = item.ComponentClassCode,
                        ComponentMaker = item.ComponentMaker,
                        ComponentModel = item.ComponentModel,
                        ComponentPosition = item.ComponentPosition,
                        ComponentWarrantyDate = item.ComponentWarrantyDate,
                        IsComponentActive = item.IsComponentActive,
                        PlateSheetNumber = item.PlateSheetNumber,
                        SupplierId = item.SupplierId,
                    };

                    // LoadList, AddItemFromSupply and VesselOrderForm take VivId as SourceId;
                    // ShipSure takes SsnId. All four are described as VesselOrderForm with
                    // ItemType "Spares".
                    if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.LoadList))
                    {
                        landingFormItem.SourceId = item.VivId;
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.VesselOrderForm);
                        landingFormItem.ItemType = "Spares";
                    }
                    else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.ShipSure))
                    {
                        landingFormItem.SourceId = item.SsnId;
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.VesselOrderForm);
                        landingFormItem.ItemType = "Spares";
                    }
                    else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.AddItemFromSupply))
                    {
                        landingFormItem.SourceId = item.VivId;
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.VesselOrderForm);
                        landingFormItem.ItemType = "Spares";
                    }
                    else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.VesselOrderForm))
                    {
                        landingFormItem.SourceId = item.VivId;
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.VesselOrderForm);
                        landingFormItem.ItemType = "Spares";
                    }
                    else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.Direct))
                    {
                        // Direct rows point at their landing component and are typed "Component".
                        landingFormItem.SourceId = item.LandingComponentId;
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.Direct);
                        landingFormItem.ItemType = "Component";
                    }
                    else if (item.MlaIdLandingItemSource == EnumsHelper.GetKeyValue(LandingItemSource.AddItemFromSuggestion))
                    {
                        // Suggestion rows get no SourceId and use the source description as their
                        // item type too. Sources matched by no branch keep SourceId,
                        // SourceDescription and ItemType unset.
                        landingFormItem.SourceDescription = EnumsHelper.GetDescription(LandingItemSource.AddItemFromSuggestion);
                        landingFormItem.ItemType = EnumsHelper.GetDescription(LandingItemSource.AddItemFromSuggestion);
                    }

                    landingFormItems.Add(landingFormItem);
                }
            }
            return landingFormItems;
        }

        #endregion


        #region :: Cleanup ::

        public override void Cleanup()
        {

            // The fields are nulled after cleanup, so a later command query finds no rows and
            // disables both commands.
            if (this._detailsTab != null)
            {
                this._detailsTab.Cleanup();
                this._detailsTab = null;
            }

            if (this._items != null)
            {
                this._items.Cleanup();
                this._items = null;
            }
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            this._navigationParameter = null;
            // Dropping the commands means the getters would build new ones if the view asked
            // again.
            this._addToLandingFormCommand = null;
            this._createLandingFormCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
