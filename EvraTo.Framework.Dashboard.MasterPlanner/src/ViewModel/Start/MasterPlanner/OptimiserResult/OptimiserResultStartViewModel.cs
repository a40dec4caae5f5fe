/*
 * Defines the Optimiser Result list-detail screen. Its two factory overrides supply a side list
 * and a detail view model, both built on the current NavigationContext.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    public class OptimiserResultStartViewModel : ListDetailViewModel<OptimiserRunDetailViewModel>
    {
        /// <summary>
        /// In design mode it navigates at once with a design-time context; at run time no
        /// navigation starts here.
        /// </summary>
        public OptimiserResultStartViewModel() : base("Optimiser Result", "Optimiser Result", new ResourceIcon("ViewWorkOrderGeometry"))
        {
            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Create the side list ViewModel
        /// </summary>
        /// <returns></returns>
        protected override INavigationChildCollection CreateSideList()
        {
            // Every call creates a new side list bound to the current NavigationContext.
            return new OptimiserResultStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// Create the detail ViewModel
        /// </summary>
        /// <returns></returns>
        protected override INavigationChild CreateDetail()
        {
            // Like the side list, a new detail is created on each call with the same context.
            return new OptimiserResultStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
