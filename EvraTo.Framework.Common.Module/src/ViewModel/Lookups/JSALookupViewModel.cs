/*
 * Drives the full-screen job-safety-analysis lookup for one vessel. Refresh takes the vessel id
 * from the navigation parameter and builds a JSALookupPreviewViewModel list, and Search copies the
 * entered job name into that list and refreshes it. Select publishes the list's selected item as a
 * SelectionMessage on the default messenger under "JSALookupToken", the token
 * JSALookupControlViewModel listens on, and then closes the screen. Changing JobName re-evaluates
 * both commands, and Cleanup detaches from the list and empties it.
 */
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Common.General;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class JSALookupViewModel : BaseNavigationViewModel
    {
        #region Declaration

        private static JSALookupViewModel _instance;
        private string _vesselId;
        private bool _isInitialLoad;
        private JSALookupPreviewViewModel _jobsList;
        private string _jobName;
        public Action<BaseScrollItem<JobSafetyAnalysisLookup>> OnSelectedJobNameChange;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion Declaration
        #region Properties

        /// <summary>
        /// Gets the shared instance that the view binds to when it is created outside navigation.
        /// </summary>
        public static JSALookupViewModel Instance
        {
            get { return _instance ?? (_instance = new JSALookupViewModel()); }
        }

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public JSALookupPreviewViewModel JobsList
        {
            get => _jobsList;
            set
            {
                Set(() => JobsList, ref _jobsList, value);
            }
        }

        public string JobName
        {
            get => _jobName;
            set
            {
                if (Set(() => JobName, ref _jobName, value))
                {
                    // Each actual change re-evaluates Search and Select, since CanSearch depends
                    // on JobName.
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion Properties
        #region Constructor

        public JSALookupViewModel() : base("JSA Lookup", "Job Safety Analysis Lookup", null)
        {
            // Design-time sample data so the view shows one row in a designer; none of it runs at
            // run time.
            if (IsInDesignMode)
            {
                JobName = "a";
                JobsList = new JSALookupPreviewViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ABC", "GLAS00000093");
                JobsList.Add(new BaseScrollItem<JobSafetyAnalysisLookup>()
                {
                    Entity = new JobSafetyAnalysisLookup()
                    {
                        RefNo = "123",
                        JobName = "Test Design",
                        Status = "Design time",
                        SystemArea = "Area 1",
                    }
                });
            }
        }

        #endregion Constructor

        protected override void Refresh(object parameter)
        {
            // The parameter must be the vessel id string; any other type yields a null vessel id.
            // The list is created with the current JobName but is not refreshed here.
            _vesselId = parameter as string;
            JobsList = new JSALookupPreviewViewModel(NavigationContext, _vesselId, JobName);
            JobsList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #region Command

        private bool CanSearch()
        {
            // Whitespace-only names count as empty, so "  " keeps Search disabled.
            return !string.IsNullOrWhiteSpace(JobName);
        }

        private void Search()
        {
            AddIsBusy();
            if (IsInitialLoad)
                IsInitialLoad = false;

            // The name is pushed into the list before Refresh so the list queries with the latest
            // text.
            JobsList.JobName = JobName;
            JobsList.Refresh();
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return JobsList != null && JobsList.SelectedItem != null;
        }

        private void OnSelected()
        {

            if (CanSelect())
            {
                // The message carries the selected item and the parent navigation context's ID, or
                // an empty string when there is no context or no parent.
                SelectionMessage<BaseScrollItem<JobSafetyAnalysisLookup>> msg = new SelectionMessage<BaseScrollItem<JobSafetyAnalysisLookup>>(JobsList.SelectedItem, NavigationContext == null || NavigationContext.ParentNavigationContext == null ? string.Empty : NavigationContext.ParentNavigationContext.ID);

                // The token must match the one JSALookupControlViewModel registers with, or no
                // lookup field receives the selection.
                Messenger.Default.Send(msg, "JSALookupToken");
            }
            RaiseCommandChanges();
            // The screen closes even when nothing was selected, in which case no message is sent.
            Close();
        }

        #endregion Command

        public override void Cleanup()
        {
            if (JobsList != null)
            {
                // The handler is detached before the list's items are cleaned up and the list is
                // cleared, so the list no longer reaches back into this view model.
                JobsList.OnSelectedItemChange -= OnSelectedItemChanged;
                JobsList.CleanupItems();
                JobsList.Clear();
                JobsList.Cleanup();
                JobsList = null;
            }
            if (OnSelectedJobNameChange != null)
            {
                OnSelectedJobNameChange = null;
            }
            if (_searchCommand != null)
            {
                // Nulling the command fields means the lazy getters build new commands if they are
                // read again.
                _searchCommand = null;
            }
            if (_selectCommand != null)
            {
                _selectCommand = null;
            }
            base.Cleanup();
        }
    }
}
