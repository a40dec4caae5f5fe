/*
 * Shows a spare or consumable part's details and image, with an optional vessel header above them.
 * RefreshAsync copies a PMSNavigationParameter into private fields, and GetViewDataAsync then
 * refreshes the vessel header and picks one image source. The sources are a URL that came with the
 * part details, a catalogue item lookup, or a spare part lookup by _vivId followed by embedded
 * bytes or a document-store download. Each remote call is wrapped in AddIsBusy/RemoveIsBusy and
 * ignores OperationCanceledException, so a cancelled call leaves its result null. Cleanup releases
 * the child view models and the image.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ImageEditor;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Threading;

using EvraTo.DataServices;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Framework.Common.Module.ViewModel.Spares
{
    public class ViewSpareImageViewModel : BaseNavigationViewModel
    {
        private String _vesselId;
        private String _vivId;
        private String _catalogItemId;
        private String _imageUrl;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SparePartDetailViewModel _spareDetails;
        private BitmapImage _spareImage;
        /// <summary>
        /// Backs the read-only ShowVesselHeader property; it is written only in
        /// ExtractNavigationParameters.
        /// </summary>
        private Boolean _showVesselHeader;

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set<VesselHeaderDetailViewModel>(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SparePartDetailViewModel SpareDetails
        {
            get { return _spareDetails; }
            set { Set<SparePartDetailViewModel>(() => this.SpareDetails, ref _spareDetails, value); }
        }

        public BitmapImage SpareImage
        {
            get { return _spareImage; }
            set { Set<BitmapImage>(() => this.SpareImage, ref _spareImage, value); }
        }

        /// <summary>
        /// There is no setter, so the change notification is raised by hand where the field is
        /// assigned.
        /// </summary>
        public Boolean ShowVesselHeader
        {
            get { return _showVesselHeader; }
        }

        #endregion Properties

        #region Construstor


        public ViewSpareImageViewModel()
            : base("View Spare/Consumable Image", "View Spare/Consumable image", (BaseIconViewModel)null)
        {
        }


        #endregion Construstor

        #region Methods

        #region Refresh and extract navigation data

        /// <summary>
        /// Parameters must be extracted first because GetViewDataAsync reads the fields they set.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetViewDataAsync();
        }

        private void ExtractNavigationParameters(Object parameter)
        {
            // If the parameter is not a PMSNavigationParameter, the fields keep their values from
            // the previous refresh.
            var navdata = parameter as PMSNavigationParameter;
            if(navdata != null)
            {
                _vesselId = navdata.VesselId;
                _vivId = navdata.VivId;
                _catalogItemId = navdata.CatalogItemId;
                _imageUrl = navdata.ImageUrl;
                if(navdata.PartDetail != null)
                {
                    // Setting SpareDetails here is what lets GetViewDataAsync take the URL branch;
                    // without PartDetail, a URL alone is not enough.
                    SpareDetails = new SparePartDetailViewModel(navdata.PartDetail, NavigationContext);
                }

                // A null, empty or whitespace vessel id such as " " hides the header.
                _showVesselHeader = !String.IsNullOrWhiteSpace(_vesselId);
                RaisePropertyChanged(() => ShowVesselHeader);
            }
        }

        /// <summary>
        /// Get View Data
        /// </summary>
        /// <returns></returns>
        private async Task GetViewDataAsync()
        {
            //Get Vessel Detail
            await GetVesselHeaderDetail();
            // The image URL is used only when part details arrived with the navigation. Otherwise
            // a catalogue item id wins over the _vivId lookup.
            if (SpareDetails != null && !String.IsNullOrWhiteSpace(_imageUrl))
            {
                //load image from URL
                LoadImageFromURL(_imageUrl);
            }
            else if(!String.IsNullOrWhiteSpace(_catalogItemId))
            {
                // Fills SpareDetails and, when the catalogue item has an image URL, loads the
                // image in one step.
                await GetCatalogItemDetail();
            }
            else
            {
                //Get spare part detail by vivID
                await GetSparePartDetail();

                //Get image
                Stream stream = null;
                // Embedded bytes are preferred. An empty array falls through to the document-store
                // download by PartImageEttId.
                if(SpareDetails.PartImageByteData != null && SpareDetails.PartImageByteData.Length > 0)
                {
                    stream = new MemoryStream(SpareDetails.PartImageByteData);
                }
                else if (!String.IsNullOrWhiteSpace(SpareDetails.PartImageEttId))
                {
                    stream = await SetSpareImage(SpareDetails.PartImageEttId);
                }

                // A null or zero-length stream leaves SpareImage unchanged, so no empty download
                // is decoded.
                if(stream != null && stream.Length > 0)
                {
                    SpareImage = SharedFunctions.GetImage(stream);
                }
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is updated before each refresh.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            // The busy count is raised here and lowered in finally, so a failed refresh still
            // clears the busy state.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Get Spare Part Detail
        /// </summary>
        /// <returns></returns>
        private async Task GetSparePartDetail()
        {
            if (!String.IsNullOrWhiteSpace(_vivId))
            {
                SparePartDetail partDetail = null;
                // A cancelled request leaves partDetail null and falls into the else branch below.
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    partDetail = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailLight(_vivId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if(partDetail != null)
                {
                    SpareDetails = new SparePartDetailViewModel(partDetail, NavigationContext);
                }
                else
                {
                    // An empty view model is assigned when the lookup returns nothing or is
                    // cancelled, so SpareDetails is not left null.
                    SpareDetails = new SparePartDetailViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Download the spare image from the document store
        /// </summary>
        /// <param name="ettId">ETT Id</param>
        /// <returns></returns>
        private async Task<Stream> SetSpareImage(String ettId)
        {
            // The request pairs the part's ettId with a fixed EtxId.
            DownloadDocumentRequest request = new DownloadDocumentRequest
            {
                EttId = ettId,
                EtxId = "GLAS00000088"
            };
            CloudDocumentData cloudFileDetail = null;
            AddIsBusy();
            // A default CancellationToken is never signalled, so this download does not follow the
            // view's current cancellation token.
            CancellationToken cancellationToken = new CancellationToken();
            try
            {
                cloudFileDetail = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentData(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Returns null when the call was cancelled or returned no document.
            return cloudFileDetail?.DocumentByteStream;
        }

        /// <summary>
        /// Get Catalogue Item
        /// </summary>
        /// <returns></returns>
        private async Task GetCatalogItemDetail()
        {
            if (!String.IsNullOrWhiteSpace(_catalogItemId))
            {
                CatalogueItemDetails partDetail = null;
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    partDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogItemDetail(_catalogItemId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (partDetail != null)
                {
                    // Only name, maker reference, drawing position and plate sheet number are
                    // carried over from the catalogue item; the other fields keep their defaults.
                    SparePartDetail detail = new SparePartDetail
                    {
                        VesselInventoryName = partDetail.PartName,
                        MakerReferenceNumber = partDetail.MakersRef,
                        DrawingPosition = partDetail.DrawingPos,
                        PlateSheetNumber = partDetail.PlateSheetNumber
                    };
                    SpareDetails = new SparePartDetailViewModel(detail, NavigationContext);
                    if(!String.IsNullOrWhiteSpace(partDetail.ImageUrl))
                    {
                        LoadImageFromURL(partDetail.ImageUrl);
                    }                    
                }
                else
                {
                    // Keeps SpareDetails non-null when the catalogue lookup fails or is cancelled.
                    SpareDetails = new SparePartDetailViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Load Image from URL
        /// </summary>
        /// <param name="imageUrl"></param>
        private void LoadImageFromURL(String imageUrl)
        {
            // A new BitmapImage is assigned first so bindings get the new instance. Its UriSource
            // can only be set between BeginInit and EndInit.
            SpareImage = new BitmapImage();
            SpareImage.BeginInit();
            // The Uri constructor throws for a relative or malformed string, because
            // UriKind.Absolute is required.
            SpareImage.UriSource = new Uri(imageUrl, UriKind.Absolute);
            SpareImage.EndInit();
        }

        #endregion Refresh and extract navigation data

        public override void Cleanup()
        {
            // The fields are cleared directly instead of through the setters, so no
            // property-change notifications are raised during cleanup.
            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if(_spareDetails != null)
            {
                _spareDetails.Cleanup();
                _spareDetails = null;
            }

            if(_spareImage != null)
            {
                _spareImage = null;
            }
            // Base cleanup runs last, after the child view models have released their own state.
            base.Cleanup();
        }

        #endregion Methods
    }
}
