using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Detail pane of the optimiser results screen: the tabs of the optimiser run selected in the
    /// side list. Each selection refreshes every tab with that run.
    /// </summary>
    public class OptimiserResultStartItemViewModel : DetailViewModel<OptimiserRunDetailViewModel>
    {
        public OptimiserResultStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// This constructor is for the designer only.
        /// </summary>
        public OptimiserResultStartItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// The run's details, its result, the configuration it was run with and its log.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            return new TabCollectionViewModel(NavigationContext,
                false,
                new DetailsTabViewModel(NavigationContext),
                new ResultTabViewModel(NavigationContext),
                new ConfigureTabViewModel(NavigationContext),
                new OptimiserLogTabViewModel(NavigationContext));
        }
    }
}
