/*
 * Edits the text of a question's text answer or answer comment and hands the edited text back to
 * its owner by messenger. RefreshAsync reads the navigation parameter, which seeds the comment,
 * title, inspection type and view mode, and then loads the header for that vessel. Editing Comment
 * marks the page dirty and re-checks the save command. Saving clears the dirty flags, sends the
 * text on a token built from the comment source and parent id, and closes the page.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public class UpdateQuestionAnswerCommentViewModel : BaseNavigationViewModel
    {

        #region Members

        private string _vesselId;
        private string _parentId;
        private string _commentSource;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _inspectionType;
        private string _comment;
        private bool _isViewMode;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }

            get
            {
                return _vesselHeaderDetail;
            }
        }

        public string InspectionType
        {
            get
            {
                return _inspectionType;
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }

            set
            {
                // Set returns true only on a real change, so assigning the same text again neither
                // dirties the page nor re-queries commands.
                if (Set(() => Comment, ref _comment, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #endregion

        #region Command

        private RelayCommand _saveCommentCommand;
        public RelayCommand SaveCommentCommand
        {
            get
            {
                // Created lazily on first use; Cleanup drops it, so a later access builds a new
                // one.
                return _saveCommentCommand ?? (_saveCommentCommand = new RelayCommand(SaveComment, CanSaveComment));
            }
        }

        #endregion

        #region Constructor

        public UpdateQuestionAnswerCommentViewModel()
            : base("Update Comment", "Update Comment", null)
        {
            // Load Design Data
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                _inspectionType = "Vessel Inspection Report";
                RaisePropertyChanged(() => InspectionType);
            }
            
        }

        #endregion

        #region Refresh

        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are read first because the header load uses the vessel id they supply.
            ExtractNavigationParameters(parameter); 
            await GetVesselHeader(); 
        }

        #endregion

        #region Raise Command Changes

        public override void RaiseCommandChanges()
        {
            if (SaveCommentCommand != null)
            {
                SaveCommentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Extract Navigation Parameters

        private void ExtractNavigationParameters(object parameter)
        {
            // Make sure the parameter passed in can be used
            if(parameter is InspectionNavigationParameter)
            {
                _vesselId = ((InspectionNavigationParameter)parameter).VesselId;
                _parentId = ((InspectionNavigationParameter)parameter).ParentId;
                _commentSource = ((InspectionNavigationParameter)parameter).CommentSource;

                // Written to the field rather than the property so that loading the initial text
                // does not mark the page dirty. The change is raised by hand below.
                _comment = ((InspectionNavigationParameter)parameter).Comment;

                // Non-blank text that is not already an HTML document is converted by
                // SharedFunctions. Blank text and full HTML pass through unchanged.
                if(!string.IsNullOrWhiteSpace(_comment) && !_comment.StartsWith("<!DOCTYPE html"))
                {
                    _comment = SharedFunctions.GetJobDescriptionInHtmlFormat(_comment);
                }

                RaisePropertyChanged(() => Comment);

                _inspectionType = ((InspectionNavigationParameter)parameter).InspectionType;
                RaisePropertyChanged(() => InspectionType);

                IsViewMode = ((InspectionNavigationParameter)parameter).IsViewMode;

                // View mode wins over source, so a view-mode TextAnswer still shows "View
                // Comment". Any source other than "TextAnswer" gets "Update Comment".
                Title = IsViewMode ? "View Comment" : string.Equals(_commentSource, "TextAnswer") ? "Update Answer" : "Update Comment";
            }
        }

        #endregion

        #region Get Vessel Header

        private async Task GetVesselHeader()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        #region Save Actions Commands

        private bool CanSaveComment()
        {
            // Saving needs non-blank text and a dirty navigation context, so an unedited comment
            // cannot be saved.
            return !string.IsNullOrWhiteSpace(Comment) && NavigationContext != null && NavigationContext.IsDirty;
        }

        private void SaveComment()
        {
            // When there is no comment source, nothing is cleared, sent or closed.
            if (!string.IsNullOrWhiteSpace(_commentSource))
            {
                // Dirty flags are cleared before CloseAfterSave so the page is no longer dirty
                // when it closes.
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                if (_commentSource == "TextAnswer")
                {
                    // The token joins the source and the parent id; for example, parent "42" gives
                    // "TextAnswer42", so only a recipient registered for that exact token receives
                    // the text.
                    Messenger.Default.Send(Comment, "TextAnswer" + _parentId);
                }
                else if (_commentSource == "AnswerComment")
                {
                    Messenger.Default.Send(Comment, "AnswerComment" + _parentId);
                }

                // Sources other than the two known ones close without sending anything.
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _saveCommentCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
