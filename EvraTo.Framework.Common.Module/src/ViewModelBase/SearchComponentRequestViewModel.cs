/*
 * Wraps a SearchComponentRequest so that its search fields can be bound and edited: six strings
 * and the IsRequiredVesselDetail flag. Every property reads through to the entity. On set, it
 * stores the value and calls AddConditionalIsDirty only when the value differs, then raises a
 * change notification whether or not it did. Without a wrapped entity, string getters return null,
 * the flag reads false, and sets are dropped.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SearchComponentRequestViewModel : BaseEntityWrapper<SearchComponentRequest>
	{
		public string ComponentName
		{
			get
			{
				if (Entity != null) return Entity.ComponentName; else return null;
			}
			set
			{
				if (Entity != null)
				{
					// Example: with ComponentName null, assigning null is no change. Assigning an
					// empty string is a change and marks dirty, because object.Equals does not
					// treat null as equal to empty.
					if (!object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ComponentName);
				}
			}
		}
		public string PartName
		{
			get
			{
				if (Entity != null) return Entity.PartName; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PartName, value))
					{
						Entity.PartName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PartName);
				}
			}
		}
		public string MakerReferenceNumber
		{
			get
			{
				if (Entity != null) return Entity.MakerReferenceNumber; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MakerReferenceNumber, value))
					{
						Entity.MakerReferenceNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MakerReferenceNumber);
				}
			}
		}
		public string VesselId
		{
			get
			{
				if (Entity != null) return Entity.VesselId; else return null;
			}
			set
			{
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
		public bool IsRequiredVesselDetail
		{
			get
			{
				// A missing entity reads as false, so callers cannot tell it apart here from a
				// wrapped entity whose flag is false.
				if (Entity != null) return Entity.IsRequiredVesselDetail; else return false;
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals boxes both bools and compares their values. Assigning true
					// over true neither stores nor marks dirty, but it still notifies below.
					if (!object.Equals(Entity.IsRequiredVesselDetail, value))
					{
						Entity.IsRequiredVesselDetail = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsRequiredVesselDetail);
				}
			}
		}
		public string DesignerId
		{
			get
			{
				if (Entity != null) return Entity.DesignerId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DesignerId, value))
					{
						Entity.DesignerId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DesignerId);
				}
			}
		}
		public string ComponentMakerReferenceId
		{
			get
			{
				if (Entity != null) return Entity.ComponentMakerReferenceId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ComponentMakerReferenceId, value))
					{
						Entity.ComponentMakerReferenceId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ComponentMakerReferenceId);
				}
			}
		}

		/// <summary>
		/// Wraps the given entity, and the shorter overload passes isStartMarkingDirty as true.
		/// Both give the base false as its third argument, whereas the context-only constructors
		/// give true along with a new request.
		/// </summary>
		public SearchComponentRequestViewModel(SearchComponentRequest entity, INavigationContext context) : this(entity, context, true) { }
		public SearchComponentRequestViewModel(SearchComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
		public SearchComponentRequestViewModel(INavigationContext context) : this(context, true) { }
		public SearchComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SearchComponentRequest(), context, true, isStartMarkingDirty, true) { }
		public SearchComponentRequestViewModel() { }
	}
}
