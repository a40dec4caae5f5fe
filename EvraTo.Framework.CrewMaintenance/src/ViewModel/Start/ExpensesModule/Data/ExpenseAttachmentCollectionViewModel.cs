/*
 * Manages the attachments of one crew expense detail: stepping through them one at a time, adding
 * files from a file dialog or a drag and drop, deleting after a confirmation, and uploading
 * rotated images from the image viewer. Picked file names go to AddAttachments, which hands them
 * to a navigation call tagged with this instance's ID. Messages on the token "AddDocument"+ID come
 * back to AddDocument, which either adds the entity as is or reads and uploads the file. Every
 * change ends in UpdateCount and RaiseCommandChanges. The zero-based cursor
 * _selectedAttachmentIndex drives navigation, and SelectedItemIndex shows it one-based. Cleanup
 * must run to drop the messenger registration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Helper.Data.CustomBaseBehaviorHandler;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    /// <summary>
    /// Files dragged onto this view model go through the IDropTarget pair: CanDrop decides whether
    /// to accept, then Drop forwards the file names.
    /// </summary>
    public class ExpenseAttachmentCollectionViewModel : BaseEntityCollection<CrewExpenseDetailsAttachmentsViewModel>, IDropTarget
    {
        #region "Event Handler"

        #region Comments
        /// <summary>
        /// Event which calls when the document collection changes
        /// </summary>
        #endregion
        public Action OnDocumentCollectionChanged;

        #region Comments
        /// <summary>
        /// Event which calls when refreshing completes
        /// </summary>
        #endregion
        public Action OnRefreshComplete;

        #region Comments
        /// <summary>
        /// property value changed
        /// </summary>
        #endregion
        public Action OnPropertyValuesChanged;

        #endregion

        #region "Variables"

        #region Comments
        /// <summary>
        /// Expense details id
        /// </summary>
        #endregion
        private int _expenseDetailsId;        

        #region Comments
        /// <summary>
        /// _selectedAttachmentIndex
        /// </summary>
        #endregion
        private int _selectedAttachmentIndex;

        #region Comments
        /// <summary>
        /// _attachmentCount
        /// </summary>
        #endregion
        private int _attachmentCount;

        #region Comments
        /// <summary>
        /// _selectedItemIndex
        /// </summary>
        #endregion
        private int _selectedItemIndex;

        #region Comments
        /// <summary>
        /// _imgViewer
        /// </summary>
        #endregion
        private IControlInstanceProvider _imgViewer;

        #region Comments
        /// <summary>
        /// _nextCommand
        /// </summary>
        #endregion
        private RelayCommand _nextCommand;

        #region Comments
        /// <summary>
        /// _previousCommand
        /// </summary>
        #endregion
        private RelayCommand _previousCommand;

        #region Comments
        /// <summary>
        /// _viewAttachmentCommand
        /// </summary>
        #endregion
        private RelayCommand _viewAttachmentCommand;

        #endregion

        #region "Properties"
        /// <summary>
        /// Supplies FileFilter to CanDrop and receives UploadedFileCount in AddAttachments; Cleanup
        /// sets it to null, which is why AddAttachments checks Parameters first.
        /// </summary>
        AttachmentParameters _parameters;
        #region Comments
        /// <summary>
        /// Parameters
        /// </summary>
        #endregion
        public AttachmentParameters Parameters
        {
            get
            { return _parameters; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set
            { Set(() => Parameters, ref _parameters, value); }
        }

        #region Comments
        /// <summary>
        /// AttachmentCount
        /// </summary>
        #endregion
        public int AttachmentCount
        {
            // Written only by UpdateCount, from the current item count.
            get { return _attachmentCount; }
            set
            { Set(() => AttachmentCount, ref _attachmentCount, value); }
        }

        #region Comments
        /// <summary>
        /// SelectedItemIndex
        /// </summary>
        #endregion
        public int SelectedItemIndex
        {
            // One-based display form of _selectedAttachmentIndex, so cursor 0 shows as 1.
            get { return _selectedItemIndex; }
            set
            { Set(() => SelectedItemIndex, ref _selectedItemIndex, value); }
        }

        #region Comments
        /// <summary>
        /// WpfImgViewer
        /// </summary>
        #endregion
        public IControlInstanceProvider ImgViewer
        {
            // Must be non-null before ConfigureImageRotationBehavior runs, since that method asks
            // it for the rotation behavior handler.
            get { return _imgViewer; }
            set
            { Set(() => ImgViewer, ref _imgViewer, value); }
        }

        #region Comments
        /// <summary>
        /// NextCommand
        /// </summary>
        #endregion
        public RelayCommand NextCommand
        {
            // Created lazily on first read; RaiseCommandChanges tests the backing field so it
            // never builds a command just to notify it.
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(Next, CanNext)); }
        }

        #region Comments
        /// <summary>
        /// PreviousCommand
        /// </summary>
        #endregion
        public RelayCommand PreviousCommand
        {
            // Lazily created like NextCommand; it is enabled while the cursor is above zero.
            get { return _previousCommand ?? (_previousCommand = new RelayCommand(Previous, CanPrevious)); }
        }

        #region Comments
        /// <summary>
        /// ViewAttachmentCommand
        /// </summary>
        #endregion
        public RelayCommand ViewAttachmentCommand
        {
            // Lazily created; it is enabled only while an item is selected.
            get { return _viewAttachmentCommand ?? (_viewAttachmentCommand = new RelayCommand(ViewAttachment, CanViewAttachment)); }
        }
        #endregion

        #region "Constructor"

        #region Comments
        /// <summary>
        /// ExpenseAttachmentCollectionViewModel
        /// </summary>
        /// <param name="expenseDetailsId"></param>
        #endregion
        public ExpenseAttachmentCollectionViewModel(INavigationContext navigationContext, AttachmentParameters parameters, int expenseDetailsId) : base(navigationContext)
        {
            // A zero id puts the view model in local-only mode: AddDocument adds entities without
            // uploading, and Refresh loads nothing.
            _expenseDetailsId = expenseDetailsId;
            // A null argument is replaced, so Parameters stays non-null until Cleanup.
            Parameters = parameters ?? new AttachmentParameters();
            // The viewer has to exist before the next line reads its rotation behavior handler.
            ImgViewer = ControlInstanceProvider.GetNewProvider();
            ConfigureImageRotationBehavior();
            // The token includes ID, so only messages addressed to this instance arrive; Cleanup
            // unregisters with the same token.
            Messenger.Default.Register<EntityChangedMessage<CrewExpenseDetailsAttachmentsViewModel>>(this,
                "AddDocument" + ID, AddDocument);
        }

        #endregion

        #region Comments
        /// <summary>
        /// Add Attachment
        /// </summary>
        /// <param name="documents"></param>
        #endregion
        private void AddDocument(EntityChangedMessage<CrewExpenseDetailsAttachmentsViewModel> documents)
        {
            // Chooses between adding locally (no saved detail yet) and uploading to the detail
            // identified by _expenseDetailsId.
            if (_expenseDetailsId == 0)
            {
                // Added unchanged and not uploaded; unlike CreateExpenseAttachmentViewmodel, no
                // PropertyChanged handler is attached.
                this.Add(documents.Entity);
            }
            else if (_expenseDetailsId != 0)
            {
                var expenseAttachments = documents.Entity;
                // An entity with a blank path adds nothing, but the count and command refresh
                // below still run.
                if (!string.IsNullOrWhiteSpace(expenseAttachments.FilePath))
                {
                    var filePath = expenseAttachments.FilePath;
                    // FileInfo is built from the bare name, so only Name and Extension are used;
                    // for example "C:\scans\receipt.JPG" gives "receipt.JPG" and ".JPG".
                    var filename = Path.GetFileName(filePath);
                    FileInfo info = new FileInfo(filename);
                    // Reads the whole file synchronously; File.ReadAllBytes throws if the path no
                    // longer exists.
                    byte[] base64filevalue = File.ReadAllBytes(filePath);
                    // FileSize is in kilobytes, and Math.Round rounds halves to even: 1536 bytes
                    // gives 1.5, which rounds to 2, and 2560 bytes gives 2.5, which also rounds to
                    // 2.
                    var model = new CrewExpenseDetailsAttachments
                    {
                        Filename = info.Name,
                        FileSize = (long)Math.Round((base64filevalue.Length / 1024.0), 0),
                        FileType = info.Extension,
                        ImageSequence = expenseAttachments.ImageSequence,
                        Base64File = Convert.ToBase64String(base64filevalue),
                        CreatedOn = DateTime.Now,
                        ExpenseDetailId = expenseAttachments.ExpenseDetailId,
                        Notes = expenseAttachments.Notes
                    };
                    // Not awaited, so the UpdateCount below runs before the upload finishes;
                    // UploadDocumentAsync updates the count again when it completes.
                    UploadDocumentAsync(model);
                }
            }
            UpdateCount();
            RaiseCommandChanges();
        }

        #region Comments
        /// <summary>
        /// Upload the Document to the server
        /// </summary>
        /// <param name="document"></param>
        #endregion
        private async void UploadDocumentAsync(CrewExpenseDetailsAttachments document)
        {
            // Stays null on cancellation, and then nothing is added to the collection.
            CrewExpenseDetailsAttachments savedDocument = null;
            // Paired with RemoveIsBusy in the finally block, so the busy counter stays balanced
            // even when the service throws.
            AddIsBusy();
            try
            {
                // A fresh token is made for each upload after the current one is released;
                // ExecuteDeleteAsync does the same, while UploadImageAsync uses
                // GetCurrentCancellationToken instead.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                savedDocument = await VMService.DataService.CrewExpensesService.AddImages(document, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (savedDocument != null)
            {
                // The saved entity returned by the service is wrapped directly, without the
                // PropertyChanged hookup from CreateExpenseAttachmentViewmodel.
                this.Add(new CrewExpenseDetailsAttachmentsViewModel(savedDocument, NavigationContext));
            }
            UpdateCount();
            RaiseCommandChanges();
        }

        #region Comments
        /// <summary>
        /// Update Count
        /// </summary>
        #endregion        
        private void UpdateCount()
        {
            // Gives 0 for a null or empty Items and the item count otherwise.
            AttachmentCount = !(Items == null || !Items.Any()) ? Items.Count() : 0;
            // Recomputed from the cursor, so it reads 1 even when the collection is empty.
            SelectedItemIndex = _selectedAttachmentIndex + 1;
        }

        #region Comments
        /// <summary>
        /// AddAttachments
        /// </summary>
        /// <param name="files"></param>
        #endregion
        private void AddAttachments(IEnumerable<string> files)
        {
            // Parameters becomes null only after Cleanup, and then nothing is navigated.
            if (Parameters != null)
            {
                // The current count is stored on the parameters and also passed as the last
                // navigation argument.
                Parameters.UploadedFileCount = AttachmentCount;
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddCrewExpenseAttachments(NavigationContext, Parameters, files, ID, null, _expenseDetailsId, AttachmentCount);
            }
        }

        #region Comments
        /// <summary>
        /// Create expense attachments
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        #endregion
        private CrewExpenseDetailsAttachmentsViewModel CreateExpenseAttachmentViewmodel(CrewExpenseDetailsAttachments entity)
        {
            // A null entity yields null, which Refresh would then add as a null item.
            if (entity != null)
            {
                // Items built here are flagged IsAttachmentFromAdditionalSection; this path is
                // used only by Refresh.
                var attachmentModel = new CrewExpenseDetailsAttachmentsViewModel(entity, NavigationContext, false)
                { IsAttachmentFromAdditionalSection = true };
                // Any property change on a loaded attachment is forwarded to
                // OnPropertyValuesChanged.
                attachmentModel.PropertyChanged += new PropertyChangedEventHandler(ExpenseAttachment_PropertyChanged);
                return attachmentModel;
            }
            return null;
        }

        #region Comments
        /// <summary>
        /// ExpenseAttachment PropertyChanged
        /// </summary>
        #endregion
        private void ExpenseAttachment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Invoked only when a listener is set; it receives no details about which property
            // changed.
            if (OnPropertyValuesChanged != null)
            {
                OnPropertyValuesChanged();
            }
        }

        #region Comments
        /// <summary>
        /// CanDelete
        /// </summary>
        #endregion
        protected override bool CanDelete()
        {
            // Used both for the command state and as a guard inside ExecuteDelete.
            return SelectedItem != null;
        }

        #region Comments
        /// <summary>
        /// ExecuteDelete
        /// </summary>
        /// <param name="item"></param>
        #endregion
        protected override Task ExecuteDelete(CrewExpenseDetailsAttachmentsViewModel item)
        {
            // Returns a completed task at once; the deletion itself starts only from the dialog's
            // Closed callback.
            if (CanDelete())
            {
                DialogParameters dialogParamaters = new DialogParameters()
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (bool? value) =>
                    {
                        // A null result, such as a dismissed dialog, counts as "No".
                        if (value.GetValueOrDefault())
                        {
                            // Started without awaiting, so ExecuteDelete never observes its
                            // outcome.
                            Task task = ExecuteDeleteAsync(item);
                        }
                    },
                };
                VMService.DialogService.Confirm(dialogParamaters);
            }
            return Task.FromResult((object)null);
        }

        #region Comments
        /// <summary>
        /// ExecuteDeleteAsync
        /// </summary>
        /// <param name="item"></param>
        #endregion
        private async Task ExecuteDeleteAsync(CrewExpenseDetailsAttachmentsViewModel item)
        {
            // Stays null when the call is cancelled or the service returns nothing, and then the
            // collection is left unchanged.
            CrewExpenseDetailsAttachments deletedDocument = null;
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var document = await VMService.DataService.CrewExpensesService.DeleteImage(item.Entity, token);
                deletedDocument = document;
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (deletedDocument != null)
            {
                // The item is matched by Id rather than by reference; when no match exists,
                // FirstOrDefault gives null and Remove returns false.
                if (this.Remove(Items.FirstOrDefault(x => x.Id == deletedDocument.Id)))
                {
                    UpdateCount();
                    // Moves the cursor back after a removal; for example, 3 items with cursor 2
                    // become 2 items with cursor 1, shown as 2. At cursor 0, Previous does
                    // nothing.
                    Previous();
                }
            }
            // Runs whether or not anything was removed, so the count and commands match the
            // collection.
            UpdateCount();
            RaiseCommandChanges();
        }

        #region Comments
        /// <summary>
        /// Load next image
        /// </summary>
        #endregion
        private void Next()
        {
            // Guarded so that a stale command state cannot push the cursor past the end.
            if (CanNext())
            {
                _selectedAttachmentIndex++;
                SelectedItemIndex = _selectedAttachmentIndex + 1;
                // The indexer uses the zero-based cursor; for example, Count 3 and cursor 1
                // becomes cursor 2, shown as 3, after which CanNext is false.
                SelectedItem = this[_selectedAttachmentIndex];
                RaiseCommandChanges();
            }
        }

        #region Comments
        /// <summary>
        /// CanNext
        /// </summary>
        #endregion
        private bool CanNext()
        {
            // For an empty collection the bound is -1, so this is false.
            return _selectedAttachmentIndex < this.Count - 1;
        }

        #region Comments
        /// <summary>
        /// Load previous image
        /// </summary>
        #endregion
        private void Previous()
        {
            if (CanPrevious())
            {
                // Mirrors Next; CanPrevious keeps the cursor at 0 or above.
                _selectedAttachmentIndex--;
                SelectedItemIndex = _selectedAttachmentIndex + 1;
                SelectedItem = this[_selectedAttachmentIndex];
                RaiseCommandChanges();
            }
        }

        #region Comments
        /// <summary>
        /// CanPrevious
        /// </summary>
        #endregion
        private bool CanPrevious()
        {
            // Checks only the cursor and not the item count.
            return _selectedAttachmentIndex > 0;
        }

        #region Comments
        /// <summary>
        /// Open document
        /// </summary>
        #endregion
        private void ViewAttachment()
        {
            if (CanViewAttachment())
            {
                // Opening the file is left to the selected attachment's own ViewFile.
                SelectedItem.ViewFile();
            }
        }

        #region Comments
        /// <summary>
        /// CanView attachments
        /// </summary>
        #endregion
        private bool CanViewAttachment()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Configure the default rotation image behavior
        /// </summary>
        private void ConfigureImageRotationBehavior()
        {
            // Needs ImgViewer to be set, which the constructor does just before calling this
            // method.
            ImageViewerRotationBehaviorHandler rotationHandler = ImgViewer.GetBehaviorHandler<ImageViewerRotationBehaviorHandler>();

            // Hands over a temp-folder save location, a GUID-based file name in "N" form (32 hex
            // digits without hyphens), the upload callback, an info alert on success and an error
            // alert that shows the exception message.
            rotationHandler.ConfigureSave(() => Path.Combine(Path.GetTempPath(), $"CrewExpenseImageViewer_Rotated"),
                                          () => Guid.NewGuid().ToString("N"),
                                          UploadImageAsync,
                                          (string imgLocation) => VMService.DialogService.AlertOnUI(MessageType.Info, "Image updated successfully!"),
                                          (Exception exp) => VMService.DialogService.AlertOnUI(MessageType.Error, exp.Message));
        }

        /// <summary>
        /// Callback when image is rotated to upload the new image
        /// </summary>
        /// <param name="newImagePath">The local image file path</param>
        /// <returns>Returns the flag if completed or not</returns>
        private async Task<bool> UploadImageAsync(string newImagePath)
        {
            // The file is read before AddIsBusy, so a read failure throws without touching the
            // busy counter.
            string base64FileData = Convert.ToBase64String(File.ReadAllBytes(newImagePath));
            CrewExpenseDetailsAttachments response = null;
            AddIsBusy();

            try
            {
                // Sends only Id, ExpenseDetailId and the new content, all taken from SelectedItem
                // at the moment of upload.
                response = await VMService.DataService.CrewExpensesService.UpdateImage(new CrewExpenseDetailsAttachments()
                {
                    Id = SelectedItem.Id,
                    ExpenseDetailId = SelectedItem.ExpenseDetailId,                    
                    Base64File = base64FileData
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Reports success only when the service returned an entity; a cancellation gives
            // false.
            return response != null;
        }

        #region Comments
        /// <summary>
        /// CanDropTarget
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        #endregion
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only file drag data counts; other drag payloads are ignored.
            var Files = data.OfType<FileDragData>().ToList();

            // With no files the drop is refused without reading the size setting.
            bool canDrop = Files.Any();
            // After Cleanup, _parameters is null and a null filter is passed on.
            var fileFilter = _parameters?.FileFilter;

            if (canDrop)
            {
                double defaultAttachmentMaxSize = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;

                // Extension and size checks are left to CanUploadFiles, with the global default
                // attachment size limit.
                canDrop = CrewExpenseDetailsAttachmentsViewModel.CanUploadFiles(Files.Select(x => x.FileName).ToArray(), fileFilter, defaultAttachmentMaxSize);
            }

            return canDrop;
        }

        #region Comments
        /// <summary>
        /// Drop
        /// </summary>
        /// <param name="data"></param>
        #endregion
        public void Drop(IEnumerable<IDragData> data)
        {
            // Drop forwards the names unchanged; any checking of the files happens in CanDrop.
            var Files = data.OfType<FileDragData>().ToList();
            AddAttachments(Files.Select(x => x.FileName));
        }

        #region Comments
        /// <summary>
        /// CanAdd
        /// </summary>
        /// <returns></returns>
        #endregion
        protected override bool CanAdd()
        {
            // Always true, so the guard in ExecuteAdd always passes.
            return true;
        }

        #region Comments
        /// <summary>
        /// ExecuteAdd
        /// </summary>
        /// <returns></returns>
        #endregion
        protected override void ExecuteAdd()
        {
            if (CanAdd())
            {
                // Pairs of description|pattern; the last entry matches all five extensions,
                // including gif, which has no entry of its own.
                string fileFilter = "bmp files (.bmp)|*.bmp|png files (.png)|*.png|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|" +
                           "All Files|*.bmp;*.gif;*.jpeg;*.jpg;*.png";
                VMService.DialogService.OpenFileDialog(CrewExpenseDetailsAttachmentsViewModel.GetDialogParameters(fileFilter),
                    (bool? b, FileDialogParameters result) =>
                    {
                        // Comparing b to true also treats a null result as a cancel.
                        if (b == true && result.FileNames != null && result.FileNames.Any())
                        {
                            AddAttachments(result.FileNames);
                        }
                    });
                // Runs straight after the dialog call, not from its callback.
                RaiseCommandChanges();
            }
        }

        #region Comments
        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        #endregion
        protected async override Task Refresh(CancellationToken token)
        {
            // With a zero detail id there is nothing to load, and the collection is left as it is.
            if (_expenseDetailsId != 0)
            {
                AddIsBusy();
                List<CrewExpenseDetailsAttachments> images = null;
                try
                {
                    // A cancellation leaves images null, which clears the list and resets the
                    // cursor to 0.
                    images = await VMService.DataService.CrewExpensesService.GetExpenseImagesByDetailId(_expenseDetailsId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Runs whether or not the load succeeded, before any new items are added.
                Reset();
                // Clamps the cursor to the new range; for example, cursor 4 with 3 images gives
                // min(4, 2) = 2, and with 0 images gives min(4, -1) = -1, raised to 0.
                _selectedAttachmentIndex = Math.Max(0, Math.Min(_selectedAttachmentIndex, (images?.Count ?? 0) - 1));
                if (images != null && images.Any())
                {
                    // The selected index is kept, limited to the new item count, so the one-based
                    // display position comes from the index kept before the refresh.
                    AddRange(images.Select(x => CreateExpenseAttachmentViewmodel(x)).ToList());
                    SelectedItemIndex = _selectedAttachmentIndex + 1;
                }
                // Fires before UpdateCount, so handlers still see the previous AttachmentCount.
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
                UpdateCount();
            }
        }

        #region Comments
        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        #endregion
        protected override void RaiseCommandChanges()
        {
            // Listeners are notified on every call, including plain Next and Previous navigation.
            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged();
            }

            #region Comments
            // consider is the command is already created before calling it RaiseCanExecuteChanged
            #endregion
            if (_nextCommand != null)
            {
                NextCommand.RaiseCanExecuteChanged();
            }
            if (_previousCommand != null)
            {
                PreviousCommand.RaiseCanExecuteChanged();
            }
            if (_viewAttachmentCommand != null)
            {
                ViewAttachmentCommand.RaiseCanExecuteChanged();
            }
            // The base refresh runs last, after this class's own commands.
            base.RaiseCommandChanges();
        }

        #region Comments
        /// <summary>
        /// on Selected Item Changed
        /// </summary>
        #endregion
        protected override void OnSelectedItemChanged()
        {
            // Lower-case extensions with a leading dot, matching what FileInfo.Extension gives
            // after ToLower.
            List<string> imageExtensions = new List<string>() { ".bmp", ".png", ".jpeg", ".jpg", ".gif" };
            // Items whose Id is 0 get no thumbnail.
            if (SelectedItem != null && SelectedItem.Id != 0)
            {
                // Lower-casing lets ".JPG" match ".jpg".
                if (imageExtensions.Any(x => x == SelectedItem.FileType.ToLower()))
                {
                    SelectedItem.SetThumbnailImage();
                }
            }
            // The base handling always runs, whether or not a thumbnail was set.
            base.OnSelectedItemChanged();
        }

        #region Comments
        /// <summary>
        /// Clean
        /// </summary>
        #endregion
        public override void Cleanup()
        {
            // The token must match the one used in the constructor, or the handler stays
            // registered.
            Messenger.Default.Unregister<EntityChangedMessage<CrewExpenseDetailsAttachmentsViewModel>>(this, "AddDocument" + ID, AddDocument);

            _parameters?.Cleanup();
            _parameters = null;

            // The viewer is cleaned up before the reference is cleared.
            ImgViewer?.Cleanup();
            ImgViewer = null;

            // Clearing the delegates stops later calls from reaching the old listeners.
            OnDocumentCollectionChanged = null;
            OnRefreshComplete = null;

            // With the fields null, RaiseCommandChanges skips the commands, though reading a
            // command property would create a new one.
            _nextCommand = null;
            _previousCommand = null;
            _viewAttachmentCommand = null;

            // The base cleanup runs last, after this class's own state is released.
            base.Cleanup();
        }
    }
}
