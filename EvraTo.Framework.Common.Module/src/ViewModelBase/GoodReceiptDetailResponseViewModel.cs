/*
 * A view model for one goods-receipt line that wraps a GoodReceiptDetailResponse entity and lets
 * the user record what was received, damaged and used. Each property writes through to the entity,
 * marks the wrapper dirty only when the value really changes, and always raises change
 * notification. Edits to receipt values run handlers that clamp damaged or used quantities against
 * the received quantity and then notify the owner through the _onSelect callback. OnInitialised
 * registers the validation rules first and then builds the attachment collection. The rules only
 * report errors while IsSelect is true. Commands open the attachment, spare detail and unique
 * identifier dialogs, and Cleanup releases callbacks, child view models and cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GoodReceiptDetailResponseViewModel : BaseEntityWrapper<GoodReceiptDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Owner callback; every change handler in this class invokes it as _onSelect(null, false)
        /// after an edit, and it is skipped while unset.
        /// </summary>
        private Action<GoodReceiptDetailResponseViewModel, bool> _onSelect;
        /// <summary>
        /// Public delegate field rather than an event, so any holder can replace or clear it;
        /// OnPortSelected and RaiseSelectionChanged invoke it with a null check.
        /// </summary>
        public Action SelectionChanged;
        private PortLookupControlViewModel _portLookupControl;
        private bool _isSelect;
        private bool _isCertificateSelected;
        private bool _isGoodsReceiptEnable;
        private bool _isService;
        private bool _hasPreloadedAttachments;
        private bool _hasDeleteButton;
        private string _vesselId;
        private KPI _orderStatusColor;
        private bool _isActionsOpen;
        /// <summary>
        /// Backing field for the attachment collection; InitialiseAttachments creates it only while
        /// it is null, and Cleanup disposes and clears it.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// Set by OnReceivedQtyChanged when the received quantity exceeds the ordered quantity.
        /// </summary>
        private bool _isErrorTriangleVisible;
        private bool _isRecvPortNotMandatory;
        private bool _isHasPlannedMaintenanceAccess;
        private bool _checkPlannedMaintenanceAccess;

        private int? _whQuantityReceived;
        private int? _whDamagedQuantity;
        private string _whDamagedQuantityRemark;
        private bool? _whIncorrectItem;
        private bool? _whPoorQuality;
        private DateTime? _whDateReceived;
        private bool _isBelvitoCatalogItemMapped;

        /// <summary>
        /// Commands are created lazily on first access and cached here; Cleanup nulls them, so a
        /// later access builds fresh instances.
        /// </summary>
        private RelayCommand _viewAttachmentsCommand;
        private RelayCommand _viewSpareDetailCommand;
        private RelayCommand _viewUniqueIdentifierCommand;
        #endregion

        #region property
        /// <summary>
        /// Every entity-backed property follows one pattern: the getter yields null when there is
        /// no Entity, and the setter does nothing without one. The entity is written and the
        /// wrapper marked dirty only on a real change, while PropertyChanged is raised on every
        /// set.
        /// </summary>
        public PurchaseOrderStatus? Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed nullables, so null against null counts as
                    // unchanged and null against a value counts as a change.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings re-read the value on
                    // every set.
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public int? ReceivedQty
        {
            get
            {
                return Entity?.ReceivedQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                        // The handler runs after the entity holds the new value, so its comparison
                        // against QuantityOrdered uses the updated quantity.
                        OnReceivedQtyChanged();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get
            {
                return Entity?.ReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the dirty flag is set.
                        OnReceivedDateChanged();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        public bool? CertificateRequired
        {
            get
            {
                return Entity?.CertificateRequired;
            }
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
            get
            {
                return Entity?.CertificateReceived;
            }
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
            get
            {
                return Entity?.IsCritical;
            }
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

        public PurchaseOrderPriority? Priority
        {
            get
            {
                return Entity?.Priority;
            }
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

        public int? QuantityRequested
        {
            get
            {
                return Entity?.QuantityRequested;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityRequested, value))
                    {
                        Entity.QuantityRequested = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityRequested);
                }
            }
        }

        public decimal? UnitCost
        {
            get
            {
                return Entity?.UnitCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        public int? TechMinQty
        {
            get
            {
                return Entity?.TechMinQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechMinQty, value))
                    {
                        Entity.TechMinQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechMinQty);
                }
            }
        }

        public int? OperationalMinQty
        {
            get
            {
                return Entity?.OperationalMinQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalMinQty, value))
                    {
                        Entity.OperationalMinQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMinQty);
                }
            }
        }

        public int? MinReorderLevel
        {
            get
            {
                return Entity?.MinReorderLevel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinReorderLevel, value))
                    {
                        Entity.MinReorderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinReorderLevel);
                }
            }
        }

        public int? ROB
        {
            get
            {
                return Entity?.ROB;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        public int? PackingQuality
        {
            get
            {
                return Entity?.PackingQuality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackingQuality, value))
                    {
                        Entity.PackingQuality = value;
                        AddConditionalIsDirty();
                        // Also reached through the IsPackingQualityGood setter, which writes 1 or
                        // 0 into this property.
                        OnPackingQualityChanged();
                    }
                    RaisePropertyChanged(() => PackingQuality);
                }
            }
        }

        public int? DamagedQuantity
        {
            get
            {
                return Entity?.DamagedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                        // The handler may set DamagedQuantity back to 0, which re-enters this
                        // setter; the second pass stops once the value is already 0, because
                        // Equals then reports no change.
                        OnDamagedQuantityChanged();
                    }
                    RaisePropertyChanged(() => DamagedQuantity);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            get
            {
                return Entity?.WarrantyDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        public decimal? InventoryWeight
        {
            get
            {
                return Entity?.InventoryWeight;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryWeight, value))
                    {
                        Entity.InventoryWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryWeight);
                }
            }
        }

        public decimal? InventoryVolume
        {
            get
            {
                return Entity?.InventoryVolume;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryVolume, value))
                    {
                        Entity.InventoryVolume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InventoryVolume);
                }
            }
        }

        public int? PreviouslyReceivedQuantity
        {
            get
            {
                return Entity?.PreviouslyReceivedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviouslyReceivedQuantity, value))
                    {
                        Entity.PreviouslyReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviouslyReceivedQuantity);
                }
            }
        }

        public int? PreviouslyDamagedQuantity
        {
            get
            {
                return Entity?.PreviouslyDamagedQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviouslyDamagedQuantity, value))
                    {
                        Entity.PreviouslyDamagedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviouslyDamagedQuantity);
                }
            }
        }
        #endregion

        #region event methods
        /// <summary>
        /// Initialisation order: the certificate flag and mapping flag are derived from the loaded
        /// entity, then the validation rules are registered, then the attachment collection is
        /// built from the line's vessel and order line ids.
        /// </summary>
        private void OnInitialised()
        {
            // Assigned to the field directly, with no change notification; a null
            // CertificateReceived counts as not selected.
            _isCertificateSelected = CertificateReceived == true;
            // An item counts as mapped only when it has a source id and its catalog source key
            // equals the Belvito key.
            _isBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) &&
                                         VlkIdCatalogSource == EnumsHelper.GetKeyValue(CatalogSource.Belvito);
            RaisePropertyChanged(() => IsBelvitoCatalogItemMapped);

            // Registered before attachments are created; the rules are lambdas, so they read the
            // current property values each time they run.
            CreateValidations();
            InitialiseAttachments();
        }
        /// <summary>
        /// Only forwards the edit to the owner callback; the port value itself is kept elsewhere.
        /// </summary>
        private void OnReceivedPortChanged()
        {
            if (_onSelect != null)
                _onSelect(null, false);
        }

        private void OnReceivedQtyChanged()
        {
            // The lifted comparison is false when either value is null; for example 12 received
            // against 10 ordered shows the triangle, and 10 against 10 hides it.
            _isErrorTriangleVisible = ReceivedQty > QuantityOrdered;
            RaisePropertyChanged(() => IsErrorTriangleVisible);

            if (_onSelect != null)
                _onSelect(null, false);
        }

        private void OnReceivedDateChanged()
        {
            if (_onSelect != null)
                _onSelect(null, false);
        }

        private void OnPackingQualityChanged()
        {
            if (_onSelect != null)
                _onSelect(null, false);
        }

        private void OnDamagedQuantityChanged()
        {
            //reset damaged qty to 0 if reoceived qty is less than damaged qty+used qty;

            if (ReceivedQty < (DamagedQuantity.GetValueOrDefault() + PartsUsedQuantity))
            {
                // Example: 10 received, 6 used, 5 damaged gives 11 > 10, so damaged becomes 0.
                // When ReceivedQty is null the lifted comparison is false and nothing is reset.
                DamagedQuantity = 0;
            }

            // Derived after the possible reset, so a damaged quantity that was reset to 0 leaves
            // PoorQuality false.
            PoorQuality = DamagedQuantity > 0;

            if (_onSelect != null)
                _onSelect(null, false);
        }


        private void OnRemarkForDamagedQuantityChanged()
        {
            if (_onSelect != null)
                _onSelect(null, false);
        }

        private void OnPartsUsedQuantityChanged()
        {
            // Same bound as the damaged check: received must cover damaged plus used, with a null
            // damaged quantity treated as 0.
            if (ReceivedQty < (DamagedQuantity.GetValueOrDefault() + PartsUsedQuantity))
            {
                // Here the used quantity is cleared instead of the damaged one, so the field most
                // recently edited is the one that gets reset.
                PartsUsedQuantity = 0;
            }

            if (_onSelect != null)
                _onSelect(null, false);
        }
        #endregion

        #region methods
        /// <summary>
        /// Lifted equality: 5 received and 5 damaged is rejected, and two null values also compare
        /// equal and count as rejected.
        /// </summary>
        public bool IsRejected => ReceivedQty == DamagedQuantity;

        public bool IsPackingQualityGood
        {
            get
            {
                bool isTrue = false;

                if (Entity != null)
                {
                    if (PackingQuality.HasValue)
                    {
                        // The range check from 1 to 1 holds for the value 1 only; 0, 2 or a null
                        // value all read as false.
                        isTrue = PackingQuality.Value >= 1 && PackingQuality.Value <= 1;
                    }
                }

                return isTrue;
            }
            set
            {
                if (Entity != null)
                {
                    // Writing through PackingQuality keeps the dirty flag, change notification and
                    // owner callback on the same path as a direct edit.
                    PackingQuality = value == true ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// True when the received quantity equals used plus damaged, for example 10 received with 7
        /// used and 3 damaged, or when the whole receipt is damaged.
        /// </summary>
        public bool CanAllocateLocation => ReceivedQty == (PartsUsedQuantity + DamagedQuantity.GetValueOrDefault()) || IsRejected;

        #endregion

        #region command

        public RelayCommand ViewAttachmentsCommand
        {
            // CanViewAttachments serves as the can-execute check; the pair is captured when the
            // command is first built.
            get { return _viewAttachmentsCommand ?? (_viewAttachmentsCommand = new RelayCommand(ViewAttachments, CanViewAttachments)); }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get { return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail)); }
        }

        public RelayCommand ViewUniqueIdentifierCommand
        {
            get { return _viewUniqueIdentifierCommand ?? (_viewUniqueIdentifierCommand = new RelayCommand(ViewUniqueIdentifier, CanViewUniqueIdentifier)); }
        }

        private void ViewSpareDetail()
        {
            // The menu item is keyed by the line's vessel and typed as a spare, and it is passed
            // with VivId and ComponentId to the spare editor navigation.
            var userMenuItem = new UserMenuItem { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Spare };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, userMenuItem, VivId, ComponentId, null, true);
        }

        public async Task UploadAttachments()
        {
            if (Attachments != null)
            {
                // Skipped when the collection is null, for example after Cleanup; uploads are
                // filed under the line's vessel, order line id and the spares order line category.
                await Attachments.UploadAttachments(_vesselId, OrderLineId, DocumentCategory.SparesOrderLine, null);
            }
        }

        /// <summary>
        /// Same null-checked invocation as in OnPortSelected.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion

        #region private methods

        private void CreateValidations()
        {
            AddPropertyValidation(() => ReceivedQty, ValidateReceivedQty);
            // Nested conditional: a blank port is an error only while the line is selected and the
            // port is mandatory; in every other case the rule returns an empty string, meaning
            // valid.
            AddPropertyValidation(() => ReceivedPort, () => IsSelect && !(IsRecvPortNotMandatory) ? string.IsNullOrWhiteSpace(ReceivedPort) ? "Received port cannot be blank." : string.Empty : string.Empty);
            
            AddPropertyValidation(() => ReceivedDate, () =>
            {
                if (!IsSelect) return string.Empty;
                // Only the date parts are compared, so any time today passes and tomorrow fails;
                // the check uses the local clock.
                if (ReceivedDate != null) return ReceivedDate.Value.Date > DateTime.Now.Date ? "Received date cannot be greater than current date." : string.Empty;
                return "Received date cannot be blank.";
            });

            AddPropertyValidation(() => DamagedQuantity, () =>
            {
                if (!IsSelect) return string.Empty;
                // A null on either side makes the lifted comparison false, so no error is
                // reported.
                return DamagedQuantity > ReceivedQty ? "Damaged quantity cannot be greater than received quantity." : string.Empty;
            });

            AddPropertyValidation(() => RemarkForDamagedQuantity, () =>
            {
                if (IsSelect)
                {
                    // A remark is required only for a selected line with a positive damaged
                    // quantity.
                    if (DamagedQuantity > 0)
                        return string.IsNullOrWhiteSpace(RemarkForDamagedQuantity) ? "Remarks cannot be blank" : string.Empty;
                }
                return string.Empty;
            });

            // The used quantity rule applies to service lines only. _isService is read when the
            // rule runs, as the constructors set it after this one has registered the rules.
            AddPropertyValidation(() => PartsUsedQuantity, () =>
            {
                // Used may not exceed received minus damaged, with nulls read as 0; for example 10
                // received and 3 damaged allow up to 7 used, so 8 returns the error.
                if (!_isService || !IsSelect || PartsUsedQuantity <= (ReceivedQty.GetValueOrDefault() - DamagedQuantity.GetValueOrDefault()))
                    return string.Empty;
                return "Used quantity cannot be greater than received quantity.";
            });
        }

        private string ValidateReceivedQty()
        {
            if (IsSelect)
            {
                if (ReceivedQty == 0)
                {
                    return "Received quantity cannot be zero or blank.";
                }

            }

            return string.Empty;
        }

        private void InitialiseAttachments()
        {
            // Guards against replacing an existing collection, so a second call keeps the
            // attachments already loaded.
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            }
        }

        /// <summary>
        /// A new parameter object is built on each call, so it reflects the vessel id and order
        /// line id current at that moment.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.SparesGoodReceipt,
                VesselId = _vesselId,
                Category = DocumentCategory.SparesOrderLine,
                SourceId = OrderLineId,
                EtxId = "GLAS00000149"
            };
        }

        private void ViewAttachments()
        {
            // Passes the live attachment collection together with fresh parameters, so the dialog
            // works on the same documents this line later uploads.
            var vp = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = HasDeleteButton,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = HasPreloadedAttachments,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = new OrderLineAttachmentViewModel(NavigationContext, this)
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, vp);
        }

        private void ViewUniqueIdentifier()
        {
            // The requested quantity sent to the dialog is the received quantity, with null sent
            // as 0, and the order line id goes in as RodId.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = VesselId,
                DrawingPosition = DrawingPosition,
                PlateSheetNo = PlateSheetNo,
                VivId = VivId,
                MakerRefNo = MakerRefNo,
                ReqQuantity = ReceivedQty ?? 0,
                PartName = PartName,
                RodId = OrderLineId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewUniqueIdentifierDialog(NavigationContext, navigationParameter);
        }

        private void OnPortSelected(PortLookupWrapper selectedItem)
        {
            // Clearing the lookup blanks the port rather than leaving the old value, so the
            // mandatory port rule can then report it.
            ReceivedPort = selectedItem != null ? selectedItem.DisplayPortNameWithCountryCode : string.Empty;

            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion


        #region dispose

        /// <summary>
        /// Callbacks are cleared first so that no owner is notified during teardown, then the child
        /// view models are cleaned and released.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelect != null)
                _onSelect = null;

            if (SelectionChanged != null)
                SelectionChanged = null;

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            // Releasing the cached commands drops their delegates, which point back at this
            // instance.
            _viewAttachmentsCommand = null;
            _viewSpareDetailCommand = null;
            _viewUniqueIdentifierCommand = null;
            // Base cleanup runs last, after all state owned by this class has been released.
            base.Cleanup();
        }

        #endregion
    }
}
