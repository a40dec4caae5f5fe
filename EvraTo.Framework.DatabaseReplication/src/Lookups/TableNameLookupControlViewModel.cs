/*
 * Looks up replication tables by search text for a selection control. GetItems calls the
 * replication API with the text and turns each returned table into a TableDetailViewModel; the
 * selection action given to the constructor is only passed on to the base lookup.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Lookups
{
    public class TableNameLookupControlViewModel : BaseLookupViewModel<TableDetailViewModel >
    {
        public  TableNameLookupControlViewModel(INavigationContext context, Action<TableDetailViewModel> selectionAction)
            :base(context, selectionAction, false)
        {

        }
        protected override async Task<ScrollResult<List<TableDetailViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
           
            
                // A null, empty or whitespace search skips the API call and returns the empty
                // result, so the list stays empty until text is entered.
                if (!string.IsNullOrWhiteSpace(searchText))
                {
                AddIsBusy();
                List < EvraTo.Contracts.Custom.Replication.TableDetail > items=null;
                    try
                    {
                       items= await VMService.DataService.ReplicationCoreAPI.GetTableList(searchText, token);
                    }
                    catch (OperationCanceledException) {
                    // On cancellation no items are returned; RemoveIsBusy runs once below.
                    }
                RemoveIsBusy();
                // Items stays null when the call was cancelled, which also leads to the empty
                // result.
                if (items != null)
                    {
                        // The whole match list is reported as a single page: with 7 matches,
                        // TotalRecords is 7 and TotalPages is 1, while PageNumber keeps its
                        // default because it is never set.
                        var data = new PagedResponse<List<TableDetailViewModel>>
                        {
                            Result = items.Select(x => new TableDetailViewModel(x, NavigationContext)).ToList(),
                            TotalPages = 1,
                            TotalRecords = items.Count,
                            PageSize = 1
                        };
                        return new ScrollResult<List<TableDetailViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }                
                }
                return ScrollResult<List<TableDetailViewModel>>.EmptyResult(); 
        }
    }
}
