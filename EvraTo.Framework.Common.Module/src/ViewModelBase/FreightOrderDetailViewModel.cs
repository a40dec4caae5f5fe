/*
 * Wraps a FreightOrderDetail for binding, exposing its freight order fields through write-through
 * properties and turning the entity's cargo lines into a collection of FreightCargoDetailViewModel
 * children. The entity constructor calls OnInitialised after the base is set up, which fills
 * FreightCargoDetail only when the entity has cargo lines. Cleanup later tears that collection
 * down before the base cleans itself. The scalar properties share the base's dirty tracking, while
 * the child collection is held in its own field and replaced without marking the wrapper dirty.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FreightOrderDetailViewModel : BaseEntityWrapper<FreightOrderDetail>
    {
        /// <summary>
        /// Builds no child collection, so FreightCargoDetail stays null until it is assigned.
        /// </summary>
        public FreightOrderDetailViewModel()
        {
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so NavigationContext and Entity are
        /// already available to the child wrappers. It reads Entity.FreightCargoDetail directly, so
        /// the entity passed in must not be null.
        /// </summary>
        public FreightOrderDetailViewModel(FreightOrderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }


        #region Fields
        /// <summary>
        /// Backing store for FreightCargoDetail; it is null when the entity had no cargo lines, and
        /// again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<FreightCargoDetailViewModel> _freightCargoDetail;
        #endregion

        #region Properties

        /// <summary>
        /// Each scalar setter ignores the value when Entity is null, writes and marks dirty only on
        /// a real change, and raises the change notification either way.
        /// </summary>
        public String OfhId
        {
            get { return Entity == null ? null : Entity.OfhId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfhId, value))
                    {
                        Entity.OfhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfhId);
                }
            }
        }

      
        public String CoyId
        {
            get { return Entity == null ? null : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String AccountId
        {
            get { return Entity == null ? null : Entity.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public String OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Nullable decimals compare by value through Object.Equals, so setting null over null, or
        /// 1.50 over 1.5, counts as unchanged.
        /// </summary>
        public Decimal? CBM
        {
            get { return Entity == null ? default(Decimal?) : Entity.CBM; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CBM, value))
                    {
                        Entity.CBM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CBM);
                }
            }
        }

        public Decimal? Weight
        {
            get { return Entity == null ? default(Decimal?) : Entity.Weight; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        /// <summary>
        /// With no Entity the getter returns null rather than zero, so callers must handle a
        /// missing piece count.
        /// </summary>
        public Int32? Pieces
        {
            get { return Entity == null ? default(Int32?) : Entity.Pieces; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Pieces, value))
                    {
                        Entity.Pieces = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Pieces);
                }
            }
        }

        public DateTime? ExpectedDeliveryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        public String FreightCode
        {
            get { return Entity == null ? null : Entity.FreightCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightCode, value))
                    {
                        Entity.FreightCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCode);
                }
            }
        }

        public String FreightSupplier
        {
            get { return Entity == null ? null : Entity.FreightSupplier; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightSupplier, value))
                    {
                        Entity.FreightSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightSupplier);
                }
            }
        }

        public String DeliveryTo
        {
            get { return Entity == null ? null : Entity.DeliveryTo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeliveryTo, value))
                    {
                        Entity.DeliveryTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryTo);
                }
            }
        }

        public String CompanyType
        {
            get { return Entity == null ? null : Entity.CompanyType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyType);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// A null or empty cargo list leaves the property null rather than an empty collection.
        /// With three cargo lines, for example, the collection gets three child view models, each
        /// sharing this wrapper's NavigationContext. The children are built only once here, so
        /// later changes to Entity.FreightCargoDetail are not reflected.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity.FreightCargoDetail != null && Entity.FreightCargoDetail.Any())
            {
                this.FreightCargoDetail = new SpecialisedObservableCollection<FreightCargoDetailViewModel>(NavigationContext);
                this.FreightCargoDetail.AddRange(this.Entity.FreightCargoDetail.Select(x => new FreightCargoDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Cleans the child collection before base.Cleanup, then clears the reference, which raises
        /// a notification for FreightCargoDetail. Because the reference is cleared, the null check
        /// keeps a second call from cleaning the collection twice.
        /// </summary>
        public override void Cleanup()
        {
            if (FreightCargoDetail != null)
            {
                FreightCargoDetail.Cleanup();
                FreightCargoDetail = null;
            }
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Unlike the scalar properties, this setter has no equality check and does not mark the
        /// wrapper dirty; it stores the value and always raises the change notification.
        /// </summary>
        public SpecialisedObservableCollection<FreightCargoDetailViewModel> FreightCargoDetail
        {
            get { return _freightCargoDetail; }
            set
            {
                _freightCargoDetail = value;
                RaisePropertyChanged(() => FreightCargoDetail);
            }
        }
    }
}
