/*
 * Backs a dialog for adding one spare part to the purchase basket: the navigation parameter
 * supplies the part, the user enters an order quantity and remark, and the save sends that single
 * part and closes the dialog. Refresh unpacks the parameter and starts loading measurement units
 * so the part's unit code can be shown by its description. Editing either field marks the dialog
 * dirty, which enables the add command, and validation runs when the command executes. The unit
 * load and the save both go through the base's current cancellation token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.AddToPurchaseBasket;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket
{
    public class SpareDetailsAddToPurchaseDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Wraps the part passed in; on save its Remark and RequestedQuantity are overwritten from
        /// the dialog fields and its Entity is sent.
        /// </summary>
        private SearchSparePartResponseViewModel _spare;
        private int? _orderQuantity;
        private string _selectedUnit;
        private string _remark;

        private RelayCommand _addToPurchaseBasketCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Registers the validation rules first; in design mode it then fills sample data for the
        /// designer.
        /// </summary>
        public SpareDetailsAddToPurchaseDialogViewModel() : base("Add To Purchase Basket", "Add To Purchase Basket", null)
        {
            CreateValidations();
            if (IsInDesignMode)
            {
                Spare = new SearchSparePartResponseViewModel(new SearchSparePartResponse()
                {
                    VesselInventoryName = "General Part",
                    MakerReferenceNumber = "123554 56460",
                    DrawingPosition = "Deck",
                    RemainingOnBoard = 23,
                    MeasurementUnit = "Pieces"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                Remark = "Quantity entered.";
                OrderQuantity = 10;
            }
        }

        #endregion

        #region Base class methods overrided

        /// <summary>
        /// The unit lookup is started without awaiting, so Refresh returns before SelectedUnit is
        /// set.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            Task task = GetMeasurementUnits();
        }

        public override void RaiseCommandChanges()
        {
            if (AddToPurchaseBasketCommand != null)
                AddToPurchaseBasketCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion

        #region Override Methods

        private void CreateValidations()
        {
            // Null gives the blank message and values below 1 give the greater-than-zero message;
            // for example 0 fails, while 10 returns an empty string, which means valid.
            AddPropertyValidation(() => OrderQuantity, () =>
            {
                return OrderQuantity != null
                                    ? ((OrderQuantity < 1) ? "Order qty should be greater than zero." : string.Empty)
                                    : "Order qty cannot be blank.";
            });

            // A remark made only of whitespace counts as blank.
            AddPropertyValidation(() => Remark, () => (string.IsNullOrWhiteSpace(Remark) ? "Remarks cannot be blank." : string.Empty));
        }

        #endregion

        #region Events

        private bool CanAddToPurchaseBasket()
        {
            // Any change of quantity or remark sets the dirty flag, so the button enables on the
            // first edit even while the values are invalid; Validate in AddToPurchaseBasket stops
            // the save in that case.
            return IsDirty;
        }

        private void AddToPurchaseBasket()
        {
            if (Validate() && Spare != null)
            {
                Task task = AddToPurchaseBasketAsync();
            }
        }

        private async Task AddToPurchaseBasketAsync()
        {
            if (Spare == null)
                return;

            // Copies the dialog values onto the wrapped part before its Entity is taken, so the
            // request carries them.
            _spare.Remark = Remark;
            _spare.RequestedQuantity = OrderQuantity;

            AddIsBusy();
            List<SearchSparePartResponse> sparesList = new List<SearchSparePartResponse>();
            UpdateResponse<bool> response = null;
            var token = ReleaseAndCreateCancellationToken();
            sparesList.Add(_spare.Entity);
            // The request holds just this one part; VesselId comes from the part's own VesId.
            var request = new SparePurchaseBasketRequest()
            {
                VesselId = sparesList.Select(x => x.VesId).FirstOrDefault(),
                MlaIdSource = EnumsHelper.GetKeyValue<PurchaseBasketSource>(PurchaseBasketSource.PreventiveMaintenance),
                SpareParts = sparesList
            };
            try
            {
                // The second argument is true here, while the forecast list's basket save passes
                // false.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveSparePurchaseBasket(request, true, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the save was cancelled and the dialog stays open; on success
            // the basket count refresh is broadcast and the dialog closes.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Spares added to Purchase Basket successfully.");
                Messenger.Default.Send(true, "RefreshPurchaseBasketCountToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Looks up the unit whose Identifier equals the part's MeasurementUnit and shows its
        /// Description; SelectedUnit becomes null when none matches, and stays unchanged when the
        /// list is empty, the load was cancelled or no part is set.
        /// </summary>
        private async Task GetMeasurementUnits()
        {
            AddIsBusy();
            var token = ReleaseAndCreateCancellationToken();
            List<Lookup> unitList = null;
            try
            {
                unitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (unitList != null && unitList.Any() && Spare != null)
            {
                SelectedUnit = unitList.FirstOrDefault(unit => unit.Identifier == Spare.MeasurementUnit)?.Description;
            }
        }

        /// <summary>
        /// Releases the current token before creating the new one; because the unit load and the
        /// save both use this, starting one replaces the token held for the other.
        /// </summary>
        private System.Threading.CancellationToken ReleaseAndCreateCancellationToken()
        {
            ReleaseCurrentCancelationToken();
            return CreateCurrentCancelationToken();
        }

        /// <summary>
        /// A parameter of any other type leaves Spare unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is SearchSparePartResponse)
            {
                var spare = parameter as SearchSparePartResponse;
                Spare = new SearchSparePartResponseViewModel(spare, NavigationContext);
            }
        }

        /// <summary>
        /// Set calls this only when the value actually changed, so assigning the same quantity
        /// again does not mark the dialog dirty.
        /// </summary>
        private void OnOrderQuantityChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void OnRemarkChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        #endregion

        #region Properties

        public SearchSparePartResponseViewModel Spare
        {
            get
            {
                return _spare;
            }
            set
            {
                Set(() => Spare, ref _spare, value);
            }
        }

        public int? OrderQuantity
        {
            get
            {
                return _orderQuantity;
            }
            set
            {
                if (Set(() => OrderQuantity, ref _orderQuantity, value))
                {
                    OnOrderQuantityChanged();
                }
            }
        }

        public string SelectedUnit
        {
            get
            {
                return _selectedUnit;
            }
            set
            {
                Set(() => SelectedUnit, ref _selectedUnit, value);
            }
        }

        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                if (Set(() => Remark, ref _remark, value))
                {
                    OnRemarkChanged();
                }
            }
        }

        #endregion

        #region Commands

        public RelayCommand AddToPurchaseBasketCommand
        {
            get
            {
                return _addToPurchaseBasketCommand
                    ?? (_addToPurchaseBasketCommand = new RelayCommand(AddToPurchaseBasket, CanAddToPurchaseBasket));
            }
        }

        #endregion

        /// <summary>
        /// Cleans up the wrapped part view model and drops the cached command before the base
        /// cleanup; the command getter would build a new one if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (Spare != null)
            {
                Spare.Cleanup();
                Spare = null;
            }
            _addToPurchaseBasketCommand = null;

            base.Cleanup();
        }
    }
}
