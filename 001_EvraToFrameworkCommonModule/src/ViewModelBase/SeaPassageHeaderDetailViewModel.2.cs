using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a SeaPassageHeaderDetail and exposes its fields as bindable properties. With no
	/// record, every getter returns null and every setter does nothing, not even raising a change
	/// notice.
	/// </summary>
	public class SeaPassageHeaderDetailViewModel : BaseEntityWrapper<SeaPassageHeaderDetail>
	{
		public string PositionListId
		{
			get
			{
				if (Entity != null) return Entity.PositionListId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					// Only a real change writes to the record and calls AddConditionalIsDirty, so
					// setting the same value again leaves the dirty state as it was.
					if (!object.Equals(Entity.PositionListId, value))
					{
						Entity.PositionListId = value;
						AddConditionalIsDirty();
					}
					// The notice is raised even when the value was equal, so a bound control
					// re-reads the record after every set.
					RaisePropertyChanged(() => PositionListId);
				}
			}
		}
		public DateTime? StartDate
		{
			get
			{
				if (Entity != null) return Entity.StartDate; else return null;
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals on boxed DateTime values compares ticks only. A UTC date and a
					// local date with the same ticks count as equal, so the stored Kind is kept
					// and nothing is marked dirty.
					if (!object.Equals(Entity.StartDate, value))
					{
						Entity.StartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartDate);
				}
			}
		}
		public DateTime? EndDate
		{
			get
			{
				if (Entity != null) return Entity.EndDate; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.EndDate, value))
					{
						Entity.EndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndDate);
				}
			}
		}
		public DateTime? LastUpdatedEventDate
		{
			get
			{
				if (Entity != null) return Entity.LastUpdatedEventDate; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LastUpdatedEventDate, value))
					{
						Entity.LastUpdatedEventDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LastUpdatedEventDate);
				}
			}
		}
		public DateTime? EventDateForValidation
		{
			get
			{
				if (Entity != null) return Entity.EventDateForValidation; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.EventDateForValidation, value))
					{
						Entity.EventDateForValidation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EventDateForValidation);
				}
			}
		}
		public string VesId
		{
			get
			{
				if (Entity != null) return Entity.VesId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}

		/// <summary>
		/// Defaults isStartMarkingDirty to true.
		/// </summary>
		public SeaPassageHeaderDetailViewModel(SeaPassageHeaderDetail entity, INavigationContext context) : this(entity, context, true) { }
		/// <summary>
		/// Wrapping a given record passes false as the third base argument, and creating a fresh
		/// record passes true. The last argument is true in every constructor.
		/// </summary>
		public SeaPassageHeaderDetailViewModel(SeaPassageHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
		public SeaPassageHeaderDetailViewModel(INavigationContext context) : this(context, true) { }
		public SeaPassageHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SeaPassageHeaderDetail(), context, true, isStartMarkingDirty, true) { }
		/// <summary>
		/// Supplies no record to the base.
		/// </summary>
		public SeaPassageHeaderDetailViewModel() { }
	}
}
