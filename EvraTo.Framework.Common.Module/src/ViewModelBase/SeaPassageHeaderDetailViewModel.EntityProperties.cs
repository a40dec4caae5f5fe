/*
 * Exposes the PositionListId and VesId fields of a wrapped SeaPassageHeaderDetail as bindable
 * properties. Each getter reads through to the entity. Each setter writes to it, calls
 * AddConditionalIsDirty only when the stored value really changes, and then raises a change
 * notification. With no entity wrapped, getters return null and setters are ignored.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class SeaPassageHeaderDetailViewModel : BaseEntityWrapper<SeaPassageHeaderDetail>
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
					// object.Equals compares strings by value and treats null and null as equal.
					// Setting the same text again skips the dirty mark, but null versus an empty
					// string still counts as a change.
					if (!object.Equals(Entity.PositionListId, value))
					{
						Entity.PositionListId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PositionListId);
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

		public SeaPassageHeaderDetailViewModel(SeaPassageHeaderDetail entity, INavigationContext context) : this(entity, context, true) { }
		public SeaPassageHeaderDetailViewModel(SeaPassageHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
		public SeaPassageHeaderDetailViewModel(INavigationContext context) : this(context, true) { }
		public SeaPassageHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SeaPassageHeaderDetail(), context, true, isStartMarkingDirty, true) { }
		public SeaPassageHeaderDetailViewModel() { }
	}
}
