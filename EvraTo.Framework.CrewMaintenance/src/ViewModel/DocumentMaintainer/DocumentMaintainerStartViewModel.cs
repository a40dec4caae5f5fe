/*
 * Defines the Document Maintainer page as a list-detail pair keyed by CrewDocTypeGroupWrapper,
 * giving the base its title and document icon. The base calls the two factory overrides,
 * CreateSideList and CreateDetail, and both pass this page's NavigationContext so the side list
 * and the group detail share it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    public class DocumentMaintainerStartViewModel : ListDetailViewModel<CrewDocTypeGroupWrapper>
    {
        public DocumentMaintainerStartViewModel()
            : base("Document Maintainer", "Document Maintainer", new ResourceIcon("DocumentGeometry"))
        {
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new DocumentMaintainerStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new DocumentMaintainerStartItemViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            // Only delegates to the base. The side list and detail created above are not released
            // here.
            base.Cleanup();
        }
    }
}
