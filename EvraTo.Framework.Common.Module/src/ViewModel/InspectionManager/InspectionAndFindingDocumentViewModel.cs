/*
 * Represents one document under a parent record and lets the user delete it. DeleteDocumentCommand
 * is enabled while an entity is loaded. Running it shows a confirmation, and on a yes answer the
 * base class deletes the document. A true message is then broadcast on the Messenger with ParentId
 * as the token, so whatever listens for that parent can refresh. The thumbnail and reference
 * fields are plain bindable properties.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    #region Using Directive
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System.Threading.Tasks;
    using System.Windows.Media;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    #endregion


    public class InspectionAndFindingDocumentViewModel : DocumentDetailViewModel
    {
        #region Private Variables

        private ImageSource _thumbnailImage;
        private byte[] _thumbnailData;
        private string _thumbnailFilePath;
        private string _refNumber;
        private RelayCommand _deleteDocumentCommand;

        #endregion

        #region Public Properties

        public ImageSource ThumbnailImage
        {
            get { return _thumbnailImage; }
        }
        public byte[] ThumbnailData
        {
            get { return this._thumbnailData; }
            set { this.Set(() => ThumbnailData, ref _thumbnailData, value); }
        }
        public string ThumbnailFilePath
        {
            get { return this._thumbnailFilePath; }
            set { this.Set(() => ThumbnailFilePath, ref _thumbnailFilePath, value); }
        }
        public string RefNumber
        {
            get { return this._refNumber; }
            set { this.Set(() => RefNumber, ref _refNumber, value); }
        }
        #endregion

        #region RelayCommands

        public RelayCommand DeleteDocumentCommand
        {
            get
            {
                // Created on first access and then reused, so bindings and CanExecute checks share
                // one instance.
                return _deleteDocumentCommand ?? (_deleteDocumentCommand = new RelayCommand(DeleteDocument, CanDeleteDocument));
            }
        }

        #endregion

        #region Constructor

        public InspectionAndFindingDocumentViewModel(DocumentDetail entity, INavigationContext navigationContext, AttachmentParameters parameters,string parentId)
            : base(entity, navigationContext, parameters, parentId,false)
        {
            // ParentId is also the Messenger token used after a delete, so it has to match the
            // token the parent registered with.
            ParentId = parentId;
        }

        #endregion

        #region Delete

        private bool CanDeleteDocument()
        {
            return Entity != null;
        }
        private void DeleteDocument()
        {
            string msg = "Are you sure you want to delete selected document?";
            VMService.DialogService.Confirm(msg, delete =>
            {
                // The dialog reports its answer as an object, and Convert.ToBoolean turns a null
                // answer into false, so only an explicit yes deletes. The task is started without
                // being awaited, so the callback returns at once.
                if (System.Convert.ToBoolean(delete))
                {
                    var t = DeleteDocumentAsync();
                }
            });
        }

        private async Task DeleteDocumentAsync()
        {
            if (Entity != null)
            {
                await Delete();
            }

            // Sent even when Entity was null and nothing was deleted, so the parent refreshes
            // either way.
            Messenger.Default.Send(true, ParentId);
        }
        #endregion
    }
}
