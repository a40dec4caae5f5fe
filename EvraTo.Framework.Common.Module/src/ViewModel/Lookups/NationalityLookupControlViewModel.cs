/*
 * Provides a nationality lookup control that filters on the client. Each search fetches the
 * nationality master table from the accounts service. It keeps the rows whose description contains
 * the search text, ignoring case. The matches are wrapped with the navigation context, sorted by
 * description and returned as one page, so the request's paging values have no effect. An empty
 * search text skips the service call and gives an empty result.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class NationalityLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<MasterTableMappingResponseViewModel>>
    {
        public NationalityLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<MasterTableMappingResponseViewModel>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<MasterTableMappingResponseViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                var data = new List<MasterTableMappingResponse>();
                AddIsBusy();

                try
                {
                    // The request names the nationality table in the default module and does not
                    // carry the search text, so all filtering happens below.
                    var req = new MasterTableMappingRequest();
                    req.TableName = MasterMappingTablesEnum.Nationality;
                    req.ModuleName = MasterTableMappingModule.Default;

                    // The cancellation token comes from GetCurrentCancellationToken, not from the
                    // token parameter of this method.
                    data =  await VMService.DataService.AccountsServiceCoreAPI.GetBudgetMasterDetailsByType(req, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data!=null && data.Any())
                {
                    // For example, searching "ind" keeps a row described "Indian", because both
                    // the description and the search text are lowercased before Contains.
                    var items = data.Where(x => x.Description.ToLower().Contains(searchText.ToLower())).Select(x => new BaseScrollItem<MasterTableMappingResponseViewModel>(new MasterTableMappingResponseViewModel(x, NavigationContext))).OrderBy(x=>x.Entity.Description).ToList();
                    // The filtered list is returned as a single page that holds all of its items.
                    return new ScrollResult<List<BaseScrollItem<MasterTableMappingResponseViewModel>>>(items, 1, 1, items.Count, 1);

                }
               
            }

            return ScrollResult<List<BaseScrollItem<MasterTableMappingResponseViewModel>>>.EmptyResult();
        }
    }
}
