/*
 * Exposes the Value and IsHighSulphurOilGradeType fields of a BunkerEventDetailResponse for
 * binding. Each property reads through to the wrapped entity and writes back to it. The entity is
 * flagged dirty only when the stored value really changes.
 */
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BunkerEventDetailResponseViewModel : BaseEntityWrapper<BunkerEventDetailResponse>
    {
        public decimal? Value
        {
            get { return Entity == null ? default(decimal?) : Entity.Value; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised on every assignment, even an unchanged one, but
                    // not at all when there is no entity to write to.
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public bool? IsHighSulphurOilGradeType
        {
            get { return Entity == null ? default(bool?) : Entity.IsHighSulphurOilGradeType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHighSulphurOilGradeType, value))
                    {
                        Entity.IsHighSulphurOilGradeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHighSulphurOilGradeType);
                }
            }
        }
    }

}
