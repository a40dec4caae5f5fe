/*
 * Supplies pages of document manager files and folders to a scrolling list, either as a plain
 * listing of one folder or as a text search. Callers configure it through the setter methods and
 * properties, which fill private fields; the overridden GetItems reads those fields each time the
 * base collection asks for a page. With no search text it lists the folder's published documents
 * and folders. With search text it runs a content search over PDF and DOCX ids, then fetches
 * details for all requested ids and merges in those not already present. Loaded items can then get
 * search highlights and, when a label type is set, metadata-driven label columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.DocumentHierarchyExplorer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Auto-paging collection whose items wrap DocumentManagerFileContent entities; the shared
    /// state below is read on every page load, so setters must run before a reload to take effect.
    /// </summary>
    public class DocumentHierarchyExplorerScrollCollection : BaseScrollCollection<DocumentManagerFileContentScrollItem>
    {
        #region Events

        /// <summary>
        /// Copied into IsCheckedChanged of each entity when AddFile builds it, so it must be
        /// assigned before items load; reassigning it later does not reach entities already built.
        /// </summary>
        public Action OnSelectionChanged;

        #endregion Events

        #region Fields

        private User _user;
        private bool _hasViewAllFolderRights;
        private List<string> _documentTypeList;
        private string _folderId;
        private string _bucketName;
        /// <summary>
        /// Only the ids of PDF and DOCX files, sent to the content search; set by
        /// SetSearchRequestParams.
        /// </summary>
        private List<string> _requestedEttids;
        /// <summary>
        /// Every requested id regardless of file type, used for the detail lookup that supplements
        /// the content search.
        /// </summary>
        private List<string> _requestedFileEttids;
        private string _searchText;

        /// <summary>
        /// When null, GetItems skips the metadata fetch and no label columns are filled.
        /// </summary>
        private int? _dmLabelTypeId;
        private SpecialisedObservableCollection<LabelsAdditionalColumn> _additionalColumns;
        private List<SearchLabelResponseDto> _labelDetailsList;

        #endregion Fields

        #region Properties

        public int? DmLabelTypeId => _dmLabelTypeId;
        public SpecialisedObservableCollection<LabelsAdditionalColumn> AdditionalColumns => _additionalColumns;
        public List<SearchLabelResponseDto> LabelDetailsList => _labelDetailsList;

        #endregion Properties

        public DocumentHierarchyExplorerScrollCollection(INavigationContext context, List<string> documentTypeList, User user) : base(context, false)
        {
            _documentTypeList = documentTypeList;
            _user = user;

            // Lets the base collection page on its own; GetItems still reports a single page for
            // search results.
            AutoPage = true;
        }

        #region Methods

        protected override async Task<ScrollResult<List<DocumentManagerFileContentScrollItem>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Overrides whatever page size the caller sent, so every folder listing asks for 500
            // rows.
            request.PageSize = 500;

            // Paired with RemoveIsBusy in the finally block so the busy state clears even on
            // cancellation or an exception.
            AddIsBusy();

            PagedResponse<List<DocumentManagerFileContentScrollItem>> response = null;
            List<DocumentManagerFileContentScrollItem> data = new List<DocumentManagerFileContentScrollItem>();
            List<OpenSearchAwsDocumentResponse> searchResponse = null;

            try
            {
                if (string.IsNullOrWhiteSpace(_searchText) == true)
                {
                    var fileRequest = new DocManFolderGetRequest
                    {
                        FolderId = _folderId,
                        DocumentTypeList = _documentTypeList,
                        HasViewAllFolderRights = VMService.ModuleService.GetSecurityKey("DocumentManager", "E2637212-CF4D-4A84-ACF5-C48BC754239E").Permission,
                    };

                    var fileResponse = await VMService.DataService.DocumentManagerCoreAPI.GetPublishedDocumentAndFolders(fileRequest, token);
                    // A null or empty result leaves response null, which ends in EmptyResult
                    // below.
                    if (fileResponse != null && fileResponse.Result != null && fileResponse.Result.Any())
                    {
                        response = new PagedResponse<List<DocumentManagerFileContentScrollItem>>();
                        response.Result = new List<DocumentManagerFileContentScrollItem>();

                        foreach (var item in fileResponse.Result)
                        {
                            response.Result.Add(AddFile(item));
                        }

                        // Paging figures come straight from the server, unlike the search branch,
                        // which always reports one page.
                        response.TotalRecords = fileResponse.TotalRecords;
                        response.PageSize = fileResponse.PageSize;
                        response.TotalPages = fileResponse.TotalPages;
                        response.PageNumber = fileResponse.PageNumber;
                    }
                }
                else if (string.IsNullOrWhiteSpace(_searchText) == false)
                {
                    if (_requestedEttids != null && _requestedEttids.Any())
                    {
                        // The page size equals the number of ids, so one request can cover all of
                        // them; the page number still follows the request.
                        var searchRequest = new OpenSearchAwsDocumentRequest()
                        {
                            pageSize = _requestedEttids.Count,
                            pageNumber = request.PageNumber,
                            ettIds = _requestedEttids,
                            bucketName = _bucketName,
                            searchText = _searchText,
                            folderId = _folderId
                        };

                        searchResponse = await VMService.DataService.VDocumentAPI.OpenSearchDocument(searchRequest, token);

                        if (searchResponse != null && searchResponse.Any())
                        {
                            // Ids are the file names of the indexed keys without extension, e.g. a
                            // fileKey of "docs/abc123.pdf" yields "abc123".
                            var extractedEttIds = searchResponse.Select(sr => System.IO.Path.GetFileNameWithoutExtension(sr._source.fileKey)).ToList();

                            var detailData = await VMService.DataService.DocumentManagerCoreAPI.GetSearchedDocumentDetails(new SearchedDocumentDetailRequest() { EttIds = extractedEttIds }, token);

                            if (detailData != null && detailData.Any())
                            {
                                response = new PagedResponse<List<DocumentManagerFileContentScrollItem>>();
                                response.Result = new List<DocumentManagerFileContentScrollItem>();

                                // Search results are ordered by document reference number, then
                                // file name, and reported as one page holding every row.
                                foreach (var item in detailData.OrderBy(r => r.DmfDocRefNo).ThenBy(r => r.FileName))
                                {
                                    response.Result.Add(AddFile(item));
                                }

                                response.TotalRecords = detailData.Count;
                                response.PageSize = detailData.Count;
                                response.TotalPages = 1;
                                response.PageNumber = 1;
                            }
                        }
                    }

                    // Runs even when the content search already produced rows, so files matched
                    // only by the broader id list are still shown.
                    if (_requestedFileEttids != null && _requestedFileEttids.Any() && string.IsNullOrWhiteSpace(_searchText) == false)
                    {
                        var fileDetail = await VMService.DataService.DocumentManagerCoreAPI.GetSearchedDocumentDetails(new SearchedDocumentDetailRequest() { EttIds = _requestedFileEttids, SearchText = _searchText }, token);

                        if (fileDetail != null && fileDetail.Any())
                        {
                            var sortedFileDetail = fileDetail.OrderBy(r => r.DmfDocRefNo).ThenBy(r => r.FileName).ToList();

                            if (response != null && response.Result != null && response.Result.Any())
                            {
                                // Drops details whose DmfId is already an entity Id: with A and B
                                // loaded and details for B and C, only C is added and TotalRecords
                                // goes from 2 to 3 while TotalPages stays 1.
                                var fileDetailResponse = sortedFileDetail.Where(x => !response.Result.Any(r => r.Entity.Id == x.DmfId)).ToList();

                                if (fileDetailResponse != null && fileDetailResponse.Any())
                                {
                                    response.TotalRecords = response.TotalRecords + fileDetailResponse.Count;
                                    response.PageSize = response.PageSize + fileDetailResponse.Count;

                                    fileDetailResponse.ForEach(x => { response.Result.Add(AddFile(x)); });
                                }
                            }
                            else
                            {
                                // Reached when the content search produced nothing, so the detail
                                // lookup alone forms the single page.
                                response = new PagedResponse<List<DocumentManagerFileContentScrollItem>>();
                                response.Result = new List<DocumentManagerFileContentScrollItem>();

                                if (sortedFileDetail != null && sortedFileDetail.Any())
                                {
                                    sortedFileDetail.ForEach(x => { response.Result.Add(AddFile(x)); });
                                }

                                response.TotalRecords = sortedFileDetail.Count;
                                response.PageSize = sortedFileDetail.Count;
                                response.TotalPages = 1;
                                response.PageNumber = 1;
                            }
                        }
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

            // Cancellation is swallowed above, so a partly built or null response can reach here;
            // only a non-empty result is returned, anything else gives EmptyResult. Exceptions
            // other than cancellation propagate after the finally block.
            if (response != null && response.Result != null && response.Result.Any())
            {
                data = response.Result;

                // searchResponse is still null when only the detail lookup ran;
                // AddSearchResultsToSearchedFiles checks for that.
                if(string.IsNullOrWhiteSpace(_searchText) == false)
                {
                    AddSearchResultsToSearchedFiles(data, searchResponse);
                }

                // This call runs after RemoveIsBusy and outside the try block, so it shows no busy
                // state and a cancellation here is not caught.
                if (DmLabelTypeId != null)
                {
                    var metaDataRequest = GetMetaDataRequest(data);
                    var metaDataResponses = await VMService.DataService.VDocumentAPI.GetDocumentMetaData(metaDataRequest, token);
                    SetDataForLabel(data, metaDataResponses);
                }

                return new ScrollResult<List<DocumentManagerFileContentScrollItem>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<DocumentManagerFileContentScrollItem>>.EmptyResult();
        }

        /// <summary>
        /// Builds one tag per item: items of type ".url" with a DatId send a "datId" tag, other
        /// items with a file type and EttId send an "ettId" tag, and items with a blank FileType
        /// send none.
        /// </summary>
        private VettingKeyValue GetMetaDataRequest(List<DocumentManagerFileContentScrollItem> data)
        {
            VettingKeyValue requestModel = new VettingKeyValue();
            requestModel.tags = new List<TagKeyValue>();

            var datIdres = data.Select(x => x.Entity).Where(y => string.IsNullOrWhiteSpace(y.FileType) == false && y.FileType == ".url" && string.IsNullOrWhiteSpace(y.DatId) == false).ToList();
            foreach (var item in datIdres)
            {
                TagKeyValue datIdReq = new TagKeyValue() { Key = "datId", value = item.DatId 
                };
                requestModel.tags.Add(datIdReq);
            }

            var ettIdres = data.Select(x => x.Entity).Where(y => string.IsNullOrWhiteSpace(y.FileType) == false && y.FileType != ".url" && string.IsNullOrWhiteSpace(y.EttId) == false).ToList();
            foreach (var item in ettIdres)
            {
                TagKeyValue ettIdReq = new TagKeyValue() { Key = "ettId", value = item.EttId
                };
                requestModel.tags.Add(ettIdReq);
            }

            return requestModel;
        }

        /// <summary>
        /// Does nothing unless at least one response carries an ettId or datId tag. Otherwise each
        /// ".url" item with a matching datId gets the first response with that tag. Any other item
        /// with a file type and a matching ettId gets the first response with that tag. Every
        /// remaining item has its columns set with null metadata and labels.
        /// </summary>
        public void SetDataForLabel(List<DocumentManagerFileContentScrollItem> data, List<VettingDocumentMetaDataResponse> metaDataResponses)
        {
            if (metaDataResponses != null && metaDataResponses.Any(x => x.tags != null && x.tags.Any(y => y.Key == "ettId" || y.Key == "datId")))
            {
                foreach (DocumentManagerFileContentScrollItem item in data)
                {
                    if (item.Entity != null && string.IsNullOrWhiteSpace(item.Entity.FileType) == false && item.Entity.FileType == ".url" && string.IsNullOrWhiteSpace(item.Entity.DatId) == false && metaDataResponses.Any(x => x.tags != null && x.tags.Any(y => y.Key == "datId" && y.value == item.Entity.DatId)))
                    {
                        VettingDocumentMetaDataResponse metaDataResponse = metaDataResponses.FirstOrDefault(x => x.tags != null && x.tags.Any(y => y.Key == "datId" && y.value == item.Entity.DatId));

                        item.SetColumnList(AdditionalColumns, metaDataResponse, LabelDetailsList);
                    }
                    else if (item.Entity.FileType != null && string.IsNullOrWhiteSpace(item.Entity.FileType) == false && string.IsNullOrWhiteSpace(item.Entity.EttId) == false && metaDataResponses.Any(x => x.tags != null && x.tags.Any(y => y.Key == "ettId" && y.value == item.Entity.EttId)))
                    {
                        VettingDocumentMetaDataResponse metaDataResponse = metaDataResponses.FirstOrDefault(x => x.tags != null && x.tags.Any(y => y.Key == "ettId" && y.value == item.Entity.EttId));

                        item.SetColumnList(AdditionalColumns, metaDataResponse, LabelDetailsList);
                    }
                    else
                    {
                        item.SetColumnList(AdditionalColumns, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a folder-listing row: Name and DisplayName both take FolderFileName, CloudId
        /// repeats EttId, and IsFile is true only when DmfId is non-blank. Returns null for a null
        /// row.
        /// </summary>
        private DocumentManagerFileContentScrollItem AddFile(DocManFolderResponse file)
        {
            if(file != null)
            {
                DocumentManagerFileContent entity = new DocumentManagerFileContent(NavigationContext, file)
                {
                    ParentFolderId = file.DmId,
                    DmcId = file.DmcId,
                    EttId = file.EttId,
                    Id = file.DmfId,
                    Name = file.FolderFileName,
                    DisplayName = file.FolderFileName,
                    LastModified = file.UpdatedOnUtc,
                    ModifiedBy = file.UpdatedBy,
                    Size = (int)file.FileSize,
                    CloudId = file.EttId,
                    VersionNumber = file.VersionNumber,
                    VlkIdStatus = file.VlkIdStatus,
                    IsFile = !string.IsNullOrWhiteSpace(file.DmfId),
                    FileType = file.FileType,
                    FileStatus = file.FileStatus,
                    VlkIdCriticality = file.VlkIdCriticality,
                    IsCheckedChanged = OnSelectionChanged,
                    DatId = file.DatId,
                    WebAddress = file.WebAddress,
                    Notes = file.Notes,
                    DmfDocRefNo = file.DmfDocRefNo,
                };

                return new DocumentManagerFileContentScrollItem(entity, NavigationContext);
            }
            else
                return null;
        }

        /// <summary>
        /// Maps a search detail row: DisplayName falls back to FolderName when FileName is blank,
        /// FileType comes from DmcFileType, and FolderHierarchy is set instead of DatId and
        /// WebAddress.
        /// </summary>
        private DocumentManagerFileContentScrollItem AddFile(SearchedDocumentDetailResponse file)
        {
            if (file != null)
            {
                DocumentManagerFileContent entity = new DocumentManagerFileContent(NavigationContext, file)
                {
                    ParentFolderId = file.DmId,
                    DmcId = file.DmcId,
                    EttId = file.EttId,
                    Id = file.DmfId,
                    Name = file.FileName,
                    DisplayName = string.IsNullOrWhiteSpace(file.FileName) ? file.FolderName : file.FileName,
                    LastModified = file.UpdatedOnUtc,
                    ModifiedBy = file.UpdatedBy,
                    Size = (int)file.FileSize,
                    CloudId = file.EttId,
                    VersionNumber = file.VersionNumber,
                    VlkIdStatus = file.VlkIdStatus,
                    IsFile = !string.IsNullOrWhiteSpace(file.DmfId),
                    FileType = file.DmcFileType,
                    FileStatus = file.FileStatus,
                    VlkIdCriticality = file.VlkIdCriticality,
                    IsCheckedChanged = OnSelectionChanged,
                    FolderHierarchy = file.FolderHierarchy,
                    Notes = file.Notes,
                    DmfDocRefNo = file.DmfDocRefNo
                };

                return new DocumentManagerFileContentScrollItem(entity, NavigationContext);
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null before any items exist; otherwise only checked entities that are files, so
        /// checked folders are left out.
        /// </summary>
        public List<DocumentManagerFileContent> GetSelectedList()
        {
            if (Items == null)
            {
                return null;
            }
            else
                return Items.Where(f => f.Entity.IsFile && f.Entity.IsChecked).Select(f => f.Entity).ToList();
        }

        /// <summary>
        /// File types are compared in lower case, so ".PDF" and ".Docx" both go to the content
        /// search list. A null or empty list clears both id lists, and the search text is stored in
        /// every case; blank text switches GetItems back to folder listing.
        /// </summary>
        public void SetSearchRequestParams(List<DocumentManagerSearchResponse> ettIds, string SearchText)
        {
            if (ettIds != null && ettIds.Any())
            {
                _requestedEttids = ettIds.Where(f => f.DmfFileType.ToLowerInvariant() == ".pdf" || f.DmfFileType.ToLowerInvariant() == ".docx")
                    .Select(x => x.EttId).ToList();
                _requestedFileEttids = ettIds.Select(x => x.EttId).ToList();
            }
            else
            {
                _requestedEttids = null;
                _requestedFileEttids = null;
            }
            _searchText = SearchText;
        }

        /// <summary>
        /// Writes the same field as the FolderId property but raises no change notification.
        /// </summary>
        public void SetFolderId(string folderId)
        {
            _folderId = folderId;
        }

        public void SetBucketName(string bucketName)
        {
            _bucketName = bucketName;
        }

        public void SetDmLabelTypeId(int? dmLabelTypeId)
        {
            _dmLabelTypeId = dmLabelTypeId;
        }

        public void SetLabelDetailsList(List<SearchLabelResponseDto> labelDetailsList)
        {
            _labelDetailsList = labelDetailsList;
        }

        /// <summary>
        /// The only setter here that raises a change notification, so views bound to
        /// AdditionalColumns refresh.
        /// </summary>
        public void AddAdditionalColumns(SpecialisedObservableCollection<LabelsAdditionalColumn> additionalColumns)
        {
            _additionalColumns = additionalColumns;
            RaisePropertyChanged(() => AdditionalColumns);
        }

        /// <summary>
        /// Each item whose EttId matches an indexed key's file name gets that hit's highlights and
        /// score; items without a match are left unchanged.
        /// </summary>
        private void AddSearchResultsToSearchedFiles(List<DocumentManagerFileContentScrollItem> data, List<OpenSearchAwsDocumentResponse> searchResponse)
        {
            foreach (var searchDetail in data)
            {
                if (searchResponse != null && searchDetail.Entity != null && searchResponse.Any(r => System.IO.Path.GetFileNameWithoutExtension(r._source.fileKey) == searchDetail.Entity.EttId))
                {
                    RegexOptions options = RegexOptions.None;

                    string emptyPattern = @"[ ]{2,}";

                    var searchResponseData = searchResponse.FirstOrDefault(r => System.IO.Path.GetFileNameWithoutExtension(r._source.fileKey) == searchDetail.Entity.EttId);

                    // Highlight markers, newlines and tabs become spaces, and spaces before commas
                    // and colons are dropped; e.g. "<em>pump</em>\tfailure ,noted" becomes "pump
                    // failure,noted" after trimming.
                    searchDetail.Entity.SearchedContent = searchResponseData.highlight.content.Select(y => y.Replace("<em>", " ").Replace("</em>", " ").Replace("\n", " ").Replace("\t", " ").Replace(" ,", ",").Replace(" :", ":").Trim()).ToList();
                    // Collapses runs of two or more spaces, so "pump  failure,noted" becomes "pump
                    // failure,noted".
                    searchDetail.Entity.SearchedContent = searchDetail.Entity.SearchedContent.Select(y => System.Text.RegularExpressions.Regex.Replace(y, emptyPattern, " ", options)).ToList();
                    // Only the first cleaned snippet is shown; SearchedContent keeps all of them.
                    searchDetail.Entity.SearchedContentToDisplay = searchDetail.Entity.SearchedContent.FirstOrDefault();

                    // A missing score becomes 0.
                    searchDetail.Entity.MatchingScore = searchResponseData._score.GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Releases the column collection and drops the label list and selection callback before
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_labelDetailsList != null)
            {
                _labelDetailsList = null;
            }

            OnSelectionChanged = null;

            base.Cleanup();
        }
        #endregion Methods

        /// <summary>
        /// Unlike the Set methods, these property setters raise change notifications.
        /// </summary>
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        /// <summary>
        /// Stored and announced only; GetItems reads the permission from the security key instead.
        /// </summary>
        public bool HasViewAllFolderRights
        {
            get { return _hasViewAllFolderRights; }
            set
            {
                _hasViewAllFolderRights = value;
                RaisePropertyChanged(() => HasViewAllFolderRights);
            }
        }

        /// <summary>
        /// The same list the constructor receives; GetItems sends it with each folder listing
        /// request.
        /// </summary>
        public List<string> DocumentTypeList
        {
            get { return _documentTypeList; }
            set
            {
                _documentTypeList = value;
                RaisePropertyChanged(() => DocumentTypeList);
            }
        }

        /// <summary>
        /// Shares _folderId with SetFolderId, so a change through either one applies to the next
        /// page load.
        /// </summary>
        public string FolderId
        {
            get { return _folderId; }
            set
            {
                _folderId = value;
                RaisePropertyChanged(() => FolderId);
            }
        }
    }
}
