/*
 * Wraps an EarningAndContribution entity for data binding. It exposes the pay scale number and
 * value through accessors that read from Entity and ignore writes when there is no entity. A write
 * calls AddConditionalIsDirty only on a real change, while PropertyChanged is raised on every
 * write. The constructors either wrap a supplied entity or create a new one, and they run no
 * further initialisation.
 */
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    #region Using Directives

    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Framework.Common.ViewModel;
    using Services = EvraTo.Framework.Common.Services;

    #endregion

    // ReSharper disable once CheckNamespace
    public partial class EarningAndContributionViewModel : BaseEntityWrapper<EarningAndContribution>
    {
          #region Model Accessors
        #region PayScaleNo

        public string PayScaleNo
        {
            get { return Entity == null ? null : Entity.PayScaleNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleNo, value))
                    {
                        Entity.PayScaleNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleNo);
                }
            }
        }

        #endregion // PayScaleNo
        
        #region PayScaleValue

        /// <summary>
        /// Comparison uses decimal equality, so 1.0 and 1.00 count as equal. A change of scale
        /// alone is therefore neither written nor marked dirty, though PropertyChanged is still
        /// raised.
        /// </summary>
        public decimal? PayScaleValue
        {
            get { return Entity == null ? null : Entity.PayScaleValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleValue, value))
                    {
                        Entity.PayScaleValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleValue);
                }
            }
        }

        #endregion // PayScaleValue

        #endregion // Model Accessors

        #region Constructor

        public EarningAndContributionViewModel(EarningAndContribution entity, Services.INavigationContext context)
         : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the constructor that creates a new
        /// entity passes true.
        /// </summary>
        public EarningAndContributionViewModel(EarningAndContribution entity, Services.INavigationContext context, bool isStartMarkingDirty)
         : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public EarningAndContributionViewModel(Services.INavigationContext context)
         : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new EarningAndContribution to wrap.
        /// </summary>
        public EarningAndContributionViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
         : base(new EarningAndContribution(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no arguments to the base.
        /// </summary>
        public EarningAndContributionViewModel()
        {
        }

        #endregion // Constructor
    }
}
