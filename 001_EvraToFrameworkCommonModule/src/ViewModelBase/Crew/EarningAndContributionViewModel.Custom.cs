using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// ViewModel class representing EarningAndContribution.
    /// </summary>
    public partial class EarningAndContributionViewModel : BaseEntityWrapper<EarningAndContribution>
    {
        /// <summary>
        /// Pay Scale value.
        /// </summary>
        public Nullable<decimal> PayScaleValue
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.PayScaleValue;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a changed pay scale value marks the record dirty; the change
                    // notification is raised either way.
                    if (!Object.Equals(Entity.PayScaleValue, value))
                    {
                        Entity.PayScaleValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleValue);
                }
            }
        }
    }
}
