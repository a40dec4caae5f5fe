/*
 * Wraps one DocumentDetail record as a WPF view model for an attachment that is a local file to
 * upload, a cloud-stored file, a web link or a Document Manager item. Entity-backed properties
 * read and write the wrapped record and mark it dirty on change. Constructors copy settings from
 * AttachmentParameters, set transfer and replication defaults, register a bookmark messenger token
 * and hook PropertyChanged so command availability is re-evaluated. A non-final save only marks
 * the item added and announces it through the messenger; a final save persists the record and
 * uploads the local file to cloud storage, while delete marks the record deleted and removes the
 * cloud copy. Viewing dispatches on DocumentType to a browser process, a Document Manager opener
 * or a downloaded file, and Cleanup releases handlers but keeps commands alive for items already
 * marked added.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DocumentTypes = EvraTo.DataServices.Shared.Enumerations.Common.DocumentType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public partial class DocumentDetailViewModel : BaseEntityWrapper<DocumentDetail>, IDocumentUpload
  {
    #region Private Variable
    /// <summary>
    /// Starts enabled. SetVesselProfile and the constructors may turn it off, and the entity
    /// constructor recomputes it for records that already have a DatId.
    /// </summary>
    private bool _isTransferToOfficeEnabled = true;
    private List<FileUploadLabelRequest> _fileLabels;
    private readonly string _viewAttachmentSecurityId;
    private readonly string _editAttachmentSecurityId;
    private readonly string _deleteAttachmentSecurityId;
    private readonly string _moduleName;
    /// <summary>
    /// Optional predicate from the parameters that CanEditLink calls with this instance; when it is
    /// null, only the edit security key is checked.
    /// </summary>
    private Func<object, bool> _canEditFunc;
    AttachmentParameters _parameters;
    /// <summary>
    /// Rebuilt by InitialiseDocumentManagerOpener on every view request that goes through SetDmfId,
    /// and released in Cleanup.
    /// </summary>
    private DocumentFileOpener _documentManagerOpener;
    /// <summary>
    /// Filled once by GetLastPublishedFileVersionDetails. Its FileType gates both bookmark
    /// commands, and its ids and version number feed the bookmark dialog.
    /// </summary>
    private DocumentManagerFileCommentRequest _fileDetails;
    /// <summary>
    /// Static, so every instance shares it. Each constructor that receives parameters overwrites it
    /// (null included), and the static CanUploadFiles reads it, so the limit applied is whatever
    /// the most recent such construction stored.
    /// </summary>
    private static int? _maxAttachmentSizeInKb;
    private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
    /// <summary>
    /// Static as well, and overwritten from the global settings in OnInitialised on every
    /// construction.
    /// </summary>
    private static double _maxAttachmentSizeDefault;
    private bool _isAuditLog;
    private bool _isSelected;
    private string _fileName;
    private readonly string _shortFilename;
    private BaseImageViewModel _thumbnail;
    private ProgressIndicator _progress;
    /// <summary>
    /// Set by ExecuteSave. The non-final branch writes this field directly and raises UploadState
    /// itself.
    /// </summary>
    private UploadStates _uploadState;
    /// <summary>
    /// Once true, Cleanup keeps the commands, parameters, labels and thumbnail and skips base
    /// cleanup, so the instance stays usable after it has been handed on as an added document.
    /// </summary>
    private bool _isDocumentUploaded;
    private string _parentId;
    private SubModuleCategory _selectedCategory;
    private bool _isCategoryMandatory;
    /// <summary>
    /// Local flag: RaiseIsReplicateToVessel sets it, and OnIsReplicateToVesselChanged copies it
    /// into ReplicateToVessel.
    /// </summary>
    private bool _isReplicateToVessel;
    private DocumentCategory _category;
    private bool _isFinalSave;
    private int? _vesselProfileStatus;
    private bool _isOpen;
    /// <summary>
    /// Tri-state. It is null after RemoveBookmark; otherwise it is true only for a bookmark title
    /// with page number zero.
    /// </summary>
    private bool? _isBookmarkedTitle;
    private bool _isBookmarkVCallouOpen;
    private bool _isAudioFileType;
    private bool _isVideoFileType;
    private RelayCommand _viewFileCommand;
    private RelayCommand _executeLinkCommand;
    private RelayCommand _editLinkCommand;
    private RelayCommand _requestDocumentCommand;
    private RelayCommand _updateBookmarkCommand;
    private RelayCommand _removeBookmarkCommand;
    private RelayCommand _getPublishedFileVersionDetailsCommand;
    #endregion

    #region EntityProperty

    /// <summary>
    /// Each entity-backed property follows the same pattern. The getter returns the type's default
    /// when there is no Entity; the setter does nothing without an Entity; the record is marked
    /// dirty only when the value actually differs, but PropertyChanged is raised on every set.
    /// </summary>
    public string DatId
    {
      get
      {
        return Entity == null ? null : Entity.DatId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.DatId != value)
          {
            Entity.DatId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> DatId);
        }
      }
    }
    public string VesId
    {
      get
      {
        return Entity == null ? null : Entity.VesId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.VesId != value)
          {
            Entity.VesId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> VesId);
        }
      }
    }
    public string DctId
    {
      get
      {
        return Entity == null ? null : Entity.DctId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.DctId != value)
          {
            Entity.DctId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> DctId);
        }
      }
    }
    public string SsmId
    {
      get
      {
        return Entity == null ? null : Entity.SsmId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.SsmId != value)
          {
            Entity.SsmId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> SsmId);
        }
      }
    }
    public string SourceId
    {
      get
      {
        return Entity == null ? null : Entity.SourceId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.SourceId != value)
          {
            Entity.SourceId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> SourceId);
        }
      }
    }
    public string Title
    {
      get
      {
        return Entity == null ? null : Entity.Title;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.Title != value)
          {
            Entity.Title = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> Title);
        }
      }
    }
    public string Description
    {
      get
      {
        return Entity == null ? null : Entity.Description;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.Description != value)
          {
            Entity.Description = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> Description);
        }
      }
    }
    public string Originator
    {
      get
      {
        return Entity == null ? null : Entity.Originator;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.Originator != value)
          {
            Entity.Originator = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> Originator);
        }
      }
    }
    /// <summary>
    /// With no Entity, the bool-backed properties read as false, so a missing record cannot look
    /// synced, deleted or requestable.
    /// </summary>
    public bool RequiredToSync
    {
      get
      {
        return Entity == null ? false : Entity.RequiredToSync;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.RequiredToSync != value)
          {
            Entity.RequiredToSync = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> RequiredToSync);
        }
      }
    }
    public bool IsDeleted
    {
      get
      {
        return Entity == null ? false : Entity.IsDeleted;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.IsDeleted != value)
          {
            Entity.IsDeleted = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> IsDeleted);
        }
      }
    }
    public string EttId
    {
      get
      {
        return Entity == null ? null : Entity.EttId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.EttId != value)
          {
            Entity.EttId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> EttId);
        }
      }
    }
    /// <summary>
    /// Without an Entity this returns Guid.Empty. OnInitialised overwrites it from ID on every
    /// construction path that calls it.
    /// </summary>
    public Guid UniqueIdentifier
    {
      get
      {
        return Entity == null ? new Guid() : Entity.UniqueIdentifier;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.UniqueIdentifier != value)
          {
            Entity.UniqueIdentifier = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> UniqueIdentifier);
        }
      }
    }
    public string FilePath
    {
      get
      {
        return Entity == null ? null : Entity.FilePath;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.FilePath != value)
          {
            Entity.FilePath = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> FilePath);
        }
      }
    }
    /// <summary>
    /// Without an Entity this is DateTime.MinValue. The new-file and link constructors stamp it
    /// with the local time.
    /// </summary>
    public DateTime CreatedOn
    {
      get
      {
        return Entity == null ? new DateTime() : Entity.CreatedOn;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CreatedOn != value)
          {
            Entity.CreatedOn = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CreatedOn);
        }
      }
    }
    public string ThbId
    {
      get
      {
        return Entity == null ? null : Entity.ThbId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.ThbId != value)
          {
            Entity.ThbId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> ThbId);
        }
      }
    }
    public string CategoryName
    {
      get
      {
        return Entity == null ? null : Entity.CategoryName;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CategoryName != value)
          {
            Entity.CategoryName = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CategoryName);
        }
      }
    }
    public string CloudFileName
    {
      get
      {
        return Entity == null ? null : Entity.CloudFileName;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CloudFileName != value)
          {
            Entity.CloudFileName = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CloudFileName);
        }
      }
    }
    public CloudUploadStatus? CloudDocumentStatus
    {
      get
      {
        return Entity == null ? new CloudUploadStatus?() : Entity.CloudDocumentStatus;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CloudDocumentStatus != value)
          {
            Entity.CloudDocumentStatus = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CloudDocumentStatus);
        }
      }
    }
    public bool IsNewDocument
    {
      get
      {
        return Entity == null ? false : Entity.IsNewDocument;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.IsNewDocument != value)
          {
            Entity.IsNewDocument = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> IsNewDocument);
        }
      }
    }
    /// <summary>
    /// Compared throughout against the integer key of DocumentTypes.WebAddress or
    /// DocumentTypes.DocumentManagerItem. Null selects the file-extension path in
    /// SetDocumentFileType and the plain download path in ViewFile.
    /// </summary>
    public int? DocumentType
    {
      get
      {
        return Entity == null ? new int?() : Entity.DocumentType;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.DocumentType != value)
          {
            Entity.DocumentType = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> DocumentType);
        }
      }
    }
    public string WebAddress
    {
      get
      {
        return Entity == null ? null : Entity.WebAddress;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.WebAddress != value)
          {
            Entity.WebAddress = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> WebAddress);
        }
      }
    }
    public bool CanRequestDocument
    {
      get
      {
        return Entity == null ? false : Entity.CanRequestDocument;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CanRequestDocument != value)
          {
            Entity.CanRequestDocument = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CanRequestDocument);
        }
      }
    }
    /// <summary>
    /// Null and false are different values here, but SetDefaultReplicateToVessel treats both as
    /// "not yet replicated" and overwrites them.
    /// </summary>
    public bool? ReplicateToVessel
    {
      get
      {
        return Entity == null ? new bool?() : Entity.ReplicateToVessel;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.ReplicateToVessel != value)
          {
            Entity.ReplicateToVessel = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> ReplicateToVessel);
        }
      }
    }
    public string EtxId
    {
      get
      {
        return Entity == null ? null : Entity.EtxId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.EtxId != value)
          {
            Entity.EtxId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> EtxId);
        }
      }
    }
    public string DmfId
    {
      get
      {
        return Entity == null ? null : Entity.DmfId;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.DmfId != value)
          {
            Entity.DmfId = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> DmfId);
        }
      }
    }
    /// <summary>
    /// Holds the bookmark title and page number. OnPdfBookmarkUpdated and RemoveBookmark replace or
    /// clear it through this setter, so those changes mark the record dirty when the value differs.
    /// </summary>
    public DocManFileMarkDetails FileAttributeDetails
    {
      get
      {
        return Entity == null ? null : Entity.FileAttributeDetails;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.FileAttributeDetails != value)
          {
            Entity.FileAttributeDetails = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> FileAttributeDetails);
        }
      }
    }
    public string CreatedBy
    {
      get
      {
        return Entity == null ? null : Entity.CreatedBy;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.CreatedBy != value)
          {
            Entity.CreatedBy = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> CreatedBy);
        }
      }
    }
    /// <summary>
    /// Holds an extension with its leading dot as set by SetDocumentFileType, for example ".pdf" or
    /// ".url". GetFileType reads this before any path.
    /// </summary>
    public string DocumentFileType
    {
      get
      {
        return Entity == null ? null : Entity.DocumentFileType;
      }
      set
      {
        if (Entity != null)
        {
          if (Entity.DocumentFileType != value)
          {
            Entity.DocumentFileType = value;

            AddConditionalIsDirty();
          }
         
          RaisePropertyChanged(()=> DocumentFileType);
        }
      }
    }
    #endregion

    #region Properties
    public bool IsReplicateToVesselCheckboxEnabled
    {
      get
      {
        // The && binds before ?: here. With DctId set and ReplicateToVessel true the checkbox is
        // disabled; with it false the checkbox is enabled; with DctId blank or ReplicateToVessel
        // null it is always enabled.
        return !string.IsNullOrWhiteSpace(DctId) && ReplicateToVessel.HasValue ? !ReplicateToVessel.Value : true;
      }
    }

    public bool IsWebAddressEditable
    {
      get
      {
        // This is computed rather than stored, so code that changes DocumentType must raise it,
        // either explicitly or through RaiseIsWebAddressEditableProperty.
        return DocumentType.HasValue && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress));
      }
    }
    #endregion

    #region Command
    /// <summary>
    /// ExecuteSave invokes this with this instance and response.Identifier when the cloud upload
    /// returns a failed response. Cleanup clears it.
    /// </summary>
    public System.Action<object, string> OnDocumentUploadFailed;

    /// <summary>
    /// Each command is created on first read and cached. RaiseCommandChanges refreshes its
    /// CanExecute when dependent properties change.
    /// </summary>
    public RelayCommand ViewFileCommand
    {
      get
      {
        return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
      }
    }

    public RelayCommand ExecuteLinkCommand
    {
      get
      {
        return _executeLinkCommand ?? (_executeLinkCommand = new RelayCommand(ExecuteLink, CanExecuteLink));
      }
    }

    /// <summary>
    /// CanEditLink decides availability from the edit security key and the optional _canEditFunc
    /// predicate.
    /// </summary>
    public RelayCommand EditLinkCommand
    {
      get
      {
        return _editLinkCommand ?? (_editLinkCommand = new RelayCommand(EditLink, CanEditLink));
      }
    }

    public RelayCommand RequestDocumentCommand
    {
      get
      {
        return _requestDocumentCommand ?? (_requestDocumentCommand = new RelayCommand(RequestDocument, CanUserRequestDocument));
      }
    }

    public RelayCommand UpdateBookmarkCommand
    {
      get
      {
        return _updateBookmarkCommand ?? (_updateBookmarkCommand = new RelayCommand(UpdateBookmark, CanUpdateBookmark));
      }
    }

    public RelayCommand RemoveBookmarkCommand
    {
      get
      {
        return _removeBookmarkCommand ?? (_removeBookmarkCommand = new RelayCommand(RemoveBookmark, CanRemoveBookmark));
      }
    }

    /// <summary>
    /// Has no CanExecute, so it is always enabled. Runs after the first successful fetch return at
    /// once because _fileDetails is already set.
    /// </summary>
    public RelayCommand GetPublishedFileVersionDetailsCommand
    {
      get
      {
        return _getPublishedFileVersionDetailsCommand ?? (_getPublishedFileVersionDetailsCommand = new RelayCommand(async () => await GetLastPublishedFileVersionDetails()));
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// OnInitialised runs before the parameters are copied, so the bookmark flag and
    /// DocumentFileType are derived from the entity's own data only.
    /// </summary>
    public DocumentDetailViewModel(DocumentDetail entity, INavigationContext navigationContext, AttachmentParameters parameters = null, string parentId = null, bool isStartMarkingDirty = true) : base(entity, navigationContext, false, isStartMarkingDirty)
    {
      OnInitialised();
      if (parameters != null)
      {
        _isAuditLog = parameters.IsAuditLog;
        _category = parameters.Category;
        _isFinalSave = parameters.IsFinalSave;
        _moduleName = parameters.ModuleName;
        _viewAttachmentSecurityId = parameters.ViewAttachmentSecurityId;
        _deleteAttachmentSecurityId = parameters.DeleteAttachmentSecurityId;
        // isEdit is true for a record that already has a DatId, so SetVesselProfile leaves its
        // stored RequiredToSync unchanged.
        SetVesselProfile(parameters.TransferToOfficeStatus, entity != null && !string.IsNullOrWhiteSpace(entity.DatId));
        _editAttachmentSecurityId = parameters.EditAttachmentSecurityId;
        _canEditFunc = parameters.CanEditFunc;
        _parameters = parameters;
        _maxAttachmentSizeInKb = parameters.MaxAttachmentSizeInKb;
        _cloudEntityExtensionDetails = parameters.CloudEntityExtensionDetails;
        // A stored thumbnail id triggers a download. Otherwise the thumbnail is loaded from
        // FileName, which this constructor never assigns, so LoadThumbnail yields null here.
        if (_parameters.GetThumbnailData)
        {
          _thumbnail = new BaseImageViewModel(NavigationContext, !string.IsNullOrWhiteSpace(ThbId) ? GetThumbnail() : LoadThumbnail());
        }
        OnDocumentUploadFailed = parameters.OnDocumentUploadFailed;
      }
      // The replication default is applied before RaiseIsReplicateToVessel so that the latter sees
      // the defaulted value.
      SetDefaultReplicateToVessel();
      RegisterMessenger();
      RaiseIsReplicateToVessel();

      if (entity != null && !string.IsNullOrWhiteSpace(entity.DatId))
        _isTransferToOfficeEnabled = (_isTransferToOfficeEnabled || (parameters != null && (parameters.TransferToOfficeStatus == 1 || parameters.TransferToOfficeStatus == 2))) ? !RequiredToSync : false;

      RaisePropertyChanged(()=> IsTransferToOfficeEnabled);
      // The PropertyChanged handler is attached last, so the property sets made during
      // construction do not trigger RaiseCommandChanges through it.
      ParentId = parentId;
      PropertyChanged += DocumentDetail_PropertyChanged;
    }

    /// <summary>
    /// Chains to the context-only constructor, which creates an empty DocumentDetail and runs
    /// OnInitialised before this body fills it from the file name.
    /// </summary>
    public DocumentDetailViewModel(INavigationContext navigationContext, AttachmentParameters parameters, string fileName, string parentId, bool isStartMarkingDirty = false) : this(navigationContext, isStartMarkingDirty)
    {
      CreatedOn = DateTime.Now;
      _fileName = fileName;
      // For "report.pdf" this gives "report", which also becomes the default Title.
      _shortFilename = Path.GetFileNameWithoutExtension(fileName);
      Title = _shortFilename;
      FilePath = fileName;
      // Mandatory by default. When parameters are given, it stays mandatory only if they carry no
      // DctId to preselect the type.
      IsCategoryMandatory = true;

      if (parameters != null)
      {
        VesId = parameters.VesselId;
        SourceId = parameters.SourceId;
        // SsmId stores the key value of the document sub-module enum from the parameters.
        SsmId = parameters.DocumentSubModule.GetKeyValue();
        DctId = parameters.DctId;
        _category = parameters.Category;
        IsCategoryMandatory = string.IsNullOrWhiteSpace(parameters.DctId);
        _isFinalSave = parameters.IsFinalSave;
        _moduleName = parameters.ModuleName;
        _viewAttachmentSecurityId = parameters.ViewAttachmentSecurityId;
        // isEdit is false, so on vessel view status 1, 2 or 3 also decides RequiredToSync for this
        // new record.
        SetVesselProfile(parameters.TransferToOfficeStatus, false);
        _editAttachmentSecurityId = parameters.EditAttachmentSecurityId;
        _canEditFunc = parameters.CanEditFunc;
        _parameters = parameters;
        _isAuditLog = parameters.IsAuditLog;
        _maxAttachmentSizeInKb = parameters.MaxAttachmentSizeInKb;
        _cloudEntityExtensionDetails = parameters.CloudEntityExtensionDetails;
        // A new record has a blank ThbId, so this path reads the thumbnail from the local file
        // through _fileName, which was assigned above.
        if (_parameters.GetThumbnailData)
        {
          _thumbnail = new BaseImageViewModel(NavigationContext, !string.IsNullOrWhiteSpace(ThbId) ? GetThumbnail() : LoadThumbnail());
        }
        OnDocumentUploadFailed = parameters.OnDocumentUploadFailed;
      }
      SetDefaultReplicateToVessel();
      RegisterMessenger();
      RaiseIsReplicateToVessel();

      ParentId = parentId;
      PropertyChanged += DocumentDetail_PropertyChanged;
    }

    /// <summary>
    /// Builds a new web-link record with no file behind it.
    /// </summary>
    public DocumentDetailViewModel(INavigationContext navigationContext, AttachmentParameters parameters, string parentId, bool isStartMarkingDirty) : this(navigationContext, isStartMarkingDirty)
    {
      CreatedOn = DateTime.Now;
      // DocumentType is set before the raise because IsWebAddressEditable is computed from it.
      DocumentType = Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress));
      RaisePropertyChanged(() => IsWebAddressEditable);
      IsCategoryMandatory = true;
      // Links start with transfer disabled. This constructor never calls SetVesselProfile and
      // forces RequiredToSync false when parameters are present.
      _isTransferToOfficeEnabled = false;

      if (parameters != null)
      {
        VesId = parameters.VesselId;
        SourceId = parameters.SourceId;
        SsmId = parameters.DocumentSubModule.GetKeyValue();
        DctId = parameters.DctId;
        _category = parameters.Category;
        IsCategoryMandatory = string.IsNullOrWhiteSpace(parameters.DctId);
        _isFinalSave = parameters.IsFinalSave;
        _moduleName = parameters.ModuleName;
        _viewAttachmentSecurityId = parameters.ViewAttachmentSecurityId;
        RequiredToSync = false;
        _editAttachmentSecurityId = parameters.EditAttachmentSecurityId;
        _canEditFunc = parameters.CanEditFunc;
        _parameters = parameters;
        _maxAttachmentSizeInKb = parameters.MaxAttachmentSizeInKb;
        _cloudEntityExtensionDetails = parameters.CloudEntityExtensionDetails;
        OnDocumentUploadFailed = parameters.OnDocumentUploadFailed;
      }
      SetDefaultReplicateToVessel();
      RegisterMessenger();
      RaiseIsReplicateToVessel();
      RaisePropertyChanged(()=> IsTransferToOfficeEnabled);
      ParentId = parentId;
      PropertyChanged += DocumentDetail_PropertyChanged;
    }
    #endregion

    #region Methods
    private void OnInitialised()
    {
      // ID must be in a Guid string format, or the Guid constructor throws FormatException.
      UniqueIdentifier = new Guid(ID);
      _maxAttachmentSizeDefault = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;

      // The command getters create their commands on first read, so this call also instantiates
      // them.
      RaiseCommandChanges();

      if (FileAttributeDetails != null)
      {
        // Example: title "Scope" with page 0 gives true; the same title with page 4, or a blank
        // title, gives false.
        IsBookmarkedTitle = !string.IsNullOrWhiteSpace(FileAttributeDetails.BookmarkedTitle) && FileAttributeDetails.BookmarkedPageNumber == 0;
      }

      SetDocumentFileType();
    }
    #endregion

    #region Public Method

    public void SetDocumentFileType()
    {
      if (DocumentType.HasValue)
      {
        // A DocumentType other than the web-address key leaves DocumentFileType unchanged.
        if (DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
        {
          DocumentFileType = ".url";
        }
      }
      else
      {
        // A saved record (DatId set) takes the extension of CloudFileName, and an unsaved one
        // takes it from FilePath. For example, "plan.docx" gives ".docx". If the relevant name is
        // blank, nothing changes.
        if (!string.IsNullOrWhiteSpace(DatId) && !string.IsNullOrWhiteSpace(CloudFileName))
        {
          DocumentFileType = Path.GetExtension(CloudFileName);
        }
        else if (string.IsNullOrWhiteSpace(DatId) && !string.IsNullOrWhiteSpace(FilePath))
        {
          DocumentFileType = Path.GetExtension(FilePath);
        }
      }
    }
    #endregion

    #region Overriden Methods
    /// <summary>
    /// Raise all the command changes
    /// </summary>
    protected override void RaiseCommandChanges()
    {
      // Each command getter creates its command on first read, so these checks pass and every call
      // here refreshes the view, request and both bookmark commands.
      if (ViewFileCommand != null)
      {
        ViewFileCommand.RaiseCanExecuteChanged();
      }

      if (RequestDocumentCommand != null)
      {
        RequestDocumentCommand.RaiseCanExecuteChanged();
      }

      if(UpdateBookmarkCommand != null)
      {
        UpdateBookmarkCommand.RaiseCanExecuteChanged();
      }

      if (RemoveBookmarkCommand != null)
      {
        RemoveBookmarkCommand.RaiseCanExecuteChanged();
      }

      base.RaiseCommandChanges();
    }

    protected override async Task<UpdateResponse<DocumentDetail>> ExecuteSave(DocumentDetail entity, CancellationToken token)
    {
      // A final save persists and uploads immediately. A non-final save only flags the item as
      // added for a parent that saves later.
      if (_isFinalSave)
      {
        UpdateResponse<DocumentDetail> document = null;
        // refetchAfterSave asks for the stored copy back; its DatId becomes the upload target and
        // the view model's DatId.
        var request = new SaveDocumentRequest()
        {
          saveObject = new List<DocumentDetail>()
          {
            entity
          },
          isAuditLog = _isAuditLog,
          refetchAfterSave = true
        };
        var savedDocuments = await VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request,token);
        if (savedDocuments != null && savedDocuments.Result != null && savedDocuments.Result.Any())
        {
          DocumentDetail savedDocument = savedDocuments.Result.FirstOrDefault();
          // A blank EttId means the record has no cloud file yet, so a local file must be
          // uploaded. A record that already has one skips straight to success.
          if (string.IsNullOrWhiteSpace(entity.EttId))
          {
            // The existence check uses FileName while the upload reads FilePath. The file-based
            // constructor assigns both from the same argument.
            if (File.Exists(FileName))
            {
              CreateProgess();
              CloudEntityExtensionDetail extDetail = null;
              // The extension is matched case-insensitively, so "scan.PDF" matches an entry for
              // ".pdf". The first match is used, and extDetail stays null when nothing matches.
              if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FilePath).Extension.ToLower()))
              {
                extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FilePath).Extension.ToLower());
              }
              var fileName = Path.GetFileName(FilePath);
              var cloudFileRequest = new CloudFileRequestNew()
              {
                VesselId = VesId,
                EtxId = _parameters.EtxId,
                FriendlyFileName = fileName,
                Labels = FileLabels
              };
              // The cloud upload receives the DatId of the saved record together with the local
              // path, Title and RequiredToSync.
              var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(cloudFileRequest, savedDocument.DatId, FilePath, Title, RequiredToSync, extDetail, token);

              // A null RecordsAffected counts as 0 and takes the failure branch, which shows the
              // "Could not save document." alert.
              if (savedDocuments.RecordsAffected.GetValueOrDefault() > 0)
              {
                document = new UpdateResponse<DocumentDetail>();
                document.Result = savedDocument;
                DatId = savedDocument.DatId;

                // A null document returned from here signals to the caller that the save did not
                // complete, even though the record itself may already exist.
                if (response != null && response.OperationSuccess)
                {
                  UploadState = UploadStates.Uploaded;
                }
                else if (response != null)
                {
                  UploadState = UploadStates.Uploadfailed;
                  // The failure callback receives the identifier reported by the upload response
                  // so the caller can tell which upload failed.
                  OnDocumentUploadFailed?.Invoke(this, response.Identifier);
                  document = null;
                }
                else
                {
                  UploadState = UploadStates.Uploadfailed;
                  document = null;
                }
              }
              else
              {
                UploadState = UploadStates.Uploadfailed;
                document = null;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
              }
              CleanupProgess();
            }
            else
            {
              UploadState = UploadStates.Uploadfailed;
              document = null;
              VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add document. File does not exist.");
            }
          }
          else
          {
            // A record that is already in the cloud needs no upload, so the saved copy is accepted
            // as uploaded.
            document = new UpdateResponse<DocumentDetail>();
            document.Result = savedDocument;
            UploadState = UploadStates.Uploaded;
          }
          // The record is marked clean whenever the save returned records, including the
          // upload-failure cases above.
          ClearIsDirty();
        }
        // Both refresh messages go out after every final save attempt. The attachment token is
        // suffixed with ParentId, so only listeners registered for that parent react.
        Messenger.Default.Send(new EntityChangedMessage<DocumentDetailViewModel>(this, ChangeTypes.Create, NavigationContext != null ? NavigationContext.ID : String.Empty), "RefreshAttachments" + ParentId);
        Messenger.Default.Send(true, "RefreshOrderLine");
        return document;
      }
      else
      {
        // The guard sends "AddDocument" at most once per instance, however many times save is run.
        if (_uploadState != UploadStates.Uploaded)
        {
          IsDocumentUploaded = true;
          _uploadState = UploadStates.Uploaded;
          RaisePropertyChanged(() => UploadState);
          Messenger.Default.Send(new EntityChangedMessage<DocumentDetailViewModel>(this, ChangeTypes.Create, NavigationContext != null ? NavigationContext.ID : String.Empty), "AddDocument" + ParentId);
        }
      }
      // Non-final saves always return null, because nothing has been persisted yet.
      return null;
    }

    public override bool CanDelete()
    {
      // && binds before ||. Delete is allowed by the base check plus either both the module name
      // and delete key being blank, or the module service granting that key. If only one of the
      // two is blank, GetSecurityKey is still queried.
      return base.CanDelete() && (string.IsNullOrWhiteSpace(_moduleName) && string.IsNullOrWhiteSpace(_deleteAttachmentSecurityId) || VMService.ModuleService.GetSecurityKey(_moduleName, _deleteAttachmentSecurityId).Permission);
    }

    protected override async Task<UpdateResponse<DocumentDetail>> ExecuteDelete(DocumentDetail entity, CancellationToken cancelToken)
    {
      UpdateResponse<DocumentDetail> result = null;
      if (_isFinalSave)
      {
        var cloudRequest = new CloudDocumentSearchRequest()
        {
          MatchedIdentifiers = new List<string>()
          {
            DatId
          },
          DocumentCategories = new List<DocumentCategory>()
          {
            _category
          }
        };

        DocumentDetail savedDocument = null;
        // The delete is a soft delete: IsDeleted is set through its setter, which marks the record
        // dirty, and the same save request that ExecuteSave uses persists it.
        IsDeleted = true;
        var request = new SaveDocumentRequest()
        {
          saveObject = new List<DocumentDetail>()
          {
            entity
          },
          isAuditLog = _isAuditLog,
          refetchAfterSave = true
        };
        var savedDocuments = await VMService.DataService.SSMarineDocumentAPI.SaveDocumentDetails(request, cancelToken);
        if (savedDocuments != null && savedDocuments.Result != null && savedDocuments.Result.Any())
        {
          savedDocument = savedDocuments.Result.FirstOrDefault();
        }
        if (savedDocuments == null || savedDocuments.RecordsAffected <= 0)
        {
          VMService.DialogService.Alert("Could not delete document.");
        }
        else
        {
          // Non-link documents also have their cloud file deleted by EttId. Links have no cloud
          // file, so only the saved record is returned for them.
          if (savedDocument != null && savedDocument.DocumentType != Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
          {
            var isSuccess = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(EttId, cancelToken);
            result = new UpdateResponse<DocumentDetail>();
            result.Result = savedDocument;
          }
          else if (savedDocument != null && savedDocument.DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
          {
            result = new UpdateResponse<DocumentDetail>();
            result.Result = savedDocument;
          }
        }
        // A non-final delete sends nothing and returns null.
        Messenger.Default.Send(true, "RefreshOrderLine");
      }
      return result;
    }
    protected override string GetSuccessCreateMessage(DocumentDetail entity)
    {
      // The wording depends on two things: whether the record was persisted (final save) or only
      // added, and whether it is a link.
      if (_isFinalSave)
        return IsWebAddressEditable ? "Success! This link has been saved." : "Success! This document has been saved.";
      return IsWebAddressEditable ? "Link added." : "Document added.";
    }

    protected override string GetSuccessSaveMessage(DocumentDetail entity)
    {
      if (_isFinalSave)
        return IsWebAddressEditable ? "Success! This link has been saved." : "Success! This document has been saved.";
      return IsWebAddressEditable ? "Link added." : "Document added.";
    }
    #endregion
    #region Private Methods

    private void RegisterMessenger()
    {
      // The token is unique per instance. NavigateToBookmarkDialog passes this same ID as
      // ParentId, so bookmark updates reach only this view model.
      Messenger.Default.Register<DocManFileMarkDetails>(this, ID + "BookmarkPdfDocument", OnPdfBookmarkUpdated);
    }
    private bool HasReplicateToVesselCheckBox()
    {
      // The replication checkbox logic applies only when the parameters ask for the
      // applicable-to-office option.
      return _parameters != null && _parameters.ShowApplicableToOffice;
    }

    /// <summary>
    /// set default "Show Applicable to Vessel" checkbox values
    /// </summary>
    private void SetDefaultReplicateToVessel()
    {
      if (HasReplicateToVesselCheckBox() && Entity != null && (!Entity.ReplicateToVessel.HasValue || !Entity.ReplicateToVessel.Value))
      {
        // Writing to Entity directly skips the AddConditionalIsDirty call that the
        // ReplicateToVessel setter would make. A null or false value becomes IsVesselView.
        Entity.ReplicateToVessel = IsVesselView;
        RaisePropertyChanged(()=> ReplicateToVessel);
      }
    }

    /// <summary>
    /// Updates "Show Applicable to Vessel" replicate property.
    /// </summary>
    private void OnIsReplicateToVesselChanged()
    {
      if (HasReplicateToVesselCheckBox())
      {
        // This goes through the public setter, so the record is marked dirty when the value
        // changes.
        ReplicateToVessel = _isReplicateToVessel;
      }
    }

    /// <summary>
    /// Raises "Show Applicable to Vessel" replicate property
    /// </summary>
    private void RaiseIsReplicateToVessel()
    {
      if (HasReplicateToVesselCheckBox() && ReplicateToVessel.HasValue && ReplicateToVessel.Value)
      {
        // Only a true value is copied into the local flag. A false or null ReplicateToVessel
        // leaves it as it was.
        _isReplicateToVessel = true;
        RaisePropertyChanged(()=> IsReplicateToVesssel);
      }
    }
    private async void RequestDocument()
    {
      // async void is used because RelayCommand takes a plain Action.
      await GenerateRequestForDocument();
    }

    private async Task GenerateRequestForDocument()
    {
      if (CanUserRequestDocument())
      {
        // The response is pre-created, so with a blank EttId, or after a cancellation, its empty
        // ValidationMessage is alerted instead of the failure text.
        var response = new ReplicationNewReqResponse();

        if (!string.IsNullOrWhiteSpace(EttId))
        {
          AddIsBusy();
          var requestDetails = new ReplicationDocumentRequest();
          requestDetails.DocPrimaryKey = EttId;
          requestDetails.VesselId = VesId;

          // Any in-flight operation's token is released before a new one is created for this
          // request.
          ReleaseCurrentCancelationToken();
          var cancelToken = CreateCurrentCancelationToken();
          try
          {
            var _user = await VMService.UserSessionData.GetCurrentUser();
            // An empty user id is sent when no current user is available.
            requestDetails.UserId = _user != null ? _user.UserId : "";

            response = await VMService.DataService.ReplicationCoreAPI.GenerateNewDocumentRequest(requestDetails, cancelToken);
          }
          catch (OperationCanceledException) { }
          catch (Exception)
          {
            response = null;
          }
        }

        if (response != null)
        {
          VMService.DialogService.Alert(response.ValidationMessage);
        }
        else
        {
          // Any exception other than cancellation sets response to null, which leads to this
          // generic alert.
          VMService.DialogService.Alert("Unable to generate document request.");
        }
        // RemoveIsBusy runs on every path through this method.
        RemoveIsBusy();
      }
    }
    private void SetVesselProfile(int? vesselProfileStatus,bool isEdit)
    {
      // On vessel view, status 1 disables transfer and a new record is synced; status 2 enables
      // transfer and is not synced; status 3 disables transfer and is not synced. A null or other
      // status leaves both settings unchanged.
      if (IsVesselView)
      {
        if(vesselProfileStatus.HasValue)
        {
          if(vesselProfileStatus == 1)
          {
            _isTransferToOfficeEnabled = false;
            if (!isEdit)
              RequiredToSync = true;
          }
          else if(vesselProfileStatus == 2)
          {
            _isTransferToOfficeEnabled = true ;
            if (!isEdit)
              RequiredToSync = false;
          }
          else if (vesselProfileStatus == 3)
          {
            _isTransferToOfficeEnabled = false;
            if (!isEdit)
              RequiredToSync = false;
          }
        }
      }
      else
      {
        // On office view, a new record is always synced with transfer disabled, while an edited
        // one keeps its current settings.
        if (!isEdit)
        {
          _isTransferToOfficeEnabled = false;
          RequiredToSync = true;
        }
      }
      RaisePropertyChanged(()=> IsTransferToOfficeEnabled);
    }
    private async Task<object> GetThumbnail()
    {
      // Any pending thumbnail or other operation on this instance's current token is released
      // before the download starts.
      ReleaseCurrentCancelationToken();
      var token = CreateCurrentCancelationToken();
      ThumbnailDownloadResponse response = null;
      if (!string.IsNullOrWhiteSpace(ThbId))
      {
        response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(new ThumbnailDownloadRequestNew()
        {
          ThumbnailId = ThbId
        }, token);
      }

      ImageSource bitmap;
      if (response != null && response.DocumentBytes != null)
      {
        // The downloaded bytes are wrapped in a MemoryStream that the helper turns into an image
        // and disposes.
        bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
      }
      else
      {
        // A missing id or an empty download falls back to the bundled "no image" resource.
        bitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
      }
      return bitmap;
    }
    public void AddValidationRules()
    {
      // The key check stops repeated calls from registering a second Title rule.
      if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => Title)))
      {
        AddPropertyValidation(() => Title, () =>
        {
          return string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null;
        });
      }
      // The type rule exists only while IsCategoryMandatory is true when this runs; clearing the
      // flag later does not remove it.
      if (IsCategoryMandatory)
      {
        if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => DctId)))
        {

          AddPropertyValidation(() => DctId, () =>
          {
            return string.IsNullOrWhiteSpace(DctId) ? "Type is mandatory." : null;
          });
        }
      }

      // The WebAddress rule is added without a key check, and its lambda re-reads DocumentType, so
      // it passes once the record is no longer a link.
      if (DocumentType.HasValue && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
      {
        AddPropertyValidation(() => WebAddress, () =>
        {
          return DocumentType.HasValue && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)) && string.IsNullOrWhiteSpace(WebAddress) ? "Web address is mandatory." : null;
        });
      }
    }

    /// <summary>
    /// Edit validation registers every rule at most once. Each lambda tests DocumentType when it is
    /// evaluated, so the WebAddress and DmfId rules pass for the other document types.
    /// </summary>
    public void AddEditDocumentValidationRules()
    {
      if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => Title)))
      {
        AddPropertyValidation(() => Title, () =>
        {
          return string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null;
        });
      }
      if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => WebAddress)))
      {
        AddPropertyValidation(() => WebAddress, () =>
        {
          return DocumentType.HasValue && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)) && string.IsNullOrWhiteSpace(WebAddress) ? "Web address is mandatory." : null;
        });
      }

      if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => DmfId)))
      {
        AddPropertyValidation(() => DmfId, () =>
        {
          return DocumentType.HasValue && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.DocumentManagerItem)) && string.IsNullOrWhiteSpace(DmfId) ? "Document Manager File not linked." : null;
        });
      }
    }
    private async Task<object> LoadThumbnail()
    {
      // Returns null when there is no local file name, as on the entity constructor path.
      if (!string.IsNullOrWhiteSpace(FileName))
      {
        return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
      }
      return null;
    }
    private bool CanUserRequestDocument()
    {
      return CanRequestDocument;
    }

    private void DocumentDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // These are the inputs read by CanViewFile and CanUserRequestDocument, so a change to any of
      // them refreshes command availability.
      if (e.PropertyName == nameof(FileName) || e.PropertyName == nameof(EttId) || e.PropertyName == nameof(CloudDocumentStatus)
        || e.PropertyName == nameof(DocumentType) || e.PropertyName == nameof(WebAddress) || e.PropertyName == nameof(DmfId)
        || e.PropertyName == nameof(CanRequestDocument))
      {
        RaiseCommandChanges();
      }
    }

    public bool CanViewFile()
    {
      // Requires the view permission, or a blank module and key, and at least one viewable source:
      // a cloud file that is uploaded or being edited, a local FileName, a link with an address or
      // DmfId, or a Document Manager item with DmfId. All of this is refused while
      // CanRequestDocument is true.
      return (string.IsNullOrWhiteSpace(_moduleName) && string.IsNullOrWhiteSpace(_viewAttachmentSecurityId) || VMService.ModuleService.GetSecurityKey(_moduleName, _viewAttachmentSecurityId).Permission)
        && (((!string.IsNullOrWhiteSpace(EttId) 
        && (CloudDocumentStatus == CloudUploadStatus.Uploaded || 
        CloudDocumentStatus == CloudUploadStatus.EditInProgress)) ||
        !string.IsNullOrWhiteSpace(FileName) ||
        (DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)) && 
        (!string.IsNullOrWhiteSpace(WebAddress) || !string.IsNullOrWhiteSpace(DmfId))) 
        || DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.DocumentManagerItem)) && !string.IsNullOrWhiteSpace(DmfId)) && !CanRequestDocument);
    }
    public void ViewFile()
    {
      // Links open their address, or their Document Manager URL when only DmfId is set. Document
      // Manager items open through the opener, and all other types go through ViewDocument.
      if (DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
      {
        if (!string.IsNullOrWhiteSpace(WebAddress))
        {
          var addLink = WebAddress;

          if (!addLink.StartsWith("http") && !addLink.StartsWith("\\"))
          {
            addLink = "http://" + addLink;
          }

          // The task is discarded, so the click handler returns without waiting for the process to
          // start.
          _ = StartProcessInBackground(addLink);
        }
        else if (!string.IsNullOrWhiteSpace(DmfId))
        {
          _ = ViewDocumentManagerURLAsync();
        }
      }
      else if (DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.DocumentManagerItem)))
      {
        _ = ViewDocumentManagerFileAsync();
      }
      else
      {
        _ = ViewDocument();
      }
    }

    private async Task ViewDocumentManagerFileAsync()
    {
      // SetDmfId rebuilds the opener each time, so it always carries the current DmfId and
      // bookmark.
      SetDmfId();

      if (_documentManagerOpener != null)
      {
        await _documentManagerOpener.ViewDocumentManagerFileAsync(true);
      }
   
    }

    private async Task ViewDocumentManagerURLAsync()
    {
      SetDmfId();
      if (_documentManagerOpener != null)
      {
        await _documentManagerOpener.ViewDocumentManagerURLAsync();
      }

    }

    private void SetDmfId()
    {
      InitialiseDocumentManagerOpener();

      if (_documentManagerOpener != null)
      {
        _documentManagerOpener.DmfId = DmfId;
        // ShowPublishedVersion is set so the opener works with the published version of the file.
        _documentManagerOpener.ShowPublishedVersion = true;
      }
    }

    /// <summary>
    /// Initialise the Document Manager opener
    /// </summary>
    private void InitialiseDocumentManagerOpener()
    {
      // The bookmark is copied into a new DocManFileMarkDetails, so the opener does not share the
      // instance held by this record.
      _documentManagerOpener = new DocumentFileOpener(NavigationContext, new DocumentManagerFileCommentRequest() 
      { 
        DmfId = DmfId,
        FileAttributeDetails = FileAttributeDetails == null ? null : new DocManFileMarkDetails() { BookmarkedPageNumber = FileAttributeDetails.BookmarkedPageNumber, BookmarkedTitle = FileAttributeDetails.BookmarkedTitle},
      });
    }

    private bool CanExecuteLink()
    {
      // Only link records with either a web address or a DmfId qualify.
      return DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress))
        && (!string.IsNullOrWhiteSpace(WebAddress) || !string.IsNullOrWhiteSpace(DmfId));
    }

    /// <summary>
    /// Executes open link if valid else opens the Document Manager File.
    /// </summary>
    private void ExecuteLink()
    {
      // The guard is rechecked here because ViewDocument calls this method directly, not through
      // the command.
      if (CanExecuteLink())
      {
        if (!string.IsNullOrWhiteSpace(WebAddress))
        {
          var addLink = WebAddress;

          if (!addLink.StartsWith("http") && !addLink.StartsWith("\\"))
          {
            addLink = "http://" + addLink;
          }
          _ = StartProcessInBackground(addLink);

        }
        else if (!string.IsNullOrEmpty(DmfId))
        {
          _ = ViewDocumentManagerURLAsync();
        }
      }
    }

    private Task<Process> StartProcessInBackground(string weblink)
    {
      // Process.Start runs on a thread-pool task so that shell start-up does not block the UI
      // thread.
      return Task<Process>.Factory.StartNew(() =>
      {
        Process process = null;
        try
        {
          // Starting a URL or path depends on the shell's association. A Win32Exception is
          // swallowed, and the task then yields a null process.
          process = Process.Start(weblink);
        }
        catch (Win32Exception)
        {
          //do nothing. This is a silent error for exceptions that may be thrown
        }
        return process;
      });
    }
    #endregion

    #region Anchorable Methods
    private bool CanEditLink()
    {
      // && binds before ||. Editing requires the edit permission (or a blank module and key) and
      // approval from the optional predicate.
      return (string.IsNullOrWhiteSpace(_moduleName) && string.IsNullOrWhiteSpace(_editAttachmentSecurityId) || VMService.ModuleService.GetSecurityKey(_moduleName, _editAttachmentSecurityId).Permission)
        && (_canEditFunc == null || _canEditFunc(this));
    }

    private void EditLink()
    {
      if (_parameters != null && Entity != null && DocumentType == Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentTypes.WebAddress)))
      {
        // The open popup is closed before navigating to the add-link view with this record's ids
        // and entity.
        IsOpen = false;
        VMService.ModuleNavigationService.Common.NavigateAddLink(NavigationContext, _parameters, ParentId, DatId, ID, Entity);
      }
    }
    #endregion Anchorable Methods
    public async Task ViewDocument()
    {
      // The guard is rechecked because ViewFile calls this method directly as well as through the
      // command.
      if (CanViewFile())
      {
        if (!IsWebAddressEditable)
        {
          string documentPath = null;

          if (!string.IsNullOrWhiteSpace(EttId))
          {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            CreateProgess();
            try
            {

              // A cloud file is downloaded to a local path before opening. A cancellation leaves
              // documentPath null, so nothing opens and no alert is shown.
              documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
              {
                EttId = EttId,
                EtxId = EtxId
              }, null, cancelToken);
            }
            catch (OperationCanceledException) { }
          }
          else if (!string.IsNullOrWhiteSpace(FileName))
          {
            // A file that has not been uploaded yet is opened straight from its local path.
            documentPath = FileName;
          }
          if (!string.IsNullOrWhiteSpace(documentPath))
          {
            if (File.Exists(documentPath))
            {
              // Opens the file with the application associated with its extension.
              Process.Start(documentPath);
            }
            else
            {
              VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
            }
          }
          // Progress and busy state are released whether or not anything opened.
          CleanupProgess();
          RemoveIsBusy();
        }
        else
        {
          // Link records prefer the Document Manager URL and fall back to the web address.
          if (!string.IsNullOrWhiteSpace(DmfId))
          {
            _ = ViewDocumentManagerURLAsync();
          }
          else
          {
            ExecuteLink();
          }
        }
      }
    }
    #region Public Methods
    public static FileDialogParameters GetDialogParameters(string fileFilters)
    {
      var parameters = new FileDialogParameters(true)
      {
        Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.ppt;*.pptx",
        Title = "Open",
        Multiselect = true,
      };

      // There are two parts per filter pair. "PDF|*.pdf|All|*.*" has 4 parts, so the index is 2;
      // the default filter has 26 parts, so it is 13. With one-based indexing, as in the standard
      // Windows file dialog, this selects the last pair.
      parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
      return parameters;
    }

    public static bool CanUploadFiles(string[] files, string fileFilters, double defaultMaxFileSize)
    {
      // Builds the same filter as the picker uses, so dropped or passed files are checked against
      // it.
      var dlgParameters = GetDialogParameters(fileFilters);
      dlgParameters.FileNames = files;

      bool isSucess = true;
      string msg = "";
      foreach (var file in files)
      {
        dlgParameters.FileName = file;

        // An extension failure is recorded, but the size checks still run, so one file can add
        // several messages.
        if (!dlgParameters.ValidateSelectedFileForExtension())
        {
          msg += string.Format("Sorry! File {0} is not an acceptable type.", file);
          isSucess = false;
        }

        // Bytes are converted to megabytes; 3,145,728 bytes gives 3.0.
        var fileSize = new FileInfo(file).Length / (1024 * 1024.0);

        // The shared kilobyte limit wins over the default. For example, 3000 KB gives 3000/1024 =
        // 2.929..., rounded to 2.93 MB.
        var MaxSize = _maxAttachmentSizeInKb != null ? Math.Round(_maxAttachmentSizeInKb.Value / (double) 1024, 2) : defaultMaxFileSize;

        if (fileSize > MaxSize)
        {
          msg += string.Format("Sorry! Size of file {0} is greater than {1} MB.", file, MaxSize) + Environment.NewLine;
          isSucess = false;
        }
        else if (fileSize <= 0)
        {
          msg += string.Format("Sorry! Size of file {0} is 0 bytes.", file) + Environment.NewLine;
          isSucess = false;
        }
      }

      if (!isSucess)
      {
        // All problems are reported together in one warning, and the method returns false if any
        // file failed.
        ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, msg.Trim());
      }
      return isSucess;
    }
    #endregion

    #region ProgressBar

    private void CreateProgess()
    {
      // Creation is skipped when a progress indicator already exists, so repeated calls reuse it.
      if (Progress == null)
      {
        Progress = new ProgressIndicator();
        Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
      }
    }

    private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
    {
      // Completion unhooks the indicator and drops it, which is the same path as explicit cleanup.
      CleanupProgess();
    }

    private void CleanupProgess()
    {
      if (Progress != null)
      {
        // The handler is detached before the reference is dropped, so a finished indicator cannot
        // call back into this instance.
        Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
        Progress = null;
      }
    }

    private bool CanUpdateBookmark()
    {
      // Requires the published file details to be loaded, the file type to be ".pdf", and the
      // fixed bookmark security key to be granted.
      return _fileDetails != null && _fileDetails.FileType == ".pdf" && VMService.ModuleService.GetSecurityKey(null, "1F24CC2D-E830-424D-B3C5-7C35E262CB1E").Permission;
    }
    private async void UpdateBookmark()
    {
      // async void is used because RelayCommand takes a plain Action.
      await NavigateToBookmarkDialog();
    }

    private async Task NavigateToBookmarkDialog()
    {
      if (_fileDetails != null)
      {
        // ParentId carries this instance's ID, which is the prefix of the messenger token
        // registered in RegisterMessenger, so the dialog's update can be routed back here.
        var param = new DocumentManagerParameter()
        {
          EttId = _fileDetails.EttId,
          DmcId = _fileDetails.DmcId,
          DMFId = DmfId,
          FileName = Title,
          FileVersionNumber = _fileDetails.VersionNumber,
          IsBookmarkEditable = true,
          IsPageNoEditable = true,
          FileType= _fileDetails.FileType,
          FileAttributeDetails = FileAttributeDetails == null ? new DocManFileMarkDetails() : new DocManFileMarkDetails()
          {
            BookmarkedPageNumber = FileAttributeDetails.BookmarkedPageNumber,
            BookmarkedTitle = FileAttributeDetails.BookmarkedTitle,
          },
          ParentId =  ID
        };
        VMService.ModuleNavigationService.DocumentManager.NavigateToBookmarkPdfDocumentDialog(NavigationContext, param);
      }
    }
    private async Task GetLastPublishedFileVersionDetails()
    {
      // The fetch runs at most once per instance. Later calls return early once details are
      // cached.
      if(_fileDetails != null)
      {
        return;
      }
      AddIsBusy();
      DocumentManagerFileCommentRequest response = null;
      try
      {
        // A cancellation leaves response null, and busy state is released in finally either way.
        response = await VMService.DataService.DocumentManagerAPI.GetLastPublishedFileVersionDetails(DmfId, GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
        //do nothing
      }
      finally
      {
        RemoveIsBusy();
      }

      if(response != null)
      {
        // A null response leaves the cache empty, so the next run fetches again.
        _fileDetails= response;
      }
      // The bookmark commands depend on _fileDetails, so their CanExecute is refreshed after every
      // fetch.
      RaiseCommandChanges();
    }
    /// <summary>
    /// Recieve updated pdf bookmark details
    /// </summary>
    /// <param name="bookmarkedDetails">
    /// bookmarked details that holds the bookmark title and bookmark page number.
    /// </param>
    private void OnPdfBookmarkUpdated(DocManFileMarkDetails bookmarkedDetails)
    {
      if (bookmarkedDetails != null)
      {
        // The received values are copied into a new instance, which goes through the setter and
        // marks the record dirty.
        FileAttributeDetails = new DocManFileMarkDetails() 
        { 
          BookmarkedPageNumber = bookmarkedDetails.BookmarkedPageNumber,
          BookmarkedTitle = bookmarkedDetails.BookmarkedTitle,
        };
        // Uses the same title-and-page rule as OnInitialised, so page 0 with a title counts as a
        // title bookmark.
        IsBookmarkedTitle = !string.IsNullOrWhiteSpace(bookmarkedDetails.BookmarkedTitle) && bookmarkedDetails.BookmarkedPageNumber == 0;
      }
    }
    private void RemoveBookmark()
    {
      // The bookmark callout is closed first. Then the bookmark is cleared, and the flag is set to
      // null rather than false.
      IsBookmarkVCallouOpen = false;
      FileAttributeDetails =  null;
      IsBookmarkedTitle = null;
    }
    private bool CanRemoveBookmark()
    {
      // Requires a loaded PDF and the fixed remove-bookmark security key.
      return _fileDetails!=null && _fileDetails.FileType == ".pdf" && VMService.ModuleService.GetSecurityKey(null, "18E71E8E-8D9D-4756-96A7-B28629340A4B").Permission;
    }

    /// <summary>
    /// Recheck property bindings based on view method call
    /// Isolates possibility for new property bindings to bypass cleanup method
    /// </summary>
    public void RaiseIsWebAddressEditableProperty()
    {
      // Views call this after changing DocumentType, because the property is computed and is
      // otherwise never raised.
      RaisePropertyChanged(()=> IsWebAddressEditable);
    }
    #endregion

    #region Private Property

    private bool CheckIsAudioFileType()
    {
      var fileType = GetFileType();
      if (fileType.HasValue)
      {
        // The audio list is MP3, AAC, WAV, WMA and XWAV; any other type, or none, returns false.
        switch (fileType)
        {
          case FileType.MP3:
          case FileType.AAC:
          case FileType.WAV:
          case FileType.WMA:
          case FileType.XWAV:
            return true;
        }
      }
      return false;
    }

    private bool CheckIsVideoFileType()
    {
      var fileType = GetFileType();
      if (fileType.HasValue)
      {
        switch (fileType)
        {
          // Only MP4 and WEBM count as video.
          case FileType.MP4:
          case FileType.WEBM:
            return true;
        }
      }
      return false;
    }

    private FileType? GetFileType()
    {
      FileType? fileType = null;
      string fileExtType = null;

      // The stored DocumentFileType is used first, then the extension of FilePath, then that of
      // CloudFileName. Both paths are trimmed before their extension is taken.
      if (!string.IsNullOrWhiteSpace(DocumentFileType))
      {
        fileType = EnumsHelper.TryGetEnumById<FileType>(DocumentFileType);
      }
      else if(!string.IsNullOrWhiteSpace(FilePath))
      {
        fileExtType = Path.GetExtension(FilePath.Trim());
        fileType = EnumsHelper.TryGetEnumById<FileType>(fileExtType);
      }
      else if (!string.IsNullOrWhiteSpace(CloudFileName))
      {
        fileExtType = Path.GetExtension(CloudFileName.Trim());
        fileType = EnumsHelper.TryGetEnumById<FileType>(fileExtType);
      }

      return fileType;
    }
    #endregion

    #region Cleanup
    private void CleanupThumbnail()
    {
      // The thumbnail view model is cleaned up before the reference is dropped.
      if (Thumbnail != null)
      {
        Thumbnail.Cleanup();
        _thumbnail = null;
      }
    }
    public override void Cleanup()
    {
      // The opener, cached file details, messenger registration, PropertyChanged handler, upload
      // callback and progress indicator are always released.
      if (_documentManagerOpener != null)
      {
        _documentManagerOpener.Cleanup();
        _documentManagerOpener = null;
      }
      if (_fileDetails != null)
      {
        _fileDetails = null;
      }
      Messenger.Default.Unregister<DocManFileMarkDetails>(this, ID + "BookmarkPdfDocument", OnPdfBookmarkUpdated);

      PropertyChanged -= DocumentDetail_PropertyChanged;
      OnDocumentUploadFailed = null;
      CleanupProgess();
      // An instance already added by a non-final save keeps its commands, parameters, labels and
      // thumbnail and skips base cleanup, because it is still in use after being handed on.
      if (!IsDocumentUploaded)
      {
        _canEditFunc = null;
        _editLinkCommand = null;
        _executeLinkCommand = null;
        _parameters = null;
        _viewFileCommand = null;
        _updateBookmarkCommand= null;
        _removeBookmarkCommand = null;
        _getPublishedFileVersionDetailsCommand = null;
        if (_fileLabels != null)
        {
          _fileLabels.Clear();
          _fileLabels = null;
        }
        CleanupThumbnail();
        base.Cleanup();
      }
    }

    public void CleanupAll()
    {
      // Releases the commands, parameters and thumbnail and runs base cleanup regardless of
      // IsDocumentUploaded, including the request command that Cleanup leaves in place.
      _canEditFunc = null;
      _editLinkCommand = null;
      _executeLinkCommand = null;
      _parameters = null;
      _viewFileCommand = null;
      _requestDocumentCommand = null;
      CleanupThumbnail();
      base.Cleanup();
    }
    #endregion

        public bool IsTransferToOfficeEnabled
        {
            get { return _isTransferToOfficeEnabled; }
            set
            {
                // Unlike the entity-backed properties, these setters store and raise on every set
                // without marking the record dirty.
                _isTransferToOfficeEnabled = value;
                RaisePropertyChanged(() => IsTransferToOfficeEnabled);
            }
        }

        public List<FileUploadLabelRequest> FileLabels
        {
            get { return _fileLabels; }
            set
            {
                _fileLabels = value;
                RaisePropertyChanged(() => FileLabels);
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                // Raising FileName also triggers RaiseCommandChanges through
                // DocumentDetail_PropertyChanged, because view availability depends on it.
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                // Uploaded and Uploadfailed are set by ExecuteSave after a final save.
                _uploadState = value;
                RaisePropertyChanged(() => UploadState);
            }
        }

        public bool IsDocumentUploaded
        {
            get { return _isDocumentUploaded; }
            set
            {
                _isDocumentUploaded = value;
                RaisePropertyChanged(() => IsDocumentUploaded);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public bool IsCategoryMandatory
        {
            get { return _isCategoryMandatory; }
            set
            {
                _isCategoryMandatory = value;
                RaisePropertyChanged(() => IsCategoryMandatory);
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                _isOpen = value;
                RaisePropertyChanged(() => IsOpen);
            }
        }

        public bool? IsBookmarkedTitle
        {
            get { return _isBookmarkedTitle; }
            set
            {
                _isBookmarkedTitle = value;
                RaisePropertyChanged(() => IsBookmarkedTitle);
            }
        }

        public bool IsBookmarkVCallouOpen
        {
            get { return _isBookmarkVCallouOpen; }
            set
            {
                _isBookmarkVCallouOpen = value;
                RaisePropertyChanged(() => IsBookmarkVCallouOpen);
            }
        }

        /// <summary>
        /// Wraps an existing record with no parameters or parent id, so only OnInitialised and the
        /// default replication and messenger setup run.
        /// </summary>
        public DocumentDetailViewModel(DocumentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : this(entity, context, null, null, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// A document over a new, empty record without a navigation context, for derived design-time rows.
        /// </summary>
        public DocumentDetailViewModel()
        {
        }

        /// <summary>
        /// Delegates with dirty marking on.
        /// </summary>
        public DocumentDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public DocumentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocumentDetail(), context, true, isStartMarkingDirty, true)
        {
            // Builds on an empty DocumentDetail. This path only initialises; it registers no
            // messenger token and attaches no PropertyChanged handler.
            OnInitialised();
        }
        public SubModuleCategory SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                _selectedCategory = value;
                RaisePropertyChanged(() => SelectedCategory);
            }
        }

        public bool IsReplicateToVesssel
        {
            get { return Entity != null ? Entity.IsReplicateToVesssel : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed bools by value, so the record is marked
                    // dirty only on a real change.
                    if (!object.Equals(Entity.IsReplicateToVesssel, value))
                    {
                        Entity.IsReplicateToVesssel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsReplicateToVesssel);
                }
            }
        }

        /// <summary>
        /// Points the document at the file it stands for (a local path or a document-store path).
        /// </summary>
        public void SetFileName(string fileName)
        {
            // Goes through the FileName setter, so the change is raised and command availability
            // is re-evaluated.
            FileName = fileName;
        }
  }
}
