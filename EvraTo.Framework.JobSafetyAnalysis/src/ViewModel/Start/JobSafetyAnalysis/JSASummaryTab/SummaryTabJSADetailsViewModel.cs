/*
 * Backs a summary-tab panel for one job safety analysis entry. The constructor stores the selected
 * details, the navigation parameter, a visibility flag and a list of simultaneous jobs, then
 * counts the active safety precautions. Three lazily created relay commands open dialogs through
 * the shared module navigation service: simultaneous jobs, comment editing and linked component
 * details. Their can-execute checks read the stored fields, so the constructor asks the commands
 * to re-evaluate once those fields are set. Cleanup clears state and commands, cleaning up the
 * selected details before releasing them.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class SummaryTabJSADetailsViewModel:BaseViewModel
    {
        #region ---- Private properties

        /// <summary>
        /// Jobs handed to the simultaneous-jobs dialog; a null or empty list keeps
        /// SimultaneousJobsCommand disabled.
        /// </summary>
        private List<JsaJobDetailResponse> _simultaneousJobs;
        /// <summary>
        /// Supplies VesselId for the simultaneous-jobs parameters and is read directly there, so it
        /// must be non-null whenever that command executes.
        /// </summary>
        private JsaJobDetailResponseViewModel _parameter;

        private bool _isSimopsVisible;
        private int _precautionCount;

        #endregion
        #region ---- Public properties

        public bool IsSimopsVisible
        {
            get { return _isSimopsVisible; }
            set { Set(() => IsSimopsVisible, ref _isSimopsVisible, value); }
        }

        public int PrecautionCount
        {
            get { return _precautionCount; }
            set { Set(() => PrecautionCount ,ref _precautionCount, value); }
        }

        /// <summary>
        /// Read directly by the can-execute checks and command actions as well as through the
        /// property.
        /// </summary>
        private JSAJobDetailViewModel _selectedJSADetails;

        public JSAJobDetailViewModel SelectedJSADetails
        {
            get { return _selectedJSADetails; }
            set
            {
                Set(() => SelectedJSADetails, ref _selectedJSADetails, value);
            }
        }

        #endregion

        #region ---- Commands

        private RelayCommand _simultaneousJobsCommand;

        /// <summary>
        /// Created on first access and enabled only when CanSimultaneousJobs finds at least one
        /// job.
        /// </summary>
        public RelayCommand SimultaneousJobsCommand
        {
            get
            {
                return _simultaneousJobsCommand ?? (_simultaneousJobsCommand = new RelayCommand(OpenSimultaneousJobs, CanSimultaneousJobs));
            }
        }

        private RelayCommand _openCommentsDialogCommand;

        /// <summary>
        /// Enabled only while the selected details have a non-blank status that matches none of the
        /// Closed, NoActionRequired, Canceled or Obsolete descriptions.
        /// </summary>
        public RelayCommand OpenCommentsDialogCommand
        {
            get
            {
                return _openCommentsDialogCommand ??
                       (_openCommentsDialogCommand = new RelayCommand(EditComments, CanEditComments));
            }
        }

        private RelayCommand _componentDetailsCommand;

        /// <summary>
        /// Has no can-execute predicate, so it is always enabled; ComponentDetails sends an empty
        /// list when details or components are missing.
        /// </summary>
        public RelayCommand ComponentDetailsCommand
        {
            get { return _componentDetailsCommand ?? (_componentDetailsCommand = new RelayCommand(ComponentDetails)); }
        }


        #endregion
        #region ---- Constructor

        public SummaryTabJSADetailsViewModel(INavigationContext navigationContext, JSAJobDetailViewModel selectedJSADetails,JsaJobDetailResponseViewModel parameter,bool isSimopsVisible, List<JsaJobDetailResponse> simultaneousJobs) : base(navigationContext)
        {
            SelectedJSADetails = selectedJSADetails;
            IsSimopsVisible = isSimopsVisible;
            _parameter = parameter;
            _simultaneousJobs = simultaneousJobs;
            // Counts precautions that have a JslId and are not deleted. For example, three items
            // where one has a null JslId and one is deleted give 1. Missing details or a missing
            // list give 0.
            PrecautionCount = _selectedJSADetails != null && _selectedJSADetails.SafetyPrecautionList != null ? _selectedJSADetails.SafetyPrecautionList.Count(x => x.JslId != null && x.IsDeleted == false) : 0;
            RaiseCommandChange();
        }

        #endregion

        #region ---- private methods

        /// <summary>
        /// The backing-field null checks notify only commands that already exist, so none is built
        /// just to be told to re-evaluate.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_openCommentsDialogCommand != null)
            {
                OpenCommentsDialogCommand.RaiseCanExecuteChanged();
            }
            if (_simultaneousJobsCommand != null)
            {
                _simultaneousJobsCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanSimultaneousJobs()
        {
            return _simultaneousJobs != null && _simultaneousJobs.Any();
        }

        public void OpenSimultaneousJobs()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateSimultaneousJobsDialog(NavigationContext, GetSimultaneousJobsParameters());
        }

        /// <summary>
        /// The dialog receives the vessel, this view model's ID as "ParentId", and the job list
        /// under "SimultaneousJobsList".
        /// </summary>
        private Dictionary<string, object> GetSimultaneousJobsParameters()
        {
            var parameters = new Dictionary<string, object>
             {
                 {"VesselId", _parameter.VesselId},
                 {"ParentId", ID},
                 { "SimultaneousJobsList", _simultaneousJobs}
             };
            return parameters;
        }
        private bool CanEditComments()
        {
            // Status is compared as text against the enum descriptions from EnumsHelper, so any
            // status string outside those four values enables editing.
            return _selectedJSADetails != null && !string.IsNullOrWhiteSpace(_selectedJSADetails.Status) &&
                   _selectedJSADetails.Status != EnumsHelper.GetDescription(JSAStatus.Closed) && _selectedJSADetails.Status != EnumsHelper.GetDescription(JSAStatus.NoActionRequired) &&
                   _selectedJSADetails.Status != EnumsHelper.GetDescription(JSAStatus.Canceled) &&
                   _selectedJSADetails.Status != EnumsHelper.GetDescription(JSAStatus.Obsolete);
        }

        private void EditComments()
        {
            // Sends the details object itself as sharedObject together with its JobId. This relies
            // on CanEditComments having confirmed the details are non-null.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateEditJSACommentsView(NavigationContext,new JSANavigationParameter()
            {
                JobId = _selectedJSADetails.JobId,
                sharedObject = _selectedJSADetails
            });
        }

        private void ComponentDetails()
        {
            List<JSAComponentDetail> componentList = new List<JSAComponentDetail>();
            if (_selectedJSADetails != null && _selectedJSADetails.Entity != null &&
                _selectedJSADetails.Entity.ComponentList != null)
            {
                // Deleted components are filtered out before the list is passed to the dialog.
                componentList.AddRange(_selectedJSADetails.Entity.ComponentList.Where(x => x.IsDeleted == false));
            }
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToLinkedComponentDetailsDialog(NavigationContext,
                componentList);
        }

        #endregion


        /// <summary>
        /// Clears the details only after calling their own Cleanup. The property setters are used
        /// so change notifications still fire before base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _simultaneousJobs = null;
            if (SelectedJSADetails != null)
            {
                SelectedJSADetails.Cleanup();
                SelectedJSADetails = null;
            }
            _simultaneousJobsCommand = null;
            _openCommentsDialogCommand = null;
            _componentDetailsCommand = null;
            PrecautionCount = 0;
            base.Cleanup();
        }
    }
}
