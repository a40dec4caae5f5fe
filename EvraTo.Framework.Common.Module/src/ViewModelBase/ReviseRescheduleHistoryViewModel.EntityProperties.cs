namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region using
	using System;
	using EvraTo.Contracts.Custom.PlannedMaintenance;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	#endregion
	
    /// <summary>
    /// Wraps a ReviseRescheduleHistory for binding. Setters are ignored without an entity, mark
    /// dirty only on a change, and always raise PropertyChanged.
    /// </summary>
    public partial class ReviseRescheduleHistoryViewModel : BaseEntityWrapper<ReviseRescheduleHistory>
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
		/// Gets or Sets RevisitComment
		/// </summary>
		public  string RevisitComment
		{
			get
			{
				return Entity == null ? null : Entity.RevisitComment;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RevisitComment, value))
					{
						Entity.RevisitComment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RevisitComment);			
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets UpdatedBy
		/// </summary>
		public  string UpdatedBy
		{
			get
			{
				return Entity == null ? null : Entity.UpdatedBy;
			}
			set 
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UpdatedBy, value))
					{
						Entity.UpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedBy);			
				}
			}
		}
	
		
		#endregion					
		
		#region Constructors
		
        /// <summary>
        /// Initialise an instance of the type with the corresponding model
        /// </summary>
		public ReviseRescheduleHistoryViewModel(ReviseRescheduleHistory entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        public ReviseRescheduleHistoryViewModel(ReviseRescheduleHistory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type and create a new model
        /// </summary>
		public ReviseRescheduleHistoryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh ReviseRescheduleHistory. This is the only path here that passes true as
        /// the third base argument.
        /// </summary>
        public ReviseRescheduleHistoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReviseRescheduleHistory(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Initialise an instance of the type, this constructor is for designing purpose
        /// </summary>
		public ReviseRescheduleHistoryViewModel()
        {
        }
		
		#endregion
	}
}
