/*
 * Wraps one inspection section photograph record, turns its rating documents into a list of
 * photograph tiles and runs the flow for adding a new photograph. AddPhotographCommand leads to
 * SaveInspectionSectionRatingPhotograph, which creates the section record on the server when VsdId
 * is empty and then opens a file dialog through AddDocument. An image file is checked by
 * CanUploadFiles and opened in the section photograph view. Any other selection goes to the
 * add-attachments screen. The ids taken from the navigation parameters, the allowed-extension list
 * and the size limit are shared by tile building, dialog filters, validation and navigation, so
 * they must be set before SetPhotographs or AddPhotograph runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionSectionPhotographDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<InspectionSectionPhotographDetail>
    {
        private string _parentId;
        private string _sectionId;
        private string _ratingId;
        private string _vesselId;
        private string _sectionName;
        private bool _areButtonsEnable;
        private SpecialisedObservableCollection<InspectionDocumentViewModel> _photographs;
        private bool _isExpanded;
        /// <summary>
        /// The chosen file's extension is compared with this list in upper case on both sides, so
        /// the match ignores case. A match sends the file down the single-photograph path; anything
        /// else goes to the attachment path.
        /// </summary>
        private static readonly List<string> _imgFilesExtensions = new List<string> { ".jpg", ".jpeg", ".jpe", ".jfif", ".jpg", ".jpeg", ".jfif", ".png", ".bmp", ".tif", ".tiff", ".gif" };
        /// <summary>
        /// Feeds the dialog filters, the per-extension size limits in CanUploadFiles and the
        /// parameters given to each tile and navigation. A null or empty list makes the dialog fall
        /// back to the built-in filter.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Size limit in kilobytes. When set, it overrides both the global default and the
        /// per-extension limits.
        /// </summary>
        private int? _maxAttachmentSizeAllowed;

        private RelayCommand _addPhotographCommand;
        public RelayCommand AddPhotographCommand
        {
            // Built lazily and kept. Cleanup clears it, so the next access after Cleanup builds a
            // new command.
            get { return _addPhotographCommand ?? (_addPhotographCommand = new RelayCommand(AddPhotograph, CanAddPhotograph)); }
        }
        /// <summary>
        /// Wraps a loaded InspectionSectionPhotographDetail.
        /// </summary>
        public InspectionSectionPhotographDetailViewModel(InspectionSectionPhotographDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }


        /// <summary>
        /// With null parameters every id field stays null and the buttons flag stays false, so the
        /// tiles built later have their buttons disabled.
        /// </summary>
        public InspectionSectionPhotographDetailViewModel(INavigationContext navigationContext, InspectionSectionPhotographDetail entity, InspectionNavigationParameter parameters) : this(entity, navigationContext)
        {
            if (parameters != null)
            {
                _parentId = parameters.ParentId;
                _vesselId = parameters.VesselId;
                _sectionId = parameters.SectionId;
                _ratingId = parameters.RatingId;
                _sectionName = parameters.SectionName;
                // Convert.ToBoolean turns the accessibility flag into the bool that each
                // photograph tile receives as AreButtonEnable.
                _areButtonsEnable = Convert.ToBoolean(parameters.AreAccessible);
            }
        }

        /// <summary>
        /// Rebuilds Photographs from scratch each time it is called. A null or empty list still
        /// yields a collection holding only the add tile.
        /// </summary>
        public void SetPhotographs(List<InspectionSectionRatingDocument> sectionPhotographs)
        {
            if (sectionPhotographs != null && sectionPhotographs.Any())
            {
                // Orders newest first by CreatedDate. The (DateTime) cast below needs every
                // CreatedDate to have a value.
                Photographs = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext, sectionPhotographs.OrderByDescending(x => x.CreatedDate).Select((InspectionSectionRatingDocument image) =>
                    {
                        var documentDetail = new DocumentDetail
                        {
                            CanRequestDocument = image.CanRequestDocument,
                            CategoryName = image.ImageTypeDescription,
                            CloudDocumentStatus = image.CloudDocumentStatus,
                            CloudFileName = image.CloudFileName,
                            CreatedOn = (DateTime)image.CreatedDate,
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
                            WebAddress = image.WebAddress,
                            RequiredToSync = image.TransferToOffice
                        };
                        // Each tile gets the current extension list and size limit both in its
                        // attachment parameters and in its own properties, so values set after
                        // this call do not reach existing tiles.
                        var doc = new InspectionDocumentViewModel(documentDetail, NavigationContext,
                            new AttachmentParameters
                            {
                                SourceId = image.SourceId,
                                DocumentSubModule = SubModule.InspectionsSync,
                                Category = DocumentCategory.InspectionPhotographs,
                                IsFinalSave = true,
                                GetThumbnailData = false,
                                EtxId = "GLAS00000133",
                                CloudEntityExtensionDetails = _cloudEntityExtensionDetails,
                                MaxAttachmentSizeInKb = _maxAttachmentSizeAllowed
                            }, image.IncludeInReport, image.IsCoverPhotograph, _parentId)
                        {
                            VlkId = image.VlkId,
                            VsdId = image.VsdId,
                            VseId = image.VseId,
                            SectionName = image.SectionName,
                            ThumbnailData = image.ThbFileData,
                            AreButtonEnable = _areButtonsEnable,
                            ImageTitleExtension = image.Title + Path.GetExtension(image.CloudFileName),
                            CloudEntityExtensionDetails = _cloudEntityExtensionDetails,
                            MaxAttachmentSizeAllowed = _maxAttachmentSizeAllowed
                        };
                        return doc;
                    }));
            }
            else
            {
                Photographs = new SpecialisedObservableCollection<InspectionDocumentViewModel>(NavigationContext);
            }

            // ToList takes a snapshot, so thumbnails are set on the loaded photographs only,
            // before the add tile is inserted.
            Photographs.ToList().ForEach(photograph => { photograph.SetThumbnail(); });

            
            // The add tile sits at index 0, ahead of the newest photograph. It carries the current
            // VsdId as SourceId, which is still empty when the section record has not yet been
            // created.
            Photographs
            .Insert(0, new InspectionDocumentViewModel(new DocumentDetail { VesId = _vesselId }, NavigationContext,
                new AttachmentParameters
                {
                    DocumentSubModule = SubModule.InspectionsSync,
                    Category = DocumentCategory.InspectionPhotographs,
                    EtxId = "GLAS00000133",
                    CloudEntityExtensionDetails = _cloudEntityExtensionDetails
                }, _parentId)
            { IsAddButton = true, VsdId = VsdId, SourceId = VsdId, SectionId = _sectionId, RatingId = _ratingId, SdlId = SdlId });
        }

        /// <summary>
        /// Creates the section's photograph record when it has none yet, then opens the file
        /// dialog.
        /// </summary>
        private void AddPhotograph()
        {
            // The task is held in a local and not awaited, so the command returns at the first
            // await inside the save.
            var task = SaveInspectionSectionRatingPhotograph();
        }

        private bool CanAddPhotograph()
        {
            // The command is enabled only when the security key lookup for the Inspection area
            // reports Permission.
            return VMService.ModuleService.GetSecurityKey("Inspection", "9D8D8D64-872F-457D-8A2A-0A46592760C7").Permission;
        }

        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            // An empty or blank filter string falls back to the built-in list of document and
            // image types.
            var dialogParameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = false
            };
            // Sets the index to the number of description|pattern pairs. For the built-in filter
            // that is 26 parts / 2 = 13, the final All Files pair when indexing is 1-based as in
            // standard file dialogs. A built filter with two types plus All Files gives 6 / 2 = 3.
            dialogParameters.FilterIndex = dialogParameters.Filter.Split('|').Length / 2;

            return dialogParameters;
        }

        /// <summary>
        /// Builds a description|pattern filter from the extension details, e.g. (JPEG, .jpg) and
        /// (PNG, .png) give "JPEG|*.jpg|PNG|*.png|All Files|*.jpg;*.png". Returns null when there
        /// are no details, which makes GetDialogParameters use its default filter.
        /// </summary>
        private string GetFileFilters()
        {
            string fileFilters = null;
            List<string> fileExtensions = null;
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                fileExtensions = new List<string>();
                foreach (var extension in _cloudEntityExtensionDetails)
                {
                    fileExtensions.Add("*" + extension.DetExtension);
                    fileFilters = fileFilters
                    + extension.DetName + "|*" + extension.DetExtension + "|";
                }
                // Strips the trailing separator left by the loop before the All Files pair is
                // appended.
                fileFilters = fileFilters.Trim('|');
                if (fileExtensions != null && fileExtensions.Any())
                {
                    fileFilters += "|All Files|" + string.Join(";", fileExtensions);
                }
            }
            return fileFilters;
        }

        private void AddDocument()
        {
            var fileFilters = GetFileFilters();

            // Runs asynchronously through the dialog service. The callback does nothing unless the
            // dialog returned true and a file name was chosen.
            VMService.DialogService.OpenFileDialog(GetDialogParameters(fileFilters), (bool? b, FileDialogParameters result) =>
            {
                if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    // Lowercases only the extension, e.g. "C:\pics\Deck.JPG" becomes
                    // "C:\pics\Deck.jpg". The path and file name keep their case.
                    result.FileName = Path.ChangeExtension(result.FileName, Path.GetExtension(result.FileName).ToLower());
                    string extension = Path.GetExtension(result.FileName);
                    if (_imgFilesExtensions.Select(x => x.ToUpper()).Contains(extension.ToUpper()))
                    {
                        // Only the single chosen image is validated. The result is null or empty
                        // when it fails, and then nothing is opened.
                        var files = CanUploadFiles(new List<string>() { result.FileName }, fileFilters);
                        if (files != null && files.Any())
                        {
                            AddSectionPhotograph(VsdId, files.FirstOrDefault());
                        }
                    }
                    else if(result.FileNames != null && result.FileNames.Any())
                    {
                        // Non-image selections are handed on as FileNames without going through
                        // CanUploadFiles here.
                        AddAttachment(VsdId, result.FileNames);
                    }
                }
            });

        }

        /// <summary>
        /// Returns the files that pass every check. A file that fails any check is dropped and its
        /// reason is added to one combined message shown at the end. More than ten files are all
        /// rejected with an alert and a null result, so callers must handle null as well as empty.
        /// </summary>
        private List<string> CanUploadFiles(IEnumerable<string> files, string fileFilters)
        {

            FileDialogParameters parameters = GetDialogParameters(fileFilters);
            parameters.FileNames = files.ToArray();
            string message = "";
            List<string> successFiles = new List<string>();
            if (files.Count() <= 10)
            {
                foreach (var item in files)
                {
                    bool success = true;
                    parameters.FileName = item;
                    // Any non-blank text returned here counts as the reason for rejecting the
                    // file, and the extension and size checks are skipped for it.
                    var errorMsg = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(errorMsg))
                    {
                        // A failed extension check does not stop the size check, so one file can
                        // add more than one line to the message.
                        if (!parameters.ValidateSelectedFileForExtension())
                        {
                            message += string.Format("Sorry! File {0} is not an acceptable type.", item) + Environment.NewLine;
                            success = false;
                        }
                        double fileSizeInMb = new FileInfo(item).Length / (1024.0 * 1024.0);
                        // The kilobyte limit is converted to megabytes, e.g. 5120 KB gives 5120 /
                        // 1024 = 5 MB. Without it, the global default size applies.
                        double maxSizeInMb = _maxAttachmentSizeAllowed != null ? Math.Round(_maxAttachmentSizeAllowed.Value / (1024.0), 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                        // Only when no kilobyte limit is set does a matching extension entry
                        // override the global default. The match compares extensions
                        // case-insensitively.
                        if (_maxAttachmentSizeAllowed == null && CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()))
                        {
                            CloudEntityExtensionDetail cloudEntityExtension = CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower());
                            if (cloudEntityExtension != null)
                            {
                                // CteMaxUploadSize is treated as bytes, e.g. 10485760 / (1024 ×
                                // 1024) = 10 MB, rounded to two decimals.
                                double maxUploadSize = Math.Round(cloudEntityExtension.CteMaxUploadSize / (1024.0 * 1024.0), 2);
                                maxSizeInMb = maxUploadSize;
                            }
                        }
                        // Size equal to the limit is accepted. A zero-length file fails the second
                        // branch.
                        if (fileSizeInMb > maxSizeInMb)
                        {
                            message += string.Format("File '{0}' is greater than {1} MB!", item, maxSizeInMb) + Environment.NewLine;
                            success = false;
                        }
                        else if(fileSizeInMb <= 0)
                        {
                            message += string.Format("Sorry! Size of file {0} is 0 bytes.", item) + Environment.NewLine;
                            success = false;
                        }
                    }
                    else
                    {
                        message += errorMsg;
                        success = false;
                    }

                    if (success)
                    {
                        successFiles.Add(item);
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Sorry! You can upload only up to 10 files at a time.");
                return null;
            }
            if (!string.IsNullOrWhiteSpace(message))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, message.Trim());
            }
            
            // May be empty when every file failed. The alert has already told the user why.
            return successFiles;
        }

        /// <summary>
        /// Save rating photographs
        /// </summary>
        async private Task SaveInspectionSectionRatingPhotograph()
        {
            // A section record is created only when VsdId is empty. The file dialog opens
            // afterwards only when VsdId is set. If the save fails or is cancelled, VsdId stays
            // empty and no dialog opens.
            if (string.IsNullOrWhiteSpace(VsdId))
            {
                AddIsBusy();
                // Releases any earlier token before creating a new one, so only this request's
                // token stays current.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                UpdateResponse<string> response = null;
                var request = new InspectionRatingDetailRequest
                {
                    RatingId = _ratingId,
                    SectionId = _sectionId,
                    SdlId = SdlId
                };
                try
                {
                    // A cancelled request is swallowed below and leaves response null. Other
                    // exceptions pass out of the method.
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionRatingImageDetails(request, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on every exit from the try, so the busy count stays balanced with
                    // AddIsBusy even on failure.
                    RemoveIsBusy();
                }
                
                if (response != null && response.OperationSuccess)
                {
                    // Sets the id on the entity directly rather than through VsdId, so no change
                    // notification or dirty flag is raised. The check that follows then sees the
                    // new id and opens the dialog.
                    Entity.VsdId = response.Result;
                }
            }
            if (!string.IsNullOrWhiteSpace(VsdId))
            {
                AddDocument();
            }
        }

        /// <summary>
        /// Opens the section photograph view for one new image. The file name fills both FileName
        /// and ImageName, and the full path goes in FilePath.
        /// </summary>
        private void AddSectionPhotograph(string vsdId, string fileName)
        {
            var navigationParameter = new InspectionNavigationParameter
            {
                ParentId = _parentId,
                IsViewMode = false,
                FileName = Path.GetFileName(fileName),
                SectionName = _sectionName,
                ImageName = Path.GetFileName(fileName),
                ImageType = PhotographTypeDescription,
                IsNewImage = true,
                FilePath = fileName,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.InspectionSectionRatingPhotograph),
                SubModuleId = EnumsHelper.GetKeyValue(SubModule.InspectionsSync),
                AreAccessible = _areButtonsEnable,
                AttachmentParameters = new AttachmentParameters
                {
                    SourceId = vsdId,
                    VesselId = _vesselId,
                    IsFinalSave = true,
                    DocumentSubModule = SubModule.InspectionsSync,
                    Category = DocumentCategory.InspectionPhotographs,
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.InspectionSectionRatingPhotograph),
                    GetThumbnailData = false,
                    EtxId = "GLAS00000133",
                    CloudEntityExtensionDetails = _cloudEntityExtensionDetails,
                    MaxAttachmentSizeInKb = _maxAttachmentSizeAllowed
                }
            };
            // Navigation carries everything the next view needs. This view model keeps no
            // reference to the pending image.
            VMService.ModuleNavigationService.Inspection.NavigateViewSectionPhotograph(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Unlike the photograph path, this asks for thumbnail data and passes the list returned by
        /// GetClone together with a filter built from the extension details.
        /// </summary>
        private void AddAttachment(string vsdId, IEnumerable<string> files)
        {
            var navigationParameter = new AttachmentParameters
            {
                SourceId = vsdId,
                VesselId = _vesselId,
                IsFinalSave = true,
                DocumentSubModule = SubModule.InspectionsSync,
                Category = DocumentCategory.InspectionPhotographs,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.InspectionSectionRatingPhotograph),
                GetThumbnailData = true,
                EtxId = "GLAS00000133",
                CloudEntityExtensionDetails = _cloudEntityExtensionDetails.GetClone(),
                MaxAttachmentSizeInKb = _maxAttachmentSizeAllowed,
                FileFilter = GetAttachmentFileFilter()
            };
            VMService.ModuleNavigationService.Common.NavigateAddAttachments(NavigationContext, navigationParameter, files, _parentId, null);
        }

        /// <summary>
        /// Builds the same filter format as GetFileFilters but returns an empty string instead of
        /// null when there are no extension details.
        /// </summary>
        private string GetAttachmentFileFilter()
        {
            string fileFilters = "";
            List<string> fileExtensions = new List<string>();
            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
            {
                foreach (var extension in _cloudEntityExtensionDetails)
                {
                    fileExtensions.Add("*" + extension.DetExtension);
                    fileFilters = fileFilters
                    + extension.DetName + "|*" + extension.DetExtension + "|";
                }
                fileFilters = fileFilters.Trim('|');
                if (fileExtensions != null && fileExtensions.Any())
                {
                    fileFilters += "|All Files|" + string.Join(";", fileExtensions);
                }
            }
            return fileFilters;
        }

        /// <summary>
        /// Cleans up the tile collection before dropping it and clears the command, so a later
        /// access rebuilds it. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_photographs != null)
            {
                _photographs.Cleanup();
                _photographs = null;
            }

            _addPhotographCommand = null;
            base.Cleanup();
        }

        #region member properties

        /// <summary>
        /// Entity-backed properties follow one rule. When Entity is null the setter does nothing
        /// and raises no notification. Otherwise the dirty flag is added only on a real change,
        /// while PropertyChanged is raised on every set.
        /// </summary>
        public String SecId
        {
            get { return Entity != null ? Entity.SecId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecId, value))
                    {
                        Entity.SecId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecId);
                }
            }
        }

        public String SdlId
        {
            get { return Entity != null ? Entity.SdlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SdlId, value))
                    {
                        Entity.SdlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SdlId);
                }
            }
        }

        /// <summary>
        /// SaveInspectionSectionRatingPhotograph tests this id to decide whether to create the
        /// section record and whether to open the file dialog.
        /// </summary>
        public String VsdId
        {
            get { return Entity != null ? Entity.VsdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VsdId, value))
                    {
                        Entity.VsdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VsdId);
                }
            }
        }

        /// <summary>
        /// Passed as ImageType when a new photograph view is opened.
        /// </summary>
        public String PhotographTypeDescription
        {
            get { return Entity != null ? Entity.PhotographTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PhotographTypeDescription, value))
                    {
                        Entity.PhotographTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhotographTypeDescription);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no entity.
        /// </summary>
        public Boolean IsRequired
        {
            get { return Entity != null && Entity.IsRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }

        #endregion

        /// <summary>
        /// Context properties below store plain fields and raise PropertyChanged on every set. They
        /// add no dirty flag.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public string SectionId
        {
            get { return _sectionId; }
            set
            {
                _sectionId = value;
                RaisePropertyChanged(() => SectionId);
            }
        }

        public string RatingId
        {
            get { return _ratingId; }
            set
            {
                _ratingId = value;
                RaisePropertyChanged(() => RatingId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string SectionName
        {
            get { return _sectionName; }
            set
            {
                _sectionName = value;
                RaisePropertyChanged(() => SectionName);
            }
        }

        /// <summary>
        /// Replaced wholesale by SetPhotographs. Cleanup cleans it up and sets it to null.
        /// </summary>
        public SpecialisedObservableCollection<InspectionDocumentViewModel> Photographs
        {
            get { return _photographs; }
            set
            {
                _photographs = value;
                RaisePropertyChanged(() => Photographs);
            }
        }

        /// <summary>
        /// Setting this after SetPhotographs does not update tiles already built. It does affect
        /// later filters, validation and navigation.
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set
            {
                _cloudEntityExtensionDetails = value;
                RaisePropertyChanged(() => CloudEntityExtensionDetails);
            }
        }

        /// <summary>
        /// Kilobytes. Null means the global default or a per-extension limit applies in
        /// CanUploadFiles.
        /// </summary>
        public int? MaxAttachmentSizeAllowed
        {
            get { return _maxAttachmentSizeAllowed; }
            set
            {
                _maxAttachmentSizeAllowed = value;
                RaisePropertyChanged(() => MaxAttachmentSizeAllowed);
            }
        }
    }
}
