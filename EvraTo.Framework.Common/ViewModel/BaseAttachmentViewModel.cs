using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of the dialogs that add documents (attachments): the chosen files become uploadable items
    /// (<see cref="OnItemCreation"/>), within the count, size and type limits; saving uploads every item and
    /// closing hands back to the caller.
    /// </summary>
    public abstract class BaseAttachmentViewModel : BaseViewModel
    {
        private readonly List<string> _pendingFiles;
        private IEnumerable<IDocumentUpload> _items = new List<IDocumentUpload>();
        private IDocumentUpload _selectedDocument;
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private bool _isAddMode = true;
        private bool _isForEditDocument;
        private bool _isInitialised;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _addCommand;

        /// <summary>
        /// Creates the view model without context (design time).
        /// </summary>
        protected BaseAttachmentViewModel()
        {
        }

        /// <summary>
        /// Creates the view model in a navigation context, without files.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Creates the view model for files.
        /// </summary>
        /// <param name="navigationContext">The context of the dialog.</param>
        /// <param name="closeAction">Closes the dialog (cancel).</param>
        /// <param name="files">The chosen files.</param>
        /// <param name="parameter">What the documents are attached to.</param>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, List<string> files, object parameter)
            : this(navigationContext, closeAction, null, files, parameter, null)
        {
        }

        /// <summary>
        /// Creates the view model for files of the types a file-dialog filter allows.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, List<string> files, object parameter, string fileFilter)
            : this(navigationContext, closeAction, null, files, parameter, fileFilter)
        {
        }

        /// <summary>
        /// Creates the view model for files, with a limit on the number (and size in bytes) of the documents.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, List<string> files, object parameter, int maxUploadFileCount, int uploadedFileCount, int? maxUploadFileSize = null)
            : this(navigationContext, closeAction, null, files, parameter, null)
        {
            MaxUploadFileCount = maxUploadFileCount;
            UploadedFileCount = uploadedFileCount;
            MaxUploadFileSize = maxUploadFileSize;
        }

        /// <summary>
        /// Creates the view model for files, with what runs after a save and a limit on the number of documents.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, Action closeAfterSaveAction, List<string> files, object parameter, int maxUploadFileCount, int uploadedFileCount)
            : this(navigationContext, closeAction, closeAfterSaveAction, files, parameter, null)
        {
            MaxUploadFileCount = maxUploadFileCount;
            UploadedFileCount = uploadedFileCount;
        }

        /// <summary>
        /// Creates the view model for files of a kind, attached to a record.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, Action closeAfterSaveAction, List<string> files, object parameter, DocumentFileType fileType, string recordId)
            : this(navigationContext, closeAction, closeAfterSaveAction, files, parameter, null)
        {
            FileType = fileType;
            RecordId = recordId;
        }

        /// <summary>
        /// Creates the view model for files, with what runs after a save and the file-dialog filter.
        /// </summary>
        protected BaseAttachmentViewModel(INavigationContext navigationContext, Action closeAction, Action closeAfterSaveAction, List<string> files, object parameter, string fileFilter = null)
            : base(navigationContext)
        {
            CloseAction = closeAction;
            CloseAfterSaveAction = closeAfterSaveAction;
            FileFilter = fileFilter;
            Parameter = parameter;
            _pendingFiles = files;
        }

        /// <summary>
        /// Gets what closes the dialog without saving.
        /// </summary>
        protected Action CloseAction { get; }

        /// <summary>
        /// Gets what runs after the documents are saved (usually closing the dialog).
        /// </summary>
        protected Action CloseAfterSaveAction { get; }

        /// <summary>
        /// Gets or sets what adds chosen files; by default <see cref="ExecuteAdd"/>.
        /// </summary>
        protected Action<List<string>> ExecuteAddAction { get; set; }

        /// <summary>
        /// Gets the file-dialog filter of the allowed types, or null for any type.
        /// </summary>
        public string FileFilter { get; }

        /// <summary>
        /// Gets the kind of the documents.
        /// </summary>
        public DocumentFileType FileType { get; }

        /// <summary>
        /// Gets the record the documents are attached to, when given.
        /// </summary>
        public string RecordId { get; }

        /// <summary>
        /// Gets the greatest number of documents of the record, 0 for no limit.
        /// </summary>
        public int MaxUploadFileCount { get; }

        /// <summary>
        /// Gets the number of documents the record already has.
        /// </summary>
        public int UploadedFileCount { get; }

        /// <summary>
        /// Gets the greatest size of a file in bytes, or null for no limit.
        /// </summary>
        public int? MaxUploadFileSize { get; }

        /// <summary>
        /// Gets or sets the documents to upload; the files given at construction become items on first read.
        /// </summary>
        public IEnumerable<IDocumentUpload> Items
        {
            get
            {
                if (_pendingFiles != null && _pendingFiles.Count > 0 && !_items.Any() && !IsInDesignMode)
                {
                    var files = _pendingFiles.ToList();
                    _pendingFiles.Clear();
                    ExecuteAdd(files);
                }

                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value ?? new List<IDocumentUpload>());
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the document shown.
        /// </summary>
        public IDocumentUpload SelectedDocument
        {
            get
            {
                return _selectedDocument;
            }

            set
            {
                Set(() => SelectedDocument, ref _selectedDocument, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the extensions the cloud store accepts, with their details.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set { Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }
        }

        /// <summary>
        /// Gets or sets whether documents are being added (rather than viewed).
        /// </summary>
        public bool IsAddMode
        {
            get { return _isAddMode; }
            set { Set(() => IsAddMode, ref _isAddMode, value); }
        }

        /// <summary>
        /// Gets or sets whether an existing document is being edited.
        /// </summary>
        public bool IsForEditDocument
        {
            get { return _isForEditDocument; }
            set { Set(() => IsForEditDocument, ref _isForEditDocument, value); }
        }

        /// <summary>
        /// Gets the command that uploads the documents.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the command that closes without saving.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(() => CloseAction?.Invoke(), () => !IsBusy)); }
        }

        /// <summary>
        /// Gets the command that asks for more files and adds them.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        /// <summary>
        /// Takes what the documents are attached to; the base runs it before it makes the first items,
        /// unless an owner has handed the parameter already.
        /// </summary>
        public virtual void Initialise(object parameter)
        {
            _isInitialised = true;
            Parameter = parameter;
        }

        /// <summary>
        /// Creates the uploadable items of files.
        /// </summary>
        /// <param name="files">The paths of the files.</param>
        public virtual IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            return Enumerable.Empty<IDocumentUpload>();
        }

        /// <summary>
        /// Returns the files that may be uploaded: existing files of an allowed type and size, and none when
        /// they would pass the limit on the number of documents.
        /// </summary>
        /// <param name="files">The paths of the chosen files.</param>
        public virtual List<string> CanUploadFiles(IEnumerable<string> files)
        {
            var candidates = (files ?? Enumerable.Empty<string>()).Where(f => !string.IsNullOrEmpty(f)).ToList();
            if (MaxUploadFileCount > 0 && UploadedFileCount + _items.Count() + candidates.Count > MaxUploadFileCount)
            {
                return new List<string>();
            }

            var extensions = AllowedExtensions(FileFilter);
            return candidates.Where(f =>
            {
                var info = new FileInfo(f);
                return info.Exists
                    && (extensions == null || extensions.Contains(info.Extension.ToLowerInvariant()))
                    && (!MaxUploadFileSize.HasValue || info.Length <= MaxUploadFileSize.Value);
            }).ToList();
        }

        /// <summary>
        /// Gets the parameters of the file dialog that asks for more files.
        /// </summary>
        protected virtual FileDialogParameters GetDialogParameters()
        {
            return new FileDialogParameters(true) { Filter = FileFilter ?? "All Files|*.*" };
        }

        /// <summary>
        /// Adds the allowed ones of the files as new items and shows the first of them; before the first
        /// items the view model takes its parameter (<see cref="Initialise(object)"/>), once.
        /// </summary>
        /// <param name="files">The paths of the files.</param>
        protected void ExecuteAdd(List<string> files)
        {
            if (!_isInitialised)
            {
                _isInitialised = true;
                Initialise(Parameter);
            }

            var created = OnItemCreation(CanUploadFiles(files))?.ToList() ?? new List<IDocumentUpload>();
            if (created.Count == 0)
            {
                return;
            }

            Items = _items.Concat(created).ToList();
            SelectedDocument = created[0];
        }

        /// <summary>
        /// Gets whether more files can be added.
        /// </summary>
        protected virtual bool CanAdd()
        {
            return !IsBusy && IsAddMode && (MaxUploadFileCount <= 0 || UploadedFileCount + _items.Count() < MaxUploadFileCount);
        }

        /// <summary>
        /// Gets whether the documents can be uploaded.
        /// </summary>
        protected virtual bool CanSave()
        {
            return !IsBusy && _items.Any();
        }

        /// <summary>
        /// Uploads every document, then runs <see cref="CloseAfterSaveAction"/>, or <see cref="CloseAction"/> when the
        /// dialog was given only the one close action.
        /// </summary>
        protected virtual async void Save()
        {
            if (!CanSave())
            {
                return;
            }

            AddIsBusy();
            try
            {
                foreach (var item in _items.ToList())
                {
                    await item.Save();
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            ClearIsDirty();
            (CloseAfterSaveAction ?? CloseAction)?.Invoke();
        }

        /// <summary>
        /// Re-evaluates the commands' CanExecute.
        /// </summary>
        public virtual void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
            _addCommand?.RaiseCanExecuteChanged();
        }

        /// <inheritdoc />
        protected override void OnIsBusyChanged()
        {
            RaiseCommandChanges();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            foreach (var item in _items.OfType<GalaSoft.MvvmLight.ICleanup>())
            {
                item.Cleanup();
            }

            _items = new List<IDocumentUpload>();
            _selectedDocument = null;
            base.Cleanup();
        }

        private void Add()
        {
            VMService?.DialogService?.OpenFileDialog(GetDialogParameters(), (result, parameters) =>
            {
                if (result == true && parameters?.FileNames != null && parameters.FileNames.Length > 0)
                {
                    (ExecuteAddAction ?? ExecuteAdd)(parameters.FileNames.ToList());
                }
            });
        }

        private static HashSet<string> AllowedExtensions(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }

            var parts = filter.Split('|');
            var patterns = parts.Where((part, index) => index % 2 == 1).SelectMany(p => p.Split(';')).Select(p => p.Trim()).ToList();
            if (patterns.Any(p => p == "*.*" || p == "*"))
            {
                return null;
            }

            return new HashSet<string>(patterns.Select(p => p.TrimStart('*').ToLowerInvariant()).Where(p => p.StartsWith(".")));
        }
    }
}
