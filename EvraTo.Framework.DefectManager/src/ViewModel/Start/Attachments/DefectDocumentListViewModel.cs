/*
 * Manages the editable list of documents for one defect work order. The list is filled from the
 * documents passed to the constructor. New files chosen in a file dialog or dropped onto the list
 * open the add-attachments screen, which receives this list's ID. Any view model sent as an
 * EntityChangedMessage with the token "AddDocument" plus that ID is appended to the list. Deletion
 * only flags an item: it stays in Items with IsDeleted set, and both counts count only items that
 * are not deleted. Every RaiseCommandChanges also calls the owner's onChanged callback, so the
 * owner hears about adds, deletes and item property changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.Attachments
{
    public class DefectDocumentListViewModel : BaseEditableCollection<DefectAttachmentDetailViewModel>, IDropTarget
    {
        #region fields

        /// <summary>
        /// The owner's callback, run on every RaiseCommandChanges until Cleanup clears it.
        /// </summary>
        private Action _onDocumentCollectionChanged;
        /// <summary>
        /// This is the same list instance the caller passed in; Cleanup empties it.
        /// </summary>
        private List<DefectDocument> _documents;
        /// <summary>
        /// Sent with files added through AddAttachments or drag-and-drop; specification drawings
        /// always use AttachmentSpecificationDrawing instead.
        /// </summary>
        private DefectWorkOrderDocumentType _documentType;
        private string _vesselId;
        private string _defectWorkOrderId;
        private int _attachmentCount;
        private int _specificationDocumentCount;


        private RelayCommand _deleteSpecificationCommand;
        private RelayCommand _addSpecificationCommand;
        private RelayCommand _addAttachmentsCommand;
        private RelayCommand _viewFileCommand;
        #endregion

        #region properties
        /// <summary>
        /// Gets/sets the number of attachments that are not deleted
        /// </summary>
        public int AttachmentCount
        {
            get { return _attachmentCount; }
            set { Set(() => AttachmentCount, ref _attachmentCount, value); }
        }
        /// <summary>
        /// Gets/sets the number of specification drawings that are not deleted
        /// </summary>
        public int SpecificationDocumentCount
        {
            get { return _specificationDocumentCount; }
            set { Set(() => SpecificationDocumentCount, ref _specificationDocumentCount, value); }
        }
        #endregion
        #region commands

        /// <summary>
        /// Gets the delete specification command
        /// </summary>
        public RelayCommand DeleteSpecificationCommand
        {
            get
            {
                return _deleteSpecificationCommand ??
                       (_deleteSpecificationCommand = new RelayCommand(DeleteSpecification, CanDeleteSpecification));
            }
        }

        /// <summary>
        /// Gets Add specification command
        /// </summary>
        public RelayCommand AddSpecificationCommand
        {
            // Created without a CanExecute check, so it is always enabled.
            get { return _addSpecificationCommand ?? (_addSpecificationCommand = new RelayCommand(AddSpecification)); }
        }
        /// <summary>
        /// Gets Add Attachments command
        /// </summary>
        public RelayCommand AddAttachmentsCommand
        {
            get { return _addAttachmentsCommand ?? (_addAttachmentsCommand = new RelayCommand(AddAttachments)); }
        }

        /// <summary>
        /// Gets View File Command
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }


        #endregion

        #region constructors

        public DefectDocumentListViewModel(INavigationContext context, string vesselId, string defectWorkOrderId, DefectWorkOrderDocumentType documentType, List<DefectDocument> documents, Action onChanged) : base(context)
        {

            // The token includes this list's ID, so each list receives only the documents
            // addressed to it; Cleanup unregisters with the same token.
            Messenger.Default.Register<EntityChangedMessage<DefectAttachmentDetailViewModel>>(this, "AddDocument" + ID, AddDocument);

            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
            _documentType = documentType;
            _documents = documents;
            _onDocumentCollectionChanged = onChanged;
            this.Refresh();
        }
        /// <summary>
        /// Used by the designer; it shows one sample document and updates the counts.
        /// </summary>
        public DefectDocumentListViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var documentDetailVM = new DefectAttachmentDetailViewModel(Common.Services.Default.NavigationContext.DesignContext(), new DefectDocument() { DocumentTitle = "TestTitle" }, false);
                Add(documentDetailVM);
                UpdateCount();
            }
        }

        #endregion

        #region overrides

        protected override void RaiseCommandChanges()
        {
            // Reading each command property creates the command if needed, so these checks always
            // pass and every command is refreshed.
            if (AddAttachmentsCommand != null)
            {
                AddAttachmentsCommand.RaiseCanExecuteChanged();
            }
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            if (_onDocumentCollectionChanged != null)
            {
                // The owner is notified here, which covers deletes, adds and item property
                // changes.
                _onDocumentCollectionChanged();
            }
            if (DeleteSpecificationCommand != null)
            {
                DeleteSpecificationCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override List<Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
        {
            // "Remove" runs the base DeleteCommand, which ends up in ExecuteDelete below.
            return new List<Common.ViewModel.Menu.MenuItem>()
            {
                
                new Common.ViewModel.Menu.MenuItem()
                        {
                            Label = "Remove",
                            Command =DeleteCommand,
                            Icon = new Common.Model.Icons.ResourceIcon("RemoveGeometry")
                        },
                        new Common.ViewModel.Menu.MenuItem()
                        {
                            Label = "View",
                            Command = ViewFileCommand,
                            Icon = new Common.Model.Icons.ResourceIcon("ViewGeometry")
                        },

            };
        }

        /// <summary>
        /// Contains no await, so it completes synchronously. With no source documents, the counts
        /// are not recalculated here.
        /// </summary>
        public async override Task RefreshItems(CancellationToken token)
        {
            if (_documents != null && _documents.Any())
            {
                AddRange(_documents.Select(x => new DefectAttachmentDetailViewModel(NavigationContext, x, false)));
                // The first document is selected so that View and Remove work straight away.
                SelectedItem = Items.FirstOrDefault();
                UpdateCount();
            }

            if (Items != null && Items.Any())
            {
                // Every current item gets validation rules, a starting dirty mark and the property
                // handler that re-raises command state.
                Items.ToList().ForEach(x =>
                {
                    x.AddValidationRules();
                    x.SetStartMarkDirty();
                    x.PropertyChanged += item_PropertyChanged;
                });
            }
        }

        protected override bool ValidateItem(DefectAttachmentDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        protected override void UpdateItem(DefectAttachmentDetailViewModel item)
        {
            // RemoveIsDirty runs first, and the base update happens only if IsDirty is false
            // afterwards.
            if (IsDirty)
            {
                RemoveIsDirty();
            }
            if (!IsDirty)
            {
                base.UpdateItem(item);
            }
        }
        /// <summary>
        /// This is a soft delete: the item is flagged and its specification flag is cleared, so it
        /// drops out of both counts. For example, a deleted drawing lowers AttachmentCount and
        /// SpecificationDocumentCount by one each.
        /// </summary>
        protected override void ExecuteDelete()
        {

            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
                if (SelectedItem.IsSpecificationDocumentVisible)
                {
                    SelectedItem.IsSpecificationDocumentVisible = false;
                }
                // The selection is cleared so that commands based on the selected item turn off.
                SelectedItem = null;
            }
            UpdateCount();
            RaiseCommandChanges();
        }

        protected override bool CanDelete()
        {
            // An item that is already flagged as deleted cannot be removed again.
            return base.CanDelete() && !SelectedItem.IsDeleted;
        }
        private bool CanDeleteSpecification()
        {
            return SelectedItem != null && SelectedItem.IsSpecificationDocumentVisible;
        }

        /// <summary>
        /// Applies the same soft delete as ExecuteDelete, but only after confirmation. A null or
        /// false answer leaves everything as it is.
        /// </summary>
        private void DeleteSpecification()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", confirmFinish =>
            {
                if (confirmFinish.HasValue && confirmFinish.Value)
                {
                    if (SelectedItem != null)
                    {
                        SelectedItem.IsDeleted = true;
                        if (SelectedItem.IsSpecificationDocumentVisible)
                        {
                            SelectedItem.IsSpecificationDocumentVisible = false;
                        }
                        SelectedItem = null;
                    }
                    UpdateCount();
                    RaiseCommandChanges();
                }

            });

        }
        private void AddSpecification()
        {
            // When the dialog returns with files, navigation starts with the drawing type and this
            // list's ID.
            VMService.DialogService.OpenFileDialog(DefectAttachmentDetailViewModel.GetDialogParameters(),
                (b, result) =>
                {
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        // Only these files are added as specification drawings. The list's own
                        // document type is left as it is.
                        VMService.ModuleNavigationService.DefectManager.NavigateAddDefectAttachments(NavigationContext, _vesselId,
                            _defectWorkOrderId, DefectWorkOrderDocumentType.AttachmentSpecificationDrawing, result.FileNames,
                            ID);
                    }
                });
            RaiseCommandChanges();
        }
        private bool CanViewFile()
        {
            return SelectedItem != null && SelectedItem.CanViewFile();
        }
        private void ViewFile()
        {
            // The download is started and not awaited, so ViewFile returns at once.
            if (CanViewFile())
            {
                Task task = DownloadFile();
            }
        }

        private async Task DownloadFile()
        {

            // IsBusy stays raised while the selected document is fetched and opened.
            AddIsBusy();
            await SelectedItem.ViewDocument();
            RemoveIsBusy();

        }
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
        private void AddDocument(EntityChangedMessage<DefectAttachmentDetailViewModel> selectedDocument)
        {
            // The received entity is appended, then the counts and command state are refreshed.
            Add(selectedDocument.Entity);
            UpdateCount();
            RaiseCommandChanges();

        }

        /// <summary>
        /// For example, three items where one is deleted and one of the other two is a
        /// specification give AttachmentCount 2 and SpecificationDocumentCount 1.
        /// </summary>
        private void UpdateCount()
        {

            if (Items != null && Items.Any())
            {
                AttachmentCount = Items.Count(x => !x.IsDeleted);
                SpecificationDocumentCount = Items.Count(x => !x.IsDeleted && x.IsSpecificationDocumentVisible);
            }
            else
            {
                AttachmentCount = 0;
                SpecificationDocumentCount = 0;
            }
        }
        #endregion
        #region add attachments
        /// <summary>
        /// Add Attachments
        /// </summary>
        private void AddAttachments()
        {
            VMService.DialogService.OpenFileDialog(DefectAttachmentDetailViewModel.GetDialogParameters(),
                (b, result) =>
                {
                    // Files are passed on only if the dialog returned true with at least one file
                    // name.
                    if (b == true && result.FileNames != null && result.FileNames.Any())
                    {
                        AddAttachments(result.FileNames);
                    }
                });
            RaiseCommandChanges();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Only file drags count, and dropping is allowed only if at least one file is present
            // and all the names pass CanUploadFiles.
            var items = data.OfType<FileDragData>().ToList();
            return items.Any() && DefectAttachmentDetailViewModel.CanUploadFiles(items.Select(x => x.FileName).ToArray());

        }
        public void Drop(IEnumerable<IDragData> data)
        {
            // Non-file drag data is filtered out, and the remaining file names are passed on.
            var items = data.OfType<FileDragData>().ToList();
            AddAttachments(items.Select(x => x.FileName));
        }

        private void AddAttachments(IEnumerable<string> files)
        {
            // The ID passed here is the same value that forms this list's "AddDocument" message
            // token.
            VMService.ModuleNavigationService.DefectManager.NavigateAddDefectAttachments(NavigationContext, _vesselId,
                _defectWorkOrderId, _documentType, files,
                ID);
        }
        #endregion

        public override void Cleanup()
        {
            // Each item is cleaned up before the list drops its references.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    x.Cleanup();
                    x.CleanupAll();

                });
            }
            if (_documents != null)
            {
                _documents.Clear();
                _documents = null;
            }

            Messenger.Default.Unregister<EntityChangedMessage<DefectAttachmentDetailViewModel>>(this, "AddDocument" + ID, AddDocument);
            if (_addAttachmentsCommand != null)
            {
                _addAttachmentsCommand = null;
            }
            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }
            if (_onDocumentCollectionChanged != null)
            {
                // The callback is cleared, so the owner is not notified after cleanup.
                _onDocumentCollectionChanged = null;
            }
            base.Cleanup();
        }

    }
}
