/*
 * Lets a user browse the photographs of one vessel inspection by report section. Selecting a
 * section fetches its photographs from the vessel service and wraps each one in an
 * InspectionDocumentViewModel. The full set is kept in _allPhotographs, and the bound Photographs
 * collection is rebuilt from it according to the selected include/exclude status. The class also
 * controls which photographs may be marked as the cover, sends a request that includes or excludes
 * the whole section in the report, and queues a download of the shown photographs to a folder the
 * user picks. An owning view model is notified through the two public Action fields. Load,
 * bulk-include and tree operations share one current cancellation token, and each of them replaces
 * it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Sd = EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public partial class CommonPhotographViewModel : BaseViewModel
    {
        #region Events or Delegates
        /// <summary>
        /// Called with the new section after each real change of SelectedSection, before the
        /// photographs for it are reloaded. Cleanup sets it to null.
        /// </summary>
        public Action<InspectionRatingDetailViewModel> SelectedSectionChanged;
        /// <summary>
        /// Called from OnCoverPhotographChanged with the photograph whose cover flag changed, after
        /// the other photographs' cover enablement has been updated. The argument may be null.
        /// </summary>
        public Action<InspectionDocumentViewModel> CoverPhotgraphSelected;
        #endregion

        #region Fields

        /// <summary>
        /// Entries are matched against Path.GetExtension of a photograph's cloud file name, which
        /// includes the leading dot. List.Contains compares exactly, so the case of the extension
        /// must agree with these entries.
        /// </summary>
        private static readonly List<string> _imgFilesExtensions = new List<string> { ".jpg", ".jpeg", ".jpe", ".jfif",
            ".jpg", ".jpeg", ".jfif", ".png", ".bmp", ".tif", ".tiff", ".gif"};
        /// <summary>
        /// Holds every photograph loaded for the selected section, with no status filter. It is
        /// rebuilt on each refresh and is null while a refresh is waiting on the service.
        /// </summary>
        private SpecialisedObservableCollection<InspectionDocumentViewModel> _allPhotographs;
        private string _vesselId;
        private string _inspectionId;
        /// <summary>
        /// Set once from the constructor flag. The download button shows only while this is true
        /// and the selected section has a non-blank SecId.
        /// </summary>
        private bool _fromPhotographsTab;
        List<Lookup> _statusList;
        Lookup _selectedStatus;
        SpecialisedObservableCollection<InspectionRatingDetailViewModel> _sections;
        private InspectionRatingDetailViewModel _selectedSection;
        private SpecialisedObservableCollection<InspectionDocumentViewModel> _photographs;
        /// <summary>
        /// These two flags are set only in the constructor from the attribute ids. They also choose
        /// the InspectionReportAttributeId sent in the photograph request.
        /// </summary>
        private bool _showIncludeInReportAttribute;
        private bool _showCoverPhotographAttribute;
        private bool _showDownloadAllPhotographButton;
        /// <summary>
        /// The refresh writes this field directly so that the loaded state is shown without
        /// starting the bulk include call. Only the property setter sends the request.
        /// </summary>
        private bool _includeAllPhotographsInReport;
        private string _vesselName;
        bool _isVesselInManagement;
        private RelayCommand _downloadAllPhotographsCommand;

        #endregion

        #region Properties

        public List<Lookup> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set<List<Lookup>>(() => StatusList, ref _statusList, value);
            }
        }
        /// <summary>
        /// The partial hook runs only when Set reports a real change. SetStatusList writes the
        /// field directly, so the initial "All" selection does not run the hook.
        /// </summary>
        public Lookup SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                if (Set<Lookup>(() => SelectedStatus, ref _selectedStatus, value))
                {
                    OnSelectedStatusChanged();
                }
            }
        }
        public SpecialisedObservableCollection<InspectionRatingDetailViewModel> Sections
        {
            get
            {
                return _sections;
            }
            set
            {
                Set<SpecialisedObservableCollection<InspectionRatingDetailViewModel>>(() => Sections, ref _sections, value);
            }
        }
        /// <summary>
        /// Assigning the same instance again does nothing, because Set returns false. Any other
        /// value recomputes the download button, notifies the owner and reloads the photographs.
        /// </summary>
        public InspectionRatingDetailViewModel SelectedSection
        {
            get
            {
                return _selectedSection;
            }
            set
            {
                if (Set<InspectionRatingDetailViewModel>(() => SelectedSection, ref _selectedSection, value))
                {
                    OnSelectedSectionChanged();
                }
            }
        }
        public SpecialisedObservableCollection<InspectionDocumentViewModel> Photographs
        {
            get
            {
                return _photographs;
            }
            set
            {
                Set<SpecialisedObservableCollection<InspectionDocumentViewModel>>(() => Photographs, ref _photographs, value);
            }
        }
        /// <summary>
        /// Both values are fixed after construction and have no setters.
        /// </summary>
        public bool ShowIncludeInReportAttribute { get { return _showIncludeInReportAttribute; } }
        public bool ShowCoverPhotographAttribute { get { return _showCoverPhotographAttribute; } }
        public bool ShowDownloadAllPhotographButton
        {
            get
            {
                return _showDownloadAllPhotographButton;
            }
        }
        /// <summary>
        /// A changed value starts the bulk include/exclude request for the selected section. The
        /// setter returns without waiting for that request to finish.
        /// </summary>
        public bool IncludeAllPhotographsInReport
        {
            get
            {
                return _includeAllPhotographsInReport;
            }
            set
            {
                if (Set<bool>(() => IncludeAllPhotographsInReport, ref _includeAllPhotographsInReport, value))
                {
                    IncludeAllPhotographsInReportAsync();
                }
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set<string>(() => VesselName, ref _vesselName, value);
            }
        }

        public bool IsVesselInManagement
        {
            get
            {
                return _isVesselInManagement;
            }
            set
            {
                Set<bool>(() => IsVesselInManagement, ref _isVesselInManagement, value);
            }
        }

        /// <summary>
        /// The command is created on first read. RaiseCommandChanges reads this property, so the
        /// first refresh also creates it.
        /// </summary>
        public RelayCommand DownloadAllPhotographsCommand
        {
            get
            {
                return _downloadAllPhotographsCommand ?? (_downloadAllPhotographsCommand = new RelayCommand(DownloadAllPhotographs, CanDownloadAllPhotographs));
            }
        }
        #endregion
        /// <summary>
        /// Each attribute id is compared with the key values of the two report attributes. A null
        /// or empty list leaves both attribute flags false. The download flag is stored twice: once
        /// as the fixed tab flag and once as the current visibility. The status list is built last,
        /// with "All" selected.
        /// </summary>
        public CommonPhotographViewModel(INavigationContext context, string vesselId, string inspectionId,
            List<string> attributeIds, bool showDownloadAllPhotographsButton)
            : base(context)
        {
            _inspectionId = inspectionId;
            _vesselId = vesselId;
            if (attributeIds != null && attributeIds.Any())
            {
                if (attributeIds.Any(x => x == EnumsHelper.GetKeyValue(InspectionReportAttribute.UploadPhotoAttachment)))
                {
                    _showIncludeInReportAttribute = true;
                    this.RaisePropertyChanged(() => ShowIncludeInReportAttribute);
                }
                if (attributeIds.Any(x => x == EnumsHelper.GetKeyValue(InspectionReportAttribute.CoverPhotoAttachment)))
                {
                    _showCoverPhotographAttribute = true;
                    RaisePropertyChanged(() => ShowCoverPhotographAttribute);
                }
            }
            _fromPhotographsTab = showDownloadAllPhotographsButton;
            _showDownloadAllPhotographButton = showDownloadAllPhotographsButton;
            this.RaisePropertyChanged(() => ShowDownloadAllPhotographButton);
            SetStatusList();
        }

        /// <summary>
        /// Used by the designer. The cover photograph attribute is shown only when design mode is
        /// detected.
        /// </summary>
        public CommonPhotographViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _showCoverPhotographAttribute = true;
                this.RaisePropertyChanged(() => ShowCoverPhotographAttribute);
            }
        }

        /// <summary>
        /// Example: with _fromPhotographsTab true and a selected section whose SecId is blank, the
        /// button is hidden. The owner is notified before the reload starts, so the owner sees the
        /// new section while its photographs are still loading.
        /// </summary>
        void OnSelectedSectionChanged()
        {
            _showDownloadAllPhotographButton = _fromPhotographsTab && (SelectedSection != null && !string.IsNullOrWhiteSpace(SelectedSection.SecId));
            this.RaisePropertyChanged(() => ShowDownloadAllPhotographButton);
            RaiseSelectedSectionChanged();
            RefreshPhotographsAsync();
        }

        /// <summary>
        /// The list is cleaned up and then set to null, so later null checks treat it as absent.
        /// </summary>
        void CleanupAllPhotographs()
        {
            if (_allPhotographs != null)
            {
                _allPhotographs.Cleanup();
                _allPhotographs = null;
            }
        }
        void CleanupPhotographs()
        {
            if (_photographs != null)
            {
                _photographs.Cleanup();
                _photographs = null;
            }
        }
        /// <summary>
        /// This is the main load path. It clears the old list, fetches the section's documents
        /// under a fresh token, builds newest-first view models, syncs the include-all checkbox,
        /// loads thumbnails, sets cover enablement, applies the status filter and updates the
        /// download command.
        /// </summary>
        private async Task RefreshPhotographsAsync()
        {
            CleanupAllPhotographs();
            AddIsBusy();
            // The previous token is released before a new one is created. The new token goes to
            // the paged service call.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            // The request is null when no section is selected. The fetch below runs only when a
            // section with a non-blank SecId is selected.
            var request = GetPhotographRequest();
            List<InspectionSectionRatingDocument> photos = null;
            try
            {
                if (SelectedSection != null && !string.IsNullOrWhiteSpace(SelectedSection.SecId))
                {
                    // The shared helper gathers the items through repeated paged requests. If an
                    // OperationCanceledException is thrown, it is swallowed and photos stays null,
                    // so the code below builds an empty collection.
                    photos = await SharedFunctions.GetTotalItemsByPagedServiceAsync<InspectionSectionRatingDocument>(10,
                             (pageRequest) => VMService.DataService.VesselServiceCoreAPI.GetInspectionSectionRatingDocumentPaged(new
                             CorePagedRequest<InspectionRatingDocumentRequest>(pageRequest, request), cancellationToken));
                }                
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Items are ordered by CreatedDate, newest first. CreatedDate.Value is read for each
            // item, so each item needs a date.
            if (photos != null && photos.Any())
            {
                _allPhotographs = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext,
                    photos.OrderByDescending(x => x.CreatedDate).Select(image =>
                    {
                        // The response fields are copied into a DocumentDetail. Thumbnail data is
                        // not requested through the attachment parameters, because the thumbnail
                        // bytes arrive with the item and are assigned below.
                        var photograph = new InspectionDocumentViewModel(new DocumentDetail
                        {
                            CanRequestDocument = image.CanRequestDocument,
                            CategoryName = image.ImageTypeDescription,
                            CloudDocumentStatus = image.CloudDocumentStatus,
                            CloudFileName = image.CloudFileName,
                            CreatedOn = image.CreatedDate.Value,
                            DatId = image.DatId,
                            DctId = image.DctId,
                            Description = image.FileDescription,
                            DocumentType = image.DocumentType,
                            EttId = image.EttId,
                            Originator = image.Originator,
                            SsmId = image.SsmId,
                            ThbId = image.ThbId,
                            Title = image.Title,
                            VesId = image.VesId,
                            WebAddress = image.WebAddress
                        }, NavigationContext,
                        new AttachmentParameters
                        {
                            SourceId = image.SourceId,
                            DocumentSubModule = SubModule.InspectionReport,
                            Category = DocumentCategory.InspectionPhotograph,
                            GetThumbnailData = false
                        }, image.IncludeInReport, image.IsCoverPhotograph, ID);

                        photograph.VlkId = image.VlkId;
                        photograph.VsdId = image.VsdId;
                        photograph.VseId = image.VseId;
                        photograph.SectionName = image.SectionName;
                        // These callbacks let an edited photograph reload the list and let a cover
                        // change update the other photographs.
                        photograph.OnPhotographUpdated = OnPhotographUpdated;
                        photograph.CoverPhotographSelectionChanged = OnCoverPhotographChanged;
                        photograph.ThumbnailData = image.ThbFileData;
                        photograph.RatingId = image.VisId;
                        // Example: Title "Deck" with CloudFileName "a1.jpg" gives "Deck.jpg".
                        photograph.ImageTitleExtension = $"{image.Title}{Path.GetExtension(image.CloudFileName)}";
                        return photograph;
                    }));
            }
            else
            {
                _allPhotographs = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext);
            }
            // All returns true on an empty collection, so a section with no photographs shows
            // include-all as checked. The field is written directly so the setter's service call
            // does not run.
            _includeAllPhotographsInReport = _allPhotographs.All(x => x.IncludeInReport);
            this.RaisePropertyChanged(() => IncludeAllPhotographsInReport);
            // Thumbnails are set on a copied list, so the loop does not depend on the collection
            // itself.
            _allPhotographs.ToList().ForEach(photograph =>
            {
                photograph.SetThumbnail();
            });
            // Cover enablement is set on the full list before filtering. The command is refreshed
            // last because CanExecute reads the rebuilt Photographs.
            SetCoverPhotographEnability();
            SetPhotographs();
            RaiseCommandChanges();
        }
        /// <summary>
        /// This runs only when the cover attribute is shown. If a photograph is already the cover,
        /// only that first cover stays enabled so it can be unmarked, and every other photograph is
        /// disabled. If there is no cover, each photograph whose file has an image extension is
        /// enabled. Example: "a.png" and "b.pdf" with no cover give a enabled and b disabled.
        /// </summary>
        void SetCoverPhotographEnability()
        {
            if (_showCoverPhotographAttribute)
            {
                if (_allPhotographs != null && _allPhotographs.Any())
                {
                    if (_allPhotographs.Any(x => x.IsCoverPhotograph))
                    {
                        var coverPhotograph = _allPhotographs.FirstOrDefault(x => x.IsCoverPhotograph);
                        if (coverPhotograph != null)
                        {
                            coverPhotograph.SetCoverPhotographEnability(true);
                            _allPhotographs.Where(x => x.DatId != coverPhotograph.DatId).ToList()
                                .ForEach(y => y.SetCoverPhotographEnability(false));
                        }
                    }
                    else
                    {
                        _allPhotographs.ToList().ForEach(x =>
                        {
                            bool isMarkCoverPhotographAllow = !string.IsNullOrWhiteSpace(x.CloudFileName) &&
                            (_imgFilesExtensions != null && _imgFilesExtensions.Contains(Path.GetExtension(x.CloudFileName)));

                            x.SetCoverPhotographEnability(isMarkCoverPhotographAllow);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// A new collection is assigned through the setter on every call, which raises a change for
        /// the binding. Example: with the IncludedPhotos status and three photographs flagged true,
        /// false and true, two are shown. A null status or any other status shows all of them.
        /// </summary>
        void SetPhotographs()
        {
            Photographs = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext);
            if (_allPhotographs != null && _allPhotographs.Any())
            {
                if (_selectedStatus != null && _selectedStatus.Identifier == EnumsHelper.GetKeyValue(InspectionPhotographStatus.ExcludedPhotos))
                {
                    Photographs.AddRange(_allPhotographs.Where(photo => !(photo.IncludeInReport)));
                }
                else if (_selectedStatus != null && _selectedStatus.Identifier == EnumsHelper.GetKeyValue(InspectionPhotographStatus.IncludedPhotos))
                {
                    Photographs.AddRange(_allPhotographs.Where(photo => photo.IncludeInReport));
                }
                else
                {
                    Photographs.AddRange(_allPhotographs);
                }
            }
        }

        /// <summary>
        /// The cover attribute takes precedence over the include attribute, and if neither is shown
        /// the attribute id is null. Child section attachments are always requested. Without a
        /// selected section the result is null.
        /// </summary>
        InspectionRatingDocumentRequest GetPhotographRequest()
        {
            if (_selectedSection != null)
            {
                return new InspectionRatingDocumentRequest
                {
                    VisId = SelectedSection.VisId,
                    VesselId = _vesselId,
                    VstId = _inspectionId,
                    IsVesselView = base.IsVesselView,
                    GetChildSectionAttachments = true,
                    InspectionReportAttributeId = _showCoverPhotographAttribute ?
                                                  EnumsHelper.GetKeyValue(InspectionReportAttribute.CoverPhotoAttachment) :
                                                  _showIncludeInReportAttribute ?
                                                  EnumsHelper.GetKeyValue(InspectionReportAttribute.UploadPhotoAttachment) : null
                };
            }
            return null;
        }
        
        /// <summary>
        /// A root "Inspection Report" node is shown at once. Its children and count are filled in
        /// after the hierarchy call. If the vessel or inspection id is blank, the service is
        /// skipped and only the root remains. Selection of the first node at the end starts the
        /// photograph load.
        /// </summary>
        async Task GetSectionsTree()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<InspectionRatingDetail> sectionRatings = null;
            Sections = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(NavigationContext)
            {
                new InspectionRatingDetailViewModel(new InspectionRatingDetail()
                {
                    SectionName = "Inspection Report"
                },
                NavigationContext,false)
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId))
                {
                    sectionRatings = await VMService.DataService.SSVesselInspectionManagerAPI.GetInspectionSectionAttachmentHierarchy(GetRequest(), token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (sectionRatings != null && sectionRatings.Any())
            {
                // A null count adds zero. Example: counts 3, null and 5 give 8 on the root node.
                var totalAttachments = sectionRatings.Select(x => x.TotalAttachmentCount.GetValueOrDefault()).Sum();
                var topNode = Sections.FirstOrDefault();
                if (topNode != null)
                {
                    topNode.TotalAttachmentCount = totalAttachments;
                    topNode.SetStartMarkDirty();
                    topNode.ChildSectionRatings = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(
                        NavigationContext,
                        sectionRatings.Select(section => new InspectionRatingDetailViewModel(section, NavigationContext)));
                }
            }
            SelectFirstNode();
        }

        /// <summary>
        /// One Lookup is built per InspectionPhotographStatus value, with its description and key
        /// value. "All" is picked by writing the field and raising the change by hand, so
        /// OnSelectedStatusChanged does not run during construction.
        /// </summary>
        void SetStatusList()
        {
            var statusList = EnumsHelper.GetValues<InspectionPhotographStatus>().ToList();
            StatusList = new List<Lookup>();
            if (statusList != null && statusList.Any())
            {
                foreach (InspectionPhotographStatus status in statusList)
                {
                    var statusModel = new Lookup { Description = EnumsHelper.GetDescription<InspectionPhotographStatus>(status), Identifier = EnumsHelper.GetKeyValue(status)};
                    StatusList.Add(statusModel);
                }
                _selectedStatus = StatusList.FirstOrDefault(status => status.Identifier == EnumsHelper.GetKeyValue(InspectionPhotographStatus.All));
                RaisePropertyChanged(() => SelectedStatus);                 
            }
        }

        /// <summary>
        /// Selecting the root starts a refresh and expands the root. If the root has children, the
        /// first child is then selected, which starts another refresh under a new token, so the
        /// view ends on the first child section.
        /// </summary>
        void SelectFirstNode()
        {
            if (_sections != null && _sections.Any())
            {
                SelectedSection = Sections.FirstOrDefault();
                SelectedSection.IsExpanded = true;
                if (SelectedSection != null && SelectedSection.ChildSectionRatings != null && SelectedSection.ChildSectionRatings.Any())
                {
                    SelectedSection = SelectedSection.ChildSectionRatings.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Identifies the inspection for the section hierarchy call, using only the vessel and
        /// inspection ids.
        /// </summary>
        InspectionReportRatingRequest GetRequest()
        {
            return new InspectionReportRatingRequest
            {
                VesselId = this._vesselId,
                VstId = this._inspectionId
            };
        }

        /// <summary>
        /// Only other photographs whose file has an image extension are changed. Marking a cover
        /// disables them, and unmarking it enables them again. Non-image photographs keep their
        /// state. The owner is notified even when the argument is null.
        /// </summary>
        void OnCoverPhotographChanged(InspectionDocumentViewModel selectedCoverPhotograph)
        {
            if (selectedCoverPhotograph != null)
            {
                if (_allPhotographs != null && _allPhotographs.Any(x => x.DatId != selectedCoverPhotograph.DatId))
                {
                    _allPhotographs.Where(x => x.DatId != selectedCoverPhotograph.DatId &&
                     !string.IsNullOrWhiteSpace(x.CloudFileName) && (_imgFilesExtensions != null &&
                     _imgFilesExtensions.Contains(Path.GetExtension(x.CloudFileName)))).ToList().ForEach(x =>
                     {
                         x.SetCoverPhotographEnability(!selectedCoverPhotograph.IsCoverPhotograph);
                     });
                }
            }
            RaiseCoverPhotgraphSelected(selectedCoverPhotograph);
        }

        /// <summary>
        /// A photograph's details were saved: the photographs are loaded again.
        /// </summary>
        async void OnPhotographUpdated()
        {
            // The public RefreshPhotographs is used so that the selected section's attachment
            // count follows the reloaded list.
            await RefreshPhotographs();
        }

        void RaiseSelectedSectionChanged()
        {
            if (SelectedSectionChanged != null)
            {
                SelectedSectionChanged(SelectedSection);
            }
        }

        void RaiseCoverPhotgraphSelected(InspectionDocumentViewModel selectedCoverPhotograph)
        {
            if (CoverPhotgraphSelected != null)
            {
                CoverPhotgraphSelected(selectedCoverPhotograph);
            }
        }
        /// <summary>
        /// After the reload, the selected section's TotalAttachmentCount is set to the number of
        /// photographs loaded for it.
        /// </summary>
        public async Task RefreshPhotographs()
        {
            await RefreshPhotographsAsync();
            if (SelectedSection != null && _allPhotographs != null)
            {
                SelectedSection.TotalAttachmentCount = _allPhotographs.Count;
            }
        }

        /// <summary>
        /// Makes bound controls query CanDownloadAllPhotographs again after Photographs changes.
        /// </summary>
        void RaiseCommandChanges()
        {
            if (DownloadAllPhotographsCommand != null)
            {
                DownloadAllPhotographsCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// The value stored by the setter is sent. VisId is null when no section is selected or its
        /// VisId is blank. The service is skipped if the vessel or inspection id is blank. On
        /// success a message is shown and a reload starts without being awaited. On failure or
        /// cancellation there is no message and no reload.
        /// </summary>
        async Task IncludeAllPhotographsInReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            var request = new IncludeSectionPhotographRequest
            {
                VesselId = _vesselId,
                VstId = _inspectionId,
                IncludeInReport = _includeAllPhotographsInReport,
                VisId = !(SelectedSection == null || string.IsNullOrWhiteSpace(SelectedSection.VisId)) ? SelectedSection.VisId : null
            };
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.VstId))
                {
                    response = await VMService.DataService.SSVesselInspectionManagerAPI.IncludeAllPhotographsInReport(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null && response.OperationSuccess)
            {
                if (_includeAllPhotographsInReport)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "All Photographs of the selected section are included in the report.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "All Photographs of the selected section are excluded from the report.");
                }
                var refreshTask = RefreshPhotographsAsync();
            }
        }

        /// <summary>
        /// Three conditions must all hold: the Inspection security key grants permission, at least
        /// one photograph is shown, and the vessel is in management.
        /// </summary>
        bool CanDownloadAllPhotographs()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "87CBDFBC-8862-40D9-8003-A9B70AB42602").Permission &&
                Photographs != null && Photographs.Any() && IsVesselInManagement;
        }

        /// <summary>
        /// The count and the request use Photographs, which is the status-filtered view, so only
        /// the photographs currently listed are downloaded. The flow is: confirm, pick a folder,
        /// optionally create a vessel-named subfolder, then queue the download.
        /// </summary>
        void DownloadAllPhotographs()
        {
            var count = Photographs.Count;
            VMService.DialogService.Confirm($"Are you sure you want to download {count} photograph(s) & documents(s)?", confirm =>
            {              

                if (confirm == true)
                {
                    var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                    if (Photographs != null && Photographs.Any())
                    {
                        // Each entry carries the rating id as VisId, together with the title and
                        // EttId.
                        var request = Photographs.Select(x => new InspectionSectionRatingDocument
                        {
                            VisId = x.RatingId,
                            Title = x.Title,
                            EttId = x.EttId
                        }).ToList();
                        if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            var path = folderBrowserDialog.SelectedPath;

                            if (!string.IsNullOrWhiteSpace(_vesselName))
                            {
                                // The folder name is the vessel name, an underscore, and the
                                // current time in the "dd MMM yyyy HH mm" pattern, with spaces
                                // rather than colons. If no vessel name is set, the files go
                                // straight into the chosen folder.
                                path = Path.Combine(path, $"{_vesselName}_{DateTime.Now.ToString("dd MMM yyyy HH mm")}");
                                if (!Directory.Exists(path))
                                {
                                    Directory.CreateDirectory(path);
                                }
                            }

                            VMService.DataService.DocumentService.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                            {
                                Parameters = new InspectionNavigationParameter
                                {
                                    VesselId = _vesselId,
                                    InspectionId = _inspectionId,
                                    SectionHierarchy = new List<Framework.Common.Model.Marine.InspectionManager.InspectionRatingDetail>
                                    {
                                        new Framework.Common.Model.Marine.InspectionManager.InspectionRatingDetail
                                        {
                                            // Only the selected section is sent as the hierarchy,
                                            // with its child ratings taken from its entity. A
                                            // sub-section folder is requested unless
                                            // HasAttachmentAddedForSection is true.
                                            SectionName = SelectedSection.SectionName,
                                            VisId = SelectedSection.VisId,
                                            HasAttachmentAddedForSection = SelectedSection.HasAttachmentAddedForSection,
                                            ChildSectionRatings = SelectedSection.Entity.ChildSectionRatings
                                        }
                                    },
                                    CreateSubSectionFolder = SelectedSection.HasAttachmentAddedForSection == null || !(bool)SelectedSection.HasAttachmentAddedForSection,
                                    Photographs = request
                                },
                                QueueRequest = new CustomQueueRequest
                                {
                                    HideDownloadedDocumentOnUI = true,
                                    OpenDownloadedFile = false
                                },
                                SelectedPath = path,
                                DownloadStartMessage = "Inspection Photograph(s) & documents(s) download have been queued for processing.",
                                ServiceMethod = DocumentDownloadServiceMethod.InspectionPhotographsAndDocumentsMobile,
                                DownloadFinishSuccessMessage = "Inspection Photograph(s) & documents(s) downloaded successfully at selected location.",
                                CountMessageHeader = "Download Inspection Photograph(s) & documents(s)"
                            });

                        }
                    }
                }
            });
        }

        /// <summary>
        /// Cleans up the section tree, the selected section and both photograph lists, and detaches
        /// both callbacks and the command. The second CleanupAllPhotographs finds the field already
        /// null and does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_sections != null)
            {
                _sections.Cleanup();
                _sections = null;
            }
            if (_selectedSection != null)
            {
                _selectedSection.Cleanup();
                _selectedSection = null;
            }
            if (_allPhotographs != null)
            {
                _allPhotographs.Cleanup();
                _allPhotographs = null;
            }
            CoverPhotgraphSelected = null;
            SelectedSectionChanged = null;
            _downloadAllPhotographsCommand = null;
            CleanupPhotographs();
            CleanupAllPhotographs();
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook called from the SelectedStatus setter after a real change.
        /// </summary>
        partial void OnSelectedStatusChanged();

        /// <summary>
        /// Unlike the Set-based properties, this setter raises the change even when the value is
        /// the same. Changing the id does not reload anything.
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

        public string InspectionId
        {
            get { return _inspectionId; }
            set
            {
                _inspectionId = value;
                RaisePropertyChanged(() => InspectionId);
            }
        }
    }
}
