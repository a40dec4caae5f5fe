/*
 * Feeds a scrolling picker of crew contract form fields. GetItems asks the crewing service for the
 * fields matching the search text and presents the whole answer as a single page.
 */
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ContractFormFieldLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ContractFormField>>
    {
        public ContractFormFieldLookupControlViewModel(INavigationContext navigationContext, System.Action<BaseScrollItem<ContractFormField>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        /// <summary>
        /// The PagedRequest is not passed on. The search text goes to the service exactly as given,
        /// null included.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<ContractFormField>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            List<ContractFormField> response = null;

            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetContractFormFields(searchText, token);
            }
            catch (System.OperationCanceledException)
            {
            }

            // A cancelled call leaves response null and gives the empty result. A non-null empty
            // list instead yields a ScrollResult with no items.
            if (response != null)
            {
                // Everything comes back as one page. For example, 12 fields give TotalPages 1,
                // TotalRecords 12 and PageSize 1, with PageNumber at its default.
                var pagedResponse = new PagedResponse<List<ContractFormField>>();
                pagedResponse.Result = response;
                pagedResponse.TotalPages = 1;
                pagedResponse.TotalRecords = response.Count();
                pagedResponse.PageSize = 1;
                var baseScrollItemList = pagedResponse.Result.Select(x => new BaseScrollItem<ContractFormField>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<ContractFormField>>>(baseScrollItemList, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<ContractFormField>>>.EmptyResult();
        }
    }
}
