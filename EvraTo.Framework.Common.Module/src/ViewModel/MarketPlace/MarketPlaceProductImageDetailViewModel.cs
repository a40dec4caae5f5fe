/*
 * Wraps a marketplace product image entity and keeps a bitmap built from its URL ready for
 * binding. The constructor always wraps a fresh, empty entity, so the bitmap starts out null.
 * Setting ImageUrl to a different value rebuilds the bitmap through OnInitialised, which first
 * clears ProductImageSource and then loads a new bitmap when the URL is not blank.
 */
using System;

using System.Windows.Media.Imaging;
using EvraTo.Framework.Common.Model.Marketplace;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MarketPlace
{
    public class MarketPlaceProductImageDetailViewModel : BaseEntityWrapper<MarketPlaceProductImageDetail>
    {
        #region Fields

        /// <summary>
        /// Built only by OnInitialised; null while the URL is blank.
        /// </summary>
        private BitmapImage _productImageSource;

        #endregion Fields

        #region ENTITY PROPERTIES

        public int? ImageId
        {
            get { return Entity?.imageId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.imageId, value))
                    {
                        Entity.imageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImageId);
                }
            }
        }

        public string ImageUrl
        {
            get { return Entity?.url; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.url, value))
                    {
                        Entity.url = value;
                        AddConditionalIsDirty();
                        // Runs only when the URL really changes, so reassigning the same URL does
                        // not reload the image.
                        OnInitialised();
                    }
                    RaisePropertyChanged(() => ImageUrl);
                }
            }
        }

        #endregion ENTITY PROPERTIES

        #region Constructors

        /// <summary>
        /// The entity is always new and empty, so the image is built again whenever the URL is set.
        /// </summary>
        public MarketPlaceProductImageDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarketPlaceProductImageDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Cleared first so that a blank URL leaves no stale image from the previous one.
            ProductImageSource = null;
            if (!string.IsNullOrWhiteSpace(ImageUrl))
            {
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                // The URL must be absolute; a relative or malformed string makes the Uri
                // constructor throw, leaving the image null.
                logo.UriSource = new Uri(ImageUrl, UriKind.Absolute);
                // OnLoad caches the whole image in memory when it loads, rather than reading the
                // source on demand.
                logo.CacheOption = BitmapCacheOption.OnLoad;
                logo.EndInit();

                ProductImageSource = logo;
            }
        }

        public BitmapImage ProductImageSource
        {
            get
            {
                return _productImageSource;
            }
            set
            {
                Set(() => ProductImageSource, ref _productImageSource, value);
            }
        }
        #endregion Constructors
    }
}
