/*
 * Shows the task breakdown of one JSA job, filtered by completion status, and offers a command
 * that opens the complete-task dialog. The constructor stores the job details, builds the
 * All/Open/Completed filter lookups and selects All, and that selection rebuilds TaskBreakdownList
 * through the SelectedTaskStatus setter. After that, each change of filter rebuilds the list from
 * the job's own TaskBreakdownList. CompleteTask hands the same job details object and the
 * UpdateDetailsSection callback to the dialog. Cleanup also cleans up that job details object.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class SummaryTabTasksBreakdownDetailsViewModel : BaseViewModel
    {
        #region Constructor
        public SummaryTabTasksBreakdownDetailsViewModel(INavigationContext navigationContext, JSAJobDetailViewModel selectedJSADetails) : base(navigationContext)
        {
            SelectedJSADetails = selectedJSADetails;
            SetTaskBreakdownStatusFilter();
            // Called again after the filter is set up because Set reports no change when the All
            // lookup is not found and the field stays null; in that case the setter skips
            // FilterList, and this call still leaves TaskBreakdownList as an empty, non-null
            // collection.
            FilterList();
            // The button shows only when the job's Status text equals the description of
            // Submitted, PendingApproval or Approved; any other status hides it.
            IsCompleteTaskVisible = SelectedJSADetails.Status == JSAStatus.Submitted.GetDescription()
                || SelectedJSADetails.Status == JSAStatus.PendingApproval.GetDescription()
                || SelectedJSADetails.Status == JSAStatus.Approved.GetDescription();
            // Does nothing at this point unless CompleteTaskCommand has already been read, because
            // the command is created lazily.
            RaiseCommandChanges();
        }
        #endregion
        #region Field
        /// <summary>
        /// Whatever is assigned here is passed to the complete-task dialog as its OnSaveAction; it
        /// is read at the moment CompleteTask runs, and it may be null if nothing was assigned.
        /// </summary>
        public System.Action UpdateDetailsSection;
        private JsaJobDetailResponseViewModel _jsaParameter;
        private JSAJobDetailViewModel _selectedJSADetails;

        private SpecialisedObservableCollection<Lookup> _taskStatusFilter;
        private Lookup _selectedTaskStatus;
        private SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> _taskBreakdownList;
        private bool _isCompleteTaskVisible;

        private RelayCommand _completeTaskCommand;
        #endregion
        #region Property

        public JSAJobDetailViewModel SelectedJSADetails
        {
            get
            {
                return _selectedJSADetails;
            }
            set
            {
                Set(() => SelectedJSADetails, ref _selectedJSADetails, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> TaskStatusFilter
        {
            get
            {
                return _taskStatusFilter;
            }
            set
            {
                Set(() => TaskStatusFilter, ref _taskStatusFilter, value);
            }
        }

        public Lookup SelectedTaskStatus
        {
            get
            {
                return _selectedTaskStatus;
            }
            set
            {
                // Set returns true only when the new lookup differs from the stored one, so
                // picking the same filter again does not rebuild the list.
                if (Set(() => SelectedTaskStatus, ref _selectedTaskStatus, value))
                {
                    FilterList();
                }
            }
        }
        public SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> TaskBreakdownList
        {
            get
            {
                return _taskBreakdownList;
            }
            set
            {
                Set(() => TaskBreakdownList, ref _taskBreakdownList, value);
            }
        }

        public bool IsCompleteTaskVisible
        {
            get
            {
                return _isCompleteTaskVisible;
            }
            set
            {
                Set(() => IsCompleteTaskVisible, ref _isCompleteTaskVisible, value);
            }
        }

        public RelayCommand CompleteTaskCommand
        {
            get
            {
                // Created on first access, with CanCompleteTask as its can-execute check.
                return _completeTaskCommand ?? (_completeTaskCommand = new RelayCommand(CompleteTask, CanCompleteTask));
            }
        }
        #endregion

        #region Function
        private void SetTaskBreakdownStatusFilter()
        {
            // The Identifier values come from GetKeyValue and are compared later in FilterList,
            // both with the selected lookup and with each task's CompletionStatus.
            List<Lookup> lookups = new List<Lookup>
            {
                new Lookup
                {
                    Identifier = TaskBreakdownStatus.All.GetKeyValue(),
                    LongDescription = TaskBreakdownStatus.All.GetDescription(),
                    Description = TaskBreakdownStatus.All.GetDescription()
                },
                new Lookup
                {
                    Identifier = TaskBreakdownStatus.Open.GetKeyValue(),
                    LongDescription = TaskBreakdownStatus.Open.GetDescription(),
                    Description = TaskBreakdownStatus.Open.GetDescription()
                },
                new Lookup
                {
                    Identifier =TaskBreakdownStatus.Completed.GetKeyValue(),
                    LongDescription = TaskBreakdownStatus.Completed.GetDescription(),
                    Description = TaskBreakdownStatus.Completed.GetDescription()
                }
            };

            TaskStatusFilter = new SpecialisedObservableCollection<Lookup>(NavigationContext, lookups);
            // This assignment goes through the property setter, so it runs FilterList when the All
            // lookup is found.
            SelectedTaskStatus = TaskStatusFilter.FirstOrDefault(x => x.Identifier == TaskBreakdownStatus.All.GetKeyValue());
        }

        private void FilterList()
        {
            // A new collection is built on each call, so the view is told about a replaced
            // property rather than about single item changes. For example, the Open filter over
            // tasks marked Open, Completed and Open gives a two-item list.
            TaskBreakdownList = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>();
            if (SelectedJSADetails != null
                && SelectedJSADetails.TaskBreakdownList != null
                && SelectedJSADetails.TaskBreakdownList.Any()
                && SelectedTaskStatus != null)
            {
                // An identifier that matches none of the three branches leaves the list empty.
                if (SelectedTaskStatus.Identifier == TaskBreakdownStatus.All.GetKeyValue())
                {
                    TaskBreakdownList.AddRange(SelectedJSADetails.TaskBreakdownList);
                }
                else if (SelectedTaskStatus.Identifier == TaskBreakdownStatus.Open.GetKeyValue())
                {
                    TaskBreakdownList.AddRange(SelectedJSADetails.TaskBreakdownList.Where(x => x.CompletionStatus == TaskBreakdownStatus.Open.GetKeyValue()));
                }
                else if (SelectedTaskStatus.Identifier == TaskBreakdownStatus.Completed.GetKeyValue())
                {
                    TaskBreakdownList.AddRange(SelectedJSADetails.TaskBreakdownList.Where(x => x.CompletionStatus == TaskBreakdownStatus.Completed.GetKeyValue()));
                }
            }
        }
        private void CompleteTask()
        {
            // The dialog receives the same job details instance and the caller's callback, so
            // changes made in the dialog apply to the object this view model shows.
            JSANavigationParameter parameter = new JSANavigationParameter
            {
                sharedObject = SelectedJSADetails,
                OnSaveAction = UpdateDetailsSection
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToCompleteTaskDialogView(NavigationContext, parameter);
        }
        private bool CanCompleteTask()
        {
            // Both parts must hold: the permission from the module's security key, and at least
            // one task in the filtered list with no ActualCompletionDate. The check uses the
            // filtered list, not every task, so the current filter affects the result.
            return VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis",
                "5137C592-709B-4E85-9F2B-E40A19134A6E").Permission
                && TaskBreakdownList != null && TaskBreakdownList.Any(x => !x.ActualCompletionDate.HasValue);
        }
        private void RaiseCommandChanges()
        {
            if (_completeTaskCommand != null)
            {
                _completeTaskCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        #region Override Function
        /// <summary>
        /// Cleans up the job details object passed to the constructor, so that instance must not be
        /// used after this view model is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedJSADetails != null)
            {
                SelectedJSADetails.Cleanup();
                SelectedJSADetails = null;
            }
            // Dropping the field means a later read of CompleteTaskCommand builds a new command.
            _completeTaskCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
