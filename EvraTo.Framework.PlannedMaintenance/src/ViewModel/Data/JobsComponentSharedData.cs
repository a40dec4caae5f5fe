/*
 * Holds the jobs chosen for component mapping on one vessel, turns job search results into
 * editable mapping rows, and offers commands that act on the currently selected row.
 * AddSelectedJobs replaces the rows, and setting SelectedJob re-evaluates which commands are
 * enabled. A messenger registration keyed by this instance's ID takes component lists and hands
 * them to the selected row; the same ID is passed as ParentId when the map dialog opens. The copy
 * commands push one field from the selected row to every other row after the user confirms.
 * GetJobsForSave and SaveAsync collect the rows' entities into one request, and Cleanup removes
 * the messenger registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class JobsComponentSharedData : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Vessel id stamped onto every row built by TransformJobToComponentMapping; only the
        /// two-argument constructor sets it, so the design-time instance leaves it null.
        /// </summary>
        private string _vesselId;
        private SelectedJobsEditableCollection _selectedJobs;
        /// <summary>
        /// The row that the map, unmap and copy commands work on.
        /// </summary>
        private JobComponentMappingDetailViewModel _selectedJob;        
        #endregion

        #region Initialisation
        /// <summary>
        /// Each command is created on first access by its getter; while a field is still null,
        /// RaiseCommandChanges skips it.
        /// </summary>
        private RelayCommand _mapComponentsCommand;
        private RelayCommand _unmapComponentsCommand;
        private RelayCommand _copyLastCompletedDateCommand;
        private RelayCommand _copyDepartmentCommand;
        private RelayCommand _copyRankCommand;
        private RelayCommand _copyCriticalityCommand;
        #endregion
        #region Properties
        public SelectedJobsEditableCollection SelectedJobs
        {
            get => _selectedJobs;
            set => Set(() => SelectedJobs, ref _selectedJobs, value);
        }

        public JobComponentMappingDetailViewModel SelectedJob
        {
            get => _selectedJob;
            set
            {
                // Set returns false when the value is unchanged, so selecting the same row again
                // does not re-raise CanExecute.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    OnSelectedJobChanged();
                }
            }
        }

        /// <summary>
        /// Each command pairs an action with a guard; most guards only test for a selected row, so
        /// those commands turn on and off together when SelectedJob changes.
        /// </summary>
        public RelayCommand MapComponentsCommand =>
            _mapComponentsCommand ?? (_mapComponentsCommand = new RelayCommand(MapComponents, CanMapComponents));
        public RelayCommand UnmapComponentsCommand =>
            _unmapComponentsCommand ?? (_unmapComponentsCommand = new RelayCommand(UnmapComponents, CanUnmapComponents));

        public RelayCommand CopyLastCompletedDateCommand =>
            _copyLastCompletedDateCommand ?? (_copyLastCompletedDateCommand = new RelayCommand(CopyLastCompletedDate, CanCopyLastCompletedDate));

        public RelayCommand CopyDepartmentCommand =>
            _copyDepartmentCommand ?? (_copyDepartmentCommand = new RelayCommand(CopyDepartment, CanCopyDepartment));

        public RelayCommand CopyRankCommand =>
            _copyRankCommand ?? (_copyRankCommand = new RelayCommand(CopyRank, CanCopyRank));

        public RelayCommand CopyCriticalityCommand =>
            _copyCriticalityCommand ?? (_copyCriticalityCommand = new RelayCommand(CopyCriticality, CanCopyCriticality));
        #endregion
        #region Constructor
        public JobsComponentSharedData(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            // The token ID limits delivery to lists sent with this instance's ID; Cleanup
            // unregisters with the same type, token and handler.
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
        }
        /// <summary>
        /// Parameterless constructor for the designer; in design mode it adds one sample row,
        /// otherwise SelectedJobs stays null until AddSelectedJobs runs.
        /// </summary>
        public JobsComponentSharedData(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if(IsInDesignMode)
            {
                SelectedJobs = new SelectedJobsEditableCollection();
                SelectedJobs.Add(new JobComponentMappingDetailViewModel(new JobComponentMappingDetail
                {
                    Criticality = true,
                    JobName = "Adjust rudders",
                    JobIntervalTypeName = "Calendar Based",
                }, NavigationContext));
            }
        }
        #endregion

        #region Validation
        public override bool Validate()
        {
            bool isValid = true;
            if(_selectedJobs != null && _selectedJobs.Any())
            {
                // j.Validate() comes before isValid so every row is still validated after one
                // fails, letting each row report its own errors; rows returning false then true
                // give isValid false, with both rows checked.
                _selectedJobs.ToList().ForEach(j => isValid = j.Validate() && isValid);
            }            
            // Rows are validated before the base check runs; the result is false if either fails.
            return base.Validate() && isValid;
        }
        #endregion
        #region Events

        private void AddComponents(List<SearchJobMapComponentResponseViewModel> newComponents)
        {
            // Components that arrive with no selected row are dropped; commands are refreshed
            // either way, since Unmap depends on the selected row's mapped count.
            if(_selectedJob is not null)
            {
                _selectedJob.MapComponents(newComponents);
            }
            RaiseCommandChanges();
        }

        private void OnSelectedJobChanged()
        {
            RaiseCommandChanges();
        }
        #endregion
        #region Jobs Actions
        private void InitialiseSelectedJobs()
        {
            if(_selectedJobs is null)
            {
                // Goes through the property setter so bindings are notified of the new collection.
                SelectedJobs = new SelectedJobsEditableCollection(NavigationContext);
            }
        }

        public void AddSelectedJobs(List<SearchJobResponse> selectedJobs)
        {
            InitialiseSelectedJobs();
            // Existing rows are cleaned up and removed first, so each call replaces the rows
            // instead of appending; a null or empty list leaves the collection empty.
            ClearSelectedJobs();
            if (selectedJobs is not null && selectedJobs.Any() && _selectedJobs is not null)
            {
                // A null entry in the list adds a null row, because TransformJobToComponentMapping
                // returns null for it.
                selectedJobs.ForEach(j => _selectedJobs.Add(TransformJobToComponentMapping(j)));
            }
        }

        private JobComponentMappingDetailViewModel TransformJobToComponentMapping(SearchJobResponse job)
        {
            JobComponentMappingDetailViewModel newJob = null;
            if(job is not null)
            {
                // Copies the search-result fields into a new detail entity; the vessel id comes
                // from this instance, while VesselName is taken from the job just below.
                newJob = new JobComponentMappingDetailViewModel(new JobComponentMappingDetail
                {
                    Criticality = job.IsCritical,
                    IsJsaPermit = job.JsaPermit,
                    IsJsaRequired = job.JsaRequired,
                    JobIntervalTypeId = job.JobIntervalTypeId,
                    JobIntervalTypeName = job.JobIntervalType,
                    JobName = job.JobName,
                    JobTypeName = job.JobType,
                    PjbId = job.JobId,
                    VesselId = _vesselId,
                    PjcId = job.JobClassId,
                    PgrId = job.SystemAreaId,
                    ScheduleBasedOnId = job.ScheduleBasedOnId,
                }, NavigationContext);

                newJob.VesselName = job.VesselName;                

                // Counter fields arrive as text; ConvertToValue turns blank, non-numeric or
                // non-positive text into null, so "12" gives 12 while "0" and "abc" give null.
                int? calendarInterval = ConvertToValue(job.CalendarBasedCounter);
                int? calendarToRangevalue = ConvertToValue(job.CalendarToRangeValue);
                int? runningHrsInterval = ConvertToValue(job.RunningHoursCounter);
                int? runningHrsToRangevalue = ConvertToValue(job.RunningHrsToRangeValue);
                int? eventsInterval = ConvertToValue(job.EventCounter);
                int? revolutionsInterval = ConvertToValue(job.RevolutionCounter);

                newJob.SetIntervals(calendarInterval, calendarToRangevalue, runningHrsInterval, runningHrsToRangevalue, eventsInterval, revolutionsInterval, job.CalenderType);
                // A null IsCritical is treated as No.
                newJob.CriticalityId = job.IsCritical.HasValue && job.IsCritical.Value ? EnumsHelper.GetKeyValue(YesNo.Yes) : EnumsHelper.GetKeyValue(YesNo.No);
            }
            return newJob;
        }

        /// <summary>
        /// TryParse also fails on values beyond int range, so "99999999999" gives null, as does
        /// "-3" through the positive check.
        /// </summary>
        private int? ConvertToValue(string source)
        {
            int parsedValue = 0;
            if(!string.IsNullOrWhiteSpace(source) && int.TryParse(source, out parsedValue) && parsedValue > 0)
            {
                return parsedValue;
            }
            return null;
        }

        private void ClearSelectedJobs()
        {
            if(_selectedJobs != null && _selectedJobs.Any())
            {
                // CleanupItems runs while the rows are still in the collection, before Clear
                // empties it.
                _selectedJobs.CleanupItems();
                _selectedJobs.Clear();
            }
        }
        #endregion

        #region Commands
        private void RaiseCommandChanges()
        {
            if (_mapComponentsCommand is not null)
            {
                _mapComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_unmapComponentsCommand is not null)
            {
                _unmapComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_copyCriticalityCommand is not null)
            {
                _copyCriticalityCommand.RaiseCanExecuteChanged();
            }
            if (_copyDepartmentCommand is not null)
            {
                _copyDepartmentCommand.RaiseCanExecuteChanged();
            }
            if (_copyLastCompletedDateCommand is not null)
            {
                _copyLastCompletedDateCommand.RaiseCanExecuteChanged();
            }
            if (_copyRankCommand is not null)
            {
                _copyRankCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanMapComponents()
        {
            return _selectedJob is not null;
        }

        private void MapComponents()
        {
            // The returned task is discarded, so the command returns at once while the fetch and
            // the dialog run asynchronously.
            _ = MapComponentsAsync();
        }

        private async Task MapComponentsAsync()
        {
            // A row without a PjbId cannot be looked up, so the method returns before the busy
            // indicator is raised.
            if (_selectedJob is null || string.IsNullOrWhiteSpace(_selectedJob.PjbId))
            {
                return;
            }

            AddIsBusy();
            // The previous token is released and a new one is created for this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            JobIntervalDetail mapComponentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedJob.PjbId))
                {
                    mapComponentDetail = await VMService.DataService.VesselPMSService.GetJobIntervalsAndComponentIds(_selectedJob.PjbId, token);
                }
            }
            catch (OperationCanceledException) { }

            finally
            {
                // Busy is removed on every path; a cancelled call leaves mapComponentDetail null,
                // so neither the dialog nor the alert appears.
                RemoveIsBusy();
            }
            if(mapComponentDetail is not null && mapComponentDetail.JobIntervalValue is not null)
            {
                // Calendar intervals take precedence: if any non-deleted calendar interval exists,
                // the counter flags stay false, so intervals of calendar and running hours give
                // isCalendarBased true and the rest false.
                List<JobIntervalValue> data = mapComponentDetail.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).ToList();
                bool isCalendarBased = data is not null && data.Any(x => x.IsCalendarBased) ? true : false;
                bool isRunningHours = false;
                bool isRevolutions = false;
                bool isEvents = false;

                if(!isCalendarBased)
                {
                    
                    // Otherwise the non-deleted counter intervals are checked; each flag needs an
                    // interval whose PjiId matches that type's key and whose value is above zero,
                    // so a running-hours interval with value 0 leaves isRunningHours false.
                    data = mapComponentDetail.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
                    if (data is not null)
                    {
                        isRunningHours = data.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours) && interval.IntervalValue is not null && interval.IntervalValue > 0);
                        isRevolutions = data.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution) && interval.IntervalValue is not null && interval.IntervalValue > 0);
                        isEvents = data.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events) && interval.IntervalValue is not null && interval.IntervalValue > 0);
                    }
                }
                // Merges the ids returned by the service with those the row reports through
                // GetMappedComponentIds; duplicates are not removed.
                List<string> mappedComponentIds = new List<string>();
                if (mapComponentDetail.MappedComponentIds is not null && mapComponentDetail.MappedComponentIds.Any())
                {
                    mappedComponentIds.AddRange(mapComponentDetail.MappedComponentIds);
                }
                if (_selectedJob is not null && _selectedJob.GetMappedComponentIds() is not null)
                {
                    mappedComponentIds.AddRange(_selectedJob.GetMappedComponentIds());
                }
                // ParentId carries this instance's ID, the same token AddComponents is registered
                // under.
                var parameters = new Dictionary<string, object>
                {
                    { "VesselId", _selectedJob.VesselId},
                    { "VesselName", _selectedJob.VesselName},
                    { "ParentId", ID},
                    { "ComponentIdListKey", mappedComponentIds },
                    { "IsCalendarKey", isCalendarBased},
                    { "IsRunningHoursKey", isRunningHours},
                    { "IsRevolutionsKey", isRevolutions},
                    { "IsEventsKey", isEvents},
                    { "IsStandingWO", false},
                    { "VlkIdModule", EnumsHelper.GetKeyValue(VesselModules.Smart)},
                    { "IsJobDetailsKey", true},
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapComponentDialog(NavigationContext, parameters);
            }
            else if(mapComponentDetail is not null && mapComponentDetail.JobIntervalValue is null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Selected job does not have interval values.\nPlease update job interval values.");
            }
        }

        private bool ContainsInterval(JobIntervalValue interval, CounterIntervalTypes intervalType)
        {
            // Case-sensitive string comparison of PjiId against the enum's key value; a blank
            // PjiId never matches.
            return !string.IsNullOrWhiteSpace(interval.PjiId) && interval.PjiId.Equals(EnumsHelper.GetKeyValue(intervalType));
        }

        private bool CanUnmapComponents()
        {
            // Unmap is enabled only when the selected row has at least one mapped component.
            return _selectedJob is not null && _selectedJob.MappedComponentsCount > 0;
        }

        private void UnmapComponents()
        {
            if (_selectedJob is not null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnmapComponentFromVesselDialog(NavigationContext, _selectedJob, true);
            }
        }

        public List<JobComponentMappingDetail> GetJobsForSave()
        {
            // SetSave is called on every row before the entities are collected; with no rows the
            // method returns null, which SaveAsync treats as nothing to send.
            if(_selectedJobs != null && _selectedJobs.Any())
            {
                _selectedJobs.ToList().ForEach(j => j.SetSave());
                return _selectedJobs.ToList().Select(j => j.Entity).ToList();
            }
            return null;
        }

        public async Task<UpdateResponse<List<JobComponentMappingDetail>>> SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<List<JobComponentMappingDetail>> result = null;
            var request = GetJobsForSave();
            try
            {
                if (request is not null)
                {
                    // result stays null when there are no rows or the call is cancelled, so
                    // callers must handle a null response.
                    result = await VMService.DataService.VesselPMSService.MapComponentsToJobs(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }
        private bool CanCopyCriticality()
        {
            return _selectedJob is not null;
        }

        private void CopyCriticality()
        {
            if(_selectedJob is not null)
            {
                // The message shows the selected row's value at the moment the command runs, but
                // the callback reads _selectedJob again when the user answers.
                var info = "Criticality '" + (_selectedJob.CriticalityId == EnumsHelper.GetKeyValue(YesNo.Yes) ? "Yes" : "No") + $"' will be copied to all the cells. \n\n Are you sure you want to continue?";
                VMService.DialogService.Confirm(info, obj =>
                {
                    if (obj == true)
                    {
                        if (_selectedJob is not null && _selectedJobs is not null
                        && _selectedJobs.Any(j => j != _selectedJob))
                        {
                            // The selected row is excluded by reference, and every other row gets
                            // its CriticalityId.
                            _selectedJobs.Where(j => j != _selectedJob).ToList().ForEach(j => j.CriticalityId = _selectedJob.CriticalityId);
                        }
                    }
                });
            }
            
        }

        private bool CanCopyRank()
        {
            return _selectedJob is not null;
        }

        private void CopyRank()
        {
        }
        private bool CanCopyDepartment()
        {
            return _selectedJob is not null;
        }
        private void CopyDepartment()
        {
            var info = $"Are you sure you want to continue?";
            if (_selectedJob is not null)
            {
                // Only the confirmation text depends on whether the selected row has a department;
                // the copy after confirmation is the same in both cases.
                if(!string.IsNullOrWhiteSpace(_selectedJob.ResponsibleDepartmentId))
                {
                    info = $"Responsibility will be also be cleared for the other cells.\n\n Are you sure you want to continue?";
                }
                else
                {
                    info = $"Responsible Department and Responsibility will be cleared for all the cells.\n\n Are you sure you want to continue?";
                }
                VMService.DialogService.Confirm(info, obj =>
                {
                    if (obj == true)
                    {
                        if (_selectedJob is not null && _selectedJobs is not null
                        && _selectedJobs.Any(j => j != _selectedJob && j.ResponsibleDepartmentId != _selectedJob.ResponsibleDepartmentId))
                        {
                            // Only rows whose department differs are written, and an empty
                            // department on the selected row is copied as is.
                            _selectedJobs.Where(j => j != _selectedJob && j.ResponsibleDepartmentId != _selectedJob.ResponsibleDepartmentId).ToList().ForEach(j => j.ResponsibleDepartmentId = _selectedJob.ResponsibleDepartmentId);
                        }
                    }
                });
            }            
        }

        private bool CanCopyLastCompletedDate()
        {
            return _selectedJob is not null;
        }

        private void CopyLastCompletedDate()
        {
            var info = $"Are you sure you want to continue?";
            if (_selectedJob is not null)
            {
                if (_selectedJob.LastCompleteDate.HasValue)
                {
                    // The date is shown as day, abbreviated month name and four-digit year.
                    info = $"Date '" + _selectedJob.LastCompleteDate.Value.ToString("d MMM yyyy") + $"' will be copied to all the cells.\n\n Are you sure you want to continue?";
                }
                else
                {
                    info = $"Last Completed Date will be cleared for all the cells.\n\n Are you sure you want to continue?";
                }
                VMService.DialogService.Confirm(info, obj =>
                {
                    if (obj == true)
                    {
                        if (_selectedJob is not null && _selectedJobs is not null
                        && _selectedJobs.Any(j => j != _selectedJob))
                        {
                            // A null date is copied as well, which clears the date on the other
                            // rows.
                            _selectedJobs.Where(j => j != _selectedJob).ToList().ForEach(j => j.LastCompleteDate = _selectedJob.LastCompleteDate);
                        }
                    }
                });
            }
        }


        #endregion
        public override void Cleanup()
        {
            // Must match the registration made in the constructor so the messenger stops calling
            // AddComponents on this instance.
            Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            if(_selectedJobs is not null)
            {
                // The collection is cleaned up and dropped, and later calls find _selectedJobs
                // null.
                _selectedJobs.Cleanup();
                _selectedJobs = null;
            }
            _mapComponentsCommand = null;
            _unmapComponentsCommand = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
