/*
 * Wraps a PendingCertificateEntOrderLine so a view can bind to an entity purchase order line and
 * edit its fields through pass-through properties that mark the wrapper dirty on real changes. On
 * top of those fields it derives a KPI from Priority and a description from Status. It also offers
 * three lazily built commands that navigate to the order, to the spare detail, or to an attachment
 * viewer. Attachments live in a DocumentDetailCollectionViewModel created on demand; its change
 * event is forwarded through the ExternalChanges callback, and IsItemDirty folds its dirty state
 * into the row's. Cleanup unhooks that event before releasing the collection, callback and
 * commands, then hands over to the base class.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Purchasing;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingCertificateEntOrderLineViewModel : BaseEntityWrapper<PendingCertificateEntOrderLine>
    {
        /// <summary>
        /// Single callback for outside listeners, raised whenever the attachment collection reports
        /// a change. Because it is a public field, a caller that assigns with = replaces any
        /// earlier subscriber.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Created by InitialiseAttachments and released in Cleanup. It stays null until then, and
        /// UploadAttachments and IsItemDirty treat null as there being no attachments.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private RelayCommand _viewAttachmentsCommand;
        private RelayCommand _viewOrderCommand;
        private RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// Follows the same pattern as every field wrapper below: read through the entity, store
        /// and mark dirty only when the value differs, and raise the notification whenever an
        /// entity exists.
        /// </summary>
        public string OrderLineId
        {
            get { return Entity?.OrderLineId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }
        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerRefNo
        {
            get { return Entity?.MakerRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerRefNo, value))
                    {
                        Entity.MakerRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerRefNo);
                }
            }
        }
        public string DrawingPosition
        {
            get { return Entity?.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string Unit
        {
            get { return Entity?.Unit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Unit);
                }
            }
        }
        public int QuantityOrdered
        {
            // Reports 0, not null, when no entity is wrapped.
            get { return Entity?.QuantityOrdered ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityOrdered, value))
                    {
                        Entity.QuantityOrdered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityOrdered);
                }
            }
        }
        public string Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// null and 0 compare unequal, so recording a receipt of 0 where nothing was stored marks
        /// the row dirty.
        /// </summary>
        public int? ReceivedQty
        {
            get { return Entity?.ReceivedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }
        public bool? CertificateRequired
        {
            get { return Entity?.CertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateRequired, value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }
        public bool? CertificateReceived
        {
            get { return Entity?.CertificateReceived; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateReceived, value))
                    {
                        Entity.CertificateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateReceived);
                }
            }
        }
        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public string Priority
        {
            get { return Entity?.Priority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        public string OrderNo
        {
            get { return Entity?.OrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }
        /// <summary>
        /// This value is passed on by the navigation commands. A null value is forwarded unchanged.
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string PurchaseOrderType
        {
            get { return Entity?.PurchaseOrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchaseOrderType, value))
                    {
                        Entity.PurchaseOrderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderType);
                }
            }
        }
        public string Comments
        {
            get { return Entity?.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        public string EpiId
        {
            get { return Entity?.EpiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public KPI OrderPriorityColor
        {
            get
            {
                // Compares Priority against each enum's key value from EnumsHelper, checking High,
                // Hot and Normal in turn. The string comparison is exact and case-sensitive.
                if (Priority != null)
                {
                    if (Priority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.High))
                    {
                        return KPI.Warning;
                    }
                    if (Priority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Hot))
                    {
                        return KPI.Warning;
                    }
                    if (Priority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Normal))
                    {
                        return KPI.Critical;
                    }
                }
                // Reached when Priority is null or matches none of the three keys.
                return KPI.Good;
            }
        }

        public string StatusDescription
        {
            get
            {
                // A null, empty or blank status skips straight to the empty result.
                if (!string.IsNullOrWhiteSpace(Status))
                {
                    // Only the CertReceived key yields text; every other status, recognised or
                    // not, ends up as an empty string.
                    if (Status == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.CertReceived))
                    {
                        return EnumsHelper.GetDescription(EntityPurchaseOrderStatus.CertReceived);
                    }
                }

                return string.Empty;
            }
        }

        public RelayCommand ViewAttachmentsCommand
        {
            // Each command is built on first access and reused afterwards. With no canExecute
            // delegate, the RelayCommand can always execute.
            get { return _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new RelayCommand(ViewAttachments)); }
        }
        public RelayCommand ViewOrderCommand
        {
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder)); }
        }
        public RelayCommand ViewSpareDetailCommand
        {
            get { return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail)); }
        }

        /// <summary>
        /// Uploads under this line's OrderLineId and the EntityPurchaseOrderLine category. If the
        /// collection has not been created, the task completes at once without uploading anything.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (Attachments != null)
            {
                await Attachments.UploadAttachments(null, OrderLineId, DocumentCategory.EntityPurchaseOrderLine, null);
            }
        }

        private void ViewSpareDetail()
        {
            // Forwards CoyId, ComponentId and EpiId as they currently stand, including null
            // values.
            VMService.ModuleNavigationService.Purchasing.NavigateEntityAddEditSpare(NavigationContext, CoyId, ComponentId, EpiId, true);
        }

        private void InitialiseAttachments()
        {
            // Guarded on the field, so repeated calls keep the first collection and never
            // subscribe to it twice.
            if (_attachments == null)
            {
                // The parameters are built at this point, so the ones the collection receives
                // carry the OrderLineId as it is now. A later change to OrderLineId is not passed
                // to them.
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
                // This subscription routes attachment edits out through ExternalChanges; Cleanup
                // removes it.
                Attachments.OnPropertyValuesChanged += OnAttachmentsPropertyChanged;
            }
        }
        private void RaiseExternalChanges()
        {
            // The field is null when nobody has subscribed, and in that case the notification is
            // simply not sent.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public bool IsItemDirty()
        {
            // True if the row itself is dirty, the collection is dirty, or any single attachment
            // is dirty. For example, a clean row whose collection holds one edited attachment
            // still counts as dirty. With no collection, only the row's own flag matters.
            return (IsDirty || (_attachments != null && (_attachments.IsDirty || _attachments.Any(x => x.IsDirty))));
        }

        private AttachmentParameters GetAttachmentParameters()
        {
            // Builds a new object on each call, so InitialiseAttachments and ViewAttachments
            // receive separate instances. SourceId reflects OrderLineId at the time of the call.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.EntityPurchaseOrder,
                Category = DocumentCategory.EntityPurchaseOrderLine,
                SourceId = OrderLineId,
                EtxId = "GLAS00000168"
            };
        }

        /// <summary>
        /// Opens the attachment viewer with the existing collection preloaded and deletion allowed.
        /// The header template is a fresh good-receipt detail copied from this line's part fields,
        /// so edits there do not flow back.
        /// </summary>
        /// <summary>
        /// Opens the entity order in the purchasing module.
        /// </summary>
        private void ViewOrder()
        {
            // Unlike the other two commands, this one passes no navigation context, only OrderNo
            // and CoyId.
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNo, CoyId);
        }

        private void ViewAttachments()
        {
            // Hands over the current collection field as it is, which is null if
            // InitialiseAttachments has not run. ParentId comes from the wrapper's ID and SourceId
            // from OrderLineId. The template's five fields are copied when the command runs, so
            // edits made to the row afterwards do not appear in a viewer that is already open.
            var vm = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = true,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = true,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = new EntityGoodReceiptDetailResponseViewModel(new EntityGoodReceiptDetailResponse
                {
                    PartName = PartName,
                    MakerRefNo = MakerRefNo,
                    DrawingPosition = DrawingPosition,
                    Unit = Unit,
                    ReceivedQty = ReceivedQty
                }, NavigationContext,false)
            };
            VMService.ModuleNavigationService.Purchasing.NavigateViewEntityOrderLineAttachment(NavigationContext, vm);
        }

        public override void Cleanup()
        {
            // Unsubscribes before cleaning up the collection, so any event raised during its
            // teardown no longer reaches ExternalChanges.
            if (_attachments != null)
            {
                _attachments.OnPropertyValuesChanged -= OnAttachmentsPropertyChanged;
                _attachments.Cleanup();
                _attachments = null;
            }
            ExternalChanges = null;
            // Dropping the cached commands means a later access would build new ones instead of
            // reusing these.
            _viewAttachmentsCommand = null;
            _viewOrderCommand = null;
            _viewSpareDetailCommand = null;
            // Base cleanup runs last, after this class has released what it holds.
            base.Cleanup();
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                // There is no equality check and no event wiring here: every assignment raises the
                // notification, and a collection set through this property is not subscribed to.
                // Only InitialiseAttachments subscribes.
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// An edit to an attachment is passed on as a change to the row.
        /// </summary>
        private void OnAttachmentsPropertyChanged()
        {
            // Ignores which attachment or property changed and forwards a bare notification.
            RaiseExternalChanges();
        }
    }
}
