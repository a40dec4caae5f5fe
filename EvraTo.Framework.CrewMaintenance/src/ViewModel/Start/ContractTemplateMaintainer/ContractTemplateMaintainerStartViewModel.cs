/*
 * Builds the Contract Template Maintainer screen as a list-detail view over
 * ContractTemplateWrapper items, passing a fixed title and icon to the base view model. The base
 * class calls the two factory overrides to get the side list and the detail view. Both receive
 * this view model's NavigationContext, so they share one navigation scope.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer
{
    public class ContractTemplateMaintainerStartViewModel : ListDetailViewModel<ContractTemplateWrapper>
    {
        #region Constructors

        public ContractTemplateMaintainerStartViewModel() : base("Contract Template Maintainer", "Contract Template Maintainer", new ResourceIcon("RightGeometry")) { }

        #endregion

        #region Regions

        protected override INavigationChildCollection CreateSideList()
        {
            return new ContractTemplateMaintainerStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new ContractTemplateMaintainerStartItemViewModel(NavigationContext);
        }

        #endregion
    }
}
