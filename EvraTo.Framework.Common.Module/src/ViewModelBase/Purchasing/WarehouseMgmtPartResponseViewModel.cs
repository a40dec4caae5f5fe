/*
 * Wraps a warehouse-management part response entity so a view can show stock figures and record a
 * stock adjustment against them. Entity-backed properties read through to the entity and mark the
 * wrapper dirty only on a real change. Setting AdjustQuantity works out NewStockQty from the stock
 * captured at construction and switches the reason and comment fields between required and locked.
 * The vessel-taking constructor builds project, warehouse and vessel lookups whose selection
 * callbacks fill paired id and name fields. Validation rules registered at construction check
 * those fields against the required flags and the vessel id passed in. Cleanup releases the
 * lookups before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class WarehouseMgmtPartResponseViewModel : BaseEntityWrapper<WarehouseMgmtPartResponse>
    {
        #region Entity Wrapper
        /// <summary>
        /// Gets or Sets EnqQty
        /// </summary>
        public int? EnqQty
        {
            get => Entity?.EnqQty;
            set
            {
                // This pattern is shared by the entity setters here. With no entity the setter
                // does nothing. With an entity, the change notification is raised even when the
                // value is unchanged, but dirty marking happens only on a real change.
                if (Entity != null)
                {
                    if (!Equals(Entity.EnqQty, value))
                    {
                        Entity.EnqQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnqQty);
                }
            }
        }

        /// <summary>
        /// Gets or Sets NewStockQty
        /// </summary>
        public int? NewStockQty
        {
            get => Entity?.NewStockQty;
            // Besides direct binding, OnAdjustQuantityChanged writes this value, so it also raises
            // dirty marking and notification from there.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewStockQty, value))
                    {
                        Entity.NewStockQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewStockQty);
                }
            }
        }

        /// <summary>
        /// Gets or Sets CurrentStock
        /// </summary>
        public int? CurrentStock
        {
            get => Entity?.CurrentStock;
            // Changing CurrentStock later does not move the adjustment base, because
            // OnAdjustQuantityChanged adds to _originalStockQty, the value captured at
            // construction.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStock, value))
                    {
                        Entity.CurrentStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrentStock);
                }
            }
        }

        /// <summary>
        /// Gets or Sets TotalAllocatedQty
        /// </summary>
        public int? TotalAllocatedQty
        {
            get => Entity?.TotalAllocatedQty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAllocatedQty, value))
                    {
                        Entity.TotalAllocatedQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAllocatedQty);
                }
            }
        }

        /// <summary>
        /// Gets or Sets PendingOrderQty
        /// </summary>
        public int? PendingOrderQty
        {
            get => Entity?.PendingOrderQty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrderQty, value))
                    {
                        Entity.PendingOrderQty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingOrderQty);
                }
            }
        }

        /// <summary>
        /// Gets or Sets LastPurchCost
        /// </summary>
        public decimal? LastPurchCost
        {
            get => Entity?.LastPurchCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPurchCost, value))
                    {
                        Entity.LastPurchCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastPurchCost);
                }
            }
        }

        /// <summary>
        /// Gets or Sets VivCritical
        /// </summary>
        public bool? VivCritical
        {
            get => Entity?.VivCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivCritical, value))
                    {
                        Entity.VivCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivCritical);
                }
            }
        }

        /// <summary>
        /// Gets or Sets DeliveryTime
        /// </summary>
        public int? DeliveryTime
        {
            get => Entity?.DeliveryTime;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryTime, value))
                    {
                        Entity.DeliveryTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeliveryTime);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ROB
        /// </summary>
        public int? ROB
        {
            get => Entity?.ROB;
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

        /// <summary>
        /// Gets or Sets AdjustQuantity
        /// </summary>
        public int? AdjustQuantity
        {
            get => Entity?.AdjustQuantity;
            set
            {
                if (Entity != null)
                {
                    // OnAdjustQuantityChanged runs only inside the change check. Assigning the
                    // same adjustment again does not recompute NewStockQty or reset the comment
                    // fields.
                    if (!Equals(Entity.AdjustQuantity, value))
                    {
                        Entity.AdjustQuantity = value;
                        AddConditionalIsDirty();

                        OnAdjustQuantityChanged();
                    }

                    RaisePropertyChanged(() => AdjustQuantity);
                }
            }
        }
        #endregion Entity Wrapper

        #region Members

        /// <summary>
        /// Holds the vessel id given to the second constructor and stays null when only the first
        /// is used. The vessel and warehouse rules compare selected ids against it.
        /// </summary>
        private string _searchWarehouse;
        private VesselLookupControlViewModel _vesselLookup;
        private VesselLookupControlViewModel _wareLookupControl;
        /// <summary>
        /// Snapshot of CurrentStock at construction, used as the base for every adjustment so that
        /// successive edits replace each other instead of adding up.
        /// </summary>
        private int? _originalStockQty;
        private bool _isRobBelowTotalAllocatedQuantity;
        private bool _isCommentsRequired;
        private string _mlaIdComment;
        private string _adjustComment;
        private ReasonCodeResponse _selectedCommentCategory;
        private MarineProjectLookupControlViewModel _projectLookup;
        private bool _isProjectRequired;
        private bool _isVesselRequired;
        private bool _isWareRequired;
        private bool _isAllocatingCode;

        private string _prjId;
        private string _vesselId;
        private string _wareId;
        private string _reasonDescription;
        private string _prjDescription;
        private string _vesselName;
        private string _warehouseName;
        #endregion

        #region Constructor
        /// <summary>
        /// Runs OnInitialised, which sets the ROB flag, takes the stock snapshot and registers
        /// validations. This constructor creates no lookups, so the lookup properties stay null
        /// unless set elsewhere.
        /// </summary>
        public WarehouseMgmtPartResponseViewModel(WarehouseMgmtPartResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the first constructor, so validations and the stock snapshot exist before any
        /// lookup is built or any lookup callback can fire.
        /// </summary>
        public WarehouseMgmtPartResponseViewModel(WarehouseMgmtPartResponse entity, INavigationContext context, bool isStartMarkingDirty, string vesselId) : this(entity, context, isStartMarkingDirty)
        {

            _searchWarehouse = vesselId;
            if (_projectLookup == null)
            {
                // Assigned to the field directly, so unlike the two lookups below it raises no
                // property notification.
                _projectLookup = new MarineProjectLookupControlViewModel(context,
                  ProjectLookup_SelectedItemChanged, vesselId);
            }

            if (WareLookupControl == null)
            {

                // The warehouse lookup is narrowed to the vessel-supplier company type. The vessel
                // lookup below has no type filter, so the two lists differ only by that list.
                WareLookupControl = new VesselLookupControlViewModel(NavigationContext, WareLookupControl_SelectedItemChanged,
                 new VesselLookupParameter()
                 {
                     ShowPurchasingDateColumns = true,
                     IsVesselsInPurchasingManagement = true,
                     VesselTypes = new List<string>
                     {
                         CompanyTypeEnum.VesselSuppliers.GetKeyValue<CompanyTypeEnum>()
                     }
                 },
                 false);
            }

            if (VesselLookup == null)
            {

                VesselLookup = new VesselLookupControlViewModel(NavigationContext,
                    VesselLookupControl_SelectedItemChanged, new VesselLookupParameter()
                    {
                        ShowPurchasingDateColumns = true,
                        IsVesselsInPurchasingManagement = true,
                    },
                    false);
            }
        }

        /// <summary>
        /// Execute when initializing is done.
        /// </summary>
        private void OnInitialised()
        {
            // Lifted comparison of nullable ints is false when either side is null, so the flag is
            // false if ROB or TotalAllocatedQty is missing. For example, ROB 3 and allocated 5
            // gives true. The field is set directly, hence the explicit notification after it.
            _isRobBelowTotalAllocatedQuantity = (ROB < TotalAllocatedQty);
            _originalStockQty = CurrentStock;
            RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);
            CreateValidations();
        }

        private void OnAdjustQuantityChanged()
        {
            // A non-null, nonzero adjustment unlocks and requires reason and comment. For example,
            // original stock 10 with an adjustment of -4 gives NewStockQty 6; -12 gives -2, which
            // the AdjustQuantity rule rejects. A null snapshot counts as 0. Validate runs after
            // the required flag is set, so empty reason and comment show errors at once.
            if (AdjustQuantity.HasValue && AdjustQuantity != 0)
            {
                IsCommentsReadOnly = false;
                IsCommentsRequired = true;
                NewStockQty = (_originalStockQty.GetValueOrDefault() + AdjustQuantity.GetValueOrDefault());
                Validate();
            }
            else
            {
                // A null or zero adjustment sets NewStockQty to 0 rather than back to the
                // snapshot, locks the comment fields and drops entered text. This path does not
                // call Validate.
                NewStockQty = 0;
                IsCommentsReadOnly = true;
                IsCommentsRequired = false;

                if (!string.IsNullOrEmpty(AdjustComment))
                {
                    AdjustComment = null;
                }

                // The selected category is cleared only when a reason description is present. A
                // category selected with an empty description stays selected.
                if (!string.IsNullOrEmpty(ReasonDescription))
                {
                    SelectedCommentCategory = null;
                    ReasonDescription = null;
                }
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the value passes. The required flags and
        /// NewStockQty are read when a rule is evaluated, not when it is registered, so changing a
        /// flag changes the outcome of the next validation.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ReasonDescription, () =>
            {
                if (IsCommentsRequired && string.IsNullOrWhiteSpace(ReasonDescription))
                {
                    return "Please select reason for adjustment.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => AdjustComment, () =>
            {
                if (IsCommentsRequired && string.IsNullOrWhiteSpace(AdjustComment))
                {
                    return "Please enter comments.";
                }
                return string.Empty;
            });

            // Attached to AdjustQuantity but tests the derived NewStockQty, so the error shows on
            // the field the user edits. The pattern is false for null, so a null NewStockQty
            // passes.
            AddPropertyValidation(() => AdjustQuantity, () =>
            {
                if (NewStockQty is < 0)
                {
                    return "New stock should be greater than or equal to 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => PrjDescription, () =>
            {
                if (IsProjectRequired && string.IsNullOrWhiteSpace(PrjDescription))
                {
                    return "Please select project.";
                }
                return string.Empty;
            });

            // A required but empty name is reported first. Otherwise, a selected vessel id equal
            // to the constructor's vessel id is an error. That check is skipped when either id is
            // blank.
            AddPropertyValidation(() => VesselName, () =>
            {
                if (IsVesselRequired && string.IsNullOrWhiteSpace(VesselName))
                {
                    return "Please select vessel.";
                }
                else if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(_searchWarehouse) && VesselId == _searchWarehouse)
                {
                    return "Warehouse and part vessel cannot be same.";
                }


                return string.Empty;
            });

            // Mirrors the vessel rule, using the warehouse id and name, with the same blank-id
            // skip.
            AddPropertyValidation(() => WarehouseName, () =>
            {
                if (IsWareRequired && string.IsNullOrWhiteSpace(WarehouseName))
                {
                    return "Please select warehouse.";
                }
                else if (!string.IsNullOrWhiteSpace(WareId) && !string.IsNullOrWhiteSpace(_searchWarehouse) && WareId == _searchWarehouse)

                {
                    return "Warehouse and part warehouse cannot be same.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// A null selection clears both the project id and the description through the
        /// null-conditional reads.
        /// </summary>
        private void ProjectLookup_SelectedItemChanged(ProjectLookupSearchResponseViewModel selectedItem)
        {
            PrjId = selectedItem?.ProjectId;
            PrjDescription = selectedItem?.Description;

        }

        /// <summary>
        /// Id and display name are always set or cleared together. A missing entity or a blank
        /// VesselId clears both, so VesselName never describes an id that was not taken.
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {

            if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.VesselId))
            {
                VesselId = selectedVessel.Entity.VesselId;
                VesselName = selectedVessel.Entity.Display;
            }
            else
            {
                VesselId = null;
                VesselName = null;
            }
        }

        /// <summary>
        /// Same pairing as the vessel callback, but fills the warehouse id and name checked by the
        /// warehouse rule.
        /// </summary>
        private void WareLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.VesselId))
            {
                WareId = selectedVessel.Entity.VesselId;
                WarehouseName = selectedVessel.Entity.Display;

            }
            else
            {
                WareId = null;
                WarehouseName = null;
            }
        }

        private void SetMlaIdComment()
        {
            // The property pattern requires a non-null category with a non-null MlaId. A
            // whitespace-only MlaId then fails the second test and yields null.
            if (SelectedCommentCategory is { MlaId: { } } && !string.IsNullOrWhiteSpace(SelectedCommentCategory.MlaId))
            {
                MlaIdComment = SelectedCommentCategory.MlaId;
            }
            else
            {
                MlaIdComment = null;
            }
        }

        /// <summary>
        /// Each lookup is cleaned up and its field nulled before the base cleanup. The fields are
        /// cleared directly, so no property notifications are raised here.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedCommentCategory != null)
                _selectedCommentCategory = null;

            if (_projectLookup != null)
            {
                _projectLookup.Cleanup();
                _projectLookup = null;
            }
            if (_wareLookupControl != null)
            {
                _wareLookupControl.Cleanup();
                _wareLookupControl = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            base.Cleanup();
        }
        #endregion

        #region Dynamic Properties
        public string ConditionName
        {
            get
            {
                // Turns the stored PartConditionid key into an enum item name with EnumsHelper,
                // parses it as InventoryLocationConditionType and returns that member's
                // description. If parsing fails, for example for a null or unknown key, it returns
                // null.
                if (Enum.TryParse<InventoryLocationConditionType>(EnumsHelper.GetEnumItemFromKeyValue(typeof(InventoryLocationConditionType), PartConditionid), out var result))
                {
                    return EnumsHelper.GetDescription(result);
                }

                return null;
            }
        }

        #endregion

        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                _vesselLookup = value;
                RaisePropertyChanged(() => VesselLookup);
            }
        }

        public VesselLookupControlViewModel WareLookupControl
        {
            get { return _wareLookupControl; }
            set
            {
                _wareLookupControl = value;
                RaisePropertyChanged(() => WareLookupControl);
            }
        }

        /// <summary>
        /// Computed once in OnInitialised. The ROB and TotalAllocatedQty setters shown do not
        /// recompute it.
        /// </summary>
        public bool IsRobBelowTotalAllocatedQuantity
        {
            get { return _isRobBelowTotalAllocatedQuantity; }
            set
            {
                _isRobBelowTotalAllocatedQuantity = value;
                RaisePropertyChanged(() => IsRobBelowTotalAllocatedQuantity);
            }
        }

        /// <summary>
        /// Starts true, so the comment fields stay locked until OnAdjustQuantityChanged sees a
        /// nonzero adjustment.
        /// </summary>
        private bool _isCommentsReadOnly = true;

        /// <summary>
        /// The comment fields open only while a stock adjustment is entered.
        /// </summary>
        public bool IsCommentsReadOnly
        {
            get { return _isCommentsReadOnly; }
            set
            {
                _isCommentsReadOnly = value;
                RaisePropertyChanged(() => IsCommentsReadOnly);
            }
        }

        public string PartConditionid
        {
            get { return Entity == null ? default(string) : Entity.PartConditionid; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartConditionid, value))
                    {
                        Entity.PartConditionid = value;
                        AddConditionalIsDirty();
                    }
                    // ConditionName is derived from this key, so its notification is raised here
                    // as well.
                    RaisePropertyChanged(() => PartConditionid);
                    RaisePropertyChanged(() => ConditionName);
                }
            }
        }

        /// <summary>
        /// Setting this does not revalidate by itself. The reason and comment rules pick up the new
        /// value on the next validation.
        /// </summary>
        public bool IsCommentsRequired
        {
            get { return _isCommentsRequired; }
            set
            {
                _isCommentsRequired = value;
                RaisePropertyChanged(() => IsCommentsRequired);
            }
        }

        public string MlaIdComment
        {
            get { return _mlaIdComment; }
            set
            {
                _mlaIdComment = value;
                RaisePropertyChanged(() => MlaIdComment);
            }
        }

        public string AdjustComment
        {
            get { return _adjustComment; }
            set
            {
                _adjustComment = value;
                RaisePropertyChanged(() => AdjustComment);
            }
        }

        /// <summary>
        /// Setting the category does not update MlaIdComment here; that happens only when
        /// SetMlaIdComment is called.
        /// </summary>
        public ReasonCodeResponse SelectedCommentCategory
        {
            get { return _selectedCommentCategory; }
            set
            {
                _selectedCommentCategory = value;
                RaisePropertyChanged(() => SelectedCommentCategory);
            }
        }

        public bool IsProjectRequired
        {
            get { return _isProjectRequired; }
            set
            {
                _isProjectRequired = value;
                RaisePropertyChanged(() => IsProjectRequired);
            }
        }

        public bool IsVesselRequired
        {
            get { return _isVesselRequired; }
            set
            {
                _isVesselRequired = value;
                RaisePropertyChanged(() => IsVesselRequired);
            }
        }

        public bool IsWareRequired
        {
            get { return _isWareRequired; }
            set
            {
                _isWareRequired = value;
                RaisePropertyChanged(() => IsWareRequired);
            }
        }

        /// <summary>
        /// This and the id and name properties below are kept only in view-model fields. They are
        /// not written to the entity and do not mark the wrapper dirty.
        /// </summary>
        public string PrjId
        {
            get { return _prjId; }
            set
            {
                _prjId = value;
                RaisePropertyChanged(() => PrjId);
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

        public string WareId
        {
            get { return _wareId; }
            set
            {
                _wareId = value;
                RaisePropertyChanged(() => WareId);
            }
        }

        public string ReasonDescription
        {
            get { return _reasonDescription; }
            set
            {
                _reasonDescription = value;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }

        public string PrjDescription
        {
            get { return _prjDescription; }
            set
            {
                _prjDescription = value;
                RaisePropertyChanged(() => PrjDescription);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string WarehouseName
        {
            get { return _warehouseName; }
            set
            {
                _warehouseName = value;
                RaisePropertyChanged(() => WarehouseName);
            }
        }
    }
}
