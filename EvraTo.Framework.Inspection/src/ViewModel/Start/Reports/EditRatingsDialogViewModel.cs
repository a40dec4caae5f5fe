/*
 * Drives a dialog that edits one inspection rating: it loads the rating's data, tracks edits and
 * saves the changed parts. RefreshAsync reads identifiers from a dictionary parameter into fields
 * and swaps in a new cancellation token. It then loads the template grading scales, and only after
 * that loads the headers, present details and questions concurrently, all with that one token.
 * Handlers on the present details and on every loaded question re-check whether saving is allowed.
 * Saving sends the present details with only the dirty questions, and on success clears dirty
 * flags up the navigation chain, notifies listeners keyed by the parent id and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    /// <summary>
    /// Edit Report ratings dialog view model
    /// </summary>
    public class EditRatingsDialogViewModel : BaseNavigationViewModel
    {
        #region FIELDS
        /// <summary>
        /// Identifiers copied from the refresh parameter by ExtractParameters; they keep their
        /// previous values when the parameter is not a dictionary.
        /// </summary>
        string _sectionId;
        string _areaId;
        string _vesselId;
        string _parentId;
        string _reportRatingId;
        string _inspectionId;
        string _inspectionTemplateId;
        /// <summary>
        /// Chooses which identifier is sent as SectionId when questions are loaded: the section id
        /// when true, the area id otherwise.
        /// </summary>
        bool _isComponentRating;

        /// <summary>
        /// View-model state assigned by the load methods and released in Cleanup; after a completed
        /// load these hold non-null values, empty when nothing came back.
        /// </summary>
        private List<SectionHierarchyResponseViewModel> _sectionHierarchy    = default;
        private VesselHeaderDetailViewModel             _vesselHeaderDetail  = default;
        private InspectionRatingHeaderDetailViewModel   _ratingHeaderDetails = default;
        private InspectionRatingPresentDetailViewModel  _presentDetails      = default;
        private SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel> _questionsList = default;

        /// <summary>
        /// Both lists are filtered from one template-scale response by grading scale type; a failed
        /// or skipped load leaves them as they were.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Maintainer.InspectionTemplateScaleDetail> _generalScales     = default;
        private List<EvraTo.Contracts.Custom.Maintainer.InspectionTemplateScaleDetail> _performanceScales = default;
        /// <summary>
        /// Created on first read of SaveCommand and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Section hierarchy property
        /// </summary>
        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get
            {
                return _sectionHierarchy;
            }

            set
            {
                // The MvvmLight Set helper stores the value and raises PropertyChanged only when
                // the new value differs from the old one.
                Set(() => SectionHierarchy, ref _sectionHierarchy, value);
            }
        }

        /// <summary>
        /// Vessel header property
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Rating header detail property
        /// </summary>
        public InspectionRatingHeaderDetailViewModel RatingHeaderDetails
        {
            get
            {
                return _ratingHeaderDetails;
            }

            set
            {
                Set(() => RatingHeaderDetails, ref _ratingHeaderDetails, value);
            }
        }

        /// <summary>
        /// Rating present detail property
        /// </summary>
        public InspectionRatingPresentDetailViewModel PresentDetails
        {
            get
            {
                return _presentDetails;
            }

            set
            {
                Set(() => PresentDetails, ref _presentDetails, value);
            }
        }

        /// <summary>
        /// Questions list property
        /// </summary>
        public SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel> QuestionsList
        {
            get
            {
                return _questionsList;
            }

            set
            {
                Set(() => QuestionsList, ref _questionsList, value);
            }
        }

        /// <summary>
        /// General inspection scales property
        /// </summary>
        public List<EvraTo.Contracts.Custom.Maintainer.InspectionTemplateScaleDetail> GeneralScales
        {
            get
            {
                return _generalScales;
            }

            set
            {
                Set(() => GeneralScales, ref _generalScales, value);
            }
        }

        /// <summary>
        /// Performance inspection scales property
        /// </summary>
        public List<EvraTo.Contracts.Custom.Maintainer.InspectionTemplateScaleDetail> PerformanceScales
        {
            get
            {
                return _performanceScales;
            }

            set
            {
                Set(() => PerformanceScales, ref _performanceScales, value);
            }
        }
        #endregion

        #region COMMANDS

        /// <summary>
        /// Save ratings command property
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Lazy creation, so RaiseCommandChanges has nothing to refresh until the view
                // first reads this property.
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(SaveRatings, CanSave);

                return _saveCommand;
            }
        }
        #endregion


        /// <summary>
        /// Default constructor
        /// </summary>
        public EditRatingsDialogViewModel()
            : base("Edit Ratings", "Edit Ratings", null)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Refresh async method implementation
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Identifiers must be in place before any load runs, since every request below reads
            // them.
            ExtractParameters(parameter);
            // The token from the previous call is released and a new one created; every load in
            // this refresh shares the new token.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            // Scales are awaited alone first; the three loads below start only after the scale
            // load finishes.
            await GetInspectionScaleList(token);

            await Task.WhenAll(
                GetHeaderDetails(token),
                GetRatingsPresentDetails(token),
                GetQuestionsList(token)
            );
        }

        /// <summary>
        /// Re-runs CanSave through RaiseCanExecuteChanged so the save button follows the dirty
        /// state; the property-changed handlers of present details and questions call this.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #region HELPERS
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding every key read below; a missing key
        /// makes the dictionary indexer throw KeyNotFoundException. A null IsComponentRating value
        /// converts to false.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var dict   = parameter as Dictionary<string, object>;
                _vesselId   = Convert.ToString(dict["VesselId"]);
                _parentId   = Convert.ToString(dict["ParentId"]);
                // The "ReportId" entry is kept as the rating id used by every rating request and
                // by the save.
                _reportRatingId = Convert.ToString(dict["ReportId"]);
                _inspectionId   = Convert.ToString(dict["InspectionId"]);
                _sectionId  = Convert.ToString(dict["SectionId"]);
                _areaId     = Convert.ToString(dict["AreaId"]);

                _inspectionTemplateId = Convert.ToString(dict["TemplateId"]);

                _isComponentRating = Convert.ToBoolean(dict["IsComponentRating"]);
            }
        }

        #region DATA_METHODS
        /// <summary>
        /// Get inspection scale mapping
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task GetInspectionScaleList(CancellationToken cancellationToken)
        {
            // Cancellation is swallowed, leaving result null; other exceptions still pass out
            // after the finally block removes the busy mark.
            AddIsBusy();
            IList<EvraTo.Contracts.Custom.Maintainer.InspectionTemplateScaleDetail> result = null;
            try
            {
                // With no template id the service is not called and both scale lists keep their
                // earlier contents.
                if (!string.IsNullOrWhiteSpace(_inspectionTemplateId))
                {
                    result = await VMService.DataService.MaintainerService.GetInspectionTemplateScale(_inspectionTemplateId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Items whose type matches neither key are dropped; for example, 3 GST and 2 PST
                // items give 3 general and 2 performance scales.
                GeneralScales     = result.Where(x => x.IALGradingScaleType == EnumsHelper.GetKeyValue(InspectionGradeScaleType.GST)).ToList();
                PerformanceScales = result.Where(x => x.IALGradingScaleType == EnumsHelper.GetKeyValue(InspectionGradeScaleType.PST)).ToList();
            }
        }

        /// <summary>
        /// Get section/area header details linked with report
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetHeaderDetails(CancellationToken token)
        {
            // Runs the three header loads at once; only the vessel header load takes no
            // cancellation token.
            await Task.WhenAll(
                GetVesselHeader(),
                GetSectionHierarchy(token),
                GetRatingHeaderDetails(token)
            );
        }

        /// <summary>
        /// Get vessel header
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeader()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
            if (VesselHeaderDetail == null)
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);

            VesselHeaderDetail.VesselId = _vesselId;

            // The busy mark surrounds the header refresh so the dialog shows loading while it
            // runs.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Get section hierarchy list
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetSectionHierarchy(CancellationToken token)
        {
            AddIsBusy();
            IEnumerable<EvraTo.Contracts.Custom.Inspections.SectionHierarchyResponse> response = null;
            try
            {
                // Without a report id no request is made and the hierarchy falls back to an empty
                // list below.
                if (!string.IsNullOrWhiteSpace(_reportRatingId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetSectionHierarchyList(_reportRatingId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                SectionHierarchy = response.Select(section => new SectionHierarchyResponseViewModel(section, NavigationContext)).ToList();
                // Ordered from highest Index to lowest, so sections with Index 1, 2, 3 are shown
                // as 3, 2, 1.
                SectionHierarchy = SectionHierarchy.OrderByDescending(section => section.Index).ToList();
            }
            else
            {
                // An empty list rather than null, so bindings and Cleanup find a list even when
                // nothing loaded.
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
            }
        }

        /// <summary>
        /// Get rating header details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetRatingHeaderDetails(CancellationToken token)
        {
            AddIsBusy();

            EvraTo.Contracts.Custom.Inspections.InspectionRatingHeaderDetail ratingHeaderDetail = null;
            var request = new EvraTo.Contracts.Custom.Inspections.InspectionRatingHeaderRequest() { RatingId = _reportRatingId };

            try
            {
                if (request != null)
                {
                    ratingHeaderDetail = await VMService.DataService.VesselServiceCoreAPI.GetRatingHeaderDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A missing or cancelled result still yields an empty header view model, keeping
            // RatingHeaderDetails non-null.
            if (ratingHeaderDetail != null)
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(ratingHeaderDetail, NavigationContext);
            }
            else
            {
                RatingHeaderDetails = new InspectionRatingHeaderDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Get rating present details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetRatingsPresentDetails(CancellationToken token)
        {
            AddIsBusy();

            EvraTo.Contracts.Custom.Inspections.InspectionRatingPresentDetail result = null;

            // Present details are requested by rating and vessel together.
            var request = new EvraTo.Contracts.Custom.Inspections.InspectionRatingPresentRequest() { RatingId = _reportRatingId, VesselId = _vesselId };

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingPresentDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                PresentDetails = new InspectionRatingPresentDetailViewModel(result, NavigationContext);
            }
            else
            {
                // Falls back to an empty view model so the handler below can always be attached.
                PresentDetails = new InspectionRatingPresentDetailViewModel(NavigationContext);
            }

            // Edits to the present details raise PropertyChanged, which re-evaluates whether
            // SaveCommand can run.
            PresentDetails.PropertyChanged += PresentDetails_PropertyChanged;
        }

        private void PresentDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get questions list
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetQuestionsList(CancellationToken token)
        {
            AddIsBusy();

            IList<EvraTo.Contracts.Custom.Inspections.InspectionRatingQuestionDetail> result = null;

            // Component ratings query questions by section id, other ratings by area id.
            var request = new EvraTo.Contracts.Custom.Inspections.InspectionRatingQuestionRequest() { RatingId = _reportRatingId, VesselId = _vesselId, SectionId = _isComponentRating ? _sectionId : _areaId };

            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingQuestionList(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                QuestionsList = new SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel>(NavigationContext, result.Select(question => new InspectionRatingQuestionDetailViewModel(question, NavigationContext)));
            }
            else
            {
                QuestionsList = new SpecialisedObservableCollection<InspectionRatingQuestionDetailViewModel>(NavigationContext);
            }

            // Each loaded question gets the same handler, so editing any one of them re-evaluates
            // save availability; ToList gives ForEach a list to iterate.
            QuestionsList.ToList().ForEach(x => x.PropertyChanged += Question_PropertyChanged);
        }

        private void Question_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        private bool CanSave()
        {
            // Save is allowed when the present details are dirty or at least one question is; null
            // entries are skipped, so with 4 questions of which only one is dirty this returns
            // true.
            return ((PresentDetails != null && PresentDetails.IsDirty) || (QuestionsList != null && QuestionsList.Any(x => x != null && x.IsDirty)));
        }

        private void SaveRatings()
        {
            // RelayCommand runs a synchronous action, so the save task is started and discarded;
            // the command returns before the save completes.
            _ = SaveRatingDetailsAsync();
        }

        private async Task SaveRatingDetailsAsync()
        {
            AddIsBusy();
            // Replaces the current token, the same one a refresh uses, and passes the new one to
            // the save request.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Sends each question's underlying Entity object rather than the view model.
            EvraTo.Contracts.Custom.Inspections.InspectionRatingQuestionDetail GetModifiedEntity(InspectionRatingQuestionDetailViewModel questionDetailViewModel)
            {
                return questionDetailViewModel.Entity;
            }

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            // Present details go whole, but only dirty questions are included: with 5 questions of
            // which 2 are dirty, the list holds 2; when QuestionsList is null the list is null.
            var request = new EvraTo.Contracts.Custom.Inspections.InspectionRatingDetailRequest()
            {
                RatingId   = _reportRatingId,
                VstId      = _inspectionId,
                Rating     = PresentDetails?.Entity,
                Questions  = QuestionsList?.Where(y => y.IsDirty).Select(GetModifiedEntity).ToList()
            };

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingDetails(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // On failure or cancellation nothing further happens, so the dialog stays open with
            // its dirty flags intact for another try.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection rating details updated successfully.");
                // Dirty flags are cleared on this view model, its navigation context and that
                // context's parent, so none of them still reports unsaved changes after the save.
                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }

                // The MvvmLight Messenger delivers true to recipients registered for bool messages
                // under the parent id token.
                Messenger.Default.Send<bool>(response.OperationSuccess, _parentId);
                // Closing comes last, after every listener has been notified.
                CloseAfterSave();
            }
        }
        #endregion

        /// <summary>
        /// Releases child view models and lists in turn, nulling each field, and calls the base
        /// Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_ratingHeaderDetails != null)
            {
                _ratingHeaderDetails.Cleanup();
                _ratingHeaderDetails = null;
            }
            if (_sectionHierarchy != null)
            {
                // Each section view model is cleaned up before the list itself is emptied and
                // dropped.
                if(_sectionHierarchy.Any())
                    _sectionHierarchy.ForEach(section => section.Cleanup());

                _sectionHierarchy.Clear();
                _sectionHierarchy = null;
            }

            if (_presentDetails != null)
            {
                _presentDetails.Cleanup();
                _presentDetails = null;
            }

            if (_questionsList != null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }

            if (_generalScales != null)
            {
                _generalScales.Clear();
                _generalScales = null;
            }

            if (_performanceScales != null)
            {
                _performanceScales.Clear();
                _performanceScales = null;
            }

            // Dropping the command means a later read of SaveCommand builds a new one.
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
