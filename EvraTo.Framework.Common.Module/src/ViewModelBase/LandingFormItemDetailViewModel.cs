/*
 * Wraps a single landing form item entity for editing in the UI, exposing its fields as
 * change-notifying properties and adding validation, navigation commands and receiving-port data.
 * The entity constructors call OnInitialised, which derives the source flags from MlaIdSource,
 * subscribes to receiving-port messages keyed on this item's ID, starts an asynchronous fetch of
 * module access and port header details, and registers validations. A receiving port can reach the
 * item through the link dialog callback or a messenger message, and both paths end in
 * SetReceivingPortHeader, which copies the port call into the entity and builds a header view
 * model. Clearing ReturnBackToVessel clears all receiving data. Cleanup releases the child view
 * models and event handlers before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
    public partial class LandingFormItemDetailViewModel : BaseEntityWrapper<LandingFormItemDetail>
    {
        /// <summary>
        /// Does no initialisation: OnInitialised is not called, so no source flags, messenger
        /// registration, data fetch or validations are set up for an instance made this way.
        /// </summary>
        public LandingFormItemDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormItemDetailViewModel(LandingFormItemDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has attached the entity, because every step in
            // OnInitialised reads the wrapped entity through the properties.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormItemDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LandingFormItemDetail(), context, true, isStartMarkingDirty, true)
        {
            // Wraps a freshly created, empty LandingFormItemDetail, so MlaIdSource and the other
            // fields are null here and every source flag computed in OnInitialised starts false.
            OnInitialised();
        }

        #region Events

        /// <summary>
        /// Public hooks the owner can set; ExternalChanges is raised by RaiseExternalChanges and
        /// SelectionChanged by RaiseSelectionChanged, and Cleanup nulls both so the owner is no
        /// longer referenced.
        /// </summary>
        public Action ExternalChanges;
        public Action SelectionChanged;

        #endregion

        #region Variables

        public Action<bool> OnSameAsLandingDetailChanged;
        /// <summary>
        /// Invoked by OnReturnBackToVesselChanged after the receiving fields are cleared, so a
        /// listener sees the already-reset state.
        /// </summary>
        public Action OnReturnToVesselUnchecked;
        public Action OnSparesOrComponentsSelected;
        /// <summary>
        /// Backing fields for the flags below; the source flags are assigned directly in
        /// OnInitialised rather than through their setters.
        /// </summary>
        bool _isCallOutVisible, _isNavigatetoViewSpare, _isComponent;
        private MaintenanceAttributeLookup _selectedLandingReason;
        private bool _isCalloutOpen, _isSelected;
        bool _isNewLandingItemSource, _isIncorrectItemSource, _isDamagedGoodSource, _isSpareSource, _isSerialNumberSource;
        bool _isInventory, _isReturnToVesselDisabled;
        /// <summary>
        /// Child view models owned by this item; Cleanup and SetReceivingPortHeader call Cleanup on
        /// them before dropping them.
        /// </summary>
        private PortPlanningHeaderDetailViewModel _receivingPortHeader;
        private CompanyEntityDetailsViewModel _receivingCompanyDetails;
        private bool _sameAsLandingDetails, _receivingDetailsEnabled;

        #endregion

        #region Commands

        /// <summary>
        /// Commands are created lazily on first access and then reused; Cleanup nulls the
        /// view-order and view-detail commands so later access creates new ones.
        /// </summary>
        RelayCommand _viewOrderCommand, _viewDetailCommand, _linkReceivingPortCommand, _getRecevingCompanyDetailsCommand;
        public RelayCommand ViewOrderCommand => _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder));
        public RelayCommand ViewDetailCommand => _viewDetailCommand ?? (_viewDetailCommand = new RelayCommand(ViewDetail));
        /// <summary>
        /// LinkReceivingPort can execute only while CanLinkReceivingPort returns true, that is,
        /// once VesId is set.
        /// </summary>
        public RelayCommand LinkReceivingPortCommand => _linkReceivingPortCommand ?? (_linkReceivingPortCommand = new RelayCommand(LinkReceivingPort, CanLinkReceivingPort));
        public RelayCommand GetReceivingCompanyDetailsCommand => _getRecevingCompanyDetailsCommand ?? (_getRecevingCompanyDetailsCommand = new RelayCommand(GetReceivingCompanyDetails));

        #endregion

        #region Validation methods

        /// <summary>
        /// Registers one validation rule per required field; each delegate returns a message when
        /// the value fails and an empty string when it passes. Subclasses can override this to add
        /// or replace rules.
        /// </summary>
        protected virtual void CreateValidations()
        {
            AddPropertyValidation(() => ItemName, delegate
            {
                // Whitespace-only names fail as well as null or empty ones.
                if (string.IsNullOrWhiteSpace(ItemName)) return "Item name cannot be blank.";
                else return string.Empty;
            });

            AddPropertyValidation(() => LandingQuantity, delegate
            {
                // A null quantity fails here; non-null values go on to the source-specific limits
                // in ValidateLandingQuantity.
                if (LandingQuantity == null) return "Landed qty. cannot be blank.";
                else return ValidateLandingQuantity();
            });

            AddPropertyValidation(() => PackageNumber, delegate
            {
                // Only null is rejected; a package number of zero or a negative number passes.
                if (PackageNumber == null) return "Package no. cannot be blank.";
                else return string.Empty;
            });

            AddPropertyValidation(() => SelectedLandingReason, delegate
            {
                // Checks the selected lookup object rather than MlaIdLandingReason, so a reason id
                // already on the entity does not satisfy this rule unless SetLandingReason or the
                // setter has supplied the lookup.
                if (SelectedLandingReason == null) return "Reason for landing cannot be blank.";
                else return string.Empty;
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each entity-backed property follows the same pattern: the getter returns null, or false
        /// for the bool ones, when no entity is attached; the setter does nothing without an
        /// entity, writes and calls AddConditionalIsDirty only when the value differs, and raises
        /// PropertyChanged on every assignment.
        /// </summary>
        public string VesId { get { return Entity?.VesId; } set { if (Entity != null) { if(!Equals(Entity.VesId,value)){ Entity.VesId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => VesId); } } }
        public string LfiId { get { return Entity?.LfiId; } set { if (Entity != null) { if(!Equals(Entity.LfiId,value)){ Entity.LfiId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LfiId); } } }
        public string LfdId { get { return Entity?.LfdId; } set { if (Entity != null) { if(!Equals(Entity.LfdId,value)){ Entity.LfdId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LfdId); } } }
        public string PilId { get { return Entity?.PilId; } set { if (Entity != null) { if(!Equals(Entity.PilId,value)){ Entity.PilId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => PilId); } } }
        /// <summary>
        /// Changing this does not recompute RemainingQuantity; that recalculation runs only from
        /// the ReceivedQuantity setter.
        /// </summary>
        public int? LandingQuantity { get { return Entity?.LandingQuantity; } set { if (Entity != null) { if(!Equals(Entity.LandingQuantity,value)){ Entity.LandingQuantity = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LandingQuantity); } } }
        public decimal? Weight { get { return Entity?.Weight; } set { if (Entity != null) { if(!Equals(Entity.Weight,value)){ Entity.Weight = value; AddConditionalIsDirty();} RaisePropertyChanged(() => Weight); } } }
        public decimal? Volume { get { return Entity?.Volume; } set { if (Entity != null) { if(!Equals(Entity.Volume,value)){ Entity.Volume = value; AddConditionalIsDirty();} RaisePropertyChanged(() => Volume); } } }
        public string ItemName { get { return Entity?.ItemName; } set { if (Entity != null) { if(!Equals(Entity.ItemName,value)){ Entity.ItemName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ItemName); } } }
        public string MlaIdLandingReason { get { return Entity?.MlaIdLandingReason; } set { if (Entity != null) { if(!Equals(Entity.MlaIdLandingReason,value)){ Entity.MlaIdLandingReason = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MlaIdLandingReason); } } }
        public string LandingReason { get { return Entity?.LandingReason; } set { if (Entity != null) { if(!Equals(Entity.LandingReason,value)){ Entity.LandingReason = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LandingReason); } } }
        /// <summary>
        /// On a real change the setter also runs OnReturnBackToVesselChanged, which enables the
        /// receiving details or clears them, after marking the entity dirty.
        /// </summary>
        public bool? ReturnBackToVessel { get { return Entity?.ReturnBackToVessel; } set { if (Entity != null) { if(!Equals(Entity.ReturnBackToVessel,value)){ Entity.ReturnBackToVessel = value; AddConditionalIsDirty(); OnReturnBackToVesselChanged();} RaisePropertyChanged(() => ReturnBackToVessel); } } }
        public string MlaIdSource { get { return Entity?.MlaIdSource; } set { if (Entity != null) { if(!Equals(Entity.MlaIdSource,value)){ Entity.MlaIdSource = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MlaIdSource); } } }
        public string SourceId { get { return Entity?.SourceId; } set { if (Entity != null) { if(!Equals(Entity.SourceId,value)){ Entity.SourceId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SourceId); } } }
        /// <summary>
        /// Nullable entity flags are read as false when the entity is missing, so bindings always
        /// get a plain bool.
        /// </summary>
        public bool IsDeleted { get { return Entity?.IsDeleted ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsDeleted,value)){ Entity.IsDeleted = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsDeleted); } } }
        public string StatusId { get { return Entity?.StatusId; } set { if (Entity != null) { if(!Equals(Entity.StatusId,value)){ Entity.StatusId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => StatusId); } } }
        public string StatusShortCode { get { return Entity?.StatusShortCode; } set { if (Entity != null) { if(!Equals(Entity.StatusShortCode,value)){ Entity.StatusShortCode = value; AddConditionalIsDirty();} RaisePropertyChanged(() => StatusShortCode); } } }
        public string StausDescription { get { return Entity?.StausDescription; } set { if (Entity != null) { if(!Equals(Entity.StausDescription,value)){ Entity.StausDescription = value; AddConditionalIsDirty();} RaisePropertyChanged(() => StausDescription); } } }
        public int? PackageNumber { get { return Entity?.PackageNumber; } set { if (Entity != null) { if(!Equals(Entity.PackageNumber,value)){ Entity.PackageNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => PackageNumber); } } }
        public string SourceDescription { get { return Entity?.SourceDescription; } set { if (Entity != null) { if(!Equals(Entity.SourceDescription,value)){ Entity.SourceDescription = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SourceDescription); } } }
        public string OrderLineId { get { return Entity?.OrderLineId; } set { if (Entity != null) { if(!Equals(Entity.OrderLineId,value)){ Entity.OrderLineId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => OrderLineId); } } }
        public bool IsDangerousGoods { get { return Entity?.IsDangerousGoods ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsDangerousGoods,value)){ Entity.IsDangerousGoods = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsDangerousGoods); } } }
        /// <summary>
        /// On a real change this recalculates RemainingQuantity and then calls the
        /// OnReceivedQtyChanged hook.
        /// </summary>
        public int? ReceivedQuantity { get { return Entity?.ReceivedQuantity; } set { if (Entity != null) { if(!Equals(Entity.ReceivedQuantity,value)){ Entity.ReceivedQuantity = value;AddConditionalIsDirty(); OnReceivedQuantityChanged();} RaisePropertyChanged(() => ReceivedQuantity); } } }
        public DateTime? ReceivedOn { get { return Entity?.ReceivedOn; } set { if (Entity != null) { if(!Equals(Entity.ReceivedOn,value)){ Entity.ReceivedOn = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivedOn); } } }
        public string ReceiveStatusId { get { return Entity?.ReceiveStatusId; } set { if (Entity != null) { if(!Equals(Entity.ReceiveStatusId,value)){ Entity.ReceiveStatusId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceiveStatusId); } } }
        public string ReceiveStatusShortCode { get { return Entity?.ReceiveStatusShortCode; } set { if (Entity != null) { if(!Equals(Entity.ReceiveStatusShortCode,value)){ Entity.ReceiveStatusShortCode = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceiveStatusShortCode); } } }
        public string ReceiveStatus { get { return Entity?.ReceiveStatus; } set { if (Entity != null) { if(!Equals(Entity.ReceiveStatus,value)){ Entity.ReceiveStatus = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceiveStatus); } } }
        public string LfiIdInward { get { return Entity?.LfiIdInward; } set { if (Entity != null) { if(!Equals(Entity.LfiIdInward,value)){ Entity.LfiIdInward = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LfiIdInward); } } }
        public string LandingFormReferenceNumber { get { return Entity?.LandingFormReferenceNumber; } set { if (Entity != null) { if(!Equals(Entity.LandingFormReferenceNumber,value)){ Entity.LandingFormReferenceNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LandingFormReferenceNumber); } } }
        public string LandingFormId { get { return Entity?.LandingFormId; } set { if (Entity != null) { if(!Equals(Entity.LandingFormId,value)){ Entity.LandingFormId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LandingFormId); } } }
        public Guid? RowIdentifier { get { return Entity?.RowIdentifier; } set { if (Entity != null) { if(!Equals(Entity.RowIdentifier,value)){ Entity.RowIdentifier = value; AddConditionalIsDirty();} RaisePropertyChanged(() => RowIdentifier); } } }
        public string CoyId { get { return Entity?.CoyId; } set { if (Entity != null) { if(!Equals(Entity.CoyId,value)){ Entity.CoyId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => CoyId); } } }
        public string OrderNumber { get { return Entity?.OrderNumber; } set { if (Entity != null) { if(!Equals(Entity.OrderNumber,value)){ Entity.OrderNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => OrderNumber); } } }
        public string MakerReferenceNumber { get { return Entity?.MakerReferenceNumber; } set { if (Entity != null) { if(!Equals(Entity.MakerReferenceNumber,value)){ Entity.MakerReferenceNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MakerReferenceNumber); } } }
        public string DrawingPosition { get { return Entity?.DrawingPosition; } set { if (Entity != null) { if(!Equals(Entity.DrawingPosition,value)){ Entity.DrawingPosition = value; AddConditionalIsDirty();} RaisePropertyChanged(() => DrawingPosition); } } }
        public string MeasurementUnit { get { return Entity?.MeasurementUnit; } set { if (Entity != null) { if(!Equals(Entity.MeasurementUnit,value)){ Entity.MeasurementUnit = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MeasurementUnit); } } }
        public int? DamagedQuantity { get { return Entity?.DamagedQuantity; } set { if (Entity != null) { if(!Equals(Entity.DamagedQuantity,value)){ Entity.DamagedQuantity = value; AddConditionalIsDirty();} RaisePropertyChanged(() => DamagedQuantity); } } }
        public DateTime? ReceivedDate { get { return Entity?.ReceivedDate; } set { if (Entity != null) { if(!Equals(Entity.ReceivedDate,value)){ Entity.ReceivedDate = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivedDate); } } }
        public string PtrId { get { return Entity?.PtrId; } set { if (Entity != null) { if(!Equals(Entity.PtrId,value)){ Entity.PtrId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => PtrId); } } }
        public string ComponentName { get { return Entity?.ComponentName; } set { if (Entity != null) { if(!Equals(Entity.ComponentName,value)){ Entity.ComponentName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentName); } } }
        public string SupplierName { get { return Entity?.SupplierName; } set { if (Entity != null) { if(!Equals(Entity.SupplierName,value)){ Entity.SupplierName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SupplierName); } } }
        public string VivId { get { return Entity?.VivId; } set { if (Entity != null) { if(!Equals(Entity.VivId,value)){ Entity.VivId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => VivId); } } }
        public string PgrId { get { return Entity?.PgrId; } set { if (Entity != null) { if(!Equals(Entity.PgrId,value)){ Entity.PgrId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => PgrId); } } }
        public bool IsIncorrectItem { get { return Entity?.IsIncorrectItem ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsIncorrectItem,value)){ Entity.IsIncorrectItem = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsIncorrectItem); } } }
        public string Location { get { return Entity?.Location; } set { if (Entity != null) { if(!Equals(Entity.Location,value)){ Entity.Location = value; AddConditionalIsDirty();} RaisePropertyChanged(() => Location); } } }
        public string Condition { get { return Entity?.Condition; } set { if (Entity != null) { if(!Equals(Entity.Condition,value)){ Entity.Condition = value; AddConditionalIsDirty();} RaisePropertyChanged(() => Condition); } } }
        public int? AvailableStock { get { return Entity?.AvailableStock; } set { if (Entity != null) { if(!Equals(Entity.AvailableStock,value)){ Entity.AvailableStock = value; AddConditionalIsDirty();} RaisePropertyChanged(() => AvailableStock); } } }
        public string LocationId { get { return Entity?.LocationId; } set { if (Entity != null) { if(!Equals(Entity.LocationId,value)){ Entity.LocationId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LocationId); } } }
        public string ConditionId { get { return Entity?.ConditionId; } set { if (Entity != null) { if(!Equals(Entity.ConditionId,value)){ Entity.ConditionId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ConditionId); } } }
        public string MlaIdAdjustmentReason { get { return Entity?.MlaIdAdjustmentReason; } set { if (Entity != null) { if(!Equals(Entity.MlaIdAdjustmentReason,value)){ Entity.MlaIdAdjustmentReason = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MlaIdAdjustmentReason); } } }
        public string AdjustmentRemark { get { return Entity?.AdjustmentRemark; } set { if (Entity != null) { if(!Equals(Entity.AdjustmentRemark,value)){ Entity.AdjustmentRemark = value; AddConditionalIsDirty();} RaisePropertyChanged(() => AdjustmentRemark); } } }
        public int? OrderReceivedQuantity { get { return Entity?.OrderReceivedQuantity; } set { if (Entity != null) { if(!Equals(Entity.OrderReceivedQuantity,value)){ Entity.OrderReceivedQuantity = value; AddConditionalIsDirty();} RaisePropertyChanged(() => OrderReceivedQuantity); } } }
        public string SsnId { get { return Entity?.SsnId; } set { if (Entity != null) { if(!Equals(Entity.SsnId,value)){ Entity.SsnId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SsnId); } } }
        public string SerialNumber { get { return Entity?.SerialNumber; } set { if (Entity != null) { if(!Equals(Entity.SerialNumber,value)){ Entity.SerialNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SerialNumber); } } }
        public string PlateSheetNumber { get { return Entity?.PlateSheetNumber; } set { if (Entity != null) { if(!Equals(Entity.PlateSheetNumber,value)){ Entity.PlateSheetNumber = value; AddConditionalIsDirty();} RaisePropertyChanged(() => PlateSheetNumber); } } }
        public string MlaIdLandingBasketSource { get { return Entity?.MlaIdLandingBasketSource; } set { if (Entity != null) { if(!Equals(Entity.MlaIdLandingBasketSource,value)){ Entity.MlaIdLandingBasketSource = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MlaIdLandingBasketSource); } } }
        public string LandingBasketSourceId { get { return Entity?.LandingBasketSourceId; } set { if (Entity != null) { if(!Equals(Entity.LandingBasketSourceId,value)){ Entity.LandingBasketSourceId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => LandingBasketSourceId); } } }
        public string MlaIdLandingBasketReason { get { return Entity?.MlaIdLandingBasketReason; } set { if (Entity != null) { if(!Equals(Entity.MlaIdLandingBasketReason,value)){ Entity.MlaIdLandingBasketReason = value; AddConditionalIsDirty();} RaisePropertyChanged(() => MlaIdLandingBasketReason); } } }
        public int? RemainingQuantity { get { return Entity?.RemainingQuantity; } set { if (Entity != null) { if(!Equals(Entity.RemainingQuantity,value)){ Entity.RemainingQuantity = value; AddConditionalIsDirty();} RaisePropertyChanged(() => RemainingQuantity); } } }
        public int? ScrappedQuantity { get { return Entity?.ScrappedQuantity; } set { if (Entity != null) { if(!Equals(Entity.ScrappedQuantity,value)){ Entity.ScrappedQuantity = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ScrappedQuantity); } } }
        public string ItemType { get { return Entity?.ItemType; } set { if (Entity != null) { if(!Equals(Entity.ItemType,value)){ Entity.ItemType = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ItemType); } } }
        public string ComponentPosition { get { return Entity?.ComponentPosition; } set { if (Entity != null) { if(!Equals(Entity.ComponentPosition,value)){ Entity.ComponentPosition = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentPosition); } } }
        public string ComponentMaker { get { return Entity?.ComponentMaker; } set { if (Entity != null) { if(!Equals(Entity.ComponentMaker,value)){ Entity.ComponentMaker = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentMaker); } } }
        public string ComponentModel { get { return Entity?.ComponentModel; } set { if (Entity != null) { if(!Equals(Entity.ComponentModel,value)){ Entity.ComponentModel = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentModel); } } }
        public DateTime? ComponentWarrantyDate { get { return Entity?.ComponentWarrantyDate; } set { if (Entity != null) { if(!Equals(Entity.ComponentWarrantyDate,value)){ Entity.ComponentWarrantyDate = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentWarrantyDate); } } }
        public string ComponentClassCode { get { return Entity?.ComponentClassCode; } set { if (Entity != null) { if(!Equals(Entity.ComponentClassCode,value)){ Entity.ComponentClassCode = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ComponentClassCode); } } }
        public bool IsComponentActive { get { return Entity?.IsComponentActive ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsComponentActive,value)){ Entity.IsComponentActive = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsComponentActive); } } }
        public bool IsReplacementComponent { get { return Entity?.IsReplacementComponent ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsReplacementComponent,value)){ Entity.IsReplacementComponent = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsReplacementComponent); } } }
        public string ReplacementRemarks { get { return Entity?.ReplacementRemarks; } set { if (Entity != null) { if(!Equals(Entity.ReplacementRemarks,value)){ Entity.ReplacementRemarks = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReplacementRemarks); } } }
        public string SupplierId { get { return Entity?.SupplierId; } set { if (Entity != null) { if(!Equals(Entity.SupplierId,value)){ Entity.SupplierId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => SupplierId); } } }
        public bool IsLinkedWithRWD { get { return Entity?.IsLinkedWithRWD ?? false; } set { if (Entity != null) { if(!Equals(Entity.IsLinkedWithRWD,value)){ Entity.IsLinkedWithRWD = value; AddConditionalIsDirty();} RaisePropertyChanged(() => IsLinkedWithRWD); } } }
        public string ReceivingAgentCmpId { get { return Entity?.ReceivingAgentCmpId; } set { if (Entity != null) { if(!Equals(Entity.ReceivingAgentCmpId,value)){ Entity.ReceivingAgentCmpId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingAgentCmpId); } } }
        public string ReceivingAgentCompanyName { get { return Entity?.ReceivingAgentCompanyName; } set { if (Entity != null) { if(!Equals(Entity.ReceivingAgentCompanyName,value)){ Entity.ReceivingAgentCompanyName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingAgentCompanyName); } } }
        public DateTime? ReceivingEtaDate { get { return Entity?.ReceivingEtaDate; } set { if (Entity != null) { if(!Equals(Entity.ReceivingEtaDate,value)){ Entity.ReceivingEtaDate = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingEtaDate); } } }
        /// <summary>
        /// Computed from ReceivingPosId and has no setter of its own, so its change notification is
        /// raised from the ReceivingPosId setter and from OnInitialised.
        /// </summary>
        public bool HasReceivingPortDetails => !string.IsNullOrWhiteSpace(ReceivingPosId);

        /// <summary>
        /// On a real change this also notifies HasReceivingPortDetails, so a view bound to that
        /// flag updates when a port is linked or cleared.
        /// </summary>
        public string ReceivingPosId { get { return Entity?.ReceivingPosId; } set { if (Entity != null) { if(!Equals(Entity.ReceivingPosId,value)){ Entity.ReceivingPosId = value; AddConditionalIsDirty(); OnReceivingPosIdChanged(); } RaisePropertyChanged(() => ReceivingPosId); } } }

        private void OnReceivingPosIdChanged()
        {
            RaisePropertyChanged(() => HasReceivingPortDetails);
        }

        public string ReceivingPortId { get { return Entity?.ReceivingPortId; } set { if (Entity != null) { if(!Equals(Entity.ReceivingPortId,value)){ Entity.ReceivingPortId = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingPortId); } } }
        public string ReceivingPortName { get { return Entity?.ReceivingPortName; } set { if (Entity != null) { if(!Equals(Entity.ReceivingPortName,value)){ Entity.ReceivingPortName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingPortName); } } }
        public string ReceivingCountryName { get { return Entity?.ReceivingCountryName; } set { if (Entity != null) { if(!Equals(Entity.ReceivingCountryName,value)){ Entity.ReceivingCountryName = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingCountryName); } } }
        public string ReceivingPortStatus { get { return Entity?.ReceivingPortStatus; } set { if (Entity != null) { if(!Equals(Entity.ReceivingPortStatus,value)){ Entity.ReceivingPortStatus = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingPortStatus); } } }
        public DateTime? ReceivingDateOfArrival { get { return Entity?.ReceivingDateOfArrival; } set { if (Entity != null) { if(!Equals(Entity.ReceivingDateOfArrival,value)){ Entity.ReceivingDateOfArrival = value; AddConditionalIsDirty();} RaisePropertyChanged(() => ReceivingDateOfArrival); } } }

        #endregion

        #region Methods

        /// <summary>
        /// Derives view state from the loaded entity; it runs once per entity-based construction,
        /// and the steps are ordered so that each flag exists before the next step reads it.
        /// </summary>
        private void OnInitialised()
        {
            // Each source flag is true only when MlaIdSource equals the key of that
            // LandingItemSource value; at most one of these can be true at a time.
            _isNewLandingItemSource = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.MANUAL_ADDED);
            RaisePropertyChanged(() => IsNewLandingItemSource);

            _isIncorrectItemSource = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.INCORRECT_ITEM);
            RaisePropertyChanged(() => IsIncorrectItemSource);

            _isDamagedGoodSource = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DAMAGED_GOODS);
            RaisePropertyChanged(() => IsDamagedGoodSource);

            _isSpareSource = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SPARES);
            RaisePropertyChanged(() => IsSpareSource);

            _isSerialNumberSource = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SERIAL_NUMBER);
            RaisePropertyChanged(() => IsNewLandingItemSource);

            // The callout shows only for items tied to a spare (VivId) or a component (PtrId);
            // FetchModuleAccessAsync reads this value later, so it must be set before the fetch
            // starts.
            IsCallOutVisible = !string.IsNullOrWhiteSpace(VivId) || !string.IsNullOrWhiteSpace(PtrId);

            // Inventory items come from a spare, serial-number, incorrect-item or damaged-goods
            // source and must also have a VivId; for example, a spare-sourced item with an empty
            // VivId is not treated as inventory.
            IsInventory = (_isSpareSource || _isSerialNumberSource
                || _isIncorrectItemSource || _isDamagedGoodSource) && !string.IsNullOrWhiteSpace(VivId);

            // Assigned through the property, so the change is announced only if it differs from
            // the current value.
            IsComponent = MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.PLANNED_MAINTENANCE);
            RaisePropertyChanged(() => HasReceivingPortDetails);
            // The token combines this item's ID with a fixed suffix, so only messages sent for
            // this particular item reach OnSelectedReceivingPortCallChanged.
            Messenger.Default.Register<PortPlanningReportViewModel>(this, ID + "ReceivingPortUpdate", OnSelectedReceivingPortCallChanged);

            // An item loaded with ReturnBackToVessel already true starts with its receiving
            // details editable; the setter path does not run here because the value is not being
            // changed.
            if (ReturnBackToVessel.GetValueOrDefault())
            {
                _receivingDetailsEnabled = true;
                RaisePropertyChanged(() => ReceivingDetailsEnabled);
            }

            // Started without awaiting, so construction continues while module access and the
            // receiving port header load in the background.
            var fetchTask = FetchAsync();

            CreateValidations();

            // Hook for subclasses, called last so they see fully initialised flags and
            // validations.
            OnItemInitialised();
        }

        /// <summary>
        /// Called only when ReturnBackToVessel actually changes value; null is treated the same as
        /// false.
        /// </summary>
        private void OnReturnBackToVesselChanged()
        {
            if (ReturnBackToVessel == null || (bool)!ReturnBackToVessel)
            {
                // Clearing ReceivingPosId through its setter marks the entity dirty and notifies
                // HasReceivingPortDetails.
                ReceivingPosId = null;
                ReceivingEtaDate = null;
                ReceivingPortHeader = null;
                ReceivingCompanyDetails = null;
                ReceivingAgentCmpId = null;
                ReceivingAgentCompanyName = null;
                // Raised after the fields are cleared and before the enabled flag is reset.
                OnReturnToVesselUnchecked?.Invoke();
                _receivingDetailsEnabled = false;
            }
            else
            {
                _receivingDetailsEnabled = true;
            }
            // Raised in both branches because the backing field is written directly rather than
            // through the property setter.
            RaisePropertyChanged(() => ReceivingDetailsEnabled);
        }

        /// <summary>
        /// Remaining is landed minus received, for example 10 landed and 4 received gives 6; a null
        /// received quantity gives null, and a null landed quantity also gives null through lifted
        /// subtraction.
        /// </summary>
        private void OnReceivedQuantityChanged()
        {
            RemainingQuantity = ReceivedQuantity != null ? LandingQuantity - ReceivedQuantity : null;
            OnReceivedQtyChanged();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Closes the callout first so it does not stay open over the order details opened next.
        /// </summary>
        private void ViewOrder()
        {
            IsCalloutOpen = false;
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesId,
                OrderNumber, CoyId, ID, PtrId, PgrId);
        }

        /// <summary>
        /// Opens the spare editor when the item has a VivId, otherwise the component editor for
        /// planned-maintenance items; an item with neither does nothing.
        /// </summary>
        private void ViewDetail()
        {
            // Both editors receive a vessel menu item built from VesId to identify the vessel.
            var tag = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.Vessel };

            if (!string.IsNullOrWhiteSpace(VivId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, tag,
                VivId, PtrId, null, true);
            }
            else if (IsComponent)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, PtrId,
                null, tag, null, true, false, false, null, false);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Applies source-specific upper limits to a non-null landed quantity and returns the first
        /// message that applies. Comparisons with a null limit evaluate to false in C#, so a
        /// missing DamagedQuantity, AvailableStock or OrderReceivedQuantity never produces an
        /// error.
        /// </summary>
        private string ValidateLandingQuantity()
        {
            // Zero is rejected explicitly; negative values are not checked here.
            if (LandingQuantity == 0) return "Landing qty. should be greater than zero.";

            // For damaged goods, landing 5 with 3 damaged fails, while landing 3 with 3 damaged
            // passes.
            if (MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.DAMAGED_GOODS) && LandingQuantity > DamagedQuantity)
                return "Landing qty. should be less than or equal to damaged quantity.";

            // Spare and serial-number items cannot land more than the available stock, for example
            // 4 against a stock of 3 fails.
            if ((MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SPARES)
                || MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.SERIAL_NUMBER)) && LandingQuantity > AvailableStock)
                return "Landing qty. should be less than or equal to available stock.";

            // When an incorrect item exceeds both limits, for example 9 landed with a stock of 5
            // and 8 received, this combined message is returned before the individual checks
            // below.
            if (MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.INCORRECT_ITEM) && LandingQuantity > AvailableStock && LandingQuantity > OrderReceivedQuantity)
                return "Landing qty. should be less than or equal to available stock and received incorrect quantity.";

            // Reached when at most one limit is exceeded; for example 6 landed with a stock of 5
            // and 8 received returns only the available-stock message.
            if (MlaIdSource == EnumsHelper.GetKeyValue(LandingItemSource.INCORRECT_ITEM))
            {
                if (LandingQuantity > AvailableStock) return "Landing qty. should be less than or equal to available stock.";
                if (LandingQuantity > OrderReceivedQuantity) return "Landing qty. should be less than or equal to received incorrect quantity.";
            }

            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Sets the selection without going through the property setter, and a null argument is
        /// ignored, so an existing selection is never cleared this way.
        /// </summary>
        public void SetLandingReason(MaintenanceAttributeLookup selectedLandingReason)
        {
            if (selectedLandingReason != null)
            {
                _selectedLandingReason = selectedLandingReason;
                RaisePropertyChanged(() => SelectedLandingReason);
            }
        }

        /// <summary>
        /// Copies the selected lookup's id and name onto the entity; a null selection writes null
        /// to both.
        /// </summary>
        private void OnSelectedLandingReasonChanged()
        {
            MlaIdLandingReason = SelectedLandingReason?.AttributeId;
            LandingReason = SelectedLandingReason?.AttributeName;
        }

        protected void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Writes the backing field directly and always raises the notification, even when the
        /// value is unchanged.
        /// </summary>
        public void SetIsSelected(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        #region "Fetch Data Operation"

        /// <summary>
        /// Releases the current cancellation token and creates a new one that both loads share,
        /// then waits for both to finish.
        /// </summary>
        private async Task FetchAsync()
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(FetchModuleAccessAsync(token), GetReceivingPortHeaderDetails(token));
        }

        /// <summary>
        /// Loads the module list and enables navigation to the spare view only when the list
        /// contains a module named "PlannedMaintenance" and the callout is visible.
        /// </summary>
        private async Task FetchModuleAccessAsync(CancellationToken token)
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = null;
            // Each AddIsBusy is paired with a RemoveIsBusy in the finally block, so the busy count
            // is restored even when the call fails.
            AddIsBusy();
            try
            {
                // A cancellation exception is swallowed and leaves moduleList null, so
                // IsNavigatetoViewSpare keeps its current value.
                moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or missing list also leaves IsNavigatetoViewSpare unchanged rather than
            // setting it to false.
            if (moduleList != null && moduleList.Any())
            {
                var hasPlannedMaintennceAccess = moduleList?.Any(x => x.ModuleName == "PlannedMaintenance");
                IsNavigatetoViewSpare = hasPlannedMaintennceAccess == true && IsCallOutVisible;
            }
        }

        /// <summary>
        /// Replaces the linked receiving port. The id and ETA are cleared and the old header is
        /// cleaned up first, so passing null leaves the item with no port id, ETA or header, while
        /// the port id, port name and country name keep their previous values.
        /// </summary>
        public void SetReceivingPortHeader(PortPlanningReportViewModel selectedPort)
        {
            ReceivingPosId = null;
            ReceivingEtaDate = null;

            _receivingPortHeader?.Cleanup();
            _receivingPortHeader = null;

            if (selectedPort != null)
            {
                // Going through the setters marks the entity dirty and refreshes
                // HasReceivingPortDetails.
                ReceivingPosId = selectedPort.PosId;
                ReceivingEtaDate = selectedPort.EospDate;
                ReceivingPortId = selectedPort.PortId;
                ReceivingPortName = selectedPort.PortName;
                ReceivingCountryName = selectedPort.CountryCode;
                // Builds the header locally from the selected port call instead of fetching it;
                // the start date is the EOSP date and the end date is the ETD date.
                ReceivingPortHeader = new PortPlanningHeaderDetailViewModel(new PortPlanningHeaderDetail
                {
                    ActivityId = selectedPort.ActivityId,
                    ActivityName = selectedPort.ActivityName,
                    CharterCompanyCode = selectedPort.CharterCompanyCode,
                    CharterId = selectedPort.CharterId,
                    CharterNumber = selectedPort.CharterNumber,
                    CharterType = selectedPort.CharterType,
                    CharterVessel = selectedPort.CharterVessel,
                    CharterVoyage = selectedPort.CharterVoyage,
                    CountryCode = selectedPort.CountryCode,
                    StartDate = selectedPort.EospDate,
                    EndDate = selectedPort.EtdDate,
                    EventCodes = selectedPort?.Entity?.EventCodes != null && selectedPort.Entity.EventCodes.Any() ? selectedPort.Entity.EventCodes.ToList() : null,
                    EventDates = selectedPort?.Entity?.EventDates != null && selectedPort.Entity.EventDates.Any() ? selectedPort.Entity.EventDates.ToList() : null,
                    Events = selectedPort?.Entity?.Events != null && selectedPort.Entity.Events.Any() ? selectedPort.Entity.Events.ToList() : null,
                    HasPortAgent = selectedPort.HasPortAgent,
                    HasPortAlert = selectedPort.HasPortAlert,
                    IsEditable = selectedPort.IsEditable,
                    PortId = selectedPort.PortId,
                    PortName = selectedPort.PortName,
                    PosId = selectedPort.PosId,
                    VesselId = selectedPort.VesselId,
                    NumberOfAgents = selectedPort.NumberOfAgents
                }, NavigationContext);
            }

            // Lets commands re-evaluate their can-execute state now that the port data has
            // changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Shared by the messenger subscription and the dialog callback; a null port call is
        /// ignored, so neither path can clear an existing link.
        /// </summary>
        private void OnSelectedReceivingPortCallChanged(PortPlanningReportViewModel selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                SetReceivingPortHeader(selectedPortCall);
            }
        }

        /// <summary>
        /// A receiving port can be linked once the item knows its vessel.
        /// </summary>
        private bool CanLinkReceivingPort()
        {
            // Checked through the command's can-execute, so the link button stays disabled until
            // VesId has a non-whitespace value.
            return !string.IsNullOrWhiteSpace(VesId);
        }

        private void GetReceivingCompanyDetails()
        {
            // Discards the returned task so the command returns at once while the company details
            // load in the background.
            _ = GetReceivingCompanyDetailsAsync();
        }

        /// <summary>
        /// Opens the port selection dialog for this vessel with IsReceivePort set; the chosen port
        /// call comes back through OnReceivingPortCallSelected, and ParentId carries this item's
        /// ID.
        /// </summary>
        private void LinkReceivingPort()
        {
            var parameter = new LandingFormNavigationParameter
            {
                VesselId = VesId,
                ParentId = ID,
                PopupTitle = "Select Receiving Port",
                OnPortCallSelected = OnReceivingPortCallSelected,
                IsReceivePort = true
            };

            VMService.ModuleNavigationService.Common.NavigateLinkLandingPortDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Wraps the raw port call in a view model so it follows the same path as a port call
        /// received by message.
        /// </summary>
        private void OnReceivingPortCallSelected(PortPlanningReport selectedPortCall)
        {
            if (selectedPortCall != null)
            {
                var portCall = new PortPlanningReportViewModel(selectedPortCall, NavigationContext);
                OnSelectedReceivingPortCallChanged(portCall);
            }
        }

        /// <summary>
        /// Loads the receiving agent's company details once; nothing is fetched when there is no
        /// agent company id or when details are already loaded, so they must be cleared, as
        /// OnReturnBackToVesselChanged does, before a reload.
        /// </summary>
        public async Task GetReceivingCompanyDetailsAsync()
        {
            AddIsBusy();
            CompanyEntityDetails company = null;

            // Uses the same release-and-create token sequence as FetchAsync, giving this call a
            // fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(ReceivingAgentCmpId) && ReceivingCompanyDetails == null)
                {
                    company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ReceivingAgentCmpId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, whether from a skipped call, cancellation or an empty response,
            // leaves the current details unchanged.
            if (company != null)
            {
                ReceivingCompanyDetails = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches the header for the linked receiving port; both VesId and ReceivingPosId are
        /// required, otherwise no request is made and the header keeps its current value.
        /// </summary>
        public async Task GetReceivingPortHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            PortPlanningHeaderDetail result = null;

            try
            {
                if (!(string.IsNullOrWhiteSpace(VesId) || string.IsNullOrWhiteSpace(ReceivingPosId)))
                {
                    // A cancellation exception is swallowed, and the busy flag is still removed in
                    // the finally block.
                    result = await this.VMService.DataService.PortPlanningService.GetPortHeaderDetails(ReceivingPosId, VesId, token);
                }

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Replaces the header view model without cleaning up any previous instance.
                ReceivingPortHeader = new PortPlanningHeaderDetailViewModel(result, NavigationContext);
            }

        }
        #endregion

        /// <summary>
        /// Releases owned child view models and detaches external handlers before calling the base
        /// cleanup, which runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Only the field is cleared, so no property change is raised during cleanup.
            if (_selectedLandingReason != null) _selectedLandingReason = null;

            _receivingPortHeader?.Cleanup();
            _receivingPortHeader = null;

            _receivingCompanyDetails?.Cleanup();
            _receivingCompanyDetails = null;

            ExternalChanges = null;
            SelectionChanged = null;
            _viewOrderCommand = null;
            _viewDetailCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Override hook called after RemainingQuantity has been recalculated from a changed
        /// ReceivedQuantity.
        /// </summary>
        protected virtual void OnReceivedQtyChanged() { }
        /// <summary>
        /// Override hook called at the end of OnInitialised.
        /// </summary>
        protected virtual void OnItemInitialised() { }

        /// <summary>
        /// Holds only the lookup object; setting it does not change MlaIdLandingReason or
        /// LandingReason on the entity, which OnSelectedLandingReasonChanged does.
        /// </summary>
        public MaintenanceAttributeLookup SelectedLandingReason
        {
            get { return _selectedLandingReason; }
            // Unlike the Set-based flags below, this setter raises the notification even when the
            // same value is assigned again.
            set
            {
                _selectedLandingReason = value;
                RaisePropertyChanged(() => SelectedLandingReason);
            }
        }

        public bool IsCalloutOpen
        {
            get { return _isCalloutOpen; }
            set
            {
                _isCalloutOpen = value;
                RaisePropertyChanged(() => IsCalloutOpen);
            }
        }

        /// <summary>
        /// The setter replaces the reference without calling Cleanup on the old header;
        /// SetReceivingPortHeader and Cleanup do that before replacing or clearing it.
        /// </summary>
        public PortPlanningHeaderDetailViewModel ReceivingPortHeader
        {
            get { return _receivingPortHeader; }
            set
            {
                _receivingPortHeader = value;
                RaisePropertyChanged(() => ReceivingPortHeader);
            }
        }

        public CompanyEntityDetailsViewModel ReceivingCompanyDetails
        {
            get { return _receivingCompanyDetails; }
            set
            {
                _receivingCompanyDetails = value;
                RaisePropertyChanged(() => ReceivingCompanyDetails);
            }
        }

        /// <summary>
        /// OnReturnBackToVesselChanged and OnInitialised write the backing field and raise this
        /// notification themselves; this setter lets the view override the flag directly.
        /// </summary>
        public bool ReceivingDetailsEnabled
        {
            get { return _receivingDetailsEnabled; }
            set
            {
                _receivingDetailsEnabled = value;
                RaisePropertyChanged(() => ReceivingDetailsEnabled);
            }
        }

        /// <summary>
        /// These flags use MvvmLight's Set, which updates the field and raises PropertyChanged only
        /// when the new value differs.
        /// </summary>
        public bool IsCallOutVisible
        {
            get { return _isCallOutVisible; }
            set { Set(() => IsCallOutVisible, ref _isCallOutVisible, value); }
        }

        public bool IsComponent
        {
            get { return _isComponent; }
            set { Set(() => IsComponent, ref _isComponent, value); }
        }

        public bool IsDamagedGoodSource
        {
            get { return _isDamagedGoodSource; }
            set { Set(() => IsDamagedGoodSource, ref _isDamagedGoodSource, value); }
        }

        public bool IsIncorrectItemSource
        {
            get { return _isIncorrectItemSource; }
            set { Set(() => IsIncorrectItemSource, ref _isIncorrectItemSource, value); }
        }

        public bool IsInventory
        {
            get { return _isInventory; }
            set { Set(() => IsInventory, ref _isInventory, value); }
        }

        /// <summary>
        /// Set only by FetchModuleAccessAsync once module access is known, so it is false until
        /// that load has completed.
        /// </summary>
        public bool IsNavigatetoViewSpare
        {
            get { return _isNavigatetoViewSpare; }
            set { Set(() => IsNavigatetoViewSpare, ref _isNavigatetoViewSpare, value); }
        }

        /// <summary>
        /// OnInitialised assigns the backing field directly and raises the notification itself
        /// rather than using this setter.
        /// </summary>
        public bool IsNewLandingItemSource
        {
            get { return _isNewLandingItemSource; }
            set { Set(() => IsNewLandingItemSource, ref _isNewLandingItemSource, value); }
        }

        public bool IsSpareSource
        {
            get { return _isSpareSource; }
            set { Set(() => IsSpareSource, ref _isSpareSource, value); }
        }
    }
}
