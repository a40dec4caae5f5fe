/*
 * Defines the wage scale maintainer start screen as a list-detail view, giving the base a title,
 * header and icon, and overriding its factory hooks.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class WageScaleMaintainerStartViewModel : ListDetailViewModel<LookupViewModel>
    {
        public WageScaleMaintainerStartViewModel()
            : base("Wage Scale Maintainer", "Wage Scale Maintainer", new ResourceIcon("RightGeometry"))
        {
        }

        /// <summary>
        /// The side list is built on this screen's NavigationContext.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            return new WageScaleMaintainerStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// The detail is built on the same NavigationContext as the side list.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new WageScaleMaintainerStartItemViewModel(NavigationContext);
        }
    }
}
