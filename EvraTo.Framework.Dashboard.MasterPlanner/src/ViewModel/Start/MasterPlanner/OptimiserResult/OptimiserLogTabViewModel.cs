/*
 * Loads and shows the log entries of one optimiser request in a tab labelled "LOG". Refresh takes
 * the request id from the run detail it is given and swaps in a fresh collection. It then fetches
 * the logs for that id through the crewing data service under a new cancellation token and wraps
 * each record in a row view model. Cleanup releases the collection, and the parameterless
 * constructor only fills sample data for the designer.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class OptimiserLogTabViewModel : TabItemViewModel<OptimiserRunDetailViewModel>
    {
        // <Local variables>
        private string _requestId;
        private SpecialisedObservableCollection<CrewOptimiserRequestLogViewModel> _crewOptimiserLogsCollection;
        // </Local variables>

        public string RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                Set(() => this.RequestId, ref _requestId, value);
            }
        }

        public SpecialisedObservableCollection<CrewOptimiserRequestLogViewModel> CrewOptimiserLogsCollection
        {
            get
            {
                return _crewOptimiserLogsCollection;
            }
            set
            {
                Set(() => this.CrewOptimiserLogsCollection, ref _crewOptimiserLogsCollection, value);
            }
        }

        /// <summary>
        /// Passes the "LOG" header text and false to the tab base; the log collection stays null
        /// until the first Refresh.
        /// </summary>
        public OptimiserLogTabViewModel(INavigationContext navigationContext) : base(navigationContext, "LOG", false)
        {
        }

        /// <summary>
        /// Used by the designer: outside design mode it does nothing and the collection stays null,
        /// while in design mode it holds one sample log row.
        /// </summary>
        public OptimiserLogTabViewModel()
        {
            if (IsInDesignMode)
            {
                CrewOptimiserLogsCollection = new SpecialisedObservableCollection<CrewOptimiserRequestLogViewModel>();
                CrewOptimiserLogsCollection.Add(new CrewOptimiserRequestLogViewModel()
                {
                    LogId = "1",
                    LogDate = DateTime.Now,
                    Event = "Request Created",
                    EventDescription = "Optimiser Request Creation Successful",
                    OldStatusDescription = null,
                    NewStatusDescription = "Pending"
                });
            }
        }

        public override async void Refresh(OptimiserRunDetailViewModel parameter)
        {
            if (parameter != null)
            {
                // Writes the backing field directly, so the RequestId setter and its Set call are
                // not run here.
                _requestId = parameter.RequestId;
            }
            else
            {
                _requestId = null;
            }

            // A new, empty collection is assigned before loading, so rows from an earlier request
            // are not kept while the new ones are fetched.
            CrewOptimiserLogsCollection = new SpecialisedObservableCollection<CrewOptimiserRequestLogViewModel>();

            if (_requestId != null)
            {
                List<CrewOptimiserRequestLog> data = null;
                // The current token is released before the next one is created, and only the new
                // token is passed to the fetch below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // If the fetch is cancelled, the exception is swallowed, data stays null and
                    // the fresh collection is left empty.
                    data = await VMService.DataService.CrewingDataserviceAPI.GetCrewOptimiserRequestLogs(_requestId, token);
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();

                // Set Data
                if (data != null && data.Any())
                {
                    // Each log record becomes a row view model that shares this tab's navigation
                    // context; an empty result adds nothing.
                    CrewOptimiserLogsCollection.AddRange(data.Select(x => new CrewOptimiserRequestLogViewModel(x, NavigationContext)));
                }
            }
            else
            {
                CrewOptimiserLogsCollection.Clear();
            }
        }

        public override void Cleanup()
        {
            if (_crewOptimiserLogsCollection != null)
            {
                // Cleans up the row collection, then drops the reference before the base cleanup
                // runs.
                _crewOptimiserLogsCollection.Cleanup();
                _crewOptimiserLogsCollection = null;
            }
            base.Cleanup();
        }
    }
}
