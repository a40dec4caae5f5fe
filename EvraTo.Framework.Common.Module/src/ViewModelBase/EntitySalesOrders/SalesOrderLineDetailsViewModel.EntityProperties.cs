/*
 * Exposes a sales order line's string fields as bindable properties, and holds the extra display
 * state that the rest of the class fills in. The entity-backed properties read and write through
 * Entity, mark the wrapper dirty only on a real change, and raise a change notification. The other
 * properties keep their values in private fields declared in the other part of the class, and use
 * MvvmLight's Set, which notifies only when the value differs. The constructors chain down to the
 * base class, and all but the parameterless one end in OnInitialised, which registers the quantity
 * and unit price rules. The constructor that takes a chhId also stores the status lookup list and
 * resolves the status name and description from it. GetSparePartDetail is the handler behind
 * GetSparePartDetailCommand, and it starts the part detail load without waiting for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// View model for one sales order line. It exposes the entity's fields with dirty tracking,
    /// validates quantity and unit price, derives the net amount and a KPI level, and loads
    /// spare-part details on demand.
    /// </summary>
    public partial class SalesOrderLineDetailsViewModel : BaseEntityWrapper<SalesOrderLineDetails>
    {

        #region Private Fields
        #endregion Private Fields

        #region Public Properties
        public string SorId
        {
            // The getter yields null when no entity is wrapped, as does every entity-backed getter
            // in this file, so bindings must accept a missing value.
            get { return Entity?.SorId; }
            set
            {
                // With no entity the assignment is dropped silently and no change is raised. The
                // same rule holds for every entity-backed property below.
                if (Entity != null)
                {
                    // The entity is only marked dirty when the value really differs. The change
                    // notification below is raised even for an equal value, so bindings still
                    // refresh.
                    if (!Equals(Entity.SorId, value))
                    {
                        Entity.SorId = value;
                        // This runs after the entity field is written, so the entity already holds
                        // the new value when the wrapper is marked dirty.
                        AddConditionalIsDirty();
                    }
                    // The expression form ties the notification to the property itself, so
                    // renaming the property keeps the raised name in step.
                    RaisePropertyChanged(() => SorId);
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
                    // Equals here resolves to the static object.Equals, so two nulls count as
                    // equal and strings compare by exact characters. Changing "abc" to "ABC" marks
                    // the wrapper dirty, while setting null over null does not.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification comes after the entity holds the new value, so a handler
                    // that reads CoyId sees the updated value.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string SloOrderNo
        {
            get { return Entity?.SloOrderNo; }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are different values to this check, so replacing ""
                    // with null marks the wrapper dirty.
                    if (!Equals(Entity.SloOrderNo, value))
                    {
                        Entity.SloOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SloOrderNo);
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

        public string EppId
        {
            get { return Entity?.EppId; }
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

        public string AccId
        {
            get { return Entity?.AccId; }
            set
            {
                if (Entity != null)
                {
                    // Setting AccId does not touch AccountEntity. The two are stored and notified
                    // separately, so a caller changing one must update the other itself.
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string SorVessel
        {
            get { return Entity?.SorVessel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorVessel, value))
                    {
                        Entity.SorVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorVessel);
                }
            }
        }

        public string SorDepartment
        {
            get { return Entity?.SorDepartment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorDepartment, value))
                    {
                        Entity.SorDepartment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDepartment);
                }
            }
        }

        public string SorEmployee
        {
            get { return Entity?.SorEmployee; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorEmployee, value))
                    {
                        Entity.SorEmployee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorEmployee);
                }
            }
        }

        public string SorProject
        {
            get { return Entity?.SorProject; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorProject, value))
                    {
                        Entity.SorProject = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorProject);
                }
            }
        }

        public string SorGroup
        {
            get { return Entity?.SorGroup; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorGroup, value))
                    {
                        Entity.SorGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorGroup);
                }
            }
        }

        public string SorExpense
        {
            get { return Entity?.SorExpense; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorExpense, value))
                    {
                        Entity.SorExpense = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorExpense);
                }
            }
        }

        public string SorAux7
        {
            get { return Entity?.SorAux7; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux7, value))
                    {
                        Entity.SorAux7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux7);
                }
            }
        }

        public string SorAux8
        {
            get { return Entity?.SorAux8; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux8, value))
                    {
                        Entity.SorAux8 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux8);
                }
            }
        }

        public string SorAux9
        {
            get { return Entity?.SorAux9; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux9, value))
                    {
                        Entity.SorAux9 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux9);
                }
            }
        }

        public string SorHdmc1
        {
            get { return Entity?.SorHdmc1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorHdmc1, value))
                    {
                        Entity.SorHdmc1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorHdmc1);
                }
            }
        }

        public string SorHdmc3
        {
            get { return Entity?.SorHdmc3; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorHdmc3, value))
                    {
                        Entity.SorHdmc3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorHdmc3);
                }
            }
        }

        public string SorText
        {
            get { return Entity?.SorText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorText, value))
                    {
                        // No length or content check is made. Any string, null included, is stored
                        // exactly as given.
                        Entity.SorText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorText);
                }
            }
        }

        public string SorStatus
        {
            get { return Entity?.SorStatus; }
            set
            {
                if (Entity != null)
                {
                    // The stored value is the key matched against PatId in SetOrderLineStatus and
                    // compared with the Invoiced and PartiallyDelivered keys in
                    // SalesOrderLineStatus.
                    if (!Equals(Entity.SorStatus, value))
                    {
                        Entity.SorStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorStatus);
                }
            }
        }
        /// <summary>
        /// Lookup codes that map the stored status key to a display name and description. They are
        /// supplied by the constructor that takes a chhId.
        /// </summary>
        public List<PurchasingAttributeLookupCodeDetail> OrderLineStatusList
        {
            get { return _orderLineStatusList; }
            set
            {
                // Replacing the list later does not run SetOrderLineStatus again, so the status
                // name and description keep the values found in the earlier list.
                Set(() => OrderLineStatusList, ref _orderLineStatusList, value);
            }
        }

        public string OrderLineStatusName
        {
            get { return _orderLineStatusName; }
            set
            {
                // This is filled from the matching entry's PatName. It stays null when the list
                // has no entry whose PatId equals SorStatus.
                Set(() => OrderLineStatusName, ref _orderLineStatusName, value);
            }
        }
        public string OrderLineStatusDescription
        {
            get { return _orderLineStatusDescription; }
            set
            {
                // This is filled from the matching entry's PatDescription, at the same moment as
                // OrderLineStatusName.
                Set(() => OrderLineStatusDescription, ref _orderLineStatusDescription, value);
            }
        }

        public string ProductName
        {
            get { return _productName; }
            set
            {
                // This is not tied to the entity, like ProductCategory, ReferenceNumber and UnitId
                // below, so writing it neither marks the wrapper dirty nor changes the entity.
                Set(() => ProductName, ref _productName, value);
            }
        }
        public string ProductCategory
        {
            get { return _productCategory; }
            set
            {
                Set(() => ProductCategory, ref _productCategory, value);
            }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                Set(() => ReferenceNumber, ref _referenceNumber, value);
            }
        }

        public string UnitId
        {
            get { return _unitId; }
            set
            {
                Set(() => UnitId, ref _unitId, value);
            }
        }

        public GeneralLedgerVoucherAccount AccountEntity
        {
            get { return _accountEntity; }
            set
            {
                // Cleanup clears the backing field directly, so no change notification is raised
                // for this property at that point.
                Set(() => AccountEntity, ref _accountEntity, value);
            }
        }

        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                // GetPartDetailAsync assigns this after its load. Cleanup disposes the held view
                // model and clears the field, which lets a later command call load the details
                // again.
                Set(() => EntityPartDetails, ref _entityPartDetails, value);
            }
        }

        public int AuxReadCount
        {
            get { return _auxReadCount; }
            set
            {
                // This starts at zero. Set raises a notification only when a different count is
                // written, so writing 0 over 0 notifies nothing.
                Set(() => AuxReadCount, ref _auxReadCount, value);
            }
        }

        public int? RemainingOnBoard
        {
            get { return _remainingOnBoard; }
            set
            {
                // Because it is nullable, it starts as null, which keeps "no figure" apart from an
                // actual zero.
                Set(() => RemainingOnBoard, ref _remainingOnBoard, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the existing-entity constructor first, so the validations are registered
        /// before the status lookup. The list must be assigned before SetOrderLineStatus, which
        /// reads it.
        /// </summary>
        public SalesOrderLineDetailsViewModel(SalesOrderLineDetails entity, INavigationContext context, string chhId, 
            List<PurchasingAttributeLookupCodeDetail> _orderLineStatus)
            : this(entity, context, true)
        {
            _chhId = chhId;
            OrderLineStatusList = _orderLineStatus;

            // The status name and description are filled in only here. Setting SorStatus later
            // does not change them.
            SetOrderLineStatus();
        }

        /// <summary>
        /// Wraps an existing entity. It passes false as the third base argument, where the
        /// constructor for a new entity passes true.
        /// </summary>
        public SalesOrderLineDetailsViewModel(SalesOrderLineDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs once the base constructor has finished, so the rules registered here check
            // the wrapped entity's quantity and unit price.
            OnInitialised();
        }        

        /// <summary>
        /// This defaults isStartMarkingDirty to true and reaches the constructor that creates a
        /// fresh SalesOrderLineDetails.
        /// </summary>
        public SalesOrderLineDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a fresh empty SalesOrderLineDetails. Its quantity and unit price start null, so
        /// both validations report blank until they are filled in.
        /// </summary>
        public SalesOrderLineDetailsViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new SalesOrderLineDetails(), context, true, isStartMarkingDirty, true)
        {
            // The same rules are registered for the new entity. With quantity and unit price still
            // null, both report their blank message at once.
            OnInitialised();            
        }

        /// <summary>
        /// OnInitialised is not called here, so no quantity or unit price rules are registered.
        /// </summary>
        public SalesOrderLineDetailsViewModel()
        {
        }

        /// <summary>
        /// This is the target of GetSparePartDetailCommand, and the command parameter string is the
        /// part id. For example, "  " or null loads nothing, while "P1" starts GetPartDetailAsync
        /// unless a detail view model is already held.
        /// </summary>
        private void GetSparePartDetail(string selectedPartId)
        {
            // Null, empty or whitespace ids are ignored and nothing is loaded.
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                // The task is not awaited. The command returns at once, and the result arrives
                // through the EntityPartDetails change notification.
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }


        #endregion Constructor
    }
}
