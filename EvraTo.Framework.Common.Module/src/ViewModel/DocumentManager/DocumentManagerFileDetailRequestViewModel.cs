/*
 * Wraps a DocumentManagerFileDetailRequest for editing a document-manager file record. Each
 * entity-backed property reads from and writes to the wrapped Entity, lets a partial hook adjust
 * the incoming value, marks the wrapper dirty only on a real change, and raises a change
 * notification. A few properties live only in the view model: the URL flag, the comma-separated
 * tag text, the folder flag and the web address. The constructor creates an empty entity and then
 * runs OnInitialised, which derives IsURL and the tag text and registers validations. Before a
 * save, SetTagsSave copies the tag text back into the entity's tag list, and ExecuteSave creates
 * or updates depending on whether DmfId is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.IO;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerFileDetailRequestViewModel : BaseEntityWrapper<DocumentManagerFileDetailRequest>
    {
        /// <summary>
        /// Callback invoked through RaiseOnVlkIdVesselMappingChangedAction; when nothing is
        /// assigned, raising it does nothing.
        /// </summary>
        public Action OnVlkIdVesselMappingChangedAction;
        /// <summary>
        /// Kept only in the view model and never copied to the entity. OnInitialised sets it when
        /// the file type is ".url", and it switches the web address validation on.
        /// </summary>
        private bool _isURL;
        /// <summary>
        /// Comma-separated form of Entity.FileTags. SetTags fills it from the entity, and
        /// SetTagsSave turns it back into tag records.
        /// </summary>
        private string _fileTags;
        /// <summary>
        /// Used only by the view model; changing it never marks the wrapper dirty.
        /// </summary>
        private bool _folderIsApplicableToAllVessel = false;
        /// <summary>
        /// Used only by the view model; it is checked by the rule that
        /// CreateValidationForWebAddress adds, and it is never written to the entity.
        /// </summary>
        private string _webAddress;
        
        #region Properties
        /// <summary>
        /// Every entity-backed property follows this pattern. The getter returns null or false
        /// while Entity is null, and the setter then ignores the write. The Changing hook receives
        /// the value by ref and may replace it before the comparison. Dirty marking and the Changed
        /// hook run only when the stored value really differs, but the change notification is
        /// raised on every set, even for an equal value. DmfId also decides between create and
        /// update in ExecuteSave.
        /// </summary>
        public string DmfId
        {
            get => Entity != null ? Entity.DmfId : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfIdChanging(ref value);
                    if (!object.Equals(Entity.DmfId, value))
                    {
                        // The new value is written to the entity before AddConditionalIsDirty
                        // runs, so the Changed hook already sees the updated entity.
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                        OnDmfIdChanged();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }

        public string DmId
        {
            get => Entity != null ? Entity.DmId : null;
            set
            {
                if (Entity != null)
                {
                    OnDmIdChanging(ref value);
                    if (!object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                        OnDmIdChanged();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }

        public string VesId
        {
            get => Entity != null ? Entity.VesId : null;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string DmfFileName
        {
            get => Entity != null ? Entity.DmfFileName : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfFileNameChanging(ref value);
                    if (!object.Equals(Entity.DmfFileName, value))
                    {
                        Entity.DmfFileName = value;
                        AddConditionalIsDirty();
                        OnDmfFileNameChanged();
                    }
                    RaisePropertyChanged(() => DmfFileName);
                }
            }
        }

        /// <summary>
        /// The extension read by OnInitialised. For example, ".URL" or ".url" sets IsURL, but "url"
        /// without the dot does not.
        /// </summary>
        public string DmfFileType
        {
            get => Entity != null ? Entity.DmfFileType : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfFileTypeChanging(ref value);
                    if (!object.Equals(Entity.DmfFileType, value))
                    {
                        Entity.DmfFileType = value;
                        AddConditionalIsDirty();
                        OnDmfFileTypeChanged();
                    }
                    RaisePropertyChanged(() => DmfFileType);
                }
            }
        }

        public string EttId
        {
            get => Entity != null ? Entity.EttId : null;
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// A bool property falls back to false while no entity exists, so the UI cannot tell a
        /// missing entity from an unset flag.
        /// </summary>
        public bool DmfIsRequested
        {
            get => Entity != null ? Entity.DmfIsRequested : false;
            set
            {
                if (Entity != null)
                {
                    OnDmfIsRequestedChanging(ref value);
                    if (!object.Equals(Entity.DmfIsRequested, value))
                    {
                        Entity.DmfIsRequested = value;
                        AddConditionalIsDirty();
                        OnDmfIsRequestedChanged();
                    }
                    RaisePropertyChanged(() => DmfIsRequested);
                }
            }
        }

        public bool DmfIsDeleted
        {
            get => Entity != null ? Entity.DmfIsDeleted : false;
            set
            {
                if (Entity != null)
                {
                    OnDmfIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.DmfIsDeleted, value))
                    {
                        Entity.DmfIsDeleted = value;
                        AddConditionalIsDirty();
                        OnDmfIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => DmfIsDeleted);
                }
            }
        }

        public bool DmfIsVesselSensitive
        {
            get => Entity != null ? Entity.DmfIsVesselSensitive : false;
            set
            {
                if (Entity != null)
                {
                    OnDmfIsVesselSensitiveChanging(ref value);
                    if (!object.Equals(Entity.DmfIsVesselSensitive, value))
                    {
                        Entity.DmfIsVesselSensitive = value;
                        AddConditionalIsDirty();
                        OnDmfIsVesselSensitiveChanged();
                    }
                    RaisePropertyChanged(() => DmfIsVesselSensitive);
                }
            }
        }

        public string DmfNotes
        {
            get => Entity != null ? Entity.DmfNotes : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfNotesChanging(ref value);
                    if (!object.Equals(Entity.DmfNotes, value))
                    {
                        Entity.DmfNotes = value;
                        AddConditionalIsDirty();
                        OnDmfNotesChanged();
                    }
                    RaisePropertyChanged(() => DmfNotes);
                }
            }
        }

        /// <summary>
        /// object.Equals on nullable dates compares the boxed values: two nulls count as equal, and
        /// a null against a date counts as a change.
        /// </summary>
        public DateTime? DmfRequestedTransferDate
        {
            get => Entity != null ? Entity.DmfRequestedTransferDate : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfRequestedTransferDateChanging(ref value);
                    if (!object.Equals(Entity.DmfRequestedTransferDate, value))
                    {
                        Entity.DmfRequestedTransferDate = value;
                        AddConditionalIsDirty();
                        OnDmfRequestedTransferDateChanged();
                    }
                    RaisePropertyChanged(() => DmfRequestedTransferDate);
                }
            }
        }

        public string DmcId
        {
            get => Entity != null ? Entity.DmcId : null;
            set
            {
                if (Entity != null)
                {
                    OnDmcIdChanging(ref value);
                    if (!object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                        OnDmcIdChanged();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        /// <summary>
        /// Nullable int, compared the same way. Setting null over null neither marks the wrapper
        /// dirty nor calls the Changed hook.
        /// </summary>
        public int? DmfFileProperties
        {
            get => Entity != null ? Entity.DmfFileProperties : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfFilePropertiesChanging(ref value);
                    if (!object.Equals(Entity.DmfFileProperties, value))
                    {
                        Entity.DmfFileProperties = value;
                        AddConditionalIsDirty();
                        OnDmfFilePropertiesChanged();
                    }
                    RaisePropertyChanged(() => DmfFileProperties);
                }
            }
        }

        /// <summary>
        /// Mandatory under the status rule that CreateValidations registers only when DmfId was
        /// blank.
        /// </summary>
        public string VlkIdStatus
        {
            get => Entity != null ? Entity.VlkIdStatus : null;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : null;
            set
            {
                if (Entity != null)
                {
                    OnCreatedByChanging(ref value);
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                        OnCreatedByChanged();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity != null ? Entity.UpdatedBy : null;
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!object.Equals(Entity.UpdatedBy, value))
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
        /// Set like any other field here, so changing it marks the wrapper dirty the same way.
        /// </summary>
        public DateTime? UpdatedOnUTC
        {
            get => Entity != null ? Entity.UpdatedOnUTC : null;
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnUTCChanging(ref value);
                    if (!object.Equals(Entity.UpdatedOnUTC, value))
                    {
                        Entity.UpdatedOnUTC = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnUTCChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOnUTC);
                    
                }
            }
        }

        public string VlkIdCriticality
        {
            get => Entity != null ? Entity.VlkIdCriticality : null;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdCriticalityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdCriticality, value))
                    {
                        Entity.VlkIdCriticality = value;
                        AddConditionalIsDirty();
                        OnVlkIdCriticalityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdCriticality);
                }
            }
        }

        /// <summary>
        /// Its hooks are named OnVlkIdVesselMappingChanging and OnVlkIdVesselMappingChanged, not
        /// after the property's full name.
        /// </summary>
        public string VlkIdVesselMappingType
        {
            get => Entity != null ? Entity.VlkIdVesselMappingType : null;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdVesselMappingChanging(ref value);
                    if (!object.Equals(Entity.VlkIdVesselMappingType, value))
                    {
                        Entity.VlkIdVesselMappingType = value;
                        AddConditionalIsDirty();
                        OnVlkIdVesselMappingChanged();
                    }
                    RaisePropertyChanged(() => VlkIdVesselMappingType);
                }
            }
        }

        /// <summary>
        /// Three-state value: null is stored and compared separately from false.
        /// </summary>
        public bool? DMFApplicableForAllVessels
        {
            get => Entity != null ? Entity.DMFApplicableForAllVessels : null;
            set
            {
                if (Entity != null)
                {
                    OnDMFApplicableForAllVesselsChanging(ref value);
                    if (!object.Equals(Entity.DMFApplicableForAllVessels, value))
                    {
                        Entity.DMFApplicableForAllVessels = value;
                        AddConditionalIsDirty();
                        OnDMFApplicableForAllVesselsChanged();
                    }
                    RaisePropertyChanged(() => DMFApplicableForAllVessels);
                }
            }
        }

        public string DatId
        {
            get => Entity != null ? Entity.DatId : null;
            set
            {
                if (Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                        OnDatIdChanged();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        /// <summary>
        /// Set writes the backing field, and no dirty marking follows. Changing it afterwards is
        /// picked up by the web address rule, because that rule reads IsURL each time it runs.
        /// </summary>
        public bool IsURL
        {
            get => _isURL;
            set
            {
                Set(() => IsURL, ref _isURL, value);
            }
        }

        public string DmfDocRefNo
        {
            get => Entity != null ? Entity.DmfDocRefNo : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfDocRefNoChanging(ref value);
                    if (!object.Equals(Entity.DmfDocRefNo, value))
                    {
                        Entity.DmfDocRefNo = value;
                        AddConditionalIsDirty();
                        OnDmfDocRefNoChanged();
                    }
                    RaisePropertyChanged(() => DmfDocRefNo);
                }
            }
        }

        public string DmfTemplateId
        {
            get => Entity != null ? Entity.DmfTemplateId : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfTemplateIdChanging(ref value);
                    if (!object.Equals(Entity.DmfTemplateId, value))
                    {
                        Entity.DmfTemplateId = value;
                        AddConditionalIsDirty();
                        OnDmfTemplateIdChanged();
                    }
                    RaisePropertyChanged(() => DmfTemplateId);
                }
            }
        }

        public string DmfTemplateName
        {
            get => Entity != null ? Entity.DmfTemplateName : null;
            set
            {
                if (Entity != null)
                {
                    OnDmfTemplateNameChanging(ref value);
                    if (!object.Equals(Entity.DmfTemplateName, value))
                    {
                        Entity.DmfTemplateName = value;
                        AddConditionalIsDirty();
                        OnDmfTemplateNameChanged();
                    }
                    RaisePropertyChanged(() => DmfTemplateName);
                }
            }
        }

        /// <summary>
        /// Only when Set reports a change is the wrapper marked dirty and a second notification
        /// raised. The entity's tag list is not touched until SetTagsSave runs.
        /// </summary>
        public string FileTags
        {
            get => _fileTags;
            set
            {
                if (Set(() => FileTags, ref _fileTags, value))
                {
                    
                    AddConditionalIsDirty();
                    RaisePropertyChanged(nameof(FileTags));
                }
            }
        }

        /// <summary>
        /// No dirty marking and no hook, unlike the entity-backed properties.
        /// </summary>
        public bool FolderIsApplicableToAllVessel
        {
            get => _folderIsApplicableToAllVessel;
            set
            {
                Set(() => FolderIsApplicableToAllVessel, ref _folderIsApplicableToAllVessel, value);
                
            }
        }
        /// <summary>
        /// OnWebAddressChanged runs only when Set reports that the value changed.
        /// </summary>
        public string WebAddress
        {
            get => _webAddress;
            set
            {
                if (Set(() => WebAddress, ref _webAddress, value))
                {
                    OnWebAddressChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts from a new, empty request. OnCreated runs before OnInitialised, so anything it
        /// puts on the entity is seen by the ".url" check, the tag join and the DmfId test inside
        /// CreateValidations.
        /// </summary>
        public DocumentManagerFileDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocumentManagerFileDetailRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Uses the DmfId property, which reads the wrapped Entity rather than the entity argument.
        /// A null, empty or whitespace id calls SaveDocumentManagerFileDetails; any other id calls
        /// UpdateDocumentManagerFileDetails.
        /// </summary>
        protected override Task<UpdateResponse<DocumentManagerFileDetailRequest>> ExecuteSave(DocumentManagerFileDetailRequest entity, CancellationToken token)
        {
            if(string.IsNullOrWhiteSpace(DmfId))
                return VMService.DataService.DocumentManagerAPI.SaveDocumentManagerFileDetails(entity, token);
            return VMService.DataService.DocumentManagerAPI.UpdateDocumentManagerFileDetails(entity, token);
        }

        /// <summary>
        /// The order matters: IsURL and the tag text are derived first, then the validations are
        /// registered. IsURL is only ever set to true here, never reset to false.
        /// </summary>
        public void OnInitialised()
        {
            // ToLower makes the check case-insensitive, so ".Url" and ".URL" both count as URL
            // files.
            if (!string.IsNullOrWhiteSpace(DmfFileType) && DmfFileType.ToLower() == ".url")
            {
                IsURL = true;
            }
            SetTags();
            CreateValidations();
        }

        /// <summary>
        /// Joins the Tag values with "," and no spaces; for example, tags "a" and "b" give "a,b".
        /// An entity with no tags or an empty tag list leaves FileTags as it was. The assignment
        /// goes through the FileTags setter and can mark the wrapper dirty.
        /// </summary>
        private void SetTags()
        {
            if(Entity != null)
                if(Entity.FileTags != null && Entity.FileTags.Any())
                    FileTags = String.Join(",", Entity.FileTags.Select(x => x.Tag).ToList());
        }

        /// <summary>
        /// Must run before a save for edited tags to reach the entity. When FileTags is null, empty
        /// or whitespace, nothing in Entity.FileTags changes, so existing tags keep their Deleted
        /// flags. Matching tags are reused, new ones are appended, and tags missing from the text
        /// are flagged as deleted instead of being removed.
        /// </summary>
        public void SetTagsSave()
        {
            if(Entity!=null)
                if (!string.IsNullOrWhiteSpace(FileTags))
                {                    
                    if (Entity.FileTags == null)
                    {
                        // Creates the list on first use so the lookups and additions below can
                        // run.
                        Entity.FileTags = new List<DocManCloudFileTagRequest>();
                    }

                    // Example trace: " a, ,b " splits into " a", " " and "b ". Trimming gives "a",
                    // "" and "b", and the length filter keeps "a" and "b".
                    var tags = FileTags.Split(',');
                    // A deferred LINQ query. It is evaluated again in the loop and in both
                    // deleted-tag checks below, each time from the same split array.
                    var trimmedTags = tags.Select(tag => tag.Trim()).Where(tag => tag.Length > 0);

                    foreach (var item in trimmedTags)
                    {
                        // Reuses the first record whose Tag equals the trimmed text. For example,
                        // text "a,a" creates one record for the first "a", and the second "a"
                        // finds that record, so no duplicate is added.
                        var tag =  Entity.FileTags.Any(x=> x.Tag == item) ? Entity.FileTags.FirstOrDefault(x => x.Tag == item) : new DocManCloudFileTagRequest();
                        // Copies the entity's ids onto every listed tag. For a file that has not
                        // been saved yet, DmfId may still be blank at this point.
                        tag.DmfId = Entity.DmfId;
                        tag.VesId = Entity.VesId;
                        // Clears any earlier deletion mark, so a tag that is typed again is
                        // revived.
                        tag.Deleted = false;
                        // Tags of 250 characters or more are cut to their first 249 characters.
                        if(item.Length >= 250)
                        {
                            tag.Tag = item.Substring(0,249);
                        }
                        else
                        {
                            tag.Tag = item;
                        }
                        // Only records without a DmtId are added, which covers new records; an
                        // existing one that never received an id is already in the list, so it is
                        // not added again.
                        if (String.IsNullOrWhiteSpace(tag.DmtId) && !Entity.FileTags.Contains(tag))
                        {
                            Entity.FileTags.Add(tag);
                        }
                    }

                    // Example: existing tags "a", "b" and "c" with text "a,c" mark only "b" as
                    // deleted. The record stays in the list so the save request still carries it.
                    if (Entity.FileTags.Any(x => !trimmedTags.Contains(x.Tag)))
                       Entity.FileTags.Where(x => !trimmedTags.Contains(x.Tag)).ToList().ForEach(x=>x.Deleted = true);
                }
        }
        /// <summary>
        /// Registers the file name rule for good. The status rule is registered only if DmfId is
        /// blank at this moment, and the test is not repeated later, so assigning an id afterwards
        /// does not remove the rule.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => DmfFileName,
                () =>
                {
                    // Blank names are caught first, so the character check only ever sees
                    // non-blank text.
                    if (string.IsNullOrWhiteSpace(DmfFileName))
                        return "File name cannot be blank.";
                    else if (CheckInvalidCharactersFromFileName(DmfFileName))
                        return "File name can't contain any of these characters \n /\\ : * ? \" < > |";
                    else
                        return string.Empty;
                });

            // status is mandatory only while the file has no id yet
            if(string.IsNullOrWhiteSpace(DmfId))
            AddPropertyValidation(() => VlkIdStatus,
                () => String.IsNullOrWhiteSpace(VlkIdStatus) ? "Status is mandatory." : string.Empty);

        }

        /// <summary>
        /// Returns true when any character from the platform's invalid file name set appears in the
        /// name. For example, "a/b.txt" gives true and "report.pdf" gives false. On Windows that
        /// set also includes control characters, which the message does not list.
        /// </summary>
        private bool CheckInvalidCharactersFromFileName(string fileName)
        {
            var invalidChars = Path.GetInvalidFileNameChars();            
            return invalidChars.Any(x =>fileName.Contains(x));
        }

        /// <summary>
        /// Null-conditional invoke: nothing happens when no callback is assigned.
        /// </summary>
        void RaiseOnVlkIdVesselMappingChangedAction()
        {
            OnVlkIdVesselMappingChangedAction?.Invoke();
        }
        /// <summary>
        /// Not called by OnInitialised, so the web address rule exists only after a caller runs
        /// this method. The rule reads IsURL each time it is evaluated, and it always passes while
        /// IsURL is false.
        /// </summary>
        public void CreateValidationForWebAddress()
        {
            AddPropertyValidation(() => WebAddress, () =>
            {
                if(IsURL)
                {
                    if (string.IsNullOrWhiteSpace(WebAddress))
                        return "Url cannot be blank";
                    
                    if (!WebAddress.StartsWith("http://") && !WebAddress.StartsWith("https://"))
                        return "Url should start with http:// or https://";    

                }

                // An empty string means the value passed validation.
                return string.Empty;
            });
        }

        /// <summary>
        /// Partial hooks. When no other part of the class implements one, it and all calls to it
        /// drop out of the class, so a Changing hook then leaves the value exactly as assigned. An
        /// implemented Changing hook may rewrite the value through its ref parameter.
        /// </summary>
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnDmfFileNameChanging(ref string value);
        partial void OnDmfFileNameChanged();
        partial void OnDmfFileTypeChanging(ref string value);
        partial void OnDmfFileTypeChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnDmfIsRequestedChanging(ref bool value);
        partial void OnDmfIsRequestedChanged();
        partial void OnDmfIsDeletedChanging(ref bool value);
        partial void OnDmfIsDeletedChanged();
        partial void OnDmfIsVesselSensitiveChanging(ref bool value);
        partial void OnDmfIsVesselSensitiveChanged();
        partial void OnDmfNotesChanging(ref string value);
        partial void OnDmfNotesChanged();
        partial void OnDmfRequestedTransferDateChanging(ref DateTime? value);
        partial void OnDmfRequestedTransferDateChanged();
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnDmfFilePropertiesChanging(ref int? value);
        partial void OnDmfFilePropertiesChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnUpdatedOnUTCChanging(ref DateTime? value);
        partial void OnUpdatedOnUTCChanged();
        partial void OnVlkIdCriticalityChanging(ref string value);
        partial void OnVlkIdCriticalityChanged();
        /// <summary>
        /// These hooks serve VlkIdVesselMappingType despite their shorter names.
        /// </summary>
        partial void OnVlkIdVesselMappingChanging(ref string value);
        partial void OnVlkIdVesselMappingChanged();
        partial void OnDMFApplicableForAllVesselsChanging(ref bool? value);
        partial void OnDMFApplicableForAllVesselsChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnDmfDocRefNoChanging(ref string value);
        partial void OnDmfDocRefNoChanged();
        partial void OnDmfTemplateIdChanging(ref string value);
        partial void OnDmfTemplateIdChanged();
        partial void OnDmfTemplateNameChanging(ref string value);
        partial void OnDmfTemplateNameChanged();
        /// <summary>
        /// Has no Changing counterpart; only the WebAddress setter calls it, after a real change.
        /// </summary>
        partial void OnWebAddressChanged();
    }
}
