using System;
using System.Threading.Tasks;


namespace EvraTo.Framework.Common.Module.Helper.Data.CustomBaseBehaviorHandler
{
    public partial class ImageViewerRotationBehaviorHandler : BaseBehaviorHandler<EvraTo.Framework.Resource.Controls.VImageViewer.VImageViewer>
    {
        private Func<string> _folderPathProvider;
        private Func<string> _fileNameProvider;
        private Func<string, Task<bool>> _uploadAsyncHandler;
        private Action<string> _onSuccessCallback;
        private Action<Exception> _onErrorCallback;
        /// <summary>
        /// Dropping the delegates releases whatever objects they capture once the handler is
        /// cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            this._folderPathProvider = null;
            this._fileNameProvider =null;
            this._uploadAsyncHandler = null;
            this._onSuccessCallback = null;
            this._onErrorCallback = null;
        }
    }
}
