/*
 * Exposes the request's nullable marketplace-icon flag as a bindable property of the wrapper.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchJobMapComponentRequestViewModel : BaseEntityWrapper<SearchJobMapComponentRequest>
    {
        /// <summary>
        /// Reads null when no entity is wrapped, and a set is dropped without an entity. The entity
        /// is marked dirty only on a real change, but the change notification is raised even when
        /// the value is the same.
        /// </summary>
        public bool? ShowMarketPlaceIcon
        {
            get => Entity?.ShowMarketPlaceIcon;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShowMarketPlaceIcon, value))
                    {
                        Entity.ShowMarketPlaceIcon = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ShowMarketPlaceIcon);
                }
            }
        }
    }
}
