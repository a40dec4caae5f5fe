/*
 * Loads and holds the data for a vessel operational index rating details page. RefreshAsync copies
 * the ids from the navigation parameter into fields, then runs three loads at once under one
 * cancellation token: the vessel header, a rating looked up by rating id, and a rating looked up
 * by source id. The id fields pick the rating lookup: a non-blank source id selects the source
 * lookup and blocks the rating id lookup, so at most one of them sets VoiRatingDetail. Cleanup
 * releases the child view models and the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Data;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.StringResources;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public class ViewVOIRatingDetailsViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _vesselId;
        /// <summary>
        /// A blank source id marks the overall vessel rating and switches RefreshAsync to the
        /// rating id lookup.
        /// </summary>
        private string _sourcePkId;
        private string _moduleId;
        private string _ratingId;
        private VesselPreviewViewModel _vesselHeaderDetail;
        /// <summary>
        /// Comes from the navigation parameter and is read-only from outside; this view model calls
        /// Cleanup on it.
        /// </summary>
        private BaseViewModel _templateViewModel;
        private VoiRatingDetailResponseViewModel _voiRatingDetail;
        private bool _isVesselOverallRating;

        private RelayCommand _navigateVesselCommand;
        #endregion

        #region Properties

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public BaseViewModel TemplateViewModel
        {
            get { return _templateViewModel; }
           
        }

        public VoiRatingDetailResponseViewModel VoiRatingDetail
        {
            get { return _voiRatingDetail; }
           
            set { Set(() => VoiRatingDetail, ref _voiRatingDetail, value); }
        }

        /// <summary>
        /// Flag to check current voi rating detail is for vessel overall rating or child rating
        /// </summary>
        public bool IsVesselOverallRating => _isVesselOverallRating;

        /// <summary>
        /// Built on first access and set to null in Cleanup, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        #endregion

        #region Constructors

        public ViewVOIRatingDetailsViewModel() : base("Vessel Operational Index", "Vessel Operational Index")
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Must run before the loads start, because each load reads the id fields it sets.
            ExtractParamters(parameter);
            ReleaseCurrentCancelationToken();
            // One token is shared by all three loads, so cancelling it stops all of them together.
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Each load catches its own cancellation, so cancelled loads leave their
                // properties unchanged or, for the header, filled with an empty model; other
                // exceptions leave this method after RemoveIsBusy runs.
                await Task.WhenAll(GetVesselHeaderDetailAsync(token), GetVoiRatingDetailByRatingIdAsync(token), GetVoiRatingBySourceIdAsync(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Set after the loads, so it updates even when they were cancelled; a parameter with a
            // RatingId and no source id gives true.
            _isVesselOverallRating = string.IsNullOrWhiteSpace(_sourcePkId);
            RaisePropertyChanged(() => IsVesselOverallRating);
        }

        private void ExtractParamters(object parameter)
        {
            // A parameter of any other type leaves the ids from the previous refresh in place.
            if (parameter is CommonViewNavigationParameter navParam)
            {
                _vesselId = navParam.VesselId;
                _moduleId = navParam.ModuleId;
                _sourcePkId = navParam.SourcePrimaryKeyId;
                _ratingId = navParam.RatingId;
                _templateViewModel = navParam.TemplateViewModel;
                RaisePropertyChanged(() => TemplateViewModel);
            }
        }

        private async Task GetVesselHeaderDetailAsync(CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;
            try
            {
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled or null fetch still gives an empty header view model, so after a normal
            // return VesselHeaderDetail is not null.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        private async Task GetVoiRatingBySourceIdAsync(CancellationToken token)
        {
            // All three ids are required; if any is blank, nothing is fetched and VoiRatingDetail
            // keeps its previous value.
            if (!string.IsNullOrWhiteSpace(_sourcePkId) && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_moduleId))
            {
                VoiRatingDetailResponse result = null;
                try
                {
                    VoiRatingDetailRequest request = new VoiRatingDetailRequest()
                    {
                        SourceId = _sourcePkId,
                        VesselId = _vesselId,
                        VlkModuleId = _moduleId
                    };
                    result = await VMService.DataService.SSMarineAPI.GetVoiRatingBySourceId(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                if (result != null)
                {
                    VoiRatingDetail = new VoiRatingDetailResponseViewModel(result, NavigationContext, false);
                }
            }
        }

        private async Task GetVoiRatingDetailByRatingIdAsync(CancellationToken token)
        {
            // Runs only when there is no source id, so it never competes with the source lookup to
            // set VoiRatingDetail.
            if (!string.IsNullOrWhiteSpace(_ratingId) && string.IsNullOrWhiteSpace(_sourcePkId))
            {
                VoiRatingResponse result = null;
                try
                {
                    result = await VMService.DataService.SSMarineAPI.GetVoiRatingDetailByRatingId(_ratingId, token);
                }
                catch (OperationCanceledException)
                {

                }
                if (result != null)
                {
                    // Copies the rating fields into the same response shape the source lookup
                    // returns, so the page binds to one view model type in both cases.
                    VoiRatingDetailResponse response = new VoiRatingDetailResponse()
                    {
                        RatingId = _ratingId,
                        RatingValue = result.RatingValue,
                        RatingColor = result.RatingColor,
                        RatingIcon = result.Icon,
                        RatingImpact = result.Impact,
                        RatingMeaning = result.Meaning,
                        RatingExample = result.Example
                    };
                    VoiRatingDetail = new VoiRatingDetailResponseViewModel(response, NavigationContext, false);
                }
            }

        }

        private void NavigateVessel()
        {
            // Does nothing unless the loaded header has a non-blank Id.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        public override void Cleanup()
        {
            // The fields are cleared directly, so no property change is raised for the released
            // view models.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }


            if (_templateViewModel != null)
            {
                _templateViewModel.Cleanup();
                _templateViewModel = null;
            }
            if (_voiRatingDetail != null)
            {
                _voiRatingDetail.Cleanup();
                _voiRatingDetail = null;
            }

            _navigateVesselCommand = null;

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Unlike the fields RefreshAsync fills, these setters raise change notification; the next
        /// refresh with a CommonViewNavigationParameter overwrites both ids.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string RatingId
        {
            get { return _ratingId; }
            set
            {
                _ratingId = value;
                RaisePropertyChanged(() => RatingId);
            }
        }
    }

}
