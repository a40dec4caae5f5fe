/*
 * Loads one vessel's header and its operational index rating, using the vessel id taken from the
 * navigation parameter, then builds a scrolling list of rating details for the same vessel.
 * RefreshAsync must read the parameter first, because both loaders and the list read _vesselId.
 * The two loaders run at the same time, and each drops its result if a newer refresh has cancelled
 * its token. The commands open the vessel listing or a rating details dialog, or create the
 * guidance document view model once. Cleanup releases every child view model and the cached
 * commands.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public class VesselOperationalIndexDetailViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set by ExtractParamters or by the VesselId setter; a blank value makes both loaders skip
        /// their service calls.
        /// </summary>
        private string _vesselId;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private VesselVoiRatingResponseViewModel _vesselOperationalIndexRating;
        private VesselVoiRatingDetailScrollCollection _vesselVOIDetailsList;
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _viewVoiDetailsCommand;
        private RelayCommand _navigateToGuidanceDocumentCommand;
        #endregion Private Fields


        #region Public Properties
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public VesselVoiRatingResponseViewModel VesselOperationalIndexRating
        {
            get => _vesselOperationalIndexRating;
            set => Set(() => VesselOperationalIndexRating, ref _vesselOperationalIndexRating, value);
        }

        public VesselVoiRatingDetailScrollCollection VesselVOIDetailsList
        {
            get => _vesselVOIDetailsList;
            set => Set(() => VesselVOIDetailsList, ref _vesselVOIDetailsList, value);
        }

        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get => _guidanceDocumentDetail;
            set => Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value);
        }
        #endregion Public Properties

        #region Commands
        /// <summary>
        /// Each command is created on first access and cached; Cleanup nulls the fields, so the
        /// next access builds a fresh command.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
        public RelayCommand ViewVoiDetailsCommand => _viewVoiDetailsCommand ?? (_viewVoiDetailsCommand = new RelayCommand(ViewVoiDetails));
        public RelayCommand NavigateToGuidanceDocumentCommand => _navigateToGuidanceDocumentCommand ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));
        #endregion Commands

        #region Constructors
        public VesselOperationalIndexDetailViewModel() : base("Vessel Operational Index Details", "Vessel Operational Index Details", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Exceptions other than cancellation pass out of Task.WhenAll and skip the detail list
        /// rebuild below.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // Runs before the token and the loaders, so both loaders read the vessel id for this
            // refresh.
            ExtractParamters(parameter);

            // A new token cancels the previous one, so an earlier refresh still loading does not
            // overwrite this one's results.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                await Task.WhenAll(GetVesselHeaderDetailAsync(cancelToken), GetVesselOperationalIndexAsync(cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // In finally so the busy count stays balanced even when a loader throws.
                RemoveIsBusy();
            }

            // Runs after both loads have settled, cancelled or not, and builds a new collection
            // for the current _vesselId on every refresh.
            VesselVOIDetailsList = new VesselVoiRatingDetailScrollCollection(NavigationContext, _vesselId);
            VesselVOIDetailsList.Refresh();
        }
        /// <summary>
        /// Only overwrites _vesselId when the parameter is a CommonViewNavigationParameter; any
        /// other parameter, including null, keeps the previous id.
        /// </summary>
        private void ExtractParamters(object parameter)
        {
            if (parameter is CommonViewNavigationParameter vesselDetailsNavigationParameter)
            {
                _vesselId = vesselDetailsNavigationParameter.VesselId;
            }
        }
        private async Task GetVesselHeaderDetailAsync(CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A blank id skips the call, leaves vesselDetail null and so yields the empty
                    // header view model below.
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // Checked after the await so a refresh superseded by a newer one leaves the current
            // header untouched instead of overwriting it with stale data.
            if (cancelToken.IsCancellationRequested)
                return;
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                // A missing header still gets a view model, so bindings never see null here,
                // unlike the rating property below.
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        private async Task GetVesselOperationalIndexAsync(CancellationToken token)
        {
            VesselVoiRatingResponse result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.SSMarineAPI.GetVesselVoiRating(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // Same superseded-refresh guard as in the header loader.
            if (token.IsCancellationRequested)
                return;

            if (result != null)
            {
                VesselOperationalIndexRating = new VesselVoiRatingResponseViewModel(result, NavigationContext);
            }
            else
            {
                // The rating is cleared rather than kept, so a vessel with no rating does not show
                // the previous vessel's values.
                VesselOperationalIndexRating = null;
            }
        }

        private void NavigateVessel()
        {
            // Uses the loaded header's Id rather than _vesselId, so nothing happens until a header
            // with an id has loaded.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        private void ViewVoiDetails()
        {
            // RatingId is null when no rating has loaded; the dialog still opens with only the
            // vessel id.
            CommonViewNavigationParameter parameter = new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                RatingId = VesselOperationalIndexRating?.RatingId
            };

            VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, parameter);
        }
        private void NavigateToGuidanceDocument()
        {
            // The view model is built once; later invocations find it non-null and do nothing.
            if (GuidanceDocumentDetail == null)
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(this.NavigationContext,
                        new AttachmentParameters
                        {
                            DocumentSubModule = SubModule.CRW,
                            Category = DocumentCategory.VSTMDM,
                            DctId = DocumentCategoryType.VesselOperationalIndex.GetKeyValue(),
                            SourceId = DocumentCategoryType.VesselOperationalIndex.GetKeyValue(),
                            EtxId = "GLAS00000129"


                        }, null);
        }
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                // The child fields are nulled directly, so no change notification is raised;
                // GuidanceDocumentDetail below goes through its setter and does raise one.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_vesselOperationalIndexRating != null)
            {
                _vesselOperationalIndexRating.Cleanup();
                _vesselOperationalIndexRating = null;
            }

            if (_vesselVOIDetailsList != null)
            {
                _vesselVOIDetailsList.Cleanup();
                _vesselVOIDetailsList = null;
            }

            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }
            _navigateVesselCommand = null;
            _viewVoiDetailsCommand = null;
            _navigateToGuidanceDocumentCommand = null;

            // Called last, after the children held by this view model have been released.
            base.Cleanup();
        }

        #endregion Methods

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                // Raises the notification on every assignment, even when the value has not
                // changed.
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
