namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region using
	using System;
	using EvraTo.Contracts.Custom.PlannedMaintenance;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	#endregion
	
    /// <summary>
    /// Wraps a ReschedulePendingAck for binding. Unlike the linked work order wrapper, it builds no
    /// Interval text, so IntervalValue and IntervalType are exposed exactly as stored.
    /// </summary>
    public partial class ReschedulePendingAckViewModel : BaseEntityWrapper<ReschedulePendingAck>
    {	
		
		#region Primitive Properties
		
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
				// Every setter here ignores assignments while Entity is null. It marks dirty only
				// when object.Equals sees a change, and it raises PropertyChanged on every
				// assignment regardless.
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
		/// Gets or Sets PwoId
		/// </summary>
		public  string PwoId
		{
			get
			{
				return Entity == null ? null : Entity.PwoId;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PwoId, value))
					{
						Entity.PwoId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PwoId);			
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
		/// Gets or Sets IntervalType
		/// </summary>
		public  string IntervalType
		{
			get
			{
				return Entity == null ? null : Entity.IntervalType;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IntervalType, value))
					{
						Entity.IntervalType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervalType);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets ComponentName
		/// </summary>
		public  string ComponentName
		{
			get
			{
				return Entity == null ? null : Entity.ComponentName;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ComponentName);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets JobName
		/// </summary>
		public  string JobName
		{
			get
			{
				return Entity == null ? null : Entity.JobName;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JobName, value))
					{
						Entity.JobName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JobName);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets JobType
		/// </summary>
		public  string JobType
		{
			get
			{
				return Entity == null ? null : Entity.JobType;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JobType, value))
					{
						Entity.JobType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JobType);			
				}
			}
		}	
	
		
		#endregion					
		
		#region Constructors
		
        /// <summary>
        /// Initialise an instance of the type with the corresponding model
        /// </summary>
		public ReschedulePendingAckViewModel(ReschedulePendingAck entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps an existing entity with false as the third base argument. Only the constructor
        /// that creates its own ReschedulePendingAck passes true.
        /// </summary>
        public ReschedulePendingAckViewModel(ReschedulePendingAck entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type and create a new model
        /// </summary>
		public ReschedulePendingAckViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh ReschedulePendingAck. This is the one path that passes true as the third
        /// base argument.
        /// </summary>
        public ReschedulePendingAckViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReschedulePendingAck(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type, this constructor is for designing purpose
        /// </summary>
		public ReschedulePendingAckViewModel()
        {
        }
		
		#endregion
	}
}
