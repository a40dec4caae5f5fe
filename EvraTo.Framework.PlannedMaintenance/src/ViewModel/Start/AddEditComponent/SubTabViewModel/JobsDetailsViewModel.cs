/*
 * Picks and builds the detail view model for the selected schedule task, based on its CbtId. A
 * blank CbtId gives a non-CBM job; otherwise the id is matched against the keys of thermographic,
 * vibration, lube oil, fuel oil and parameter analysis monitoring. The visibility flags and
 * RaiseExternalChanges are copied into the new model at build time, so callers must set them
 * before calling ResetJobsDetails. The result is exposed as JobToLoad and stored on the task as
 * SelectedJobType, and SetSelectedJob may then swap SelectedJob for the child's own copy.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class JobsDetailsViewModel : BaseViewModel
    {
        #region MemberFields
        private string _cbtId;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Becomes IsParameterVisible of the model built for the fuel oil parameter.
        /// </summary>
        private bool _isEnableFuelOilParameter;
        /// <summary>
        /// Becomes IsParameterVisible of the model built for the lube oil parameter.
        /// </summary>
        private bool _isEnableLubeOilParameter;
        /// <summary>
        /// Copied into IsJobCodeVisible of whichever job model ResetJobsDetails builds.
        /// </summary>
        private bool _isEnabledJobSurveyCode;
        #endregion MemberFields

        #region Properties
        public bool IsEnabledFuelOilParameter
        {
            get
            {
                return _isEnableFuelOilParameter;
            }
            set
            {
                Set(() => IsEnabledFuelOilParameter, ref _isEnableFuelOilParameter, value);
            }
        }
        public bool IsEnableLubeOilParameter
        {
            get
            {
                return _isEnableLubeOilParameter;
            }
            set
            {
                Set(() => IsEnableLubeOilParameter, ref _isEnableLubeOilParameter, value);
            }
        }
        public bool IsEnabledJobSurveyCode
        {
            get
            {
                return _isEnabledJobSurveyCode;
            }
            set
            {
                Set(() => IsEnabledJobSurveyCode, ref _isEnabledJobSurveyCode, value);
            }
        }
        /// <summary>
        /// A public delegate that is passed on as ExternalChanges to each job model built; it is
        /// read only at build time, so replacing it later does not reach a model that already
        /// exists.
        /// </summary>
        public Action RaiseExternalChanges;
        private BaseViewModel _jobToLoad;

        /// <summary>
        /// Load jobs details
        /// </summary>
        public BaseViewModel JobToLoad
        {
            get
            {
                return _jobToLoad;
            }
            set
            {
                Set(() => JobToLoad, ref _jobToLoad, value);
            }
        }

        private ComponentScheduleTaskViewModel _selectedJob;
        public ComponentScheduleTaskViewModel SelectedJob
        {
            get
            {
                return _selectedJob;
            }
            set
            {
                Set(() => SelectedJob, ref _selectedJob, value);
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Paramerter constructor
        /// </summary>
        public JobsDetailsViewModel(INavigationContext navigationContext, string cbtId, ComponentScheduleTaskViewModel selectedJob, string vesselId, string componentId) : base(navigationContext)
        {
            // The backing fields are written directly, so no change notifications are raised while
            // the object is being built.
            _selectedJob = selectedJob;
            _cbtId = cbtId;
            _vesselId = vesselId;
            _componentId = componentId;
        }

        /// <summary>
        /// constructor for design mode
        /// </summary>
        public JobsDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // The designer preview always shows the non-CBM layout.
                _jobToLoad = new NonCBMDetailsViewModel();
            }
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Resets job details
        /// </summary>
        public void ResetJobsDetails()
        {
            //Busy Manager
            AddIsBusy();          
            // A selected job whose CbtId is null, empty or whitespace is treated as a non-CBM job.
            if (SelectedJob != null && string.IsNullOrWhiteSpace(SelectedJob.CbtId))
            {
                // The field is assigned directly, so listeners hear about the new job only through
                // the single notification after the branches.
                _jobToLoad = new NonCBMDetailsViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                {
                    ExternalChanges = RaiseExternalChanges,
                    IsJobCodeVisible = _isEnabledJobSurveyCode
                };
            }
            else
            {
                // CbtId is compared with each monitoring type's key; if none matches, _jobToLoad
                // keeps the model it had before.
                if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicInspection))
                {
                    _jobToLoad = new ThermographicDetailsViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        IsJobCodeVisible = _isEnabledJobSurveyCode
                    };
                }
                else if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                {
                    _jobToLoad = new VibrationDetailsViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        IsJobCodeVisible = _isEnabledJobSurveyCode
                    };
                }
                else if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.LubeOilParameter))
                {
                    // Lube oil reuses the fuel oil detail model; only the parameter visibility
                    // flag differs from the fuel oil branch.
                    _jobToLoad = new FuelOilDetailsViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        IsJobCodeVisible = _isEnabledJobSurveyCode,
                        IsParameterVisible = _isEnableLubeOilParameter
                    };

                }
                else if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FuelOilParameter))
                {
                    _jobToLoad = new FuelOilDetailsViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        IsJobCodeVisible = _isEnabledJobSurveyCode,
                        IsParameterVisible = _isEnableFuelOilParameter
                    };

                }
                else if (SelectedJob.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ParameterAnalysis))
                {
                    _jobToLoad = new ParameterAnalysisDetailViewModel(NavigationContext, SelectedJob, _vesselId, _componentId)
                    {
                        ExternalChanges = RaiseExternalChanges,
                        IsJobCodeVisible = _isEnabledJobSurveyCode
                    };
                }
            }

            // One explicit notification here, because every branch assigns the backing field and
            // not the property.
            RaisePropertyChanged(() => JobToLoad);
            // The task keeps a link to its detail model, so it can be reached from the task
            // itself.
            SelectedJob.SelectedJobType = _jobToLoad;
            // The task may be replaced by the child model's instance, depending on the job kind.
            SetSelectedJob();

            RemoveIsBusy();
        }

        /// <summary>
        /// Only for non-CBM and thermographic models is SelectedJob replaced by the child's
        /// SelectedJob, through the property so a change is raised; other kinds leave it as it is.
        /// </summary>
        public void SetSelectedJob()
        {
            if(JobToLoad is NonCBMDetailsViewModel)
            {
                var nonCBMType = JobToLoad as NonCBMDetailsViewModel;
                SelectedJob = nonCBMType.SelectedJob;
            }
            else if (JobToLoad is ThermographicDetailsViewModel)
            {
                var thermographicType = JobToLoad as ThermographicDetailsViewModel;
                SelectedJob = thermographicType.SelectedJob;
            }
            

        }
        #endregion
        #region Events
        public override void Cleanup()
        {
            // Owned objects are released first, then the delegate is cleared, and the base cleanup
            // runs last.
            CleanupObjects();
            CleanupActions();
            base.Cleanup();
        }
        #endregion

        #region Privates
        private void CleanupActions()
        {
            if (RaiseExternalChanges != null)
            {
                // Dropping the delegate means job models built later get no external change
                // callback.
                RaiseExternalChanges = null;
            }
        }
        private void CleanupObjects()
        {
            if (_jobToLoad != null)
            {
                // The job model is cleaned up and cleared through the field, so no notification is
                // raised during teardown.
                _jobToLoad.Cleanup();
                _jobToLoad = null;
            }

            if (_selectedJob != null)
            {
                // The task handed in by the caller is cleaned up here as well, so it should not be
                // used after this object's Cleanup.
                _selectedJob.Cleanup();
                _selectedJob = null;
            }
        }
        #endregion Privates
    }
}
