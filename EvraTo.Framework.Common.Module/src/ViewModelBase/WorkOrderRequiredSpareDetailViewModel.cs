/*
 * Wraps a work order's required-spare record for editing. Each entity field is exposed through a
 * property that marks the wrapper dirty only on a real change and raises a change notice on any
 * accepted write while an entity is attached. Every constructor ends in OnInitialised, which
 * caches two quantity comparisons and registers validation rules for the reorder quantity, the
 * remarks and the allocated quantity. Vessel, component and source context come from a navigation
 * parameter and live only in private fields, where the three navigation commands and the
 * allocation rule in OnBlockQuantityChanged read them. Some setters start follow-up handlers:
 * marking for reorder fills or clears the reorder fields, and changing the allocated quantity can
 * overwrite the required quantity. TotalCost is derived on demand by CalculateTotalCost.
 */
#region

using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderRequiredSpareDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<WorkOrderRequiredSpareDetail>
    {
        /// <summary>
        /// Shortcut for a new, empty spare line. It passes true for isStartMarkingDirty and
        /// otherwise behaves like the two-argument constructor.
        /// </summary>
        public WorkOrderRequiredSpareDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh WorkOrderRequiredSpareDetail for the base to wrap, so Entity is not null
        /// on this path. isStartMarkingDirty goes to the base unchanged.
        /// </summary>
        public WorkOrderRequiredSpareDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderRequiredSpareDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the new entity, so the cached
            // comparisons and the validation rules work against that entity.
            this.OnInitialised();
        }

        #region Fields

        /// <summary>
        /// Vessel and component ids are kept on the view model, not on the entity, so changing them
        /// never marks the wrapper dirty. They are passed to the navigation targets.
        /// </summary>
        private string _vesselId;

        private string _componentId;

        /// <summary>
        /// Source context copied from the navigation parameter. Both values are forwarded when the
        /// allocated-spare view is opened.
        /// </summary>
        private string _sourceId;
        /// <summary>
        /// Compared against the key of AllocateSpareSource.CurrentWorkOrder to decide whether an
        /// allocated quantity is copied into the required quantity.
        /// </summary>
        private string _sourceTypeId;

        /// <summary>
        /// Cached comparison results; they are only recomputed in the methods that assign them, not
        /// on every read of the quantities.
        /// </summary>
        private bool _isQuantityRequiredGreaterThanROB;
        /// <summary>
        /// Set only in OnInitialised from TotalBlockedQuantity and QuantityROB, or through its
        /// public property.
        /// </summary>
        private bool _isTotalAllocatedQuantityGreaterThanROB;
        /// <summary>
        /// Backing value for TotalCost, which CalculateTotalCost assigns; it is never stored on the
        /// entity.
        /// </summary>
        private decimal? _totalCost;

        #endregion


        #region Commands

        /// <summary>
        /// Commands are created lazily on first access and reused, so bindings always get the same
        /// instance.
        /// </summary>
        private RelayCommand _getPendingOrderDetailCommand;

        /// <summary>
        /// Has no can-execute check, so it stays enabled even when the vessel inventory id or the
        /// context ids are unset, and it passes them on as they are.
        /// </summary>
        public RelayCommand GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand(GetPendingOrderDetail));
            }
        }


        private RelayCommand _viewSpareDetailCommand;

        public RelayCommand ViewSpareDetailCommand
        {
            get
            {
                // Only this command has a can-execute check, CanViewSpareDetail.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));
            }
        }

        private RelayCommand _viewAllocatedSpareDetailCommand;

        /// <summary>
        /// Also has no can-execute check. It packs the current ids into a new navigation parameter
        /// each time it runs.
        /// </summary>
        public RelayCommand ViewAllocatedSpareDetailCommand
        {
            get
            {
                return _viewAllocatedSpareDetailCommand ?? (_viewAllocatedSpareDetailCommand = new RelayCommand(NavigateToAllocatedSpareDetail));
            }
        }


        #endregion

        #region Public Methods

        #region Entity Properties
        /// <summary>
        /// Every entity property below follows one pattern. Reads fall back to null, false or
        /// default when no entity is attached, and writes are ignored without an entity. The dirty
        /// mark is added only when Equals finds a different value, and the notification goes out on
        /// every accepted write.
        /// </summary>
        public string WbdId
        {
            get
            {
                return Entity != null ? Entity.WbdId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WbdId, value))
                    {
                        Entity.WbdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WbdId);
                }
            }
        }

        public string WidId
        {
            get
            {
                return Entity != null ? Entity.WidId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WidId, value))
                    {
                        Entity.WidId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WidId);
                }
            }
        }

        public string PtsId
        {
            get
            {
                return Entity != null ? Entity.PtsId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtsId, value))
                    {
                        Entity.PtsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtsId);
                }
            }
        }

        /// <summary>
        /// Used as the key for the spare in all three navigation commands and in
        /// CanViewSpareDetail.
        /// </summary>
        public string VesselInventoryId
        {
            get
            {
                return Entity != null ? Entity.VesselInventoryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        public string PartId
        {
            get
            {
                return Entity != null ? Entity.PartId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartId);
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

        public string MakerReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.MakerReferenceNumber : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlateSheetNumber);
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

        /// <summary>
        /// Writing here does not refresh IsQuantityRequiredGreaterThanROB or
        /// IsTotalAllocatedQuantityGreaterThanROB. Those flags change only in OnInitialised,
        /// CheckIfQuantityRequiredIsGreaterThanROB or their own setters.
        /// </summary>
        public int? QuantityROB
        {
            get
            {
                // A null quantity on board stays null, and every comparison against it in this
                // class is then false.
                return Entity != null ? Entity.QuantityROB : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityROB, value))
                    {
                        Entity.QuantityROB = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuantityROB);
                }
            }
        }

        /// <summary>
        /// Read by CalculateTotalCost and by the reorder suggestion. OnBlockQuantityChanged can
        /// also write it indirectly.
        /// </summary>
        public int? QuantityRequired
        {
            get
            {
                return Entity != null ? Entity.QuantityRequired : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, after the entity is updated, so the handler
                        // sees the new required quantity.
                        OnQuantityRequiredChanged();
                    }

                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : false;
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

        public bool IsRenewSpares
        {
            get
            {
                return Entity != null ? Entity.IsRenewSpares : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRenewSpares, value))
                    {
                        Entity.IsRenewSpares = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRenewSpares);
                }
            }
        }

        /// <summary>
        /// The reorder quantity and remarks validation rules apply only while this flag is true.
        /// </summary>
        public bool IsMarkedForReorder
        {
            get
            {
                return Entity != null ? Entity.IsMarkedForReorder : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarkedForReorder, value))
                    {
                        Entity.IsMarkedForReorder = value;
                        AddConditionalIsDirty();

                        // Fires only when the flag actually flips; setting the same value again
                        // does not clear or recompute the reorder fields.
                        OnIsMarkedForReorderChanged();
                    }

                    RaisePropertyChanged(() => IsMarkedForReorder);
                }
            }
        }

        /// <summary>
        /// OnIsMarkedForReorderChanged writes this as well as the user, so a manual value can be
        /// replaced when the flag turns true and a shortfall is cached.
        /// </summary>
        public int? ReorderQuantity
        {
            get
            {
                return Entity != null ? Entity.ReorderQuantity : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderQuantity, value))
                    {
                        Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReorderQuantity);
                }
            }
        }

        /// <summary>
        /// Must be non-blank only while the spare is marked for reorder, and is set to null on
        /// unmarking.
        /// </summary>
        public string Remarks
        {
            get
            {
                return Entity != null ? Entity.Remarks : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }


        public int? PendingOrdersQuantity
        {
            get
            {
                return Entity != null ? Entity.PendingOrdersQuantity : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrdersQuantity, value))
                    {
                        Entity.PendingOrdersQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingOrdersQuantity);
                }
            }
        }

        /// <summary>
        /// Gates all three BlockQuantity validation checks.
        /// </summary>
        public bool? IsBlocked
        {
            get
            {
                // Nullable flag; validation treats null as false through Convert.ToBoolean.
                return Entity != null ? Entity.IsBlocked : default(bool?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBlocked, value))
                    {
                        Entity.IsBlocked = value;
                        AddConditionalIsDirty();                        
                    }
                    RaisePropertyChanged(() => IsBlocked);
                }
            }
        }

        /// <summary>
        /// Compared with QuantityROB once, in OnInitialised. Later writes leave
        /// IsTotalAllocatedQuantityGreaterThanROB as it was.
        /// </summary>
        public int? TotalBlockedQuantity
        {
            get
            {
                return Entity != null ? Entity.TotalBlockedQuantity : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalBlockedQuantity, value))
                    {
                        Entity.TotalBlockedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalBlockedQuantity);
                }
            }
        }

        /// <summary>
        /// A plain bool on the entity, separate from the nullable IsBlocked. No rule or handler in
        /// this class reads it.
        /// </summary>
        public bool BlockSpare
        {
            get
            {                
                return Entity != null ? Entity.BlockSpare : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BlockSpare, value))
                    {
                        Entity.BlockSpare = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BlockSpare);
                }
            }
        }

        public string MlaIdSource 
        {
            get
            {
                return Entity != null ? Entity.MlaIdSource : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }

        /// <summary>
        /// The entity's own source id. It is separate from the _sourceId field, which comes from
        /// the navigation parameter and is what the allocated-spare navigation sends.
        /// </summary>
        public string SourceId
        {
            get
            {
                return Entity != null ? Entity.SourceId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string SourceHistoryId
        {
            get
            {
                return Entity != null ? Entity.SourceHistoryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceHistoryId, value))
                    {
                        Entity.SourceHistoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceHistoryId);
                }
            }
        }

        public int? BlockQuantity
        {
            get
            {
                return Entity != null ? Entity.BlockQuantity : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BlockQuantity, value))
                    {
                        Entity.BlockQuantity = value;
                        AddConditionalIsDirty();

                        // Can write QuantityRequired, which in turn triggers its own change
                        // handler, so allocating may cascade into the required quantity.
                        OnBlockQuantityChanged();
                    }

                    RaisePropertyChanged(() => BlockQuantity);
                }
            }
        }

        /// <summary>
        /// A nullable decimal kept on the entity, unlike TotalCost. It is the unit price that
        /// CalculateTotalCost multiplies by the required quantity.
        /// </summary>
        public decimal? EstimatedPrice
        {
            get
            {
                return Entity != null ? Entity.EstimatedPrice : default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedPrice, value))
                    {
                        Entity.EstimatedPrice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedPrice);
                }
            }
        }
        #endregion

        #region Sub Methods

        /// <summary>
        /// Sets the derived flags from the entity's loaded quantities and then registers validation
        /// rules; the flags must be set before any validation reads them.
        /// </summary>
        private void OnInitialised()
        {
            // Caches the required-versus-on-board comparison that the reorder suggestion later
            // reads.
            CheckIfQuantityRequiredIsGreaterThanROB();

            // A lifted comparison: if either quantity is null the result is false, so missing
            // stock data never counts as over-allocation.
            _isTotalAllocatedQuantityGreaterThanROB = TotalBlockedQuantity > QuantityROB;
            // Raised directly because the value was written to the backing field, which skips the
            // public setter and its notification.
            RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);

            // Every constructor path reaches OnInitialised exactly once, so each rule is
            // registered a single time per instance.
            CreateValidation();
        }

        private void OnIsMarkedForReorderChanged()
        {
            // Unmarking clears the reorder quantity and remarks, which also clears their
            // validation errors because those rules apply only while marked.
            if (!IsMarkedForReorder)
            {
                // Both writes go through the public setters, so they mark the wrapper dirty when a
                // value was present and notify bound controls.
                ReorderQuantity = null;
                Remarks = null;
            }
            else if (IsQuantityRequiredGreaterThanROB && QuantityRequired != null && QuantityROB != null)
            {
                // Suggests reordering only the shortfall, for example 10 required with 4 on board
                // gives a reorder quantity of 6. It uses the cached flag, which may be stale if
                // the quantities changed after initialisation.
                int difference = Convert.ToInt32(QuantityRequired) - (QuantityROB ?? 0);                
                // Assigned through the setter, so the reorder rule validates the new value. When
                // the cached flag agrees with the current quantities the difference is positive
                // and passes ValidateReorderQuantity.
                ReorderQuantity = difference;
            }
        }

        /// <summary>
        /// Called from the BlockQuantity setter only after the entity value has changed.
        /// </summary>
        private void OnBlockQuantityChanged()
        {
            // Only when the source is the current work order and the spare has no PtsId does the
            // allocated quantity become the required quantity.
            if (_sourceTypeId == (EnumsHelper.GetKeyValue(AllocateSpareSource.CurrentWorkOrder)) && string.IsNullOrWhiteSpace(PtsId))
            {
                // Copies the value as is, so allocating 5 sets the required quantity to 5, and
                // clearing the allocated quantity to null also clears the required quantity.
                QuantityRequired = BlockQuantity;
            }
        }


        #endregion


        /// <summary>
        /// Copies context from the navigation parameter; a null parameter leaves vessel, component
        /// and source unset, which later navigation passes on as null.
        /// </summary>
        public WorkOrderRequiredSpareDetailViewModel(INavigationContext navigationContext, WorkOrderRequiredSpareDetail entity, PMSNavigationParameter parameter) : this(entity, navigationContext)
        {
            // These assignments run after the chained constructor has already called
            // OnInitialised. Initialisation therefore sees the fields unset, which has no effect
            // because it reads none of them.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _componentId = parameter.ComponentId;
                _sourceTypeId = parameter.SourceTypeId;
                _sourceId = parameter.SourceId;
            }
        }

        /// <summary>
        /// Starts from a new empty entity through the single-argument constructor, then copies the
        /// same four context values as the constructor above.
        /// </summary>
        public WorkOrderRequiredSpareDetailViewModel(INavigationContext navigationContext, PMSNavigationParameter parameter) : this(navigationContext)
        {
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _componentId = parameter.ComponentId;
                _sourceTypeId = parameter.SourceTypeId;
                _sourceId = parameter.SourceId;
            }
        }

        #region method

        /// <summary>
        /// Each rule is a lambda, so it reads the current property values whenever it is invoked
        /// rather than values captured at registration. The passing case returns String.Empty.
        /// </summary>
        private void CreateValidation()
        {
            // The reorder quantity is checked only while the spare is marked for reorder;
            // otherwise any value passes.
            AddPropertyValidation(() => ReorderQuantity, () =>
            {
                // Delegates to ValidateReorderQuantity, so the null check and the range check sit
                // in one place.
                if (IsMarkedForReorder)
                {
                    return ValidateReorderQuantity();
                }

                return String.Empty;
            });

            AddPropertyValidation(() => Remarks, () =>
            {
                // Remarks made only of whitespace count as blank.
                if (IsMarkedForReorder && string.IsNullOrWhiteSpace(Remarks))
                {
                    return "Remarks cannot be blank";
                }

                return String.Empty;
            });

            // The checks stop at the first failure, so only one message comes back at a time. For
            // example, with 4 on board, 0 reports the greater-than-zero message and 6 reports the
            // on-board limit.
            AddPropertyValidation(() => BlockQuantity, () =>
           {
               // Allocation rules apply only when IsBlocked is true. The checks are ordered so a
               // blank value is reported before range errors.
               if (Convert.ToBoolean(IsBlocked))
               {
                   if (BlockQuantity == null)
                   {
                       return "Quantity to be allocated cannot be blank.";
                   }
                   else if (BlockQuantity <= 0)
                   {
                       return "Quantity to be allocated should be greater than zero.";
                   }
                   else if (BlockQuantity > QuantityROB)
                   {
                       // This check is a lifted comparison, so with QuantityROB null it is false
                       // and any positive amount passes when on-board stock is unknown.
                       return "Quantity to be allocated should be less than or equal to Rob.";
                   }
               }

               return String.Empty;
           });
        }

        /// <summary>
        /// For example, null gives the blank message, 0 or -2 give the greater-than-zero message,
        /// and 3 passes with an empty string.
        /// </summary>
        private string ValidateReorderQuantity()
        {
            if (ReorderQuantity == null)
            {
                return "Reorder QTY cannot be blank.";
            }
            else if (ReorderQuantity <= 0)
            {
                return "Reorder quantity should be greater than 0.";
            }
            else
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// In this class only OnInitialised calls this, so the flag reflects the quantities at
        /// construction. For example, 10 required with 4 on board sets it true, and 4 with 4 sets
        /// it false.
        /// </summary>
        private void CheckIfQuantityRequiredIsGreaterThanROB()
        {
            // A lifted comparison, so a null on either side yields false and no shortfall is
            // flagged.
            _isQuantityRequiredGreaterThanROB = QuantityRequired > QuantityROB;
            RaisePropertyChanged(() => IsQuantityRequiredGreaterThanROB);
        }

        #endregion



        #region Command methods

        /// <summary>
        /// Passes the vessel inventory id with the vessel and component taken from the navigation
        /// parameter. Any of them may be null.
        /// </summary>
        private void GetPendingOrderDetail()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.
                NavigateToPendingOrdersView(NavigationContext, VesselInventoryId, _vesselId, _componentId);
        }

        /// <summary>
        /// The spare opens on its vessel inventory record, so both that and the vessel must be set.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // An id made only of whitespace counts as missing, which disables
            // ViewSpareDetailCommand.
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(VesselInventoryId);
        }

        private void ViewSpareDetail()
        {
            // The target screen expects a menu item identifying the vessel, so the vessel id is
            // wrapped with the Vessel type.
            UserMenuItem vessel = new UserMenuItem()
            {
                Identifier = _vesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            // Navigates through the planned maintenance service with the vessel menu item, the
            // inventory id and the component. The last two arguments are fixed values that do not
            // depend on this row.
            VMService.ModuleNavigationService.PlannedMaintenance.
                NavigateAddOrEditSpares(NavigationContext,vessel, VesselInventoryId, _componentId, null, true);            
        }

        private void NavigateToAllocatedSpareDetail()
        {
            // Passes this row's ID as ParentId along with the source, so the allocated spare view
            // can relate the allocations back to this requirement.
            PMSNavigationParameter parameter = new PMSNavigationParameter()
            {
                VesselInventoryId = VesselInventoryId,
                VesselId = _vesselId,
                ComponentId= _componentId,
                ParentId = ID,
                SourceId = _sourceId,
                SourceTypeId = _sourceTypeId
            };

            // Unlike the other two commands, this one goes through the Common navigation service
            // and takes a single parameter object.
            VMService.ModuleNavigationService.Common.NavigateToAllocatedSpareDetailView(NavigationContext, parameter);
        }

       
        #endregion

        /// <summary>
        /// Must be called explicitly; changing the quantity or price does not recompute the cost by
        /// itself. For example, 3 units at 12.50 give 37.50.
        /// </summary>
        public void CalculateTotalCost()
        {
            // Both values must be present; if either is missing, the zero branch below runs.
            if (QuantityRequired != null && EstimatedPrice != null)
            {
                // The int quantity converts to decimal exactly, so nothing is rounded before the
                // multiplication. For example, 2 units at 7.25 give 14.50.
                TotalCost = EstimatedPrice.Value * Convert.ToDecimal(QuantityRequired.Value);
            }
            else
            {
                // A missing quantity or price yields a cost of zero rather than null.
                TotalCost = default(decimal);
            }
        }
        #endregion

        /// <summary>
        /// An optional partial hook. Under C# rules a partial method without a body is removed
        /// together with every call to it, so the call in QuantityRequired's setter then does
        /// nothing.
        /// </summary>
        partial void OnQuantityRequiredChanged();

        /// <summary>
        /// Plain view-model state. The setter stores the value and notifies without touching the
        /// entity or the dirty mark, and it raises the notification even when the value is
        /// unchanged.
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
        /// Passed to all three navigation targets. Like VesselId, it lives only on the view model.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Changing this decides whether later BlockQuantity edits are copied into
        /// QuantityRequired.
        /// </summary>
        public string SourceTypeId
        {
            get { return _sourceTypeId; }
            set
            {
                _sourceTypeId = value;
                RaisePropertyChanged(() => SourceTypeId);
            }
        }

        /// <summary>
        /// The public setter lets callers overwrite the cached result, and
        /// OnIsMarkedForReorderChanged reads whatever value is stored here.
        /// </summary>
        public bool IsQuantityRequiredGreaterThanROB
        {
            get { return _isQuantityRequiredGreaterThanROB; }
            set
            {
                _isQuantityRequiredGreaterThanROB = value;
                RaisePropertyChanged(() => IsQuantityRequiredGreaterThanROB);
            }
        }

        /// <summary>
        /// Not recomputed when TotalBlockedQuantity or QuantityROB change. Assigning it replaces
        /// the cached result directly.
        /// </summary>
        public bool IsTotalAllocatedQuantityGreaterThanROB
        {
            get { return _isTotalAllocatedQuantityGreaterThanROB; }
            set
            {
                _isTotalAllocatedQuantityGreaterThanROB = value;
                RaisePropertyChanged(() => IsTotalAllocatedQuantityGreaterThanROB);
            }
        }

        /// <summary>
        /// Stored only on the view model, so assigning it neither marks the wrapper dirty nor
        /// writes the entity. The notification fires on every assignment, including
        /// CalculateTotalCost's.
        /// </summary>
        public decimal? TotalCost
        {
            get { return _totalCost; }
            set
            {
                _totalCost = value;
                RaisePropertyChanged(() => TotalCost);
            }
        }

        /// <summary>
        /// Wraps a loaded entity through the two-argument base constructor, then computes the flags
        /// from its quantities. A null entity makes every quantity read as null and leaves both
        /// flags false.
        /// </summary>
        public WorkOrderRequiredSpareDetailViewModel(WorkOrderRequiredSpareDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
