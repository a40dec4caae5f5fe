namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// The order line entity wrapper view model.
    /// </summary>
    public class OrderLineEntityWrapperViewModel : OrderLineInfoDetailsViewModel
    {

        /// <summary>
        /// The qty changed.
        /// </summary>
        public Action QtyChanged;

        /// <summary>
        /// The _quantity requested.
        /// </summary>
        private int? _quantityRequested;

        /// <summary>
        /// The _enq.
        /// </summary>
        private int? _enq;

        /// <summary>
        /// The _vessel part.
        /// </summary>
        private VesparticularWrapperViewModel _vesselPart;

        /// <summary>
        /// The _is merged order line.
        /// </summary>
        private bool _isMergedOrderLine;

        /// <summary>
        /// The _is merged requested quantity.
        /// </summary>
        private bool _isMergedRequestedQuantity;

        /// <summary>
        /// The _part detail.
        /// </summary>
        private PartDetailViewModel _partDetail;

        /// <summary>
        /// The get vessel part detail command.
        /// </summary>
        private RelayCommand<string> _getVesselPartDetailCommand;

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id
        {
            // Concatenates the two values with no separator.
            get { return this.Entity.CoyId + this.Entity.OrdOrderNo; }
        }

        /// <summary>
        /// Gets the RodId.
        /// </summary>
        public string RodId
        {
            get { return this.Entity.RodId; }
        }

        /// <summary>
        /// Gets the line number.
        /// </summary>
        public int LineNumber
        {
            get { return this.Entity.RodLineNo; }
        }

        /// <summary>
        /// Gets the quantity ordered.
        /// </summary>
        public int? QuantityOrdered
        {
            get { return this.Entity.RodQuantityOrdered; }
        }

        /// <summary>
        /// Gets the order item id.
        /// </summary>
        public string OrderItemId
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivId : ""; }
        }

        /// <summary>
        /// Gets the order line.
        /// </summary>
        public string OrderLine
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivName : ""; }
        }

        /// <summary>
        /// Gets the part number.
        /// </summary>
        public string PartNumber
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivMakersRef : ""; }
        }

        /// <summary>
        /// Gets the drawing position.
        /// </summary>
        public string DrawingPosition
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivDrawingPos : ""; }
        }

        /// <summary>
        /// Gets the unit of measurement.
        /// </summary>
        public string UnitOfMeasurement
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.MunId : ""; }
        }

        /// <summary>
        /// Gets the recommended stock level.
        /// </summary>
        public int? RecommendedStockLevel
        {
            // Falls back to 0 rather than null when there is no inventory record, unlike the empty
            // strings used by the text properties.
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivRob : 0; }
        }

        /// <summary>
        /// Gets or sets the rob.
        /// </summary>
        public int? ROB
        {
            get
            {
                return this.Entity.RodRob;
            }

            set
            {
                this.Entity.RodRob = value;
                // Writes through to the entity and always raises the notification, even when the
                // value is unchanged.
                this.RaisePropertyChanged(() => ROB);
            }
        }

        /// <summary>
        /// Gets or sets the quantity requested.
        /// </summary>
        public int? QuantityRequested
        {
            get
            {
                return this._quantityRequested;
            }

            set
            {
                this.Set(() => QuantityRequested, ref this._quantityRequested, value);
            }
        }

        /// <summary>
        /// Gets or sets the enq.
        /// </summary>
        public int? ENQ
        {
            get { return this._enq; }

            set
            {
                // Changing ENQ does not raise IsQtyHigher, IsQtyLower or AreQuantitiesEqual, so
                // bindings to those only refresh on a Qty change.
                this._enq = value;
                this.RaisePropertyChanged(() => ENQ);
            }
        }

        /// <summary>
        /// Gets the order notes.
        /// </summary>
        public string OrderNotes
        {
            get { return this.Entity.VesInventory != null ? this.Entity.VesInventory.VivComment : ""; }
        }

        /// <summary>
        /// Gets the quantity received.
        /// </summary>
        public int? QuantityReceived
        {
            get { return this.Entity.RodQuantityReceived; }
        }

        /// <summary>
        /// Gets the date received.
        /// </summary>
        public DateTime? DateReceived
        {
            get { return this.Entity.RodDateReceived; }
        }

        /// <summary>
        /// Gets the incorrect item.
        /// </summary>
        public byte IncorrectItem
        {
            get { return this.Entity.RodIncorrectItem; }
        }

        /// <summary>
        /// Gets the poor quality.
        /// </summary>
        public byte PoorQuality
        {
            get { return this.Entity.RodPoorQuality; }
        }

        /// <summary>
        /// Gets a value indicating whether the REQIsReadOnly.
        /// The is requisition is read only.
        /// </summary>
        public bool REQIsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the qty.
        /// </summary>
        public int? Qty
        {
            get
            {
                return this.Entity.RodQuantityOrdered;
            }

            set
            {
                // object.Equals compares the boxed nullables, so null to null counts as equal and
                // raises nothing.
                if (!object.Equals(this.Entity.RodQuantityOrdered, value))
                {
                    this.Entity.RodQuantityOrdered = value;
                    // The comparison flags are raised before QtyChanged so listeners see the new
                    // flags.
                    this.RaisePropertyChanged(() => IsQtyHigher);
                    this.RaisePropertyChanged(() => IsQtyLower);
                    this.RaiseQtyChanged();
                }
            }
        }

        /// <summary>
        /// This method raise the qty changed event.
        /// </summary>
        private void RaiseQtyChanged()
        {
            if (this.QtyChanged != null)
            {
                this.QtyChanged();
            }
        }


        /// <summary>
        /// Gets the vessel particular.
        /// </summary>
        public VesparticularDetails VesselParticular
        {
            get { return this.Entity != null ? this.Entity.Vesparticular : null; }
        }

        /// <summary>
        /// Gets the unit price.
        /// </summary>
        public decimal UnitPrice
        {
            get { return this.Entity.UnitPrice; }
        }

        /// <summary>
        /// Gets the discount.
        /// </summary>
        public decimal Discount
        {
            get { return this.Entity.Discount; }
        }

        /// <summary>
        /// Gets the sub total.
        /// </summary>
        public decimal SubTotal
        {
            get { return this.Entity.SubTotal; }
        }

        /// <summary>
        /// Gets a value indicating whether is qty higher.
        /// </summary>
        public bool IsQtyHigher
        {
            get
            {
                int? qty = this.Qty;
                int? enq = this.ENQ;
                // Lifted comparison already yields false when either side is null; for example Qty
                // 5 and ENQ 3 is true, Qty 5 and ENQ null is false.
                return qty > enq && qty.HasValue && enq.HasValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is qty lower.
        /// </summary>
        public bool IsQtyLower
        {
            get
            {
                int? qty = this.Qty;
                int? enq = this.ENQ;
                return qty < enq && qty.HasValue && enq.HasValue;
            }
        }

        /// <summary>
        /// Gets the vessel part.
        /// </summary>
        public VesparticularWrapperViewModel VesselPart
        {
            get { return this._vesselPart; }
        }

        /// <summary>
        /// Gets or sets the is merged order line.
        /// </summary>
        public bool IsMergedOrderLine
        {
            get
            {
                return this._isMergedOrderLine;
            }

            set
            {
                this.Set(() => IsMergedOrderLine, ref this._isMergedOrderLine, value);
            }
        }

        /// <summary>
        /// Gets or sets the is merged requested quantity.
        /// </summary>
        public bool IsMergedRequestedQuantity
        {
            get
            {
                return this._isMergedRequestedQuantity;
            }

            set
            {
                this.Set(() => IsMergedRequestedQuantity, ref this._isMergedRequestedQuantity, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether are quantities equal.
        /// </summary>
        public bool AreQuantitiesEqual
        {
            // Nullable Equals treats two nulls as equal, so a line with neither quantity counts as
            // equal.
            get { return this.ENQ.Equals(this.QuantityRequested); }
        }

        /// <summary>
        /// Gets or sets the part detail.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get
            {
                return this._partDetail;
            }

            set
            {
                this.Set(() => PartDetail, ref this._partDetail, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether certificate required record.
        /// </summary>
        public bool? CertificateRequired
        {
            // Yields false when the entity or inventory is missing, but may pass through a null
            // from the inventory itself.
            get { return this.Entity != null && this.Entity.VesInventory != null ? this.Entity.VesInventory.VivCertificateRequired : false; }
        }

        /// <summary>
        /// Gets the get vessel part detail command.
        /// </summary>
        public RelayCommand<string> GetVesselPartDetailCommand
        {
            get { return this._getVesselPartDetailCommand ?? (this._getVesselPartDetailCommand = new RelayCommand<string>(this.GetVesselPartDetail)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderLineEntityWrapperViewModel"/> class.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="navigationContext">
        /// The navigation context.
        /// </param>
        public OrderLineEntityWrapperViewModel(OrderLineInfoDetails entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // ENQ is copied once from the entity; later edits stay in the wrapper and are not
            // written back.
            this.ENQ = this.Entity.RodQuantityEnquired;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderLineEntityWrapperViewModel"/> class.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <param name="navigationContext">
        /// The navigation context.
        /// </param>
        /// <param name="component">
        /// The component.
        /// </param>
        public OrderLineEntityWrapperViewModel(OrderLineInfoDetails entity, INavigationContext navigationContext, VesparticularWrapperViewModel component)
            : base(entity, navigationContext)
        {
            this._vesselPart = component;
            // Only this constructor copies the requested quantity; the other leaves
            // QuantityRequested null.
            this.QuantityRequested = this.Entity.RodQuantityRequested;
            this.ENQ = this.Entity.RodQuantityEnquired;
        }

        /// <summary>
        /// The get vessel part detail.
        /// </summary>
        /// <param name="vesselPartId">
        /// The vessel part id.
        /// </param>
        private void GetVesselPartDetail(string vesselPartId)
        {
#pragma warning disable 4014
            // Started without awaiting so the command returns at once; the busy flag and
            // cancellation token track the load.
            this.GetVesselPartDetailAsync(vesselPartId);
#pragma warning restore 4014
        }

        /// <summary>
        /// The get vessel part detail async.
        /// </summary>
        /// <param name="vesselPartId">
        /// The vessel part id.
        /// </param>
        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            this.AddIsBusy();
            // Releases the previous token first so an earlier request still running for another
            // part is cancelled before the new one starts.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            PartDetail partdetails = null;
            try
            {
                partdetails = await this.VMService.DataService.PurchasingDataserviceAPI
                    .GetVesselPartDetail(new GetVesselPartDetailRequest() { VesselPartId = vesselPartId }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Runs even after cancellation, so PartDetail is then built from a null detail.
            this.PartDetail = new PartDetailViewModel(partdetails, this.NavigationContext);
        }

        /// <summary>
        /// Releases the part detail, command, callback and vessel part before the base class
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.PartDetail != null)
            {
                this.PartDetail.Cleanup();
                this.PartDetail = null;
            }

            if (this._getVesselPartDetailCommand != null)
            {
                this._getVesselPartDetailCommand = null;
            }

            if (this.QtyChanged != null)
            {
                this.QtyChanged = null;
            }

            if (this._vesselPart != null)
            {
                this._vesselPart.Cleanup();
                this._vesselPart = null;
            }

            base.Cleanup();
        }
    }
}
