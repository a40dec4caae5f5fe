/*
 * Exposes the wrapped fleet search request's type as a nullable bindable property: it reads null
 * while no entity is wrapped, and writes mark the wrapper dirty only when the value changes.
 */
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class SearchFleetRequestViewModel : BaseEntityWrapper<SearchFleetRequest>
	{
		public SearchFleetRequestType? SearchRequestType
		{
			get { return Entity == null ? default(SearchFleetRequestType?) : Entity.SearchRequestType; }
			set
			{
				if (Entity != null)
				{
					if (!(Equals(Entity.SearchRequestType, value)))
					{
						Entity.SearchRequestType = value;
						base.AddConditionalIsDirty();
					}
					// Change notification fires even for an unchanged value, but a set with no
					// entity is ignored.
					RaisePropertyChanged(() => SearchRequestType);
				}
			}
		}
	}
}
