/*
 * A paged, auto-paging scroll collection of defects with open actions that stays empty until
 * RefreshCollection supplies a request. The base collection calls GetItems to load pages; GetItems
 * sends the stored request, wraps the response rows in view models and returns them together with
 * the response's page count, record count, page size and page number. An empty result comes back
 * when there is no request yet, when the call is cancelled, or when the response has no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectWithOpenActionsScrollCollectionViewModel : BaseScrollCollection<DefectOpenActionsResponseViewModel>
    {
        private DefectOpenActionsRequest _request;

        public DefectWithOpenActionsScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // AutoPage is set in the constructor so paging is on before any refresh runs.
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<DefectOpenActionsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_request != null)
            {
                DataServices.Shared.PagedResponse<List<DefectOpenActionsResponse>> response = null;
                // AddIsBusy is paired with the RemoveIsBusy in the finally block, so the busy
                // state is cleared even after a cancellation or an error.
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.SSDefectManagerAPI.GetDefectOpenActions(_request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Result != null)
                {
                    var data = response.Result.Select(x => new DefectOpenActionsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<DefectOpenActionsResponseViewModel>>(data, response.TotalPages, response.TotalRecords,
                        response.PageSize, response.PageNumber);
                }
            }

            // Reached when there is no request yet, when a cancelled call leaves the response
            // null, or when the response has no Result.
            return ScrollResult<List<DefectOpenActionsResponseViewModel>>.EmptyResult();
        }

        #region RefreshCollection
        public void RefreshCollection(DefectOpenActionsRequest request)
        {
            // A null request is ignored, so the previous request and the loaded items stay as they
            // were.
            if (request != null)
            {
                _request = request;
                this.Refresh();
            }
        }
        #endregion
    }
}
