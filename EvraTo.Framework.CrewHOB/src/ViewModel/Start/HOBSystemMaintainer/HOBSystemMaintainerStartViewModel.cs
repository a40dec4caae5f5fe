/*
 * Top-level "HOB System Maintainer" list/detail screen. The base class pairs a side list of crew
 * pool summaries with a detail view, and this class supplies only the title, the icon and the two
 * child view models.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBSystemMaintainerStartViewModel : ListDetailViewModel<CrewPoolSummaryViewModel>
    {
        public HOBSystemMaintainerStartViewModel()
            : base("HOB System Maintainer", "HOB System Maintainer", new ResourceIcon("SelectForPaymentGeometry"))
        {
        }

        /// <summary>
        /// Both factories pass this screen's navigation context, so the detail's dirty flag and
        /// save messages use the same context as the list.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new HOBSystemMaintainerStartItemViewModel(this.NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new HOBSystemMaintainerStartItemsViewModel(this.NavigationContext);
        }
    }
}
