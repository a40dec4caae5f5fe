using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a CheckForCargoAndBunkerEvent: one position list id plus two three-state flags for
	/// whether cargo and bunker details are required.
	/// </summary>
	public class CheckForCargoAndBunkerEventViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent>	{
		
		/// <summary>
		/// Every setter here follows the same rules. With no Entity the value is dropped and no
		/// notification fires. An equal value leaves the dirty state alone but still raises
		/// PropertyChanged.
		/// </summary>
		public string PositionListId
		{
			get { return Entity?.PositionListId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.PositionListId, value))
                    {
						Entity.PositionListId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PositionListId);
				}
			}
		}
		
		/// <summary>
		/// Three states: null stays distinct from false and is passed through as is. Null is also
		/// what reads back when no entity is attached.
		/// </summary>
		public bool? CheckCargoDetailRequired
		{
			get { return Entity?.CheckCargoDetailRequired; }
			set
			{
				if (Entity != null)
                {
					// Equals(null, null) is true, so clearing an already-null flag does not mark
					// the record dirty.
					if (!Equals(Entity.CheckCargoDetailRequired, value))
                    {
						Entity.CheckCargoDetailRequired = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CheckCargoDetailRequired);
				}
			}
		}
		
		public bool? CheckBunkerDetailRequired
		{
			get { return Entity?.CheckBunkerDetailRequired; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CheckBunkerDetailRequired, value))
                    {
						Entity.CheckBunkerDetailRequired = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CheckBunkerDetailRequired);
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
		/// <summary>
		/// Shorthand for the overload below with isStartMarkingDirty set to true. That overload
		/// starts from a new, empty event.
		/// </summary>
		public CheckForCargoAndBunkerEventViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		public CheckForCargoAndBunkerEventViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.VoyageReporting.CheckForCargoAndBunkerEvent(), context, true, isStartMarkingDirty, true)
		{
		}
		public CheckForCargoAndBunkerEventViewModel() { }

	}
}
