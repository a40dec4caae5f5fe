using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// This is a legacy attachment list that picks files through a dialog or by drag-and-drop. The
    /// actual upload is handed to the planned-maintenance navigation.
    /// </summary>
    [Obsolete("This class is not used anymore.")]
    public class AttachmentCollectionViewModel : BaseEditableCollection<AttachmentWrapper>, IDropTarget
    {
        #region Private Fields
        private string _matchId;
        private string _vesselId;
        private DocumentCategory _category;
        private CloudDocumentFieldIndex _fieldIndex;
        private string _filter;
        private AttachmentWrapper _selectedAttachment;
        private RelayCommand _addCommand;
        #endregion

        #region Command Bindings
        /// <summary>
        /// Gets or sets the selected attachment.
        /// </summary>
        /// <value>
        /// The selected attachment.
        /// </value>
        public AttachmentWrapper SelectedAttachment
        {
            get { return _selectedAttachment; }
            set
            {
                 // The command state is refreshed even when the selection did not change.
                 Set(() => SelectedAttachment, ref _selectedAttachment, value);
                RaiseCommandChange();
            }
        }

        /// <summary>
        /// Gets the add command.
        /// </summary>
        /// <value>The add command.</value>
        public RelayCommand AddCommand
        {
            // The command is created lazily and then reused. Cleanup clears it, so the next read
            // builds a new one.
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddAttachments)); }
        }



        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="matchId">The match identifier.</param>
        /// <param name="category">The undertaking category.</param>
        public AttachmentCollectionViewModel(INavigationContext context, string vesselId, string matchId, DocumentCategory category, CloudDocumentFieldIndex fieldIndex, string filters = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png")
            : base(context)
        {
            // Registering here ties this instance to the default messenger until Cleanup
            // unregisters it.
            Messenger.Default.Register<EntityChangedMessage<AttachmentWrapper>>(this, EntityUpdated);
            _matchId = matchId;
            _vesselId = vesselId;
            _category = category;
            _fieldIndex = fieldIndex;
            _filter = filters;
        }

        /// <summary>
        /// Used during search mode
        /// </summary>
        /// <param name="context"></param>
        /// <param name="items"></param>
        /// <param name="category"></param>
        public AttachmentCollectionViewModel(INavigationContext context, List<CloudDocumentSearchResponse> items, DocumentCategory category)
            : base(context)
        {
            // The wrappers are numbered from 1 in list order, so three results become 1, 2 and 3.
            // An empty list adds nothing, and a null list throws.
            var count = 0;
            AddRange(items.Select(x => new AttachmentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel(x, NavigationContext, false), ++count)));
        }

        /// <summary>
        /// To enable the design view with dummy data.
        /// </summary>
        public AttachmentCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var count = 0;
                Add(new AttachmentWrapper(NavigationContext, new CloudDocumentSearchResponseViewModel { CloudDocumentIdentifier = "GLAS00143653", DocumentFilename = "ARCAD.pdf", UploadDate = DateTime.Now}, ++count));
            }
        }

        #endregion


        /// <summary>
        /// Refreshes the items.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            // Nothing is reloaded from a source. The items only come from the constructors, so a
            // refresh keeps the current contents.
            return Task.FromResult<AttachmentWrapper>(null);
        }

        /// <summary>
        /// Opens the file dialog then takes action on the returned file(s).
        /// </summary>
        private void AddAttachments()
        {
            VMService.DialogService.OpenFileDialog(AttachmentWrapper.GetDialogParameters(_filter), (b, result) =>
            {
                // The picked files are forwarded only when the dialog was confirmed and at least
                // one file came back. Cancelling does nothing.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
        }

        /// <summary>
        /// Once we have final list of files, trigger the navigation that adds them as attachments.
        /// </summary>
        /// <param name="files">The files.</param>
        private void AddAttachments(IEnumerable<string> files)
        {
            // Only the vessel and match ids are passed along. The category and field index stored
            // in the constructor are not used here.
            VMService.ModuleNavigationService.PlannedMaintenance.ReportWorkDoneNavigateAddAttachments(NavigationContext, _vesselId, _matchId, files);
        }

        private bool CanViewFile()
        {
            // Viewing needs both a selection and the wrapper's own approval.
            return SelectedAttachment != null && SelectedAttachment.CanViewFile();
        }

        /// <summary>
        /// Views the selected file.
        /// </summary>
        private async void ViewFile()
        {
            if (CanViewFile())
            {
                await SelectedAttachment.ViewFile();
            }
        }

        private void RaiseCommandChange()
        {
            // The add command is always created by this access, so the null check never skips it.
            AddCommand?.RaiseCanExecuteChanged();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only file drags are considered; other drag data is ignored.
            var fileList = data.OfType<FileDragData>().ToList();

            if (fileList.Any())
            {
                var validFile = AttachmentWrapper.CanUploadFiles(fileList.Select(x => x.FileName).ToArray(), _filter);
                // A drop is allowed when at least one file passes the filter. A null result counts
                // as no valid files.
                return validFile?.Any() == true;
            }

            return false;
        }

        /// <summary>
        /// Every dragged file is forwarded without being checked against the filter again, so this
        /// relies on CanDrop having gated the drop.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            var fileList = data.OfType<FileDragData>().ToList();

            AddAttachments(fileList.Select(x => x.FileName));
        }

        /// <summary>
        /// When an attachment has been updated, force the whole collection to update.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void EntityUpdated(EntityChangedMessage<AttachmentWrapper> message)
        {
            // Any wrapper change from any sender triggers a full refresh.
            Refresh();
        }

        /// <summary>
        /// Cleanups this instance. Basically releasing memory of child viewmodels that is running events
        /// </summary>
        public override void Cleanup()
        {
            // Setting the selection to null also goes through the setter, which raises property
            // and command notifications during cleanup.
            if (SelectedAttachment != null)
            {
                SelectedAttachment.Cleanup();
                SelectedAttachment = null;
            }

            if (_addCommand != null)
            {
                _addCommand = null;
            }

            // Unregistering must happen before base cleanup, so the messenger stops delivering to
            // this instance.
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentWrapper>>(this, EntityUpdated);

            base.Cleanup();
        }
    }
}
