/*
 * Wraps a vessel database maintainer list-detail request so a search box can bind to its
 * SearchText. The setter writes through only when an Entity is wrapped and marks the request dirty
 * on a real change.
 */
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesDatabaseMaintainerListDetailRequestViewModel : BaseEntityWrapper<VesDatabaseMaintainerListDetailRequest>
    {
        public string SearchText
        {
            get
            {
                return Entity?.SearchText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SearchText, value))
                    {
                        Entity.SearchText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SearchText);
                }
            }
        }
    }
}
