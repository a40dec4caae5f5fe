/*
 * Wraps one document-manager directory entry, either a folder or a file, as a bindable tree node.
 * It exposes the entity's fields as change-notifying properties and adds UI state such as
 * selection, expansion and visibility. Construction classifies the node as file or folder from its
 * identifiers; for files it also derives the display name, URL flag, criticality colour and a
 * readable size. Five lazily created relay commands drive download, request, view, subscribe and
 * unsubscribe, each gated by a security permission and the node's state. The work is handed to a
 * document downloader or the data service, and the owner-wired callbacks are invoked afterwards
 * and cleared in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Globalization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class VesselDocManDirectoryResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.DocumentManager.VesselDocManDirectoryResponse>
    {
        #region Declarations
        /// <summary>
        /// Unit that goes with ConvertedFileSizeDisplay. SetFileSize resets it to Byte and steps it
        /// up, and it is read only through the FileSizeUnit property.
        /// </summary>
        private FileSizeUnits _fileSizeUnit = FileSizeUnits.Byte;
        /// <summary>
        /// Invoked only when the IsSelected setter actually changes the value; SetIsSelected
        /// bypasses it.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Invoked after a successful subscribe or unsubscribe call, so the owner can reload its
        /// listing.
        /// </summary>
        public Action RefreshList;
        /// <summary>
        /// Invoked with true after RequestDocumentAsync has generated a document request.
        /// </summary>
        public Action<bool> GetUnprocessedDocuments;
        /// <summary>
        /// Not invoked in this class; it is passed to every downloader that this node creates.
        /// </summary>
        public Action RefreshFileListing;
        #region Fields
        /// <summary>
        /// Nested nodes of the same type, forming the folder tree under this node.
        /// </summary>
        private SpecialisedObservableCollection<VesselDocManDirectoryResponseViewModel> _childFolders;
        private bool _isFile;
        private bool _isFolder;
        private bool _isSelected;
        private string _displayName;
        private string _vesselId;
        private bool _isExpanded;
        private bool _isFileRequested;
        private string _convertedFileSizeDisplay;
        /// <summary>
        /// Written only by SetVlkIdStatusColorCode. It keeps its default until a criticality value
        /// matches one of the known levels.
        /// </summary>
        private KPI _vlkIdCriticalityColorCode;
        private bool _isRootFolder;
        private bool _isVisible;
        /// <summary>
        /// Set during initialisation when the file type is .url. It makes both CanDownloadDocument
        /// and CanRequestDocument false.
        /// </summary>
        private bool _isUrl;
        #endregion
        #endregion


        #region Properties
        /// <summary>
        /// Every entity-backed property below follows the same pattern. Reads use null propagation
        /// on Entity, and a write is ignored completely while Entity is null. Otherwise the
        /// Changing hook may replace the value by ref, and the entity is updated and marked dirty
        /// only if the value differs. The property change is raised whether or not it differed.
        /// </summary>
        public string DmId { get { return Entity?.DmId; } set { if (Entity != null) { OnDmIdChanging(ref value); if (object.Equals(Entity.DmId, value) == false) { Entity.DmId = value; AddConditionalIsDirty(); OnDmIdChanged(); } RaisePropertyChanged(() => DmId); } } }
        public string FolderName { get { return Entity?.FolderName; } set { if (Entity != null) { OnFolderNameChanging(ref value); if (object.Equals(Entity.FolderName, value) == false) { Entity.FolderName = value; AddConditionalIsDirty(); OnFolderNameChanged(); } RaisePropertyChanged(() => FolderName); } } }
        public bool? IsAutoDownload { get { return Entity?.IsAutoDownload; } set { if (Entity != null) { OnIsAutoDownloadChanging(ref value); if (object.Equals(Entity.IsAutoDownload, value) == false) { Entity.IsAutoDownload = value; AddConditionalIsDirty(); OnIsAutoDownloadChanged(); } RaisePropertyChanged(() => IsAutoDownload); } } }
        public string ParentId { get { return Entity?.ParentId; } set { if (Entity != null) { OnParentIdChanging(ref value); if (object.Equals(Entity.ParentId, value) == false) { Entity.ParentId = value; AddConditionalIsDirty(); OnParentIdChanged(); } RaisePropertyChanged(() => ParentId); } } }
        public bool? IsFolderSubscribed { get { return Entity?.IsFolderSubscribed; } set { if (Entity != null) { OnIsFolderSubscribedChanging(ref value); if (object.Equals(Entity.IsFolderSubscribed, value) == false) { Entity.IsFolderSubscribed = value; AddConditionalIsDirty(); OnIsFolderSubscribedChanged(); } RaisePropertyChanged(() => IsFolderSubscribed); } } }
        public int? UnreadFilesCount { get { return Entity?.UnreadFilesCount; } set { if (Entity != null) { OnUnreadFilesCountChanging(ref value); if (object.Equals(Entity.UnreadFilesCount, value) == false) { Entity.UnreadFilesCount = value; AddConditionalIsDirty(); OnUnreadFilesCountChanged(); } RaisePropertyChanged(() => UnreadFilesCount); } } }
        public string DmfId { get { return Entity?.DmfId; } set { if (Entity != null) { OnDmfIdChanging(ref value); if (object.Equals(Entity.DmfId, value) == false) { Entity.DmfId = value; AddConditionalIsDirty(); OnDmfIdChanged(); } RaisePropertyChanged(() => DmfId); } } }
        public string FileName { get { return Entity?.FileName; } set { if (Entity != null) { OnFileNameChanging(ref value); if (object.Equals(Entity.FileName, value) == false) { Entity.FileName = value; AddConditionalIsDirty(); OnFileNameChanged(); } RaisePropertyChanged(() => FileName); } } }
        public string DmcId { get { return Entity?.DmcId; } set { if (Entity != null) { OnDmcIdChanging(ref value); if (object.Equals(Entity.DmcId, value) == false) { Entity.DmcId = value; AddConditionalIsDirty(); OnDmcIdChanged(); } RaisePropertyChanged(() => DmcId); } } }
        public string EttId { get { return Entity?.EttId; } set { if (Entity != null) { OnEttIdChanging(ref value); if (object.Equals(Entity.EttId, value) == false) { Entity.EttId = value; AddConditionalIsDirty(); OnEttIdChanged(); } RaisePropertyChanged(() => EttId); } } }
        public string FileStatus { get { return Entity?.FileStatus; } set { if (Entity != null) { OnFileStatusChanging(ref value); if (object.Equals(Entity.FileStatus, value) == false) { Entity.FileStatus = value; AddConditionalIsDirty(); OnFileStatusChanged(); } RaisePropertyChanged(() => FileStatus); } } }
        public DateTime? UpdatedOn { get { return Entity?.UpdatedOn; } set { if (Entity != null) { OnUpdatedOnChanging(ref value); if (object.Equals(Entity.UpdatedOn, value) == false) { Entity.UpdatedOn = value; AddConditionalIsDirty(); OnUpdatedOnChanged(); } RaisePropertyChanged(() => UpdatedOn); } } }
        public DateTime? UpdatedOnUTC { get { return Entity?.UpdatedOnUTC; } set { if (Entity != null) { OnUpdatedOnUTCChanging(ref value); if (object.Equals(Entity.UpdatedOnUTC, value) == false) { Entity.UpdatedOnUTC = value; AddConditionalIsDirty(); OnUpdatedOnUTCChanged(); } RaisePropertyChanged(() => UpdatedOnUTC); } } }
        public string UpdatedBy { get { return Entity?.UpdatedBy; } set { if (Entity != null) { OnUpdatedByChanging(ref value); if (object.Equals(Entity.UpdatedBy, value) == false) { Entity.UpdatedBy = value; AddConditionalIsDirty(); OnUpdatedByChanged(); } RaisePropertyChanged(() => UpdatedBy); } } }
        public string FileType { get { return Entity?.FileType; } set { if (Entity != null) { OnFileTypeChanging(ref value); if (object.Equals(Entity.FileType, value) == false) { Entity.FileType = value; AddConditionalIsDirty(); OnFileTypeChanged(); } RaisePropertyChanged(() => FileType); } } }
        /// <summary>
        /// Treated as a byte count by SetFileSize, which builds ConvertedFileSizeDisplay from it
        /// during initialisation.
        /// </summary>
        public int? FileSize { get { return Entity?.FileSize; } set { if (Entity != null) { OnFileSizeChanging(ref value); if (object.Equals(Entity.FileSize, value) == false) { Entity.FileSize = value; AddConditionalIsDirty(); OnFileSizeChanged(); } RaisePropertyChanged(() => FileSize); } } }
        public int? FileVersion { get { return Entity?.FileVersion; } set { if (Entity != null) { OnFileVersionChanging(ref value); if (object.Equals(Entity.FileVersion, value) == false) { Entity.FileVersion = value; AddConditionalIsDirty(); OnFileVersionChanged(); } RaisePropertyChanged(() => FileVersion); } } }
        public string RoleId { get { return Entity?.RoleId; } set { if (Entity != null) { OnRoleIdChanging(ref value); if (object.Equals(Entity.RoleId, value) == false) { Entity.RoleId = value; AddConditionalIsDirty(); OnRoleIdChanged(); } RaisePropertyChanged(() => RoleId); } } }
        public string RoleName { get { return Entity?.RoleName; } set { if (Entity != null) { OnRoleNameChanging(ref value); if (object.Equals(Entity.RoleName, value) == false) { Entity.RoleName = value; AddConditionalIsDirty(); OnRoleNameChanged(); } RaisePropertyChanged(() => RoleName); } } }
        /// <summary>
        /// Non-nullable flags such as this one read as false while Entity is null, so the Can…
        /// checks treat a missing entity as unavailable.
        /// </summary>
        public bool IsDocumentAvailable { get { return Entity?.IsDocumentAvailable ?? false; } set { if (Entity != null) { OnIsDocumentAvailableChanging(ref value); if (object.Equals(Entity.IsDocumentAvailable, value) == false) { Entity.IsDocumentAvailable = value; AddConditionalIsDirty(); OnIsDocumentAvailableChanged(); } RaisePropertyChanged(() => IsDocumentAvailable); } } }
        public bool IsFileRead { get { return Entity?.IsFileRead ?? false; } set { if (Entity != null) { OnIsFileReadChanging(ref value); if (object.Equals(Entity.IsFileRead, value) == false) { Entity.IsFileRead = value; AddConditionalIsDirty(); OnIsFileReadChanged(); } RaisePropertyChanged(() => IsFileRead); } } }
        public string VlkIdCriticality { get { return Entity?.VlkIdCriticality; } set { if (Entity != null) { OnVlkIdCriticalityChanging(ref value); if (object.Equals(Entity.VlkIdCriticality, value) == false) { Entity.VlkIdCriticality = value; AddConditionalIsDirty(); OnVlkIdCriticalityChanged(); } RaisePropertyChanged(() => VlkIdCriticality); } } }
        public string VlkIdStatus { get { return Entity?.VlkIdStatus; } set { if (Entity != null) { OnVlkIdStatusChanging(ref value); if (object.Equals(Entity.VlkIdStatus, value) == false) { Entity.VlkIdStatus = value; AddConditionalIsDirty(); OnVlkIdStatusChanged(); } RaisePropertyChanged(() => VlkIdStatus); } } }
        public string VersionNumber { get { return Entity?.VersionNumber; } set { if (Entity != null) { OnVersionNumberChanging(ref value); if (object.Equals(Entity.VersionNumber, value) == false) { Entity.VersionNumber = value; AddConditionalIsDirty(); OnVersionNumberChanged(); } RaisePropertyChanged(() => VersionNumber); } } }
        public bool IsControlledFolder { get { return Entity?.IsControlledFolder ?? false; } set { if (Entity != null) { OnIsControlledFolderChanging(ref value); if (object.Equals(Entity.IsControlledFolder, value) == false) { Entity.IsControlledFolder = value; AddConditionalIsDirty(); OnIsControlledFolderChanged(); } RaisePropertyChanged(() => IsControlledFolder); } } }
        public string DatId { get { return Entity?.DatId; } set { if (Entity != null) { OnDatIdChanging(ref value); if (object.Equals(Entity.DatId, value) == false) { Entity.DatId = value; AddConditionalIsDirty(); OnDatIdChanged(); } RaisePropertyChanged(() => DatId); } } }
        public string Notes { get { return Entity?.Notes; } set { if (Entity != null) { OnNotesChanging(ref value); if (object.Equals(Entity.Notes, value) == false) { Entity.Notes = value; AddConditionalIsDirty(); OnNotesChanged(); } RaisePropertyChanged(() => Notes); } } }
        public string DmfDocRefNo { get { return Entity?.DmfDocRefNo; } set { if (Entity != null) { OnDmfDocRefNoChanging(ref value); if (object.Equals(Entity.DmfDocRefNo, value) == false) { Entity.DmfDocRefNo = value; AddConditionalIsDirty(); OnDmfDocRefNoChanged(); } RaisePropertyChanged(() => DmfDocRefNo); } } }
        public decimal? DmSequenceNo { get { return Entity?.DmSequenceNo; } set { if (Entity != null) { OnDmSequenceNoChanging(ref value); if (object.Equals(Entity.DmSequenceNo, value) == false) { Entity.DmSequenceNo = value; AddConditionalIsDirty(); OnDmSequenceNoChanged(); } RaisePropertyChanged(() => DmSequenceNo); } } }
        /// <summary>
        /// Uses the MvvmLight Set helper, which raises the change only when the reference differs.
        /// </summary>
        public SpecialisedObservableCollection<VesselDocManDirectoryResponseViewModel> ChildFolders { get { return _childFolders; } set { Set(() => ChildFolders, ref _childFolders, value); } }
        public bool IsFile
        {
            get { return _isFile; }
            set { Set(() => IsFile, ref _isFile, value); }
        }
        public bool IsFolder
        {
            get { return _isFolder; }
            set { Set(() => IsFolder, ref _isFolder, value); }
        }
        /// <summary>
        /// Selection is the one piece of UI state here that notifies the owner through a callback.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value again does not fire SelectionChanged.
                if(Set(() => IsSelected, ref _isSelected, value))
                {
                    if (SelectionChanged != null)
                        SelectionChanged();
                }
            }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { Set(() => DisplayName, ref _displayName, value); }
        }
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        public bool IsFileRequested
        {
            get { return _isFileRequested; }
            set { Set(() => IsFileRequested, ref _isFileRequested, value); }
        }
        
        /// <summary>
        /// SetFileSize writes the backing field directly and raises the change itself; this setter
        /// serves bindings.
        /// </summary>
        public string ConvertedFileSizeDisplay
        {
            get { return _convertedFileSizeDisplay; }
            set { Set(() => ConvertedFileSizeDisplay, ref _convertedFileSizeDisplay, value); }
        }
        /// <summary>
        /// Returns the key value of the current unit. It has no setter, so SetFileSize raises its
        /// change notification by hand.
        /// </summary>
        public string FileSizeUnit
        {
            get { return _fileSizeUnit.GetKeyValue(); }
        }
        /// <summary>
        /// Read-only. SetVlkIdStatusColorCode raises its change notification after recomputing the
        /// colour.
        /// </summary>
        public KPI VlkIdCriticalityColorCode
        {
            get { return _vlkIdCriticalityColorCode; }
        }
        public bool IsRootFolder
        {
            get { return _isRootFolder; }
            set { Set(() => IsRootFolder, ref _isRootFolder, value); }
        }
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }
        public bool IsURL
        {
            get { return _isUrl; }
            set { Set(() => IsURL, ref _isUrl, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access and then cached. RaiseCommandChanges skips
        /// commands that were never created, and Cleanup drops them, so a later access builds new
        /// ones.
        /// </summary>
        private RelayCommand _downloadDocumentCommand;
        public RelayCommand DownloadDocumentCommand
        {
            get
            {
                return _downloadDocumentCommand != null ? _downloadDocumentCommand : (_downloadDocumentCommand = new RelayCommand(
                    () => DownloadDocument(), () => CanDownloadDocument()));
            }
        }

        private RelayCommand _subscribeFolderCommand;
        public RelayCommand SubscribeFolderCommand
        {
            get
            {
                return _subscribeFolderCommand != null ? _subscribeFolderCommand : (_subscribeFolderCommand = new RelayCommand(
                    () => SubscribeFolder(), () => CanSubscribeFolder()));
            }
        }

        private RelayCommand _unsubscribeFolderCommand;
        public RelayCommand UnsubscribeFolderCommand
        {
            get
            {
                return _unsubscribeFolderCommand != null ? _unsubscribeFolderCommand : (_unsubscribeFolderCommand = new RelayCommand(
                    () => UnsubscribeFolder(), () => CanUnsubscribeFolder()));
            }
        }

        private RelayCommand _requestDocumentCommand;
        public RelayCommand RequestDocumentCommand
        {
            get
            {
                return _requestDocumentCommand != null ? _requestDocumentCommand : (_requestDocumentCommand = new RelayCommand(
                    () => RequestDocument(), () => CanRequestDocument()));
            }
        }

        private RelayCommand _viewDocumentCommand;
        public RelayCommand ViewDocumentCommand
        {
            get
            {
                return _viewDocumentCommand != null ? _viewDocumentCommand : (_viewDocumentCommand = new RelayCommand(
                    () => ViewDocument(), () => CanViewDocument()));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity and does not call OnCreated. The third base argument is false
        /// here and true in the constructor below.
        /// </summary>
        public VesselDocManDirectoryResponseViewModel(VesselDocManDirectoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh, empty entity. OnCreated runs before OnInitialised, so any values it
        /// sets are in place when the node is classified.
        /// </summary>
        public VesselDocManDirectoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.DocumentManager.VesselDocManDirectoryResponse(), context, true, isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Classifies the node and derives its display values. A non-blank DmfId makes it a file. A
        /// non-blank DmId together with a null or empty DmfId makes it a folder. If DmfId holds
        /// only spaces, the node is neither, because IsNullOrWhiteSpace and IsNullOrEmpty give
        /// different answers for it.
        /// </summary>
        private void OnInitialised()
        {
            IsFile = !string.IsNullOrWhiteSpace(DmfId);
            IsFolder = !string.IsNullOrWhiteSpace(DmId) && string.IsNullOrEmpty(DmfId);

            if(IsFile)
            {
                DisplayName = FileName;
                // ToLower makes the match case-insensitive, so ".URL" also counts; the leading dot
                // is part of the compared text.
                if (!string.IsNullOrWhiteSpace(FileType) && FileType.ToLower() == ".url") { IsURL = true; }
                // Colour and size are derived only for files; folders keep the default colour and
                // no size display.
                SetVlkIdStatusColorCode();
                SetFileSize();
            }
            else
            {
                // Folders, and nodes that are neither file nor folder, show FolderName.
                DisplayName = FolderName;
            }

            // VesselId stays null when no vessel details are loaded; the subscribe and unsubscribe
            // requests send this value as it stands.
            if (VMService.ModuleService.VesselDetails != null)
            {
                VesselId = VMService.ModuleService.VesselDetails.VesselId;
            }

        }

        /// <summary>
        /// Refreshes CanExecute for the request, download and view commands, whose checks read
        /// IsDocumentAvailable, EttId, DatId and the file flags. The subscribe commands are left to
        /// the base call.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_requestDocumentCommand != null)
            {
                _requestDocumentCommand.RaiseCanExecuteChanged();
            }
            if (_downloadDocumentCommand != null)
            {
                _downloadDocumentCommand.RaiseCanExecuteChanged();
            }
            if (_viewDocumentCommand != null)
            { 
                _viewDocumentCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Starts only for file nodes with an EttId. The task is kept in a local and not awaited,
        /// so the command returns before the download completes.
        /// </summary>
        void DownloadDocument()
        {
            if(!string.IsNullOrWhiteSpace(EttId) && IsFile == true)
            {
                var task = DownloadDocumentAsync();
            }     
        }

        /// <summary>
        /// A pending transfer blocks the download with an alert. If the document is not yet
        /// available, it is requested when that is permitted and the method then continues to build
        /// and run the downloader. If requesting is not permitted, an alert is shown and the method
        /// stops.
        /// </summary>
        async Task DownloadDocumentAsync()
        {
            if (IsFileRequested)
            {
                VMService.DialogService.Alert("Document is pending transfer.");
                return;
            }

            if (!IsDocumentAvailable)
            {
                // RequestDocument is async void and is not awaited, so the download steps below
                // begin without waiting for the request to complete.
                if (CanRequestDocument())
                    RequestDocument();
                else
                {
                    VMService.DialogService.Alert("Document is not available.Please request the document to download it");
                    return;
                }
            }
            // A one-item list, because the downloader takes a batch of details.
            var downloaderDetails = new List<Data.DocumentDownloaderDetail>() { new Data.DocumentDownloaderDetail() { DmcId = DmcId, EttId = EttId, DmfId = DmfId, FileName = FileName, FileType = FileType } };

            // NavigationContext?.ID yields null when there is no navigation context.
            // RefreshFileListing is passed through unchanged.
            var downloader = new Data.VesselMultipleDocumentFileDownloader(NavigationContext, downloaderDetails, RefreshFileListing, IsControlledFolder, NavigationContext?.ID);

            if (downloader != null)
                await downloader.DownloadItemsAsync();
        }

        /// <summary>
        /// The permission is looked up by module name and a fixed key on each evaluation. URL
        /// entries and unavailable documents cannot be downloaded.
        /// </summary>
        bool CanDownloadDocument()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission && IsFile && !IsURL && !string.IsNullOrWhiteSpace(EttId) && IsDocumentAvailable;
        }

        /// <summary>
        /// Matches CanDownloadDocument except for its own permission key and the opposite
        /// availability test, so the two can never both be true for one node.
        /// </summary>
        bool CanRequestDocument()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "7F709129-5B17-4356-83A9-9127A1AC076B").Permission && IsFile && !IsURL && !string.IsNullOrWhiteSpace(EttId) && !IsDocumentAvailable;
        }

        /// <summary>
        /// async void wrapper lets both the command and DownloadDocumentAsync start a request with
        /// a plain call.
        /// </summary>
        private async void RequestDocument()
        {
            await RequestDocumentAsync();
        }

        /// <summary>
        /// Refuses while a transfer is pending. Otherwise it builds a single detail, asks the
        /// downloader to generate the request, and then has the owner reload unprocessed documents.
        /// </summary>
        async Task RequestDocumentAsync()
        {
            if (IsFileRequested)
            {
                VMService.DialogService.Alert("Document is pending transfer.");
                return;
            }

            var downloaderDetails = new List<Data.DocumentDownloaderDetail>();

            var detail = new Data.DocumentDownloaderDetail()
            {
                EttId = EttId,
                DmcId = DmcId,
                DmfId = DmfId,
                FileName = FileName,
                FileType = FileType
            };
            downloaderDetails.Add(detail);

            var downloader = new Data.VesselMultipleDocumentFileDownloader(NavigationContext, downloaderDetails, RefreshFileListing, IsControlledFolder, NavigationContext?.ID);

            if (downloader != null)
            {
                // GetUnprocessedDocuments runs only after this await completes, so the owner
                // reloads after the request has been generated.
                await downloader.GenerateMultipleDocumentRequestAsync();
                if (GetUnprocessedDocuments != null)
                {
                    GetUnprocessedDocuments(true);
                }
            }
        }
        /// <summary>
        /// Only subscribed folders qualify. A null IsFolderSubscribed counts as not subscribed,
        /// which is the mirror of CanSubscribeFolder.
        /// </summary>
        private bool CanUnsubscribeFolder()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "203FE711-FC97-47F6-9294-B426A699FFFD").Permission && !IsFile && IsFolderSubscribed == true;
        }
        /// <summary>
        /// Bound to the Cancel button in both subscription dialogs.
        /// </summary>
        private void DoNothing()
        {
            // The Cancel button only closes the dialog.
        }

        /// <summary>
        /// Dialog handlers. The false variants limit the change to this folder, and the true
        /// variants extend it to its sub-folders. They are async void, so the dialog does not wait
        /// for the service call.
        /// </summary>
        private async void UnSubscribeFolderOnly()
        {
            await UnSubscribeDirectoryAsync(false);
        }

        private async void UnSubscribeSubfolders()
        {
            await UnSubscribeDirectoryAsync(true);
        }

        private async void SubscribeFolderOnly()
        {
            await SubscribeDirectoryAsync(false);
        }

        private async void SubscribeSubfolders()
        {
            await SubscribeDirectoryAsync(true);
        }

        /// <summary>
        /// Shows the three-button choice only while CanUnsubscribeFolder still holds. Each button
        /// maps to one handler above.
        /// </summary>
        private void UnsubscribeFolder()
        {
            if(CanUnsubscribeFolder())
            {
                VMService.DialogService.Custom(new DialogParametersExtended(
                    "Unsubscribe Folder",
                    string.Format("Unsubscribe to current folder only\nor this folder and all sub-folders?"),
                    "AdvNotificationGeometry",
                    new[] {
                        new ButtonCommand("Folder Only", () => UnSubscribeFolderOnly()),
                        new ButtonCommand("Sub Folders", () => UnSubscribeSubfolders()),
                        new ButtonCommand("Cancel", () => DoNothing()),
                    }));
            }

        }

        /// <summary>
        /// Marks the node busy and swaps in a fresh cancellation token. It then sends this folder's
        /// DmId with the sub-folder flag. On success it reports the affected count and calls
        /// RefreshList, and a null or false result shows an error. An exception from the call is
        /// caught with no alert, and ClearIsBusy runs in every case.
        /// </summary>
        async Task UnSubscribeDirectoryAsync(bool iterateSubfolders)
        {
            AddIsBusy();
            // The previous token is released before a new one is created for this call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken(); ;
            var request = new DocumentManagerSubscribeRequest();
            request.VesselId = _vesselId;
            request.FolderIds = new List<string>() { DmId };
            request.IterateSubFolders = iterateSubfolders;
            try
            {
                var result = await VMService.DataService.DocumentManagerAPI.DocumentManagerUnSubscribeFolders(request, token);
                if (result != null && result.Result == true)
                {
                    // For example, RecordsAffected of 3 produces "3 Folder(s) are successfully
                    // unsubscribed."
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} Folder(s) are successfully unsubscribed.", result.RecordsAffected));
                    if (RefreshList != null)
                    {
                        RefreshList();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "An error occurred unsubscribing");
                }
            }
            catch (Exception)
            {
            }
            ClearIsBusy();
        }

        /// <summary>
        /// A folder qualifies when it is unsubscribed or has no subscription state (null). Files
        /// never qualify.
        /// </summary>
        private bool CanSubscribeFolder()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "181E5560-34ED-4C57-9F9F-1979CAD74B2C").Permission && !IsFile && (IsFolderSubscribed == null || IsFolderSubscribed == false);
        }
        /// <summary>
        /// Same dialog flow as UnsubscribeFolder, with handlers for subscribing.
        /// </summary>
        private void SubscribeFolder()
        {
            if (CanSubscribeFolder())
            {
                VMService.DialogService.Custom(new DialogParametersExtended(
                        "Subscribe Folder",
                        string.Format("Subscribe to current folder only\nor this folder and all sub-folders?"),
                        "AdvNotificationGeometry",
                        new[] {
                        new ButtonCommand("Folder Only", () => SubscribeFolderOnly()),
                        new ButtonCommand("Sub Folders", () => SubscribeSubfolders()),
                        new ButtonCommand("Cancel", () => DoNothing()),

                        }));
            }

        }

        /// <summary>
        /// Same sequence as UnSubscribeDirectoryAsync, but it calls the subscribe endpoint and uses
        /// subscribe wording in its messages.
        /// </summary>
        async Task SubscribeDirectoryAsync(bool iterateSubfolders)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            var request = new DocumentManagerSubscribeRequest();
            request.VesselId = _vesselId;
            request.FolderIds = new List<string>() { DmId };
            request.IterateSubFolders = iterateSubfolders;
            try
            {
                var result = await VMService.DataService.DocumentManagerAPI.DocumentManagerSubscribeFolders(request, token);
                if (result != null && result.Result == true)
                {
                    // For example, RecordsAffected of 5 produces "5 Folder(s) are successfully
                    // subscribed."
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} Folder(s) are successfully subscribed.", result.RecordsAffected));
                    if (RefreshList != null)
                    {
                        RefreshList();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "An error occurred subscribing");
                }
            }
            catch (Exception)
            {
            }
            ClearIsBusy();
        }
        /// <summary>
        /// Writes the field directly and always raises the change, even when the value is
        /// unchanged. Because it bypasses Set, SelectionChanged is not invoked.
        /// </summary>
        public void SetIsSelected(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Divides by 1024 while the value exceeds 1024, stepping the unit up each time and
        /// stopping at ExaBytes. Example: 1536 bytes becomes 1.5, displayed as "1.50 " followed by
        /// the KiloByte key. Exactly 1024 stays as "1,024.00 " with the Byte key, because the test
        /// is strictly greater. A null FileSize leaves both the unit and the display unchanged.
        /// </summary>
        private void SetFileSize()
        {
            if(FileSize != null)
            {
                decimal FileSizeValue = (decimal)FileSize;
                // Resetting to Byte makes repeated calls start from the raw byte count rather than
                // from a previous unit.
                _fileSizeUnit = FileSizeUnits.Byte;
                while (FileSizeValue > 1024 && _fileSizeUnit != FileSizeUnits.ExaBytes)
                {
                    FileSizeValue = ConvertToUpperFileSizeUnit(FileSizeValue);
                    _fileSizeUnit = GetUpperFileSizeUnit(_fileSizeUnit);
                }
                RaisePropertyChanged(() => FileSizeUnit);
                // The en-US culture with N2 gives two decimals and comma thousands separators
                // regardless of the user's culture. The field is written directly, so the
                // notification below is raised unconditionally.
                _convertedFileSizeDisplay = FileSizeValue.ToString("N2", CultureInfo.CreateSpecificCulture("en-US")) + " " + FileSizeUnit;
                RaisePropertyChanged(() => ConvertedFileSizeDisplay);
            }
        }

        private decimal ConvertToUpperFileSizeUnit(decimal fileSize)
        {
            return fileSize / 1024;
        }

        /// <summary>
        /// Returns the next larger unit. ExaBytes and any unlisted value map to themselves, so the
        /// unit never goes past ExaBytes.
        /// </summary>
        private FileSizeUnits GetUpperFileSizeUnit(FileSizeUnits source)
        {
            switch (source)
            {
                case FileSizeUnits.Byte:
                    return FileSizeUnits.KiloByte;
                case FileSizeUnits.KiloByte:
                    return FileSizeUnits.MegaByte;
                case FileSizeUnits.MegaByte:
                    return FileSizeUnits.GigaByte;
                case FileSizeUnits.GigaByte:
                    return FileSizeUnits.TeraByte;
                case FileSizeUnits.TeraByte:
                    return FileSizeUnits.PetaByte;
                case FileSizeUnits.PetaByte:
                    return FileSizeUnits.ExaBytes;
                case FileSizeUnits.ExaBytes:
                    return FileSizeUnits.ExaBytes;
                default:
                    return source;
            }
        }

        /// <summary>
        /// Maps the criticality text to a colour by comparing it with the key values of Low, Medium
        /// and High, giving Green, Amber and Red. A non-blank value that matches none of them keeps
        /// the previous colour but still raises the change. A blank value does nothing at all.
        /// </summary>
        public void SetVlkIdStatusColorCode()
        {
            if(!string.IsNullOrWhiteSpace(VlkIdCriticality))
            {
                if (VlkIdCriticality == DocumentManagerFileCriticality.Low.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Green;
                }
                else if(VlkIdCriticality == DocumentManagerFileCriticality.Medium.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Amber;
                }
                else if(VlkIdCriticality == DocumentManagerFileCriticality.High.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Red;
                }
                RaisePropertyChanged(() => VlkIdCriticalityColorCode);
            }
        }
/// <summary>
/// The task is discarded, so the command returns at once while the viewer opens.
/// </summary>
void ViewDocument()
{
    _ = ViewDocumentAsync();
}


        /// <summary>
        /// Unlike download, viewing accepts either an EttId or a DatId and does not check IsFile or
        /// IsURL; it still requires the document to be available.
        /// </summary>
        bool CanViewDocument()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission && (!string.IsNullOrWhiteSpace(EttId) || !string.IsNullOrWhiteSpace(DatId)) && IsDocumentAvailable;
        }

        /// <summary>
        /// The busy count is added here and released with RemoveIsBusy, unlike the subscribe
        /// methods, which use ClearIsBusy. It is released in a finally block, so also when
        /// OpenDocumentViewer throws.
        /// </summary>
        async Task ViewDocumentAsync()
        {
            AddIsBusy();

            // Carries the version number, controlled-folder flag and DatId in addition to the
            // download fields. It goes to the downloader overload that takes one request instead
            // of a list.
            var fileDetails = new DocumentManagerFileCommentRequest() { EttId = EttId, FileType = FileType, DmcId = DmcId, FolderFileName = FileName , VersionNumber = VersionNumber, IsControlledFolder = IsControlledFolder, DatId=DatId };

            var fileOpener = new Data.VesselMultipleDocumentFileDownloader(NavigationContext, fileDetails, RefreshFileListing, IsControlledFolder, NavigationContext?.ID);
            try
            {
                await fileOpener.OpenDocumentViewer();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clearing the callbacks stops this node from calling into its owner after cleanup and
        /// drops its references to the owner's delegates. Dropped commands are rebuilt if they are
        /// accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged = null;
            }
            RefreshList = null;
            GetUnprocessedDocuments = null;
            RefreshFileListing = null;
            _downloadDocumentCommand = null;
            _requestDocumentCommand = null;
            _subscribeFolderCommand = null;
            _unsubscribeFolderCommand = null;
            _viewDocumentCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called by the entity-backed setters. A Changing hook can replace the
        /// incoming value by ref before the comparison, and a hook with no implementation does
        /// nothing.
        /// </summary>
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnFolderNameChanging(ref string value);
        partial void OnFolderNameChanged();
        partial void OnIsAutoDownloadChanging(ref bool? value);
        partial void OnIsAutoDownloadChanged();
        partial void OnParentIdChanging(ref string value);
        partial void OnParentIdChanged();
        partial void OnIsFolderSubscribedChanging(ref bool? value);
        partial void OnIsFolderSubscribedChanged();
        partial void OnUnreadFilesCountChanging(ref int? value);
        partial void OnUnreadFilesCountChanged();
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnFileNameChanging(ref string value);
        partial void OnFileNameChanged();
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnFileStatusChanging(ref string value);
        partial void OnFileStatusChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnUpdatedOnUTCChanging(ref DateTime? value);
        partial void OnUpdatedOnUTCChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnFileTypeChanging(ref string value);
        partial void OnFileTypeChanged();
        partial void OnFileSizeChanging(ref int? value);
        partial void OnFileSizeChanged();
        partial void OnFileVersionChanging(ref int? value);
        partial void OnFileVersionChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnIsDocumentAvailableChanging(ref bool value);
        partial void OnIsDocumentAvailableChanged();
        partial void OnIsFileReadChanging(ref bool value);
        partial void OnIsFileReadChanged();
        partial void OnVlkIdCriticalityChanging(ref string value);
        partial void OnVlkIdCriticalityChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnVersionNumberChanging(ref string value);
        partial void OnVersionNumberChanged();
        partial void OnIsControlledFolderChanging(ref bool value);
        partial void OnIsControlledFolderChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnNotesChanged();
        partial void OnDmfDocRefNoChanging(ref string value);
        partial void OnDmfDocRefNoChanged();
        partial void OnDmSequenceNoChanging(ref decimal? value);
        partial void OnDmSequenceNoChanged();
    }
}
