/*
 * Wraps one document-manager file record for display and binding, exposing each entity field as a
 * property with change hooks, dirty tracking and change notification. Both constructors end in
 * OnInitialised, which derives three display values from the loaded fields: a URL flag from the
 * file type, a traffic-light KPI from the criticality key, and a human-readable size string built
 * by repeatedly dividing the byte count by 1024. Two lazily created commands act on the record.
 * One opens the file in a document viewer while the view model is marked busy; the other passes
 * the record's DmId to a callback supplied by the owner. Each command is enabled by a module
 * security key check, and Cleanup drops both commands and the callback.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Resources.Localization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocManFileResponseViewModel : BaseEntityWrapper<DocManFileResponse>
    {
        #region Properties
        /// <summary>
        /// Written only by SetVlkIdStatusColorCode and raises no change notification, so bindings
        /// see the value computed during construction unless they re-read it. It keeps its default
        /// when the criticality is blank or matches none of the Low, Medium or High keys.
        /// </summary>
        private KPI _vlkIdCriticalityColorCode;
        public KPI VlkIdCriticalityColorCode
        {
            get { return _vlkIdCriticalityColorCode; }
        }

        /// <summary>
        /// Public callback supplied by the owning view; ViewFolderDetail calls it with this
        /// record's DmId. Cleanup sets it to null so the view model no longer holds a reference to
        /// the handler's target.
        /// </summary>
        public Action<string> OnFolderNameClicked;

        private string _convertedFileSizeDisplay;
        /// <summary>
        /// SetFileSize writes the backing field directly and raises the notification itself, so
        /// this setter is only used by outside callers.
        /// </summary>
        public string ConvertedFileSizeDisplay
        {
            get { return _convertedFileSizeDisplay; }
            set { Set(() => ConvertedFileSizeDisplay, ref _convertedFileSizeDisplay, value); }
        }

        /// <summary>
        /// Starts at Byte and is moved up one unit per division in SetFileSize; FileSizeUnit
        /// returns its key value, which becomes the suffix of ConvertedFileSizeDisplay.
        /// </summary>
        private FileSizeUnits _fileSizeUnit = FileSizeUnits.Byte;
        public string FileSizeUnit
        {
            get
            {
                return _fileSizeUnit.GetKeyValue();
            }
        }

        private bool _isUrl;
        /// <summary>
        /// Set to true by OnInitialised when FileType is ".url" in any letter case; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool IsURL
        {
            get { return _isUrl; }
            set { Set(() => IsURL, ref _isUrl, value); }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed setter below follows the same steps: ignore the call entirely when
        /// Entity is null, let the Changing hook rewrite the value, store it and mark dirty only
        /// when it differs by Object.Equals, then raise PropertyChanged even if the value was
        /// unchanged.
        /// </summary>
        public String DmId
        {
            get
            {
                // Getters return null (or a null Nullable for value types) when no entity is
                // wrapped, so bindings never throw on an empty wrapper.
                return Entity == null ? null : Entity.DmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmIdChanging(ref value);
                    if (!Object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                        OnDmIdChanged();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }

        /// <summary>
        /// Shown as the clickable folder label; clicking it runs ViewFolderDetailCommand, which
        /// sends DmId rather than this name.
        /// </summary>
        public String FolderName
        {
            get
            {
                return Entity == null ? null : Entity.FolderName;
            }
            set
            {
                if (Entity != null)
                {
                    OnFolderNameChanging(ref value);
                    if (!Object.Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        AddConditionalIsDirty();
                        OnFolderNameChanged();
                    }
                    RaisePropertyChanged(() => FolderName);
                }
            }
        }

        public String FileName
        {
            get
            {
                return Entity == null ? null : Entity.FileName;
            }
            set
            {
                if (Entity != null)
                {
                    OnFileNameChanging(ref value);
                    if (!Object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                        OnFileNameChanged();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public Boolean? IsAutoDownload
        {
            get
            {
                return Entity == null ? default(Nullable<Boolean>) : Entity.IsAutoDownload;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsAutoDownloadChanging(ref value);
                    if (!Object.Equals(Entity.IsAutoDownload, value))
                    {
                        Entity.IsAutoDownload = value;
                        AddConditionalIsDirty();
                        OnIsAutoDownloadChanged();
                    }
                    RaisePropertyChanged(() => IsAutoDownload);
                }
            }
        }

        /// <summary>
        /// Passed unchanged into the viewer request built by ViewFileAsync, together with EttId,
        /// DmcId, VersionNumber and DatId.
        /// </summary>
        public String DmfId
        {
            get
            {
                return Entity == null ? null : Entity.DmfId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmfIdChanging(ref value);
                    if (!Object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                        OnDmfIdChanged();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        public String DmcId
        {
            get
            {
                return Entity == null ? null : Entity.DmcId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmcIdChanging(ref value);
                    if (!Object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                        OnDmcIdChanged();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        public String EttId
        {
            get
            {
                return Entity == null ? null : Entity.EttId;
            }
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public String VlkIdStatus
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
                }
            }
        }

        public String FileStatus
        {
            get
            {
                return Entity == null ? null : Entity.FileStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnFileStatusChanging(ref value);
                    if (!Object.Equals(Entity.FileStatus, value))
                    {
                        Entity.FileStatus = value;
                        AddConditionalIsDirty();
                        OnFileStatusChanged();
                    }
                    RaisePropertyChanged(() => FileStatus);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? default(Nullable<DateTime>) : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public DateTime? UpdatedOnUtc
        {
            get
            {
                return Entity == null ? default(Nullable<DateTime>) : Entity.UpdatedOnUtc;
            }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnUtcChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedOnUtc, value))
                    {
                        Entity.UpdatedOnUtc = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnUtcChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOnUtc);
                }
            }
        }

        public String UpdatedBy
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this value to set IsURL; this setter does not rerun that check
        /// itself, so IsURL only follows a later change if the OnFileTypeChanged hook handles it.
        /// </summary>
        public String FileType
        {
            get
            {
                return Entity == null ? null : Entity.FileType;
            }
            set
            {
                if (Entity != null)
                {
                    OnFileTypeChanging(ref value);
                    if (!Object.Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        AddConditionalIsDirty();
                        OnFileTypeChanged();
                    }
                    RaisePropertyChanged(() => FileType);
                }
            }
        }

        /// <summary>
        /// Raw byte count. ConvertedFileSizeDisplay is computed from it by SetFileSize during
        /// initialisation; this setter does not call SetFileSize, so the text is refreshed only
        /// through the OnFileSizeChanged hook or another call to OnInitialised.
        /// </summary>
        public Decimal? FileSize
        {
            get
            {
                return Entity == null ? default(Nullable<Decimal>) : Entity.FileSize;
            }
            set
            {
                if (Entity != null)
                {
                    OnFileSizeChanging(ref value);
                    if (!Object.Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                        OnFileSizeChanged();
                    }
                    RaisePropertyChanged(() => FileSize);
                }
            }
        }

        /// <summary>
        /// Compared against the Low, Medium and High criticality key values to choose the KPI
        /// colour; as with FileSize, setting it here does not recompute the colour on its own.
        /// </summary>
        public String VlkIdCriticality
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdCriticality;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdCriticalityChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdCriticality, value))
                    {
                        Entity.VlkIdCriticality = value;
                        AddConditionalIsDirty();
                        OnVlkIdCriticalityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdCriticality);
                }
            }
        }

        public String Criticality
        {
            get
            {
                return Entity == null ? null : Entity.Criticality;
            }
            set
            {
                if (Entity != null)
                {
                    OnCriticalityChanging(ref value);
                    if (!Object.Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        AddConditionalIsDirty();
                        OnCriticalityChanged();
                    }
                    RaisePropertyChanged(() => Criticality);
                }
            }
        }

        public String VersionNumber
        {
            get
            {
                return Entity == null ? null : Entity.VersionNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnVersionNumberChanging(ref value);
                    if (!Object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                        OnVersionNumberChanged();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        public Boolean? IsApplicableForAllUsers
        {
            get
            {
                return Entity == null ? default(Nullable<Boolean>) : Entity.IsApplicableForAllUsers;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsApplicableForAllUsersChanging(ref value);
                    if (!Object.Equals(Entity.IsApplicableForAllUsers, value))
                    {
                        Entity.IsApplicableForAllUsers = value;
                        AddConditionalIsDirty();
                        OnIsApplicableForAllUsersChanged();
                    }
                    RaisePropertyChanged(() => IsApplicableForAllUsers);
                }
            }
        }

        /// <summary>
        /// A null value is treated as false when the viewer is opened.
        /// </summary>
        public Boolean? IsControlledFolder
        {
            get
            {
                return Entity == null ? default(Nullable<Boolean>) : Entity.IsControlledFolder;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsControlledFolderChanging(ref value);
                    if (!Object.Equals(Entity.IsControlledFolder, value))
                    {
                        Entity.IsControlledFolder = value;
                        AddConditionalIsDirty();
                        OnIsControlledFolderChanged();
                    }
                    RaisePropertyChanged(() => IsControlledFolder);
                }
            }
        }

        public String ParentDmId
        {
            get
            {
                return Entity == null ? null : Entity.ParentDmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentDmIdChanging(ref value);
                    if (!Object.Equals(Entity.ParentDmId, value))
                    {
                        Entity.ParentDmId = value;
                        AddConditionalIsDirty();
                        OnParentDmIdChanged();
                    }
                    RaisePropertyChanged(() => ParentDmId);
                }
            }
        }

        public String DatId
        {
            get
            {
                return Entity == null ? null : Entity.DatId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!Object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                        OnDatIdChanged();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        public String Notes
        {
            get
            {
                return Entity == null ? null : Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public String DmfDocRefNo
        {
            get
            {
                return Entity == null ? null : Entity.DmfDocRefNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmfDocRefNoChanging(ref value);
                    if (!Object.Equals(Entity.DmfDocRefNo, value))
                    {
                        Entity.DmfDocRefNo = value;
                        AddConditionalIsDirty();
                        OnDmfDocRefNoChanged();
                    }
                    RaisePropertyChanged(() => DmfDocRefNo);
                }
            }
        }

        public Int32? DmLabelTypeId
        {
            get
            {
                return Entity == null ? default(Nullable<Int32>) : Entity.DmLabelTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmLabelTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.DmLabelTypeId, value))
                    {
                        Entity.DmLabelTypeId = value;
                        AddConditionalIsDirty();
                        OnDmLabelTypeIdChanged();
                    }
                    RaisePropertyChanged(() => DmLabelTypeId);
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Created on the first read and cached. After Cleanup clears it, the next read builds a
        /// new command.
        /// </summary>
        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get
            {
                // RelayCommand calls CanViewFile whenever it re-queries, so the security key
                // lookup runs on each evaluation rather than once.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }

        private RelayCommand _viewFolderDetailCommand;
        public RelayCommand ViewFolderDetailCommand
        {
            get
            {
                return _viewFolderDetailCommand ?? (_viewFolderDetailCommand = new RelayCommand(ViewFolderDetail, CanViewFolderDetail));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and runs only OnInitialised. It differs from the other
        /// constructor in the third base argument, which is false here, and in not calling
        /// OnCreated.
        /// </summary>
        public DocManFileResponseViewModel(DocManFileResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh empty entity. OnCreated runs before OnInitialised, so any defaults it
        /// sets are already in place when the derived display values are computed.
        /// </summary>
        public DocManFileResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocManFileResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Public and can be called again to refresh the derived values after fields change.
        /// Because of the checks below, IsURL can only turn on and the KPI colour keeps its old
        /// value when the criticality no longer matches.
        /// </summary>
        public void OnInitialised()
        {
            // The lower-cased comparison makes ".URL" or ".Url" match, so either one sets IsURL.
            if (!string.IsNullOrWhiteSpace(FileType) && FileType.ToLower() == ".url")
            {
                IsURL = true;
            }

            // The colour and the size text depend on different fields, so the two calls can run in
            // either order.
            SetVlkIdStatusColorCode();
            SetFileSize();
        }

        /// <summary>
        /// Sets the colour from the criticality key: Low gives Green, Medium gives Amber and High
        /// gives Red. The comparisons are exact and case-sensitive string matches, and a blank or
        /// unknown key leaves the previous colour in place.
        /// </summary>
        public void SetVlkIdStatusColorCode()
        {
            if (!string.IsNullOrWhiteSpace(VlkIdCriticality))
            {
                if (VlkIdCriticality == DocumentManagerFileCriticality.Low.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Green;
                }
                else if (VlkIdCriticality == DocumentManagerFileCriticality.Medium.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Amber;
                }
                else if (VlkIdCriticality == DocumentManagerFileCriticality.High.GetKeyValue())
                {
                    _vlkIdCriticalityColorCode = KPI.Red;
                }
            }
        }

        /// <summary>
        /// Builds the display text by dividing by 1024 while the value is above 1024, moving up one
        /// unit each time. For example, 1,572,864 gives 1536 as KiloByte, then 1.5 as MegaByte, and
        /// is shown as "1.50" followed by the MegaByte key. Exactly 1024 stays at Byte because the
        /// test is strictly greater than.
        /// </summary>
        private void SetFileSize()
        {
            if (FileSize.HasValue)
            {
                decimal fileSize = FileSize.Value;
                _fileSizeUnit = FileSizeUnits.Byte;

                // The loop stops at ExaBytes, so larger values are shown as large exabyte counts
                // rather than running past the last unit. Zero and negative sizes skip the loop
                // and are shown in bytes.
                while (fileSize > 1024 && _fileSizeUnit != FileSizeUnits.ExaBytes)
                {
                    fileSize = ConvertToUpperFileSizeUnit(fileSize);
                    _fileSizeUnit = GetUpperFileSizeUnit(_fileSizeUnit);
                }

                // _fileSizeUnit must be final before the text is built, because the suffix is read
                // back through the FileSizeUnit getter.
                RaisePropertyChanged(() => FileSizeUnit);
                // Fixed en-US "N2" formatting gives two decimals with comma grouping, for example
                // "1,023.00", whatever the UI culture is.
                _convertedFileSizeDisplay = fileSize.ToString("N2", CultureInfo.CreateSpecificCulture("en-US")) + " " + FileSizeUnit;
                RaisePropertyChanged(() => ConvertedFileSizeDisplay);
            }
            else
            {
                // With no size the display reads as zero bytes, "0.00" followed by the Byte key,
                // instead of being left empty.
                var fileSizeZero = decimal.Zero;
                _fileSizeUnit = FileSizeUnits.Byte;
                RaisePropertyChanged(() => FileSizeUnit);
                _convertedFileSizeDisplay = fileSizeZero.ToString("N2", CultureInfo.CreateSpecificCulture("en-US")) + " " + FileSizeUnit;
                RaisePropertyChanged(() => ConvertedFileSizeDisplay);
            }
        }

        /// <summary>
        /// Each step is a binary 1024 division. Decimal keeps the fractional part, for example 1536
        /// / 1024 = 1.5.
        /// </summary>
        private decimal ConvertToUpperFileSizeUnit(decimal fileSize)
        {
            return fileSize / 1024;
        }

        /// <summary>
        /// Gives the next unit up; ExaBytes maps to itself. SetFileSize always starts from Byte, so
        /// it only ever walks this chain and the fallback return is never reached from there.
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
            }

            return source;
        }

        /// <summary>
        /// Enabled only when the module security key for this action grants permission; the string
        /// arguments pick which key is checked.
        /// </summary>
        private bool CanViewFile()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission;
        }

        /// <summary>
        /// RelayCommand needs a synchronous Action, so this async void wrapper awaits the real
        /// work. Any exception from ViewFileAsync is rethrown on the captured synchronization
        /// context rather than returned to a caller.
        /// </summary>
        private async void ViewFile()
        {
            await ViewFileAsync();
        }

        private async Task ViewFileAsync()
        {
            // The busy state is raised before the viewer opens and is released once
            // OpenDocumentViewer completes or throws.
            AddIsBusy();

            // The request is a snapshot of the current property values; any field left null
            // because no entity is wrapped is passed through as null.
            var fileDetails = new DocumentManagerFileCommentRequest
            {
                EttId = EttId,
                DmcId = DmcId,
                FolderFileName = FileName,
                VersionNumber = VersionNumber,
                FileType = FileType,
                DmfId = DmfId,
                DatId = DatId,
            };

            // Whether the folder is controlled is passed to the opener; a null IsControlledFolder
            // counts as not controlled.
            var fileOpener = new DocumentFileOpener(NavigationContext, fileDetails, IsControlledFolder.HasValue && IsControlledFolder.Value);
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
        /// A blank DmId disables the command before the security key is looked up, because the
        /// &amp;&amp; stops evaluation at the first false result.
        /// </summary>
        private bool CanViewFolderDetail()
        {
            return !string.IsNullOrWhiteSpace(DmId) && VMService.ModuleService.GetSecurityKey("DocumentManager", "E1319E91-EF67-4D4A-88BE-2C61B0F9505A").Permission;
        }

        /// <summary>
        /// Does nothing when no callback has been assigned or after Cleanup has cleared it.
        /// </summary>
        private void ViewFolderDetail()
        {
            OnFolderNameClicked?.Invoke(DmId);
        }
        #endregion

        /// <summary>
        /// Drops the cached commands and the external callback before base cleanup runs. Reading
        /// either command property afterwards creates a fresh instance.
        /// </summary>
        public override void Cleanup()
        {
            _viewFileCommand = null;
            _viewFolderDetailCommand = null;
            OnFolderNameClicked = null;
            base.Cleanup();
        }
        /// <summary>
        /// Each Changing hook receives the incoming value by reference and can replace it before
        /// the equality check. Each Changed hook runs only after a differing value has been stored
        /// and marked dirty. Under C# rules, a partial void method that has no implementing
        /// declaration does nothing when called.
        /// </summary>
        partial void OnDmIdChanging(ref String value);
        partial void OnDmIdChanged();
        partial void OnFolderNameChanging(ref String value);
        partial void OnFolderNameChanged();
        partial void OnFileNameChanging(ref String value);
        partial void OnFileNameChanged();
        partial void OnIsAutoDownloadChanging(ref Boolean? value);
        partial void OnIsAutoDownloadChanged();
        partial void OnDmfIdChanging(ref String value);
        partial void OnDmfIdChanged();
        partial void OnDmcIdChanging(ref String value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref String value);
        partial void OnEttIdChanged();
        partial void OnVlkIdStatusChanging(ref String value);
        partial void OnVlkIdStatusChanged();
        partial void OnFileStatusChanging(ref String value);
        partial void OnFileStatusChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnUpdatedOnUtcChanging(ref DateTime? value);
        partial void OnUpdatedOnUtcChanged();
        partial void OnUpdatedByChanging(ref String value);
        partial void OnUpdatedByChanged();
        partial void OnFileTypeChanging(ref String value);
        partial void OnFileTypeChanged();
        partial void OnFileSizeChanging(ref Decimal? value);
        partial void OnFileSizeChanged();
        partial void OnVlkIdCriticalityChanging(ref String value);
        partial void OnVlkIdCriticalityChanged();
        partial void OnCriticalityChanging(ref String value);
        partial void OnCriticalityChanged();
        partial void OnVersionNumberChanging(ref String value);
        partial void OnVersionNumberChanged();
        partial void OnIsApplicableForAllUsersChanging(ref Boolean? value);
        partial void OnIsApplicableForAllUsersChanged();
        partial void OnIsControlledFolderChanging(ref Boolean? value);
        partial void OnIsControlledFolderChanged();
        partial void OnParentDmIdChanging(ref String value);
        partial void OnParentDmIdChanged();
        partial void OnDatIdChanging(ref String value);
        partial void OnDatIdChanged();
        partial void OnNotesChanging(ref String value);
        partial void OnNotesChanged();
        partial void OnDmfDocRefNoChanging(ref String value);
        partial void OnDmfDocRefNoChanged();
        partial void OnDmLabelTypeIdChanging(ref Int32? value);
        partial void OnDmLabelTypeIdChanged();
    }
}
