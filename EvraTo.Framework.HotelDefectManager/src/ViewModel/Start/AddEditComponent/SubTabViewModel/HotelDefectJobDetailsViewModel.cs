/*
 * Holds the job selected for a hotel defect and the details view model shown for it, with change
 * notifications raised through the base Set helper. ResetJobsDetails runs inside AddIsBusy and
 * RemoveIsBusy. It re-announces JobToLoad, hands that same object to the selected job's
 * SelectedJobType, and then calls SetSelectedJob. Cleanup releases both view models and the
 * RaiseExternalChanges callback before the base cleanup runs.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class HotelDefectJobDetailsViewModel : BaseViewModel
    {
        private string _cbtId;
        private string _vesselId;
        private string _componentId;
        private BaseViewModel _jobToLoad;
        private ComponentScheduleTaskViewModel _selectedJob;


        public BaseViewModel JobToLoad
        {
            get => _jobToLoad;
            set => Set(() => JobToLoad, ref _jobToLoad, value);
        }

        public ComponentScheduleTaskViewModel SelectedJob
        {
            get => _selectedJob;
            set => Set(() => SelectedJob, ref _selectedJob, value);
        }

        public HotelDefectJobDetailsViewModel(INavigationContext navigationContext, string cbtId, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId)
            : base(navigationContext)
        {
            _selectedJob = selectedJob;
            _cbtId = cbtId;
            _vesselId = vesselId;
            _componentId = componentId;
        }

        /// <summary>
        /// The parameterless constructor uses a design context, and it fills JobToLoad with an
        /// empty non-CBM details view model only when IsInDesignMode is true.
        /// </summary>
        public HotelDefectJobDetailsViewModel() : base(Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _jobToLoad = new HotelDefectNonCBMDetailsViewModel();
            }
        }

        public Action RaiseExternalChanges;

        public void ResetJobsDetails()
        {
            AddIsBusy();
            if (SelectedJob != null && string.IsNullOrWhiteSpace(SelectedJob.CbtId))
            {
            }
            RaisePropertyChanged(() => JobToLoad);
            // The backing field is assigned directly, so the selected job and this view model then
            // refer to one details object.
            SelectedJob.SelectedJobType = _jobToLoad;

            SetSelectedJob();
            RemoveIsBusy();
        }

        public void SetSelectedJob()
        {
            if (JobToLoad is HotelDefectNonCBMDetailsViewModel nonCBMDetailsViewModel)
            {
            }
        }

        #region Clean up
        /// <summary>
        /// Objects are released first, then the callback, then the base class; afterwards JobToLoad
        /// and SelectedJob are both null.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();
            CleanupActions();
            base.Cleanup();
        }

        private void CleanupActions()
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges = null;
            }
        }

        private void CleanupObjects()
        {
            if (_jobToLoad != null)
            {
                _jobToLoad.Cleanup();
                _jobToLoad = null;
            }
            // Cleanup is also called on the job passed into the constructor, so its other holders
            // should not keep using it after this view model is cleaned up.
            if (_selectedJob != null) { _selectedJob.Cleanup(); _selectedJob = null; }
        }
        #endregion
    }
}
