/*
 * Backs a running-process search screen. A keyword, a processed text and a record count are passed
 * to a ProcessRunningResponseCollection through SetFilters and then Refresh when the search
 * command runs. Each filter property change re-evaluates whether that command can run. The
 * collection is created in Initialise, or in the constructor with sample filters in design mode,
 * and released in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.RunningProcessTrace
{
    public class RunningProcessTraceViewModel : BaseNavigationViewModel
    {
        public string Keyword
        {
            get => _keyword;
            set
            {
                if (Set(() => Keyword, ref _keyword, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string Processed
        {
            get => _processed;
            set
            {
                if (Set(() => Processed, ref _processed, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Null is not kept. After the change is raised for null, the field is set to 1, so
        /// clearing the value leaves the getter returning 1. The field also starts at 1.
        /// </summary>
        public int? FetchRecordsNumber
        {
            get => _fetchRecordsNumber;
            set
            {
                if (Set(() => FetchRecordsNumber, ref _fetchRecordsNumber, value))
                {
                    if (!_fetchRecordsNumber.HasValue)
                    {
                        _fetchRecordsNumber = 1;
                    }
                    RaiseCommandChanges();
                }
            }
        }
        public ProcessRunningResponseCollection ProcessRunningList
        {
            get => _processRunningList;
            set => Set(() => ProcessRunningList, ref _processRunningList, value);
        }

        public RelayCommand SearchRunningProcessCommand => _searchRunningProcessCommand ?? (_searchRunningProcessCommand = new RelayCommand(SearchRunningProcess, CanSearchRunningProcess));

        private string _keyword;
        private string _processed;
        private int? _fetchRecordsNumber = 1;
        private ProcessRunningResponseCollection _processRunningList;
        private RelayCommand _searchRunningProcessCommand;

        public RunningProcessTraceViewModel() : base("Running Processes", "Running Processes", new ResourceIcon("HistoryGeometry"))
        {
            // Design mode writes the fields directly, which bypasses the setters and their command
            // refresh, then loads a sample list.
            if (IsInDesignMode)
            {
                _keyword = "Affectedsite";
                _processed = "Update";
                ProcessRunningList = new ProcessRunningResponseCollection(NavigationContext);
                ProcessRunningList.SetFilters(_keyword,_processed,FetchRecordsNumber);
                ProcessRunningList.Refresh();

            }
        }

     

        /// <summary>
        /// Search is allowed when either text is non-blank or the count is positive. Since the
        /// count starts at 1 and null becomes 1, the command is disabled only when both texts are
        /// blank and the count is zero or negative. For example, Keyword "", Processed " " and
        /// count 0 give false.
        /// </summary>
        private bool CanSearchRunningProcess()
        {
            return (!string.IsNullOrWhiteSpace(Processed) || !string.IsNullOrWhiteSpace(Keyword)) || (FetchRecordsNumber.HasValue && FetchRecordsNumber>0);
        }

        /// <summary>
        /// Uses the collection built in Initialise: the filters are stored first, then Refresh
        /// reloads with them.
        /// </summary>
        private void SearchRunningProcess()
        {
            ProcessRunningList.SetFilters(Keyword, Processed, FetchRecordsNumber);
            ProcessRunningList.Refresh();

        }



        public override void RaiseCommandChanges()
        {
            SearchRunningProcessCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            ProcessRunningList = new ProcessRunningResponseCollection(NavigationContext);
        }

        public override void Cleanup()
        {
            if (ProcessRunningList != null)
            {
                ProcessRunningList.Cleanup();
                ProcessRunningList = null;
            }

            // Dropping the command means the next access to the property creates a fresh one.
            _searchRunningProcessCommand = null;

            base.Cleanup();
        }
    }
}
