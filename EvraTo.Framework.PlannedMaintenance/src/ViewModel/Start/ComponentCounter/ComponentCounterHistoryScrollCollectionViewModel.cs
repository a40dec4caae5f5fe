/*
 * Loads the paged running-hour history of one component counter and works out, once the rows are
 * in, whether any row has fuel-type records and which row is the latest meter reset. GetItems is
 * the paging source the base scroll collection calls. It sends the stored component run-time id
 * and the return-all flag to the PMS data service and wraps each returned record in a row view
 * model. RefreshHistory sets that flag before reloading. OnAllDataLoaded runs after loading to
 * pick a default selection, build the reset message and disable every row dated on or before the
 * last reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class ComponentCounterHistoryScrollCollectionViewModel : BaseScrollCollection<SearchCounterHistoryResponseViewModel>
    {
        /// <summary>
        /// Set only by the runtime constructor; when it is null or blank, GetItems returns an empty
        /// page without calling the service.
        /// </summary>
        string _componentRunTimeId;
        /// <summary>
        /// Copied into each history request and changed only through RefreshHistory, so a new value
        /// applies from the next load onward.
        /// </summary>
        bool _isReturnAllRecords;
        /// <summary>
        /// Raw service entity of the newest row that has a meter condition id, found by
        /// OnAllDataLoaded; exposed read-only, so its change notice is raised by hand.
        /// </summary>
        SearchCounterHistoryResponse _lastMeterResetRecord;
        public SearchCounterHistoryResponse LastMeterResetRecord
        {
            get
            {
                return _lastMeterResetRecord;
            }
        }

        string _lastMeterResetMessage;
        public string LastMeterResetMessage
        {
            get
            {
                return _lastMeterResetMessage;
            }
            set
            {
                Set(() => LastMeterResetMessage, ref _lastMeterResetMessage, value);
            }
        }

        /// <summary>
        /// Recomputed by OnAllDataLoaded whenever there are rows: true when at least one row has a
        /// non-empty fuel-type history list.
        /// </summary>
        bool _isFuelHistoryPresent;
        public bool IsFuelHistoryPresent
        {
            get
            {
                return _isFuelHistoryPresent;
            }
        }

        /// <summary>
        /// AutoPage lets the base collection fetch further pages on its own, and the id fixes which
        /// component's history this instance loads.
        /// </summary>
        public ComponentCounterHistoryScrollCollectionViewModel(INavigationContext context, string componentRunTimeId) : base(context)
        {
            AutoPage = true;
            _componentRunTimeId = componentRunTimeId;
        }

        /// <summary>
        /// Designer form using a design navigation context; only in design mode does it fill the
        /// list with fixed sample rows. It sets no run-time id, so GetItems would return an empty
        /// page.
        /// </summary>
        public ComponentCounterHistoryScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AddRange(new List<SearchCounterHistoryResponseViewModel>()
                {
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=619,
                        HistoryDate = new DateTime(2017,1,31),
                        RunningHours=579,
                        RunTimeHistoryId = "Id1",
                        TotalRunningHours=25575
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=604,
                        HistoryDate = new DateTime(2016,12,31),
                        RunningHours=630,
                        RunTimeHistoryId = "Id2",
                        TotalRunningHours=24996
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=605,
                        HistoryDate = new DateTime(2016,11,30),
                        RunningHours=675,
                        RunTimeHistoryId = "Id3",
                        TotalRunningHours=24366
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=582,
                        HistoryDate = new DateTime(2016,10,31),
                        RunningHours=584,
                        RunTimeHistoryId = "Id4",
                        TotalRunningHours=23691
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=619,
                        HistoryDate = new DateTime(2017,1,31),
                        RunningHours=579,
                        RunTimeHistoryId = "Id1",
                        TotalRunningHours=25575
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=604,
                        HistoryDate = new DateTime(2016,12,31),
                        RunningHours=630,
                        RunTimeHistoryId = "Id2",
                        TotalRunningHours=24996
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=605,
                        HistoryDate = new DateTime(2016,11,30),
                        RunningHours=675,
                        RunTimeHistoryId = "Id3",
                        TotalRunningHours=24366
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=582,
                        HistoryDate = new DateTime(2016,10,31),
                        RunningHours=584,
                        RunTimeHistoryId = "Id4",
                        TotalRunningHours=23691
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=619,
                        HistoryDate = new DateTime(2017,1,31),
                        RunningHours=579,
                        RunTimeHistoryId = "Id1",
                        TotalRunningHours=25575
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=604,
                        HistoryDate = new DateTime(2016,12,31),
                        RunningHours=630,
                        RunTimeHistoryId = "Id2",
                        TotalRunningHours=24996
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=605,
                        HistoryDate = new DateTime(2016,11,30),
                        RunningHours=675,
                        RunTimeHistoryId = "Id3",
                        TotalRunningHours=24366
                    },
                    new SearchCounterHistoryResponseViewModel(NavigationContext.DesignContext())
                    {
                        ActualAverage=582,
                        HistoryDate = new DateTime(2016,10,31),
                        RunningHours=584,
                        RunTimeHistoryId = "Id4",
                        TotalRunningHours=23691
                    },
                });
            }
        }

        /// <summary>
        /// The flag is stored before Refresh so the reload's GetItems sends it; for example,
        /// RefreshHistory(true) makes the next request carry IsReturnAllRecords = true.
        /// </summary>
        public void RefreshHistory(bool isReturnAllRecords)
        {
            _isReturnAllRecords = isReturnAllRecords;
            Refresh();
        }

        /// <summary>
        /// Expects Items to hold the loaded rows. With no rows it changes nothing, leaving the fuel
        /// flag, reset record and message as they were.
        /// </summary>
        public void OnAllDataLoaded()
        {
            if (Items != null && Items.Any())
            {
                SearchCounterHistoryResponseViewModel tempSearchCounterHistoryResponse;

                _isFuelHistoryPresent = Items.Any(x => x.FuelTypeHistoryRecords != null && x.FuelTypeHistoryRecords.Any());

                RaisePropertyChanged(() => IsFuelHistoryPresent);

                // An existing selection is kept across reloads; only an empty selection falls back
                // to the first row.
                if (SelectedItem == null)
                {
                    SelectedItem = Items.FirstOrDefault();
                }

                if (Items.Any(y => !string.IsNullOrWhiteSpace(y.MeterConditionId)))
                {
                    // Rows are sorted newest first so the first one with a condition id is the
                    // latest reset; for example, condition ids on 31 Oct 2016 and 30 Nov 2016 give
                    // 30 Nov 2016.
                    tempSearchCounterHistoryResponse = Items.OrderByDescending(x => x.HistoryDate).FirstOrDefault(y => !string.IsNullOrWhiteSpace(y.MeterConditionId));
                    _lastMeterResetRecord = tempSearchCounterHistoryResponse.Entity;
                    RaisePropertyChanged(() => LastMeterResetRecord);

                }

                if (_lastMeterResetRecord != null)
                {
                    // The message shows the reset date in day, short month and year form, such as
                    // 31 Dec 2016.
                    LastMeterResetMessage = string.Format("The counter meter is last calibrated/reset on {0}. The readings on or before this date cannot be updated.", _lastMeterResetRecord.HistoryDate.Value.ToString("dd MMM yyyy"));

                    // Rows dated strictly after the reset stay selectable. A reset on 31 Dec 2016
                    // leaves 31 Jan 2017 enabled and disables 31 Dec 2016 and 30 Nov 2016. A
                    // nullable date comparison is false when either side is null, so a row with no
                    // history date is disabled.
                    Items.ToList().ForEach(x =>
                    {
                        x.SetIsEnabledForSelection(x.HistoryDate > _lastMeterResetRecord.HistoryDate);
                    });
                }
                else
                {
                    // Without a reset record, every row is selectable.
                    Items.ToList().ForEach(x => x.SetIsEnabledForSelection(true));
                }
            }
        }


        /// <summary>
        /// Paging source called by the base collection with its page request; the token is
        /// forwarded to the service call.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchCounterHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_componentRunTimeId))
            {
                PagedResponse<List<SearchCounterHistoryResponse>> result = null;

                SearchCounterHistoryRequest searchRequest = new SearchCounterHistoryRequest();
                searchRequest.ComponentRunTimeId = _componentRunTimeId;
                searchRequest.IsReturnAllRecords = _isReturnAllRecords;
                // RecordCount is set on the search entity, separately from the paging fields
                // copied from the base request.
                searchRequest.RecordCount = 50;

                // The busy count is raised before the call and lowered in finally, so it is
                // released on success, on cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    // Round-trips the base request through JSON to copy its paging fields by name
                    // into the typed request, then attaches the search entity.
                    var pagedRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<Framework.Common.Model.Common.CorePagedRequest<SearchCounterHistoryRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                    pagedRequest.RequestEntity = searchRequest;
                    // A cancelled call is swallowed and leaves result null, so the method falls
                    // through to an empty page; other exceptions propagate after the finally block
                    // runs.
                    result = await VMService.DataService.VesselPMSService.GetComponentRunTimeHistory(pagedRequest, token);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A response with a null Result counts as no response; the paging totals from the
                // service pass through unchanged.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new SearchCounterHistoryResponseViewModel(x, NavigationContext)).ToList();

                    return new ScrollResult<List<SearchCounterHistoryResponseViewModel>>(data,
                                                    result.TotalPages,
                                                    result.TotalRecords,
                                                    result.PageSize,
                                                    result.PageNumber);
                }

            }

            // Reached for a blank run-time id, a cancelled call or a missing result.
            return ScrollResult<List<SearchCounterHistoryResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Cleanup()
        {            
            base.Cleanup();
        }
    }
}
