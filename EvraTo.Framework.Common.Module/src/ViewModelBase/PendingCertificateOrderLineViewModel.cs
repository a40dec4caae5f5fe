/*
 * Wraps a PendingCertificateOrderLine entity for binding. Each edit property reads through to the
 * entity, writes back only on a real change, marks the wrapper dirty and raises change
 * notification. The constructors call OnInitialised, which builds an attachment collection from
 * GetAttachmentParameters and reads a navigation permission. Edits inside that collection reach
 * the owner through the ExternalChanges delegate. Lazily created relay commands open the
 * attachment dialogs, order details, spare detail and purchasing item. Whether SsnId is blank
 * picks the attachment category and source both when the collection is built and when
 * UploadAttachments saves it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingCertificateOrderLineViewModel : BaseEntityWrapper<PendingCertificateOrderLine>
    {
        #region public properties

        #region edit command properties

        //EditCommand properties        
        public string OrderLineId
        {
            // Returns null when no entity is wrapped, so a bound field shows empty.
            get { return Entity?.OrderLineId; }
            // With no entity the setter does nothing: the value is dropped and no notification is
            // raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so setting null over null leaves
                    // the row clean. Only a real change writes the entity and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as an entity exists, so
                    // bound controls re-read the value after every set.
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        /// <summary>
        /// Same read-through, change-only dirty marking and notification as OrderLineId; the string
        /// properties below follow this pattern.
        /// </summary>
        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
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
                    if (!object.Equals(Entity.MakerRefNo, value))
                    {
                        Entity.MakerRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerRefNo);
                }
            }
        }

        public string PlateSheetNo
        {
            get { return Entity?.PlateSheetNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNo, value))
                    {
                        Entity.PlateSheetNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNo);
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
                    if (!object.Equals(Entity.DrawingPosition, value))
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
                    if (!object.Equals(Entity.Unit, value))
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
            // An int cannot carry null, so with no entity the getter falls back to 0 instead of
            // using null propagation.
            get { return Entity != null ? Entity.QuantityOrdered : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals and compare by value, so entering 5
                    // over 5 leaves the row clean.
                    if (!object.Equals(Entity.QuantityOrdered, value))
                    {
                        Entity.QuantityOrdered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityOrdered);
                }
            }
        }

        public PurchaseOrderStatus? Status
        {
            // A null entity and an entity with no status both read as null, so a binding cannot
            // tell the two apart.
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public int? ReceivedQty
        {
            get { return Entity?.ReceivedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedQty, value))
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
                    if (!object.Equals(Entity.CertificateRequired, value))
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
                    if (!object.Equals(Entity.CertificateReceived, value))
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
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public PurchaseOrderPriority? Priority
        {
            get { return Entity?.Priority; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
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
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        public string CoyId
        {
            get { return Entity?.CoyId; }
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

        public PurchaseOrderType? PurchaseOrderType
        {
            get { return Entity?.PurchaseOrderType; }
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

        public string Comments
        {
            get { return Entity?.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string VivId
        {
            get { return Entity?.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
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
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string SsnId
        {
            get { return Entity?.SsnId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        public string SerialNumber
        {
            get { return Entity?.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string SnhId
        {
            get { return Entity?.SnhId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SnhId, value))
                    {
                        Entity.SnhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SnhId);
                }
            }
        }

        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public int AttachmentCount
        {
            // NavigateOrderLineDocuments opens its dialog only while this count is above zero, so
            // 0, or no entity, makes that command do nothing.
            get { return Entity != null ? Entity.AttachmentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Set by the owner to hear about attachment edits; RaiseExternalChanges invokes it and
        /// Cleanup clears it. Because it is a plain field, assigning it replaces any earlier
        /// handler instead of adding one.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Null until OnInitialised runs and again after Cleanup, which is why the methods below
        /// test it before use.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Held on the wrapper rather than the entity, so changing it never marks the row dirty.
        /// GetAttachmentParameters and UploadAttachments read it at the moment they are called.
        /// </summary>
        private string _vesselId;
        private bool _isNavigateOrderVisible;
        #endregion


        #region Initialise
        /// <summary>
        /// Runs at the end of every constructor, after the base has stored the entity, because
        /// GetAttachmentParameters reads SsnId and OrderLineId from it.
        /// </summary>
        private void OnInitialised()
        {
            // The collection gets a parameter object built from the values at this moment;
            // assigning VesselId later does not change those parameters, while UploadAttachments
            // reads _vesselId again.
            InitialiseAttachments();
            // Only the Permission flag of the security key is kept. It is read once per instance
            // and gates NavigateInvoiceOrder.
            IsNavigateOrderVisible = VMService.ModuleService.GetSecurityKey("Common", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C").Permission;
        }

        #region Public properties        

        /// <summary>
        /// CoyId "AB" and OrderNo "1001" give "AB - 1001". With no entity both parts are null, and
        /// string.Format renders null as empty, giving " - ".
        /// </summary>
        public string CoyAndOrderNo => string.Format("{0} - {1}", CoyId, OrderNo);
        #endregion

        #region commands
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateInvoiceOrderCommand;
        /// <summary>
        /// Each command is created on first read and reused after that; Cleanup nulls the field, so
        /// a later read builds a fresh one.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateInvoiceOrderCommand => _navigateInvoiceOrderCommand ?? (_navigateInvoiceOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateInvoiceOrder));

        private GalaSoft.MvvmLight.Command.RelayCommand _viewAttachmentsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewAttachmentsCommand => _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewAttachments));

        private GalaSoft.MvvmLight.Command.RelayCommand _viewOrderCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewOrderCommand => _viewOrderCommand ?? (_viewOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewOrder));

        private GalaSoft.MvvmLight.Command.RelayCommand _viewSpareDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewSpareDetailCommand => _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewSpareDetail));

      
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateToOrderLineDocument;

        public GalaSoft.MvvmLight.Command.RelayCommand NavigateToOrderLineDocument => _navigateToOrderLineDocument ?? (_navigateToOrderLineDocument = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateOrderLineDocuments));
        #endregion
        private void NavigateOrderLineDocuments()
        {

            // Nothing happens unless the entity reports at least one attachment.
            if (Entity != null && Entity.AttachmentCount > 0)
            {
                // No collection is passed and HasPreloadedAttachments is false, so the dialog
                // works from the PP_OrderLine category and the order line id. The vessel comes
                // from Entity.VesId, not from the VesselId property. The read-only template also
                // carries the received quantity.
                var viewDocumentsParameters = new ViewDocumentsParameters(NavigationContext)
                {
                    AttachmentsParameters = new AttachmentParameters
                    {
                        IsFinalSave = false,
                        DocumentSubModule = Entity != null ? EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VMS_Purchasing : default(EvraTo.DataServices.Shared.Enumerations.Common.SubModule),
                        VesselId = Entity != null ? Entity.VesId : null,
                        Category = DocumentCategory.PP_OrderLine,
                        SourceId = Entity != null ? Entity.OrderLineId : null,
                    },
                    HasPreloadedAttachments = false,
                    ParentId = ID,
                    SourceId = Entity != null ? Entity.OrderLineId : null,
                    TemplateViewModel = new OrderLineAttachmentViewModel(NavigationContext, new GoodReceiptDetailResponseViewModel(new GoodReceiptDetailResponse
                    {
                        PartName = Entity != null ? Entity.PartName : null,
                        MakerRefNo = Entity != null ? Entity.MakerRefNo : null,
                        DrawingPosition = Entity != null ? Entity.DrawingPosition : null,
                        PlateSheetNo = Entity != null ? Entity.PlateSheetNo : null,
                        Unit = Entity != null ? Entity.Unit : null,
                        ReceivedQty = Entity != null ? Entity.ReceivedQty : null
                    }, isEdit: false, navigationContext: NavigationContext))
                };


                VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, viewDocumentsParameters);

            }
        }


        private void ViewOrder()
        {
            // Passes the wrapper's VesselId, not Entity.VesId, with the order number, company,
            // this row's ID and the component; the last argument is null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNo, CoyId, ID, ComponentId, null);
        }

        /// <summary>
        /// Saves the local collection under the same key GetAttachmentParameters picks. With SsnId
        /// blank it saves against the order line with PP_OrderLine, otherwise against SsnId with
        /// PP_CertificateOrder. Once Cleanup has nulled the collection it does nothing.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (Attachments != null)
            {
                // Whitespace-only SsnId counts as blank here just as in GetAttachmentParameters,
                // so both methods take the same branch for the same SsnId.
                if (string.IsNullOrWhiteSpace(SsnId))
                {
                    // _vesselId is read at upload time, so the vessel used is whatever VesselId
                    // holds when this is awaited.
                    await Attachments.UploadAttachments(_vesselId, OrderLineId, DocumentCategory.PP_OrderLine, null);
                }
                else
                {
                    await Attachments.UploadAttachments(_vesselId, SsnId, DocumentCategory.PP_CertificateOrder, null);
                }

            }
        }

        private void ViewSpareDetail()
        {
            // The spare editor is scoped by a vessel-type menu item whose identifier is this row's
            // VesselId.
            var vesselMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                Identifier = VesselId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, vesselMenuItem, VivId, ComponentId, null, true);
        }

        #region attachment methods
        /// <summary>
        /// The null guard stops repeated calls from creating a second collection or subscribing the
        /// handler twice.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
                // Cleanup removes this subscription; while it stays, the collection holds a
                // reference to this wrapper through the handler.
                Attachments.OnPropertyValuesChanged += OnAttachmentsPropertyChanged;
            }
        }

        /// <summary>
        /// The null check lets the row work when no owner is listening, including after Cleanup has
        /// cleared the delegate.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Checks whether the order item is dirty including the attachments
        /// </summary>
        /// <returns></returns>

        public bool IsItemDirty()
        {
            // Evaluated left to right with short-circuiting: first the row's own flag, then the
            // collection flag, then each attachment until one is dirty. With no collection only
            // the row's own flag counts.
            return IsDirty || (_attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty)));
        }

        /// <summary>
        /// Without SsnId the documents belong to the order line: PP_OrderLine under VMS_Purchasing,
        /// with an EtxId. With SsnId they belong to the certificate record: PP_CertificateOrder
        /// under VMS_Purchasing_OrderReceipt, with no EtxId. Both use the same search tag and
        /// IsFinalSave false.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            if (string.IsNullOrWhiteSpace(SsnId))
            {
                return new AttachmentParameters
                {
                    IsFinalSave = false,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VMS_Purchasing,
                    VesselId = _vesselId,
                    Category = DocumentCategory.PP_OrderLine,
                    SourceId = OrderLineId,
                    SearchTag = EvraTo.DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.CM_OrderLine,
                    EtxId = "GLAS00000149",
                };
            }
            else
            {
                return new AttachmentParameters
                {
                    IsFinalSave = false,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.VMS_Purchasing_OrderReceipt,
                    VesselId = _vesselId,
                    Category = DocumentCategory.PP_CertificateOrder,
                    SourceId = SsnId,
                    SearchTag = EvraTo.DataServices.Shared.Enumerations.Common.DocumentTypeSearchTag.CM_OrderLine
                };
            }
        }

        private void ViewAttachments()
        {

            // Unlike NavigateOrderLineDocuments, this hands the dialog the local collection as
            // preloaded, with a delete button. Edits therefore land in _attachments and reach the
            // owner through OnAttachmentsPropertyChanged. The parameters are rebuilt to follow the
            // current SsnId, while SourceId is the order line id in both cases, and the template
            // leaves out received quantity.
            var viewDocumentsParameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = true,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = true,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = new OrderLineAttachmentViewModel(NavigationContext, new GoodReceiptDetailResponseViewModel(new GoodReceiptDetailResponse
                {
                    PartName = PartName,
                    PlateSheetNo = PlateSheetNo,
                    DrawingPosition = DrawingPosition,
                    MakerRefNo = MakerRefNo,
                    Unit = Unit


                }, NavigationContext, false))
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, viewDocumentsParameters);
        }
        #endregion



        #region invoice order methods

        private void NavigateInvoiceOrder()
        {
            // Does nothing unless the permission read at initialisation was granted. OrderNo and
            // CoyId are read straight from Entity.
            if (IsNavigateOrderVisible)
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(Entity.OrderNo, Entity.CoyId);
            }
        }
        #endregion




        #endregion



        #region Cleanup
        public override void Cleanup()
        {
            if (_attachments != null)
            {
                // Unsubscribes before cleaning the collection so no later attachment event reaches
                // ExternalChanges.
                Attachments.OnPropertyValuesChanged -= OnAttachmentsPropertyChanged;

                _attachments.Cleanup();
                // With the field null, UploadAttachments does nothing and IsItemDirty looks only
                // at the row itself.
                _attachments = null;
            }

            ExternalChanges = null;

            // Dropping the cached commands makes the next read of each command property build a
            // new one.
            _viewAttachmentsCommand = null;
            _viewOrderCommand = null;
            _viewSpareDetailCommand = null;
            _navigateInvoiceOrderCommand = null;

            // The base cleanup runs after this type has released its own collection, delegate and
            // commands.
            base.Cleanup();
        }
        #endregion


        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            // Every assignment raises notification and none marks the row dirty. The event
            // subscription stays on the instance InitialiseAttachments created and does not move
            // to a newly assigned collection.
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool IsNavigateOrderVisible
        {
            get { return _isNavigateOrderVisible; }
            // NavigateInvoiceOrder checks this same flag, so setting it false also turns that
            // command into a no-op.
            set
            {
                _isNavigateOrderVisible = value;
                RaisePropertyChanged(() => IsNavigateOrderVisible);
            }
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty true.
        /// </summary>
        public PendingCertificateOrderLineViewModel(PendingCertificateOrderLine entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, unlike the entity-less constructors, which
        /// pass true.
        /// </summary>
        public PendingCertificateOrderLineViewModel(PendingCertificateOrderLine entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PendingCertificateOrderLineViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created entity and passes true as the base's third argument; OnInitialised
        /// then builds the collection from that entity's values.
        /// </summary>
        public PendingCertificateOrderLineViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PendingCertificateOrderLine(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// An edit to an attachment is passed on as a change to the row.
        /// </summary>
        private void OnAttachmentsPropertyChanged()
        {
            RaiseExternalChanges();
        }
    }
}
