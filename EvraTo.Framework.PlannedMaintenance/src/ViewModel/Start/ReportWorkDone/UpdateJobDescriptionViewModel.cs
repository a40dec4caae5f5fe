/*
 * Holds an original job description and an editable copy of it for a change-request dialog.
 * Refresh reads the original from a navigation dictionary, converts it to HTML unless it is blank
 * or already starts with an HTML doctype, and seeds the editable copy with the result. Each real
 * change to the copy marks the view model dirty and re-queries the send command. That command is
 * enabled only while the copy is non-null and differs from the original. Cancel closes the dialog,
 * and send closes it through the after-save path.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using JobDescription = EvraTo.Contracts.Custom.PlannedMaintenance.JobDescription;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Derives from BaseNavigationViewModel, which provides the Set, AddIsDirty, Close and
    /// CloseAfterSave members and the Refresh hook used below.
    /// </summary>
    public class UpdateJobDescriptionViewModel : BaseNavigationViewModel
    {

        #region Private Fields
        /// <summary>
        /// Original text as loaded, possibly converted to HTML; the send command compares the
        /// edited copy against it.
        /// </summary>
        private string _jobDescription;
        /// <summary>
        /// Edited copy bound to the editor; it stays null until Refresh or design mode fills it,
        /// and while null the send command is disabled.
        /// </summary>
        private string _updatedJobDescription;
        private RelayCommand _sendRequestCommand;
        private RelayCommand _cancelCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the JobDescription.
        /// </summary>
        public string JobDescription
        {
            get { return _jobDescription; }
            // Set raises a property-change notification only when the value differs; this setter
            // does no dirty tracking, so reassigning the original does not mark the dialog dirty.
            set { Set(() => JobDescription, ref _jobDescription, value); }
        }

        /// <summary>
        /// Gets or sets the UpdatedJobDescription.
        /// </summary>
        public string UpdatedJobDescription
        {
            get { return _updatedJobDescription; }
            set
            {
                // Set returns true only when the stored value actually changed, so assigning the
                // same text again neither marks the view model dirty nor re-queries the command.
                if (Set(() => UpdatedJobDescription, ref _updatedJobDescription, value))
                {
                    AddIsDirty();
                    // Required because CanSendRequest depends on this property; without it the
                    // bound send button would keep its previous enabled state.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets the send request command.
        /// </summary>
        public RelayCommand SendRequestCommand 
        { 
            get
            {
                // Created lazily on first binding and reused afterwards, so RaiseCommandChanges
                // notifies the same instance the view holds.
                return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRequest, CanSendRequest));
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public RelayCommand CancelCommand 
        { 
            get
            {
                // Has no CanExecute predicate, so cancel is always enabled and simply closes
                // without sending.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close));
            }
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null-conditional because the command exists only after something has read
            // SendRequestCommand; before that there is nothing to notify.
            _sendRequestCommand?.RaiseCanExecuteChanged();
        }
        #endregion


        #region Constructors       
        /// <summary>
        /// Default constructor
        /// </summary>
        public UpdateJobDescriptionViewModel():base("Job Description Change Request", "Job Description Change Request", null)
        {
            // Sample text for the designer only; at runtime both fields stay null until Refresh
            // supplies data.
            if (IsInDesignMode)
            {
                _jobDescription = "1. Completed the job by today." +
                                  "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                  "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _jobDescription += "1. Completed the job by today." +
                                   "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                   "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _jobDescription += "1. Completed the job by today." +
                                   "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                   "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription = "1. Completed the job by today." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription += "1. Completed the job by today." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                _updatedJobDescription += "1. Completed the job by today." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                                         "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Refresh details
        /// </summary>
        /// <param name="parameter">Parameter</param>
        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a Dictionary<string, dynamic>, including null, leaves both
            // properties as they were.
            var parameters = parameter as Dictionary<string, dynamic>;
            if (parameters != null)
            {
                // The dictionary indexer throws KeyNotFoundException if the "JobDescription" key
                // is missing.
                JobDescription = Convert.ToString(parameters["JobDescription"]);
                var jobKey = Convert.ToString(parameters["JobKey"]);
                // Only non-blank plain text is converted; text that already begins with "<!DOCTYPE
                // html" is kept as it is, so refreshing twice does not wrap it again.
                if (!string.IsNullOrWhiteSpace(JobDescription) && !JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    JobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(JobDescription);
                }
                // Seeding the copy with the original keeps send disabled until the user edits.
                // Because this goes through the setter, it also marks the view model dirty
                // whenever the copy held a different value before, for example null on first load.
                UpdatedJobDescription = JobDescription;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Check whether send request can be executed
        /// </summary>
        /// <returns>Boolean value</returns>
        private bool CanSendRequest()
        {
            // String != compares the contents, so any edit enables sending, and reverting the text
            // to exactly the original disables it again.
            return UpdatedJobDescription != null && UpdatedJobDescription != JobDescription;
        }

        /// <summary>
        /// Send request
        /// </summary>
        private void SendRequest()
        {
            // Closes through the after-save path, whereas cancel uses plain Close.
            CloseAfterSave();
        }
        #endregion
    }
}
