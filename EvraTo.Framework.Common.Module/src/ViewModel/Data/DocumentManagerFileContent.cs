/*
 * View model for one document manager entry, a file or URL item in a list, whose bindable
 * properties are filled from a server entity. Some setters derive display values: Size gives a
 * scaled size with its unit, VlkIdCriticality gives a colour and a criticality text,
 * FolderHierarchy gives a breadcrumb collection, and FileType can set the URL flag.
 * ViewFileCommand builds a request from the item's ids and passes it to a DocumentFileOpener while
 * the busy indicator is shown. OpenSelectedTextViewCommand, or a non-blank
 * TooltipSelectedSearchContent, navigates to the PDF processing view with the search text to
 * highlight. Cleanup empties and drops the held lists and entity before the base cleanup runs.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.DtoClasses.DocManFileHeaderTypes;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using System.IO;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    #region Class: DocumentManagerFileContent

    public partial class DocumentManagerFileContent : BaseViewModel
    {
        #region Properties
        #region Event handlers

        /// <summary>
        /// Plain delegate field, invoked through OnIsCheckedChanged only when IsChecked actually
        /// changes value; assigning with = replaces any handler set earlier, and when it is null
        /// nothing is called.
        /// </summary>
        public Action IsCheckedChanged;

        #endregion Event handlers

        #region Private

        /// <summary>
        /// Raw source object handed to the constructor; this class only stores it and drops it in
        /// Cleanup.
        /// </summary>
        private object _entity;
        private string _cloudId;
        private string _cloudFileName;
        private int _version;
        private string _versionNumber;
        private string _vlkIdStatus;
        private DateTime? _cloudFileUploadDate;
        private string _filePath;
        private string _fileType;
        private string _fileStatus;
        private string _convertedFileSizeDisplay;
        private KPI _vlkIdCriticalityColorCode;
        private bool _isFile;
        private string _parentFolderId;
        private string _id;
        private string _vlkIdCriticality;
        private string _criticality;
        private string _name;
        private string _displayName;
        private string _notes;
        private DateTime? _lastModified;
        private string _modifiedBy;
        private int? _size;
        private string _sizeLabel;
        private string _fileReadStatus;
        private bool _canSubscribe;
        private bool _isSubscribed;
        private bool _isVesselSensitive;
        private bool _unreadDocuments;
        /// <summary>
        /// Read log entries; IsReadByVessel is computed from this list on each read.
        /// </summary>
        private List<DocManCloudFileViewLog> _documentReaders;
        private string _vesselId;
        private bool _isChecked;
        private bool _isAlreadyMapped;
        private string _ettId;
        private string _dmcId;
        /// <summary>
        /// Matched search snippets; the tooltip flow copies and reassigns this list so the view
        /// rebuilds it.
        /// </summary>
        private List<string> _searchedContent;
        private string _searchedContentToDisplay;
        private string _tooltipSelectedSearchContent;
        private bool _isTooltipOpen;
        private decimal? _matchingScore;
        private string _datId;
        private string _webAddress;
        private bool _isUrl;
        /// <summary>
        /// Breadcrumb list as received; Cleanup clears it in place, so any other holder of the same
        /// list sees it emptied.
        /// </summary>
        private List<DocumentManagerBreadCrumbResponse> _folderHierarchy;
        /// <summary>
        /// Observable form of the breadcrumbs, rebuilt from _folderHierarchy whenever that list is
        /// replaced with a non-empty one.
        /// </summary>
        private SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> _documentFolderHierarchy;
        private string _dmfDocRefNo;
        private RelayCommand _viewFileCommand;
        private RelayCommand<DocumentManagerFileContent> _openSelectedTextViewCommand;

        /// <summary>
        /// Starts at Byte and is reset and recomputed by SetFileSize each time Size changes;
        /// FileSizeUnit reads its key text.
        /// </summary>
        private Enumerations.FileSizeUnits _fileSizeUnit = Enumerations.FileSizeUnits.Byte;

        #endregion Private

        #region Public

        public object Entity
        {
            get { return _entity; }
            set { Set(() => Entity, ref _entity, value); }
        }

        public string CloudId
        {
            get { return _cloudId; }
            set { Set(() => CloudId, ref _cloudId, value); }
        }

        public string CloudFileName
        {
            get { return _cloudFileName; }
            set { Set(() => CloudFileName, ref _cloudFileName, value); }
        }

        public int Version
        {
            get { return _version; }
            set { Set(() => Version, ref _version, value); }
        }

        public string VersionNumber
        {
            get { return _versionNumber; }
            set { Set(() => VersionNumber, ref _versionNumber, value); }
        }

        public string VlkIdStatus
        {
            get { return _vlkIdStatus; }
            set { Set(() => VlkIdStatus, ref _vlkIdStatus, value); }
        }

        public DateTime? CloudFileUploadDate
        {
            get { return _cloudFileUploadDate; }
            set { Set(() => CloudFileUploadDate, ref _cloudFileUploadDate, value); }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        public string FileType
        {
            get { return _fileType; }
            set 
            { 
                if (Set(() => FileType, ref _fileType, value))
                {
                    // The comparison is case-sensitive, so ".URL" does not match; IsUrl is only
                    // ever set to true here, so a later change to another type leaves it as it
                    // was.
                    if(!String.IsNullOrWhiteSpace(FileType) && FileType == ".url")
                    {
                        IsUrl = true;
                    }
                }
            }
        }

        public string FileStatus
        {
            get { return _fileStatus; }
            set { Set(() => FileStatus, ref _fileStatus, value); }
        }

        public string ConvertedFileSizeDisplay
        {
            get { return _convertedFileSizeDisplay; }
            set { Set(() => ConvertedFileSizeDisplay, ref _convertedFileSizeDisplay, value); }
        }

        /// <summary>
        /// Read-only with no backing string, so SetFileSize raises its change notification by hand
        /// after updating _fileSizeUnit.
        /// </summary>
        public string FileSizeUnit
        {
            get { return _fileSizeUnit.GetKeyValue(); }
        }

        public KPI VlkIdCriticalityColorCode
        {
            get { return _vlkIdCriticalityColorCode; }
            set { Set(() => VlkIdCriticalityColorCode, ref _vlkIdCriticalityColorCode, value); }
        }

        public bool IsFile
        {
            get { return _isFile; }
            set { Set(() => IsFile, ref _isFile, value); }
        }

        public string ParentFolderId
        {
            get { return _parentFolderId; }
            set { Set(() => ParentFolderId, ref _parentFolderId, value); }
        }

        public string Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public string VlkIdCriticality
        {
            get { return _vlkIdCriticality; }
            set 
            { 
                // Colour and criticality text are derived only when the value changes; see
                // SetVlkIdStatusColorCode for the unmatched case.
                if(Set(() => VlkIdCriticality, ref _vlkIdCriticality, value))
                {
                    SetVlkIdStatusColorCode();
                }
            }
        }

        public string Criticality
        {
            get { return _criticality; }
            set { Set(() => Criticality, ref _criticality, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { Set(() => DisplayName, ref _displayName, value); }
        }

        public string Notes
        {
            get { return _notes; }
            set { Set(() => Notes, ref _notes, value); }
        }

        public DateTime? LastModified
        {
            get { return _lastModified; }
            set { Set(() => LastModified, ref _lastModified, value); }
        }

        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set { Set(() => ModifiedBy, ref _modifiedBy, value); }
        }

        public int? Size
        {
            get { return _size; }
            set 
            { 
                // Recomputes the display only on change; setting null leaves the previous
                // ConvertedFileSizeDisplay and unit in place.
                if(Set(() => Size, ref _size, value))
                {
                    SetFileSize();
                }
            }
        }

        public string SizeLabel
        {
            get { return _sizeLabel; }
            set { Set(() => SizeLabel, ref _sizeLabel, value); }
        }

        public string FileReadStatus
        {
            get { return _fileReadStatus; }
            set { Set(() => FileReadStatus, ref _fileReadStatus, value); }
        }

        public bool CanSubscribe
        {
            get { return _canSubscribe; }
            set { Set(() => CanSubscribe, ref _canSubscribe, value); }
        }

        public bool IsSubscribed
        {
            get { return _isSubscribed; }
            set { Set(() => IsSubscribed, ref _isSubscribed, value); }
        }

        public bool IsVesselSensitive
        {
            get { return _isVesselSensitive; }
            set { Set(() => IsVesselSensitive, ref _isVesselSensitive, value); }
        }

        public bool UnreadDocuments
        {
            get { return _unreadDocuments; }
            set { Set(() => UnreadDocuments, ref _unreadDocuments, value); }
        }

        public List<DocManCloudFileViewLog> DocumentReaders
        {
            get { return _documentReaders; }
            set { Set(() => DocumentReaders, ref _documentReaders, value); }
        }

        public bool IsReadByVessel
        {
            get
            {
                // A null or empty list gives false; one reader entry with a non-blank VesId is
                // enough to give true.
                return DocumentReaders != null && DocumentReaders.Any(x => !string.IsNullOrWhiteSpace(x.VesId));
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The callback fires only on a real change, so setting the same value twice
                // notifies the owner once.
                if(Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }

        public string EttId
        {
            get { return _ettId; }
            set { Set(() => EttId, ref _ettId, value); }
        }

        public string DmcId
        {
            get { return _dmcId; }
            set { Set(() => DmcId, ref _dmcId, value); }
        }

        public List<string> SearchedContent
        {
            get { return _searchedContent; }
            set { Set(() => SearchedContent, ref _searchedContent, value); }
        }

        public string SearchedContentToDisplay
        {
            get { return _searchedContentToDisplay; }
            set { Set(() => SearchedContentToDisplay, ref _searchedContentToDisplay, value); }
        }

        public string TooltipSelectedSearchContent
        {
            get { return _tooltipSelectedSearchContent; }
            set 
            {
                // A non-blank value opens the PDF view; for PDF files OpenSelectedTextView then
                // resets this property to null, which re-enters the setter with a blank value and
                // stops there.
                if (Set(() => TooltipSelectedSearchContent, ref _tooltipSelectedSearchContent, value))
                {
                    OpenTooltipSelectedSearchContentView(value);
                }
            }
        }

        public bool IsTooltipOpen
        {
            get { return _isTooltipOpen; }
            set { Set(() => IsTooltipOpen, ref _isTooltipOpen, value); }
        }

        public decimal? MatchingScore
        {
            get { return _matchingScore; }
            set { Set(() => MatchingScore, ref _matchingScore, value); }
        }

        public string DatId
        {
            get { return _datId; }
            set { Set(() => DatId, ref _datId, value); }
        }

        public string WebAddress
        {
            get { return _webAddress; }
            set { Set(() => WebAddress, ref _webAddress, value); }
        }

        public bool IsUrl
        {
            get { return _isUrl; }
            set { Set(() => IsUrl, ref _isUrl, value); }
        }

        public List<DocumentManagerBreadCrumbResponse> FolderHierarchy
        {
            get { return _folderHierarchy; }
            // Only a changed list rebuilds DocumentFolderHierarchy; the same instance assigned
            // again does nothing.
            set { if(Set(() => FolderHierarchy, ref _folderHierarchy, value)) { SetFileHierarchy(); } }
        }

        //To set the file hierarchy in a ergonomic way than string with an arrow separator
        public SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> DocumentFolderHierarchy
        {
            get { return _documentFolderHierarchy; }
            set { Set(() => DocumentFolderHierarchy, ref _documentFolderHierarchy, value); }
        }

        public string DmfDocRefNo
        {
            get { return _dmfDocRefNo; }
            set { Set(() => DmfDocRefNo, ref _dmfDocRefNo, value); }
        }

        #endregion Public

        #endregion Properties

        #region Commands

        public RelayCommand ViewFileCommand
        {
            // Created on first access and reused, so every binding shares one command instance.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile)); }
        }

        public RelayCommand<DocumentManagerFileContent> OpenSelectedTextViewCommand
        {
            get
            {
                // CanExecute uses CanOpenSelectedTextView; OpenSelectedTextView repeats the same
                // checks because the tooltip path calls it directly without going through the
                // command.
                return _openSelectedTextViewCommand ?? (_openSelectedTextViewCommand = new RelayCommand<DocumentManagerFileContent>(OpenSelectedTextView,CanOpenSelectedTextView));
            }
        }

        #endregion Commands

        #region Constructors

        public DocumentManagerFileContent(INavigationContext context, object entity) : base(context)
        {
            // Assigned through the property setter, so a property change notification is raised
            // for Entity during construction.
            Entity = entity;
        }

        #endregion Constructors

        #region Private methods

        private void OnIsCheckedChanged()
        {
            IsCheckedChanged?.Invoke();
        }

        /// <summary>
        /// Opens the file without waiting for it.
        /// </summary>
        private void ViewFile()
        {
            // The returned task is only held in a local; ViewFileAsync manages its own busy state
            // and handles cancellation itself.
            var task = ViewFileAsync();
        }

        /// <summary>
        /// Only a named file with an extension can be shown at its matching text.
        /// </summary>
        private bool CanOpenSelectedTextView(DocumentManagerFileContent file)
        {
            // Path.GetExtension returns an empty string for a name with no dot, so "report" is
            // refused while "report.pdf" is accepted.
            return file != null && !string.IsNullOrWhiteSpace(file.Name) && !string.IsNullOrWhiteSpace(Path.GetExtension(file.Name));
        }

        private async Task ViewFileAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy indicator ends on
            // success, on cancellation and on any other exception.
            base.AddIsBusy();

            // Built from this item's identifiers before the try block; Name is sent as
            // FolderFileName with its extension still attached, and Id is sent as DmfId.
            DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest
            {
                EttId = this.EttId,
                FileType = this.FileType,
                DmcId = this.DmcId,
                FolderFileName = this.Name,
                VersionNumber = this.VersionNumber,
                DmfId = this.Id,
                DatId = this.DatId
            };

            try
            {
                // DocumentFileOpener class instance will handle the file opening process including all 3 cases: image,
                // video and general files
                DocumentFileOpener fileOpener = new DocumentFileOpener(NavigationContext, fileDetails);

                // A cancellation is swallowed silently; any other exception leaves this method
                // after the finally block has removed the busy state.
                await fileOpener.OpenDocumentViewer();
            }
            catch (OperationCanceledException) // Need to catch the cancellation also for authentication has not run successfully
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        //To set file size to display
        private void SetFileSize()
        {
            // A null size returns at once, without touching the unit or the display text.
            if (this.Size != null)
            {
                //To convert initial value to the max size we can have
                decimal fileSize = (decimal)this.Size;
                // The unit is reset before scaling, so a smaller new size does not keep the unit
                // left over from the previous one.
                _fileSizeUnit = Enumerations.FileSizeUnits.Byte;
                // The comparison is strict, so exactly 1024 stays in bytes. For example, 1536000
                // becomes 1500 in KiloByte, which is over 1024, so it becomes 1.46484375 in
                // MegaByte and the loop stops. Because Size is an int, the loop goes no higher
                // than GigaByte.
                while (fileSize > 1024 && _fileSizeUnit != Enumerations.FileSizeUnits.ExaBytes)
                {
                    fileSize = ConvertToUpperFileSizeUnit(fileSize);
                    _fileSizeUnit = GetUpperFileSizeUnit(_fileSizeUnit);
                }

                this.RaisePropertyChanged(() => FileSizeUnit);

                // Formats with the en-US culture whatever the user's culture is, giving comma
                // group separators and two decimals, for example 1,024.00. The backing field is
                // written directly, so the change is raised by hand on the next line.
                _convertedFileSizeDisplay = fileSize.ToString("N2", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " " + FileSizeUnit;

                this.RaisePropertyChanged(() => ConvertedFileSizeDisplay);
            }
        }

        //To convert the file size to the next upper file size unit, ex: if file size is 1024, it'll return 1
        private decimal ConvertToUpperFileSizeUnit(decimal fileSize)
        {
            return fileSize / 1024;
        }

        //To return the next upper file size unit
        private Enumerations.FileSizeUnits GetUpperFileSizeUnit(Enumerations.FileSizeUnits source)
        {
            // ExaBytes maps to itself and unknown values are returned unchanged, so the ExaBytes
            // check in the SetFileSize loop is what stops the scaling.
            switch (source)
            {
                case Enumerations.FileSizeUnits.Byte:
                    return Enumerations.FileSizeUnits.KiloByte;
                case Enumerations.FileSizeUnits.KiloByte:
                    return Enumerations.FileSizeUnits.MegaByte;
                case Enumerations.FileSizeUnits.MegaByte:
                    return Enumerations.FileSizeUnits.GigaByte;
                case Enumerations.FileSizeUnits.GigaByte:
                    return Enumerations.FileSizeUnits.TeraByte;
                case Enumerations.FileSizeUnits.TeraByte:
                    return Enumerations.FileSizeUnits.PetaByte;
                case Enumerations.FileSizeUnits.PetaByte:
                    return Enumerations.FileSizeUnits.ExaBytes;
                case Enumerations.FileSizeUnits.ExaBytes:
                    return Enumerations.FileSizeUnits.ExaBytes;
                default:
                    return source;
            }
        }

        /// <summary>
        /// Compares the raw value with the key text of Low, Medium and High, then sets the KPI
        /// colour (green, amber or red) and Criticality to that level's description. A blank or
        /// unmatched value leaves both the previous colour and the previous text unchanged.
        /// </summary>
        public void SetVlkIdStatusColorCode()
        {
            if (!string.IsNullOrWhiteSpace(this.VlkIdCriticality))
            {
                if (this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.Low.GetKeyValue())
                {
                    this.VlkIdCriticalityColorCode = KPI.Green;

                    this.Criticality = Enumerations.DocumentManagerFileCriticality.Low.GetDescription();
                }
                else if (this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.Medium.GetKeyValue())
                {
                    this.VlkIdCriticalityColorCode = KPI.Amber;

                    this.Criticality = Enumerations.DocumentManagerFileCriticality.Medium.GetDescription();
                }
                else if (this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.High.GetKeyValue())
                {
                    this.VlkIdCriticalityColorCode = KPI.Red;

                    this.Criticality = Enumerations.DocumentManagerFileCriticality.High.GetDescription();
                }
            }            
        }

        private void OpenTooltipSelectedSearchContentView(string tooltipSelectedText)
        {
            // The blank check also ignores the null that OpenSelectedTextView writes back after
            // navigating.
            if (!string.IsNullOrWhiteSpace(tooltipSelectedText))
            {
                // The tooltip is closed before navigating, so it is not left open over the viewer.
                this.IsTooltipOpen = false; // Close the tooltip

                //Open the pdf viewer to highlight the selected text
                this.OpenSelectedTextView(this);

                // The list is copied into a new instance before being cleared, so the reassignment
                // below is seen as a change.
                var tempList = this.SearchedContent.ToList(); // Keep the selected item in the tooltip without consequences later in the workflow

                //Setting the content null at first will let Selecting the content again possible, No Issues
                this.SearchedContent = null;

                // Going from null to a new list makes Set register two changes and raise two
                // notifications, so the bound list is rebuilt and the same snippet can be chosen
                // again.
                this.SearchedContent = tempList;
            }
        }

        private void OpenSelectedTextView(DocumentManagerFileContent file)
        {
            // Same guard as CanOpenSelectedTextView, needed because the tooltip flow calls this
            // method directly.
            if (file != null && !string.IsNullOrWhiteSpace(file.Name) && !string.IsNullOrWhiteSpace(Path.GetExtension(file.Name)))
            {
                var fileType = Path.GetExtension(file.Name);

                // The extension is lower-cased before it is compared with the Pdf key text; any
                // other file type leads to no navigation and no reset.
                if (fileType.ToLower() == DocumentFileType.Pdf.GetKeyValue())
                {
                    // FileName has a known extension stripped off. SearchText uses the tooltip
                    // selection when there is one and otherwise falls back to
                    // SearchedContentToDisplay.
                    DocumentManagerParameter documentManagerParameter = new DocumentManagerParameter
                    {
                        EttId = file.EttId,
                        DmcId = file.DmcId,
                        FileName = GetFileNameWithoutExtension(file.Name),
                        FileVersionNumber = file.VersionNumber,
                        FileType = fileType,
                        DMFId = file.Id,
                        SearchText = !string.IsNullOrWhiteSpace(file.TooltipSelectedSearchContent) ? file.TooltipSelectedSearchContent : file.SearchedContentToDisplay
                    };

                    // Navigation goes through the module navigation service using this item's
                    // context, not the context of the file argument.
                    base.VMService.ModuleNavigationService.DocumentManager.NavigateToPdfDocumentProcessingView(this.NavigationContext, documentManagerParameter);

                    // Reset the temporary TooltipSelectedSearchContent once was used
                    file.TooltipSelectedSearchContent = null;
                }
            }
        }

        //Get the filename without extension for supported filetypes
        private string GetFileNameWithoutExtension(string fileName)
        {
            string fileNameWithoutExtension;

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // The list of known extensions is rebuilt from every DocumentFileType value on
                // each call.
                List<DocumentFileType> fileList = EnumsHelper.GetValues<DocumentFileType>().ToList();

                List<string> availableExtensions = new List<string>();
                foreach (DocumentFileType selectedType in fileList)
                {
                    availableExtensions.Add(selectedType.GetKeyValue());
                }

                // The extension is taken from the last dot, so "a.b.pdf" gives ".pdf"; a name with
                // no dot gives an empty extension and is returned whole.
                string fileExtension = fileName.Contains(".") ? fileName.Substring(fileName.LastIndexOf('.')) : string.Empty;
                // The match ignores case, so ".PDF" matches a lower-case key; an unknown extension
                // such as ".tar" leaves the name intact.
                if (!string.IsNullOrWhiteSpace(fileExtension) && availableExtensions.Any(ext => ext.Equals(fileExtension,StringComparison.OrdinalIgnoreCase)))
                {
                    // Cuts at the last dot, so "Report.v2.pdf" becomes "Report.v2".
                    fileNameWithoutExtension = fileName.Substring(0, fileName.LastIndexOf('.'));
                }
                else
                {
                    fileNameWithoutExtension = fileName;
                }
            }
            else
            {
                // A null or blank name is returned exactly as it was given.
                fileNameWithoutExtension = fileName;
            }

            return fileNameWithoutExtension;
        }

         //To set file hierarchy in a ergonomic form than the string with '->' separator
        private void SetFileHierarchy()
        {
            // A null or empty list leaves the previous DocumentFolderHierarchy in place rather
            // than clearing it.
            if (this.FolderHierarchy != null && this.FolderHierarchy.Any())
            {
                // A new collection is built on each change through the property setter; the
                // collection it replaces is not cleaned up here.
                DocumentFolderHierarchy = new SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse>(this.NavigationContext, this.FolderHierarchy);
            }
        }

        #endregion Private methods

        #region Overrided methods

        /// <summary>
        /// Lists are cleared before their references are dropped, the observable collection gets
        /// its own Cleanup, and base.Cleanup runs last, after this class has let go of its state.
        /// </summary>
        public override void Cleanup()
        {
            if(_documentReaders != null)
            {
                _documentReaders.Clear();
                _documentReaders = null;
            }

            if(_entity != null)
            {
                _entity = null;
            }

            if(_folderHierarchy != null)
            {
                _folderHierarchy.Clear();
                _folderHierarchy = null;
            }

            if (_documentFolderHierarchy != null)
            {
                _documentFolderHierarchy.Cleanup();
                _documentFolderHierarchy = null;
            }

            base.Cleanup();
        }

        #endregion Overrided methods
    }

    #endregion Class: DocumentManagerFileContent
}
