/*
 * Wraps a CheckActivityEventRequest so that its vessel id, activity id and sea-passage flag can be
 * bound and edited. Getters read Entity directly and setters write back to it. A setter marks the
 * view model dirty only on a real change, and it raises PropertyChanged on every assignment made
 * while an entity is present.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CheckActivityEventRequestViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CheckActivityEventRequest>	{
		
		public string VesselId
		{
			get { return Entity?.VesselId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.VesselId, value))
                    {
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		
		public string ActivityId
		{
			get { return Entity?.ActivityId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.ActivityId, value))
                    {
						Entity.ActivityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActivityId);
				}
			}
		}
		
		public bool IsSeaPassage
		{
			// With no entity the flag reads as false, so a false value cannot be told apart from a
			// missing entity.
			get { return Entity?.IsSeaPassage ?? false; }
			set
			{
				if (Entity != null)
                {
					// Both sides box to bool and compare by value, so assigning true over true
					// skips AddConditionalIsDirty but still notifies.
					if (!Equals(Entity.IsSeaPassage, value))
                    {
						Entity.IsSeaPassage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsSeaPassage);
				}
			}
		}
		
		public CheckActivityEventRequestViewModel(EvraTo.Contracts.Custom.VoyageReporting.CheckActivityEventRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true) { }

		/// <summary>
		/// Wraps the caller's entity and passes false as the base's third argument, where the
		/// new-entity path passes true.
		/// </summary>
		public CheckActivityEventRequestViewModel(EvraTo.Contracts.Custom.VoyageReporting.CheckActivityEventRequest entity, EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{
		}
		public CheckActivityEventRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		/// <summary>
		/// Creates a new request entity; the shorter overload defaults isStartMarkingDirty to true.
		/// </summary>
		public CheckActivityEventRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.VoyageReporting.CheckActivityEventRequest(), context, true, isStartMarkingDirty, true)
		{
		}
		public CheckActivityEventRequestViewModel() { }

	}
}
