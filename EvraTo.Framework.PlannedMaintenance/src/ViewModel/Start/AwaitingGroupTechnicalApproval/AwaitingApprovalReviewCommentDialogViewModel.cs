/*
 * Backs a comment dialog whose text, callbacks and mandatory flag all come from a
 * PMSNavigationParameter passed to Refresh, which also registers the Comment validation rule. Save
 * validates, passes Comment to the save callback and closes the dialog, while Close invokes the
 * close/cancel callback with null. Refresh must run first, since Save does nothing while no save
 * callback has been supplied.
 */
using System;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingApprovalReviewCommentDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private Action<string> _onSaveAction;
        private Action<object> _onClose;

        private bool _isCommentMandatory;
        private string _comment;
        private string _saveButtonContent;
        private string _dialogQuestion;

        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public bool IsCommentMandatory { get => _isCommentMandatory; set => Set(() => IsCommentMandatory, ref _isCommentMandatory, value); }
        public string Comment { get => _comment; set => Set(() => Comment, ref _comment, value); }
        public string SaveButtonContent { get => _saveButtonContent; set => Set(() => SaveButtonContent, ref _saveButtonContent, value); }
        public string DialogQuestion { get => _dialogQuestion; set => Set(() => DialogQuestion, ref _dialogQuestion, value); }

        #endregion

        #region Commands

        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

        #endregion

        #region Constructor

        public AwaitingApprovalReviewCommentDialogViewModel() : base(null, null, null) { }

        #endregion

        #region Private Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
            AddValidationRules();
        }

        public override void Close()
        {
            // The close/cancel callback runs before base.Close and receives null rather than the
            // comment.
            _onClose?.Invoke(null);
            base.Close();
        }

        private void ExtractParameter(object parameter)
        {
            // A null parameter or any other parameter type leaves every field as it was.
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter parameters = (PMSNavigationParameter)parameter;
                _onSaveAction = parameters.OnSaveAction;
                Title = parameters.Title;
                IsCommentMandatory = parameters.IsCommentMandatory;
                SaveButtonContent = parameters.SaveButtonContent;
                Comment = parameters.Comment;
                DialogQuestion = parameters.DialogQuestion;
                _onClose = parameters.OnCloseOrCancelAction;
            }
        }

        private void AddValidationRules()
        {
            // The rule reads IsCommentMandatory and Comment each time it is checked, and an empty
            // message means valid. For example, when the comment is mandatory, a Comment of "  "
            // yields "Comment cannot be blank", while a comment that is not mandatory accepts any
            // text.
            AddPropertyValidation(() => Comment, () => (IsCommentMandatory && string.IsNullOrWhiteSpace(Comment)) ? string.Format("{0} cannot be blank", nameof(Comment)) : string.Empty);
        }

        private bool CanSave()
        {
            // The button stays enabled, and a blank mandatory comment is rejected by Validate
            // inside Save instead.
            return true;
        }

        private void Save()
        {
            // If validation fails or no callback was supplied, nothing is invoked and the dialog
            // stays open.
            if (Validate() && _onSaveAction != null)
            {
                _onSaveAction(Comment);
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (_onSaveAction != null) { _onSaveAction = null; }
            if (_saveCommand != null) { _saveCommand = null; }
            if (_onClose != null) { _onClose = null; }

            base.Cleanup();
        }

        #endregion
    }
}
