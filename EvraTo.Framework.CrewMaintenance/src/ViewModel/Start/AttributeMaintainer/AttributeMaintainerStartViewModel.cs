/*
 * Assembles the attribute maintainer screen as a list/detail view with its own title and icon. The
 * factory overrides supply the side list of attribute groups and the detail pane that lists a
 * group's attribute types, and both share this view's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    public class AttributeMaintainerStartViewModel : ListDetailViewModel<AttributeGroupDetailViewModel>
    {
        #region View Lifecycle methods

        public AttributeMaintainerStartViewModel(): base("Attribute Maintainer", "Attribute Maintainer", new ResourceIcon("AttributesGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new AttributeMaintainerStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// A new detail view model is returned on each call, and it receives the selected
        /// AttributeGroupDetailViewModel through its Refresh.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new AttributeMaintainerStartItemViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion View Lifecycle methods
    }
}
