/*
 * View model for a screen where received spare quantities are split across storage locations.
 * Refresh receives the detail wrapper as the navigation parameter and subscribes to its property
 * changes, so that any change re-evaluates whether Save is enabled. Save is enabled once at least
 * one location is dirty, but it only completes when nothing is left to allocate. It then drops
 * empty locations, stamps the rest with the wrapper's VivId, sends the wrapper through the
 * messenger under the AllocateLocation token and closes the screen. Cleanup detaches the handler
 * and releases the wrapper and the command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class LocationDetailsViewModel : BaseNavigationViewModel
    {
        #region Properties

        GoodReceiptDetailResponseViewModelWrapper _spareDetails;
        public GoodReceiptDetailResponseViewModelWrapper SpareDetails
        {
            get
            {
                return _spareDetails;
            }
            set
            {
                Set(() => SpareDetails, ref _spareDetails, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The design-mode branch fills sample values so the designer shows populated fields; at
        /// runtime the data only arrives through Refresh.
        /// </summary>
        public LocationDetailsViewModel() : base("Location Details", "Location Details",null)
        {
            if (IsInDesignMode)
            {
                SpareDetails = new GoodReceiptDetailResponseViewModelWrapper(new GoodReceiptDetailResponse
                {
                    QuantityOrdered = 20,
                    ReceivedDate = DateTime.Now,
                    ReceivedPort = "Mumbai",
                    ReceivedQty = 18,
                    Unit = "Kilo",
                    VivId = "GL00000045",
                    Status = PurchaseOrderStatus.Allocated,
                    DamagedQuantity = 1,
                    PartName = "Screw Driver",
                    PartsUsedQuantity = 2,
                },
                new SpareLocationEditableCollection(),
                NavigationContext.DesignContext(),false)
                {
                    TotalReceivedQty = 30,
                    PendingAllocation = 6,
                    TotalQty = 24
                };
            }

        }
        #endregion

        #region Command

        RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created lazily on first access, with CanSave deciding whether it
                // can run.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// This runs for any property change on the wrapper, not only location edits, and only
        /// requeries the Save command.
        /// </summary>
        void Localparts_PropertyChanged(object sender, PropertyChangedEventArgs eventAgrs)
        {
            RaiseCommandChanges();
        }

        bool CanSave()
        {
            // The null checks cover the period before Refresh supplies a wrapper and after Cleanup
            // clears it.
            return SpareDetails != null && SpareDetails.LocationList != null && SpareDetails.LocationList.Any(x => x.IsDirty);
        }

        void Save()
        {
            // For example, with PendingAllocation at 6 the save is refused with an alert, while 0
            // lets it through.
            if (SpareDetails.PendingAllocation == 0)
            {
                // Locations with zero received quantity are removed so the message carries only
                // locations that actually hold stock.
                SpareDetails.LocationList.RemoveRange(SpareDetails.LocationList.Where(x => x.TotalReceivedQuantity == 0));
                // ToList gives a List so that ForEach can assign the wrapper's VivId to each
                // remaining location.
                SpareDetails.LocationList.ToList().ForEach(x => x.VivId = SpareDetails.VivId);
                Messenger.Default.Send(SpareDetails, Constant.AllocateLocation);
                
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.Alert("All received quantity should be allocated.");
            }

        }
        #endregion

        #region Method

        protected override void Refresh(object parameter)
        {
            // A null parameter keeps whatever details are already loaded.
            if (parameter != null)
            {
                SpareDetails = parameter as GoodReceiptDetailResponseViewModelWrapper;
                SpareDetails.PropertyChanged += Localparts_PropertyChanged;
            }
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
        }
        public override void Cleanup()
        {
            if (SpareDetails != null)
            {
                // Unsubscribing before dropping the reference stops the wrapper from calling back
                // into this view model after cleanup.
                _spareDetails.PropertyChanged -= Localparts_PropertyChanged;
                _spareDetails.Cleanup();
                _spareDetails = null;
            }

            // Clearing the field means the next access to SaveCommand builds a new command.
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
