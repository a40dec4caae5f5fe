/*
 * Loads new record history from the replication API one page at a time and turns each row into a
 * detail view model for a scrolling list. A caller stores a filter with SetFilters and then calls
 * Refresh. GetItems copies the paging request into a typed request, attaches the stored filter,
 * awaits the API and wraps the rows with the response's paging totals. Cancelled fetches and empty
 * pages both return an empty scroll result.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.NewRecordHistory
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using Newtonsoft.Json;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    /// <summary>
    ///     This Class contains the details related to the collection of New Record History data.
    /// </summary>
    public class NewRecordHistoryCollectionViewModel : BaseScrollCollection<NewRecordHistoryDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Filter attached to every fetch; stays null until SetFilters is called, so earlier
        /// fetches send no filter entity.
        /// </summary>
        private NewRecordHistoryRequest _newRecordHistorySearchFilter;

        #endregion

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public NewRecordHistoryCollectionViewModel
        (
            INavigationContext navigationContext) : base(navigationContext, false)
        {
            IsFilteringEnabled = true;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Refresh the source
        /// </summary>
        public override void Refresh()
        {
            AutoPage = true;
            // AutoPage is set first so the base refresh runs with it enabled.
            base.Refresh();
        }

        /// <summary>
        ///     Get items asynchronously
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<NewRecordHistoryDetailViewModel>>> GetItems
        (
            PagedRequest request,
            System.Threading.CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<NewRecordHistoryDetail>> newRecordHistory = null;

            // Cancellation is swallowed and leaves newRecordHistory null, so a cancelled fetch
            // falls through to the empty result below.
            try
            {
                // A JSON round trip copies the paging fields from the base request into the typed
                // request, matching them by property name.
                var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<NewRecordHistoryRequest>>(
                    JsonConvert.SerializeObject(request));
                // Set after the copy so that the stored filter replaces whatever the copy
                // produced.
                pagedRequest.RequestEntity = _newRecordHistorySearchFilter;

                newRecordHistory =
                    await VMService.DataService.ReplicationCoreAPI.GetNewRecordHistoryListPaged(pagedRequest, token);
            }
            catch (System.OperationCanceledException)
            {
            }

            // A null response, a null Result or zero rows all give an empty result rather than a
            // zero-item page.
            if (newRecordHistory == null || newRecordHistory.Result == null ||
                !newRecordHistory.Result.Any())
                return ScrollResult<List<NewRecordHistoryDetailViewModel>>.EmptyResult();

            var vms = newRecordHistory.Result.Select(x =>
                new NewRecordHistoryDetailViewModel(x, NavigationContext)).ToList();

            return new ScrollResult<List<NewRecordHistoryDetailViewModel>>(vms, newRecordHistory.TotalPages,
                newRecordHistory.TotalRecords, newRecordHistory.PageSize, newRecordHistory.PageNumber);
        }

        /// <summary>
        ///     This Method sets the filter
        /// </summary>
        /// <param name="EventLogSearchFilter"></param>
        public void SetFilters(NewRecordHistoryRequest EventLogSearchFilter)
        {
            // Only the reference is stored; it takes effect on the next fetch, so call Refresh
            // afterwards.
            _newRecordHistorySearchFilter = EventLogSearchFilter;
        }

        #endregion
    }
}
