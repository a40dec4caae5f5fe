/*
 * Wraps one order line entity for a view-order screen. Read-only properties project fields of the
 * line and of its linked inventory record, falling back to an empty string or 0 when that record
 * is absent. The ROB, REQ and ENQ quantities write straight through to the entity and raise change
 * notifications, and REQ and ENQ also refresh the AreQuantitiesEqual flag. A command that takes a
 * part id fetches part detail from the purchasing data service and replaces PartDetail with a new
 * view model. Cleanup tears down the part detail, the command and the vessel part wrapper given at
 * construction, then runs the base cleanup.
 */
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;
using System.Threading.Tasks;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class OrderLinesDetailViewModel : BaseAddEditViewModel<OrderLineEntity>
    {
        #region --Members

        private Action _onEnquiredQuantityUpdated;
        private VesparticularWrapperViewModel _vesselPart;

        #endregion --Members

        #region --Public Properties 

        public string PartNumber
        {
            // When the line has no inventory record this yields an empty string rather than null;
            // the other inventory-backed text properties below follow the same pattern.
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivMakersRef : ""; }
        }

        public VesparticularWrapperViewModel VesselPart => _vesselPart;

        public string OrderItemId
        {
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivId : ""; }
        }
        public int LineNumber
        {
            get { return Entity.RodLineNo; }
        }

        public string OrderLine
        {
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivName : ""; }
        }

        public string OrderNotes
        {
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivComment : ""; }
        }

        public string DrawingPosition
        {
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivDrawingPos : ""; }
        }

        public string UnitOfMeasurement
        {
            get { return Entity.VesInventory != null ? Entity.VesInventory.MunId : ""; }
        }

        public int? RecommendedStockLevel
        {
            // Returns 0, not null, when there is no inventory record, even though the type is
            // nullable, so a missing record and a VivRob of 0 look the same to a binding.
            get { return Entity.VesInventory != null ? Entity.VesInventory.VivRob : 0; }
        }

        public int? ROB
        {
            get { return Entity.RodRob; }
            set
            {
                Entity.RodRob = value;
                RaisePropertyChanged(() => ROB);
            }
        }
     
        public int? REQ
        {
            get { return Entity.RodQuantityRequested; }
            set
            {
                Entity.RodQuantityRequested = value;
                RaisePropertyChanged(() => REQ);
                // AreQuantitiesEqual depends on both REQ and ENQ, so each of their setters raises
                // it as well; without this a bound indicator would keep showing the old result.
                RaisePropertyChanged(() => AreQuantitiesEqual);
            }
        }
        public int? ENQ
        {
            get { return Entity.RodQuantityEnquired; }
            set
            {
                Entity.RodQuantityEnquired = value;
                RaisePropertyChanged(() => ENQ);
                RaisePropertyChanged(() => AreQuantitiesEqual);
            }
        }
        public bool AreQuantitiesEqual
        {
            // object.Equals on boxed int? values: two nulls are equal, and null against a number
            // is not. For example, ENQ 5 and REQ 5 give true, while ENQ null and REQ 0 give false.
            get { return Equals(ENQ, REQ); }
        }

        public int? QuantityOrdered
        {
            get { return Entity.RodQuantityOrdered; }
        }

        public byte PoorQuality
        {
            get { return Entity.RodPoorQuality; }
        }

        public int? QuantityReceived
        {
            get { return Entity.RodQuantityReceived; }
        }

        public bool IsAllQuantityReceived
        {
            // Lifted == on int?: both null gives true and exactly one null gives false. For
            // example, ordered 10 and received 10 give true, while ordered 10 and received null
            // give false.
            get { return QuantityOrdered == QuantityReceived; }
        }


        public DateTime? DateReceived
        {
            get { return Entity.RodDateReceived; }
        }

        public decimal UnitPrice
        {
            get { return Entity.UnitPrice; }
        }


        public decimal Discount
        {
            get { return Entity.Discount; }
        }


        public decimal SubTotal
        {
            get { return Entity.SubTotal; }
        }

        public byte IncorrectItem
        {
            get { return Entity.RodIncorrectItem; }
        }

        private PartDetailViewModel _partDetail;
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set { Set(() => PartDetail, ref _partDetail, value); }
        }


        public OrderLinesDetailViewModel(OrderLineEntity entity, INavigationContext navigationContext, VesparticularWrapperViewModel component)
            : base(navigationContext, entity, false)
        {
            // This view model takes ownership of the wrapper: Cleanup calls its Cleanup and drops
            // the reference.
            _vesselPart = component;
        }

        #endregion

        #region --Commands

        private GalaSoft.MvvmLight.Command.RelayCommand<string> _getVesselPartDetailCommand;
        /// <summary>
        /// The command is created lazily on first read and then cached; Cleanup nulls the field, so
        /// a later read would build a fresh one.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> GetVesselPartDetailCommand => _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(GetVesselPartDetail));
        private void GetVesselPartDetail(string vesselPartId)
        {
#pragma warning disable CS4014 
            GetVesselPartDetailAsync(vesselPartId);
#pragma warning restore CS4014
        }


        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            AddIsBusy();

            // Releases the token of any earlier request before this request's token is created and
            // passed to the data call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            DataServices.Shared.Contracts.Purchasing.PartDetail partdetails = null;
            try
            {

                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest
                {
                    VesselPartId = vesselPartId

                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Any other failure keeps the current detail and only releases the busy count.
                RemoveIsBusy();
                return;
            }

            // On cancellation partdetails is still null here, and that null is what the new
            // PartDetailViewModel receives.
            PartDetail = new PartDetailViewModel(partdetails, NavigationContext);
            // Reached only when the call returns or is cancelled; any other exception releases the
            // busy count in its own handler.
            RemoveIsBusy();
        }
        #endregion


        #region methods......

        public override bool Validate()
        {
            // Validation is delegated entirely to the entity's own ValidateThis.
            return Entity.ValidateThis();
        }

        public override void Cleanup()
        {
            // Children are torn down before base.Cleanup runs, in this order: part detail,
            // command, then vessel part.
            if (PartDetail != null)
            {
                PartDetail.Cleanup();
                PartDetail = null;
            }

            if (_getVesselPartDetailCommand != null)
            {
                _getVesselPartDetailCommand = null;
            }

            if (_vesselPart != null)
            {
                _vesselPart.Cleanup();
                _vesselPart = null;
            }


            base.Cleanup();
        }

        #endregion



    }
}
