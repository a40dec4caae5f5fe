/*
 * Exposes three fields of a wrapped MORankCategorySummary as bindable properties that read and
 * write straight through to Entity instead of keeping their own copies. Each setter does nothing
 * when no entity is wrapped. It calls AddConditionalIsDirty only when the new value differs from
 * the stored one, and raises the change notification on every write while an entity is present.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MORankCategorySummaryViewModel : BaseEntityWrapper<MORankCategorySummary>
    {
        public int RankCategoryCount
        {
            // Reads 0 when no entity is wrapped, so a binding cannot tell a missing entity from a
            // real count of zero.
            get => Entity?.RankCategoryCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryCount, value))
                    {
                        Entity.RankCategoryCount = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound views refresh after any
                    // write.
                    RaisePropertyChanged(() => RankCategoryCount);
                }
            }
        }

        public string CategoryDescription
        {
            get => Entity?.CategoryDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryDescription, value))
                    {
                        Entity.CategoryDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryDescription);
                }
            }
        }

        public string CategoryShortCode
        {
            get => Entity?.CategoryShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryShortCode, value))
                    {
                        Entity.CategoryShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryShortCode);
                }
            }
        }

        public MORankCategorySummaryViewModel(MORankCategorySummary entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
