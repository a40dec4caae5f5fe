/*
 * Wraps a CrewPersonalNoteMain record for editing. Most properties forward to the entity with a
 * write-through, dirty-marking and notification pattern, while ShortNote and NoteTypesDescription
 * live only on the view model. Saving can build and run required-field rules, then normalises the
 * text fields, dates notes that have no CrnId yet and sends the entity to the crewing data
 * service. Deletion keeps the record: it sets IsCancelled to 1 and sends it through the same save
 * call. Both operations return a response holding Entity on success and null otherwise.
 */
using GalaSoft.MvvmLight;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.CrewDataContracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.DtoClasses;
using CrewPersonalNoteMain = EvraTo.Contracts.DtoClasses.CrewPersonalNoteMain;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPersonalNoteMainViewModel : BaseEntityWrapper<CrewPersonalNoteMain>
    {
        private string _editableNote;
        private bool _isOpenedForEdit;
        private string _notesTypeDescription;
        /// <summary>
        /// Backing store for ShortNote, filled by SetShortNote with a truncated copy of Note.
        /// </summary>
        private string _shortNote;
        /// <summary>
        /// When true, ExecuteSave skips building and running the validation rules and treats the
        /// note as valid.
        /// </summary>
        private bool _isOverrideValidationFromSummary;
        /// <summary>
        /// Backing store for NoteTypesDescription, kept on the view model rather than the entity
        /// and set by SetNoteTypeDescription.
        /// </summary>
        private string _noteTypesDescription;

        /// <summary>
        /// The setter is ignored without an entity, marks the wrapper dirty only on a real change,
        /// and raises a notification on every accepted assignment.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity?.CrewId ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.CrewId, value)))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }


        /// <summary>
        /// CrnId is the only value Equals compares on, and ExecuteSave treats a blank CrnId as a
        /// note that has not been saved yet.
        /// </summary>
        public string CrnId
        {
            get
            {
                return Entity?.CrnId ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.CrnId, value)))
                    {
                        Entity.CrnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrnId);
                }
            }
        }


        public DateTime Date
        {
            get
            {
                // Non-nullable, so with no entity this reads as DateTime.MinValue rather than
                // null.
                return Entity?.Date ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Date, value)))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }


        /// <summary>
        /// Stored as a byte, not a bool; ExecuteDelete sets it to 1 to mark the note cancelled.
        /// </summary>
        public byte IsCancelled
        {
            get
            {
                return Entity?.IsCancelled ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsCancelled, value)))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }


        public bool? IsDisplayInSummary
        {
            get
            {
                // Nullable, so an absent entity and an unset flag both read as null.
                return Entity?.IsDisplayInSummary;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsDisplayInSummary, value)))
                    {
                        Entity.IsDisplayInSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDisplayInSummary);
                }
            }
        }


        public bool IsLocked
        {
            get
            {
                return Entity?.IsLocked ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsLocked, value)))
                    {
                        Entity.IsLocked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLocked);
                }
            }
        }


        public bool IsSecureNote
        {
            get
            {
                return Entity?.IsSecureNote ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsSecureNote, value)))
                    {
                        Entity.IsSecureNote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSecureNote);
                }
            }
        }


        /// <summary>
        /// Required by CreateValidationRules and trimmed by ExecuteSave; SetShortNote derives
        /// ShortNote from it.
        /// </summary>
        public string Note
        {
            get
            {
                return Entity?.Note ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Note, value)))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Note);
                }
            }
        }


        /// <summary>
        /// Holds a key string that SetNoteTypeDescription compares against the key values of
        /// PersonalNoteType members.
        /// </summary>
        public string NoteType
        {
            get
            {
                return Entity?.NoteType ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.NoteType, value)))
                    {
                        Entity.NoteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoteType);
                }
            }
        }


        public string OfficeId
        {
            get
            {
                return Entity?.OfficeId ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.OfficeId, value)))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }


        public string OfficeName
        {
            get
            {
                return Entity?.OfficeName ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.OfficeName, value)))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }


        public string ShortDescription
        {
            get
            {
                return Entity?.ShortDescription ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ShortDescription, value)))
                    {
                        Entity.ShortDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortDescription);
                }
            }
        }


        public string UpdatedByName
        {
            get
            {
                return Entity?.UpdatedByName ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.UpdatedByName, value)))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }


        public DateTime UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.UpdatedOn, value)))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }


        /// <summary>
        /// Entity-backed, unlike NoteTypesDescription below, which is view-model state and is never
        /// written to the entity.
        /// </summary>
        public string NoteTypeDescription
        {
            get
            {
                return Entity?.NoteTypeDescription ?? default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.NoteTypeDescription, value)))
                    {
                        Entity.NoteTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoteTypeDescription);
                }
            }
        }


        /// <summary>
        /// Clone does not copy this value, so a cloned entity starts with a null count.
        /// </summary>
        public int? AttachmentCount
        {
            get
            {
                return Entity?.AttachmentCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.AttachmentCount, value)))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// Setting it raises a notification but does not mark the wrapper dirty, because nothing is
        /// written to the entity.
        /// </summary>
        public string NoteTypesDescription
        {
            get
            {
                return _noteTypesDescription;
            }
            set
            {
                _noteTypesDescription = value;
                RaisePropertyChanged(() => NoteTypesDescription);
            }
        }

        /// <summary>
        /// Starts from an empty CrewPersonalNoteMain, passes isStartMarkingDirty to the base
        /// constructor between fixed true flags, and runs OnInitialised once base setup has
        /// completed.
        /// </summary>
        public CrewPersonalNoteMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPersonalNoteMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Identity is CrnId alone, so two unsaved notes with null CrnId compare equal. vm must not
        /// be null, because its CrnId is read directly.
        /// </summary>
        public bool Equals(CrewPersonalNoteMainViewModel vm)
        {
            return Equals(vm.CrnId, this.CrnId);
        }

        /// <summary>
        /// Validates unless IsOverrideValidationFromSummary is set, normalises the entity's text
        /// and saves it. Returns null if validation fails or the service reports failure.
        /// </summary>
        protected override async Task<UpdateResponse<CrewPersonalNoteMain>> ExecuteSave(CrewPersonalNoteMain entity, CancellationToken token)
        {
            // Starts true, so skipping validation counts as passing.
            bool isvalid = true;
            if (!IsOverrideValidationFromSummary)
            {
                // Rules are registered here on demand; ContainsValidation keeps each one from
                // being added again on later saves.
                CreateValidationRules();
                isvalid = this.Validate();
            }

            if (isvalid)
            {

                // Normalisation runs only for a non-null entity, but a null entity still reaches
                // the service call below.
                if (entity != null)
                {
                    // Null or whitespace-only text becomes null and other text is trimmed; for
                    // example, "  Fit  " is saved as "Fit".
                    entity.Note = entity.Note != null && !string.IsNullOrWhiteSpace(entity.Note) ? entity.Note.Trim() : null;
                    entity.ShortDescription = entity.ShortDescription != null && !string.IsNullOrWhiteSpace(entity.ShortDescription) ? entity.ShortDescription.Trim() : null;
                    // A blank CrnId marks a note not yet stored, so it receives today's date with
                    // Unspecified kind, which marks the value as neither local nor UTC.
                    if (string.IsNullOrWhiteSpace(entity.CrnId))
                    {
                        entity.Date = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
                    }
                }
                // The result is tested as a boolean, so no server-assigned values flow back into
                // the entity here.
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewPersonalNote(entity, token);

                if (result)
                {
                    // The response carries this.Entity, not the entity argument.
                    return new UpdateResponse<CrewPersonalNoteMain>() { Result = this.Entity };
                }
                else
                {
                    // Callers get null for both a failed save and failed validation, so the result
                    // alone cannot tell the two cases apart.
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// The note is kept and marked cancelled through the same save call used for edits. The
        /// entity must not be null, and IsCancelled stays 1 on it even if the save reports failure.
        /// </summary>
        protected override async Task<UpdateResponse<CrewPersonalNoteMain>> ExecuteDelete(CrewPersonalNoteMain entity, CancellationToken token)
        {
            entity.IsCancelled = 1;

            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewPersonalNote(entity, token);


            if (result)
            {
                return new UpdateResponse<CrewPersonalNoteMain>() { Result = this.Entity };
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Copies at most the first 199 characters of Note into ShortNote: a 500-character note
        /// yields 199 characters, and a 50-character note is copied whole. A blank Note leaves
        /// ShortNote unchanged.
        /// </summary>
        private void SetShortNote()
        {
            if (!string.IsNullOrWhiteSpace(Note))
            {
                ShortNote = Note.Substring(0, Math.Min(Note.Length, 199));
            }

        }

        /// <summary>
        /// Maps the NoteType key to the description of the matching member among the five
        /// PersonalNoteType members checked. A null or unmatched key leaves NoteTypesDescription as
        /// it was.
        /// </summary>
        private void SetNoteTypeDescription()
        {
            if (NoteType != null)
            {
                // Each branch compares the stored key with the key value of one member, and the
                // first match wins.
                if (NoteType == EnumsHelper.GetKeyValue<PersonalNoteType>(PersonalNoteType.General))
                {
                    NoteTypesDescription = EnumsHelper.GetDescription<PersonalNoteType>(PersonalNoteType.General);
                }
                else if (NoteType == EnumsHelper.GetKeyValue<PersonalNoteType>(PersonalNoteType.VesselExperience))
                {
                    NoteTypesDescription = EnumsHelper.GetDescription<PersonalNoteType>(PersonalNoteType.VesselExperience);
                }
                else if (NoteType == EnumsHelper.GetKeyValue<PersonalNoteType>(PersonalNoteType.JobAsApplied))
                {
                    NoteTypesDescription = EnumsHelper.GetDescription<PersonalNoteType>(PersonalNoteType.JobAsApplied);
                }
                else if (NoteType == EnumsHelper.GetKeyValue<PersonalNoteType>(PersonalNoteType.Medical))
                {
                    NoteTypesDescription = EnumsHelper.GetDescription<PersonalNoteType>(PersonalNoteType.Medical);
                }
                else if (NoteType == EnumsHelper.GetKeyValue<PersonalNoteType>(PersonalNoteType.OtherInformation))
                {
                    NoteTypesDescription = EnumsHelper.GetDescription<PersonalNoteType>(PersonalNoteType.OtherInformation);
                }
            }

        }

        /// <summary>
        /// Registers one required-field rule each for ShortDescription, OfficeId, Note and
        /// NoteType. Each rule reads the property's current value when it runs, not when it is
        /// registered.
        /// </summary>
        private void CreateValidationRules()
        {
            if (!ContainsValidation(() => ShortDescription))
            {
                AddPropertyValidation(() => ShortDescription, () =>
                {
                    // An empty result means the value passed, and any non-empty string is the
                    // error message for that property.
                    string result = string.Empty;

                    if (string.IsNullOrWhiteSpace(ShortDescription))
                    {
                        result = "Descripiton cannot be blank.";
                    }
                    return result;
                });
            }
            if (!ContainsValidation(() => OfficeId))
            {
                AddPropertyValidation(() => OfficeId, () =>
                {
                    string result = string.Empty;

                    if (string.IsNullOrWhiteSpace(OfficeId))
                    {
                        result = "Office cannot be blank.";
                    }
                    return result;
                });
            }
            if (!ContainsValidation(() => Note))
            {
                AddPropertyValidation(() => Note, () =>
                {
                    string result = string.Empty;

                    if (string.IsNullOrWhiteSpace(Note))
                    {
                        result = "Details cannot be blank.";
                    }
                    return result;
                });
            }
            if (!ContainsValidation(() => NoteType))
            {
                AddPropertyValidation(() => NoteType, () =>
                {
                    string result = string.Empty;

                    if (string.IsNullOrWhiteSpace(NoteType))
                    {
                        result = "Note type cannot be blank.";
                    }
                    return result;
                });
            }
        }
        /// <summary>
        /// Looks up the rule dictionary by the property name taken from the expression; for
        /// example, () =&gt; Note gives the key "Note".
        /// </summary>
        private bool ContainsValidation<T>(Expression<Func<T>> propertyExpression)
        {
            return ValidationRules.ContainsKey(ObservableObject.GetPropertyName(propertyExpression));
        }

        /// <summary>
        /// Builds a new entity from the argument's fields, not from this view model's Entity.
        /// NoteTypeDescription and AttachmentCount are not copied and keep their defaults, and the
        /// argument must not be null.
        /// </summary>
        public CrewPersonalNoteMain Clone(CrewPersonalNoteMain crewPersonalNoteMain)
        {
            return new CrewPersonalNoteMain()
            {
                IsLocked = crewPersonalNoteMain.IsLocked,
                Date = crewPersonalNoteMain.Date,
                ShortDescription = crewPersonalNoteMain.ShortDescription,
                NoteType = crewPersonalNoteMain.NoteType,
                OfficeName = crewPersonalNoteMain.OfficeName,
                IsDisplayInSummary = crewPersonalNoteMain.IsDisplayInSummary,
                CrewId = crewPersonalNoteMain.CrewId,
                CrnId = crewPersonalNoteMain.CrnId,
                IsCancelled = crewPersonalNoteMain.IsCancelled,
                IsSecureNote = crewPersonalNoteMain.IsSecureNote,
                Note = crewPersonalNoteMain.Note,
                OfficeId = crewPersonalNoteMain.OfficeId,
                UpdatedByName = crewPersonalNoteMain.UpdatedByName,
                UpdatedOn = crewPersonalNoteMain.UpdatedOn
            };
        }


        /// <summary>
        /// Not entity-backed, so setting it never marks the wrapper dirty.
        /// </summary>
        public string ShortNote
        {
            get { return _shortNote; }
            set
            {
                _shortNote = value;
                RaisePropertyChanged(() => ShortNote);
            }
        }

        /// <summary>
        /// Read by ExecuteSave; set it before saving to bypass the required-field checks.
        /// </summary>
        public bool IsOverrideValidationFromSummary
        {
            get { return _isOverrideValidationFromSummary; }
            set
            {
                _isOverrideValidationFromSummary = value;
                RaisePropertyChanged(() => IsOverrideValidationFromSummary);
            }
        }
    }
}
