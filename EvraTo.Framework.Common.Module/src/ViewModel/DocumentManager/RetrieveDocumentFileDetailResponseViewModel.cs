/*
 * Wraps a document-manager file entry so a view can bind to it, pass edits through to the wrapped
 * entity and open the file. Each entity-backed property reads from Entity and writes back to it,
 * marks the wrapper dirty only on a real change, and always raises a change notification. Every
 * constructor ends in OnInitialised, which derives the URL flag, the criticality colour, the
 * scaled size text and the new-name validation rule from the entity. Nothing in the property
 * setters recomputes those derived values afterwards. Selection changes go to a callback that
 * child wrappers share, and ViewFileCommand opens the file while busy state is signalled to an
 * outer owner.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
	public partial class RetrieveDocumentFileDetailResponseViewModel : BaseEntityWrapper<RetrieveDocumentFileDetailResponse>
	{
		#region Fields
		/// <summary>
		/// Unit reached by SetFileSize while it scales FileSize down; reset to Byte at the start of
		/// each call.
		/// </summary>
		private FileSizeUnits _fileSizeUnit = FileSizeUnits.Byte;
		/// <summary>
		/// Called by the IsSelected setter only when the value actually changes; the file-list
		/// constructor passes the same delegate to every child it builds.
		/// </summary>
		private Action _onSelectionChange;
		/// <summary>
		/// Raised before a file is opened, so an outer owner can show its own busy state; Cleanup
		/// clears it.
		/// </summary>
		public Action OnAddIsBusyCalled;
		/// <summary>
		/// Raised after the open attempt ends, even if it throws; Cleanup clears it.
		/// </summary>
		public Action OnRemoveIsBusyCalled;
		/// <summary>
		/// Written only by SetVlkIdStatusColorCode; keeps its default when the criticality matches
		/// none of the three known keys.
		/// </summary>
		private KPI _vlkIdCriticalityColorCode;
		private string _deletedOnStr;
		/// <summary>
		/// Written directly by SetFileSize, which then raises the change notification itself.
		/// </summary>
		private string _convertedFileSizeDisplay;
		private List<RetrieveDocumentFileDetailResponseViewModel> _fileList;
		private bool _isSelected;
		private string _newFileName;
		private bool _isURL;
		#endregion

		#region Properties

		/// <summary>
		/// Corresponds to DmId field.
		/// </summary>
		public string DmId
		{
			// Returns null while there is no Entity; the other entity-backed getters do the same,
			// or return the type's default value.
			get
			{
				return (this.Entity != null)
					? this.Entity.DmId
					: null;
			}
			// Does nothing while Entity is null. The Changing hook may rewrite value by ref before
			// the comparison. Only a real change is stored, marks the wrapper dirty and runs the
			// Changed hook, but the notification is raised even when the value is equal. All other
			// entity-backed setters follow this pattern.
			set
			{
				if (this.Entity != null)
				{
					OnDmIdChanging(ref value);
					// object.Equals treats two nulls as equal, so setting null over null changes
					// nothing.
					if (!object.Equals(this.Entity.DmId, value))
					{
						this.Entity.DmId = value;
						AddConditionalIsDirty();
						OnDmIdChanged();
					}
					this.RaisePropertyChanged(() => DmId);
				}
			}
		}

		/// <summary>
		/// Corresponds to FolderName field.
		/// </summary>
		public string FolderName
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FolderName
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnFolderNameChanging(ref value);
					if (!object.Equals(this.Entity.FolderName, value))
					{
						this.Entity.FolderName = value;
						AddConditionalIsDirty();
						OnFolderNameChanged();
					}
					this.RaisePropertyChanged(() => FolderName);
				}
			}
		}

		/// <summary>
		/// Corresponds to DmfId field.
		/// </summary>
		public string DmfId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DmfId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDmfIdChanging(ref value);
					if (!object.Equals(this.Entity.DmfId, value))
					{
						this.Entity.DmfId = value;
						AddConditionalIsDirty();
						OnDmfIdChanged();
					}
					this.RaisePropertyChanged(() => DmfId);
				}
			}
		}

		/// <summary>
		/// Corresponds to FileName field.
		/// </summary>
		public string FileName
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FileName
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnFileNameChanging(ref value);
					if (!object.Equals(this.Entity.FileName, value))
					{
						this.Entity.FileName = value;
						AddConditionalIsDirty();
						OnFileNameChanged();
					}
					this.RaisePropertyChanged(() => FileName);
				}
			}
		}

		/// <summary>
		/// Corresponds to PublishedFileStatusId field.
		/// </summary>
		public string PublishedFileStatusId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.PublishedFileStatusId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnPublishedFileStatusIdChanging(ref value);
					if (!object.Equals(this.Entity.PublishedFileStatusId, value))
					{
						this.Entity.PublishedFileStatusId = value;
						AddConditionalIsDirty();
						OnPublishedFileStatusIdChanged();
					}
					this.RaisePropertyChanged(() => PublishedFileStatusId);
				}
			}
		}

		/// <summary>
		/// Corresponds to DraftFileStatusId field.
		/// </summary>
		public string DraftFileStatusId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DraftFileStatusId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDraftFileStatusIdChanging(ref value);
					if (!object.Equals(this.Entity.DraftFileStatusId, value))
					{
						this.Entity.DraftFileStatusId = value;
						AddConditionalIsDirty();
						OnDraftFileStatusIdChanged();
					}
					this.RaisePropertyChanged(() => DraftFileStatusId);
				}
			}
		}

		/// <summary>
		/// Corresponds to FileStatus field.
		/// </summary>
		public string FileStatus
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FileStatus
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnFileStatusChanging(ref value);
					if (!object.Equals(this.Entity.FileStatus, value))
					{
						this.Entity.FileStatus = value;
						AddConditionalIsDirty();
						OnFileStatusChanged();
					}
					this.RaisePropertyChanged(() => FileStatus);
				}
			}
		}

		/// <summary>
		/// Corresponds to FileType field.
		/// </summary>
		public string FileType
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FileType
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnFileTypeChanging(ref value);
					if (!object.Equals(this.Entity.FileType, value))
					{
						this.Entity.FileType = value;
						AddConditionalIsDirty();
						OnFileTypeChanged();
					}
					this.RaisePropertyChanged(() => FileType);
				}
			}
		}

		/// <summary>
		/// Corresponds to VersionNumber field.
		/// </summary>
		public string VersionNumber
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.VersionNumber
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVersionNumberChanging(ref value);
					if (!object.Equals(this.Entity.VersionNumber, value))
					{
						this.Entity.VersionNumber = value;
						AddConditionalIsDirty();
						OnVersionNumberChanged();
					}
					this.RaisePropertyChanged(() => VersionNumber);
				}
			}
		}

		/// <summary>
		/// Corresponds to FileVersion field.
		/// </summary>
		public int FileVersion
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FileVersion
					: default(int);
			}
			set
			{
				if (this.Entity != null)
				{
					OnFileVersionChanging(ref value);
					// Both ints are boxed and compared by value, so setting the same number does
					// not mark the wrapper dirty.
					if (!object.Equals(this.Entity.FileVersion, value))
					{
						this.Entity.FileVersion = value;
						AddConditionalIsDirty();
						OnFileVersionChanged();
					}
					this.RaisePropertyChanged(() => FileVersion);
				}
			}
		}

		/// <summary>
		/// Corresponds to FileSize field.
		/// </summary>
		public decimal FileSize
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FileSize
					: default(decimal);
			}
			set
			{
				if (this.Entity != null)
				{
					OnFileSizeChanging(ref value);
					// A decimal comparison ignores trailing zeros, so 1.0 and 1.00 count as equal
					// and do not mark the wrapper dirty.
					if (!object.Equals(this.Entity.FileSize, value))
					{
						// SetFileSize is not called here, so ConvertedFileSizeDisplay keeps the
						// size it was built from.
						this.Entity.FileSize = value;
						AddConditionalIsDirty();
						OnFileSizeChanged();
					}
					this.RaisePropertyChanged(() => FileSize);
				}
			}
		}

		/// <summary>
		/// Corresponds to VlkIdCriticality field.
		/// </summary>
		public string VlkIdCriticality
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.VlkIdCriticality
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdCriticalityChanging(ref value);
					if (!object.Equals(this.Entity.VlkIdCriticality, value))
					{
						// The colour code is not re-derived here; call SetVlkIdStatusColorCode
						// afterwards to refresh it.
						this.Entity.VlkIdCriticality = value;
						AddConditionalIsDirty();
						OnVlkIdCriticalityChanged();
					}
					this.RaisePropertyChanged(() => VlkIdCriticality);
				}
			}
		}

		/// <summary>
		/// Corresponds to VlkIdCriticalityColorCode field.
		/// </summary> 
		public EvraTo.Framework.Common.Model.KPI VlkIdCriticalityColorCode
		{
			get { return _vlkIdCriticalityColorCode; }
		}

		/// <summary>
		/// Corresponds to CriticalityStatus field.
		/// </summary>
		public string CriticalityStatus
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.CriticalityStatus
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnCriticalityStatusChanging(ref value);
					if (!object.Equals(this.Entity.CriticalityStatus, value))
					{
						this.Entity.CriticalityStatus = value;
						AddConditionalIsDirty();
						OnCriticalityStatusChanged();
					}
					this.RaisePropertyChanged(() => CriticalityStatus);
				}
			}
		}

		/// <summary>
		/// Corresponds to EttId field.
		/// </summary>
		public string EttId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.EttId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnEttIdChanging(ref value);
					if (!object.Equals(this.Entity.EttId, value))
					{
						this.Entity.EttId = value;
						AddConditionalIsDirty();
						OnEttIdChanged();
					}
					this.RaisePropertyChanged(() => EttId);
				}
			}
		}

		/// <summary>
		/// Corresponds to DraftVersionAvailable field.
		/// </summary>
		public bool DraftVersionAvailable
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DraftVersionAvailable
					: default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					OnDraftVersionAvailableChanging(ref value);
					// Both bools are boxed and compared by value before the write.
					if (!object.Equals(this.Entity.DraftVersionAvailable, value))
					{
						this.Entity.DraftVersionAvailable = value;
						AddConditionalIsDirty();
						OnDraftVersionAvailableChanged();
					}
					this.RaisePropertyChanged(() => DraftVersionAvailable);
				}
			}
		}

		/// <summary>
		/// Corresponds to LastDraftEttId field.
		/// </summary>
		public string LastDraftEttId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.LastDraftEttId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnLastDraftEttIdChanging(ref value);
					if (!object.Equals(this.Entity.LastDraftEttId, value))
					{
						this.Entity.LastDraftEttId = value;
						AddConditionalIsDirty();
						OnLastDraftEttIdChanged();
					}
					this.RaisePropertyChanged(() => LastDraftEttId);
				}
			}
		}

		/// <summary>
		/// Corresponds to DeletedOn field.
		/// </summary>
		public DateTime DeletedOn
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DeletedOn
					: default(DateTime);
			}
			set
			{
				if (this.Entity != null)
				{
					OnDeletedOnChanging(ref value);
					if (!object.Equals(this.Entity.DeletedOn, value))
					{
						this.Entity.DeletedOn = value;
						AddConditionalIsDirty();
						OnDeletedOnChanged();
					}
					this.RaisePropertyChanged(() => DeletedOn);
				}
			}
		}
		/// <summary>
		/// Corresponds to DeletedOnStr field.
		/// </summary>
		public string DeletedOnStr
		{
			// Built from DeletedOnUtc, not DeletedOn. No culture is passed, so the month
			// abbreviation follows the current culture. The DeletedOnUtc setter does not raise a
			// notification for this property, so bound views refresh it only when something else
			// does.
			get
			{
				return (DeletedOnUtc != null)
					? _deletedOnStr = DeletedOnUtc.Value.ToString("dd MMM yyyy HH:mm")
					: null;

			}
		}

		/// <summary>
		/// Corresponds to DeletedBy field.
		/// </summary>
		public string DeletedBy
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DeletedBy
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDeletedByChanging(ref value);
					if (!object.Equals(this.Entity.DeletedBy, value))
					{
						this.Entity.DeletedBy = value;
						AddConditionalIsDirty();
						OnDeletedByChanged();
					}
					this.RaisePropertyChanged(() => DeletedBy);
				}
			}
		}

		/// <summary>
		/// Corresponds to IsApplicableForAllUsers field.
		/// </summary>
		public bool IsApplicableForAllUsers
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.IsApplicableForAllUsers
					: default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					OnIsApplicableForAllUsersChanging(ref value);
					if (!object.Equals(this.Entity.IsApplicableForAllUsers, value))
					{
						this.Entity.IsApplicableForAllUsers = value;
						AddConditionalIsDirty();
						OnIsApplicableForAllUsersChanged();
					}
					this.RaisePropertyChanged(() => IsApplicableForAllUsers);
				}
			}
		}

		/// <summary>
		/// Corresponds to FriendlyFileName field.
		/// </summary>
		public string FriendlyFileName
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.FriendlyFileName
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnFriendlyFileNameChanging(ref value);
					if (!object.Equals(this.Entity.FriendlyFileName, value))
					{
						this.Entity.FriendlyFileName = value;
						AddConditionalIsDirty();
						OnFriendlyFileNameChanged();
					}
					this.RaisePropertyChanged(() => FriendlyFileName);
				}
			}
		}

		/// <summary>
		/// Corresponds to IsFolderDeleted field.
		/// </summary>
		public bool IsFolderDeleted
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.IsFolderDeleted
					: default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					OnIsFolderDeletedChanging(ref value);
					if (!object.Equals(this.Entity.IsFolderDeleted, value))
					{
						this.Entity.IsFolderDeleted = value;
						AddConditionalIsDirty();
						OnIsFolderDeletedChanged();
					}
					this.RaisePropertyChanged(() => IsFolderDeleted);
				}
			}
		}

		/// <summary>
		/// Corresponds to IsFolder field.
		/// </summary>
		public bool IsFolder
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.IsFolder
					: default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					OnIsFolderChanging(ref value);
					// The result of CanViewFile depends on IsFolder, and NewFileNameValidation
					// skips all checks for folders.
					if (!object.Equals(this.Entity.IsFolder, value))
					{
						this.Entity.IsFolder = value;
						AddConditionalIsDirty();
						OnIsFolderChanged();
					}
					this.RaisePropertyChanged(() => IsFolder);
				}
			}
		}

		/// <summary>
		/// Corresponds to Breadcrumb field.
		/// </summary>
		public string Breadcrumb
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.Breadcrumb
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnBreadcrumbChanging(ref value);
					if (!object.Equals(this.Entity.Breadcrumb, value))
					{
						this.Entity.Breadcrumb = value;
						AddConditionalIsDirty();
						OnBreadcrumbChanged();
					}
					this.RaisePropertyChanged(() => Breadcrumb);
				}
			}
		}

		/// <summary>
		/// Corresponds to DatId field.
		/// </summary>
		public string DatId
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DatId
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDatIdChanging(ref value);
					if (!object.Equals(this.Entity.DatId, value))
					{
						this.Entity.DatId = value;
						AddConditionalIsDirty();
						OnDatIdChanged();
					}
					this.RaisePropertyChanged(() => DatId);
				}
			}
		}

		/// <summary>
		/// Corresponds to Notes field.
		/// </summary>
		public string Notes
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.Notes
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnNotesChanging(ref value);
					if (!object.Equals(this.Entity.Notes, value))
					{
						this.Entity.Notes = value;
						AddConditionalIsDirty();
						OnNotesChanged();
					}
					this.RaisePropertyChanged(() => Notes);
				}
			}
		}

		/// <summary>
		/// Corresponds to DmfDocRefNo field.
		/// </summary>
		public string DmfDocRefNo
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DmfDocRefNo
					: null;
			}
			set
			{
				if (this.Entity != null)
				{
					OnDmfDocRefNoChanging(ref value);
					if (!object.Equals(this.Entity.DmfDocRefNo, value))
					{
						this.Entity.DmfDocRefNo = value;
						AddConditionalIsDirty();
						OnDmfDocRefNoChanged();
					}
					this.RaisePropertyChanged(() => DmfDocRefNo);
				}
			}
		}

		public string FileSizeUnit
		{
			// Turns the current unit into its key text through EnumsHelper; it is only meaningful
			// after SetFileSize has run.
			get { return EnumsHelper.GetKeyValue(_fileSizeUnit); }
		}

		public string ConvertedFileSizeDisplay
		{
			get { return _convertedFileSizeDisplay; }
			set
			{
				// Set raises the notification only when the text differs from the stored one.
				Set(() => ConvertedFileSizeDisplay, ref _convertedFileSizeDisplay, value);
			}
		}

		/// <summary>
		/// Corresponds to DeletedOnUtc field.
		/// </summary>
		public DateTime? DeletedOnUtc
		{
			get
			{
				return (this.Entity != null)
					? this.Entity.DeletedOnUtc
					: default(DateTime?);
			}
			set
			{
				if (this.Entity != null)
				{
					OnDeletedOnUtcChanging(ref value);
					// object.Equals on the nullable compares the values, and two nulls are equal.
					if (!object.Equals(this.Entity.DeletedOnUtc, value))
					{
						this.Entity.DeletedOnUtc = value;
						AddConditionalIsDirty();
						OnDeletedOnUtcChanged();
					}
					this.RaisePropertyChanged(() => DeletedOnUtc);
				}
			}
		}

		/// <summary>List of files in the same folder.</summary>
		public List<RetrieveDocumentFileDetailResponseViewModel> FileList
		{
			// Set only by the file-list constructor or by a caller; it stays null when no list, or
			// an empty list, was given.
			get { return _fileList; }
			set { Set(() => FileList, ref _fileList, value); }
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			// Set returns true only on a real change, so the shared callback runs once per toggle.
			// Assigning the same value again is silent.
			set
			{
				if (Set(() => IsSelected, ref _isSelected, value))
				{
					if (_onSelectionChange != null)
					{
						_onSelectionChange();
					}
				}
			}
		}

		/// <summary>
		/// Checked by NewFileNameValidation, which CreateValidationRules registers.
		/// </summary>
		public string NewFileName
		{
			get { return _newFileName; }
			set { Set(() => NewFileName, ref _newFileName, value); }
		}

		/// <summary>
		/// OnInitialised sets this to true for ".url" files; nothing here sets it back to false.
		/// </summary>
		public bool IsURL
		{
			get { return _isURL; }
			set { Set(() => IsURL, ref _isURL, value); }
		}
		#endregion
		/// <summary>
		/// Same as the three-argument constructor, with dirty marking switched on.
		/// </summary>
		public RetrieveDocumentFileDetailResponseViewModel(RetrieveDocumentFileDetailResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps an existing entity, so OnCreated is not called. The third base argument differs
		/// from the new-entity constructor.
		/// </summary>
		public RetrieveDocumentFileDetailResponseViewModel(RetrieveDocumentFileDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Creates a fresh empty entity. OnCreated runs before OnInitialised, so anything that hook
		/// sets is seen by the derivations.
		/// </summary>
		public RetrieveDocumentFileDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RetrieveDocumentFileDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#region Command Properties
		private RelayCommand _viewFileCommand;
		/// <summary>
		/// Built on first access and reused afterwards. Cleanup nulls it, so the next access builds
		/// a new one.
		/// </summary>
		public RelayCommand ViewFileCommand
		{
			get
			{
				// CanViewFile decides whether the command can run.
				return _viewFileCommand
					   ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
			}
		}
		#endregion

		/// <summary>
		/// Keeps the entries that share this entry's DmId and are not folders, and wraps each with
		/// the same selection callback. Each child gets a null list, so it has no FileList and the
		/// nesting stops at one level. For example, with entries A (same DmId, file), B (same DmId,
		/// folder) and C (other DmId), FileList holds only A. The entry itself is included if it is
		/// in the list.
		/// </summary>
		public RetrieveDocumentFileDetailResponseViewModel(RetrieveDocumentFileDetailResponse entity, INavigationContext context, Action selectionChange, List<RetrieveDocumentFileDetailResponse> fileList) : this(entity, context)
		{
			this._onSelectionChange = selectionChange;
			if (fileList != null && fileList.Any())
			{
				FileList =
			   fileList.Where(x => x.DmId == this.Entity.DmId && !x.IsFolder)
				   .Select(w => new RetrieveDocumentFileDetailResponseViewModel(w, NavigationContext, this._onSelectionChange, null)).ToList();
			}
		}

		public void OnInitialised()
		{
			// ToLower makes the check case-insensitive, so ".URL" and ".Url" also count as links.
			if (!string.IsNullOrWhiteSpace(FileType) &&
				FileType.ToLower() == ".url")
			{
				IsURL = true;
			}
			// The steps are independent of each other. Validation rules are registered last, after
			// every derived value has been set.
			SetVlkIdStatusColorCode();
			SetFileSize();
			CreateValidationRules();
		}

		private void CreateValidationRules()
		{
			// The rule is re-evaluated through the base class's validation, using the message
			// returned by NewFileNameValidation.
			AddPropertyValidation(() => NewFileName, NewFileNameValidation);
		}

		/// <summary>
		/// The rules are checked in order and the first failure is returned; null means the name is
		/// valid. Folders always pass.
		/// </summary>
		private string NewFileNameValidation()
		{
			// Null, empty and whitespace-only names all stop here, so the check below never
			// receives null for a file.
			if (!IsFolder && string.IsNullOrWhiteSpace(NewFileName))
			{
				return "New File Name cannot be blank.";
			}
			// For example, "a|b" fails here, because '|' is in the invalid set that the message
			// lists.
			if (!IsFolder && CheckInvalidCharactersFromFileName(NewFileName))
			{
				return "File name can't contain any of these characters \n /\\ : * ? \" < > |";
			}
			// string.Equals is ordinal and case-sensitive, so "Report.pdf" against "report.pdf"
			// passes this check.
			if (!IsFolder && !string.IsNullOrWhiteSpace(NewFileName) && NewFileName.Equals(FileName))
			{
				return "New file name and old file Name cannot be same.";
			}
			return null;
		}

		/// <summary>
		/// Returns true if any character from the platform's invalid file-name set appears in the
		/// name. That set comes from Path.GetInvalidFileNameChars and can differ between platforms.
		/// </summary>
		private bool CheckInvalidCharactersFromFileName(string fileName)
		{
			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
			return invalidFileNameChars.Any(x => fileName.Contains(x));
		}

		/// <summary>
		/// Compares the raw criticality value against the keys of Low, Medium and High, which map
		/// to green, orange and red. A blank or unknown value leaves the previous colour in place
		/// instead of resetting it.
		/// </summary>
		public void SetVlkIdStatusColorCode()
		{
			if (!string.IsNullOrWhiteSpace(VlkIdCriticality))
			{
				if (VlkIdCriticality ==
					EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentManagerFileCriticality.Low))
				{
					this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.Green;
				}
				else if (VlkIdCriticality ==
						 EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentManagerFileCriticality.Medium))
				{
					this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.Orange;
				}
				else if (VlkIdCriticality ==
						 EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DocumentManagerFileCriticality.High))
				{
					this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.Red;
				}
			}
		}

		/// <summary>
		/// Divides by 1024 while the value is strictly above 1024, moving up one unit each time,
		/// and stops at ExaBytes. For example, 1536 becomes 1.5 in KiloByte units and shows as
		/// "1.50" plus the unit key. Exactly 1024 is not above the limit, so it stays in bytes and
		/// shows as "1,024.00".
		/// </summary>
		private void SetFileSize()
		{
			decimal fileSizeToSet = this.FileSize;
			_fileSizeUnit = FileSizeUnits.Byte;
			// The ExaBytes check caps the loop. Values larger than that stay in ExaBytes and show
			// above 1024.
			while (fileSizeToSet > 1024 && _fileSizeUnit != FileSizeUnits.ExaBytes)
			{
				fileSizeToSet = ConvertToUpperFileSizeUnit(fileSizeToSet);
				_fileSizeUnit = GetUpperFileSizeUnit(_fileSizeUnit);
			}

			RaisePropertyChanged(() => FileSizeUnit);
			// en-US is fixed, so the thousands separator and the decimal point do not depend on
			// the user's culture. The field is written directly and the notification is raised by
			// the next line.
			_convertedFileSizeDisplay = fileSizeToSet.ToString("N2", CultureInfo.CreateSpecificCulture("en-US")) + " " + FileSizeUnit;
			RaisePropertyChanged(() => ConvertedFileSizeDisplay);
		}

		private decimal ConvertToUpperFileSizeUnit(decimal fileSize)
		{
			// Decimal division keeps the fraction, so 1536 / 1024 gives 1.5 exactly.
			return fileSize / 1024;
		}

		private FileSizeUnits GetUpperFileSizeUnit(FileSizeUnits source)
		{
			// Each unit maps to the next larger one. ExaBytes maps to itself, and any unlisted
			// value is returned unchanged.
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


		private void ViewFile()
		{
			// The task is discarded, so this method returns at the first await. Any exception from
			// the open is not observed here; the finally block in ViewFileAsync still clears busy
			// state.
			_ = ViewFileAsync();
		}

		/// <summary>
		/// Only files open; folders don't.
		/// </summary>
		private bool CanViewFile()
		{
			// A null Entity also disables the command, since ViewFileAsync reads Entity.FileType
			// and Entity.FileName.
			return Entity != null && !IsFolder;
		}

		/// <summary>
		/// Raises the outer busy callback and adds the local busy state before the viewer opens,
		/// and removes them after it. The removal is in a finally block, so both are cleared
		/// even if OpenDocumentViewer throws.
		/// </summary>
		private async Task ViewFileAsync()
		{
			RaiseOnAddIsBusyCalled();
			AddIsBusy();
			// DmId is sent as DmcId, and FileName is sent as FolderFileName.
			DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest
			{
				EttId = this.EttId,
				FileType = this.Entity.FileType,
				DmcId = this.DmId,
				FolderFileName = this.Entity.FileName,
				VersionNumber = this.VersionNumber,
				DmfId = this.DmfId,
				DatId = this.DatId
			};
			// A new opener is created for each view request, using this wrapper's navigation
			// context.
			DocumentFileOpener fileOpener = new DocumentFileOpener(this.NavigationContext, fileDetails);
			try
			{
				await fileOpener.OpenDocumentViewer();
			}
			finally
			{
				RemoveIsBusy();
				// The local busy state is removed before the outer owner is told, which is the
				// reverse of the order in which they were added.
				RaiseOnRemoveIsBusyCalled();
			}
		}

		private void RaiseOnAddIsBusyCalled()
		{
			// The null check lets this run when no owner has attached a callback, and also after
			// Cleanup.
			if (this.OnAddIsBusyCalled != null)
			{
				this.OnAddIsBusyCalled();
			}
		}

		private void RaiseOnRemoveIsBusyCalled()
		{
			if (this.OnRemoveIsBusyCalled != null)
			{
				this.OnRemoveIsBusyCalled();
			}
		}

		/// <summary>
		/// Drops the callbacks, the child list and the command, so this wrapper no longer holds
		/// references to its owner. The children in FileList are not cleaned up here. The base
		/// cleanup runs last.
		/// </summary>
		public override void Cleanup()
		{
			if (_onSelectionChange != null)
			{
				_onSelectionChange = null;
			}

			if (_fileList != null)
			{
				_fileList = null;
			}
			if (OnAddIsBusyCalled != null)
			{
				OnAddIsBusyCalled = null;
			}
			if (OnRemoveIsBusyCalled != null)
			{
				OnRemoveIsBusyCalled = null;
			}
			_viewFileCommand = null;
			base.Cleanup();
		}
		/// <summary>
		/// These are hooks for the property setters. A Changing hook gets the incoming value by ref
		/// and can replace it before the comparison. Under C# partial-method rules, a hook with no
		/// implementing declaration is dropped together with its calls.
		/// </summary>
		partial void OnDmIdChanging(ref string value);
		partial void OnDmIdChanged();
		partial void OnFolderNameChanging(ref string value);
		partial void OnFolderNameChanged();
		partial void OnDmfIdChanging(ref string value);
		partial void OnDmfIdChanged();
		partial void OnFileNameChanging(ref string value);
		partial void OnFileNameChanged();
		partial void OnPublishedFileStatusIdChanging(ref string value);
		partial void OnPublishedFileStatusIdChanged();
		partial void OnDraftFileStatusIdChanging(ref string value);
		partial void OnDraftFileStatusIdChanged();
		partial void OnFileStatusChanging(ref string value);
		partial void OnFileStatusChanged();
		partial void OnFileTypeChanging(ref string value);
		partial void OnFileTypeChanged();
		partial void OnVersionNumberChanging(ref string value);
		partial void OnVersionNumberChanged();
		partial void OnFileVersionChanging(ref int value);
		partial void OnFileVersionChanged();
		partial void OnFileSizeChanging(ref decimal value);
		partial void OnFileSizeChanged();
		partial void OnVlkIdCriticalityChanging(ref string value);
		partial void OnVlkIdCriticalityChanged();
		partial void OnCriticalityStatusChanging(ref string value);
		partial void OnCriticalityStatusChanged();
		partial void OnEttIdChanging(ref string value);
		partial void OnEttIdChanged();
		partial void OnDraftVersionAvailableChanging(ref bool value);
		partial void OnDraftVersionAvailableChanged();
		partial void OnLastDraftEttIdChanging(ref string value);
		partial void OnLastDraftEttIdChanged();
		partial void OnDeletedOnChanging(ref DateTime value);
		partial void OnDeletedOnChanged();
		partial void OnDeletedByChanging(ref string value);
		partial void OnDeletedByChanged();
		partial void OnIsApplicableForAllUsersChanging(ref bool value);
		partial void OnIsApplicableForAllUsersChanged();
		partial void OnFriendlyFileNameChanging(ref string value);
		partial void OnFriendlyFileNameChanged();
		partial void OnIsFolderDeletedChanging(ref bool value);
		partial void OnIsFolderDeletedChanged();
		partial void OnIsFolderChanging(ref bool value);
		partial void OnIsFolderChanged();
		partial void OnBreadcrumbChanging(ref string value);
		partial void OnBreadcrumbChanged();
		partial void OnDatIdChanging(ref string value);
		partial void OnDatIdChanged();
		partial void OnNotesChanging(ref string value);
		partial void OnNotesChanged();
		partial void OnDmfDocRefNoChanging(ref string value);
		partial void OnDmfDocRefNoChanged();
		partial void OnDeletedOnUtcChanging(ref DateTime? value);
		partial void OnDeletedOnUtcChanged();
	}
}
