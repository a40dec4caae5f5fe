/*
 * Shows a reject dialog that collects a comment. On Reject, it sends the comment through the
 * messenger, using the parent id from the navigation parameters as the token, and then closes. The
 * command is enabled only while the comment is not blank. The validation registered in Initialise
 * also requires at least four characters after trimming. Each comment change marks the dialog
 * dirty and re-queries the command.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests
{
    public class RejectComponentDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the "ParentId" entry of the parameter dictionary; used as the whole messenger
        /// token when rejecting.
        /// </summary>
        private string _parentId;
        private string _comment;
        private RelayCommand _rejectCommand;

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (Set(() => Comment, ref _comment, value))
                {
                    OnCommentChanged();
                }
            }
        }

        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(Reject, CanReject));
            }
        }

        public RejectComponentDialogViewModel()
            : base("Reject Component", "Reject component dialog")
        {
            if (IsInDesignMode)
            {
                Comment = "Test";
            }
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        protected override void Initialise()
        {
            // Trimming comes first: "  ab " becomes "ab", length 2, which is an error, while
            // "abcd" passes. CanReject only checks for non-whitespace, so the command can be
            // enabled while Validate still blocks the rejection.
            AddPropertyValidation(() => Comment, () => Comment.Trim().Length < 4 ? string.Format("{0} should be of atleast 4 characters.", "Comment") : string.Empty);
        }

        #region Private Methods

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, which leaves _parentId unchanged.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    // The indexer throws if "ParentId" is missing; Convert.ToString turns a null
                    // value into an empty string.
                    this._parentId = Convert.ToString(parameters["ParentId"]);
                }
            }
        }

        private void OnCommentChanged()
        {
            this.AddIsDirty();
            // Re-evaluates CanReject as the user types, enabling or disabling the reject button.
            this.RaiseCommandChanges();
        }

        private void Reject()
        {
            if (Validate())
            {
                // The listener must have registered string messages under exactly this parent id
                // to receive the comment.
                Messenger.Default.Send(this.Comment, _parentId);
                this.CloseAfterSave();
            }
        }

        private bool CanReject()
        {
            return !string.IsNullOrWhiteSpace(this.Comment);
        }

        public override void RaiseCommandChanges()
        {
            // The command exists only after RejectCommand has been read, so a change before
            // binding has nothing to refresh.
            if (_rejectCommand != null)
            {
                _rejectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (_rejectCommand != null)
            {
                _rejectCommand = null;
            }

            base.Cleanup();
        }

        #endregion Private Methods
    }
}
