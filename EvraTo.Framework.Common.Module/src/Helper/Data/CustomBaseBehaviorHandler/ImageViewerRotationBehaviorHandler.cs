/*
 * Stores five delegates for saving from a VImageViewer: providers for the folder path and file
 * name, an async upload function, and success and error callbacks. ConfigureSave replaces all five
 * together, and attaching or detaching the viewer does nothing beyond the base class.
 */
using System;
using System.Threading.Tasks;


namespace EvraTo.Framework.Common.Module.Helper.Data.CustomBaseBehaviorHandler
{
    public partial class ImageViewerRotationBehaviorHandler : BaseBehaviorHandler<EvraTo.Framework.Resource.Controls.VImageViewer.VImageViewer>
    {
        private Func<string> _folderPathProvider;
        private Func<string> _fileNameProvider;
        /// <summary>
        /// Takes a string and reports success as a bool when its task completes.
        /// </summary>
        private Func<string, Task<bool>> _uploadAsyncHandler;
        private Action<string> _onSuccessCallback;
        private Action<Exception> _onErrorCallback;

        /// <summary>
        /// Sets where a rotated image is written, how it is uploaded and whom to tell of the result.
        /// </summary>
        public void ConfigureSave(Func<string> folderPathProvider, Func<string> fileNameProvider, Func<string, Task<bool>> uploadAsyncHandler, Action<string> onSuccessCallback, Action<Exception> onErrorCallback)
        {
            _folderPathProvider = folderPathProvider;
            _fileNameProvider = fileNameProvider;
            _uploadAsyncHandler = uploadAsyncHandler;
            _onSuccessCallback = onSuccessCallback;
            _onErrorCallback = onErrorCallback;
        }

        protected override void OnAttach(EvraTo.Framework.Resource.Controls.VImageViewer.VImageViewer control)
        {
        }

        protected override void OnDetach(EvraTo.Framework.Resource.Controls.VImageViewer.VImageViewer control)
        {
        }
        public override void Cleanup()
        {
            // Detaches through the base first, then drops the delegates so the handler holds no
            // references to whatever they capture; ConfigureSave must be called again before any
            // reuse.
            base.Cleanup();
            this._folderPathProvider = null;
            this._fileNameProvider =null;
            this._uploadAsyncHandler = null;
            this._onSuccessCallback = null;
            this._onErrorCallback = null;
        }
    }
}
