/*
 * Binds a vessel oil capacity record. Four string fields read and write through the wrapped
 * entity, while two flags, for alerting and for a mandatory label type, live only in fields of the
 * view model. Entity field setters store a value and call AddConditionalIsDirty only when it
 * differs, then raise PropertyChanged whenever an entity is present. The two flags use Set, which
 * notifies only on change and never marks the record dirty, so toggling them leaves the entity
 * unchanged.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Reflection;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Model;
	using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Model.VesselDetails;
	using EvraTo.DataServices.ShipSure.DAL;
	
	public partial class VesselOilCapacityViewModel : BaseEntityWrapper<VesselOilCapacity>
	{

        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                // Without an entity, the write is discarded with no notification. This is what
                // happens after the parameterless constructor if the base assigns no entity.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string BunkerOilType
        {
            get
            {
                return this.Entity?.BunkerOilType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.BunkerOilType, value))
                    {
                        this.Entity.BunkerOilType = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.BunkerOilType);
                }
            }
        }

        public string BunkerOilLabelType
        {
            get
            {
                return this.Entity?.BunkerOilLabelType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The label type follows the same write-through rule as BunkerOilType: an
                    // unchanged value raises PropertyChanged but skips the dirty mark.
                    if (!Equals(this.Entity.BunkerOilLabelType, value))
                    {
                        this.Entity.BunkerOilLabelType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BunkerOilLabelType);
                }
            }
        }
		public string PlkIdRobType
        {
            get
            {
                return this.Entity?.PlkIdRobType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PlkIdRobType, value))
                    {
                        this.Entity.PlkIdRobType = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.PlkIdRobType);
                }
            }
        }
        
        public VesselOilCapacityViewModel(VesselOilCapacity entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        
        public VesselOilCapacityViewModel(VesselOilCapacity entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        public VesselOilCapacityViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        
        /// <summary>
        /// Creates a fresh VesselOilCapacity and passes true as the base's third argument, in
        /// contrast to the false passed when wrapping a supplied entity.
        /// </summary>
        public VesselOilCapacityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselOilCapacity(), context, true, isStartMarkingDirty, true)
        {
        }
        
        public VesselOilCapacityViewModel()
        {}
        
        /// <summary>
        /// Nullable, so the alert state can be unset as well as true or false. Set treats null as
        /// different from false, so going from null to false raises a notification.
        /// </summary>
        public bool? IsOilTypeAlert
        {
            get { return this._isOilTypeAlert; }
            set { Set(() => IsOilTypeAlert, ref this._isOilTypeAlert, value); }
        }

        /// <summary>
        /// Held outside the entity, so setting it raises PropertyChanged on change but neither
        /// alters the record nor calls AddConditionalIsDirty.
        /// </summary>
        public bool BunkerOilLabelTypeMandatory
        {
            get { return this._bunkerOilLabelTypeMandatory; }
            set { Set(() => BunkerOilLabelTypeMandatory, ref this._bunkerOilLabelTypeMandatory, value); }
        }
    }
}
