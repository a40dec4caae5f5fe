/*
 * Wraps a CheckForCargoAndBunkerEvent whose single bindable value is PositionListId. The getter
 * reads Entity directly. The setter writes back only when an entity exists, calls
 * AddConditionalIsDirty only when the string differs, and raises PropertyChanged after any such
 * assignment. The constructors either wrap a caller's entity or create a new one.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CheckForCargoAndBunkerEventViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent>	{
		
		public string PositionListId
		{
			get { return Entity?.PositionListId; }
			set
			{
				if (Entity != null)
                {
					// The comparison is ordinal and case-sensitive, and null over null counts as
					// unchanged.
					if (!Equals(Entity.PositionListId, value))
                    {
						Entity.PositionListId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PositionListId);
				}
			}
		}
		
		public CheckForCargoAndBunkerEventViewModel(EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true) { }

		public CheckForCargoAndBunkerEventViewModel(EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent entity, EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{
		}
		public CheckForCargoAndBunkerEventViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		/// <summary>
		/// This new-entity path passes true as the base's third argument, whereas the
		/// existing-entity path passes false.
		/// </summary>
		public CheckForCargoAndBunkerEventViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent(), context, true, isStartMarkingDirty, true)
		{
		}
		public CheckForCargoAndBunkerEventViewModel() { }

	}
}
