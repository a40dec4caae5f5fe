/*
 * Wraps one search-result document entity for binding. Each entity field is a change-notifying
 * property that writes through to the entity and marks the wrapper dirty only when the value
 * actually differs. It also holds per-row UI state: tooltip snippets, a folder breadcrumb,
 * view-more flags and the search text. Viewing and downloading are gated by module security keys.
 * In vessel view, a document that isn't available locally can instead be requested for transfer.
 * The owning list injects delegates for tooltip clicks, busy signals, fetching remaining snippets
 * and refreshing the listing; this class calls them when they are set, and Cleanup clears most of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.DocumentManager.Data;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using System.Text.RegularExpressions;
using System.IO;
using EvraTo.Framework.Common.Model.Document;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class SearchedDocumentDetailResponseViewModel : BaseEntityWrapper<SearchedDocumentDetailResponse>
    {
        List<LabelMetaDataDetails> _labels;
        /// <summary>
        /// Stored on the wrapper itself rather than on the entity, so changing it never writes back
        /// to the entity or calls AddConditionalIsDirty.
        /// </summary>
        public List<LabelMetaDataDetails> Labels
        {
            get => _labels;
            set => Set(() => Labels, ref _labels, value);
        }

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// yields null and the setter does nothing. Otherwise the value is written and
        /// AddConditionalIsDirty runs only when Object.Equals sees a difference, but
        /// RaisePropertyChanged fires either way. Example: setting DmcId to "A" while it already
        /// holds "A" raises the notice and leaves the dirty state alone.
        /// </summary>
        public string DmcId
        {
            get => Entity?.DmcId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        public string DmfId
        {
            get => Entity?.DmfId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        public string DmId
        {
            get => Entity?.DmId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }

        public string EttId
        {
            get => Entity?.EttId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public string FileName
        {
            get => Entity?.FileName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public string SearchTag
        {
            get => Entity?.SearchTag;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SearchTag, value))
                    {
                        Entity.SearchTag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SearchTag);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Object.Equals on boxed nullables compares the underlying values, so assigning null over
        /// null, or the same DateTime again, skips dirty marking.
        /// </summary>
        public Nullable<DateTime> UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public Nullable<int> Version
        {
            get => Entity?.Version;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Version);
                }
            }
        }

        public string VersionNumber
        {
            get => Entity?.VersionNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        public Nullable<bool> IsControlledFolder
        {
            get => Entity?.IsControlledFolder;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsControlledFolder, value))
                    {
                        Entity.IsControlledFolder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsControlledFolder);
                }
            }
        }

        public string DmcFileType
        {
            get => Entity?.DmcFileType;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DmcFileType, value))
                    {
                        Entity.DmcFileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmcFileType);
                }
            }
        }

        public string FolderName
        {
            get => Entity?.FolderName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FolderName);
                }
            }
        }

        /// <summary>
        /// Falls back to 0m with no entity. Object.Equals on boxed decimals compares numeric value,
        /// so setting 1.00m over 1.0m counts as unchanged and skips AddConditionalIsDirty.
        /// </summary>
        public decimal FileSize
        {
            get => Entity != null ? Entity.FileSize : 0m;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileSize);
                }
            }
        }

        public string VlkIdCriticality
        {
            get => Entity?.VlkIdCriticality;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VlkIdCriticality, value))
                    {
                        Entity.VlkIdCriticality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdCriticality);
                }
            }
        }

        public string Criticality
        {
            get => Entity?.Criticality;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public string VlkIdStatus
        {
            get => Entity?.VlkIdStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
                }
            }
        }

        public string FileStatus
        {
            get => Entity?.FileStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileStatus, value))
                    {
                        Entity.FileStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileStatus);
                }
            }
        }

        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string DmfDocRefNo
        {
            get => Entity?.DmfDocRefNo;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DmfDocRefNo, value))
                    {
                        Entity.DmfDocRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DmfDocRefNo);
                }
            }
        }

        public Nullable<DateTime> UpdatedOnUtc
        {
            get => Entity?.UpdatedOnUtc;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOnUtc, value))
                    {
                        Entity.UpdatedOnUtc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOnUtc);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity, so DownloadAsync in vessel view treats such a row
        /// as not available and goes down the request branch.
        /// </summary>
        public bool IsDocumentAvailable
        {
            get => Entity != null ? Entity.IsDocumentAvailable : false;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDocumentAvailable, value))
                    {
                        Entity.IsDocumentAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDocumentAvailable);
                }
            }
        }

        /// <summary>
        /// Same fallback as IsDocumentAvailable: false when no entity is attached.
        /// </summary>
        public bool IsFileRead
        {
            get => Entity != null ? Entity.IsFileRead : false;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsFileRead, value))
                    {
                        Entity.IsFileRead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFileRead);
                }
            }
        }

        public string DatId
        {
            get => Entity?.DatId;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        /// <summary>
        /// Called by OpenSelectedTextView with this row when a tooltip snippet is chosen; when
        /// null, snippet selection does nothing.
        /// </summary>
        public System.Action<SearchedDocumentDetailResponseViewModel> TooltipClickSearchAction;

        /// <summary>
        /// Invoked only through RaiseCollectionOnAddIsBusyAction, which skips it when null; Cleanup
        /// clears it.
        /// </summary>
        public Action RaiseOnAddIsBusyAction;

        public Action RaiseOnRemoveIsBusyAction;

        /// <summary>
        /// Supplies the search call used by GetAllSearchedContents. When unset,
        /// GetRemainingSearchedContent returns null and the snippet list stays as it was.
        /// </summary>
        public Func<OpenSearchAwsDocumentRequest, CancellationToken, Task<VLibraryPagedResponse<List<OpenSearchAwsDocumentResponse>>>> GetRemainingSearchedContentAction;

        /// <summary>
        /// Passed to both vessel downloaders as their callback, so the owning list can refresh
        /// after a view, download or request; Cleanup clears it.
        /// </summary>
        public Action RefreshSearchListing;

        SpecialisedObservableCollection<DocumentManagerTooltipSearchContent> _searchedContent;

        /// <summary>
        /// Holds the tooltip snippets; GetAllSearchedContents replaces the whole collection instead
        /// of adding to the existing one.
        /// </summary>
        public SpecialisedObservableCollection<DocumentManagerTooltipSearchContent> SearchedContent
        {
            get
            {
                return _searchedContent;
            }
            set => Set(() => SearchedContent, ref _searchedContent, value);
        }

        string _tooltipSelectedSearchContent;
        /// <summary>
        /// The setter works as a trigger rather than a store: a non-blank value is forwarded to
        /// OpenSelectedTextView, and null or whitespace is ignored.
        /// </summary>
        public string TooltipSelectedSearchContent
        {
            get => _tooltipSelectedSearchContent;
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    OpenSelectedTextView(value);
                }
            }
        }

        string _searchedContentToDisplay;
        public string SearchedContentToDisplay
        {
            get => _searchedContentToDisplay;
            set => Set(() => SearchedContentToDisplay, ref _searchedContentToDisplay, value);
        }

        SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> _documentFolderHierarchy;

        public SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> DocumentFolderHierarchy
        {
            get => _documentFolderHierarchy;
            set => Set(() => DocumentFolderHierarchy, ref _documentFolderHierarchy, value);
        }

        decimal? _matchingScore;

        public decimal? MatchingScore
        {
            get => _matchingScore;
            set => Set(() => MatchingScore, ref _matchingScore, value);
        }

        bool _isTooltipOpen = false;

        public bool IsTooltipOpen
        {
            get => _isTooltipOpen;
            set => Set(() => IsTooltipOpen, ref _isTooltipOpen, value);
        }

        bool _showViewMore = false;

        public bool ShowViewMore
        {
            get => _showViewMore;
            set => Set(() => ShowViewMore, ref _showViewMore, value);
        }

        int _viewMoreCount = 0;

        public int ViewMoreCount
        {
            get => _viewMoreCount;
            set => Set(() => ViewMoreCount, ref _viewMoreCount, value);
        }

        /// <summary>
        /// When true, both RequestDocumentAsync and the vessel branch of DownloadAsync show the
        /// pending-transfer alert instead of starting another transfer.
        /// </summary>
        bool _isFileRequested;

        public bool IsFileRequested
        {
            get => _isFileRequested;
            set => Set(() => IsFileRequested, ref _isFileRequested, value);
        }

        string _searchText;

        /// <summary>
        /// Query text reused by GetAllSearchedContents; while it is blank, ViewMore has no effect.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set => Set(() => SearchText, ref _searchText, value);
        }

        /// <summary>
        /// Exact, case-sensitive match: ".url" blocks downloading in DownloadFile, but ".URL" would
        /// not match and would be downloaded like any other file.
        /// </summary>
        public bool IsURL => DmcFileType == ".url";

        RelayCommand _viewDocumentManagerFileCommand;
        /// <summary>
        /// Built on first access and cached; Cleanup nulls this field, so a later access builds a
        /// fresh command.
        /// </summary>
        public RelayCommand ViewDocumentManagerFileCommand
        {
            get
            {
                return _viewDocumentManagerFileCommand
                    ?? (_viewDocumentManagerFileCommand = new RelayCommand(ViewDocumentManagerFile, CanViewDocumentManagerFile));
            }
        }

        RelayCommand _downloadFileCommand;
        public RelayCommand DownloadFileCommand
        {
            get
            {
                return _downloadFileCommand
                    ?? (_downloadFileCommand = new RelayCommand(DownloadFile, CanDownloadFile));
            }
        }

        /// <summary>
        /// Has no CanExecute predicate, so it is always enabled; blank text is filtered inside
        /// OpenSelectedTextView.
        /// </summary>
        RelayCommand<string> _openSelectedTextViewCommand;
        public RelayCommand<string> OpenSelectedTextViewCommand
        {
            get
            {
                return _openSelectedTextViewCommand
                    ?? (_openSelectedTextViewCommand = new RelayCommand<string>(OpenSelectedTextView));
            }
        }

        RelayCommand _viewMoreCommand;
        public RelayCommand ViewMoreCommand
        {
            get
            {
                return _viewMoreCommand
                    ?? (_viewMoreCommand = new RelayCommand(ViewMore));
            }
        }

        /// <summary>
        /// Starts from a new empty entity, and OnInitialised inspects that fresh entity. An entity
        /// attached later does not rebuild the breadcrumb from here.
        /// </summary>
        public SearchedDocumentDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new SearchedDocumentDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds the breadcrumb collection only when FolderHierarchy has at least one entry.
        /// Otherwise DocumentFolderHierarchy stays null, so bindings must cope with null.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity.FolderHierarchy != null && Entity.FolderHierarchy.Any())
            {
                DocumentFolderHierarchy = new SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse>(NavigationContext, Entity.FolderHierarchy);
            }
        }

        /// <summary>
        /// Uses the same security key as CanDownloadFile, so the view and download commands are
        /// enabled or disabled together.
        /// </summary>
        private bool CanViewDocumentManagerFile()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission;
        }

        /// <summary>
        /// async void wrapper so the parameterless RelayCommand can run the awaitable method.
        /// </summary>
        private async void ViewDocumentManagerFile()
        {
            await ViewDocumentManagerFileAsync();
        }

        /// <summary>
        /// Splits FileName into a lowered extension and a base name. Example: "Report.PDF" gives
        /// FileType ".pdf" and FolderFileName "Report". A null FileName makes ToLower throw before
        /// AddIsBusy, so no busy state is entered.
        /// </summary>
        private async Task ViewDocumentManagerFileAsync()
        {
            var fileType = Path.GetExtension(FileName).ToLower();
            DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest()
            {
                EttId = EttId,
                FileType = fileType,
                DmcId = DmcId,
                FolderFileName = Path.GetFileNameWithoutExtension(FileName),
                VersionNumber = VersionNumber,
                DmfId = DmfId,
                IsControlledFolder = IsControlledFolder,
                DatId = DatId
            };

            // GetValueOrDefault treats an unknown IsControlledFolder (null) as not controlled.
            VesselMultipleDocumentFileDownloader fileOpener = new VesselMultipleDocumentFileDownloader(NavigationContext, fileDetails, RefreshSearchListing, IsControlledFolder.GetValueOrDefault(), NavigationContext?.ID);

            // Busy is entered before opening the viewer and released in finally, so it is cleared
            // whether the viewer opens or throws.
            AddIsBusy();
            // Any exception from OpenDocumentViewer is caught and discarded here, so the command
            // shows nothing for a failed open.
            try
            {
                await fileOpener.OpenDocumentViewer();
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanDownloadFile()
        {
            // Same key as CanViewDocumentManagerFile; it only gates whether the download command
            // is enabled.
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission;
        }

        /// <summary>
        /// All three conditions must hold. Example: with the permission granted, EttId "E1" and
        /// IsDocumentAvailable false, the result is true; if the document becomes available, the
        /// result is false.
        /// </summary>
        private bool CanRequestDocument()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "7F709129-5B17-4356-83A9-9127A1AC076B").Permission && !string.IsNullOrWhiteSpace(EttId)
                   && !IsDocumentAvailable;
        }

        /// <summary>
        /// async void so DownloadAsync can start the request without awaiting it.
        /// </summary>
        private async void RequestDocument()
        {
            await RequestDocumentAsync();
        }

        private async Task RequestDocumentAsync()
        {
            // Stops a second request while one is pending; otherwise passes false, which sends the
            // transfer request rather than downloading.
            if (IsFileRequested)
            {
                VMService.DialogService.Alert("Document is pending transfer.");
            }
            else
            {
                await DownloadVesselDocumentAsync(false);
            }
        }

        private void DownloadFile()
        {
            // URL entries are refused before any vessel or cloud logic runs.
            if (IsURL)
            {
                VMService.DialogService.Alert(new DialogParameters { Content = "URL Files cannot be downloaded." });
            }
            else
            {
                // DownloadAsync is started and not awaited, so DownloadFile returns once the first
                // await inside yields.
                var task = DownloadAsync();
            }
        }

        /// <summary>
        /// Vessel view follows a three-way choice. A pending request alerts; an unavailable
        /// document is requested when CanRequestDocument allows it and alerts otherwise; an
        /// available document is downloaded. Outside vessel view, the file is fetched through the
        /// cloud opener with its type and display name set.
        /// </summary>
        private async Task DownloadAsync()
        {
            if (IsVesselView)
            {
                if (IsFileRequested)
                {
                    VMService.DialogService.Alert("Document is pending transfer.");
                }
                else if (!IsDocumentAvailable)
                {
                    if (CanRequestDocument())
                    {
                        // RequestDocument is async void, so this branch finishes without waiting
                        // for the request to complete.
                        RequestDocument();
                    }
                    else
                    {
                        VMService.DialogService.Alert("Document is not available.Please request the document to download it");
                    }

                }
                else
                {
                    await DownloadVesselDocumentAsync(true);
                }
            }
            else
            {
                // "is true" maps both null and false to false for the controlled-folder flag.
                CloudDocumentFileOpener documentManagerOpener = new CloudDocumentFileOpener(NavigationContext, EttId, DmfId, IsControlledFolder is true)
                {
                    SelectedFileType = DmcFileType
                };
                // Applies the row's full FileName to the opened file instead of leaving the opener
                // to derive its own name.
                documentManagerOpener.SetCustomFileName(FileName);

                if (documentManagerOpener != null)
                {
                    await documentManagerOpener.ViewDocumentManagerFileAsync(false);
                }
            }
        }

        /// <summary>
        /// Wraps this single row in a one-item list for the multi-document downloader.
        /// downloadDocument true downloads the file; false raises a transfer request for it.
        /// </summary>
        private async Task DownloadVesselDocumentAsync(bool downloadDocument)
        {
            List<DocumentDownloaderDetail> downloaderDetails = new List<DocumentDownloaderDetail>()
            {
               new DocumentDownloaderDetail()
               {
                   DmcId = DmcId,
                   EttId = EttId,
                   DmfId = DmfId,
                   FileName = FileName,
                   FileType = DmcFileType,
               }
            };

            VesselMultipleDocumentFileDownloader downloader = new VesselMultipleDocumentFileDownloader(NavigationContext, downloaderDetails, RefreshSearchListing, IsControlledFolder is true, NavigationContext?.ID);

            if (downloader != null)
            {
                if (downloadDocument)
                {
                    await downloader.DownloadItemsAsync();
                }
                else
                {
                    await downloader.GenerateMultipleDocumentRequestAsync();
                }
            }
        }

        /// <summary>
        /// The selected text is only checked for content; the callback receives this whole row, not
        /// the text.
        /// </summary>
        private void OpenSelectedTextView(string tooltipSelectedText)
        {
            if (!string.IsNullOrWhiteSpace(tooltipSelectedText))
            {
                if (TooltipClickSearchAction != null)
                {
                    // Closes the tooltip before the callback runs, so any UI opened by the
                    // callback isn't shown under it.
                    IsTooltipOpen = false;
                    TooltipClickSearchAction(this);

                    // Setting null and then the same instance produces two property changes, so
                    // views bound to SearchedContent rebind even though the collection object is
                    // unchanged.
                    var tempCollection = SearchedContent;

                    SearchedContent = null;
                    SearchedContent = tempCollection;
                }
            }
        }

        /// <summary>
        /// Null-guarded call of the injected busy-remove delegate.
        /// </summary>
        private void RaiseCollectionOnRemoveIsBusyAction()
        {
            if (RaiseOnRemoveIsBusyAction != null)
            {
                RaiseOnRemoveIsBusyAction();
            }
        }

        /// <summary>
        /// Null-guarded call of the injected busy-add delegate.
        /// </summary>
        private void RaiseCollectionOnAddIsBusyAction()
        {
            if (RaiseOnAddIsBusyAction != null)
            {
                RaiseOnAddIsBusyAction();
            }
        }

        /// <summary>
        /// Loads every matching snippet of the document, not only the first ones shown.
        /// </summary>
        private void ViewMore()
        {
            // The returned task is discarded. Cancellation is handled inside, but any other
            // exception stays on the unobserved task.
            _ = GetAllSearchedContents();
        }

        /// <summary>
        /// Asks the injected search for page 1 of size 2, limited to this row's EttId. The busy
        /// state wraps the call even when EttId is blank, in which case no search runs and the
        /// response stays null. Cancellation is swallowed, leaving the current snippets untouched.
        /// </summary>
        private async Task GetAllSearchedContents()
        {
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                VLibraryPagedResponse<List<OpenSearchAwsDocumentResponse>> searchResponse = null;
                AddIsBusy();
                var searchRequest = new OpenSearchAwsDocumentRequest
                {
                    ettIds = new List<string>()
                {
                    EttId
                },
                    pageNumber = 1,
                    pageSize = 2,
                    searchText = SearchText,
                };
                // Uses the token from the base class, so a cancellation there aborts the fetch
                // through the catch below.
                var token = GetCurrentCancellationToken();

                try
                {
                    if (!string.IsNullOrWhiteSpace(EttId))
                    {
                        searchResponse = await GetRemainingSearchedContent(searchRequest, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Snippets are replaced only when results come back non-empty. A null or empty
                // response keeps the old snippets and leaves ShowViewMore unchanged.
                if (searchResponse != null)
                {
                    if (searchResponse.result != null && searchResponse.result.Any())
                    {
                        SearchedContent = new SpecialisedObservableCollection<DocumentManagerTooltipSearchContent>();
                        RegexOptions options = RegexOptions.None;
                        // Matches runs of two or more spaces, which the tag and whitespace
                        // replacements leave behind.
                        string emptyPattern = @"[ ]{2,}";

                        foreach (var searchResponseItem in searchResponse.result)
                        {
                            // Removes the highlight tags and flattens tabs and newlines into
                            // spaces. Example: "a <em>pump</em>\tvalve" becomes "a  pump  valve"
                            // here, and the regex on the next line reduces it to "a pump valve".
                            List<string> updatedSearchContent = searchResponseItem.highlight.content.Select(y => y.Replace("<em>", " ").Replace("</em>", " ").Replace("\n", " ").Replace("\t", " ").Replace(" ,", ",").Replace(" :", ":").Trim()).ToList();
                            updatedSearchContent = updatedSearchContent.Select(y => Regex.Replace(y, emptyPattern, " ", options)).ToList();

                            foreach (var searchContent in updatedSearchContent)
                            {
                                // Each highlight fragment of each result becomes its own snippet
                                // entry, in response order.
                                SearchedContent.Add(new DocumentManagerTooltipSearchContent(NavigationContext) { Content = searchContent });
                            }

                        }
                        // Hides the view-more option once the full set of snippets has been
                        // loaded.
                        ShowViewMore = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no fetch delegate is injected, which GetAllSearchedContents treats the
        /// same as an empty result.
        /// </summary>
        private async Task<VLibraryPagedResponse<List<OpenSearchAwsDocumentResponse>>> GetRemainingSearchedContent(OpenSearchAwsDocumentRequest searchRequest, CancellationToken token)
        {
            if (GetRemainingSearchedContentAction != null)
            {
                return await GetRemainingSearchedContentAction(searchRequest, token);
            }
            return null;
        }

        /// <summary>
        /// Cleans up the breadcrumb collection and empties the labels list in place; any other
        /// holder of that list instance sees it emptied too. Nulls the cached view and download
        /// commands and the injected busy, fetch and refresh delegates before base cleanup, so this
        /// row no longer points to the owner's callbacks.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentFolderHierarchy != null)
            {
                _documentFolderHierarchy.Cleanup();
                _documentFolderHierarchy = null;
            }

            if (_labels != null)
            {
                _labels.Clear();
                _labels = null;
            }
            _viewDocumentManagerFileCommand = null;
            _downloadFileCommand = null;
            RaiseOnAddIsBusyAction = null;
            RaiseOnRemoveIsBusyAction = null;
            GetRemainingSearchedContentAction = null;
            RefreshSearchListing = null;
            base.Cleanup();
        }

    }
}
