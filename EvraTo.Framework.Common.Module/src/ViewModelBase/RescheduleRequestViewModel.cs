/*
 * Exposes a RescheduleRequest entity to data binding as a complete, non-partial view model. Every
 * property passes through to the wrapped entity. Reads fall back to a type default (null, 0 or
 * false) when Entity is null. Writes update the entity, call AddConditionalIsDirty only when the
 * value actually differs, then raise PropertyChanged. The constructors either wrap a caller's
 * entity or create a new RescheduleRequest, and no extra set-up runs after the base constructor.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region using
	using System;
	using EvraTo.Contracts.Custom.PlannedMaintenance;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	#endregion
	
    public class RescheduleRequestViewModel : BaseEntityWrapper<RescheduleRequest>
    {	
		
		#region Primitive Properties
		
		/// <summary>
		/// Gets or Sets VesselId
		/// </summary>
		public  string VesselId
		{
			get
			{
				return Entity == null ? null : Entity.VesselId;
			}
			set 
			{
				// With no entity the new value is dropped and no notification is raised.
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets JobId
		/// </summary>
		public  string JobId
		{
			get
			{
				return Entity == null ? null : Entity.JobId;
			}
			set 
			{
				if (Entity != null)
				{
					// object.Equals compares the strings by value, so reassigning the same JobId
					// text does not mark the view model dirty.
					if (!object.Equals(Entity.JobId, value))
					{
						Entity.JobId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JobId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets IntervalTypeId
		/// </summary>
		public  string IntervalTypeId
		{
			get
			{
				return Entity == null ? null : Entity.IntervalTypeId;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IntervalTypeId, value))
					{
						Entity.IntervalTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalTypeId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets IntervalValue
		/// </summary>
		public  int IntervalValue
		{
			get
			{
				// An int property falls back to 0 with no entity, so a read of 0 alone does not
				// show whether an entity is present.
				return Entity == null ? 0 : Entity.IntervalValue;
			}
			set 
			{
				if (Entity != null)
				{
					// The ints are boxed for object.Equals but compared by value. Setting 5 over 5
					// leaves the dirty state alone, while 5 over 6 marks it.
					if (!object.Equals(Entity.IntervalValue, value))
					{
						Entity.IntervalValue = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, as long as an entity is wrapped.
					RaisePropertyChanged(() => IntervalValue);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets WorkOrderId
		/// </summary>
		public  string WorkOrderId
		{
			get
			{
				return Entity == null ? null : Entity.WorkOrderId;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.WorkOrderId, value))
					{
						Entity.WorkOrderId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WorkOrderId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets RescheduleStatus
		/// </summary>
		public  string RescheduleStatus
		{
			get
			{
				return Entity == null ? null : Entity.RescheduleStatus;
			}
			set 
			{
				if (Entity != null)
				{
					// Case matters in this comparison, so a status differing only in letter case
					// counts as a change.
					if (!object.Equals(Entity.RescheduleStatus, value))
					{
						Entity.RescheduleStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RescheduleStatus);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets PorId
		/// </summary>
		public  string PorId
		{
			get
			{
				return Entity == null ? null : Entity.PorId;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PorId, value))
					{
						Entity.PorId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PorId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets PorRequestId
		/// </summary>
		public  string PorRequestId
		{
			get
			{
				return Entity == null ? null : Entity.PorRequestId;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PorRequestId, value))
					{
						Entity.PorRequestId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PorRequestId);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets IsRangeWO
		/// </summary>
		public  bool IsRangeWO
		{
			get
			{
				// IsRangeWO reads false when no entity is wrapped.
				return Entity == null ? false : Entity.IsRangeWO;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsRangeWO, value))
					{
						Entity.IsRangeWO = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsRangeWO);			
				}
			}
		}	
	
		
		#endregion					
		
		#region Constructors
		
        /// <summary>
        /// Initialise an instance of the type with the corresponding model
        /// </summary>
		public RescheduleRequestViewModel(RescheduleRequest entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps a supplied entity, passing false as the third base argument. The shorter overload
        /// passes true for isStartMarkingDirty.
        /// </summary>
        public RescheduleRequestViewModel(RescheduleRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type and create a new model
        /// </summary>
		public RescheduleRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh RescheduleRequest for the wrapper and passes true as the third base
        /// argument. Nothing further runs once the base constructor returns.
        /// </summary>
        public RescheduleRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RescheduleRequest(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type, this constructor is for designing purpose
        /// </summary>
		public RescheduleRequestViewModel()
        {
        }
		
		#endregion
	}
}
