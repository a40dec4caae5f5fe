/*
 * View model for the related-jobs step when a work planning is added or viewed. Refresh takes the
 * shared work-planning object, works out from its status whether the step is read-only, loads the
 * jobs already mapped to it from the vessel PMS service into RelatedJobs, and decides whether the
 * report-work-done column is shown. ViewRelatedJobsCommand opens a selection dialog and passes
 * SetRelatedJobsForSave as its callback, which replaces RelatedJobs and writes the selection into
 * the shared entity. SetSave copies RelatedJobs into the entity only when the entity has no list
 * yet. Refresh must run before the command or SetSave, because both read SharedObject.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Contracts;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class WorkPlanningRelatedJobsViewModel : BaseViewModel
    {
        #region delegate
        public Action RaiseExternalChanges;
        #endregion

        #region Private Data Members

        /// <summary>
        /// Set only by the constructor and forwarded to the selection dialog as its ScheduleTaskId.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// The last selection returned by the dialog, including rows flagged IsDeleted; it is
        /// handed back to the dialog on the next open and is null until a non-empty selection
        /// arrives.
        /// </summary>
        private List<COWRelatedJobsDetailResponse> _mappedRelatedJobs;
        /// <summary>
        /// Starts as the constructor value; Refresh can recompute it only when that value was
        /// false.
        /// </summary>
        private bool _isInViewMode;
        private int _stepNumber;
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> _relatedJobs;
        private bool _showReportWorkDoneColumn;
        #endregion

        #region Public Data Members

        /// <summary>
        /// There is no setter, so every change writes the field and raises the notification by
        /// hand.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }

        public int StepNumber
        {
            get { return _stepNumber; }
        }

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        public bool ShowReportWorkDoneColumn
        {
            get { return _showReportWorkDoneColumn; }
            set { Set(() => ShowReportWorkDoneColumn, ref _showReportWorkDoneColumn, value); }
        }
        #endregion

        #region Relay Commands

        private RelayCommand _viewRelatedJobsCommand;


        public RelayCommand ViewRelatedJobsCommand
        {
            // Created once on first access; CanViewRelatedJobs returns true, so the command is
            // always enabled.
            get { return _viewRelatedJobsCommand ?? (_viewRelatedJobsCommand = new RelayCommand(ViewRelatedJobs, CanViewRelatedJobs)); }
        }
        #endregion

        #region Constrcutor
        /// <summary>
        /// IsInViewMode and StepNumber are read-only, so their change notifications are raised here
        /// after the fields are set.
        /// </summary>
        public WorkPlanningRelatedJobsViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber, string scheduleTaskId)
            : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            _scheduleTaskId = scheduleTaskId;
        } 
        #endregion

        #region Refresh Methods
        /// <summary>
        /// The parameter must not be null, because the load step reads PpwId, SourceId, VesselId
        /// and SourceHistoryId from it without a check.
        /// </summary>
        public async Task Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter; // to be received on screen creation
            // A screen opened in view mode never becomes editable. Otherwise, for example, an
            // empty status or New keeps it editable, while Completed switches it to view mode.
            if (!IsInViewMode)
            {
                //ViewMode stays false while the work planning has no status yet or is still being planned
                if (SharedObject != null && (string.IsNullOrWhiteSpace(SharedObject.StatusId)
                                                || SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.New)
                                                || SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.PlanningInProcess)))
                {
                    _isInViewMode = false;
                }
                else
                {
                    // in every other status the related jobs are only shown
                    _isInViewMode = true;
                }

                RaisePropertyChanged(() => IsInViewMode);
            }

            // The column flag is set only after the load has finished.
            await GetCOWMappedRelatedJobsDetailAsync();
            // True only for CounterApproved, Completed, CompletedWithDefferals and Deferred; a
            // null SharedObject gives false.
            ShowReportWorkDoneColumn = SharedObject != null && 
                (
                SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.CounterApproved) ||
                SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.Completed) ||
                SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.CompletedWithDefferals) ||
                SharedObject.StatusId == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.WorkPlanningStatus.Deferred));
        }
        #endregion

        #region Helper
        private async Task GetCOWMappedRelatedJobsDetailAsync()
        {
            // The collection is replaced before the request, so old rows disappear while loading,
            // and a cancelled request leaves the list empty.
            RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();

            List<COWRelatedJobsDetailResponse> response = null;
            COWRelatedJobsDetailRequest request = new COWRelatedJobsDetailRequest
            {
                PpwId = SharedObject.PpwId,
                PwoId = SharedObject.SourceId,
                VesselId = SharedObject.VesselId,
                PwhId = SharedObject.SourceHistoryId
            };

            // The token comes from the base view model; if the request is cancelled, response
            // stays null.
            var token = GetCurrentCancellationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even
            // when the call throws. Exceptions other than cancellation still propagate after that.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWMappedRelatedJobsDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Don't do anything. Just return    
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response leaves RelatedJobs as an empty collection.
            if (response != null && response.Any())
            {
                RelatedJobs.AddRange(response.Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Same flow as the mapped-jobs load, but the request has no PwhId and asks the service for
        /// jobs that can be mapped rather than those already mapped.
        /// </summary>
        private async Task GetCOWRelatedJobsForMappingAsync()
        {
            RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();

            List<COWRelatedJobsDetailResponse> response = null;
            COWRelatedJobsDetailRequest request = new COWRelatedJobsDetailRequest
            {
                PpwId = SharedObject.PpwId,
                PwoId = SharedObject.SourceId,
                VesselId = SharedObject.VesselId
            };

            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWRelatedJobsForMapping(request, token);
            }
            catch (OperationCanceledException)
            {
                //Don't do anything. Just return    
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                RelatedJobs.AddRange(response.Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)));
            }
        }

        #endregion

        #region  Relay Command Methods
        private bool CanViewRelatedJobs()
        {
            return true;
        }

        private void ViewRelatedJobs()
        {
            // SetRelatedJobsForSave is passed as a method group, so the dialog reports its
            // selection back into this instance.
            var parameter = new PMSNavigationParameter
            {
                SourceId = SharedObject.SourceId,
                WorkPlanningId = SharedObject.PpwId,
                VesselId = SharedObject.VesselId,
                ScheduleTaskId = _scheduleTaskId,
                RelatedJobsForSave = SetRelatedJobsForSave,
                MappedRelatedJobs = _mappedRelatedJobs
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSelectRelatedJobsDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// If the selection is null or empty, RelatedJobs and the entity stay as they were and only
        /// the stored mapping is set to null.
        /// </summary>
        private void SetRelatedJobsForSave(List<COWRelatedJobsDetailResponse> selectedRelatedJobs)
        {
            if (selectedRelatedJobs != null && selectedRelatedJobs.Any())
            {
                RelatedJobs = new SpecialisedObservableCollection<COWRelatedJobsDetailResponseViewModel>();
                // Rows flagged IsDeleted are left out of the displayed list, but the entity and
                // _mappedRelatedJobs below receive the full selection with those flags.
                RelatedJobs.AddRange(selectedRelatedJobs.Where(x => !x.IsDeleted).Select(x => new COWRelatedJobsDetailResponseViewModel(x, NavigationContext)));
                if (SharedObject != null && SharedObject.Entity != null)
                {
                    SharedObject.Entity.RelatedJobs = selectedRelatedJobs;
                }
                // A new list is built instead of keeping the caller's reference, so later changes
                // to the dialog's list do not reach this field.
                _mappedRelatedJobs = new List<COWRelatedJobsDetailResponse>();//clear the list
                _mappedRelatedJobs.AddRange(selectedRelatedJobs);
            }
            else
            {
                _mappedRelatedJobs = null;
            }
        }

        public void SetSave()
        {
            //transfer related jobs from viewmodel to entoty for saving
            if (RelatedJobs != null && RelatedJobs.Any())
            {
                // If the callback already gave the entity a list, that list is kept and nothing is
                // copied. For example, after a dialog selection, SetSave changes nothing. After
                // only a Refresh, the entity has no list, so the loaded rows are copied in.
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.RelatedJobs == null)//if sharedobject has no related jobs
                {
                    if (SharedObject != null && SharedObject.Entity != null)
                    {
                        SharedObject.Entity.RelatedJobs = new List<COWRelatedJobsDetailResponse>();
                        // Each row's Entity is the response object it was built from, so the saved
                        // list holds the underlying responses, not the view models.
                        SharedObject.Entity.RelatedJobs.AddRange(RelatedJobs.Select(x => x.Entity));
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The field is cleaned and nulled directly rather than through the RelatedJobs setter, so
        /// no change notification is raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_relatedJobs != null)
            {
                _relatedJobs.Cleanup();
                _relatedJobs = null;
            }
            base.Cleanup();
        }
    }
}
