/*
 * Runs a dialog that edits a planned-maintenance job description and returns the edited text to
 * whoever opened it. Refresh takes a PMSNavigationParameter, keeps its text as the baseline
 * (converted to HTML unless it already starts with an HTML doctype), and copies it into
 * UpdatedJobDescription. Each real change to UpdatedJobDescription re-evaluates whether Save is
 * enabled, which requires the text to be non-null and different from the baseline. Save sends the
 * edited string through the Messenger under the parent id and closes; Cancel only closes.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constant;
using JobDescription = EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    /// <summary>
    /// ViewModel for Job Description Dialog. It allows user to edit and save the existing Jon description
    /// </summary>
    public partial class CommonUpdateJobDescriptionDialogViewModel : BaseNavigationViewModel
    {
        #region Field Members

        //To distinguish the parent
        private string _parentId;
        /// <summary>
        /// Baseline text from the parameter, used only to decide whether the edit differs.
        /// </summary>
        private string _jobDescription;
        /// <summary>
        /// Text bound to the editor; it starts equal to the baseline so Save begins disabled.
        /// </summary>
        private string _updatedJobDescription;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion Field Members

        #region Properties

        public string JobDescription
        {
            get { return _jobDescription; }
            set
            {
                Set(() => JobDescription, ref _jobDescription, value);
            }
        }

        public string UpdatedJobDescription
        {
            get { return _updatedJobDescription; }
            set
            {
                // Set returns true only when the value actually changed, so typing the same value
                // does not refresh the command.
                if (Set(() => UpdatedJobDescription, ref _updatedJobDescription, value))
                {
                    OnUpdatedJobDescriptionChanged();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; Cleanup sets it to null so the next access builds a new command.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel has no guard and closes the dialog without sending anything.
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(Close));
            }
        }

        #endregion Properties

        #region Constructor

        public CommonUpdateJobDescriptionDialogViewModel()
            : base(
                  "Update Job Description",
                  "Update Job Description",
                  null)
        {
            // Fills both texts with sample content only for the designer; at run time Refresh
            // supplies them.
            if (IsInDesignMode)
            {
                //Test Data

                _jobDescription = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _jobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _jobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
            }
        }

        #endregion Constructor

        #region Command Changes

        public override void RaiseCommandChanges()
        {
            // Uses the field rather than the property, so a command that was never requested is
            // not created just to be refreshed.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Command Changes

        #region Methods

        /// <summary>
        /// Reads the job description the dialog is opened with.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the texts and parent id as they were.
            if (parameter is PMSNavigationParameter)
            {
                var _parameter = parameter as PMSNavigationParameter;

                if (_parameter != null)
                {
                    JobDescription = _parameter.JobDescription;
                    _parentId = _parameter.ParentId;

                    // For example, plain text is run through
                    // SharedFunctions.GetJobDescriptionInHtmlFormat, while text already starting
                    // with "<!DOCTYPE html" is kept as is; the prefix check is case-sensitive.
                    if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
                    {
                        JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(JobDescription);
                    }

                    // Copying after the conversion makes both texts equal, so CanSave is false
                    // until the user edits.
                    UpdatedJobDescription = JobDescription;
                }
            }
        }

        private bool CanSave()
        {
            // Plain string equality, so restoring the original text disables Save again.
            return UpdatedJobDescription != null && UpdatedJobDescription != JobDescription;
        }

        private void Save()
        {
            // Only recipients registered for a string message with this parent id token receive
            // the edited text.
            Messenger.Default.Send(UpdatedJobDescription, _parentId);

            CloseAfterSave();
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }

        #endregion Methods
        /// <summary>
        /// Called from the UpdatedJobDescription setter only when the value really changed.
        /// </summary>
        private void OnUpdatedJobDescriptionChanged()
        {
            RaiseCommandChanges();
        }
    }
}
