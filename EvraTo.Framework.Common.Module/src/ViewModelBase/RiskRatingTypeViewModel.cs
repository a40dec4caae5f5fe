/*
 * Wraps a RiskRatingType value for editing through the shared entity-wrapper base. The
 * constructors mark the item as existing or new and choose whether dirty tracking starts at once,
 * and each one that reaches the base requests validation on property change.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class RiskRatingTypeViewModel : BaseEntityWrapper<RiskRatingType>
	{
		public RiskRatingTypeViewModel(RiskRatingType entity, INavigationContext context)
			: this(entity, context, isStartMarkingDirty: true)
		{
		}

		public RiskRatingTypeViewModel(RiskRatingType entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public RiskRatingTypeViewModel(INavigationContext context)
			: this(context, isStartMarkingDirty: true)
		{
		}

		/// <summary>
		/// A new item starts from the type's default value rather than a supplied one, with isNew
		/// set to true.
		/// </summary>
		public RiskRatingTypeViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(default(RiskRatingType), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public RiskRatingTypeViewModel()
		{
		}
	}
}
