/*
 * Wraps a new requisition entity for a multi-step creation wizard and exposes its fields for
 * binding. The first group of properties reads and writes the wrapped entity, marks it dirty on a
 * real change and raises a property change. The later group holds auxiliary ids, short codes,
 * supplier values and selections only on this view model. Changing the order type recomputes the
 * consumables and services flags, which then steer the spare part type and the step 2 rules that
 * AddValidation installs for the current step. On save, ExecuteSave copies the auxiliary ids into
 * the entity's auxiliary detail before sending a create request, and Cleanup afterwards releases
 * lists and child view models.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Imo;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CreateEntityRequisitionDetailViewModel : BaseEntityWrapper<CreateEntityRequisitionDetail>, IWizardSharedData
    {
        #region Events

        /// <summary>
        /// This is a plain public delegate field rather than an event, so any holder can assign,
        /// replace or invoke it directly. Cleanup sets it to null to drop whatever handler it
        /// holds.
        /// </summary>
        public Action<string> OrderTypeChanged;

        #endregion Events

        #region Private fields

        private bool _isAccountingCompanyChanged;
        private bool _isOrderTypeChanged;
        private string _accountingCompanyName;
        private string _accountCodeDescription;
        private string _sopDesc;
        private string _projectDescription;
        private PurchasingAttributeLookupCodeDetail _selectedOrderPriority;
        private PurchasingAttributeLookupCodeDetail _selectedOrderType;
        private Lookup _selectedSparePartType;
        /// <summary>
        /// Holds which auxiliaries the step 1 rules demand; a null value means none of them is
        /// demanded.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;
        /// <summary>
        /// These auxiliary ids live only on the view model and reach the entity's auxiliary detail
        /// through SetAuxiliaries when the save runs. Setting them does not mark the entity dirty.
        /// </summary>
        private string _entityVesselId;
        private string _expenseId;
        private string _aux7Id;
        private string _aux8Id;
        private string _groupId;
        private string _departmentId;
        private string _projectAuxId;
        private string _employeeId;
        private string _aux9Id;
        private string _hfmC1;
        private string _hfmC3;
        /// <summary>
        /// The two order type flags are written straight to these fields by the order type handler,
        /// which then raises their property changes itself.
        /// </summary>
        private bool _isConsumablesSelected;
        private bool _isServiceLineChanged;
        private EntityPartSearchResponse _serviceDetails;
        /// <summary>
        /// A child view model that Cleanup cleans up before dropping the reference.
        /// </summary>
        private ServiceLineCollectionViewModel _serviceLinesItems;
        private string _selectedServiceDescription;
        private bool _isServicesSelected;
        private string _userNotes;
        /// <summary>
        /// Cleanup clears this list in place before dropping it, so any other holder of the same
        /// list sees it empty.
        /// </summary>
        private List<EntityTechnicalDocument> _attachments;
        private string _supplierCompanyId;
        private CompanySearchResponse _selectedSupplier;
        private string _supplierCurrency;
        private string _supplierReferenceNumber;
        /// <summary>
        /// Kept nullable because a missing cost and a zero cost lead to different step 2 messages.
        /// </summary>
        private decimal? _unitCost;
        private string _chhId;
        /// <summary>
        /// The short codes sit beside the ids, but they are neither copied into the auxiliary
        /// detail nor checked by any rule.
        /// </summary>
        private string _entityVesselShortCode;
        private string _expenseShortCode;
        private string _aux7ShortCode;
        private string _aux8ShortCode;
        private string _groupShortCode;
        private string _departmentShortCode;
        private string _projectAuxShortCode;
        private string _employeeShortCode;
        private string _aux9ShortCode;
        private string _hfmC1ShortCode;
        private string _hfmC3ShortCode;
        private List<AvailableEntCatalogResponseViewModel> _catalogueList;
        private bool _hasCatalogue;
        /// <summary>
        /// These lists are emptied in place and dropped by Cleanup, so any other holder of the same
        /// list also sees it empty.
        /// </summary>
        private List<EntCatalogueItemDetailsViewModel> _catalogueOrderLines;
        private bool _isFromInventory;
        private List<EntityRequisitionOrderLineDetailViewModel> _orderLines;
        /// <summary>
        /// A child view model that gets its own Cleanup call before Cleanup here drops it.
        /// </summary>
        private EntityComponentTreeResponseViewModel _selectedEntityComponent;
        private EntPurchaseBasketMainProductResponse _selectedCategory;
        private List<EntPurchaseBasketProductResponseViewModel> _selectedProducts;
        private bool _isFromPurchaseBasket;
        private bool _isFromSalesQuoteAndOrders;
        private bool _isServiceOrderType;

        #endregion Private fields

        #region Public properties

        #region CreateEntityRequisitionDetail

        /// <summary>
        /// As in the other setters, nothing is stored while no entity is present. The dirty mark
        /// and the change handler run only on a real change, while the property change is raised on
        /// every set.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }

            set
            {
                if (Entity != null)
                {
                    // The static Equals compares strings by value. Writing "C1" over "C1"
                    // therefore skips the dirty mark and the handler but still raises the property
                    // change.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                        // A changed accounting company runs its own handler after the entity has
                        // been marked dirty.
                        OnAccountingCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// The success messages print the entity's order number, with a null number shown as empty
        /// text.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string EpoId
        {
            get
            {
                return Entity?.EpoId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpoId, value))
                    {
                        Entity.EpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpoId);
                }
            }
        }

        /// <summary>
        /// Step 1 rejects a blank or whitespace-only title.
        /// </summary>
        public string OrderTitle
        {
            get
            {
                return Entity?.OrderTitle;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        /// <summary>
        /// Step 1 requires a non-blank account code; whitespace alone counts as blank.
        /// </summary>
        public string AccId
        {
            get
            {
                return Entity?.AccId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// This is the entity's own project id. The step 1 project rule checks ProjectAuxId
        /// instead, and SetAuxiliaries writes ProjectAuxId into the auxiliary detail, not here.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return Entity?.ProjectId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string EosId
        {
            get
            {
                return Entity?.EosId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EosId, value))
                    {
                        Entity.EosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EosId);
                }
            }
        }

        public string PsoId
        {
            get
            {
                return Entity?.PsoId;
            }

            set
            {
                if (Entity != null)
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

        /// <summary>
        /// RaisePropertiesChanged re-announces this property alone, without a new value being set.
        /// </summary>
        public string PatIdPriority
        {
            get
            {
                return Entity?.PatIdPriority;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdPriority, value))
                    {
                        Entity.PatIdPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PatIdPriority);
                }
            }
        }

        public string PatIdOrderType
        {
            get
            {
                return Entity?.PatIdOrderType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdOrderType, value))
                    {
                        Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                        // A changed order type resets the catalogue list, the order type flags and
                        // the dependent fields through the handler below.
                        OnPatIdOrderTypeChanged();
                    }
                    // The order type change itself is raised only after the handler has run.
                    // Bindings therefore get the new flags and any cleared fields before they see
                    // the new order type.
                    RaisePropertyChanged(() => PatIdOrderType);
                }
            }
        }

        /// <summary>
        /// The order type handler writes this through the setter, so both its fixed value and its
        /// later reset also mark the entity dirty.
        /// </summary>
        public string SparePartTypeId
        {
            get
            {
                return Entity?.SparePartTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparePartTypeId);
                }
            }
        }

        /// <summary>
        /// A switch to the Services order type sets this to null.
        /// </summary>
        public string DepId
        {
            get
            {
                return Entity?.DepId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        /// <summary>
        /// Step 1 validation requires this date to have a value.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get
            {
                return Entity?.ExpectedDeliveryDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable dates compares their values, and two nulls count as
                    // equal. Clearing an already empty date therefore only raises the change.
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// While no entity is present, this reads as false.
        /// </summary>
        public bool IsHazardous
        {
            get
            {
                return Entity?.IsHazardous ?? false;
            }

            set
            {
                if (Entity != null)
                {
                    // The bool is compared by value after boxing, so setting false on a flag that
                    // is already false marks nothing dirty.
                    if (!Equals(Entity.IsHazardous, value))
                    {
                        Entity.IsHazardous = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardous);
                }
            }
        }

        /// <summary>
        /// Step 2 demands this category only for non-service orders taken from inventory.
        /// </summary>
        public string EppId
        {
            get
            {
                return Entity?.EppId;
            }

            set
            {
                if (Entity != null)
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

        public string OrderNotes
        {
            get
            {
                return Entity?.OrderNotes;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }

        /// <summary>
        /// SetAuxiliaries assigns through this setter only when no detail exists. Its later field
        /// writes change the held object in place, so they neither mark the entity dirty nor raise
        /// a change for this property.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get
            {
                return Entity?.AuxiliaryDetail;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }

        public EntitySupplierOrderDetail SupplierDetail
        {
            get
            {
                return Entity?.SupplierDetail;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierDetail, value))
                    {
                        Entity.SupplierDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDetail);
                }
            }
        }

        public string CatlogueId
        {
            get
            {
                return Entity?.CatlogueId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatlogueId, value))
                    {
                        Entity.CatlogueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatlogueId);
                }
            }
        }

        public string SopId
        {
            get
            {
                return Entity?.SopId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SopId, value))
                    {
                        Entity.SopId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SopId);
                }
            }
        }

        public string CoyIdSo
        {
            get
            {
                return Entity?.CoyIdSo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyIdSo, value))
                    {
                        Entity.CoyIdSo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyIdSo);
                }
            }
        }

        public string OrderNoSo
        {
            get
            {
                return Entity?.OrderNoSo;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNoSo, value))
                    {
                        Entity.OrderNoSo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNoSo);
                }
            }
        }

        #endregion CreateEntityRequisitionDetail

        #endregion Public properties

        #region ctor and methods

        /// <summary>
        /// The view model wraps a new, empty requisition, so every field starts unset until the
        /// wizard fills it.
        /// </summary>
        public CreateEntityRequisitionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CreateEntityRequisitionDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so it reads the order type of the
            // freshly created entity.
            OnInitialised();
        }

        /// <summary>
        /// Unlike the order type handler, this leaves the spare part type, the department and the
        /// catalogue list untouched.
        /// </summary>
        void OnInitialised()
        {
            // Only the services flag is worked out here. The consumables flag keeps its default
            // until the order type changes. A null order type leaves services unselected.
            _isServicesSelected = PatIdOrderType != null && PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Services);

            // These notifications are raised so that bindings pick up the initial order type
            // flags.
            RaisePropertyChanged(() => IsConsumablesSelected);
            RaisePropertyChanged(() => IsServicesSelected);
        }

        /// <summary>
        /// This is called from the PatIdOrderType setter after the new value has been stored and
        /// marked dirty, so every read of PatIdOrderType here sees the new value. Traced:
        /// Reimbursement gives consumables true and services false, and Services gives the reverse.
        /// Any other type sets both flags false and leaves the spare part type id as it was.
        /// </summary>
        void OnPatIdOrderTypeChanged()
        {
            // Any change of order type empties the catalogue list, so catalogue entries picked
            // under the old type are not carried over.
            ClearCatalogueList();

            // The consumables flag follows the Reimbursement order type, not a separate
            // consumables type.
            _isConsumablesSelected = PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Reimbursement);

            // Written to the field rather than the property, so no change is raised until the
            // explicit raises further down.
            _isServicesSelected = PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Services);

            //Update Spare Part Id if changed
            if (PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Reimbursement) || PatIdOrderType == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Services))
            {
                // Reimbursement and Services orders both get this fixed spare part type id. For
                // Services it does not last, because the block below clears it again.
                SparePartTypeId = "GLAS00000005";
            }

            // Raising both flags here reaches the bindings once, after the two fields hold their
            // final values.
            RaisePropertyChanged(() => IsConsumablesSelected);
            RaisePropertyChanged(() => IsServicesSelected);

            // The property changes are raised before the Services reset below. Bindings therefore
            // see the new flags before the dependent fields are cleared.
            if(IsServicesSelected)
            {
                // A Services order ends with no department, spare part type id or selected spare
                // part type, whatever the user had picked before.
                DepId = null;
                // Because these resets go through the setters, each one marks the entity dirty
                // when a value was present and raises its change. SelectedSparePartType is held
                // only on the view model, so it just raises.
                SparePartTypeId = null;
                SelectedSparePartType = null;
            }
        }

        /// <summary>
        /// Traced: Reimbursement gives false because consumables is true, Services gives false
        /// because services is true, and any other order type gives true.
        /// </summary>
        public bool IsSparePartTypeEnabled
        {
            get
            {
                // The spare part type can only be edited when the order type is neither
                // Reimbursement nor Services.
                return !_isConsumablesSelected && !_isServicesSelected;
            }
        }

        public bool IsSupplierDetailMandatory
        {
            get
            {
                // The comparison with a nullable cost is false when the cost is null. So a null
                // cost and a zero cost both leave this false unless a supplier reference is
                // entered. For example, a null cost with reference "R1" gives true, and a cost of
                // 5 with no reference also gives true.
                return !string.IsNullOrWhiteSpace(SupplierReferenceNumber) || (_unitCost > 0);
            }
        }


        /// <summary>
        /// Only the priority is re-announced here. This lets the view refresh its priority display
        /// without the value having changed.
        /// </summary>
        public void RaisePropertiesChanged()
        {
            RaisePropertyChanged(() => PatIdPriority);
        }

        /// <summary>
        /// This copies the auxiliary ids held on the view model into the entity's auxiliary detail.
        /// If no auxiliary detail exists yet, one is created first. Every field is overwritten, so
        /// null values here also clear values that were set before.
        /// </summary>
        void SetAuxiliaries()
        {
            // AuxiliaryDetail reads from the entity, so a detail already attached to the entity is
            // reused and only its fields are overwritten.
            if (AuxiliaryDetail == null)
            {
                // Assigning through the property marks the entity dirty, because a new detail
                // never equals the null it replaces.
                AuxiliaryDetail = new AuxiliaryDetail();
            }
            AuxiliaryDetail.EntityVesselId = EntityVesselId;
            AuxiliaryDetail.DepartmentId = DepartmentId;
            // The detail's project id comes from ProjectAuxId, not from the entity's own
            // ProjectId.
            AuxiliaryDetail.ProjectId = ProjectAuxId;
            AuxiliaryDetail.GroupId = GroupId;
            AuxiliaryDetail.EmployeeId = EmployeeId;
            AuxiliaryDetail.Aux7Id = Aux7Id;
            AuxiliaryDetail.Aux8Id = Aux8Id;
            AuxiliaryDetail.Aux9Id = Aux9Id;
            AuxiliaryDetail.ExpenseId = ExpenseId;
            // The HFM ids take the view model's HfmC1 and HfmC3 values; the short codes are not
            // carried over.
            AuxiliaryDetail.Hfmc1Id = HfmC1;
            AuxiliaryDetail.Hfmc3Id = HfmC3;
        }

        /// <summary>
        /// AddValidation rebuilds the whole rule set for a step, so leaving the step clears it.
        /// </summary>
        public void RemoveValidation(int stepIndex)
        {
            // The step index has no effect on what is removed; every rule goes, whatever step is
            // being left.
            ResetValidation();
        }

        /// <summary>
        /// The rules for the previous step are dropped first, so only the rules of the current
        /// wizard step are checked. Step 3 and any unknown step index end with no rules at all.
        /// </summary>
        public void AddValidation(int stepIndex)
        {
            // Clearing first means a repeated call for the same step starts from an empty rule set
            // rather than adding to the old one.
            ResetValidation();
            switch (stepIndex)
            {
                case 1:
                    // Each rule is keyed by the name taken from the property expression, so the
                    // key matches the bound property. A rule returns null when the value passes or
                    // a message when it fails.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => AccountingCompanyId), () =>
                    {
                        // Whitespace counts as empty, so an id of "  " fails just as null does.
                        return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Accounting company is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => AccId), () =>
                    {
                        return string.IsNullOrWhiteSpace(AccId) ? "Account code is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => OrderTitle), () =>
                    {
                        return string.IsNullOrWhiteSpace(OrderTitle) ? "Order title is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => PatIdPriority), () =>
                    {
                        return string.IsNullOrWhiteSpace(PatIdPriority) ? "Priority is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => PatIdOrderType), () =>
                    {
                        return string.IsNullOrWhiteSpace(PatIdOrderType) ? "Order type is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => ExpectedDeliveryDate), () =>
                    {
                        // Only the presence of a value is checked, not the date itself.
                        return !ExpectedDeliveryDate.HasValue ? "Requested delivery date is mandatory." : null;
                    });

                    // Each auxiliary is required only when the applicable flags mark it so. While
                    // the flags are null, none of the auxiliaries is required.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EntityVesselId), () =>
                    {
                        // Comparing with true turns the nullable result of ?. into a plain test,
                        // so a false flag and null flags both skip the check. For example, Vessel
                        // true with EntityVesselId null gives the vessel message.
                        return ApplicableAuxFlags?.Vessel == true && string.IsNullOrWhiteSpace(EntityVesselId) ? "Vessel aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => ExpenseId), () =>
                    {
                        return ApplicableAuxFlags?.Expense == true && string.IsNullOrWhiteSpace(ExpenseId) ? "Expense aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => Aux7Id), () =>
                    {
                        return ApplicableAuxFlags?.Aux7 == true && string.IsNullOrWhiteSpace(Aux7Id) ? "Aux 7 is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => Aux8Id), () =>
                    {
                        return ApplicableAuxFlags?.Aux8 == true && string.IsNullOrWhiteSpace(Aux8Id) ? "Aux 8 is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => GroupId), () =>
                    {
                        return ApplicableAuxFlags?.Group == true && string.IsNullOrWhiteSpace(GroupId) ? "Group aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => DepartmentId), () =>
                    {
                        return ApplicableAuxFlags?.Department == true && string.IsNullOrWhiteSpace(DepartmentId) ? "Department aux is mandatory." : null;
                    });

                    // This checks the auxiliary project id, not the entity's ProjectId.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => ProjectAuxId), () =>
                    {
                        return ApplicableAuxFlags?.Project == true && string.IsNullOrWhiteSpace(ProjectAuxId) ? "Project aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EmployeeId), () =>
                    {
                        return ApplicableAuxFlags?.Employee == true && string.IsNullOrWhiteSpace(EmployeeId) ? "Employee aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => Aux9Id), () =>
                    {
                        return ApplicableAuxFlags?.Aux9 == true && string.IsNullOrWhiteSpace(Aux9Id) ? "Aux 9 is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => HfmC1), () =>
                    {
                        return ApplicableAuxFlags?.Hfmc1 == true && string.IsNullOrWhiteSpace(HfmC1) ? "HFM C1 aux is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => HfmC3), () =>
                    {
                        return ApplicableAuxFlags?.Hfmc3 == true && string.IsNullOrWhiteSpace(HfmC3) ? "HFM C3 aux is mandatory." : null;
                    });
                    break;
                case 2:
                    // For example, a Reimbursement order from inventory with EppId null fails. The
                    // same order as Services, or one not taken from inventory, passes.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EppId), () =>
                    {
                        // The category is required only for non-service orders that come from
                        // inventory.
                        return !IsServicesSelected && string.IsNullOrWhiteSpace(EppId) && IsFromInventory ? "Category cannot be blank." : null;
                    });

                    // The supplier currency is required only when a Services order names a
                    // supplier company.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SupplierCurrency), () =>
                    {
                        // For example, a Services order with supplier "S1" and no currency fails;
                        // without a supplier, the currency may stay blank.
                        return IsServicesSelected && !string.IsNullOrWhiteSpace(SupplierCompanyId) && string.IsNullOrWhiteSpace(SupplierCurrency) ? "Currency is mandatory." : null;
                    });

                    // This rule and the unit cost rule below depend on each other. With a supplier
                    // set, a reference demands a cost, and a positive cost demands a reference. So
                    // a Services order with supplier "S1", no reference and no cost passes both,
                    // while reference "R1" with no cost fails on the cost.
                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SupplierReferenceNumber), () =>
                    {
                        // The supplier reference is demanded only once a positive unit cost is
                        // entered for a Services order with a supplier.
                        return IsServicesSelected && !string.IsNullOrWhiteSpace(SupplierCompanyId) && UnitCost > 0 && string.IsNullOrWhiteSpace(SupplierReferenceNumber) ? "Supplier reference is mandatory." : null;
                    });

                    ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => UnitCost), () =>
                    {

                        // The unit cost is checked only after both a supplier and a reference are
                        // given. A missing cost and a zero cost produce different messages, and a
                        // positive cost passes.
                        if (IsServicesSelected && !string.IsNullOrWhiteSpace(SupplierCompanyId) && !string.IsNullOrWhiteSpace(SupplierReferenceNumber))
                        {
                            // Traced with supplier "S1" and reference "R1": a null cost returns
                            // this first message.
                            if (!UnitCost.HasValue)
                            {
                                return "Please ensure that the unit cost is updated for at least one service item.";
                            }
                            else if (UnitCost.HasValue && UnitCost.Value == 0m)
                            {
                                // With the same supplier and reference, a cost of exactly zero
                                // returns this message instead.
                                return "Please ensure that the unit cost should be greater than 0 for at least one service item.";
                            }
                        }
                        // Non-service orders, and orders without a supplier or a reference, always
                        // pass this rule.
                        return null;
                    });
                    break;
                case 3:
                    break;
            }
        }

        /// <summary>
        /// Clearing happens in place, so anything else holding the same list sees it emptied. A
        /// null list is left untouched.
        /// </summary>
        public void ClearCatalogueList()
        {
            // Any() lets an already empty list skip the Clear call. The same list instance stays
            // in CatalogueList, and no change for that property is raised.
            if (CatalogueList != null && CatalogueList.Any())
            {
                CatalogueList.Clear();
            }
        }
        #endregion ctor and methods

        /// <summary>
        /// The entity argument becomes the request item, while SetAuxiliaries works on the entity
        /// held by this view model.
        /// </summary>
        protected override async Task<UpdateResponse<CreateEntityRequisitionDetail>> ExecuteSave(CreateEntityRequisitionDetail entity, CancellationToken token)
        {
            // The auxiliaries are copied before the request is built, so the chosen dimensions go
            // out with the save.
            SetAuxiliaries();

            // The request asks for the saved item to be fetched again, so that values assigned by
            // the service, such as the order number used in the messages below, can come back.
            CreateEntityRequisitionRequest request = new CreateEntityRequisitionRequest()
            {
                Item = entity,
                RefetchAfterSave = true
            };

            // The cancellation token goes straight to the service call, and the service's response
            // is returned unchanged for the base class to handle.
            return await VMService.DataService.PurchasingDataserviceAPI.CreateEntityRequisition(request, token);
        }

        protected override string GetSuccessCreateMessage(CreateEntityRequisitionDetail entity)
        {
            // Missing company or order values show as empty text rather than failing. For example,
            // a null order number gives "New requisition C1 - has been created."
            return $"Entity requisition created successfully. New requisition {entity?.AccountingCompanyId ?? ""} - {entity?.OrderNumber ?? ""} has been created.";
        }

        protected override string GetSuccessSaveMessage(CreateEntityRequisitionDetail entity)
        {
            // The save message is the same as the create message, because this wizard only creates
            // requisitions.
            return $"Entity requisition created successfully. New requisition {entity?.AccountingCompanyId ?? ""} - {entity?.OrderNumber ?? ""} has been created.";
        }

        /// <summary>
        /// Selections and lists are released here. Child view models get their own cleanup before
        /// being dropped, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Selections are dropped by writing the fields directly, so no property changes are
            // raised during cleanup.
            _selectedOrderPriority = null;
            _selectedOrderType = null;
            _selectedSparePartType = null;
            _selectedSupplier = null;

            // The service details and the selected category are plain responses, so their
            // references are only dropped.
            if (_serviceDetails != null)
            {
                _serviceDetails = null;
            }

            if (_attachments != null)
            {
                _attachments.Clear();
                _attachments = null;
            }

            // Detaching the order type callback stops this view model from keeping its subscriber
            // alive.
            OrderTypeChanged = null;

            if (_catalogueOrderLines != null)
            {
                _catalogueOrderLines.Clear();
                _catalogueOrderLines = null;
            }

            if (_catalogueOrderLines != null)
            {
                _catalogueOrderLines.Clear();
                _catalogueOrderLines = null;
            }

            // The order line view models are only removed from the list and dropped, without a
            // cleanup call of their own.
            if (_orderLines != null)
            {
                _orderLines.Clear();
                _orderLines = null;
            }

            if (_selectedEntityComponent != null)
            {
                // The selected component is cleaned up first, so its own resources are released
                // before the reference is dropped.
                _selectedEntityComponent.Cleanup();
                _selectedEntityComponent = null;
            }

            if (_selectedCategory != null)
            {
                _selectedCategory = null;
            }

            // The selected product view models are likewise only removed from the list, without
            // their own cleanup.
            if (_selectedProducts != null)
            {
                _selectedProducts.Clear();
                _selectedProducts = null;
            }

            if (_serviceLinesItems != null)
            {
                // The service lines collection is cleaned up in the same way before the reference
                // is dropped.
                _serviceLinesItems.Cleanup();
                _serviceLinesItems = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Being a void partial method, the call in the AccountingCompanyId setter has no effect
        /// unless some part of the class gives it a body.
        /// </summary>
        partial void OnAccountingCompanyIdChanged();

        /// <summary>
        /// Unlike the entity-backed properties above, this property and those below store into a
        /// field with no equality check and no dirty mark, and they raise the change on every set.
        /// </summary>
        public Lookup SelectedSparePartType
        {
            get { return _selectedSparePartType; }
            set
            {
                _selectedSparePartType = value;
                RaisePropertyChanged(() => SelectedSparePartType);
            }
        }

        /// <summary>
        /// The step 1 rules read these flags each time they run, so new flags take effect at the
        /// next check without the rules being rebuilt.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// This value is copied into AuxiliaryDetail.EntityVesselId only when ExecuteSave calls
        /// SetAuxiliaries.
        /// </summary>
        public string EntityVesselId
        {
            get { return _entityVesselId; }
            set
            {
                _entityVesselId = value;
                RaisePropertyChanged(() => EntityVesselId);
            }
        }

        public string ExpenseId
        {
            get { return _expenseId; }
            set
            {
                _expenseId = value;
                RaisePropertyChanged(() => ExpenseId);
            }
        }

        public string Aux7Id
        {
            get { return _aux7Id; }
            set
            {
                _aux7Id = value;
                RaisePropertyChanged(() => Aux7Id);
            }
        }

        public string Aux8Id
        {
            get { return _aux8Id; }
            set
            {
                _aux8Id = value;
                RaisePropertyChanged(() => Aux8Id);
            }
        }

        public string GroupId
        {
            get { return _groupId; }
            set
            {
                _groupId = value;
                RaisePropertyChanged(() => GroupId);
            }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                _departmentId = value;
                RaisePropertyChanged(() => DepartmentId);
            }
        }

        /// <summary>
        /// This value goes to the auxiliary detail's ProjectId and is kept apart from the entity's
        /// own ProjectId.
        /// </summary>
        public string ProjectAuxId
        {
            get { return _projectAuxId; }
            set
            {
                _projectAuxId = value;
                RaisePropertyChanged(() => ProjectAuxId);
            }
        }

        public string EmployeeId
        {
            get { return _employeeId; }
            set
            {
                _employeeId = value;
                RaisePropertyChanged(() => EmployeeId);
            }
        }

        public string Aux9Id
        {
            get { return _aux9Id; }
            set
            {
                _aux9Id = value;
                RaisePropertyChanged(() => Aux9Id);
            }
        }

        /// <summary>
        /// This value is copied to the detail's Hfmc1Id, and HfmC3 goes to Hfmc3Id in the same way.
        /// </summary>
        public string HfmC1
        {
            get { return _hfmC1; }
            set
            {
                _hfmC1 = value;
                RaisePropertyChanged(() => HfmC1);
            }
        }

        public string HfmC3
        {
            get { return _hfmC3; }
            set
            {
                _hfmC3 = value;
                RaisePropertyChanged(() => HfmC3);
            }
        }

        /// <summary>
        /// Setting this directly changes neither the order type nor the spare part type, and the
        /// next order type change overwrites it.
        /// </summary>
        public bool IsConsumablesSelected
        {
            get { return _isConsumablesSelected; }
            set
            {
                _isConsumablesSelected = value;
                RaisePropertyChanged(() => IsConsumablesSelected);
            }
        }

        /// <summary>
        /// Setting this directly skips the Services reset in the order type handler, but the step 2
        /// rules still read it at check time.
        /// </summary>
        public bool IsServicesSelected
        {
            get { return _isServicesSelected; }
            set
            {
                _isServicesSelected = value;
                RaisePropertyChanged(() => IsServicesSelected);
            }
        }

        /// <summary>
        /// Each step 2 supplier rule applies only while this is non-blank and the order is
        /// Services.
        /// </summary>
        public string SupplierCompanyId
        {
            get { return _supplierCompanyId; }
            set
            {
                _supplierCompanyId = value;
                RaisePropertyChanged(() => SupplierCompanyId);
            }
        }

        public string SupplierCurrency
        {
            get { return _supplierCurrency; }
            set
            {
                _supplierCurrency = value;
                RaisePropertyChanged(() => SupplierCurrency);
            }
        }

        public string SupplierReferenceNumber
        {
            get { return _supplierReferenceNumber; }
            set
            {
                _supplierReferenceNumber = value;
                RaisePropertyChanged(() => SupplierReferenceNumber);
            }
        }

        /// <summary>
        /// Step 2 tells a null cost apart from a zero cost, and IsSupplierDetailMandatory reads the
        /// backing field directly.
        /// </summary>
        public decimal? UnitCost
        {
            get { return _unitCost; }
            set
            {
                _unitCost = value;
                RaisePropertyChanged(() => UnitCost);
            }
        }

        /// <summary>
        /// Replacing the list raises a change, while ClearCatalogueList empties the held list
        /// without raising one.
        /// </summary>
        public List<AvailableEntCatalogResponseViewModel> CatalogueList
        {
            get { return _catalogueList; }
            set
            {
                _catalogueList = value;
                RaisePropertyChanged(() => CatalogueList);
            }
        }

        /// <summary>
        /// The step 2 category rule reads this value each time it is checked.
        /// </summary>
        public bool IsFromInventory
        {
            get { return _isFromInventory; }
            set
            {
                _isFromInventory = value;
                RaisePropertyChanged(() => IsFromInventory);
            }
        }

        /// <summary>
        /// Like the other short codes, this value stays only on the view model and does not reach
        /// the auxiliary detail.
        /// </summary>
        public string Aux7ShortCode
        {
            get { return _aux7ShortCode; }
            set
            {
                _aux7ShortCode = value;
                RaisePropertyChanged(() => Aux7ShortCode);
            }
        }

        public string Aux8ShortCode
        {
            get { return _aux8ShortCode; }
            set
            {
                _aux8ShortCode = value;
                RaisePropertyChanged(() => Aux8ShortCode);
            }
        }

        public string Aux9ShortCode
        {
            get { return _aux9ShortCode; }
            set
            {
                _aux9ShortCode = value;
                RaisePropertyChanged(() => Aux9ShortCode);
            }
        }

        public string DepartmentShortCode
        {
            get { return _departmentShortCode; }
            set
            {
                _departmentShortCode = value;
                RaisePropertyChanged(() => DepartmentShortCode);
            }
        }

        public string EmployeeShortCode
        {
            get { return _employeeShortCode; }
            set
            {
                _employeeShortCode = value;
                RaisePropertyChanged(() => EmployeeShortCode);
            }
        }

        public string EntityVesselShortCode
        {
            get { return _entityVesselShortCode; }
            set
            {
                _entityVesselShortCode = value;
                RaisePropertyChanged(() => EntityVesselShortCode);
            }
        }

        public string ExpenseShortCode
        {
            get { return _expenseShortCode; }
            set
            {
                _expenseShortCode = value;
                RaisePropertyChanged(() => ExpenseShortCode);
            }
        }

        public string GroupShortCode
        {
            get { return _groupShortCode; }
            set
            {
                _groupShortCode = value;
                RaisePropertyChanged(() => GroupShortCode);
            }
        }

        public string HfmC1ShortCode
        {
            get { return _hfmC1ShortCode; }
            set
            {
                _hfmC1ShortCode = value;
                RaisePropertyChanged(() => HfmC1ShortCode);
            }
        }

        public string HfmC3ShortCode
        {
            get { return _hfmC3ShortCode; }
            set
            {
                _hfmC3ShortCode = value;
                RaisePropertyChanged(() => HfmC3ShortCode);
            }
        }

        public string ProjectAuxShortCode
        {
            get { return _projectAuxShortCode; }
            set
            {
                _projectAuxShortCode = value;
                RaisePropertyChanged(() => ProjectAuxShortCode);
            }
        }
    }
}
