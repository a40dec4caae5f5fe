/*
 * Dialog view model that collects a rejection comment for a job. Refresh reads the parent id from
 * a dictionary parameter. The Reject command is enabled once the comment has any non-whitespace
 * text. Reject validates that the trimmed comment has at least four characters, sends the comment
 * through the MVVM Light Messenger with the parent id as the token, and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests
{
    public class RejectJobDialogViewModel : BaseNavigationViewModel
    {
        #region Local Properties

        /// <summary>
        /// Used as the Messenger token in Reject; it stays null if the parameter was not a
        /// dictionary.
        /// </summary>
        string _parentId;
        string _comment;

        #endregion

        #region Public Properties

        public string Comment
        {
            get => _comment;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // text again does not mark the dialog dirty.
                if (Set(() => Comment, ref _comment, value))
                {
                    OnCommentChanged();
                }
            }
        }

        #endregion

        #region Commands

        RelayCommand _rejectCommand;
        /// <summary>
        /// Created lazily; CanReject is queried again through RaiseCommandChanges each time the
        /// comment changes.
        /// </summary>
        public RelayCommand RejectCommand => _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject));

        #endregion

        #region Constructor

        public RejectJobDialogViewModel() : base("Reject Job", "Reject job dialog")
        {
            if (IsInDesignMode)
            {
                Comment = "Test";
            }
        }

        #endregion

        #region Refresh

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        protected override void Initialise()
        {
            // Example: "  ok  " trims to "ok", length 2, so it fails; "done" passes.
            AddPropertyValidation(() => Comment, () => Comment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Comment") : string.Empty);
        }

        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> passParams = parameter as Dictionary<string, object>;

                if (passParams != null)
                {
                    // The dictionary indexer throws KeyNotFoundException if "ParentId" is absent,
                    // and Convert.ToString turns a null value into an empty string.
                    _parentId = Convert.ToString(passParams["ParentId"]);
                }
            }
        }

        #endregion
        
        #region Local methods

        private void OnCommentChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        private void Reject()
        {
            if (Validate())
            {
                // Only recipients registered for string messages with this same token receive the
                // comment.
                Messenger.Default.Send(Comment, _parentId);
                CloseAfterSave();
            }
        }

        private bool CanReject()
        {
            // This is looser than validation: "abc" enables the button, but Validate rejects it,
            // so the dialog stays open.
            return !string.IsNullOrWhiteSpace(Comment);
        }

        #endregion

        #region CleanUp

        public override void RaiseCommandChanges()
        {
            // The null-conditional call covers the case where the command was never created.
            _rejectCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Dropping the cached command means a new one is built if RejectCommand is read again.
            _rejectCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
