/*
 * Wraps one spare-part purchase history record so a WPF view can show and edit it, and adds two
 * commands for that row. Each entity-backed property reads as null or a default while no entity is
 * attached. Each setter writes through to the entity, marks the wrapper dirty only on a real
 * change, and raises a change notification. OrderStatusColor turns the status and priority strings
 * into a KPI colour. VesselId and SpareHeaderDetails are not stored on the entity, so the caller
 * must set them before the order and attachment commands run, or those commands get null or empty
 * data. Cleanup drops the cached commands and cleans up SpareHeaderDetails before handing over to
 * the base class.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SparePurchaseHistoryViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.SparePurchaseHistory>
    {
        /// <summary>
        /// Nothing here assigns an entity, so while Entity is null every wrapped property reads as
        /// null, default or 0 and its setter does nothing.
        /// </summary>
        public SparePurchaseHistoryViewModel()
        {
        }

        /// <summary>
        /// The entity and navigation context go to the base wrapper first, so that Entity and
        /// NavigationContext are in place before OnInitialised raises its notification.
        /// </summary>
        public SparePurchaseHistoryViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SparePurchaseHistory entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #region Variables
        /// <summary>
        /// Holds VesselId; GetAttachmentParameters reads this field directly rather than the
        /// property, which gives the same value.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// A public field rather than a property, so assigning it raises no change notification.
        /// ViewAttachments reads it to fill the goods receipt header, and Cleanup cleans it up and
        /// clears it.
        /// </summary>
        public SearchPartResponseViewModel SpareHeaderDetails;
        /// <summary>
        /// Holds PurchaseOrderStatusDescription, which is assigned from outside and is not derived
        /// from PurchaseOrderStatus anywhere in this class.
        /// </summary>
        private string _purchaseOrderStatusDescription;
        /// <summary>
        /// Both command fields start null, are created on first read of their property, and are
        /// cleared by Cleanup so the next read builds a fresh command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewOrderCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewAttachmentsCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property in this region follows one pattern. Reading returns null, a
        /// null nullable or 0 when there is no entity. Writing without an entity is silently
        /// ignored, with no notification. Writing with an entity marks the wrapper dirty only when
        /// the value differs, then notifies.
        /// </summary>
        public string OrdId
        {
            get
            {
                return Entity != null ? Entity.OrdId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // writing "A" over "A", or null over null, leaves the dirty state alone.
                    if (!object.Equals(Entity.OrdId, value))
                    {
                        Entity.OrdId = value;
                        // Only a real change reaches the base dirty tracking, so reassigning the
                        // stored value does not make the record look edited.
                        AddConditionalIsDirty();
                    }
                    // Raised after every write while an entity exists, whether or not the value
                    // changed, so bindings refresh even when the same value is written again.
                    RaisePropertyChanged(() => OrdId);
                }
            }
        }
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string OrderNumber
        {
            get
            {
                return Entity != null ? Entity.OrderNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string PurchaseOrderType
        {
            get
            {
                return Entity != null ? Entity.PurchaseOrderType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderType, value))
                    {
                        Entity.PurchaseOrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderType);
                }
            }
        }
        /// <summary>
        /// OrderStatusColor reads this value; this setter raises a notification only for
        /// PurchaseOrderStatus, not for OrderStatusColor.
        /// </summary>
        public string PurchaseOrderStatus
        {
            get
            {
                return Entity != null ? Entity.PurchaseOrderStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderStatus, value))
                    {
                        Entity.PurchaseOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderStatus);
                }
            }
        }
        public string OrderName
        {
            get
            {
                return Entity != null ? Entity.OrderName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }
        /// <summary>
        /// The quantity properties are nullable, so default(int?) without an entity is null rather
        /// than 0. A null quantity and 0 are different values to the equality check: writing 0 over
        /// null counts as a change.
        /// </summary>
        public int? DisplayOrderQuantity
        {
            get
            {
                return Entity == null ? default(int?) : Entity.DisplayOrderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    // The int? values are boxed for object.Equals: 5 against 5 is equal, and null
                    // against 5 is not.
                    if (!object.Equals(Entity.DisplayOrderQuantity, value))
                    {
                        Entity.DisplayOrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayOrderQuantity);
                }
            }
        }
        public int? OrderQuantity
        {
            get
            {
                return Entity == null ? default(int?) : Entity.OrderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderQuantity, value))
                    {
                        Entity.OrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderQuantity);
                }
            }
        }
        public int? ReceivedQuantity
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ReceivedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }
        public int? RequestedQuantity
        {
            get
            {
                return Entity == null ? default(int?) : Entity.RequestedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }
        public int? EnquiredQuantity
        {
            get
            {
                return Entity == null ? default(int?) : Entity.EnquiredQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnquiredQuantity, value))
                    {
                        Entity.EnquiredQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnquiredQuantity);
                }
            }
        }
        /// <summary>
        /// Date properties behave like the quantities: default(DateTime?) is null, and writing the
        /// same instant again does not mark the record dirty.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RequisitionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequisitionDate, value))
                    {
                        Entity.RequisitionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }
        public string ExpectedDeliveryPort
        {
            get
            {
                return Entity != null ? Entity.ExpectedDeliveryPort : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryPort, value))
                    {
                        Entity.ExpectedDeliveryPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryPort);
                }
            }
        }
        public DateTime? ExpectDeliveryDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ExpectDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectDeliveryDate, value))
                    {
                        Entity.ExpectDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectDeliveryDate);
                }
            }
        }
        public DateTime? OrderReceivedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.OrderReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderReceivedDate, value))
                    {
                        Entity.OrderReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderReceivedDate);
                }
            }
        }
        public DateTime? OrderDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.OrderDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public string AccountId
        {
            get
            {
                return Entity != null ? Entity.AccountId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public string AccountCodeDescription
        {
            get
            {
                return Entity != null ? Entity.AccountCodeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }
        public string DepartmentId
        {
            get
            {
                return Entity != null ? Entity.DepartmentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        public string DepartmentName
        {
            get
            {
                return Entity != null ? Entity.DepartmentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public string ReceivedAtPort
        {
            get
            {
                return Entity != null ? Entity.ReceivedAtPort : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedAtPort, value))
                    {
                        Entity.ReceivedAtPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedAtPort);
                }
            }
        }
        public DateTime? RequestedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.RequestedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }
        public string FreightOrderNumber
        {
            get
            {
                return Entity != null ? Entity.FreightOrderNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreightOrderNumber, value))
                    {
                        Entity.FreightOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightOrderNumber);
                }
            }
        }
        public string CertificateStatus
        {
            get
            {
                return Entity != null ? Entity.CertificateStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateStatus, value))
                    {
                        Entity.CertificateStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateStatus);
                }
            }
        }
        /// <summary>
        /// Kept as a string; OrderStatusColor compares it with the key EnumsHelper.GetKeyValue
        /// returns for the Critical priority.
        /// </summary>
        public string PurchaseOrderPriority
        {
            get
            {
                return Entity != null ? Entity.PurchaseOrderPriority : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseOrderPriority, value))
                    {
                        Entity.PurchaseOrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderPriority);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity != null ? Entity.ComponentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string SystemAreaId
        {
            get
            {
                return Entity != null ? Entity.SystemAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        /// <summary>
        /// The order line id gates the attachments command through CanViewAttachments. It is also
        /// passed as SourceId both to the dialog parameters and to the attachment lookup
        /// parameters.
        /// </summary>
        public string OrderLineId
        {
            get
            {
                return Entity != null ? Entity.OrderLineId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }
        /// <summary>
        /// Unlike the other wrapped values this is a non-nullable int, so it reads as 0 with no
        /// entity; CanViewAttachments needs it above 0.
        /// </summary>
        public int DocAttachmentCount
        {
            get
            {
                return Entity != null ? Entity.DocAttachmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocAttachmentCount, value))
                    {
                        Entity.DocAttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocAttachmentCount);
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Raises the notification for PurchaseOrderStatusDescription once, right after
        /// construction; the backing field is unassigned at that point, so bound views read null
        /// until a caller sets it.
        /// </summary>
        private void OnInitialised()
        {
            RaisePropertyChanged(() => this.PurchaseOrderStatusDescription);
        }

        /// <summary>
        /// Computed on every read and never stored. With no status the result is Blank, whatever
        /// the priority. With a status, the result is Red only when the priority string equals the
        /// Critical key, and otherwise Green, including a null priority. For example, status "Open"
        /// with a null priority gives Green.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI OrderStatusColor
        {
            get
            {
                if (PurchaseOrderStatus != null)
                {

                    // The comparison is ordinal string equality against the enumeration key, so a
                    // priority with different casing or extra spaces falls through to Green.
                    if (PurchaseOrderPriority != null && PurchaseOrderPriority == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Critical))
                    {
                        return KPI.Red;
                    }
                    else
                    {
                        return Framework.Common.Model.KPI.Green;
                    }
                }
                else
                {
                    return Framework.Common.Model.KPI.Blank;
                }

            }
        }

        /// <summary>
        /// Built on first read and reused afterwards, so bindings that read the property several
        /// times share one command until Cleanup clears it.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewOrderCommand
        {
            get
            {
                return _viewOrderCommand ?? (_viewOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.ViewOrder));
            }

        }

        /// <summary>
        /// CanViewAttachments is passed as the can-execute check, so the command reports itself
        /// disabled unless the row has an order line id and at least one attachment.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewAttachmentsCommand
        {
            get
            {
                return _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(this.ViewAttachments, this.CanViewAttachments));
            }

        }
        #region Commands
        /// <summary>
        /// Passes the row's vessel, order number, company, base ID, component and system area to
        /// the planned maintenance navigation; VesselId is null here unless a caller has set it.
        /// </summary>
        private void ViewOrder()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, ComponentId, SystemAreaId);
        }

        private void ViewAttachments()
        {
            // With no SpareHeaderDetails the dialog still opens, with an empty header object.
            // Otherwise the part name, plate sheet, drawing position, maker reference and unit are
            // copied across, and QuantityROB fills ReceivedQty.
            GoodReceiptDetailResponse goodReceiptDetailResponse = SpareHeaderDetails == null ? new GoodReceiptDetailResponse() : new GoodReceiptDetailResponse
            {
                PartName = SpareHeaderDetails.PartName,
                PlateSheetNo = SpareHeaderDetails.PlateSheetNumber,
                DrawingPosition = SpareHeaderDetails.DrawingPosition,
                MakerRefNo = SpareHeaderDetails.MakerReferenceNumber,
                ReceivedQty = SpareHeaderDetails.QuantityROB,
                Unit = SpareHeaderDetails.MeasurUnit
            };
            // The header data is wrapped in its own view model, which the order-line attachment
            // template below displays next to the attachments.
            var viewModel = new EvraTo.Framework.Common.Module.ViewModelBase.GoodReceiptDetailResponseViewModel(goodReceiptDetailResponse, NavigationContext, false);
            // The dialog gets no delete button and does not treat attachments as preloaded. The
            // record ID goes in as ParentId and the order line as SourceId, matching the SourceId
            // inside the attachment parameters.
            var viewParameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
            {
                HasDeleteButton = false,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = false,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = new EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels.OrderLineAttachmentViewModel(NavigationContext, viewModel)
            };

            // Opening the dialog uses the same NavigationContext the wrapper was constructed with.
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, viewParameters);
        }


        /// <summary>
        /// The attachments are found by the order line, so the row needs one, and there must be
        /// attachments to show.
        /// </summary>
        private bool CanViewAttachments()
        {
            // Both conditions must hold: an id of only spaces with 3 attachments gives false, and
            // a real id with 0 attachments also gives false.
            return !string.IsNullOrWhiteSpace(OrderLineId) && DocAttachmentCount > 0;
        }

        /// <summary>
        /// A new parameter object is built on each call. It identifies spare purchase history
        /// attachments in the parts category for this vessel and order line, and is not marked as a
        /// final save.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.SparePurchaseHistory,
                VesselId = _vesselId,
                Category = DocumentCategory.Parts,
                SourceId = OrderLineId,
                EtxId = "GLAS00000149"
            };

        }
        #endregion

        /// <summary>
        /// Commands are dropped first so any later read builds new ones that do not point at stale
        /// state; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _viewOrderCommand = null;
            _viewAttachmentsCommand = null;

            // The nested view model is cleaned up before the reference is cleared, so it gets a
            // chance to release its own resources.
            if (SpareHeaderDetails != null)
            {
                SpareHeaderDetails.Cleanup();
                SpareHeaderDetails = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Not stored on the entity, so setting it never marks the record dirty; it raises a
        /// notification on every set, even when the value is unchanged.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Set from outside this class and not entity-backed; like VesselId, it notifies on every
        /// assignment without comparing values.
        /// </summary>
        public string PurchaseOrderStatusDescription
        {
            get { return _purchaseOrderStatusDescription; }
            set
            {
                _purchaseOrderStatusDescription = value;
                RaisePropertyChanged(() => PurchaseOrderStatusDescription);
            }
        }
    }
}
