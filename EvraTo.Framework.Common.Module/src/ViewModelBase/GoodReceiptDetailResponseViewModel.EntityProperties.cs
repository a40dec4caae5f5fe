/*
 * Exposes one goods receipt line to the view. Entity-backed properties read and write straight
 * through to the wrapped GoodReceiptDetailResponse. View-only flags, selection state and the Wh
 * values live in fields written through MvvmLight's Set. An entity write that changes the value
 * calls AddConditionalIsDirty. For ReceivedPort, RemarkForDamagedQuantity and PartsUsedQuantity,
 * it then calls a change hook. The constructors with arguments end in one of two that call the
 * base and then OnInitialised, and the outer ones assign their extra fields only after that. The
 * owner hears about changes through the _onSelect callback and the SelectionChanged delegate.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Resource.Constant;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one goods receipt line for editing. Entity-backed fields mark the row dirty and notify
    /// the owner through _onSelect when receipt values change.
    /// </summary>
    public partial class GoodReceiptDetailResponseViewModel : BaseEntityWrapper<GoodReceiptDetailResponse>
    {

        #region member variable
        #region vessel Variable
        /// <summary>
        /// Field initializers run before any constructor body, including the base call and
        /// OnInitialised. This flag is therefore already true for every constructor, the
        /// parameterless one included, until something sets IsComponentSelectable to false.
        /// </summary>
        private bool _isComponentSelectable = true;

        #endregion


        #endregion

        #region Property method

        /// <summary>
        /// Every entity-backed property follows the same rules. With no Entity, reading gives the
        /// type's default and writing is ignored. Dirty marking and any change hook run only when
        /// the value differs, while PropertyChanged is raised on every write.
        /// </summary>
        public string OrderLineId
        {
            get
            {
                return Entity != null ? Entity.OrderLineId : null;
            }
            set
            {
                // When no entity is wrapped, the branch is skipped as a whole, so a binding that
                // writes here gets no PropertyChanged back either.
                if (Entity != null)
                {
                    // This is the static object.Equals, so two nulls count as equal, while null
                    // and an empty string do not. Writing "" over a null OrderLineId therefore
                    // stores it and calls AddConditionalIsDirty, but writing null over null only
                    // raises PropertyChanged.
                    if (!Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        // Called only after the entity already holds the new value, so whatever
                        // AddConditionalIsDirty inspects sees the edited line.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity != null ? Entity.PartName : null;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so a part name that
                    // differs only in letter case counts as a change and is stored.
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
            get
            {
                return Entity != null ? Entity.MakerRefNo : null;
            }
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

        public string PlateSheetNo
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNo, value))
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
            get
            {
                return Entity != null ? Entity.DrawingPosition : null;
            }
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
            get
            {
                return Entity != null ? Entity.Unit : null;
            }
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
            get
            {
                // With no entity the getter returns 0, the same as a line that really ordered
                // nothing, so 0 alone does not show whether an entity is present.
                return Entity != null ? Entity.QuantityOrdered : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. Writing 5 over 5 skips the store
                    // and the dirty mark, and only the notification below is raised.
                    if (!Equals(Entity.QuantityOrdered, value))
                    {
                        Entity.QuantityOrdered = value;
                        AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => QuantityOrdered);
                }
            }
        }

        public string ReceivedPort
        {
            get
            {
                return Entity != null ? Entity.ReceivedPort : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so a port name that differs only in letter case
                    // still counts as a change and reaches OnReceivedPortChanged below. Writing
                    // the identical name never reaches the hook.
                    if (!Equals(Entity.ReceivedPort, value))
                    {
                        Entity.ReceivedPort = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the dirty mark, so the owner sees
                        // the new port.
                        OnReceivedPortChanged();
                    }

                    RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        public bool PoorQuality
        {
            get
            {
                // With no entity the flag reads false, indistinguishable from a line that was
                // checked and found fine.
                return Entity != null ? Entity.PoorQuality : false;
            }
            set
            {
                if (Entity != null)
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

        public bool IncorrectItem
        {
            get
            {
                // Like PoorQuality, this is stored on the entity and is separate from the nullable
                // WhIncorrectItem kept in this view model. A write to one never changes the other.
                return Entity != null ? Entity.IncorrectItem : false;
            }
            set
            {
                if (Entity != null)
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

        public string VivId
        {
            get
            {
                return Entity != null ? Entity.VivId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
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

        public string ComponentPosition
        {
            get
            {
                return Entity != null ? Entity.ComponentPosition : null;
            }
            set
            {
                if (Entity != null)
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

        public string ComponentClassCode
        {
            get
            {
                return Entity != null ? Entity.ComponentClassCode : null;
            }
            set
            {
                if (Entity != null)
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

        public string ComponentModel
        {
            get
            {
                return Entity != null ? Entity.ComponentModel : null;
            }
            set
            {
                if (Entity != null)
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

        public string ComponentMaker
        {
            get
            {
                return Entity != null ? Entity.ComponentMaker : null;
            }
            set
            {
                if (Entity != null)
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

        /// <summary>
        /// OrderLineNumber and OrderLineId are independent setters. Changing the number does not
        /// touch the id, so a caller that renumbers a line must keep both consistent itself.
        /// </summary>
        public int OrderLineNumber
        {
            get
            {
                return Entity != null ? Entity.OrderLineNumber : 0;
            }
            set
            {
                if (Entity != null)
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



        public string SystemAreaName
        {
            get
            {
                return Entity != null ? Entity.SystemAreaName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        /// <summary>
        /// ComponentId and the Component* text properties above are separate setters. Assigning a
        /// new id leaves name, position, class code, model and maker as they were unless each is
        /// written too.
        /// </summary>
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
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string RemarkForDamagedQuantity
        {
            get
            {
                return Entity != null ? Entity.RemarkForDamagedQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemarkForDamagedQuantity, value))
                    {
                        Entity.RemarkForDamagedQuantity = value;
                        AddConditionalIsDirty();
                        // Runs only when the remark actually changes, after the entity holds the
                        // new text and AddConditionalIsDirty has run. Re-entering the same remark
                        // therefore never calls the hook.
                        OnRemarkForDamagedQuantityChanged();
                    }

                    RaisePropertyChanged(() => RemarkForDamagedQuantity);
                }
            }
        }

        public int PartsUsedQuantity
        {
            get
            {
                return Entity != null ? Entity.PartsUsedQuantity : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so re-entering the current quantity skips both
                    // the dirty mark and OnPartsUsedQuantityChanged.
                    if (!Equals(Entity.PartsUsedQuantity, value))
                    {
                        Entity.PartsUsedQuantity = value;
                        AddConditionalIsDirty();
                        // The hook may reset this value to 0 when received is exceeded.
                        OnPartsUsedQuantityChanged();
                    }

                    // Raised after the hook returns. If the hook writes this property again, the
                    // nested setter raises its own notification first, and this later one is read
                    // with the value the hook left.
                    RaisePropertyChanged(() => PartsUsedQuantity);
                }
            }
        }

        /// <summary>
        /// CatalogueId and CatalogueName are separate setters, so picking another catalogue must
        /// write both or the id and name will disagree.
        /// </summary>
        public string CatalogueId
        {
            get
            {
                return Entity != null ? Entity.CatalogueId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogueId);
                }
            }
        }

        public string CatalogueName
        {
            get
            {
                return Entity != null ? Entity.CatalogueName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogueName);
                }
            }
        }
        public int AttachmentCount
        {
            // Reads 0 when no entity is wrapped, the same as a line with no attachments.
            get { return Entity != null ? Entity.AttachmentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // A changed attachment count marks the row dirty exactly like an edited
                    // receipt field. Counts are compared by value, so 3 written over 3 does not.
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }
        public bool TrackSerialNumber
        {
            // With no entity this reads false, so serial tracking looks off for an unwrapped row.
            get { return Entity != null ? Entity.TrackSerialNumber : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrackSerialNumber, value))
                    {
                        Entity.TrackSerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TrackSerialNumber);
                }
            }
        }

        /// <summary>
        /// The id and the OdsGasType text below are independent. Neither setter fills in the other.
        /// </summary>
        public string OdsGasTypeId
        {
            get
            {
                return Entity != null ? Entity.OdsGasTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsGasTypeId, value))
                    {
                        Entity.OdsGasTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OdsGasTypeId);
                }
            }
        }

        public string OdsGasType
        {
            get
            {
                return Entity != null ? Entity.OdsGasType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OdsGasType, value))
                    {
                        Entity.OdsGasType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OdsGasType);
                }
            }
        }

        public string SubstanceName
        {
            get
            {
                return Entity != null ? Entity.SubstanceName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubstanceName, value))
                    {
                        Entity.SubstanceName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubstanceName);
                }
            }
        }

        /// <summary>
        /// RentedCompanyId and RentedCompany are written separately, so changing one does not
        /// refresh the other.
        /// </summary>
        public string RentedCompanyId
        {
            get
            {
                return Entity != null ? Entity.RentedCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RentedCompanyId, value))
                    {
                        Entity.RentedCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RentedCompanyId);
                }
            }
        }

        public string RentedCompany
        {
            get
            {
                return Entity != null ? Entity.RentedCompany : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RentedCompany, value))
                    {
                        Entity.RentedCompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RentedCompany);
                }
            }
        }

        public string InventoryWeightMeasurementUnit
        {
            get
            {
                return Entity != null ? Entity.InventoryWeightMeasurementUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryWeightMeasurementUnit, value))
                    {
                        Entity.InventoryWeightMeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InventoryWeightMeasurementUnit);
                }
            }
        }

        public string InventoryVolumeMeasurementUnit
        {
            get
            {
                return Entity != null ? Entity.InventoryVolumeMeasurementUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InventoryVolumeMeasurementUnit, value))
                    {
                        Entity.InventoryVolumeMeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InventoryVolumeMeasurementUnit);
                }
            }
        }

        public bool IncludeInventoryInStockReport
        {
            get
            {
                return Entity != null ? Entity.IncludeInventoryInStockReport : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncludeInventoryInStockReport, value))
                    {
                        Entity.IncludeInventoryInStockReport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IncludeInventoryInStockReport);
                }
            }
        }

        /// <summary>
        /// This flag and DangerousGoodsId / DangerousGoodsDescription are independent setters.
        /// Clearing the flag leaves any stored dangerous goods id and description in place.
        /// </summary>
        public bool IsInventoryDangerousGoods
        {
            get
            {
                return Entity != null ? Entity.IsInventoryDangerousGoods : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInventoryDangerousGoods, value))
                    {
                        Entity.IsInventoryDangerousGoods = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInventoryDangerousGoods);
                }
            }
        }

        public string DangerousGoodsId
        {
            get
            {
                return Entity != null ? Entity.DangerousGoodsId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DangerousGoodsId, value))
                    {
                        Entity.DangerousGoodsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DangerousGoodsId);
                }
            }
        }

        public string DangerousGoodsDescription
        {
            get
            {
                return Entity != null ? Entity.DangerousGoodsDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DangerousGoodsDescription, value))
                    {
                        Entity.DangerousGoodsDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DangerousGoodsDescription);
                }
            }
        }
        /// <summary>
        /// CanViewUniqueIdentifier reads this count. 0, which is also what the getter returns with
        /// no entity, keeps that command unavailable, and 1 or more enables it.
        /// </summary>
        public int MappedUniqueIdentifierCount
        {
            get
            {
                return Entity != null ? Entity.MappedUniqueIdentifierCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // A change to the mapped count marks the row dirty. The setter itself does not
                    // ask any command to re-check whether it can run.
                    if (!Equals(Entity.MappedUniqueIdentifierCount, value))
                    {
                        Entity.MappedUniqueIdentifierCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MappedUniqueIdentifierCount);
                }
            }
        }

        public string CidId
        {
            get
            {
                return Entity != null ? Entity.CidId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CidId, value))
                    {
                        Entity.CidId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CidId);
                }
            }
        }

        public string VlkCatalogItemSourceId
        {
            get
            {
                return Entity != null ? Entity.VlkCatalogItemSourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkCatalogItemSourceId, value))
                    {
                        Entity.VlkCatalogItemSourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkCatalogItemSourceId);
                }
            }
        }

        /// <summary>
        /// These catalog source ids are separate properties with separate entity fields. Writing
        /// one never copies its value into another.
        /// </summary>
        public string CatalogItemSourceId
        {
            get
            {
                return Entity != null ? Entity.CatalogItemSourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogItemSourceId, value))
                    {
                        Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogItemSourceId);
                }
            }
        }

        public string CatalogSourceId
        {
            get
            {
                return Entity != null ? Entity.CatalogSourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogSourceId, value))
                    {
                        Entity.CatalogSourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CatalogSourceId);
                }
            }
        }

        public string VlkIdCatalogSource
        {
            get
            {
                return Entity != null ? Entity.VlkIdCatalogSource : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdCatalogSource, value))
                    {
                        Entity.VlkIdCatalogSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdCatalogSource);
                }
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// _isService is assigned after the chained constructor has already run OnInitialised.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(GoodReceiptDetailResponse entity, bool isService, INavigationContext context) : this(entity, context, isStartMarkingDirty: true)
        {
            // Runs after the whole chain, including OnInitialised, has finished, so anything
            // OnInitialised does still sees _isService at its field value rather than the
            // argument.
            _isService = isService;
        }

        /// <summary>
        /// Wraps an entity shown for editing or, with isEdit false, only shown: a wrapper that is
        /// only shown marks no change dirty.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(GoodReceiptDetailResponse entity, bool isEdit, INavigationContext navigationContext, bool isService = false) : this(entity, navigationContext, isStartMarkingDirty: isEdit)
        {
            // Here isEdit is handed down as isStartMarkingDirty, so isEdit false reaches the base
            // as false and isEdit true as true.
            _isService = isService;
        }

        /// <summary>
        /// Only the list constructor assigns this from an argument. Every other constructor leaves
        /// it at the bool default false, even though that constructor's parameter defaults to true.
        /// </summary>
        private bool _isRefreshItems;

        /// <summary>
        /// Wraps a line of the goods receipt list: the owner's vessel and its selection callback
        /// are kept, isRefreshItems is stored as passed.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(GoodReceiptDetailResponse entity, INavigationContext context, string vesselId = null, Action<GoodReceiptDetailResponseViewModel, bool> onSelect = null, bool isRefreshItems = true, bool isService = false) : this(entity, context, isStartMarkingDirty: true)
        {
            // Assigned after OnInitialised has already run in the chained constructor, so
            // OnInitialised sees a null vessel id and no select callback.
            _vesselId = vesselId;
            // May stay null when no callback is given. IsSelect and IsCertificateSelected check
            // for null before invoking it, so a row without an owner callback is still usable.
            _onSelect = onSelect;
            _isRefreshItems = isRefreshItems;
            _isService = isService;
        }

        /// <summary>
        /// Wraps an existing entity. The base is told the wrapper was not initialised by the
        /// entity.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(GoodReceiptDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Runs once for every path that wraps a given entity. Constructors chaining here add
            // their own fields only after it returns.
            OnInitialised();
        }

        /// <summary>
        /// Same as the next constructor with dirty marking switched on from the start.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(INavigationContext context) : this(context, isStartMarkingDirty: true)
        {
        }

        /// <summary>
        /// Starts from a new empty entity, and the base is told it was initialised by the entity.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GoodReceiptDetailResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            // The wrapper starts from a freshly created GoodReceiptDetailResponse rather than
            // none. Its entity-backed properties therefore read that new object's values rather
            // than the no-entity defaults.
            OnInitialised();
        }


        // Paramterless constructor required for collapse propety
        public GoodReceiptDetailResponseViewModel()
        {
        }

        #endregion

        #region Model properties
        /// <summary>
        /// Specifies a value indicating whether the view model has preloaded attachments.
        /// </summary>
        /// <remarks>
        /// When the view model has preloaded attachments, the Attachment property can be null when opening the attachments dialog.
        /// </remarks>
        public bool HasPreloadedAttachments
        {
            get
            {
                return _hasPreloadedAttachments;
            }
            set
            {
                // Set stores and notifies only when the value differs, so setting true twice
                // raises PropertyChanged once.
                Set(() => HasPreloadedAttachments, ref _hasPreloadedAttachments, value);
            }
        }

        public bool HasDeleteButton
        {
            get
            {
                return _hasDeleteButton;
            }
            set
            {
                // Plain view flag: nothing else in this class reacts when it changes.
                Set(() => HasDeleteButton, ref _hasDeleteButton, value);
            }
        }

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // Replaces the vessel id the list constructor stored. Nothing else is refreshed by
                // this setter, so anything derived from the old vessel keeps its value.
                Set(() => VesselId, ref _vesselId, value);
                
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            // Only stores and notifies the lookup control. Port changes reach the line through
            // UpdateReceivedPort, not through this setter.
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        public bool IsSelect
        {
            get
            {
                return _isSelect;
            }
            set
            {
                // Set returns true only when the value actually changes, so the owner is told
                // about a real check or uncheck and never about a repeated assignment.
                if (Set(() => IsSelect, ref _isSelect, value))
                {
                    // Selects a order lines if select item is checked or unchecked.
                    if (_onSelect != null)
                    {
                        // Passes this row and its new state so the owner can track which lines are
                        // selected.
                        _onSelect.Invoke(this, IsSelect);
                    }
                }
            }
        }

        public bool IsCertificateSelected
        {
            get
            {
                return _isCertificateSelected;
            }
            set
            {
                // Marks the row dirty and raises SelectionChanged before _onSelect. The value
                // lives only in this view model and the entity's CertificateReceived is not
                // written here.
                if (Set(() => IsCertificateSelected, ref _isCertificateSelected, value))
                {
                    // Called on every real toggle, so checking and then unchecking the certificate
                    // calls AddConditionalIsDirty twice. An unchanged assignment calls it never.
                    AddConditionalIsDirty();
                    RaiseSelectionChanged();
                    // Selects a goods receipt detail if port or received qty is changed.
                    if (_onSelect != null)
                    {
                        // The owner receives default, which is null, and false instead of this
                        // row. A handler must accept a null row and treat this as a plain change
                        // signal, not as a line being selected or unselected.
                        _onSelect.Invoke(default, false);
                    }
                }
            }
        }

        public bool IsGoodsReceiptEnable
        {
            get
            {
                return _isGoodsReceiptEnable;
            }
            set
            {
                // Stored only in this view model. It is not written to the entity and does not
                // mark the row dirty.
                Set(() => IsGoodsReceiptEnable, ref _isGoodsReceiptEnable, value);
            }
        }

        public KPI OrderStatusColor
        {
            get
            {
                return _orderStatusColor;
            }
            set
            {
                // The KPI value is kept as given. This setter derives nothing from the line's
                // quantities or status.
                Set(() => OrderStatusColor, ref _orderStatusColor, value);
            }
        }

        public bool IsActionsOpen
        {
            get
            {
                return _isActionsOpen;
            }
            set
            {
                // View-only state, so opening or closing the actions area never marks the line
                // dirty.
                Set(() => IsActionsOpen, ref _isActionsOpen, value);
            }
        }
        
        public bool IsComponentSelectable
        {
            get
            {
                return _isComponentSelectable;
            }
            set
            {
                // Changing this only notifies the view. The component fields above stay as they
                // are when it becomes false.
                Set(() => IsComponentSelectable, ref _isComponentSelectable, value);
            }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                // Replacing the collection notifies only if a different instance is assigned. The
                // attachment count on the entity is not updated from it.
                Set(() => Attachments, ref _attachments, value);
            }
        }

        /// <summary>
        /// Has no setter and raises nothing itself, so any code that changes
        /// _isErrorTriangleVisible must raise PropertyChanged for IsErrorTriangleVisible or the
        /// view keeps showing the old state.
        /// </summary>
        public bool IsErrorTriangleVisible { get { return _isErrorTriangleVisible; } }
        public bool IsRecvPortNotMandatory
        {
            get
            {
                return _isRecvPortNotMandatory;
            }
            set
            {
                // Storing the flag re-runs no port check. A ReceivedPort already judged under the
                // previous setting is not checked again by this setter.
                Set(() => IsRecvPortNotMandatory, ref _isRecvPortNotMandatory, value);
            }
        }
        public bool IsHasPlannedMaintenanceAccess
        {
            get
            {
                return _isHasPlannedMaintenanceAccess;
            }
            set
            {
                // This flag and CheckPlannedMaintenanceAccess below are separate fields, and
                // neither setter updates the other.
                Set(() => IsHasPlannedMaintenanceAccess, ref _isHasPlannedMaintenanceAccess, value);
            }
        }

        public bool CheckPlannedMaintenanceAccess
        {
            get
            {
                return _checkPlannedMaintenanceAccess;
            }
            set
            {
                Set(() => CheckPlannedMaintenanceAccess, ref _checkPlannedMaintenanceAccess, value);
            }
        }

        /// <summary>
        /// The Wh values live only in this view model. They are not stored on the entity and do not
        /// mark the row dirty.
        /// </summary>
        public int? WhQuantityReceived
        {
            get
            {
                return _whQuantityReceived;
            }
            set
            {
                // Nullable so that null, meaning nothing entered, stays distinct from a received
                // quantity of 0.
                Set(() => WhQuantityReceived, ref _whQuantityReceived, value);
            }
        }

        public int? WhDamagedQuantity
        {
            get
            {
                return _whDamagedQuantity;
            }
            set
            {
                // Null means no damaged quantity given, and 0 means none damaged. Neither is
                // copied to the entity's damage fields.
                Set(() => WhDamagedQuantity, ref _whDamagedQuantity, value);
            }
        }

        public string WhDamagedQuantityRemark
        {
            get
            {
                return _whDamagedQuantityRemark;
            }
            set
            {
                // Kept apart from the entity's RemarkForDamagedQuantity, so writing it does not
                // run OnRemarkForDamagedQuantityChanged.
                Set(() => WhDamagedQuantityRemark, ref _whDamagedQuantityRemark, value);
            }
        }

        public bool? WhIncorrectItem
        {
            get
            {
                return _whIncorrectItem;
            }
            set
            {
                // Three states: null, false and true. Unlike the entity's IncorrectItem, it can
                // say that no answer has been given yet.
                Set(() => WhIncorrectItem, ref _whIncorrectItem, value);
            }
        }

        public bool? WhPoorQuality
        {
            get
            {
                return _whPoorQuality;
            }
            set
            {
                // Nullable like WhIncorrectItem, so an unanswered PoorQuality is null rather than
                // false.
                Set(() => WhPoorQuality, ref _whPoorQuality, value);
            }
        }

        public DateTime? WhDateReceived
        {
            get
            {
                return _whDateReceived;
            }
            set
            {
                // Null while no date is given. Set compares the whole DateTime, so a value that
                // differs only in time of day still counts as a change.
                Set(() => WhDateReceived, ref _whDateReceived, value);
            }
        }

        /// <summary>
        /// Read-only with no notification of its own. Code that changes its field must raise
        /// PropertyChanged for this name for bindings to update.
        /// </summary>
        public bool IsBelvitoCatalogItemMapped { get { return _isBelvitoCatalogItemMapped; } }

        #endregion
        #region Commands
        #endregion

        #region view command execute and canexecute methods

        private bool CanViewSpareDetail()
        {
            // Always true, so the spare detail command is available for every line regardless of
            // its state.
            return true;
        }

        #endregion
        #region ProtectedMethod
        #endregion
        #region validations
        #region attachment



        #endregion
        #endregion

        #region view command execute and canexecute methods

        private bool CanViewAttachments()
        {
            // Always true, so viewing attachments is offered even when AttachmentCount is 0.
            return true;
        }

        private bool CanViewUniqueIdentifier()
        {
            // The unique identifier dialog is only offered when at least one identifier is mapped
            // to this line.
            return MappedUniqueIdentifierCount > 0;
        }

        #endregion
        #region cleanup
        #endregion

        #region Eventhandler methods

        /// <summary>
        /// A cleared selection stores an empty string rather than null, and the port validation
        /// treats that as blank. Assigning the port also runs OnReceivedPortChanged when the value
        /// changes.
        /// </summary>
        private void UpdateReceivedPort(PortLookupWrapper selectedItem)
        {
            // A null selection writes "". If the port was null before, "" is a change, so the row
            // is marked dirty and OnReceivedPortChanged runs. If it was already "", only
            // PropertyChanged is raised.
            ReceivedPort = selectedItem != null ? selectedItem.DisplayPortNameWithCountryCode : string.Empty;
            //Tab has to be selected on Port Update for the Preloading of Attachment in Good In Receipt Module
            if (SelectionChanged != null)
            {
                // Invoked after ReceivedPort has been assigned, so handlers read the new port. It
                // runs on every call, even when the chosen port equals the stored one, and is
                // skipped only when nothing is subscribed.
                SelectionChanged();
            }
        }

        #endregion
    }
}
