/*
 * Shows the progress of one JSA job as an ordered list of steps built from the server's
 * status-tracker rows. Refresh clears the previous data, loads the raw rows for the job and vessel
 * ids taken from the entity, and turns each row into a Stats entry. It then adjusts the entries in
 * a fixed order: it marks the step after the last completed one as in progress, marks the last
 * entry cancelled, and finally overrides that with rejected when any row is rejected or deleted.
 * The raw rows are kept and handed to the possible-scenarios dialog along with the first row's
 * role.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DataServices.Shared.Enumerations.Vessel;
    using Framework.Common.Model.Marine.JSA;
    using Framework.Common.Module.ViewModel;
    using Framework.Common.ModuleNavigation.JobSafetyAnalysis;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;
    using Framework.JobSafetyAnalysis.ViewModel.Start.Data;
    using static Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
    using global::EvraTo.Contracts.Custom.JobSafetyAnalysis;
    using GalaSoft.MvvmLight.Command;
    using JsaJobDetailResponse = EvraTo.Contracts.Custom.JobSafetyAnalysis.JsaJobDetailResponse;

    public class JSAStatusTrackerViewModel : BaseDetailsViewModel<JsaJobDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Job id copied from the entity and sent to the service as JjdId.
        /// </summary>
        private string _jjdId;
        private string _vesselId;
        /// <summary>
        /// Raw tracker rows as returned by the service; null when nothing has been loaded or the
        /// load was cancelled.
        /// </summary>
        private List<JsaStatusTrackerResponse> _trackerList;
        private JsaJobDetailResponse _parameter;
        /// <summary>
        /// Display rows built from _trackerList, one Stats entry for each raw row and in the same
        /// order.
        /// </summary>
        private SpecialisedObservableCollection<Stats> _statusTrackerList;
        private RelayCommand _navigatePossibleScenariosCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<Stats> StatusTrackerList
        {
            get { return _statusTrackerList; }
            set { Set(() => StatusTrackerList, ref _statusTrackerList, value); }
        }

        /// <summary>
        /// Created lazily on first access and recreated after Cleanup drops it.
        /// </summary>
        public RelayCommand NavigatePossibleScenariosCommand => _navigatePossibleScenariosCommand ?? (_navigatePossibleScenariosCommand = new RelayCommand(NavigatePossibleScenarios));

        #endregion

        #region Constructor

        public JSAStatusTrackerViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The order matters: each marking step reads the entries that AddAllStatuses created, and
        /// MarkLastStatusForRejected runs last so that rejected overrides cancelled on the final
        /// entry.
        /// </summary>
        protected override async Task Refresh(JsaJobDetailResponse entity, CancellationToken token)
        {
            ExtractParameters(entity);
            CleanupStatusTrackerList();
            CleanupTrackerList();
            await GetJsaStatusTracker(token);
            InitialiseStatusTrackerList();
            AddAllStatuses();
            UpdateCurrentStatusOfCurrentProgress();
            MarkLastStatusAsCancelled();
            MarkLastStatusForRejected();
        }

        protected override void Reset()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the collection only when rows were loaded, so with no rows StatusTrackerList
        /// stays null and nothing is added.
        /// </summary>
        private void InitialiseStatusTrackerList()
        {
            if (_trackerList == null || _trackerList.Count < 1)
            {
                return;
            }

            if (_statusTrackerList == null)
            {
                StatusTrackerList = new SpecialisedObservableCollection<Stats>(NavigationContext);
            }
        }

        /// <summary>
        /// TrackerStatus and CurrentStatus start out equal: a completed row whose StatusId matches
        /// the Rejected key becomes Rejected, any other completed row becomes Complete, and an
        /// uncompleted row becomes TBD. A blank StatusId falls back to Pending for JsaStatus.
        /// </summary>
        private void AddAllStatuses()
        {
            if (_statusTrackerList != null && _trackerList != null && _trackerList.Any())
            {
                foreach (var item in _trackerList)
                {
                    _statusTrackerList.Add(new Stats(NavigationContext)
                    {
                        Status = item.StepNo.ToString(),
                        Description = item.StatusName,
                        TrackerStatus = item.IsCompleted ? item.StatusId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JSAStatus.Rejected) ? TrackerStatus.Rejected : TrackerStatus.Complete : TrackerStatus.TBD,
                        CurrentStatus = item.IsCompleted ? item.StatusId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JSAStatus.Rejected) ? TrackerStatus.Rejected : TrackerStatus.Complete : TrackerStatus.TBD,
                        JsaStatus = !string.IsNullOrWhiteSpace(item.StatusId) ? DataServices.Shared.Enumerations.EnumsHelper.GetEnumById<JSAStatus>(item.StatusId) : JSAStatus.Pending,
                        ResponsiblePerson = item.UpdatedBy,
                        ResponsibleRole = item.RoleName,
                        StatusDate = item.UpdatedOn,
                        IsReopened = item.IsReopened,
                        ReopenedDate = item.ReopenedDate,
                        ReopenRoleId = item.ReopenRoleId,
                        ReopenRoleName = item.ReopenRoleName,
                        ReopenUpdateBy = item.ReopenUpdateBy,
                        ReopenUpdateById = item.ReopenUpdateById,
                        AuditLogComment = item.AuditLogComment
                    });
                }
            }
        }

        /// <summary>
        /// Only CurrentStatus changes here, not TrackerStatus. For example, with entries Complete,
        /// Complete, TBD, TBD, the last completed entry is at index 1, so index 2 becomes
        /// InProgress. Nothing changes when no entry is Complete or when the last Complete entry is
        /// the final one.
        /// </summary>
        private void UpdateCurrentStatusOfCurrentProgress()
        {
            if (_statusTrackerList == null)
            {
                return;
            }

            var lastCompleted = _statusTrackerList.LastOrDefault(s => s.CurrentStatus == TrackerStatus.Complete);
            var lastCompletedIndex = _statusTrackerList.IndexOf(lastCompleted);

            if (lastCompletedIndex >= 0 && lastCompletedIndex < _statusTrackerList.Count() - 1)
            {
                _statusTrackerList[lastCompletedIndex + 1].CurrentStatus = TrackerStatus.InProgress;
            }
        }

        /// <summary>
        /// Runs whenever there are entries, regardless of their states, and sets only TrackerStatus
        /// of the final entry.
        /// </summary>
        private void MarkLastStatusAsCancelled()
        {
            if (_statusTrackerList != null && _statusTrackerList.Any())
            {
                _statusTrackerList.LastOrDefault().TrackerStatus = TrackerStatus.Cancelled;
            }
        }

        /// <summary>
        /// Checks the raw rows, not the display entries, so a Deleted row also triggers this even
        /// though AddAllStatuses has no Deleted state.
        /// </summary>
        private void MarkLastStatusForRejected()
        {
            if (_trackerList != null && _trackerList.Any(t => t.StatusId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JSAStatus.Rejected) || t.StatusId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JSAStatus.Deleted)))
            {
                if (_statusTrackerList != null && _statusTrackerList.Any())
                {
                    _statusTrackerList.LastOrDefault().TrackerStatus = TrackerStatus.Rejected;
                }
            }
        }

        /// <summary>
        /// The busy counter is always released in finally. A cancelled call is swallowed and leaves
        /// _trackerList null, so the later Refresh steps build nothing.
        /// </summary>
        private async Task GetJsaStatusTracker(CancellationToken token)
        {
            AddIsBusy();
            var request = GetJsaStatusTrackerRequest();

            try
            {
                // A null request means a job id or vessel id is missing, so no call is made.
                if (request != null)
                {
                    _trackerList = await VMService.DataService.SSMarineAPI.GetJsaStatusTracker(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// When the entity is null, the ids from the previous refresh stay in place.
        /// </summary>
        private void ExtractParameters(JsaJobDetailResponse parameter)
        {
            _parameter = parameter;

            if (parameter != null)
            {
                _jjdId = parameter.JobId;
                _vesselId = parameter.VesselId;
            }
        }

        private JsaStatusTrackerRequest GetJsaStatusTrackerRequest()
        {
            if (!string.IsNullOrWhiteSpace(_jjdId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                return new JsaStatusTrackerRequest
                {
                    JjdId = _jjdId,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        private void NavigatePossibleScenarios()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToPossibleScenariosDialog(NavigationContext, new JSANavigationParameter
            {
                ParentId = ID,
                RoleId = GetStartingRoleId(),
                TrackerList = _trackerList,
                JobId = _jjdId
            });
        }

        /// <summary>
        /// The role of the first tracker row, or null when no rows are loaded.
        /// </summary>
        private string GetStartingRoleId()
        {
            if (_trackerList != null && _trackerList.Any())
            {
                return _trackerList.FirstOrDefault().RoleId;
            }

            return null;
        }

        /// <summary>
        /// Sets the field directly, with no change notification; a new instance is published
        /// through the property in InitialiseStatusTrackerList.
        /// </summary>
        private void CleanupStatusTrackerList()
        {
            if (_statusTrackerList != null)
            {
                _statusTrackerList.Cleanup();
                _statusTrackerList = null;
            }
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            CleanupStatusTrackerList();
            CleanupTrackerList();
            _navigatePossibleScenariosCommand = null;
            base.Cleanup();
        }

        private void CleanupTrackerList()
        {
            if (_trackerList != null)
            {
                _trackerList.Clear();
                _trackerList = null;
            }
        }

        #endregion
    }
}
