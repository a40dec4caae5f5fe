/*
 * Loads the run-time history of one counter, picked by its component run-time id, into a scrolling
 * list of history rows. A caller creates the list with the id and then calls RefreshHistory, which
 * stores the all-records flag and asks the base collection to refresh. GetItems is the override
 * through which the base collection gets each page. It copies the base paging request into a
 * service request that carries the id, the flag and a record count, then calls the
 * planned-maintenance service. It wraps each returned row in a view model and selects the first
 * row if nothing is selected yet. In design mode the list is filled with sample rows.
 */
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Common;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CounterHistoryScrollCollectionViewModel : BaseScrollCollection<SearchCounterHistoryResponseViewModel>
    {
        /// <summary>
        /// The counter whose history is asked for. While this is null, empty or whitespace,
        /// GetItems returns an empty result and never calls the service.
        /// </summary>
        private string _componentRunTimeId;
        /// <summary>
        /// Sent as IsReturnAllRecords in every service request. It is set through RefreshHistory or
        /// through the IsReturnAllRecords property.
        /// </summary>
        private bool _isReturnAllRecords;
        /// <summary>
        /// Outside design mode this leaves the list empty and the id unset, so any fetch returns an
        /// empty result until an id is given.
        /// </summary>
        public CounterHistoryScrollCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            // Only the designer sees these rows: twelve entries, which are the same four records
            // repeated three times, each built with the design navigation context.
            if (IsInDesignMode)
            {
                AddRange(new List<SearchCounterHistoryResponseViewModel>
			    {
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 619, HistoryDate = new DateTime(2017,1,31), RunningHours = 579, RunTimeHistoryId = "Id1", TotalRunningHours = 25575},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 604, HistoryDate = new DateTime(2016,12,31), RunningHours = 630, RunTimeHistoryId = "Id2", TotalRunningHours = 24996},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 605, HistoryDate = new DateTime(2016,11,30), RunningHours = 675, RunTimeHistoryId = "Id3", TotalRunningHours = 24366},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 582, HistoryDate = new DateTime(2016,10,31), RunningHours = 584, RunTimeHistoryId = "Id4", TotalRunningHours = 23691},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 619, HistoryDate = new DateTime(2017,1,31), RunningHours = 579, RunTimeHistoryId = "Id1", TotalRunningHours = 25575},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 604, HistoryDate = new DateTime(2016,12,31), RunningHours = 630, RunTimeHistoryId = "Id2", TotalRunningHours = 24996},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 605, HistoryDate = new DateTime(2016,11,30), RunningHours = 675, RunTimeHistoryId = "Id3", TotalRunningHours = 24366},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 582, HistoryDate = new DateTime(2016,10,31), RunningHours = 584, RunTimeHistoryId = "Id4", TotalRunningHours = 23691},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 619, HistoryDate = new DateTime(2017,1,31), RunningHours = 579, RunTimeHistoryId = "Id1", TotalRunningHours = 25575},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 604, HistoryDate = new DateTime(2016,12,31), RunningHours = 630, RunTimeHistoryId = "Id2", TotalRunningHours = 24996},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 605, HistoryDate = new DateTime(2016,11,30), RunningHours = 675, RunTimeHistoryId = "Id3", TotalRunningHours = 24366},
				    new SearchCounterHistoryResponseViewModel(Services.Default.NavigationContext.DesignContext())
                        {ActualAverage = 582, HistoryDate = new DateTime(2016,10,31), RunningHours = 584, RunTimeHistoryId = "Id4", TotalRunningHours = 23691}
                });
            }
        }

        /// <summary>
        /// A list over the history of the given counter; nothing loads until it is refreshed.
        /// </summary>
        public CounterHistoryScrollCollectionViewModel(INavigationContext context, string componentRunTimeId)
            : this(context)
        {
            // Assigned to the field directly, so no property-changed notification is raised for
            // the id here.
            _componentRunTimeId = componentRunTimeId;
        }

        /// <summary>
        /// Reloads the history: every record when <paramref name="isReturnAllRecords"/> is set,
        /// otherwise the latest ones only.
        /// </summary>
        public void RefreshHistory(bool isReturnAllRecords)
        {
            // The flag has to be stored before Refresh, because GetItems reads the field when it
            // builds the request.
            _isReturnAllRecords = isReturnAllRecords;
            Refresh();
        }

        protected override async Task<ScrollResult<List<SearchCounterHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Any rows already shown are cleared before the fetch starts.
            if (Items != null && Items.Any())
                Items.Clear();

            // A blank id skips the service call and goes straight to the empty result at the end.
            if (!string.IsNullOrWhiteSpace(_componentRunTimeId))
            {
                PagedResponse<List<SearchCounterHistoryResponse>> result = null;
                // Every request carries a fixed record count of 50 together with the all-records
                // flag.
                SearchCounterHistoryRequest searchRequest = new SearchCounterHistoryRequest
                {
                    ComponentRunTimeId = _componentRunTimeId,
                    IsReturnAllRecords = _isReturnAllRecords,
                    RecordCount = 50
                };
                // The busy indicator raised here is lowered in the finally block, so it stays
                // balanced when the call succeeds, throws or is cancelled.
                AddIsBusy();
                try
                {
                    // Serializing the base paging request and reading it back as a
                    // CorePagedRequest copies every value whose JSON name matches, without listing
                    // the values one by one. The search criteria are then attached as
                    // RequestEntity.
                    CorePagedRequest<SearchCounterHistoryRequest> pagedRequest =
                        JsonConvert.DeserializeObject<CorePagedRequest<SearchCounterHistoryRequest>>(
                            JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = searchRequest;
                    result = await VMService.DataService.VesselPMSService.GetComponentRunTimeHistory(pagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves result null; any other exception passes out of the
                // method after the busy indicator is lowered. A null response or a null Result
                // list both end in the empty result.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new SearchCounterHistoryResponseViewModel(x, NavigationContext)).ToList();

                    // The first row is picked only when nothing is selected; an existing selection
                    // is left as it is. If the page is empty, SelectedItem stays null.
                    if (SelectedItem == null)
                    {
                        SelectedItem = data.FirstOrDefault();
                    }
                    // The paging figures are passed on exactly as the service response returns
                    // them.
                    return new ScrollResult<List<SearchCounterHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<SearchCounterHistoryResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Setting the id here raises a change notification, but it does not reload the list;
        /// RefreshHistory is what triggers a fetch.
        /// </summary>
        public string ComponentRunTimeId
        {
            get { return _componentRunTimeId; }
            set
            {
                _componentRunTimeId = value;
                RaisePropertyChanged(() => ComponentRunTimeId);
            }
        }

        /// <summary>
        /// Setting this raises a notification only. The new value reaches the service on the next
        /// fetch.
        /// </summary>
        public bool IsReturnAllRecords
        {
            get { return _isReturnAllRecords; }
            set
            {
                _isReturnAllRecords = value;
                RaisePropertyChanged(() => IsReturnAllRecords);
            }
        }
    }
}
