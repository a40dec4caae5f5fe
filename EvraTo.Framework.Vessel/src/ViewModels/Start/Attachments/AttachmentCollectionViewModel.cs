/*
 * Holds the attachment list for one parent record. It builds wrappers from a supplied collection
 * of cloud document entities, one wrapper per document. New files, whether picked in a file dialog
 * or dropped onto the list, are not added here; they are handed to a vessel attachments navigation
 * screen together with the current cap and count. Every collection change recounts the non-deleted
 * items and re-evaluates both commands, so MaxFileAddCount limits further additions through
 * CanAddAttachment. Cleanup drops the stored references and cleans up each item.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Attachments
{
    /// <summary>
    /// ViewModel for a collection of Attachments
    /// </summary>
    [Obsolete]
    public class AttachmentCollectionViewModel : BaseEditableCollection<AttachmentWrapper>, IDropTarget
    {
        #region Constructor

        /// <summary>
        /// Constructor for AttachmentCollectionViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="documents"></param>
        /// <param name="parentId"></param>
        /// <param name="category"></param>
        /// <param name="vesselId"></param>
        public AttachmentCollectionViewModel(INavigationContext context, EntityCollection<CloudDocumentEntity> documents, string parentId, DocumentCategory category, string vesselId) : base(context)
        {
            // The fields are assigned before Refresh is called because RefreshItems reads
            // _documents, _category, _vesselId and _parentId when it builds the wrappers.
            _parentId = parentId;
            _category = category;
            _documents = documents;
            _vesselId = vesselId;
            Refresh();
        }

        /// <summary>
        /// The parameterless constructor uses a design-time navigation context, and in design mode
        /// it shows one empty wrapper as sample data.
        /// </summary>
        public AttachmentCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AddRange(new List<AttachmentWrapper>() { new AttachmentWrapper() });
            }
        }

        #endregion

        /// <summary>
        /// Callback run by RaiseDocumentCollectionChanged at the end of AddAttachment; Cleanup sets
        /// it to null.
        /// </summary>
        public Action OnDocumentCollectionChanged;

        private string _parentId;
        private EntityCollection<CloudDocumentEntity> _documents;
        private DocumentCategory _category;
        private string _vesselId;

        private int? _maxFileAddCount;
        /// <summary>
        /// Optional cap on attachments, where null means no limit; AddAttachments passes it on as 0
        /// when unset. A changed value re-evaluates the add command so the button state follows at
        /// once.
        /// </summary>
        public int? MaxFileAddCount
        {
            get { return _maxFileAddCount; }
            set
            {
                if (Set(() => MaxFileAddCount, ref _maxFileAddCount, value))
                {
                    if (_addAttachmentCommand != null)
                    {
                        _addAttachmentCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        private string _fileFilter;
        public string FileFilter
        {
            get { return _fileFilter; }
            set
            {
                Set(() => FileFilter, ref _fileFilter, value);
            }
        }

        private string _fileTitle;
        public string FileTitle
        {
            get { return _fileTitle; }
            set
            {
                Set(() => FileTitle, ref _fileTitle, value);
            }
        }

        /// <summary>
        /// Number of items not flagged IsDeleted, kept up to date by CountAttachments; for example,
        /// three items with one deleted gives 2.
        /// </summary>
        private int _attachmentsCount;
        /// <summary>
        /// AttachmentsCount
        /// </summary>
        public int AttachmentsCount
        {
            get { return _attachmentsCount; }
            set { Set(() => AttachmentsCount, ref _attachmentsCount, value); }
        }

        #region Commands

        private RelayCommand _addAttachmentCommand;
        /// <summary>
        /// Add an Attachment
        /// </summary>
        public RelayCommand AddAttachmentCommand
        {
            get
            {
                // The command is created lazily on first access, so the RaiseCanExecuteChanged
                // calls elsewhere check the field for null first.
                return _addAttachmentCommand ?? (
                    _addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment));
            }
        }

        private RelayCommand _viewFileCommand;
        /// <summary>
        /// View the file of the selected attachment
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ?? (
                    _viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }

        /// <summary>
        /// Raises all command on change
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_viewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region OverrideMethods

        /// <summary>
        /// After the base handling, the count is recomputed and the add command re-evaluated, so
        /// reaching the cap disables adding immediately.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            CountAttachments();
            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A null item counts as valid; otherwise the wrapper's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(AttachmentWrapper item, IDictionary<string, object> oldValues)
        {
            return item == null || item.Validate();
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            // status stays null outside the vessel view or when the request is cancelled, and it
            // is passed to every wrapper.
            Nullable<int> status = null;
            if (IsVesselView)
            {
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed so the list still loads, with a null status; the
                    // finally block always removes the busy marker.
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (_documents != null && _documents.Any())
            {
                // count is pre-incremented inside the projection, so wrappers get 1-based
                // positions: the first document gets 1, the second 2. ToList runs the projection
                // once before AddRange.
                int count = 0;
                AddRange(_documents.Select(x => new AttachmentWrapper(NavigationContext, x, x.EttFileName, _category, ++count, _vesselId, _parentId, status)).ToList());
            }
        }

        #endregion

        #region Methods

        private void RaiseDocumentCollectionChanged()
        {
            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged();
            }
        }

        /// <summary>
        /// Determine if the AddAttachment command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanAddAttachment()
        {
            // Both the module security permission and room under the cap are required. With
            // MaxFileAddCount 5, a count of 4 allows adding and a count of 5 does not; a null cap
            // always passes the count check.
            var hasPermission = VMService.ModuleService.GetSecurityKey("Vessel", "C674F1A4-73EB-472E-8F00-02B94E951C1A").Permission;
            var hasEnoughChecks = MaxFileAddCount.HasValue ? AttachmentsCount < MaxFileAddCount : true;
            return hasPermission && hasEnoughChecks;
        }

        /// <summary>
        /// Count the attachments
        /// </summary>
        private void CountAttachments()
        {
            // A null or empty Items gives 0. Raising the command changes afterwards lets the add
            // command see the new count.
            AttachmentsCount = (Items != null && Items.Any()) ? Items.Count(x => !x.IsDeleted) : 0;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Add an Attachment
        /// </summary>
        private void AddAttachment()
        {
            // The dialog reports back through a callback, and only a confirmed result (b == true)
            // with at least one file name goes on to AddAttachments; a cancel or an empty
            // selection does nothing.
            VMService.DialogService.OpenFileDialog(AttachmentWrapper.GetDialogParameters(FileFilter), delegate(bool? b, FileDialogParameters result)
            {
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
            // These run once OpenFileDialog returns, whether or not any files were chosen.
            RaiseCommandChanges();
            RaiseDocumentCollectionChanged();
        }

        #region Messages

        /// <summary>
        /// Message handler that appends the entity carried by the message, ignoring a null message
        /// or entity; Cleanup unregisters it under the token "AddDocument" plus the parent id.
        /// </summary>
        private void AddDocument(EntityChangedMessage<AttachmentWrapper> selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                this.Add(selectedDocument.Entity);
            }
        }

        #endregion

        #region ViewFile Command Method

        /// <summary>
        /// Determine if the ViewFile command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanViewFile()
        {
            // ViewFile depends on this check, because it calls SelectedItem without a null test.
            return SelectedItem != null && SelectedItem.CanViewFile();
        }

        /// <summary>
        /// View the selected attachment file
        /// </summary>
        private void ViewFile()
        {
            SelectedItem.ViewFile();
        }

        #endregion

        #endregion

        #region Interface Inmplementation

        /// <summary>
        /// Only file drag data counts and other drag data is ignored. With no files the result is
        /// false; otherwise the wrapper's upload check over all file names decides.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            var files = data.OfType<FileDragData>().ToList();
            var possible = files.Any();
            if (possible)
            {
                possible = AttachmentWrapper.CanUploadFiles(files.Select(x => x.FileName).ToArray());
            }
            return possible;
        }

        /// <summary>
        /// CanDrop is not checked again here; the file names from the file drag data are forwarded
        /// as they are.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            var files = data.OfType<FileDragData>().ToList();
            AddAttachments(files.Select(x => x.FileName));
        }

        #endregion

        #region Adding Attachments

        private void AddAttachments(IEnumerable<string> files)
        {
            // The cap (0 when unset), the current count, the category and the vessel and parent
            // ids go with the files, so the next screen can apply the same limits.
            VMService.ModuleNavigationService.Vessel.NaviagteVesselAttachments(NavigationContext, files, _parentId, MaxFileAddCount ?? 0, AttachmentsCount, _category, _vesselId);
        }

        #endregion

        #region ICleanup

        /// <summary>
        /// The documents collection is the caller's own object, so clearing it also empties it for
        /// the caller. Items are cleaned one by one, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentWrapper>>(this, "AddDocument" + _parentId, AddDocument);
            if (OnDocumentCollectionChanged != null)
                OnDocumentCollectionChanged = null;
            if (_documents != null)
            {
                _documents.Clear();
                _documents = null;
            }
            if (_addAttachmentCommand != null)
                _addAttachmentCommand = null;
            if (_viewFileCommand != null)
                _viewFileCommand = null;
            if (Items != null && Items.Any())
            {
                foreach (AttachmentWrapper item in Items)
                {
                    item.CleanupAll();
                }
            }
            base.Cleanup();
        }

        #endregion
    }
}
