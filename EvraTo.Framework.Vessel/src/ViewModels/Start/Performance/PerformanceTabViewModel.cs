/*
 * Holds the "PERFORMANCE" tab and its four sub-tabs inside a TabCollectionViewModel: trials,
 * monthly performance, main generator trial and main generator monthly performance. Refresh passes
 * the vessel parameter on to that collection. Cleanup cleans the collection, empties it and drops
 * it, then calls the base cleanup. The parameterless constructor uses a design context with an
 * empty title and builds the same sub-tabs only in design mode.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region Public Properties

        private INavigationChildCollection _items;
        public INavigationChildCollection Items
        {
            get { return _items; }
            // Private setter: only the constructors set the collection, and Cleanup sets it to
            // null.
            private set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region Contructor

        public PerformanceTabViewModel(INavigationContext navigtionContext)
            : base(navigtionContext, "PERFORMANCE")
        {
            //Trial Sub Tab               
            Items = new TabCollectionViewModel(NavigationContext,
               new PerformanceTrialViewModel(NavigationContext),
               new MonthlyPerformanceViewModel(NavigationContext),
               new MainGeneratorTrialViewModel(NavigationContext),
               new MainGeneratorMonthlyPerformanceSubTabViewModel(NavigationContext));

        }

        public PerformanceTabViewModel()
           : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
                //Trial Sub Tab               
                Items = new TabCollectionViewModel(NavigationContext,
                   new PerformanceTrialViewModel(NavigationContext),
                   new MonthlyPerformanceViewModel(NavigationContext),
                   new MainGeneratorTrialViewModel(NavigationContext),
                   new MainGeneratorMonthlyPerformanceSubTabViewModel(NavigationContext));

            }
        }

        #endregion

        #region Overridable Methods 

        /// <summary>
        /// After Cleanup, Items is null, so a later refresh does nothing.
        /// </summary>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            if (Items != null)
            {
                Items.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            if (Items != null)
            {
                // Sub-tabs are cleaned up while they are still reachable through the collection,
                // before Clear removes them.
                Items.Cleanup();
                Items.Clear();
                Items = null;
            }

            base.Cleanup();
        }

        #endregion


    }
}
