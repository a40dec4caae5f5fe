/*
 * Loads and manages the folder and file rows of one vessel directory and the commands that act on
 * the selected rows. Refresh sends the stored search request to DocumentManagerAPI and adds folder
 * rows first, then file rows in sorted order. Each row is wired back to this collection, so a
 * selection change re-evaluates every command. View, download and request hand the selected files
 * to a VesselMultipleDocumentFileDownloader. Subscribe and unsubscribe first ask through a dialog
 * whether sub-folders are included, then call the API and report the result through
 * RefreshListing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class VesselDocManDirectoryResponseEntityCollection : BaseEntityCollection<VesselDocManDirectoryResponseViewModel>
    {
        /// <summary>
        /// Invoked at the end of every Refresh: after a load, after a cancelled load, and when
        /// there is no request at all.
        /// </summary>
        public Action OnRefreshComplete;
        /// <summary>
        /// Invoked only after a subscribe or unsubscribe call reports success, so the host can
        /// reload the listing.
        /// </summary>
        public Action RefreshListing;
        /// <summary>
        /// Each row gets RaiseGetUnprocessedDocuments rather than this delegate, so whatever the
        /// row passes, the host receives true.
        /// </summary>
        public Action<bool> GetUnprocessedDocuments;
        /// <summary>
        /// Passed to every row and to each downloader this class creates, as the callback they are
        /// given for refreshing the file list.
        /// </summary>
        public Action RefreshFileListing;

        /// <summary>
        /// Search request for the folder to load; while it is null, Refresh loads nothing.
        /// </summary>
        private DocumentManagerSearchRequest _request;

        /// <summary>
        /// Sent as VesselId in subscribe and unsubscribe requests; taken from the module's vessel
        /// details in the constructor and replaceable through VesselId.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Recomputed by CheckIsSelectAll and read by OnSelectAllChanged, which pushes this value
        /// to every row.
        /// </summary>
        private bool _isSelectAll;
        public bool IsSelectAll { get => _isSelectAll; }

        private List<MenuItem> _listContextMenu;
        /// <summary>
        /// Built once, on first read, so the permission checks in InitializeContextMenu run only
        /// then and the cached list keeps the items chosen at that moment.
        /// </summary>
        public List<MenuItem> ListContextMenu => _listContextMenu ?? (_listContextMenu = InitializeContextMenu());

        private bool _isControlledFolder;
        /// <summary>
        /// Set after each Refresh from the loaded file rows; folder rows do not count.
        /// </summary>
        public bool IsControlledFolder { get => _isControlledFolder; private set => _isControlledFolder = value; }

        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Each command is created on first read; Cleanup nulls the backing fields, so a later read
        /// creates a new instance.
        /// </summary>
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
        private RelayCommand _downloadFileCommand;
        public RelayCommand DownloadFileCommand => _downloadFileCommand ?? (_downloadFileCommand = new RelayCommand(DownloadFile, CanDownloadFile));

        private RelayCommand _requestFileCommand;
        public RelayCommand RequestFileCommand => _requestFileCommand ?? (_requestFileCommand = new RelayCommand(RequestFile, CanRequestFile));

        private RelayCommand _actionFileCommand;
        public RelayCommand ActionFileCommand => _actionFileCommand ?? (_actionFileCommand = new RelayCommand(ActionFile, CanActionFile));

        private RelayCommand _subscribeFolderCommand;
        public RelayCommand SubscribeFolderCommand => _subscribeFolderCommand ?? (_subscribeFolderCommand = new RelayCommand(SubscribeFolder, CanSubscribeFolder));
        private RelayCommand _unsubscribeFolderCommand;
        public RelayCommand UnsubscribeFolderCommand => _unsubscribeFolderCommand ?? (_unsubscribeFolderCommand = new RelayCommand(UnsubscribeFolder, CanUnsubscribeFolder));

        public VesselDocManDirectoryResponseEntityCollection(INavigationContext context) : base(context)
        {

            // With no vessel details the id stays null, and subscribe requests carry a null
            // VesselId until VesselId is set.
            _vesselId = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null;

        }

        /// <summary>
        /// The token parameter is not used; the call runs under a token created here. Busy state
        /// taken here is released on every path, in finally or in the else branch.
        /// </summary>
        protected async override Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            // Loads and subscribe or unsubscribe calls all release the current token and create a
            // new one through these base calls before reaching the API.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            List<VesselDocManDirectoryResponse> result = null;

            if (_request != null)
            {
                try
                {
                    // A cancelled call leaves result null, so no rows are added, yet the
                    // controlled-folder flag and OnRefreshComplete still run below.
                    result = await VMService.DataService.DocumentManagerAPI.GetFolderStructureForVesselByFolderId(_request, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Busy is dropped as soon as the API call ends, before the rows are built.
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    List<VesselDocManDirectoryResponse> folderList = null;
                    List<VesselDocManDirectoryResponse> fileList = null;

                    // An entry with an empty or whitespace DmfId is a folder, any other a file.
                    // Entries with DmfId "", null and "F1" give two folders and one file.
                    if (result.Any(r => string.IsNullOrWhiteSpace(r.DmfId))) folderList = result.Where(r => string.IsNullOrWhiteSpace(r.DmfId)).ToList();
                    if (result.Any(r => !string.IsNullOrWhiteSpace(r.DmfId))) fileList = result.Where(r => !string.IsNullOrWhiteSpace(r.DmfId)).ToList();

                    if (folderList != null && folderList.Any())
                    {
                        // Folders keep the order the API returned; each row gets the selection,
                        // unprocessed-document and file-refresh callbacks.
                        AddRange(folderList.Select(x => new VesselDocManDirectoryResponseViewModel(x, NavigationContext, false) { SelectionChanged = OnSelectionChanged, GetUnprocessedDocuments = RaiseGetUnprocessedDocuments, RefreshFileListing = RefreshFileListing }));
                    }

                    if (fileList != null && fileList.Any())
                    {
                        // Files are sorted by DmfDocRefNo, then FileName, ignoring case. Rows
                        // ("A-2", "b.pdf") and ("a-2", "A.pdf") tie on the reference, so A.pdf
                        // comes first.
                        AddRange(fileList.OrderBy(r => r.DmfDocRefNo, StringComparer.OrdinalIgnoreCase).ThenBy(r => r.FileName, StringComparer.OrdinalIgnoreCase).Select(x => new VesselDocManDirectoryResponseViewModel(x, NavigationContext, false) { SelectionChanged = OnSelectionChanged, GetUnprocessedDocuments = RaiseGetUnprocessedDocuments, RefreshFileListing = RefreshFileListing }));
                    }
                }

            }
            else
            {
                // No request: only the busy count taken at the start is released.
                RemoveIsBusy();
            }
            // Runs in both branches, so the flag reflects the rows currently held even when
            // nothing was loaded.
            UpdateIsControlledFolderFlag();

            OnRefreshComplete?.Invoke();
        }

        /// <summary>
        /// Called on every row selection change. The null-conditional calls skip commands whose
        /// property was never read and so have no instance yet.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _downloadFileCommand?.RaiseCanExecuteChanged();
            _viewFileCommand?.RaiseCanExecuteChanged();
            _requestFileCommand?.RaiseCanExecuteChanged();
            _actionFileCommand?.RaiseCanExecuteChanged();
            _subscribeFolderCommand?.RaiseCanExecuteChanged();
            _unsubscribeFolderCommand?.RaiseCanExecuteChanged();
        }

        private void UpdateIsControlledFolderFlag()
        {
            // A folder row never sets the flag, whatever its own IsControlledFolder value is.
            IsControlledFolder = this.Any(f => f.IsFile && f.IsControlledFolder);
        }

        private void CheckIsSelectAll()
        {
            // With no rows the flag keeps its old value and no change notification is raised.
            if (Items != null && Items.Any())
            {
                _isSelectAll = Items.All(x => x.IsSelected);
                this.RaisePropertyChanged(() => IsSelectAll);
            }
        }

        /// <summary>
        /// Items are added in a fixed order (unsubscribe, subscribe, request, view, download), each
        /// only when its security key grants permission.
        /// </summary>
        public List<MenuItem> InitializeContextMenu()
        {
            List<MenuItem> menus = new List<MenuItem>();

            // The same key is checked again in CanUnsubscribeFolder, so the command stays disabled
            // without permission even if it is reached another way.
            var unsubscribePermission = VMService.ModuleService.GetSecurityKey("DocumentManager", "203FE711-FC97-47F6-9294-B426A699FFFD");

            if (unsubscribePermission.Permission)
            {
                var unsubscribeFolderItem = new MenuItem()
                {
                    Label = "Unsubscribe Folder",
                    Command = UnsubscribeFolderCommand,
                    Icon = new ResourceIcon("UnsubscribedFillGeometry"),
                };
                menus.Add(unsubscribeFolderItem);
            }

            var subscribePermission = VMService.ModuleService.GetSecurityKey("DocumentManager", "181E5560-34ED-4C57-9F9F-1979CAD74B2C");

            if (subscribePermission.Permission)
            {
                var subscribeFolderItem = new MenuItem()
                {
                    Label = "Subscribe Folder",
                    Command = SubscribeFolderCommand,
                    Icon = new ResourceIcon("SubscribedFillGeometry"),
                };
                menus.Add(subscribeFolderItem);
            }

            var requestFilePermission = VMService.ModuleService.GetSecurityKey("DocumentManager", "7F709129-5B17-4356-83A9-9127A1AC076B");

            if (requestFilePermission.Permission)
            {
                var requestFileItem = new MenuItem()
                {
                    Label = "Request File",
                    Command = RequestFileCommand,
                    Icon = new ResourceIcon("RequestDocumentGeometry"),
                };
                menus.Add(requestFileItem);
            }



            var viewFilePermission = VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED");

            if (viewFilePermission.Permission)
            {
                var viewFileItem = new MenuItem()
                {
                    Label = "View",
                    Command = ViewFileCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                };
                menus.Add(viewFileItem);
            }


            var downloadFilePermission = VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A");

            if (downloadFilePermission.Permission)
            {
                var downloadFileItem = new MenuItem()
                {
                    Label = "Download File",
                    Command = DownloadFileCommand,
                    Icon = new ResourceIcon("DownloadGeometry"),
                };
                menus.Add(downloadFileItem);
            }
            return menus;
        }

        private void OnSelectAllChanged()
        {
            // Iterates over a snapshot copy, so rows reacting to SetIsSelected do not disturb the
            // loop.
            if (Items != null && Items.Any()) Items.ToList().ForEach(x => x.SetIsSelected(IsSelectAll));
        }

        private bool CanUnsubscribeFolder()
        {
            // True when at least one selected folder is not auto-download and is marked
            // subscribed; a null IsFolderSubscribed counts as not subscribed.
            return Items != null && Items.Any(x => x.IsFolder && x.IsSelected && !(x.IsAutoDownload.HasValue && x.IsAutoDownload.Value) && (x.IsFolderSubscribed.HasValue && x.IsFolderSubscribed.Value)) && VMService.ModuleService.GetSecurityKey("DocumentManager", "203FE711-FC97-47F6-9294-B426A699FFFD").Permission;
        }

        private void DoNothing()
        {
            // The Cancel button only closes the dialog.
        }

        /// <summary>
        /// These four wrappers let dialog buttons start the async calls with a fixed scope: "Folder
        /// Only" passes false, "Sub Folders" passes true.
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

        private void UnsubscribeFolder()
        {
            // The API call happens only after a button is picked; "Cancel" runs DoNothing and
            // sends nothing.
            VMService.DialogService.Custom(new DialogParametersExtended("Unsubscribe Folder", "Unsubscribe to current folder(s) only\nor this folder(s) and all sub-folders?", "AdvNotificationGeometry", new ButtonCommand("Folder Only", UnSubscribeFolderOnly), new ButtonCommand("Sub Folders", UnSubscribeSubfolders), new ButtonCommand("Cancel", DoNothing)));
        }

        private async Task UnSubscribeDirectoryAsync(bool iterateSubfolders)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // FolderIds repeats the CanUnsubscribeFolder filter. With three selected subscribed
            // folders, one of them auto-download, two ids are sent.
            DocumentManagerSubscribeRequest request = new DocumentManagerSubscribeRequest()
            {
                VesselId = _vesselId,
                FolderIds = Items.Where(x => x.IsFolder && x.IsSelected && !(x.IsAutoDownload.HasValue && x.IsAutoDownload.Value) && (x.IsFolderSubscribed.HasValue && x.IsFolderSubscribed.Value))
                               .Select(x => x.DmId)
                               .ToList(),
                IterateSubFolders = iterateSubfolders
            };

            try
            {
                var result = await VMService.DataService.DocumentManagerAPI.DocumentManagerUnSubscribeFolders(request, token);

                // A null response or a false Result shows the error alert; on success the message
                // shows RecordsAffected and the listing is reloaded.
                if (result != null && result.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} Folder(s) are successfully unsubscribed.", result.RecordsAffected));
                    RefreshListing?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "An error occurred unsubscribing");
                }
            }
            catch (Exception)
            {

            }

            // ClearIsBusy runs after the try, so busy state ends even when an exception was
            // caught.
            ClearIsBusy();
        }

        private bool CanSubscribeFolder()
        {
            // Mirror of CanUnsubscribeFolder: the selected folder must be unsubscribed or have an
            // unknown subscription state.
            return Items != null && Items.Any(x => x.IsFolder && x.IsSelected && !(x.IsAutoDownload.HasValue && x.IsAutoDownload.Value) && (!x.IsFolderSubscribed.HasValue || !x.IsFolderSubscribed.Value)) && VMService.ModuleService.GetSecurityKey("DocumentManager", "181E5560-34ED-4C57-9F9F-1979CAD74B2C").Permission;
        }

        private void SubscribeFolder()
        {
            VMService.DialogService.Custom(new DialogParametersExtended("Subscribe Folder", "Subscribe to current folder(s) only\nor this folder(s) and all sub-folders?", "AdvNotificationGeometry", new ButtonCommand("Folder Only", SubscribeFolderOnly), new ButtonCommand("Sub Folders", SubscribeSubfolders), new ButtonCommand("Cancel", DoNothing)));
        }

        private async Task SubscribeDirectoryAsync(bool iterateSubfolders)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Uses the same filter as CanSubscribeFolder, so already-subscribed and auto-download
            // folders are left out of the request.
            DocumentManagerSubscribeRequest request = new DocumentManagerSubscribeRequest()
            {
                VesselId = _vesselId,
                FolderIds = Items.Where(x => x.IsFolder && x.IsSelected && !(x.IsAutoDownload.HasValue && x.IsAutoDownload.Value) && (!x.IsFolderSubscribed.HasValue || !x.IsFolderSubscribed.Value))
                               .Select(x => x.DmId)
                               .ToList(),
                IterateSubFolders = iterateSubfolders
            };

            try
            {
                var result = await VMService.DataService.DocumentManagerAPI.DocumentManagerSubscribeFolders(request, token);

                if (result != null && result.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} Folder(s) are successfully subscribed.", result.RecordsAffected));
                    RefreshListing?.Invoke();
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
        /// Selecting or clearing a row re-evaluates the file commands.
        /// </summary>
        private void OnSelectionChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanActionFile()
        {
            // Needs no permission itself; ActionFile then runs only the first action whose own
            // permission and state checks pass.
            return Items != null && Items.Any(x => x.IsSelected && x.IsFile);
        }

        /// <summary>
        /// Acts on the selected files as far as they allow: one available file opens, available
        /// files download, files not yet on board are requested.
        /// </summary>
        private async void ActionFile()
        {
            // The checks run in priority order. One selected available file opens. Two selected
            // available files fail the single-selection check and are downloaded instead. Files
            // not on board are requested.
            if (CanViewFile())
            {
                await ViewDocumentAsync();
            }
            else if (CanDownloadFile())
            {
                await DownloadDocumentAsync();
            }
            else if (CanRequestFile())
            {
                await RequestDocumentAsync();
            }
        }

        private bool CanRequestFile()
        {
            // A selected file qualifies only when it is not a URL, not yet available and not
            // already requested, and the request key grants permission.
            return Items != null && Items.Any(x => x.IsSelected && x.IsFile && !x.IsURL && !x.IsDocumentAvailable && !x.IsFileRequested) && VMService.ModuleService.GetSecurityKey("DocumentManager", "7F709129-5B17-4356-83A9-9127A1AC076B").Permission;
        }

        private async void RequestFile()
        {
            await RequestDocumentAsync();
        }

        public async Task RequestDocumentAsync()
        {
            List<DocumentDownloaderDetail> downloaderDetails = new List<DocumentDownloaderDetail>();

            // The flag is taken over selected pending files including URL rows, while the loop
            // below leaves URL rows out.
            var isControlledFolder = Items.Any(x => x.IsSelected && x.IsFile && !x.IsDocumentAvailable && !x.IsFileRequested && x.IsControlledFolder);

            foreach (var item in Items.Where(x => x.IsSelected && x.IsFile && !x.IsDocumentAvailable && !x.IsFileRequested && !x.IsURL))
            {
                DocumentDownloaderDetail detail = new DocumentDownloaderDetail()
                {
                    EttId = item.EttId,
                    DmcId = item.DmcId,
                    DmfId = item.DmfId,
                    FileName = item.FileName,
                    FileType = item.FileType
                };

                downloaderDetails.Add(detail);
            }

            // An empty list means no selected file needs requesting, for example when each one is
            // already requested, and the user gets the pending-transfer alert.
            if (downloaderDetails != null && downloaderDetails.Any())
            {
                VesselMultipleDocumentFileDownloader downloader = new VesselMultipleDocumentFileDownloader(this.NavigationContext, downloaderDetails, RefreshFileListing, isControlledFolder, NavigationContext?.ID);

                if (downloader != null)
                {
                    // The host is told to fetch unprocessed documents before the request is
                    // generated.
                    RaiseGetUnprocessedDocuments(true);
                    await downloader.GenerateMultipleDocumentRequestAsync();
                }
            }
            else
            {
                VMService.DialogService.Alert("Document is pending transfer.");
            }
        }

        private void RaiseGetUnprocessedDocuments(bool obj)
        {
            // The argument is ignored; the host always receives true.
            GetUnprocessedDocuments?.Invoke(true);
        }

        private bool CanViewFile()
        {
            // Permission is checked first. Count == 1 guarantees FirstOrDefault finds a row, so
            // the IsFile and IsDocumentAvailable checks read a real item.
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission && this.Count(i => i.IsSelected) == 1 && this.FirstOrDefault(i => i.IsSelected).IsFile && this.FirstOrDefault(i => i.IsSelected).IsDocumentAvailable;
        }

        private async void ViewFile()
        {
            await ViewDocumentAsync();
        }

        public async Task ViewDocumentAsync()
        {
            // First() picks the selected row; callers reach this method after CanViewFile has
            // required exactly one selected row.
            var selectedItem = this.Items.Where(x => x.IsSelected).First();

            if (selectedItem != null)
            {
                AddIsBusy();

                // The viewer request is built from that single row, including its version number
                // and DatId.
                DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest()
                {
                    EttId = selectedItem.EttId,
                    FileType = selectedItem.FileType,
                    DmcId = selectedItem.DmcId,
                    FolderFileName = selectedItem.FileName,
                    VersionNumber = selectedItem.VersionNumber,
                    IsControlledFolder = selectedItem.IsControlledFolder,
                    DatId = selectedItem.DatId
                };

                VesselMultipleDocumentFileDownloader fileOpener = new VesselMultipleDocumentFileDownloader(this.NavigationContext, fileDetails, RefreshFileListing, selectedItem.IsControlledFolder, NavigationContext?.ID);

                try
                {
                    await fileOpener.OpenDocumentViewer();
                }
                finally
                {
                    // Busy is released even if opening the viewer throws.
                    RemoveIsBusy();
                }
            }
        }

        private bool CanDownloadFile()
        {
            // True when at least one selected file is available and is not a URL, and the download
            // key grants permission.
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission && Items != null && Items.Any(x => x.IsSelected && x.IsFile && x.IsDocumentAvailable && !x.IsURL);
        }

        private async void DownloadFile()
        {
            await DownloadDocumentAsync();
        }

        public async Task DownloadDocumentAsync()
        {
            AddIsBusy();

            try
            {
                List<DocumentDownloaderDetail> downloaderDetails = new List<DocumentDownloaderDetail>();

                // The controlled flag here is taken over all rows, selected or not, and is passed
                // to the downloader.
                var isControlledFolder = Items.Any(i => i.IsControlledFolder);

                // Selected rows that are URLs, folders or not yet available are skipped, so these
                // can be mixed into a selection without blocking the download.
                foreach (var item in Items.Where(x => x.IsSelected && x.IsFile && x.IsDocumentAvailable && !x.IsURL))
                {
                    DocumentDownloaderDetail detail = new DocumentDownloaderDetail()
                    {
                        EttId = item.EttId,
                        DmcId = item.DmcId,
                        DmfId = item.DmfId,
                        FileName = item.FileName,
                        FileType = item.FileType
                    };

                    downloaderDetails.Add(detail);
                }

                if (downloaderDetails != null && downloaderDetails.Any())
                {
                    VesselMultipleDocumentFileDownloader downloader = new VesselMultipleDocumentFileDownloader(this.NavigationContext, downloaderDetails, RefreshFileListing, isControlledFolder, NavigationContext?.ID);

                    if (downloader != null)
                    {
                        // An OperationCanceledException from this call is caught below and ends
                        // the download quietly, with busy state still removed in finally.
                        await downloader.DownloadItemsAsync();
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Drops the commands and the host callbacks before base cleanup. Reading a command
        /// property afterwards builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            _viewFileCommand = null;
            _actionFileCommand = null;
            _requestFileCommand = null;
            _subscribeFolderCommand = null;
            _unsubscribeFolderCommand = null;
            _downloadFileCommand = null;

            OnRefreshComplete = null;
            RefreshListing = null;
            RefreshFileListing = null;
            GetUnprocessedDocuments = null;


            base.Cleanup();
        }

        /// <summary>
        /// Setting the id raises a change notification but does not reload. The new value is used
        /// by the next subscribe or unsubscribe request.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
