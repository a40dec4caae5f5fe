/*
 * Backs a project lookup control. It searches projects by description and shows every match as one
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ProjectLookupControlViewModel : BaseLookupViewModel<LookupViewModel>
    {
        public ProjectLookupControlViewModel(Services.INavigationContext navigationContext, Action<LookupViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        /// <summary>
        /// The paging request is not passed on, so the service returns all matches in a single
        /// call.
        /// </summary>
        protected async override Task<ScrollResult<List<LookupViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            // Null, empty or whitespace-only text skips the search and gives the empty result.
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                List<Lookup> data = null;
                try
                {
                    // A cancelled call leaves data null, and that also ends in the empty result.
                    data = await VMService.DataService.PurchasingDataserviceAPI.SearchProjectsByDescription(new SearchProjectsByDescriptionRequest() { ProjectDescription = searchText }, token);
                }
                catch (OperationCanceledException) { }
                if (data != null && data.Any())
                {
                    var vms = data.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                    // Builds a single page that holds everything. For example, 7 matches give 1
                    // total page, 7 records, a page size of 7 and page number 1.
                    return new ScrollResult<List<LookupViewModel>>(vms, 1, data.Count, data.Count, 1);
                }
            }

            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }
    }
}
