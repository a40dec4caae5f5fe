/*
 * Sets up the contract maintainer screen on the list/detail base: the same label is passed twice
 * together with an icon resource. Two factory overrides create the contract list and the contract
 * detail view model, each built on this screen's navigation context.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class ContractMaintainerStartViewModel : ListDetailViewModel<CrewContractWrapper>
    {
        public ContractMaintainerStartViewModel() : base("Contract Maintainer",
            "Contract Maintainer",
            new ResourceIcon("ContractMaintainerGeometry"))
        {

        }
        protected override INavigationChildCollection CreateSideList()
        {
            return new ContractMaintainerStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new ContractMaintainerStartItemViewModel(NavigationContext);
        }
    }
}
