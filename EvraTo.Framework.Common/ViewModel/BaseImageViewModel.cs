using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An image (for example a document thumbnail) loaded in the background: <see cref="Image"/> is set when the
    /// loading task completes.
    /// </summary>
    public class BaseImageViewModel : BaseViewModel
    {
        private object _image;
        private bool _isLoading;
        private bool _hasFailed;

        /// <summary>
        /// Creates the view model and starts waiting for the image.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="imageLoader">The task that loads the image.</param>
        public BaseImageViewModel(INavigationContext navigationContext, Task<object> imageLoader)
            : base(navigationContext)
        {
            if (imageLoader != null)
            {
                var task = LoadAsync(imageLoader);
            }
        }

        /// <summary>
        /// Gets the loaded image, or null while loading or when loading failed.
        /// </summary>
        public object Image
        {
            get { return _image; }
            private set { Set(() => Image, ref _image, value); }
        }

        /// <summary>
        /// Gets whether the image is loading.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            private set { Set(() => IsLoading, ref _isLoading, value); }
        }

        /// <summary>
        /// Gets whether loading failed.
        /// </summary>
        public bool HasFailed
        {
            get { return _hasFailed; }
            private set { Set(() => HasFailed, ref _hasFailed, value); }
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            Image = null;
            base.Cleanup();
        }

        private async Task LoadAsync(Task<object> imageLoader)
        {
            IsLoading = true;
            try
            {
                Image = await imageLoader;
            }
            catch (Exception)
            {
                HasFailed = true;
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
