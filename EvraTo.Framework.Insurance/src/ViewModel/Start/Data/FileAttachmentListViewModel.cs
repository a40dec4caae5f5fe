/*
 * Keeps a list of insurance claim document view models and sends new files to an upload screen
 * through navigation instead of adding them itself. Files arrive from a file dialog or from
 * dropped file data, and AddAttachments forwards them with the vessel, claim, category and this
 * list's ID. Finished documents come back through a Messenger registration keyed on "AddDocument"
 * plus the ID, and are then added and watched. Remove only flags the selected item as deleted,
 * while Delete also calls the cloud document service and reports the outcome in an alert.
 * OnItemsChange keeps AttachmentsCount and the OnDocumentCollectionChanged callback in step with
 * every change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Insurance.ViewModel.Start;
using EvraTo.Framework.Insurance.ViewModel.Start.Attachment;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    [Obsolete("This class is not used anymore.")]
    public class FileAttachmentListViewModel : BaseEditableCollection<InsuranceDocumentAddEditViewModel>, IDropTarget
    {
        /// <summary>
        /// Called by OnItemsChange after AttachmentsCount is recalculated; Cleanup sets it to null.
        /// </summary>
        public Action OnDocumentCollectionChanged;

        /// <summary>
        /// When true, the constructor skips the Messenger registration. The flag is also sent to
        /// the upload screen as "IsAttachmentTabModeEnable".
        /// </summary>
        private bool _isAttachmentTabModeEnable;
        
        public string ClaimId
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the constructor to InsuranceClaimDocuments and used both in the navigation
        /// parameters and in the cloud delete request.
        /// </summary>
        public DocumentCategory DocumentCategory
        {
            get;
            private set;
        }

        /// <summary>
        /// A null or whitespace VesselId makes AddAttachments do nothing, so no upload screen
        /// opens.
        /// </summary>
        public string VesselId
        {
            get;
            private set;
        }
       
        private List<MenuItem> _contextMenuWithView;

        /// <summary>
        /// Built on first read; Cleanup clears it and sets it to null, so a later read builds a new
        /// list.
        /// </summary>
        public List<MenuItem> ContextMenuWithView
        {
            get
            {
                return _contextMenuWithView ?? (_contextMenuWithView = InitialiseContextMenuWithView());
            }
        }

        private int _attachmentsCount;

        /// <summary>
        /// Counts items not flagged IsDeleted; OnItemsChange keeps it current, and Set raises
        /// PropertyChanged only when the value changes.
        /// </summary>
        public int AttachmentsCount
        {
            get
            {
                return _attachmentsCount;
            }
            set
            {
                Set<int>(() => AttachmentsCount, ref _attachmentsCount, value);
            }
        }

        /// <summary>
        /// Constructor for the designer, which adds one empty sample item only when IsInDesignMode
        /// is true.
        /// </summary>
        public FileAttachmentListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new InsuranceDocumentAddEditViewModel());
            }
        }

        public FileAttachmentListViewModel(INavigationContext context, string vesselId, string claimId, bool isAttachmentTabMode = false)
            :base(context)
        {
            _isAttachmentTabModeEnable = isAttachmentTabMode;

            VesselId = vesselId;

            ClaimId = claimId;

            DocumentCategory = DocumentCategory.InsuranceClaimDocuments;

            if (!_isAttachmentTabModeEnable)
            {
                // The token joins "AddDocument" with this list's ID, the same ID sent as
                // "ParentId" in AddAttachments, so only messages sent with that token reach
                // AddDocument.
                Messenger.Default.Register<EntityChangedMessage<InsuranceDocumentAddEditViewModel>>(this, string.Concat("AddDocument", ID), AddDocument);
            }
        }

        #region Commands
        private RelayCommand _addAttachmentCommand;

        public RelayCommand AddAttachmentCommand
        {
            get
            {
                return _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment));
            }
        }

        private RelayCommand _removeAttachmentCommand;

        public RelayCommand RemoveAttachmentCommand
        {
            get
            {
                return _removeAttachmentCommand ?? (_removeAttachmentCommand = new RelayCommand(RemoveAttachment, CanRemoveAttachment));
            }
        }

        private RelayCommand _deleteCommand;
        /// <summary>
        /// Deletes the selected document from cloud storage.
        /// </summary>
        public RelayCommand DeleteAttachmentCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAttachment, CanDeleteAttachment));
            }
        }       

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }
        #endregion

        /// <summary>
        /// Only commands that already exist are refreshed, so reading a command property here never
        /// creates one early.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_removeAttachmentCommand != null)
            {
                this.RemoveAttachmentCommand.RaiseCanExecuteChanged();
            }
            if (_viewFileCommand != null)
            {
                _viewFileCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing, so items change only through AddDocument, RemoveAttachment and
        /// DeleteAttachment.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// A null item is invalid; otherwise the item's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(InsuranceDocumentAddEditViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem> {
                new MenuItem{ Label = "Remove Attachment", Command = RemoveAttachmentCommand, Icon = new ResourceIcon("RemoveGeometry")}
            };
        }

        private List<MenuItem> InitialiseContextMenuWithView()
        {
            return new List<MenuItem> {
                new MenuItem{ Label = "View", Command = ViewFileCommand, Icon = new ResourceIcon("ViewGeometry")},
                new MenuItem{ Label = "Delete", Command = DeleteAttachmentCommand, Icon = new ResourceIcon("DeleteGeometry")}
            };
        }

        private bool CanViewFile()
        {
            return this.SelectedItem != null;
        }

        /// <summary>
        /// Runs the selected item's own ViewFileCommand rather than opening the file here.
        /// </summary>
        private void ViewFile()
        {
            if (CanViewFile())
            {
                this.SelectedItem.ViewFileCommand.Execute(null);
            }
        }

        // Drag & Drop
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only FileDragData entries count, and any other drag data is ignored.
            var files = data.OfType<FileDragData>().ToList();

            var result = files.Any();

            // With no files the result stays false and the upload check is never asked.
            if (result)
            {
                result = InsuranceDocumentAddEditViewModel.CanUploadFiles(files.Select(x => x.FileName).ToArray());
            }

            return result;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Non-file drag data is filtered out before the file names are forwarded.
            var files = data.OfType<FileDragData>().ToList();

            this.AddAttachments(files.Select(x => x.FileName).ToList());
        }

        private void AddAttachments(List<string> files)
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // The upload screen gets everything it needs to create documents and send them
                // back to this list.
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "FilesToUpload", files },
                    { "DocumentCategory", DocumentCategory },
                    { "VesselId", VesselId },
                    { "ClaimId", ClaimId },
                    { "ParentId", ID },
                    { "IsAttachmentTabModeEnable", _isAttachmentTabModeEnable }
                };

                this.VMService.ModuleNavigationService.Insurance.NavigateToInsuranceFileAttachments(this.NavigationContext, parameters);
            }
        }
        
        private void AddAttachment()
        {
            // The result arrives in the callback, and successful is a nullable bool, so null
            // counts as a cancel just like false.
            VMService.DialogService.OpenFileDialog(InsuranceDocumentAddEditViewModel.GetDialogParameters(), (successful, result) => {
                if (successful == true && result.FileNames != null && result.FileNames.Any())
                {
                    this.AddAttachments(result.FileNames.ToList());
                }
            });
            
            // Runs once OpenFileDialog returns, whatever the callback decides.
            RaiseCommandChanges();
        }

        private bool CanRemoveAttachment()
        {
            return this.SelectedItem != null;
        }

        private void RemoveAttachment()
        {
            if(CanRemoveAttachment())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete this attachment?", (canDelete) =>
                {
                    if (canDelete.HasValue && canDelete.Value)
                    {
                        // The item stays in the collection, flagged as deleted, so
                        // CanSaveAttachments and AttachmentsCount can tell it apart.
                        SelectedItem.IsDeleted = true;

                        // Selection moves to the first item not flagged deleted, or to null if
                        // none is left, and that null disables the View, Remove and Delete
                        // commands.
                        SelectedItem = this.FirstOrDefault(obj => !obj.IsDeleted);

                        RaiseCommandChanges();

                        OnItemsChange();
                    }
                });
            }
        }

        private bool CanDeleteAttachment()
        {
            return true;
        }

        private void DeleteAttachment()
        {
            // Delete is allowed only when an item is selected, the same rule Remove uses.
            if (CanRemoveAttachment())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete this attachment?", canDelete =>
                {
                    if (canDelete.HasValue && canDelete.Value)
                    {
                        SelectedItem.IsDeleted = true;

                        // Each confirmed delete releases the current token and then creates a
                        // fresh one.
                        ReleaseCurrentCancelationToken();

                        CancellationToken token = CreateCurrentCancelationToken();

                        // Not awaited; the outcome comes back through the callback, which shows an
                        // alert and refreshes only on success.
                        DeletedSelectedDocumentAsync(token, successful =>
                        {
                            if (successful)
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Document deleted successfully.");
                                Refresh();
                            }
                            else
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Document deletion faliure.");
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Only Added messages are handled. The list is marked dirty, the item's property changes
        /// are watched so the count stays current, and then the item is added.
        /// </summary>
        private void AddDocument(EntityChangedMessage<InsuranceDocumentAddEditViewModel> message)
        {
            if (message.ChangeType == ChangeTypes.Added)
            {
                base.AddIsDirty();
                message.Entity.PropertyChanged += OnPropertyChanged;
                Add(message.Entity); 
                OnItemsChange();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemsChange();
        }

        private async Task DeletedSelectedDocumentAsync(CancellationToken token, Action<bool> onCompleted)
        {
            this.AddIsBusy();
            CloudDocumentDeleteResponse deleteResponse = null;
            bool failed = false;
            try
            {
                // If the item is not flagged deleted or has no EttId, deleteResponse stays null
                // and failed stays false, so onCompleted is never called.
                if (SelectedItem.IsDeleted && !string.IsNullOrWhiteSpace(SelectedItem.EttId))
                {
                    var request = new CloudDocumentDeleteRequest();
                    request.DocumentCategory = DocumentCategory;
                    // The file type is the first DocumentFileType whose key value equals the file
                    // name's extension with its dot, for example ".pdf" from "claim.pdf". If none
                    // matches, the enum default is used.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == System.IO.Path.GetExtension(SelectedItem.EttFileName)).FirstOrDefault();
                    request.Identifier = SelectedItem.Entity.EttId;

                    deleteResponse = await this.VMService.DataService.DocumentService.DeleteCloudEntityDocument(request, token);
                }
            }
            catch(OperationCanceledException)
            {
                
            }
            catch (Exception)
            {
                failed = true;
            }
            finally
            {
                // Runs on every path, so each AddIsBusy is matched by a RemoveIsBusy.
                this.RemoveIsBusy();
            }
            // An exception reports false; otherwise the service's OperationSuccess decides the
            // result.
            if (onCompleted != null && failed)
            {
                onCompleted(false);
            }
            if (onCompleted != null && deleteResponse != null)
            {
                onCompleted(deleteResponse.OperationSuccess);
            }
        }

        /// <summary>
        /// True if the list itself is dirty, if any stored item (one with an EttId) is dirty, or if
        /// any new item without an EttId is not flagged deleted. A new file that was then removed
        /// alone does not make this true.
        /// </summary>
        public bool CanSaveAttachments()
        {
            return IsDirty || this.Any(obj => ((!string.IsNullOrWhiteSpace(obj.EttId) && obj.IsDirty) || (string.IsNullOrWhiteSpace(obj.EttId) && !obj.IsDeleted)));
        }

        private void OnItemsChange()
        {
            // For three items with one flagged deleted, the count becomes 2; an empty or null
            // Items gives 0.
            AttachmentsCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;

            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged();
            }
        }

        public void ClearAllItemsIsDirty()
        {
            // Each item's dirty state is cleared before the list's own.
            this.ToList().ForEach(obj => obj.ClearIsDirty());
            ClearIsDirty();
        }

        public override void Cleanup()
        {
            // The token must match the one used in the constructor for the unregistration to
            // apply.
            Messenger.Default.Unregister<EntityChangedMessage<InsuranceDocumentAddEditViewModel>>(this, string.Concat("AddDocument", ID), AddDocument);

            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged = null;
            }

            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand = null;
            }

            if (_removeAttachmentCommand != null)
            {
                _removeAttachmentCommand = null;
            }

            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }

            if (_deleteCommand != null)
            {
                _deleteCommand = null;
            }

            if (_contextMenuWithView != null)
            {
                _contextMenuWithView.Clear();
                _contextMenuWithView = null;
            }

            // Handlers are detached and each item is cleaned before base.Cleanup runs.
            this.ToList().ForEach(obj =>
            {
                obj.PropertyChanged -= OnPropertyChanged;
                obj.CleanupAll();
            });
            base.Cleanup();
        }
    }
}
