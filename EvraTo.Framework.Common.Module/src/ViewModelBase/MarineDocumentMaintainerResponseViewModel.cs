/*
 * Wraps a MarineDocumentMaintainerResponse so its fields can be bound and edited, and opens
 * guidance-document dialogs for the record. Each entity-backed property reads through to the
 * wrapped entity. Its setter writes only when the value differs, marks the wrapper dirty, and then
 * raises PropertyChanged. Both constructors run OnInitialised, which captures IsAttachment from
 * DatId and splits CategoryDescription into CategoryModuleList once, from the entity as it is at
 * that moment. The commands build a MarineDocumentMaintainerNavigationParameter from the current
 * ids and category name and hand it to the navigation service with this wrapper's
 * NavigationContext.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.MarineDocumentMaintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// wrapper class for Marine Document Maintainer response class
    /// </summary>
    public partial class MarineDocumentMaintainerResponseViewModel : BaseEntityWrapper<MarineDocumentMaintainerResponse>
    {
        #region Fields
        /// <summary>
        /// Captured once from DatId in OnInitialised and afterwards changed only through
        /// IsAttachment. It decides whether the Instructions validation applies.
        /// </summary>
        private bool _isAttachment;
        /// <summary>
        /// Sent as ParentId by the upload, crew-meeting and purchase-guidance navigations. When it
        /// is blank, UpdateCrewMeetingGuidanceCommand cannot execute.
        /// </summary>
        private string _parentNavigationId;
        /// <summary>
        /// Stays null until a non-blank CategoryDescription is split in OnInitialised, and is set
        /// back to null by Cleanup.
        /// </summary>
        private List<string> _categoryModuleList;
        /// <summary>
        /// The command fields are created on first access to their properties. Cleanup nulls them
        /// so the next access builds fresh commands.
        /// </summary>
        private RelayCommand _uploadGuidanceDocumentCommand = null;
        private RelayCommand _updateCrewMeetingGuidanceCommand = null;
        private RelayCommand _navigateToGuidanceDocumentLinksDialogCommand;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets/sets the LastModifiedDate property
        /// </summary>
        public DateTime? LastModifiedDate
        {
            // Every entity-backed property follows this pattern. It reads null when no entity is
            // wrapped. A set with no entity is silently dropped. A set with an unchanged value
            // still raises PropertyChanged but does not mark the wrapper dirty.
            get => Entity?.LastModifiedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastModifiedDate, value))
                    {
                        Entity.LastModifiedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastModifiedDate);
                }
            }
        }

        /// <summary>
        /// Gets/sets the LastModifiedBy property
        /// </summary>
        public string LastModifiedBy
        {
            get => Entity?.LastModifiedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastModifiedBy, value))
                    {
                        Entity.LastModifiedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastModifiedBy);
                }
            }
        }

        /// <summary>
        /// Gets/sets the Type property
        /// </summary>
        public string Type
        {
            get => Entity?.Type;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Gets/sets the VersionNumber property
        /// </summary>
        public int VersionNumber
        {
            // Falls back to 0 when no entity is wrapped, because the property is a non-nullable
            // int.
            get => Entity != null ? Entity.VersionNumber : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        /// <summary>
        /// Gets/sets the Instructions property
        /// </summary>
        public string Instructions
        {
            // Validated by CreateValidations as required text unless the record is an attachment.
            get => Entity?.Instructions;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Instructions, value))
                    {
                        Entity.Instructions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Instructions);
                }
            }
        }

        /// <summary>
        /// Gets/sets the DatId property
        /// </summary>
        public string DatId
        {
            // Setting DatId later does not recompute IsAttachment, which only reflects DatId at
            // construction.
            get => Entity?.DatId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the DctId property
        /// </summary>
        public string DctId
        {
            // Compared against the MarineProgress and MlcAudit keys to pick which dialog
            // NavigateToGuidanceDocumentLinksDialog opens.
            get => Entity?.DctId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DctId, value))
                    {
                        Entity.DctId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DctId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the SsmId property
        /// </summary>
        public string SsmId
        {
            get => Entity?.SsmId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the Title property
        /// </summary>
        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// Gets/sets the FileDescription property
        /// </summary>
        public string FileDescription
        {
            get => Entity?.FileDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FileDescription, value))
                    {
                        Entity.FileDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileDescription);
                }
            }
        }

        /// <summary>
        /// Gets/sets the EttId property
        /// </summary>
        public string EttId
        {
            // A null or whitespace EttId makes CanUploadGuidanceDocument return false.
            get => Entity?.EttId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the CreatedDate property
        /// </summary>
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// Gets/sets the ThbId property
        /// </summary>
        public string ThbId
        {
            get => Entity?.ThbId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThbId, value))
                    {
                        Entity.ThbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThbId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the ThbFileData property
        /// </summary>
        public byte[] ThbFileData
        {
            get => Entity?.ThbFileData;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on arrays compares references. Assigning a new array with
                    // identical bytes therefore still counts as a change and marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.ThbFileData, value))
                    {
                        Entity.ThbFileData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThbFileData);
                }
            }
        }

        /// <summary>
        /// Gets/sets the CategoryName property
        /// </summary>
        public string CategoryName
        {
            get => Entity?.CategoryName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        /// <summary>
        /// Gets/sets the CloudFileName property
        /// </summary>
        public string CloudFileName
        {
            get => Entity?.CloudFileName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudFileName, value))
                    {
                        Entity.CloudFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudFileName);
                }
            }
        }

        /// <summary>
        /// Gets/sets the DocumentType property
        /// </summary>
        public int? DocumentType
        {
            get => Entity?.DocumentType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentType, value))
                    {
                        Entity.DocumentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentType);
                }
            }
        }

        /// <summary>
        /// Gets/sets the CloudDocumentStatus property
        /// </summary>
        public CloudUploadStatus? CloudDocumentStatus
        {
            get => Entity?.CloudDocumentStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }

        /// <summary>
        /// Gets/sets the SourceId property
        /// </summary>
        public string SourceId
        {
            get => Entity?.SourceId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the WebAddress property
        /// </summary>
        public string WebAddress
        {
            get => Entity?.WebAddress;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WebAddress);
                }
            }
        }

        /// <summary>
        /// Gets/sets the ThbFilePath property
        /// </summary>
        public string ThbFilePath
        {
            get => Entity?.ThbFilePath;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ThbFilePath, value))
                    {
                        Entity.ThbFilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ThbFilePath);
                }
            }
        }

        /// <summary>
        /// Gets/sets the LinkedDocsCount property
        /// </summary>
        public int LinkedDocsCount
        {
            // Falls back to 0 when no entity is wrapped.
            get => Entity != null ? Entity.LinkedDocsCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedDocsCount, value))
                    {
                        Entity.LinkedDocsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDocsCount);
                }
            }
        }

        /// <summary>
        /// Gets/sets the CategoryDescription property
        /// </summary>
        public string CategoryDescription
        {
            // Setting this later does not rebuild CategoryModuleList, because
            // SetCategoryModuleList runs only from OnInitialised.
            get => Entity?.CategoryDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryDescription, value))
                    {
                        Entity.CategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryDescription);
                }
            }
        }
        #endregion Properties
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of MarineDocumentMaintainerResponseViewModel class.
        /// </summary>
        public MarineDocumentMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MarineDocumentMaintainerResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the freshly created entity, so the
            // derived state reads that entity's values.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // For example, a DatId of "  " counts as no attachment, while any non-blank value
            // marks the record as an attachment.
            _isAttachment = !string.IsNullOrWhiteSpace(DatId);
            // Derives the category list from the entity's current CategoryDescription.
            SetCategoryModuleList();
        }
        #endregion Constructors

        #region Commands
        public RelayCommand UploadGuidanceDocumentCommand
        {
            get
            {
                // RelayCommand evaluates CanUploadGuidanceDocument whenever CanExecute is queried,
                // so the enabled state follows the current EttId.
                return _uploadGuidanceDocumentCommand ?? (_uploadGuidanceDocumentCommand = new RelayCommand(
                           () => UploadGuidanceDocument(), () => CanUploadGuidanceDocument()));
            }
        }
        public RelayCommand UpdateCrewMeetingGuidanceCommand
        {
            get
            {
                // The enabled state follows _parentNavigationId through
                // CanUpdateCrewMeetingGuidance.
                return _updateCrewMeetingGuidanceCommand ?? (_updateCrewMeetingGuidanceCommand = new RelayCommand(
                           () => UpdateCrewMeetingGuidance(), () => CanUpdateCrewMeetingGuidance()));
            }
        }

        /// <summary>
        /// Created without a canExecute delegate, so the command is always enabled. The actual
        /// dialog choice happens at execution.
        /// </summary>
        public RelayCommand NavigateToGuidanceDocumentLinksDialogCommand => _navigateToGuidanceDocumentLinksDialogCommand ?? (_navigateToGuidanceDocumentLinksDialogCommand = new RelayCommand(NavigateToGuidanceDocumentLinksDialog));
        #endregion Commands
        #region methods

        private void CreateValidations()
        {
            // The rule returns an empty string when valid and a message otherwise. Attachments
            // skip it, so only non-attachment records need non-blank Instructions.
            AddPropertyValidation(() => Instructions, () =>
            {
                // SharedFunctions.CheckHTMLTextBlank judges blankness of the Instructions text,
                // which may hold HTML, rather than a plain string check.
                if (!IsAttachment && SharedFunctions.CheckHTMLTextBlank(Instructions))
                {
                    return "Guidelines cannot be blank.";
                }
                else
                    return string.Empty;
            });
        }
        private bool CanUploadGuidanceDocument()
        {
            return !string.IsNullOrWhiteSpace(EttId);
        }
        private void UploadGuidanceDocument()
        {
            // Builds the upload parameters from this record's sub-module, category type, source
            // and category name. The category name becomes the popup title.
            var dataModel = new MarineDocumentMaintainerNavigationParameter
            {
                ParentId = _parentNavigationId,
                SubModuleId = SsmId,
                DocumentCategoryTypeId = DctId,
                SourceId = SourceId,
                DocumentCategory = DocumentCategory.Marine,
                PopupTitle = CategoryName,
                EtxId = "GLAS00000129"
            };

            // Uses the Common navigation area and this wrapper's context so the view opens
            // relative to the current navigation scope.
            VMService.ModuleNavigationService.Common.NavigateToUploadGuidanceDocumentView(this.NavigationContext, dataModel);
        }

        /// <summary>
        /// The crew-meeting guidelines open from a record shown in a parent view (its id goes along).
        /// </summary>
        private bool CanUpdateCrewMeetingGuidance()
        {
            return !string.IsNullOrWhiteSpace(_parentNavigationId);
        }

        private void UpdateCrewMeetingGuidance()
        {
            // Only the parent id is carried, because the crew-meeting view is reached through the
            // parent record.
            var dataModel = new MarineDocumentMaintainerNavigationParameter
            {
                ParentId = _parentNavigationId,
            };

            // Routed through the MarineMaintenance navigation area, unlike the upload and link
            // dialogs, which use Common.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToUpdateCrewMeetingGuidelinesView(this.NavigationContext, dataModel);
        }

        private void NavigateToGuidanceDocumentLinksDialog()
        {
            // Plain string equality is used, so DctId must match the enum's key value exactly,
            // including case.
            if (DctId == EnumsHelper.GetKeyValue(DocumentCategoryType.MarineProgress) ||
                DctId == EnumsHelper.GetKeyValue(DocumentCategoryType.MlcAudit))
            {
                // For MarineProgress and MlcAudit categories, the purchase-guidance upload view
                // opens under the parent id with its add button hidden.
                var dataModel = new MarineDocumentMaintainerNavigationParameter
                {
                    ParentId = _parentNavigationId,
                    SubModuleId = SsmId,
                    DocumentCategoryTypeId = DctId,
                    SourceId = SourceId,
                    DocumentCategory = DocumentCategory.Marine,
                    PopupTitle = CategoryName,
                    EtxId = "GLAS00000129",
                    HideAddButton = true
                };
                VMService.ModuleNavigationService.Common.NavigateToUploadPurchGuidanceDocumentView(this.NavigationContext, dataModel);
            }
            else
            {
                // For every other category, the link dialog opens in view mode keyed by this
                // record's own ID instead of the parent navigation id.
                var dataModel = new MarineDocumentMaintainerNavigationParameter
                {
                    ParentId = ID,
                    SubModuleId = SsmId,
                    DocumentCategoryTypeId = DctId,
                    SourceId = SourceId,
                    DocumentCategory = DocumentCategory.Marine,
                    PopupTitle = CategoryName,
                    EtxId = "GLAS00000129",

                    IsViewMode = true
                };
                // The same category fields as the upload path are passed, so both dialogs show the
                // same popup title.
                VMService.ModuleNavigationService.Common.NavigateToAddEditGuidanceDocumentLinkDialogView(this.NavigationContext, dataModel);
            }
        }

        private void SetCategoryModuleList()
        {
            // A blank description leaves CategoryModuleList unchanged, which means null right
            // after construction.
            if (!string.IsNullOrWhiteSpace(this.CategoryDescription))
            {
                // Empty entries are dropped before trimming, so "Deck, Engine,,Galley " yields
                // Deck, Engine, Galley. An entry of only spaces survives the split and trims to an
                // empty string.
                CategoryModuleList =
                    this.CategoryDescription.Split(new[] { ',' },
                        StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            }
        }

        public override void Cleanup()
        {
            // Nulling the command fields drops the references to the RelayCommand instances and
            // their delegates over this wrapper.
            _uploadGuidanceDocumentCommand = null;
            _updateCrewMeetingGuidanceCommand = null;
            _navigateToGuidanceDocumentLinksDialogCommand = null;
            // The field is cleared directly, so no PropertyChanged is raised for
            // CategoryModuleList during cleanup.
            if (_categoryModuleList != null)
            {
                _categoryModuleList = null;
            }
            
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Changing this re-enables or disables the Instructions rule. It is raised on every set,
        /// even when the value is unchanged.
        /// </summary>
        public bool IsAttachment
        {
            get { return _isAttachment; }
            set
            {
                _isAttachment = value;
                RaisePropertyChanged(() => IsAttachment);
            }
        }

        /// <summary>
        /// Not tied to the entity, so replacing the list does not mark the wrapper dirty.
        /// </summary>
        public List<string> CategoryModuleList
        {
            get { return _categoryModuleList; }
            set
            {
                _categoryModuleList = value;
                RaisePropertyChanged(() => CategoryModuleList);
            }
        }

        /// <summary>
        /// Wraps an existing entity, so OnInitialised derives IsAttachment and the category list
        /// from that entity's loaded data.
        /// </summary>
        public MarineDocumentMaintainerResponseViewModel(MarineDocumentMaintainerResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the two-argument constructor with true as isStartMarkingDirty.
        /// </summary>
        public MarineDocumentMaintainerResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}
