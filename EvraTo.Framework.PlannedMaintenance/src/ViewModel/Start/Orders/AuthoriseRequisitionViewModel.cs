/*
 * Collects an authorisation comment and, on save, sends it through the MVVM Light messenger under
 * a token built from the parent id and "AuthoriseOrderToken", then closes the view. The parent id
 * arrives through Refresh before saving. CanAddComment decides whether a blank comment blocks the
 * save, through the validation registered in the constructor. Changing either property marks the
 * view dirty.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class AuthoriseRequisitionViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Prefixes the messenger token so that only the listener registered for this parent
        /// receives the comment; if no id was ever set, the token is just "AuthoriseOrderToken".
        /// </summary>
        private string _parentId;
        private string _authorisationComment;
        private bool _canAddComment;

        private RelayCommand _saveCommand;

        public string AuthorisationComment
        {
            get
            {
                return _authorisationComment;
            }
            set
            {
                if (Set(() => AuthorisationComment, ref _authorisationComment, value))
                {
                    AddIsDirty();
                }
            }
        }

        public bool CanAddComment
        {
            get
            {
                return _canAddComment;
            }
            set
            {
                if (Set(() => CanAddComment, ref _canAddComment, value))
                {
                    AddIsDirty();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and reused; Cleanup drops it, so a later access builds a
                // new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }

        public AuthoriseRequisitionViewModel()
            : base("Authorise  Requisition", "Authorise  Requisition")
        {
            // Reports an error only when comments are enabled and the text is null or whitespace;
            // with CanAddComment false, an empty comment produces an empty message, which is no
            // error.
            AddPropertyValidation(() => AuthorisationComment, () => this.CanAddComment && string.IsNullOrWhiteSpace(this.AuthorisationComment) ? "Please enter comments and reason for adjustment." : string.Empty);

            if (this.IsInDesignMode)
            {
                this.CanAddComment = true;
                this.AuthorisationComment = "Authorisation";
            }
        }

        #region Private Methods

        private void Save()
        {
            // Validation runs only when comments are enabled; otherwise the save always goes ahead
            // and sends whatever comment is held, possibly null.
            var valid = true;
            if (this.CanAddComment)
            {
                valid = this.Validate();
            }

            if (valid)
            {
                Messenger.Default.Send(AuthorisationComment, _parentId + "AuthoriseOrderToken");
                this.CloseAfterSave();
            }
        }

        protected override void Refresh(object parameter)
        {
            // A null parameter keeps the earlier parent id; a non-string parameter sets it to null
            // through the 'as' cast.
            if (parameter != null)
            {
                this._parentId = parameter as string;
            }
        }

        public override void Cleanup()
        {
            this._saveCommand = null;
            base.Cleanup();
        }

        #endregion Private Methods
    }
}
