/*
 * Wraps one goods-receipt line entity for editing. Entity-backed properties pass reads and writes
 * through to the wrapped record and mark the wrapper dirty when a value really changes, while a
 * second set of properties holds values that are computed or supplied only in the view model.
 * Construction branches on whether the line is a service. Service lines default the received
 * quantity and derive an outstanding balance, while goods lines default the unit price from the
 * quoted amount and derive a discounted price; both then compute the received total, register
 * validation rules and create the attachments collection. Later edits to received quantity, unit
 * price or discount percent go through partial change hooks into the same total recalculation.
 * Commands load spare-part and auxiliary details from the purchasing API, keep the first result,
 * and open the spare and attachment screens.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityGoodReceiptDetailResponseViewModel : BaseEntityWrapper<EntityGoodReceiptDetailResponse>
    {
        /// <summary>
        /// Callback supplied by the selecting constructor; the single-purpose constructor passes
        /// null. Cleanup clears it so the owner is no longer referenced.
        /// </summary>
        private Action<EntityGoodReceiptDetailResponseViewModel, bool> _onSelect;
        /// <summary>
        /// Public delegate field rather than an event, so any holder can replace or clear it.
        /// RaiseSelectionChanged invokes it only when it is set, and Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;
        private DateTime? _generalLedgerCutoffDate;
        private bool _isActionsOpen;
        /// <summary>
        /// Fixed at construction and never reassigned. It chooses the service or goods formula for
        /// balance, totals, default selection and validation, and whether the used-quantity rule is
        /// registered at all.
        /// </summary>
        private bool _isService;
        private bool _hasPreloadedAttachments;
        private bool _hasDeleteButton;
        private bool _isSelect;
        private bool _isCertificateSelected;
        private bool _isGoodsReceiptEnable;
        private KPI _orderStatusColor;
        /// <summary>
        /// Once this is non-null, GetPartDetailAsync returns without calling the service again, so
        /// each instance loads part details at most once until Cleanup.
        /// </summary>
        private EntitySparePartDetailViewModel _entityPartDetails;
        /// <summary>
        /// Created once by InitialiseAttachments and handed to the attachment viewer, so uploads
        /// and the viewer share the same collection.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private decimal? _totalReceivedAmount;
        private decimal? _balanceAmount;
        private decimal? _balanceAmountWithoutDiscount;
        private decimal? _receivedAmount;
        /// <summary>
        /// Null means not loaded yet. GetAuxiliaryDetailsAsync fetches only while it is null, and
        /// Cleanup resets it to null after clearing it.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        private int? _previouslyDamagedQty;
        private decimal? _discountedUnitPrice;
        private RelayCommand<string> _getSparePartDetailCommand;
        private RelayCommand<string> _viewSpareCommand;
        private RelayCommand _viewAttachmentsCommand;
        private RelayCommand _getAuxiliaryDetailsCommand;

        #region Custom code
        /// <summary>
        /// True when every received unit is accounted for as used or damaged, or when the whole
        /// line is rejected. For example, received 5, used 3 and damaged 2 gives 5 == 3 + 2, which
        /// is true. A null ReceivedQty never equals the int sum, so only the rejected case can make
        /// it true then.
        /// </summary>
        public bool CanAllocateLocation => ReceivedQty == PartsUsedQuantity + (DamagedQuantity ?? 0) || IsRejected;

        /// <summary>
        /// The line counts as rejected when earlier and current damage together equal the ordered
        /// quantity. For example, ordered 10, previously damaged 6 and damaged now 4 gives 10 == 6
        /// + 4. Null damage counts as zero.
        /// </summary>
        public bool IsRejected => QuantityOrdered == (PreviouslyDamagedQty ?? 0) + (DamagedQuantity ?? 0);

        public bool IsPackingQualityGood
        {
            // The two bounds together accept only the value 1, so 0, 2 or a null PackingQuality
            // all read as false.
            get => Entity?.PackingQuality is not null && PackingQuality >= 1 && PackingQuality <= 1;
            set
            {
                if (Entity is not null)
                {
                    // Writes through the PackingQuality property rather than the entity, so the
                    // dirty mark and the PackingQuality notification happen as for a direct edit.
                    PackingQuality = (value) ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// Commands are created on first access and then cached. Cleanup nulls three of these
        /// fields, so reading one after cleanup builds a new command.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand => _getSparePartDetailCommand ??= new RelayCommand<string>(GetSparePartDetail);

        public RelayCommand<string> ViewSpareCommand => _viewSpareCommand ??= new RelayCommand<string>(ViewSpares);

        public RelayCommand ViewAttachmentsCommand => _viewAttachmentsCommand ??= new RelayCommand(ViewAttachments);

        /// <summary>
        /// Its handler starts the auxiliary load without waiting; the list appears later through
        /// the AuxiliaryList notification.
        /// </summary>
        public RelayCommand GetAuxiliaryDetailsCommand => _getAuxiliaryDetailsCommand ??= new RelayCommand(GetAuxiliryDetails);
        #endregion

        #region EntityGoodReceiptDetailResponse Properties

        /// <summary>Gets/sets entity property OrderLineId</summary>
        public string OrderLineId
        {
            get => Entity?.OrderLineId;
            set
            {
                if (Entity is not null)
                {
                    // Each entity-backed setter follows this pattern: compare with the stored
                    // value, write and mark dirty only on a real change, then notify. With no
                    // entity the setter does nothing at all.
                    if (!Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal and nothing was written, so bound views
                    // refresh on every assignment while an entity is present.
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        /// <summary>Gets/sets entity property PartName</summary>
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property MakerRefNo</summary>
        public string MakerRefNo
        {
            get => Entity?.MakerRefNo;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property DrawingPosition</summary>
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property Unit</summary>
        public string Unit
        {
            get => Entity?.Unit;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property QuantityOrdered</summary>
        public int QuantityOrdered
        {
            // Non-nullable wrappers such as this return the type's default, here 0, when there is
            // no entity. IsRejected and the received-quantity validation see 0 in that case.
            get => Entity?.QuantityOrdered ?? default;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property PSO_IDOrder</summary>
        public string PsoIdOrder
        {
            get => Entity?.PsoIdOrder;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PsoIdOrder, value))
                    {
                        Entity.PsoIdOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoIdOrder);
                }
            }
        }

        /// <summary>Gets/sets entity property PSO_ID</summary>
        public string PsoId
        {
            get => Entity?.PsoId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PsoId, value))
                    {
                        Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoId);
                }
            }
        }

        /// <summary>Gets/sets entity property PSO_Description</summary>
        public string PsoDescription
        {
            get => Entity?.PsoDescription;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PsoDescription, value))
                    {
                        Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsoDescription);
                }
            }
        }

        /// <summary>Gets/sets entity property ReceivedQty</summary>
        public int? ReceivedQty
        {
            // Stays nullable. The validation rules treat null separately from zero, and
            // CanAllocateLocation is false while it is null unless the line is rejected.
            get => Entity?.ReceivedQty;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                        // Runs after the new value is stored and marked dirty, so the total is
                        // recomputed from the updated quantity. Assigning the same value again
                        // skips it.
                        OnReceivedQtyChanged();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }

        /// <summary>Gets/sets entity property ReceivedDate</summary>
        public DateTime? ReceivedDate
        {
            get => Entity?.ReceivedDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        /// <summary>Gets/sets entity property CertificateRequired</summary>
        public bool? CertificateRequired
        {
            get => Entity?.CertificateRequired;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property CertificateReceived</summary>
        public bool? CertificateReceived
        {
            get => Entity?.CertificateReceived;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property PoorQuality</summary>
        public bool PoorQuality
        {
            get => Entity?.PoorQuality ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PoorQuality, value))
                    {
                        Entity.PoorQuality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoorQuality);
                }
            }
        }

        /// <summary>Gets/sets entity property IncorrectItem</summary>
        public bool IncorrectItem
        {
            get => Entity?.IncorrectItem ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.IncorrectItem, value))
                    {
                        Entity.IncorrectItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncorrectItem);
                }
            }
        }

        /// <summary>Gets/sets entity property IsCritical</summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property EPI_ID</summary>
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property ComponentName</summary>
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>Gets/sets entity property ComponentPosition</summary>
        public string ComponentPosition
        {
            get => Entity?.ComponentPosition;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        /// <summary>Gets/sets entity property ComponentClassCode</summary>
        public string ComponentClassCode
        {
            get => Entity?.ComponentClassCode;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        /// <summary>Gets/sets entity property ComponentModel</summary>
        public string ComponentModel
        {
            get => Entity?.ComponentModel;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }

        /// <summary>Gets/sets entity property ComponentMaker</summary>
        public string ComponentMaker
        {
            get => Entity?.ComponentMaker;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }

        /// <summary>Gets/sets entity property OrderLineNumber</summary>
        public int OrderLineNumber
        {
            get => Entity?.OrderLineNumber ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderLineNumber, value))
                    {
                        Entity.OrderLineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineNumber);
                }
            }
        }

        /// <summary>Gets/sets entity property PAT_IDOrderPriority</summary>
        public string PatIdOrderPriority
        {
            get => Entity?.PatIdOrderPriority;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PatIdOrderPriority, value))
                    {
                        Entity.PatIdOrderPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdOrderPriority);
                }
            }
        }

        /// <summary>Gets/sets entity property QuantityRequested</summary>
        public int? QuantityRequested
        {
            get => Entity?.QuantityRequested;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property EPP_ID</summary>
        public string EppId
        {
            get => Entity?.EppId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }

        /// <summary>Gets/sets entity property UnitCost</summary>
        public decimal? UnitCost
        {
            get => Entity?.UnitCost;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property TechMinQty</summary>
        public int? TechMinQty
        {
            get => Entity?.TechMinQty;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property OperationalMinQty</summary>
        public int? OperationalMinQty
        {
            get => Entity?.OperationalMinQty;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property MinReorderLevel</summary>
        public int? MinReorderLevel
        {
            get => Entity?.MinReorderLevel;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property ROB</summary>
        public int? ROB
        {
            get => Entity?.ROB;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property PackingQuality</summary>
        public int? PackingQuality
        {
            // IsPackingQualityGood reads and writes this value; only 1 reads as good.
            get => Entity?.PackingQuality;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PackingQuality, value))
                    {
                        Entity.PackingQuality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackingQuality);
                }
            }
        }

        /// <summary>Gets/sets entity property DamagedQuantity</summary>
        public int? DamagedQuantity
        {
            // Feeds IsRejected, CanAllocateLocation and three validation rules: the
            // damaged-versus-received limit, the remark requirement and, for services, the
            // used-quantity limit.
            get => Entity?.DamagedQuantity;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamagedQuantity);
                }
            }
        }

        /// <summary>Gets/sets entity property RemarkForDamagedQuantity</summary>
        public string RemarkForDamagedQuantity
        {
            get => Entity?.RemarkForDamagedQuantity;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.RemarkForDamagedQuantity, value))
                    {
                        Entity.RemarkForDamagedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemarkForDamagedQuantity);
                }
            }
        }

        /// <summary>Gets/sets entity property PartsUsedQuantity</summary>
        public int PartsUsedQuantity
        {
            // For service lines its validation limits it to received minus damaged;
            // CanAllocateLocation also compares it with the received quantity.
            get => Entity?.PartsUsedQuantity ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PartsUsedQuantity, value))
                    {
                        Entity.PartsUsedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartsUsedQuantity);
                }
            }
        }

        /// <summary>Gets/sets entity property WarrantyDate</summary>
        public DateTime? WarrantyDate
        {
            get => Entity?.WarrantyDate;
            set
            {
                if (Entity is not null)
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

        /// <summary>Gets/sets entity property AttachmentCount</summary>
        public int AttachmentCount
        {
            get => Entity?.AttachmentCount ?? default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>Gets/sets entity property DiscountPercent</summary>
        public decimal? DiscountPercent
        {
            get => Entity?.DiscountPercent;
            set
            {
                if (Entity is not null)
                {
                    // The changing hook receives the incoming value by reference and may replace
                    // it before the equality check, so the stored value and the dirty decision
                    // follow the adjusted value.
                    OnDiscountPercentChanging(ref value);

                    if (!Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;
                        AddConditionalIsDirty();
                        // Called only when the stored discount really changed; its implementation
                        // below recomputes TotalReceivedAmount.
                        OnDiscountPercentChanged();
                    }
                    RaisePropertyChanged(() => DiscountPercent);
                }
            }
        }

        /// <summary>Gets/sets entity property PreviouslyReceivedUnitPrice</summary>
        public decimal? PreviouslyReceivedUnitPrice
        {
            get => Entity?.PreviouslyReceivedUnitPrice;
            set
            {
                if (Entity is not null)
                {
                    // The rounding hook below runs first, so a value that rounds to the stored
                    // price counts as unchanged and does not mark the wrapper dirty.
                    OnPreviouslyReceivedUnitPriceChanging(ref value);

                    if (!Equals(Entity.PreviouslyReceivedUnitPrice, value))
                    {
                        Entity.PreviouslyReceivedUnitPrice = value;
                        AddConditionalIsDirty();
                        // Recomputes TotalReceivedAmount from the rounded price that was just
                        // stored.
                        OnPreviouslyReceivedUnitPriceChanged();
                    }
                    RaisePropertyChanged(() => PreviouslyReceivedUnitPrice);
                }
            }
        }

        /// <summary>Gets/sets entity property PreviouslyReceivedQuantity</summary>
        public int? PreviouslyReceivedQuantity
        {
            get => Entity?.PreviouslyReceivedQuantity;
            set
            {
                if (Entity is not null)
                {
                    OnPreviouslyReceivedQuantityChanging(ref value);

                    if (!Equals(Entity.PreviouslyReceivedQuantity, value))
                    {
                        Entity.PreviouslyReceivedQuantity = value;
                        AddConditionalIsDirty();
                        // For service lines this recomputes BalanceAmount; for goods lines it has
                        // no effect.
                        OnPreviouslyReceivedQuantityChanged();
                    }
                    RaisePropertyChanged(() => PreviouslyReceivedQuantity);
                }
            }
        }

        /// <summary>Gets/sets entity property QuotedAmount</summary>
        public decimal? QuotedAmount
        {
            get => Entity?.QuotedAmount;
            set
            {
                if (Entity is not null)
                {
                    OnQuotedAmountChanging(ref value);

                    if (!Equals(Entity.QuotedAmount, value))
                    {
                        Entity.QuotedAmount = value;
                        AddConditionalIsDirty();
                        OnQuotedAmountChanged();
                    }
                    RaisePropertyChanged(() => QuotedAmount);
                }
            }
        }

        /// <summary>Gets/sets entity property PreviouslyReceivedTotalAmount</summary>
        public decimal? PreviouslyReceivedTotalAmount
        {
            get => Entity?.PreviouslyReceivedTotalAmount;
            set
            {
                if (Entity is not null)
                {
                    OnPreviouslyReceivedTotalAmountChanging(ref value);

                    if (!Equals(Entity.PreviouslyReceivedTotalAmount, value))
                    {
                        Entity.PreviouslyReceivedTotalAmount = value;
                        AddConditionalIsDirty();
                        OnPreviouslyReceivedTotalAmountChanged();
                    }
                    RaisePropertyChanged(() => PreviouslyReceivedTotalAmount);
                }
            }
        }

        /// <summary>
        /// Declaration and implementation of the same partial method; the
        /// PreviouslyReceivedQuantity setter calls it only after an actual change.
        /// </summary>
        partial void OnPreviouslyReceivedQuantityChanged();
        partial void OnPreviouslyReceivedQuantityChanged()
        {
            // Goods lines leave BalanceAmount untouched here.
            if (_isService)
            {
                // For services, the balance is the quoted amount less the rounded discount less the
                // total received so far. For example, 1000.00 - 50.00 - 250.00 = 700.00. Null
                // amounts count as zero.
                BalanceAmount = (QuotedAmount ?? 0) - decimal.Round((QuotedAmount ?? 0) * (DiscountPercent ?? 0) / 100, 2) - (PreviouslyReceivedTotalAmount ?? 0);
            }
        }

        partial void OnPreviouslyReceivedUnitPriceChanging(ref decimal? value);
        /// <summary>
        /// Rounds an incoming unit price to two decimals before the setter compares and stores it.
        /// A null price passes through as null.
        /// </summary>
        partial void OnPreviouslyReceivedUnitPriceChanging(ref decimal? value)
        {
            if (value.HasValue)
            {
                // decimal.Round with no mode rounds half to even, so 12.345 becomes 12.34 and
                // 12.355 becomes 12.36.
                value = decimal.Round(value ?? 0, 2);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a goods line that reports no selection, e.g. as the template of an attachments view.
        /// </summary>
        public EntityGoodReceiptDetailResponseViewModel(EntityGoodReceiptDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : this(entity, context, null, isStartMarkingDirty, false)
        {
        }

        /// <summary>
        /// Stores the service flag first, because every step that follows branches on it. Service
        /// lines then get a default received quantity, goods lines get a default selection from the
        /// order status, the callback is stored, and OnInitialised derives amounts, validations and
        /// attachments.
        /// </summary>
        public EntityGoodReceiptDetailResponseViewModel(EntityGoodReceiptDetailResponse entity, INavigationContext context, Action<EntityGoodReceiptDetailResponseViewModel, bool> onSelect, bool isStartMarkingDirty, bool isService) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Set before anything else reads it; OnInitialised, the validation rules and the hooks
            // all depend on it.
            _isService = isService;

            if (isService)
            {
                // received qty defaults to ordered qty when nothing was previously received
                if (!Entity!.PreviouslyReceivedQuantity.HasValue)
                {
                    // Writes the entity directly instead of using the ReceivedQty setter, so the
                    // wrapper is not marked dirty and no hook runs here. OnInitialised computes
                    // the total afterwards. For example, ordered 3 with nothing previously
                    // received gives a received quantity of 3.
                    Entity!.ReceivedQty = Entity.QuantityOrdered;
                }
                else
                {
                    // When a previous receipt exists, its quantity becomes the current received
                    // quantity, even if it is smaller than the ordered quantity.
                    Entity!.ReceivedQty = Entity!.PreviouslyReceivedQuantity;
                }
            }

            // Zero defaults keep the selection test below working when no entity was supplied.
            var prevRcvdQty = 0;
            var quantityOrdered = 0;

            if (entity is not null)
            {
                prevRcvdQty = entity.PreviouslyReceivedQuantity ?? 0;
                quantityOrdered = entity.QuantityOrdered;
            }

            if (!_isService)
            {
                // Goods lines start selected when their status is PartiallyReceived, Received or
                // CompletedRFQ, except a partial receipt that still has quantity outstanding. For
                // example, ordered 10 with 4 received gives 10 - 4 = 6 > 0, so the line is not
                // selected; ordered 10 with 10 received is selected.
                IsSelect = (PsoId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.PartiallyReceived)
                    || PsoId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Received)
                    || PsoId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.CompletedRFQ))
                    && !(PsoId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.PartiallyReceived) && quantityOrdered - prevRcvdQty > 0);
            }

            // Stored before OnInitialised, so the callback is in place by the time initialisation
            // runs.
            _onSelect = onSelect;
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs once from the constructor. It fills in the derived amounts for the service or goods
        /// case, sets the service default selection, seeds the certificate flag, computes the
        /// received total, registers validation rules and creates the attachments collection, in
        /// that order.
        /// </summary>
        private void OnInitialised()
        {
            if (_isService)
            {
                // A balance that is already set is kept; the balance and its no-discount twin are
                // derived only when BalanceAmount is still null.
                if (!BalanceAmount.HasValue)
                {
                    // The discount is rounded to two decimals before it is subtracted. For
                    // example, quoted 1000.00, discount 5% and 250.00 already received give
                    // 1000.00 - 50.00 - 250.00 = 700.00.
                    BalanceAmount = (QuotedAmount ?? 0) - decimal.Round((QuotedAmount ?? 0) * (DiscountPercent ?? 0) / 100, 2) - (PreviouslyReceivedTotalAmount ?? 0);
                    // Same as above without the discount. With the same figures this is 1000.00 -
                    // 250.00 = 750.00.
                    BalanceAmountWithoutDiscount = (QuotedAmount ?? 0) - (PreviouslyReceivedTotalAmount ?? 0);
                }
            }
            else if (!_isService)
            {
                if (!PreviouslyReceivedUnitPrice.HasValue)
                {
                    // Goes through the setter, so the quoted amount is rounded to two decimals,
                    // marked dirty if it differs, and the total hook fires.
                    PreviouslyReceivedUnitPrice = QuotedAmount;
                }
                // The unit price after discount, rounded to two decimals. For example, 25.00 at
                // 10% gives 25.00 - 2.50 = 22.50. It is assigned only here, so later price or
                // discount edits in this class change TotalReceivedAmount but not this value.
                DiscountedUnitPrice = decimal.Round((PreviouslyReceivedUnitPrice ?? 0) - (PreviouslyReceivedUnitPrice ?? 0) * (DiscountPercent ?? 0) / 100, 2);
            }

            if (_isService)
            {
                // Service lines replace any earlier selection: they are selected only when the
                // status is Received.
                IsSelect = PsoId == EnumsHelper.GetKeyValue(EntityPurchaseOrderStatus.Received);
            }
            // Assigned to the field directly, so no notification is raised for the certificate
            // selection.
            _isCertificateSelected = CertificateReceived ?? false;
            // Runs after the defaults above so the total uses the final received quantity, unit
            // price and discount.
            UpdateTotalReceivedAmount();
            // Registered after IsSelect is settled. The rules are lambdas that read IsSelect,
            // _isService and the current values each time they are evaluated.
            CreateValidations();
            InitialiseAttachments();
        }

        /// <summary>
        /// Service lines multiply the received quantity by the unit price with no discount; goods
        /// lines apply the discount percent to the unit price first. The result is rounded to two
        /// decimals once, at the end. Nulls count as zero.
        /// </summary>
        private void UpdateTotalReceivedAmount()
        {
            if (_isService)
            {
                // For example, 4 × 25.00 = 100.00.
                TotalReceivedAmount = decimal.Round(((ReceivedQty ?? 0) * (PreviouslyReceivedUnitPrice ?? 0)), 2);
            }
            else
            {
                // For example, 4 × (25.00 - 25.00 × 10 / 100) = 4 × 22.50 = 90.00.
                TotalReceivedAmount = decimal.Round(((ReceivedQty ?? 0) * ((PreviouslyReceivedUnitPrice ?? 0) - ((PreviouslyReceivedUnitPrice ?? 0) * (DiscountPercent ?? 0) / 100))), 2);
            }
        }

        /// <summary>
        /// These three hooks run only after a real change to their property and all recompute the
        /// same total.
        /// </summary>
        partial void OnReceivedQtyChanged()
        {
            UpdateTotalReceivedAmount();
        }

        partial void OnPreviouslyReceivedUnitPriceChanged()
        {
            UpdateTotalReceivedAmount();
        }

        partial void OnDiscountPercentChanged()
        {
            UpdateTotalReceivedAmount();
        }

        /// <summary>
        /// Does nothing when no attachments collection exists. Otherwise it uploads under the
        /// PO_Attachments category with the line's current OrderLineId as the source.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (Attachments is not null)
            {
                await Attachments.UploadAttachments(null, OrderLineId, DocumentCategory.PO_Attachments, null);
            }
        }

        /// <summary>
        /// Checks the field so a second call keeps the existing collection and its pending
        /// documents.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (_attachments is null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            }
        }

        /// <summary>
        /// Builds a new parameter object on each call, so SourceId reflects OrderLineId at that
        /// moment. ViewAttachments and InitialiseAttachments both use it.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            var parameters = new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.EntityOrderLineDetail,
                Category = DocumentCategory.PO_Attachments,
                SourceId = OrderLineId,
                EtxId = "GLAS00000168"
            };

            return parameters;
        }

        /// <summary>
        /// Does nothing once part details exist. Otherwise it replaces the current cancellation
        /// token, marks the view model busy, awaits the purchasing API and always clears the busy
        /// mark.
        /// </summary>
        private async Task GetPartDetailAsync(string? selectedPartId)
        {
            if (_entityPartDetails is null)
            {
                #region Service Call
                EntitySparePartDetail? entitySparePartDetail = null;

                // The old token is released and a new one created before each request, so this
                // call runs under a token of its own.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Paired with RemoveIsBusy in the finally block, so the busy count is restored on
                // success, cancellation or any other exception.
                AddIsBusy();

                try
                {
                    entitySparePartDetail = await VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException)
                {
                    //Intentionally left blank
                }
                finally
                {
                    RemoveIsBusy();
                }
                #endregion

                // A cancelled or empty response still produces an empty detail view model.
                // EntityPartDetails is then non-null, so later calls do not query the service
                // again.
                if (entitySparePartDetail is not null)
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(entitySparePartDetail, NavigationContext);
                }
                else
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Opens the spare screen for the given id, using this line's EppId and EpiId and a fixed
        /// true flag.
        /// </summary>
        private void ViewSpares(string? coyId)
        {
            VMService.ModuleNavigationService.Purchasing.NavigateEntityAddEditSpare(NavigationContext, coyId, EppId, EpiId, true);
        }

        /// <summary>
        /// Hands the shared attachments collection and this view model to the viewer, so documents
        /// added there are the ones UploadAttachments later sends.
        /// </summary>
        private void ViewAttachments()
        {
            var parameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = HasDeleteButton,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = HasPreloadedAttachments,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = this
            };

            VMService.ModuleNavigationService.Purchasing.NavigateViewEntityOrderLineAttachment(NavigationContext, parameters);
        }

        private void GetAuxiliryDetails()
        {
            // The task is kept only in a local and not awaited, so the command returns at once.
            var task = GetAuxiliaryDetailsAsync();
        }

        /// <summary>
        /// Fetches only when nothing is loaded yet, an entity exists and it reports at least one
        /// auxiliary record. Unlike the part load it sets no busy mark.
        /// </summary>
        private async Task GetAuxiliaryDetailsAsync()
        {
            if (AuxiliaryList is null && Entity is not null && Entity.AuxiliaryCount > 0)
            {
                #region Service API

                // Replaces the shared cancellation token, the same one that GetPartDetailAsync
                // uses.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    IPurchasingServiceCoreAPI purchasingApi = VMService.DataService.PurchasingDataserviceAPI;
                    GetEntityAuxiliaryDetailByEolIdRequest request = new GetEntityAuxiliaryDetailByEolIdRequest
                    {
                        EntityOrderLineId = OrderLineId
                    };

                    // If the call is cancelled or returns null, the list stays null and the next
                    // command runs the request again.
                    AuxiliaryList = await purchasingApi.GetEntityAuxiliaryDetailByEolId(request, token);

                }
                #endregion
                catch (OperationCanceledException)
                {
                    //Intentionally left blank
                }
            }
        }

        /// <summary>
        /// Invokes the SelectionChanged delegate only when one is attached, so a cleaned-up or
        /// unsubscribed instance does nothing.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged is not null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns a message, or string.Empty when none
        /// of its conditions hold. Unselected lines pass every rule.
        /// </summary>
        private void CreateValidations()
        {
            // Applies to selected goods lines only. A null or zero quantity reports blank. A
            // quantity above ordered minus previously received reports too large. For example,
            // ordered 10 with 4 received: 7 fails and 6 passes. With no entity, previously
            // received counts as zero.
            AddPropertyValidation(() => ReceivedQty,
                () => IsSelect && !_isService && ReceivedQty != null
                ? ReceivedQty == 0 ? "Received quantity cannot be zero or blank."
                : ReceivedQty > QuantityOrdered - (Entity is not null ? PreviouslyReceivedQuantity ?? 0 : 0) ? "Received quantity cannot be greater than order quantity." : string.Empty
                : IsSelect && !_isService && ReceivedQty is null ? "Received quantity cannot be zero or blank." : string.Empty);

            AddPropertyValidation(() => PreviouslyReceivedUnitPrice,
                () => GetAmountValidation());

            AddPropertyValidation(() => ReceivedDate,
                () => ReceivedDateValidation());

            // Comparisons with null are false in C#, so there is no error when either quantity is
            // null.
            AddPropertyValidation(() => DamagedQuantity,
                () => IsSelect ? DamagedQuantity > ReceivedQty ? "Damaged quantity cannot be greater than received quantity." : string.Empty : string.Empty);

            // A remark is required only for a selected line with more than zero damaged units; a
            // whitespace-only remark counts as blank.
            AddPropertyValidation(() => RemarkForDamagedQuantity,
                () => IsSelect && (DamagedQuantity is not null && DamagedQuantity > 0) && string.IsNullOrWhiteSpace(RemarkForDamagedQuantity) ? "Remarks cannot be blank" : string.Empty);

            // Registered only for lines constructed as services; goods lines never get this rule.
            if (_isService)
            {
                // Used units may not exceed received minus damaged. For example, received 5 with 2
                // damaged allows at most 3.
                AddPropertyValidation(() => PartsUsedQuantity,
                    () => IsSelect && PartsUsedQuantity > (ReceivedQty ?? 0) - (DamagedQuantity ?? 0) ? "Used quantity cannot be greater than received quantity." : string.Empty);
            }
        }

        /// <summary>
        /// Checks run in order and the first failure wins: missing, future, before this month, then
        /// on or before the ledger cutoff. Both bounds use the local clock from DateTime.Now.
        /// </summary>
        private string ReceivedDateValidation()
        {
            var result = string.Empty;
            var CurrentMonthStartDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            if (IsSelect)
            {
                if (!ReceivedDate.HasValue)
                {
                    result = "Received date cannot be blank.";
                }
                else if (ReceivedDate.HasValue && ReceivedDate.Value.Date > DateTime.Now.Date)
                {
                    // Only the date parts are compared, so any time today passes.
                    result = "Received date cannot be greater than current date.";
                }
                else if (ReceivedDate.HasValue
                    && ReceivedDate.Value.Date < CurrentMonthStartDay.Date)
                {
                    // For example, when today is in March, any date in February or earlier fails,
                    // even if it is after the ledger cutoff.
                    result = "Receipt date can only be in the current month.";
                }
                else if (ReceivedDate.HasValue
                    && GeneralLedgerCutoffDate.HasValue
                    && ReceivedDate.Value.Date <= GeneralLedgerCutoffDate.Value.Date)
                {
                    // A date equal to the cutoff also fails. With no cutoff set, this check is
                    // skipped.
                    result = "Received date is not in open period.";
                }
            }
            return result;
        }

        /// <summary>
        /// A selected line needs a non-zero unit price. Service lines also may not exceed the
        /// outstanding BalanceAmount, and a null balance counts as zero.
        /// </summary>
        private string GetAmountValidation()
        {
            var result = string.Empty;

            if (IsSelect)
            {
                if (PreviouslyReceivedUnitPrice is null || PreviouslyReceivedUnitPrice == 0)
                {
                    result = "Received amount cannot be zero or blank.";
                }
                else if (_isService && (PreviouslyReceivedUnitPrice ?? 0) > (BalanceAmount ?? 0))
                {
                    // For example, with a balance of 700.00, 750.00 fails and 700.00 passes.
                    result = "Received amount cannot be greater than outstanding amount.";
                }
            }

            return result;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases callbacks, the loaded part details, the auxiliary list and three cached
        /// commands, then runs the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelect is not null)
            {
                _onSelect = null;
            }
            if (SelectionChanged is not null)
            {
                SelectionChanged = null;
            }
            if (_entityPartDetails is not null)
            {
                // The child view model is cleaned up before the reference is dropped.
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }
            if (_auxiliaryList is not null)
            {
                // The list is emptied before it is released, so anything else holding the same
                // list sees it empty.
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            // With these fields null, the next read of a command property builds a new command.
            _viewSpareCommand = null;
            _getSparePartDetailCommand = null;
            _getAuxiliaryDetailsCommand = null;

            // Runs after the derived state is released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Declarations of the remaining partial hooks that the setters call. In C#, a partial
        /// method with no body anywhere in the type compiles to nothing, and its calls are dropped.
        /// </summary>
        partial void OnReceivedQtyChanged();
        partial void OnDiscountPercentChanging(ref decimal? value);
        partial void OnDiscountPercentChanged();
        partial void OnPreviouslyReceivedUnitPriceChanged();
        partial void OnPreviouslyReceivedQuantityChanging(ref int? value);
        partial void OnQuotedAmountChanging(ref decimal? value);
        partial void OnQuotedAmountChanged();
        partial void OnPreviouslyReceivedTotalAmountChanging(ref decimal? value);
        partial void OnPreviouslyReceivedTotalAmountChanged();

        /// <summary>
        /// Supplied from outside; ReceivedDateValidation rejects received dates on or before it.
        /// Setting it stores and notifies without marking the wrapper dirty.
        /// </summary>
        public DateTime? GeneralLedgerCutoffDate
        {
            get { return _generalLedgerCutoffDate; }
            set
            {
                _generalLedgerCutoffDate = value;
                RaisePropertyChanged(() => GeneralLedgerCutoffDate);
            }
        }

        /// <summary>
        /// Passed to the attachment viewer by ViewAttachments.
        /// </summary>
        public bool HasPreloadedAttachments
        {
            get { return _hasPreloadedAttachments; }
            set
            {
                _hasPreloadedAttachments = value;
                RaisePropertyChanged(() => HasPreloadedAttachments);
            }
        }

        /// <summary>
        /// Also passed to the attachment viewer by ViewAttachments.
        /// </summary>
        public bool HasDeleteButton
        {
            get { return _hasDeleteButton; }
            set
            {
                _hasDeleteButton = value;
                RaisePropertyChanged(() => HasDeleteButton);
            }
        }

        /// <summary>
        /// Gates every validation rule and drives the default selection logic. Its setter stores
        /// and notifies, and it does not call _onSelect or SelectionChanged.
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                RaisePropertyChanged(() => IsSelect);
            }
        }

        /// <summary>
        /// Set by GetPartDetailAsync; views receive the loaded part through this notification.
        /// </summary>
        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                _entityPartDetails = value;
                RaisePropertyChanged(() => EntityPartDetails);
            }
        }

        /// <summary>
        /// Replacing the collection notifies, and UploadAttachments and ViewAttachments then use
        /// the new instance.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Written by UpdateTotalReceivedAmount whenever received quantity, unit price or discount
        /// changes.
        /// </summary>
        public decimal? TotalReceivedAmount
        {
            get { return _totalReceivedAmount; }
            set
            {
                _totalReceivedAmount = value;
                RaisePropertyChanged(() => TotalReceivedAmount);
            }
        }

        /// <summary>
        /// The service-only outstanding amount. GetAmountValidation uses it as the upper limit for
        /// the unit price.
        /// </summary>
        public decimal? BalanceAmount
        {
            get { return _balanceAmount; }
            set
            {
                _balanceAmount = value;
                RaisePropertyChanged(() => BalanceAmount);
            }
        }

        /// <summary>
        /// Set only during initialisation of a service line whose balance was still null.
        /// </summary>
        public decimal? BalanceAmountWithoutDiscount
        {
            get { return _balanceAmountWithoutDiscount; }
            set
            {
                _balanceAmountWithoutDiscount = value;
                RaisePropertyChanged(() => BalanceAmountWithoutDiscount);
            }
        }

        /// <summary>
        /// Assigned by GetAuxiliaryDetailsAsync; the change notification delivers the loaded
        /// records to the view.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        /// <summary>
        /// Supplied from outside and used only by IsRejected, where null counts as zero.
        /// </summary>
        public int? PreviouslyDamagedQty
        {
            get { return _previouslyDamagedQty; }
            set
            {
                _previouslyDamagedQty = value;
                RaisePropertyChanged(() => PreviouslyDamagedQty);
            }
        }

        /// <summary>
        /// Set once by OnInitialised for goods lines.
        /// </summary>
        public decimal? DiscountedUnitPrice
        {
            get { return _discountedUnitPrice; }
            set
            {
                _discountedUnitPrice = value;
                RaisePropertyChanged(() => DiscountedUnitPrice);
            }
        }

        /// <summary>
        /// Blank ids are ignored. The load is not awaited; the part arrives through the
        /// EntityPartDetails change notification.
        /// </summary>
        private void GetSparePartDetail(string selectedPartId)
        {
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                // The returned task goes into a local so the call runs without being awaited. Part
                // details are loaded once, so calls after the first load do nothing.
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }
    }
}
