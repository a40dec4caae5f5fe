/*
 * A dialog view model for finding job safety analysis jobs on one vessel and returning the ones
 * the user ticks. RefreshAsync reads the vessel id and the already-linked job ids from its
 * parameter, sets a two-month date range and loads the system areas for the filter. Search builds
 * a request from the filters, and the results are wrapped so already-linked jobs are disabled and
 * each tick re-checks MapCommand. Map broadcasts the ticked jobs through the messenger and closes
 * the dialog, and Cleanup releases the collections and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.LinkJsa
{
    public class LinkJsaDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        string _vesselId;
        /// <summary>
        /// Job ids already linked to the work order, taken from the "JobIdListKey" parameter;
        /// matching search results are shown disabled.
        /// </summary>
        List<string> _addedJsa;
        DateTime? _fromDate;
        DateTime? _toDate;
        string _jobName;
        SpecialisedObservableCollection<Lookup> _systemAreaList;
        Lookup _selectedSystemArea;
        SpecialisedObservableCollection<JsaJobDetailResponseViewModel> _jobs;
        #endregion

        #region Public Properties

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get { return _systemAreaList; }
            set { Set(() => SystemAreaList, ref _systemAreaList, value); }
        }

        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set { Set(() => SelectedSystemArea, ref _selectedSystemArea, value); }
        }

        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel> Jobs
        {
            get { return _jobs; }
            set { Set(() => Jobs, ref _jobs, value); }
        }

        RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        RelayCommand _mapCommand;

        public RelayCommand MapCommand
        {
            // CanMap is only re-queried when RaiseCommandChanges runs, which happens after each
            // search and on each job's OnSelected callback.
            get { return _mapCommand ?? (_mapCommand = new RelayCommand(Map, CanMap)); }
        }
        #endregion

        #region Constructors
        public LinkJsaDialogViewModel()
            : base("Link JSA", "Link JSA", (BaseIconViewModel)null)
        {
            // Design-time sample data only; at runtime the dialog stays empty until RefreshAsync
            // runs.
            if (IsInDesignMode)
            {
                JobName = "Validation";
                FromDate = DateTime.Now.AddMonths(-2);
                ToDate = DateTime.Now;
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(Common.Services.Default.NavigationContext.DesignContext());
                Jobs.Add(new JsaJobDetailResponseViewModel(new JsaJobDetailResponse
                {
                    EstimatedEndDate = DateTime.Now,
                    EstimatedStartDate = DateTime.Now.AddDays(-10),
                    ForeName = "Sample",
                    JobName = "Validation new job",
                    LastName = "Person",
                    RefNumber = 107
                }, Common.Services.Default.NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Public methods
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because GetSystemAreaList skips the service call when
            // _vesselId is blank.
            ExtractParameters(parameter);
            SetDefaultDates();
            await GetSystemAreaList();
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field so raising the change does not create the command as a side
            // effect.
            if (_mapCommand != null)
                MapCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion
        #region Private Methods

        private void SetDefaultDates()
        {
            // Opened on 15 March at 14:30, the range becomes 15 January 14:30 to 15 March 14:30;
            // GetJobRequest later drops the times.
            FromDate = DateTime.Now.AddMonths(-2);
            ToDate = DateTime.Now;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the previous vessel id and linked ids in place; a
            // missing key makes the indexer throw KeyNotFoundException.
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _vesselId = Convert.ToString(param["VesselId"]);
                    // Becomes null when the value is not a List<string>, in which case no result
                    // is disabled.
                    _addedJsa = param["JobIdListKey"] as List<string>;
                }

            }
        }

        private void Search()
        {
            // The task is not awaited, so the command returns at once while GetJobs runs.
            var searchTask = GetJobs();
        }

        private void Clear()
        {
            // Dates and the current results are left untouched.
            JobName = null;
            SelectedSystemArea = null;
        }

        private bool CanMap()
        {
            return _jobs!= null && _jobs.Any(job => job.IsSelected);
        }

        private void Map()
        {
            // Receivers registered for a List<JsaJobDetailResponseViewModel> under the same token
            // get a new list holding only the ticked jobs.
            Messenger.Default.Send(_jobs.Where(job => job.IsSelected).ToList(), "RescheduleWorkOrderLinkJSA");
            CloseAfterSave();
        }

        private async Task GetSystemAreaList()
        {
            // Cancels any pending request before a new token is created, so only the latest load
            // can finish.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            List<Lookup> systemAreaList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                    systemAreaList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(_vesselId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) 
            { 
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty, cancelled or skipped load keeps the previous SystemAreaList.
            if (systemAreaList != null && systemAreaList.Any())
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(NavigationContext, systemAreaList);
        }

        private async Task GetJobs()
        {
            AddIsBusy();
            List<JsaJobDetailResponse> jobs = null;
            var request = GetJobRequest();
            // The same token handling as GetSystemAreaList; a cancelled search swallows the
            // exception and leaves jobs null.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (request != null)
                    jobs = await VMService.DataService.VesselJSAService.GetJsaForRescheduleWorkOrder(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Any empty, cancelled or skipped search replaces the results with an empty
            // collection, which drops all ticks and disables Map.
            if (jobs != null && jobs.Any())
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext, jobs.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)
                {
                    IsEnabled = !ContainsInAddedJob(job.JobId),
                    OnSelected = RaiseCommandChanges
                }));
            else
                Jobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext);
            // Jobs was replaced, so MapCommand must be re-queried even if no tick callback fired.
            RaiseCommandChanges();
        }

        private bool ContainsInAddedJob(string jobId)
        {
            // Exact, case-sensitive string match; a null list means nothing is already linked.
            return _addedJsa != null && _addedJsa.Any(jsa => jsa == jobId);
        }

        /// <summary>
        /// Returns null without a vessel id, so GetJobs shows an empty result instead of calling
        /// the service.
        /// </summary>
        private JsaJobDetailRequest GetJobRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new JsaJobDetailRequest
                {
                    VesselId = _vesselId,
                    JobName = _jobName,
                    IsNotIncludeCancelledJsa = true
                };
                if (FromDate != null)
                    request.FromDate = FromDate.GetValueOrDefault().Date;
                if (ToDate != null)
                    request.ToDate = ToDate.GetValueOrDefault().Date;
                if (_selectedSystemArea != null)
                    request.JobTypeIdList = new List<string> { _selectedSystemArea.Identifier };
                return request;
            }
            return null;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Collections are cleaned up before being nulled; the command fields are nulled so the
        /// getters would build new commands if used again; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_jobs != null)
            {
                _jobs.Cleanup();
                _jobs = null;
            }

            if (_systemAreaList != null)
            {
                _systemAreaList.Cleanup();
                _systemAreaList = null;
            }

            if (_selectedSystemArea != null)
                _selectedSystemArea = null;

            if (_addedJsa != null)
            {
                _addedJsa.Clear();
                _addedJsa = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _mapCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
