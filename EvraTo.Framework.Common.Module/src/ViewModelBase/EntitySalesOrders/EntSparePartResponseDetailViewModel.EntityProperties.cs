/*
 * Exposes the fields of a spare-part response entity as bindable view-model properties that read
 * from the wrapped Entity and write back into it. Every entity-backed setter follows the same
 * sequence: ignore the write when no entity is wrapped, compare with Equals, copy the value and
 * call AddConditionalIsDirty only on a real change, then raise PropertyChanged. Constructors chain
 * to the base wrapper with either a supplied entity or a newly created one. Cleanup drops the
 * cached account reference before the base teardown.
 */
using GalaSoft.MvvmLight;
using EvraTo.DataServices;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntSparePartResponseDetailViewModel : BaseEntityWrapper<EntSparePartResponse>, IDragData
    {
        /// <summary>
        /// The getter yields null while no entity is wrapped, and a set in that state is dropped
        /// without any notification. PropertyChanged fires even when the value is unchanged, so
        /// bindings refresh, but the dirty flag is only touched on a real change. The properties
        /// below repeat this pattern.
        /// </summary>
        public string EpiId
        {
            get { return Entity != null ? Entity.EpiId : null; }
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

        public string EntityInventoryName
        {
            get { return Entity != null ? Entity.EntityInventoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityInventoryName, value))
                    {
                        Entity.EntityInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntityInventoryName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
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

        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        public string EppId
        {
            get { return Entity != null ? Entity.EppId : null; }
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

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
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

        public string OrderLineId
        {
            get { return Entity != null ? Entity.OrderLineId : null; }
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
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : null; }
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

        public string AccDescription
        {
            get { return Entity != null ? Entity.AccDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccDescription, value))
                    {
                        Entity.AccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDescription);
                }
            }
        }

        /// <summary>
        /// Change detection here depends on how AuxiliaryDetail implements Equals. With default
        /// reference equality, assigning the same instance again after mutating it would not mark
        /// the wrapper dirty.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get { return Entity != null ? Entity.AuxiliaryDetail : null; }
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
        /// <summary>
        /// Title supplied for IDragData. It reuses the inventory name, so it is null when no entity
        /// is wrapped. Setting EntityInventoryName raises a notification only for that property,
        /// not for DragTitle.
        /// </summary>
        public string DragTitle { get { return Entity != null ? Entity.EntityInventoryName : null; } }
        /// <summary>
        /// A plain view-model flag that is not stored on the entity. MvvmLight's Set raises
        /// PropertyChanged only when the value differs, and it never calls AddConditionalIsDirty.
        /// </summary>
        public bool ValidateAccId { get { return _validateAccId; } set { Set(() => ValidateAccId, ref _validateAccId, value); } }
        public string Text
        {
            get { return Entity != null ? Entity.Text : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        /// <summary>
        /// Chains first to the entity constructor with dirty marking enabled, so the base wrapper
        /// is set up before the company id is stored and AddValidationRules runs. No other
        /// constructor in this class stores a company id or adds validation rules.
        /// </summary>
        public EntSparePartResponseDetailViewModel(EntSparePartResponse entity, string coyId, INavigationContext context) : this(entity, context, true)
        {
            _coyId = coyId;
            AddValidationRules();
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// new-entity constructor passes true.
        /// </summary>
        public EntSparePartResponseDetailViewModel(EntSparePartResponse entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true)
        {
        }
       
        /// <summary>
        /// Defaults to starting with dirty marking enabled.
        /// </summary>
        public EntSparePartResponseDetailViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        
        /// <summary>
        /// Creates a blank EntSparePartResponse to wrap, so Entity is non-null and the setters
        /// above take effect from the start.
        /// </summary>
        public EntSparePartResponseDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntSparePartResponse(), context, true, isStartMarkingDirty, true)
        {
            
        }

        /// <summary>
        /// Supplies no entity and no navigation context, and relies on the base class's
        /// parameterless constructor.
        /// </summary>
        public EntSparePartResponseDetailViewModel()
        {
            
        }
        
        public override void Cleanup()
        {
            // Releases the cached account reference held by this wrapper, then lets the base class
            // finish its own teardown.
            _accountEntity = null;
            base.Cleanup();
        }

    }
}
