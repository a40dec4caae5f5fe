#region Using Directives

using System;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.LanguageManager.Services;
using EvraTo.Framework.Common.Services;
#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// ViewModel class for the Entity.
	/// </summary>
	public class RelatedJobsDetailRequestViewModel : BaseEntityWrapper<RelatedJobsDetailRequest>
	{
		#region Constructors

		/// <summary>
		/// With no Entity, the getter returns null and the setter does nothing, raising no
		/// notification. PropertyChanged is raised on every set with an Entity, even when the value
		/// is the same; only dirty marking depends on a real change.
		/// </summary>
		public string VesselId
		{
			get { return Entity?.VesselId; }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}


		public string ComponentId
		{
			get { return Entity?.ComponentId; }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ComponentId);
				}
			}
		}


		public string WorkOrderId
		{
			get { return Entity?.WorkOrderId; }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.WorkOrderId, value))
					{
						Entity.WorkOrderId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WorkOrderId);
				}
			}
		}


		/// <summary>
		/// Returns 0 when there is no Entity, which cannot be told apart from a stored interval of
		/// 0.
		/// </summary>
		public int Interval
		{
			get { return (Entity != null ? Entity.Interval : 0); }

			set
			{
				if (Entity != null)
				{
					// The int is boxed for Object.Equals, which compares by value. Setting the
					// same number again therefore does not mark the wrapper dirty.
					if (!Object.Equals(Entity.Interval, value))
					{
						Entity.Interval = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Interval);
				}
			}
		}


		/// <summary>
		/// A null Entity and a null stored value both read as null here.
		/// </summary>
		public string IntervaltypeId
		{
			get { return Entity?.IntervaltypeId; }

			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IntervaltypeId, value))
					{
						Entity.IntervaltypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IntervaltypeId);
				}
			}
		}



		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedJobsDetailRequestViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		public RelatedJobsDetailRequestViewModel(RelatedJobsDetailRequest entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedJobsDetailRequestViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
		public RelatedJobsDetailRequestViewModel(RelatedJobsDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedJobsDetailRequestViewModel"/> class.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		public RelatedJobsDetailRequestViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedJobsDetailRequestViewModel"/> class.
		/// </summary>
		/// <param name="context">The navigation context.</param>
		/// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
		public RelatedJobsDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new global::EvraTo.Contracts.Custom.PlannedMaintenance.RelatedJobsDetailRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelatedJobsDetailRequestViewModel"/> class.
		/// </summary>
        public RelatedJobsDetailRequestViewModel() { }
		#endregion Constructors
	}
}
