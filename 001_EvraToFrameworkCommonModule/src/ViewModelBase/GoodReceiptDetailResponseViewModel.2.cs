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
using EvraTo.Framework.Common.Wrapper.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Resource.Constant;
using DataService = EvraTo.DataServices.Shared.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.ExtensionMethods.Cache;
using EvraTo.ExtensionMethods.Collections;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Error;
using EvraTo.DataServices.Shared.Enumerations.ShipSure;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one goods receipt line for editing. Entity-backed fields mark the row dirty and notify
    /// the owner through _onSelect when receipt values change.
    /// </summary>
    public class GoodReceiptDetailResponseViewModel : BaseEntityWrapper<GoodReceiptDetailResponse>
    {
        #region member variable

        /// <summary>
        /// Receives the selected row and its checked state from IsSelect, or no row and false from
        /// the change hooks.
        /// </summary>
        private Action<GoodReceiptDetailResponseViewModel, bool> _onSelect;
        public Action SelectionChanged;
        #region vessel Variable

        private bool _isService;
        private bool _hasPreloadedAttachments;
        private bool _hasDeleteButton;
        private bool _isComponentSelectable = true;
        #endregion

        private string _vesselId;

        private PortLookupControlViewModel _portLookupControl;

        private bool _isSelect;

        private bool _isCertificateSelected;
        bool _isGoodsReceiptEnable;
        private KPI _orderStatusColor;

        private bool _isActionsOpen;

        private DocumentDetailCollectionViewModel _attachments;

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


        private RelayCommand _viewAttachmentsCommand;
        private RelayCommand _viewSpareDetailCommand;
        private RelayCommand _viewUniqueIdentifierCommand;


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
            get
            {
                return Entity != null ? Entity.PartName : null;
            }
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
                return Entity != null ? Entity.QuantityOrdered : 0;
            }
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

        public PurchaseOrderStatus? Status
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

        public int? ReceivedQty
        {
            get
            {
                return Entity != null ? Entity.ReceivedQty : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change. The hook refreshes the error triangle
                        // before notifying the owner.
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
                return Entity != null ? Entity.ReceivedDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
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
                return Entity != null ? Entity.CertificateRequired : null;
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
                return Entity != null ? Entity.CertificateReceived : null;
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

        public bool PoorQuality
        {
            get
            {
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

        public bool? IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : null;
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

        public PurchaseOrderPriority? Priority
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

        public int? QuantityRequested
        {
            get
            {
                return Entity != null ? Entity.QuantityRequested : null;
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

        public decimal? UnitCost
        {
            get
            {
                return Entity != null ? Entity.UnitCost : default(decimal?);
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
                return Entity != null ? Entity.TechMinQty : null;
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
                return Entity != null ? Entity.OperationalMinQty : null;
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
                return Entity != null ? Entity.MinReorderLevel : null;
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
                return Entity != null ? Entity.ROB : null;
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
                return Entity != null ? Entity.PackingQuality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackingQuality, value))
                    {
                        Entity.PackingQuality = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so IsPackingQualityGood reads the new
                        // value when the owner is notified.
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
                return Entity != null ? Entity.DamagedQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedQuantity, value))
                    {
                        Entity.DamagedQuantity = value;
                        AddConditionalIsDirty();
                        // The hook may reset this value to 0 and sets PoorQuality, so the value
                        // read back can differ from the one assigned.
                        OnDamagedQuantityChanged();
                    }

                    RaisePropertyChanged(() => DamagedQuantity);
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
                    if (!Equals(Entity.PartsUsedQuantity, value))
                    {
                        Entity.PartsUsedQuantity = value;
                        AddConditionalIsDirty();
                        // The hook may reset this value to 0 when received is exceeded.
                        OnPartsUsedQuantityChanged();
                    }

                    RaisePropertyChanged(() => PartsUsedQuantity);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            get { return Entity?.WarrantyDate; }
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
            get { return Entity != null ? Entity.AttachmentCount : 0; }
            set
            {
                if (Entity != null)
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
        public bool TrackSerialNumber
        {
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

        public decimal? InventoryWeight
        {
            get
            {
                return Entity != null ? Entity.InventoryWeight : null;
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

        public decimal? InventoryVolume
        {
            get
            {
                return Entity != null ? Entity.InventoryVolume : null;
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
                    if (!Equals(Entity.MappedUniqueIdentifierCount, value))
                    {
                        Entity.MappedUniqueIdentifierCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MappedUniqueIdentifierCount);
                }
            }
        }

        public int? PreviouslyReceivedQuantity
        {
            get
            {
                return Entity != null ? Entity.PreviouslyReceivedQuantity : null;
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
                return Entity != null ? Entity.PreviouslyDamagedQuantity : null;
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
            _isService = isService;
        }

        /// <summary>
        /// Wraps an existing entity. The base is told the wrapper was not initialised by the
        /// entity.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(GoodReceiptDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isInitialisedByEntity: false, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        public GoodReceiptDetailResponseViewModel(INavigationContext context) : this(context, isStartMarkingDirty: true)
        {
        }

        /// <summary>
        /// Starts from a new empty entity, and the base is told it was initialised by the entity.
        /// </summary>
        public GoodReceiptDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GoodReceiptDetailResponse(), context, isInitialisedByEntity: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }


        // Paramterless constructor required for collapse propety
        public GoodReceiptDetailResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            // Seeds the checkbox from the entity, with null reading as unchecked. The field is
            // written directly so no dirty mark, SelectionChanged or _onSelect call happens during
            // construction.
            _isCertificateSelected = CertificateReceived.GetValueOrDefault(false);

            // Mapped only when a catalog item id is present and the catalog source key matches
            // Belvito. This is evaluated once at initialisation; later edits to CatalogItemSourceId
            // or VlkIdCatalogSource do not update IsBelvitoCatalogItemMapped.
            _isBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) &&
                VlkIdCatalogSource == CatalogSource.Belvito.GetKeyValue();
            // The flag is a read-only property backed by a field, so the notification is raised by
            // hand.
            RaisePropertyChanged(() => IsBelvitoCatalogItemMapped);

            // Validations and attachments are set up for every constructor except the
            // parameterless one.
            CreateValidations();
            InitialiseAttachments();
        }

        private void OnReceivedPortChanged()
        {
            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                // Passes no item and false. IsSelect is the only place that passes this instance
                // and its checked state.
                _onSelect.Invoke(default, false);
            }
        }

        private void OnReceivedQtyChanged()
        {
            // The triangle flag is stored, not computed, so it only refreshes when the received
            // quantity changes. Changing QuantityOrdered later leaves it as it was. A null
            // ReceivedQty gives false.
            _isErrorTriangleVisible = ReceivedQty > QuantityOrdered;
            // IsErrorTriangleVisible has no setter, so the change must be announced here by hand.
            RaisePropertyChanged(() => IsErrorTriangleVisible);
            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
        }

        private void OnReceivedDateChanged()
        {
            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
        }

        private void OnPackingQualityChanged()
        {
            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
        }

        /// <summary>
        /// Keeps damaged plus used within the received quantity by clearing the damaged value when
        /// the sum would exceed it. For example, with received 5 and used 2, entering damaged 4
        /// gives 5 &lt; 6, so damaged falls back to 0. When ReceivedQty is null the lifted
        /// comparison is false and nothing is reset.
        /// </summary>
        private void OnDamagedQuantityChanged()
        {
            if (ReceivedQty < DamagedQuantity.GetValueOrDefault() + PartsUsedQuantity)
            {
                // Assigning through the property re-enters the setter and this method. The nested
                // pass sees damaged 0 and does not reset again, but it does invoke _onSelect, so
                // the owner can be notified twice for one edit.
                DamagedQuantity = 0;
            }

            // Runs after the reset so PoorQuality follows the final damaged value. A null damaged
            // value gives false. Any manual PoorQuality choice is overwritten each time the
            // damaged quantity changes.
            PoorQuality = DamagedQuantity > 0;

            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
        }

        private void OnRemarkForDamagedQuantityChanged()
        {
            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
        }

        /// <summary>
        /// Same rule as the damaged check, but here the used quantity is cleared instead. For
        /// example, with received 5 and damaged 2, entering used 4 gives 5 &lt; 6, so used becomes
        /// 0. Nothing is reset while ReceivedQty is null.
        /// </summary>
        private void OnPartsUsedQuantityChanged()
        {
            if (ReceivedQty < DamagedQuantity.GetValueOrDefault() + PartsUsedQuantity)
            {
                // Re-enters the setter. The nested pass with used 0 can only assign 0 again, which
                // equals the stored value, so the recursion stops there.
                PartsUsedQuantity = 0;
            }

            // Selects a goods receipt detail if port or received qty is changed.
            if (_onSelect != null)
            {
                _onSelect.Invoke(default, false);
            }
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
                Set(() => VesselId, ref _vesselId, value);
                
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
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
                    AddConditionalIsDirty();
                    RaiseSelectionChanged();
                    // Selects a goods receipt detail if port or received qty is changed.
                    if (_onSelect != null)
                    {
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
                Set(() => IsGoodsReceiptEnable, ref _isGoodsReceiptEnable, value);
            }
        }

        public bool IsRejected
        {
            get {

                // Lifted equality: received 3 and damaged 3 is rejected, and both null also counts
                // as rejected. One null and one set value is not rejected.
                return ReceivedQty == DamagedQuantity;
            }
        }

        /// <summary>
        /// This setter does not raise PropertyChanged for IsPackingQualityGood itself; only
        /// PackingQuality is announced.
        /// </summary>
        public bool IsPackingQualityGood
        {
            get
            {
                // True only when PackingQuality is exactly 1. Null, 0 and any other number all
                // read as not good.
                return Entity?.PackingQuality != null && PackingQuality >= 1 && PackingQuality <= 1;
            }
            set
            {
                if (Entity != null)
                {
                    // Writes 1 for good and 0 otherwise through PackingQuality, so dirty marking
                    // and OnPackingQualityChanged run. Without an Entity the write is ignored.
                    PackingQuality = value ? 1 : 0;
                }
                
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
                Set(() => IsComponentSelectable, ref _isComponentSelectable, value);
            }
        }

        public bool CanAllocateLocation
        {
            get
            {
                // True when every received item is accounted for as used or damaged, with damaged
                // treated as 0 when blank. For example, received 10, used 4 and damaged 6 gives
                // true, while received 10, used 4 and damaged 5 gives false. A fully rejected line
                // also qualifies.
                return ReceivedQty == PartsUsedQuantity + DamagedQuantity.GetValueOrDefault() || IsRejected;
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
                Set(() => Attachments, ref _attachments, value);
            }
        }

        public bool IsErrorTriangleVisible { get { return _isErrorTriangleVisible; } }
        public bool IsRecvPortNotMandatory
        {
            get
            {
                return _isRecvPortNotMandatory;
            }
            set
            {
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
                Set(() => WhDateReceived, ref _whDateReceived, value);
            }
        }

        public bool IsBelvitoCatalogItemMapped { get { return _isBelvitoCatalogItemMapped; } }

        #endregion

        #region Commands

        public RelayCommand ViewAttachmentsCommand
        {
            get
            {
                // Created on first use and cached. Cleanup clears the cache, so the next read
                // builds a new command.
                return _viewAttachmentsCommand ??
                    (_viewAttachmentsCommand = new RelayCommand(ViewAttachments, CanViewAttachments));
            }
        }

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                return _viewSpareDetailCommand ??
                    (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        public RelayCommand ViewUniqueIdentifierCommand
        {
            get
            {
                return _viewUniqueIdentifierCommand ??
                    (_viewUniqueIdentifierCommand = new RelayCommand(ViewUniqueIdentifier, CanViewUniqueIdentifier));
            }
        }
        #endregion

        #region view command execute and canexecute methods

        private bool CanViewSpareDetail()
        {
            return true;
        }

        private void ViewSpareDetail()
        {
            // The menu item carries the vessel id so the spares screen opens in that vessel's
            // context.
            UserMenuItem menuItem = new UserMenuItem()
            {
                Identifier = VesselId, //vesselId
                UserMenuItemType = UserMenuItemType.MY_SHIP_DETAILS
            };

            // Opens spare details using this line's VivId and ComponentId.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, menuItem, VivId, ComponentId, null, true);
        }


        /// <summary>
        /// Uploads attachments.
        /// </summary>
        public async Task UploadAttachments()
        {
            // Nothing is uploaded when no attachment collection exists. The vessel id and order
            // line id are read at call time.
            if(Attachments != null)
            await Attachments.UploadAttachments(_vesselId, OrderLineId, DocumentCategory.Order_Line_Spares);
        }

        #endregion

        #region ProtectedMethod

        /// <summary>
        /// SelectionChanged is a public delegate field, so it may be unset. The null check keeps an
        /// unset handler from throwing.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        #endregion

        #region validations

        /// <summary>
        /// Each validator returns an empty string for valid and a message otherwise. Every rule
        /// except the port's mandatory flag is skipped while the row is not selected.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ReceivedQty, ValidateReceivedQty);

            AddPropertyValidation(() => ReceivedPort, () =>
            {
                // Only enforced while the row is selected and the port is mandatory.
                // Whitespace-only text counts as blank.
                return IsSelect && !IsRecvPortNotMandatory ? string.IsNullOrWhiteSpace(ReceivedPort) ? "Received port cannot be blank." : string.Empty : string.Empty;
            });
            // Only enforced while the row is selected. The date is compared with the start of
            // today in local time, so date-only values up to and including today pass.
            AddPropertyValidation(() => ReceivedDate, () => IsSelect ?
                ReceivedDate == null ?
                "Received date cannot be blank." :
                 ReceivedDate > DateTime.Now.Date ? "Received date cannot be greater than current date." : string.Empty
                : string.Empty);

            // Lifted comparison: if either quantity is null no error is reported. For example,
            // received 4 with damaged 5 fails.
            AddPropertyValidation(() => DamagedQuantity,
                () => IsSelect ? DamagedQuantity > ReceivedQty ? "Damaged quantity cannot be greater than received quantity." : string.Empty : string.Empty);

            // A remark is required only when the row is selected and the damaged quantity is above
            // zero. A null damaged quantity needs no remark.
            AddPropertyValidation(() => RemarkForDamagedQuantity, 
                () => IsSelect ? DamagedQuantity > 0 ? string.IsNullOrWhiteSpace(RemarkForDamagedQuantity) ? "Remarks cannot be blank" : string.Empty : string.Empty : string.Empty);

            if (_isService)
            {
                // The used quantity may not exceed what is left after damage, with blanks counted
                // as 0. For example, received 10 and damaged 3 allows up to 7 used.
                AddPropertyValidation(() => PartsUsedQuantity, 
                    () => IsSelect ? PartsUsedQuantity > ReceivedQty.GetValueOrDefault() - DamagedQuantity.GetValueOrDefault() ? "Used quantity cannot be greater than received quantity." : string.Empty : string.Empty);
            }
        }

        private string ValidateReceivedQty()
        {
            // Only checked while the row is selected. ReceivedQty == 0 is a lifted comparison, so
            // it matches a stored 0.
            if (IsSelect && ReceivedQty == 0)
            {
                return "Received quantity cannot be zero or blank.";
            }

            return string.Empty;
        }


        #region attachment
        /// <summary>
        /// Attachment
        /// </summary>
        private void InitialiseAttachments()
        {
            // Creates the collection only once; later calls keep the existing one and its
            // contents.
            if (_attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, GetAttachmentParameters());
            }
        }

        /// <summary>
        /// Built fresh on each call so it carries the current vessel id and order line id, not the
        /// ones at construction.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters()
        {
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.GOODS_IN_RECEIPT,
                VesselId = _vesselId,
                Category = DocumentCategory.Order_Line_Spares,
                SourceId = OrderLineId,
                EtxId = "GLAS00000149"
            };
        }



        #endregion
        #endregion

        #region view command execute and canexecute methods

        private bool CanViewAttachments()
        {
            return true;
        }

        /// <summary>
        /// Attachments popup.
        /// </summary>
        private void ViewAttachments()
        {
            // The parameters are rebuilt at open time so a VesselId set after construction reaches
            // the dialog. The current collection is handed over as is and may be null when
            // attachments were preloaded.
            ViewDocumentsParameters documentParameters = new ViewDocumentsParameters(NavigationContext)
            {
                Attachments = _attachments,
                HasDeleteButton = HasDeleteButton,
                AttachmentsParameters = GetAttachmentParameters(),
                HasPreloadedAttachments = HasPreloadedAttachments,
                ParentId = ID,
                SourceId = OrderLineId,
                TemplateViewModel = new OrderLineAttachmentViewModel(NavigationContext, this),
            };

            //Navigating to Common popUp for Attachments.
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, documentParameters);
        }

        private bool CanViewUniqueIdentifier()
        {
            // The unique identifier dialog is only offered when at least one identifier is mapped
            // to this line.
            return MappedUniqueIdentifierCount > 0;
        }

        /// <summary>
        /// UniqueIdentify popUp.
        /// </summary>
        private void ViewUniqueIdentifier()
        {
            // The order line id is sent as RodId, and a blank received quantity is sent as 0.
            PMSNavigationParameter navigationParameters = new PMSNavigationParameter()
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

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewUniqueIdentifierDialog(NavigationContext, navigationParameters);
        }
        #endregion

        #region cleanup
        /// <summary>
        /// Drops both callbacks first so the owner is no longer reached from this row. It then
        /// cleans up and releases the port lookup and the attachments before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelect != null)
            {
                _onSelect = null;
            }
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }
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
            _viewAttachmentsCommand = null;
            _viewSpareDetailCommand = null;
            _viewUniqueIdentifierCommand = null;





            // Runs last, after this class has released what it owns.
            base.Cleanup();
        }
        #endregion

        #region Eventhandler methods

        /// <summary>
        /// A cleared selection stores an empty string rather than null, and the port validation
        /// treats that as blank. Assigning the port also runs OnReceivedPortChanged when the value
        /// changes.
        /// </summary>
        private void UpdateReceivedPort(PortLookupWrapper selectedItem)
        {
            ReceivedPort = selectedItem != null ? selectedItem.DisplayPortNameWithCountryCode : string.Empty;
            //Tab has to be selected on Port Update for the Preloading of Attachment in Good In Receipt Module
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        #endregion
    }
}
