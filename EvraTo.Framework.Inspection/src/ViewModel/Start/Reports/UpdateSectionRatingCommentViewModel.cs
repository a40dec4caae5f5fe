/*
 * Backs a screen for editing one rating comment in an inspection report. RefreshAsync first copies
 * the navigation parameter into private fields, then loads the vessel header, the section
 * hierarchy and the rating header at the same time, with a busy count raised and lowered around
 * each call. Changing Comment marks the screen dirty and makes the save command re-check whether
 * it can run. Saving either posts the comment to the vessel service and then messages it under the
 * parent id, or, without a service call, messages it under a token built from the comment source
 * and the parent id. Both paths clear the dirty state and close the screen. Cleanup releases the
 * child view models and the command.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.UI.Extensibility.Shortcuts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Language.Shipping.Framework.Inspection.Resources.LanguageResources;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class UpdateSectionRatingCommentViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Filled only by ExtractNavigationParameters; the loaders read _vesselId and _ratingId,
        /// and _parentId is the suffix of every messenger token sent on save.
        /// </summary>
        private string _vesselId;
        private string _ratingId;
        private string _parentId;
        /// <summary>
        /// Chooses the save path: true calls the service, false only passes the comment back
        /// through the messenger.
        /// </summary>
        private bool _isFinalSave;
        private string _commentSource;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private InspectionRatingHeaderDetailViewModel _ratingHeaderDetails;
        public InspectionRatingHeaderDetailViewModel RatingHeaderDetails
        {
            get => _ratingHeaderDetails;
            set
            {
                Set(() => RatingHeaderDetails, ref _ratingHeaderDetails, value);
            }
        }



        private List<SectionHierarchyResponseViewModel> _sectionHierarchy;
        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get => _sectionHierarchy;
            set
            {
                Set(() => SectionHierarchy, ref _sectionHierarchy, value);
            }
        }

        /// <summary>
        /// Read-only for bindings; code writes the backing field and raises the change by hand.
        /// </summary>
        private string _inspectionType;
        public string InspectionType
        {
            get => _inspectionType;
        }

        private string _comment;
        public string Comment
        {
            get => _comment;
            set
            {
                // Set returns true only when the value actually differs, so rebinding the same
                // text neither marks the screen dirty nor refreshes the command.
                if (Set(() => Comment, ref _comment, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get => _isViewMode;
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommentCommand;
        public RelayCommand SaveCommentCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls the field, so a later read builds a
                // new command.
                if (_saveCommentCommand == null)
                    _saveCommentCommand = new RelayCommand(() => SaveComment(), () => CanSaveComment());
                return _saveCommentCommand;
            }
        }
        #endregion

        #region Constructor
        public UpdateSectionRatingCommentViewModel()
            : base("Update Comment", "Update Comment", null)
        {
            // Sample data for the designer only; at run time the constructor sets nothing.
            if (IsInDesignMode)
            {
                INavigationContext NavContext = NavigationContext.DesignContext();
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(new InspectionRatingHeaderDetail()
                {
                    TemplateName = "VIR Template",
                    HasExplosion = true,
                    HasCaution = true,
                    SectionName = "Bow Portside",
                    AgreedStandardScale = 5
                }, NavContext);

                SectionHierarchy = new List<SectionHierarchyResponseViewModel>{
                    new SectionHierarchyResponseViewModel(new SectionHierarchyResponse (){SectionCode="A",SectionName="HULL",Sequence=1}, NavContext),
                    new SectionHierarchyResponseViewModel(new SectionHierarchyResponse (){SectionCode="A3",SectionName="CARGO TANKS",Sequence=2}, NavContext),
                    new SectionHierarchyResponseViewModel(new SectionHierarchyResponse (){SectionName="Cargo Tank No 1",Sequence=3}, NavContext),
                };

                _inspectionType = "Vessel Inspection Report";
                RaisePropertyChanged(() => InspectionType);
            }
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loads, because they read the vessel and rating ids it stores.
            ExtractNavigationParameters(parameter);
            await GetHeaderDetails();
        }

        public override void RaiseCommandChanges()
        {
            // Makes the UI query CanSaveComment again after the comment or dirty state changes.
            if (SaveCommentCommand != null)
                SaveCommentCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is InspectionNavigationParameter navParam)
            {
                _vesselId = navParam.VesselId;
                _ratingId = navParam.RatingId;
                _parentId = navParam.ParentId;
                _isFinalSave = navParam.IsFinalSave;
                _commentSource = navParam.CommentSource;
                // Written to the backing field rather than the property, so a loaded comment does
                // not mark the screen dirty; the change is raised by hand below.
                _comment = navParam.Comment;

                // Plain text is converted to HTML for the editor: "Hull ok" is converted, while
                // text that already begins with "<!DOCTYPE html" is kept as is, and null or blank
                // text is left unchanged.
                if (!string.IsNullOrWhiteSpace(_comment) && !_comment.StartsWith("<!DOCTYPE html"))
                    _comment = SharedFunctions.GetJobDescriptionInHtmlFormat(_comment);

                RaisePropertyChanged(() => Comment);

                _inspectionType = navParam.InspectionType;
                RaisePropertyChanged(() => InspectionType);
                // AreAccessible is nullable; null and false both give view mode, and only true
                // allows editing.
                _isViewMode = !navParam.AreAccessible.GetValueOrDefault();
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        private async Task GetHeaderDetails()
        {
            AddIsBusy();

            // The previous token is released before a new one is made, and that new token is
            // shared by the hierarchy and rating loads.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The three loads run together; the finally lowers the busy count even if WhenAll
                // throws.
                var headerDetailTasks = new[] { GetVesselHeader(), GetSectionHierarchy(token), GetRatingHeaderDetails(token) };
                await Task.WhenAll(headerDetailTasks);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeader()
        {
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            // Set on every refresh, so a reused header view model picks up the current vessel.
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetSectionHierarchy(CancellationToken token)
        {
            AddIsBusy();

            List<SectionHierarchyResponse> response = null;
            try
            {
                // Without a rating id no call is made, the response stays null and the list below
                // ends up empty.
                if (!string.IsNullOrWhiteSpace(_ratingId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSectionHierarchyList(_ratingId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (response != null && response.Any())
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>(response.Select(section => new SectionHierarchyResponseViewModel(section, NavigationContext)));
                // Sorted by Index, highest first: indexes 1, 2, 3 are shown as 3, 2, 1. The
                // property is set twice, so bindings see two changes.
                SectionHierarchy = SectionHierarchy.OrderByDescending(section => section.Index).ToList();
            }
            else
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
            }
        }

        private async Task GetRatingHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            InspectionRatingHeaderDetail ratingHeaderDetail = null;
            var request = new InspectionRatingHeaderRequest() { VesselId = _vesselId, RatingId = _ratingId };
            try
            {
                if (request != null)
                {
                    ratingHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetRatingHeaderDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // An empty header view model is used when nothing came back, so bindings never get a
            // null header.
            if (ratingHeaderDetail != null)
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(ratingHeaderDetail, NavigationContext);
            else
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(NavigationContext);
        }

        private bool CanSaveComment()
        {
            // Saving needs non-blank text, a navigation context and a dirty context; after a save
            // clears the dirty state, the command stays disabled until the text changes again.
            return !string.IsNullOrWhiteSpace(Comment) && NavigationContext != null && NavigationContext.IsDirty;
        }

        private void SaveComment()
        {
            // The returned task is discarded; the command returns while the service call is still
            // running.
            if (_isFinalSave)
                _ = SaveCommentAsync();
            else
            {
                // With a blank source nothing happens and the screen stays open.
                if (!string.IsNullOrWhiteSpace(_commentSource))
                {
                    // Dirty state is cleared before closing, on both this view model and the
                    // navigation context.
                    ClearIsDirty();
                    if (NavigationContext != null)
                        NavigationContext.ClearIsDirty();

                    // The token is the source plus the parent id, e.g. "AnswerComment" with parent
                    // "42" gives "AnswerComment42". Any other source sends nothing but still
                    // closes the screen.
                    if (_commentSource == "ChildRatingComment")
                        Messenger.Default.Send(Comment, "ChildRatingComment" + _parentId);
                    else if (_commentSource == "TextAnswer")
                        Messenger.Default.Send(Comment, "TextAnswer" + _parentId);
                    else if (_commentSource == "AnswerComment")
                        Messenger.Default.Send(Comment, "AnswerComment" + _parentId);

                    CloseAfterSave();
                }
            }
        }

        private async Task SaveCommentAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            try
            {
                // Without a rating id or comment no request is sent, the response stays null, and
                // the screen stays open with no alert.
                if (!string.IsNullOrWhiteSpace(_ratingId) && !string.IsNullOrWhiteSpace(Comment))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingComment(new SaveInspectionRatingCommentRequest()
                    {
                        RatingId = _ratingId,
                        Comment = Comment
                    }, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Only a successful response closes the screen; a failed or cancelled save leaves it
            // open and dirty.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.SectionRatingCommentSuccessMessage);
                ClearIsDirty();

                if (NavigationContext != null)
                    NavigationContext.ClearIsDirty();

                // Unlike the non-final path, the token here is the parent id alone, with no source
                // prefix.
                Messenger.Default.Send(Comment, _parentId);
                CloseAfterSave();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Each child is cleaned up before its field is nulled, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sectionHierarchy != null)
            {
                _sectionHierarchy.Clear();
                _sectionHierarchy = null;
            }

            if (_ratingHeaderDetails != null)
            {
                _ratingHeaderDetails.Cleanup();
                _ratingHeaderDetails = null;
            }

            _saveCommentCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
