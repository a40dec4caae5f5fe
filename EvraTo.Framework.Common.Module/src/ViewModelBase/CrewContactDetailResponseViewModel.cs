/*
 * Wraps one crew contact record for editing, exposing the entity's fields as change-notifying
 * properties that write through to the wrapped entity and mark it dirty. Construction registers
 * per-field validation rules. The contact type then drives which related inputs are editable:
 * CheckContactType sets the international-code and ICE flags from CctId, and
 * CanEditRecordDetailAllowed can afterwards lock editing when the user lacks a security permission
 * and the record's source app is listed against the contact value column. Saving trims text
 * fields, turns a blank international code into null and calls the crewing data service; deleting
 * clears CcnActive and saves through the same call. A successful save or delete sends messenger
 * notifications keyed by navigation context IDs.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class CrewContactDetailResponseViewModel : BaseEntityWrapper<CrewContactDetailResponse>
    {
        /// <summary>
        /// Set by CheckContactType (true only for Mobile and Email types) and forced false when
        /// editing is locked.
        /// </summary>
        private bool _isIceEnabled;
        /// <summary>
        /// True for every contact type except Phone and Mobile, and also when
        /// CanEditRecordDetailAllowed locks editing.
        /// </summary>
        private bool _isInternationalCodeReadOnly;
        /// <summary>
        /// Starts true, so the record stays editable until CanEditRecordDetailAllowed finds a
        /// reason to lock it.
        /// </summary>
        private bool _isEditContactDetailAllowed = true;
        /// <summary>
        /// Only read by CheckContactType, which clears it together with CcnPrimary once the record
        /// is dirty.
        /// </summary>
        private bool _isHighlight;
        private string _lastValidatedByUserName;

        /// <summary>
        /// Holds a private copy of the lookup passed to the constructor, released again in Cleanup.
        /// </summary>
        private Lookup _selectedContactType;

        /// <summary>
        /// Chains to the entity constructor first, so validation rules and LastValidatedByUserName
        /// are already set up before the contact type is applied.
        /// </summary>
        public CrewContactDetailResponseViewModel(INavigationContext context, CrewContactDetailResponse entity, Lookup contactType, bool isStartDirtyMark = true)
             : this(entity, context, isStartDirtyMark)
        {
            // A null lookup leaves SelectedContactType unset, but CheckContactType still runs from
            // the entity's CctId.
            if (contactType != null)
            {
                // Copies only Identifier and Description into a new Lookup, so later changes to
                // the caller's instance are not seen here.
                SelectedContactType = new Lookup();
                SelectedContactType.Identifier = contactType.Identifier;
                SelectedContactType.Description = contactType.Description;
            }
            // The flag setters and any clearing of CntId or CcnPrimary go through the normal
            // property setters, so they reach the entity and raise notifications like a user edit.
            CheckContactType();
        }

        /// <summary>
        /// Only ever turns protections on: when editing is allowed it leaves the read-only and ICE
        /// flags as they are. Calling CheckContactType afterwards would set them again from the
        /// contact type, so this should run after it.
        /// </summary>
        public void CanEditRecordDetailAllowed(List<CrewScreenFieldColumnDetail> crewSource)
        {
            // Editing is blocked only when all four hold: the security key grants no permission,
            // SourceAppId is not blank, a source list was given, and some entry has this
            // SourceAppId with the ContactValue column key. A null list or blank SourceAppId
            // therefore always leaves editing allowed.
            IsEditContactDetailAllowed =
                !(VMService.ModuleService.GetSecurityKey("Crew", "D3F337C4-0046-4960-93D4-A6814A6AE806").Permission == false
                && !string.IsNullOrWhiteSpace(SourceAppId)
                && crewSource != null
                && crewSource.Any(x => x.SourceId == SourceAppId && x.ColumnName == CrewScreenField.ContactValue.GetCachedKey()));
            // Locking also freezes the international code and ICE toggle so no contact detail can
            // be changed through them.
            if (!IsEditContactDetailAllowed)
            {
                IsInternationalCodeReadOnly = true;
                IsIceEnabled = false;
            }
        }

        /// <summary>
        /// Every rule returns an empty string for valid input and a message otherwise, and every
        /// rule passes immediately when CcnActive is false, so inactive (deleted) records never
        /// fail validation.
        /// </summary>
        private void CreateValidationRules()
        {

            // Contact type is required only for active records.
            this.AddPropertyValidation(() => CctId, () =>
            {
                var message = string.Empty;

                if (CcnActive)
                {
                    if (string.IsNullOrWhiteSpace(CctId))
                    {
                        message = "Contact type cannot be blank.";
                    }
                }

                return message;
            });


            // The international code is required only for Phone and Mobile types; for others
            // CheckContactType clears it instead.
            this.AddPropertyValidation(() => CntId, () =>
            {
                var message = string.Empty;
                if (CcnActive)
                {
                    // CctId holds the type key as a string, so the enum key is converted with
                    // ToString before comparing.
                    if (CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Phone).ToString() || CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Mobile).ToString())
                    {
                        if (string.IsNullOrWhiteSpace(CntId))
                        {
                            message = "International code cannot be blank.";
                        }
                    }
                }

                return message;
            });

            // Checks the contact value according to CctId: phone-style numbers by digit count,
            // email by pattern, and all other types by blank and length. Nothing is checked while
            // CctId is blank.
            this.AddPropertyValidation(() => CcnValue, () =>
            {
                var message = string.Empty;
                string strNumber = string.Empty;

                // Bounds are inclusive: 7 to 16 characters remain after separators are removed.
                const int digitsMinCount = 7;
                const int digitsMaxCount = 16;
                const int emailMinCount = 5;

                if (CcnActive)
                {
                    if (!string.IsNullOrWhiteSpace(CctId))
                    {
                        if (CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Phone).ToString() || CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Mobile).ToString())
                        {
                            if (string.IsNullOrWhiteSpace(CcnValue))
                            {
                                message = "Contact number cannot be blank.";
                            }
                            else if (!Regex.Match(CcnValue, "^[0-9*#+() -]+$").Success)
                            {
                                message = "Enter valid contact number";
                            }

                            else if (Regex.Match(CcnValue, "^[0-9*#+() -]+$").Success)
                            {
                                // Removes spaces, hyphens, plus signs and parentheses but keeps
                                // asterisk and hash. Example: "+44 (20) 1234-5678" becomes
                                // "442012345678", 12 characters, which passes; "123-45" becomes
                                // "12345", 5 characters, which fails.
                                strNumber = String.Join("", Regex.Split(CcnValue, @" |-|\+|\(|\)"));
                            }

                            if (!string.IsNullOrWhiteSpace(strNumber))
                            {

                                // The count is of characters left after splitting, so an asterisk
                                // or hash counts toward both limits.
                                if (strNumber.Length < digitsMinCount)
                                {
                                    message = "Contact number should be greater than 6 digits.";
                                }
                                else if (strNumber.Length > digitsMaxCount)
                                {
                                    message = "Contact number cannot be greater than 16 digits.";
                                }
                            }

                        }
                        else if (CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Email).ToString())
                        {
                            // The pattern is not anchored at the end, so it can match just a
                            // prefix of the input.
                            var regEx = new Regex(@"^([\w\.\-]+)@([\w\-\.]+)([.]+[(\w)]{2,})", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrWhiteSpace(CcnValue))
                            {
                                var match = regEx.Match(CcnValue ?? "");
                                if (match.Value != CcnValue)
                                {
                                    message = "Enter valid Email Id.";
                                }
                                else if (CcnValue.Length < emailMinCount)
                                {
                                    message = "Email should be greater than 4 characters";
                                }
                            }
                            else if (string.IsNullOrWhiteSpace(CcnValue))
                            {
                                message = "Email Id cannot be blank.";
                            }
                        }

                        else
                        {
                            // All other contact types only need a non-blank value of at most 100
                            // characters.
                            if (string.IsNullOrWhiteSpace(CcnValue))
                            {
                                message = "Contact value cannot be blank.";
                            }
                            else if (CcnValue.Length > 100)
                            {
                                message = "Contact value cannot be greater than 100 characters.";
                            }
                        }
                    }
                }

                return message;
            });
        }

        /// <summary>
        /// Works in place on the entity being saved; null or empty values are left as they are, and
        /// whitespace-only values become empty strings.
        /// </summary>
        private static void TrimEntityValues(CrewContactDetailResponse entity)
        {
            if (!string.IsNullOrEmpty(entity.CcnValue))
            {
                entity.CcnValue = entity.CcnValue.Trim();
            }
            if (!string.IsNullOrEmpty(entity.CcnNote))
            {
                entity.CcnNote = entity.CcnNote.Trim();
            }
        }

        #region Public Properties

        /// <summary>
        /// Every entity-backed property below follows one pattern: the getter returns null, false
        /// or the default when there is no entity. The setter does nothing without an entity,
        /// writes and marks dirty only when the value differs, and raises PropertyChanged even when
        /// it is unchanged.
        /// </summary>
        public string LastValidatedBy
        {
            get
            {
                return Entity != null ? Entity.LastValidatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastValidatedBy, value))
                    {
                        Entity.LastValidatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastValidatedBy);
                }
            }
        }

        /// <summary>
        /// Used by OnInitialised as the fallback for LastValidatedByUserName when LastValidatedBy
        /// is blank.
        /// </summary>
        public string CcnLastValidatedBy
        {
            get
            {
                return Entity != null ? Entity.CcnLastValidatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnLastValidatedBy, value))
                    {
                        Entity.CcnLastValidatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnLastValidatedBy);
                }
            }
        }

        public DateTime? CcnLastValidatedOn
        {
            get
            {
                return Entity != null ? Entity.CcnLastValidatedOn : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnLastValidatedOn, value))
                    {
                        Entity.CcnLastValidatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnLastValidatedOn);
                }
            }
        }

        public string CcnNote
        {
            get
            {
                return Entity != null ? Entity.CcnNote : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnNote, value))
                    {
                        Entity.CcnNote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnNote);
                }
            }
        }

        /// <summary>
        /// Cleared by CheckContactType whenever the contact type does not enable ICE, and also once
        /// a dirty record is un-highlighted.
        /// </summary>
        public bool CcnPrimary
        {
            get
            {
                return Entity != null ? Entity.CcnPrimary : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnPrimary, value))
                    {
                        Entity.CcnPrimary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnPrimary);
                }
            }
        }

        public string CcnUpdatedBy
        {
            get
            {
                return Entity != null ? Entity.CcnUpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnUpdatedBy, value))
                    {
                        Entity.CcnUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnUpdatedBy);
                }
            }
        }

        public DateTime CcnUpdatedOn
        {
            get
            {
                return Entity != null ? Entity.CcnUpdatedOn : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnUpdatedOn, value))
                    {
                        Entity.CcnUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Trimmed on save and validated by the CcnValue rule, whose checks depend on CctId.
        /// </summary>
        public string CcnValue
        {
            get
            {
                return Entity != null ? Entity.CcnValue : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnValue, value))
                    {
                        Entity.CcnValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnValue);
                }
            }
        }

        /// <summary>
        /// The partial hook runs only on a real change, after the entity is updated and marked
        /// dirty but before the change notification. This setter does not call CheckContactType
        /// itself.
        /// </summary>
        public string CctId
        {
            get
            {
                return Entity != null ? Entity.CctId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CctId, value))
                    {
                        Entity.CctId = value;
                        AddConditionalIsDirty();
                        OnCctIdChanged();
                    }
                    RaisePropertyChanged(() => CctId);
                }
            }
        }

        /// <summary>
        /// Sets the editing flags from CctId. Phone and Mobile make the international code
        /// editable; any other type makes it read-only and clears CntId. Mobile and Email enable
        /// ICE; any other type disables it and clears CcnPrimary. Example: switching to Email
        /// clears CntId and keeps ICE enabled.
        /// </summary>
        public void CheckContactType()
        {
            if (CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Mobile) ||
              CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Phone))
            {
                IsInternationalCodeReadOnly = false;
            }
            else
            {
                IsInternationalCodeReadOnly = true;
                CntId = null;
            }
            if (CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Mobile) ||
                CctId == EnumsHelper.GetKeyValue(CrewContactCommunicationType.Email))
            {
                IsIceEnabled = true;
            }
            else
            {
                CcnPrimary = false;
                IsIceEnabled = false;
            }
            // Once the record has been edited, a highlighted record loses its highlight and its
            // primary flag together.
            if (IsDirty)
            {
                if (IsHighlight)
                {
                    IsHighlight = false;
                    CcnPrimary = false;
                }
            }
        }

        #region SEA 1.8 Changes
        /// <summary>
        /// Validation rules are skipped when this is false, and ExecuteDelete sets it to false
        /// before saving.
        /// </summary>
        public bool CcnActive
        {
            get
            {
                return Entity != null ? Entity.CcnActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnActive, value))
                    {
                        Entity.CcnActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnActive);
                }
            }
        }

        #endregion

        //Crew Contact
        public string CntId
        {
            get
            {
                return Entity != null ? Entity.CntId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        /// <summary>
        /// Written straight to the entity like the other fields, with no extra checks here.
        /// </summary>
        public string CrwId
        {
            get
            {
                return Entity != null ? Entity.CrwId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string NokId
        {
            get
            {
                return Entity != null ? Entity.NokId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NokId, value))
                    {
                        Entity.NokId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NokId);
                }
            }
        }

        public string CcnId
        {
            get
            {
                return Entity != null ? Entity.CcnId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CcnId, value))
                    {
                        Entity.CcnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcnId);
                }
            }
        }

        public CrewCommunicationTypeDetails CrewCommunicationType
        {
            get
            {
                return Entity != null ? Entity.CrewCommunicationType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCommunicationType, value))
                    {
                        Entity.CrewCommunicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCommunicationType);
                }
            }
        }

        public CountryDetails Country
        {
            get
            {
                return Entity != null ? Entity.Country : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        /// <summary>
        /// Compared by CanEditRecordDetailAllowed with source entries to decide whether editing is
        /// locked.
        /// </summary>
        public string SourceAppId
        {
            get
            {
                return Entity != null ? Entity.SourceAppId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceAppId, value))
                    {
                        Entity.SourceAppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceAppId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewContactDetailResponseViewModel"/> class.
        /// </summary>
        public CrewContactDetailResponseViewModel(CrewContactDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
          : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty entity, so CctId is whatever that type defaults to until set.
        /// </summary>
        public CrewContactDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewContactDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Drops the copied lookup before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedContactType != null)
            {
                _selectedContactType = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Saves the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<UpdateResponse<CrewContactDetailResponse>> ExecuteSave(CrewContactDetailResponse entity, CancellationToken token)
        {
            // A null entity skips the service call and returns null, the same result as a failed
            // save.
            if (entity != null)
            {
                TrimEntityValues(entity);

                if (!entity.CcnPrimary)
                {
                    entity.CcnPrimary = false;
                }

                // An empty or whitespace-only international code is saved as null, never as a
                // blank string.
                if (entity.CntId != null && string.IsNullOrWhiteSpace(entity.CntId))
                {
                    entity.CntId = null;
                }

                // The service call returns a success flag; on false nothing is sent and null is
                // returned.
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewContact(entity, token);

                if (result)
                {
                    // Sends a Deleted change type with a new empty entity rather than the saved
                    // one, using the parent context ID as the token, or an empty token when there
                    // is no parent.
                    Messenger.Default.Send(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<CrewContactDetailResponse>(new CrewContactDetailResponse(), ChangeTypes.Deleted,
                  NavigationContext != null && NavigationContext.ParentNavigationContext != null ? (NavigationContext.ParentNavigationContext.ID) : string.Empty));

                    // This send reads NavigationContext.ParentNavigationContext.ID, so it is only
                    // made when a parent context is present after a successful save.
                    if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                    {
                        // The token is the fixed prefix plus the parent context ID, and the
                        // message carries the Crew checklist key.
                        Messenger.Default.Send(MobilisationChecklistType.Crew.GetKeyValue(), "CheckListTypeDetailsUpdated" + NavigationContext.ParentNavigationContext.ID);
                    }

                    // Returns the same entity instance that was trimmed and sent to the service.
                    return new UpdateResponse<CrewContactDetailResponse>() { Result = entity };
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<UpdateResponse<CrewContactDetailResponse>> ExecuteDelete(CrewContactDetailResponse entity, CancellationToken token)
        {
            // Deletion is a deactivation saved through the same service call as an edit. The flag
            // is set on the entity before the call, so it stays false even if the save fails and
            // null is returned.
            entity.CcnActive = false;
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewContact(entity, token);
            if (result)
            {
                // Unlike ExecuteSave, the token here is this context's own ID rather than the
                // parent's.
                Messenger.Default.Send(new EntityChangedMessage<CrewContactDetailResponse>(new CrewContactDetailResponse(), ChangeTypes.Deleted,
                    NavigationContext != null ? NavigationContext.ID : string.Empty));

                return new UpdateResponse<CrewContactDetailResponse>() { Result = entity };
            }
            return null;
        }

        /// <summary>
        /// Called from both core constructors, so every instance gets its validation rules exactly
        /// once.
        /// </summary>
        private void OnInitialised()
        {
            // Create Validation Entry
            CreateValidationRules();

            // Computed once at construction; later changes to either source property do not update
            // this display value.
            LastValidatedByUserName = !string.IsNullOrWhiteSpace(LastValidatedBy) ? LastValidatedBy : CcnLastValidatedBy;
        }
        /// <summary>
        /// Uses Set, so PropertyChanged is raised only when the value actually changes.
        /// </summary>
        public bool IsEditContactDetailAllowed
        {
            get { return _isEditContactDetailAllowed; }
            set { Set(ref _isEditContactDetailAllowed, value); }
        }
        /// <summary>
        /// A partial method with no body is removed along with its call sites, so the CctId
        /// setter's call does nothing unless another part of the class supplies one.
        /// </summary>
        partial void OnCctIdChanged();

        /// <summary>
        /// Unlike IsEditContactDetailAllowed, this and the flags below raise PropertyChanged on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsIceEnabled
        {
            get { return _isIceEnabled; }
            set
            {
                _isIceEnabled = value;
                RaisePropertyChanged(() => IsIceEnabled);
            }
        }

        public bool IsInternationalCodeReadOnly
        {
            get { return _isInternationalCodeReadOnly; }
            set
            {
                _isInternationalCodeReadOnly = value;
                RaisePropertyChanged(() => IsInternationalCodeReadOnly);
            }
        }

        public bool IsHighlight
        {
            get { return _isHighlight; }
            set
            {
                _isHighlight = value;
                RaisePropertyChanged(() => IsHighlight);
            }
        }

        /// <summary>
        /// Filled only by OnInitialised, from LastValidatedBy or CcnLastValidatedBy.
        /// </summary>
        public string LastValidatedByUserName
        {
            get { return _lastValidatedByUserName; }
            set
            {
                _lastValidatedByUserName = value;
                RaisePropertyChanged(() => LastValidatedByUserName);
            }
        }

        /// <summary>
        /// Set from a copy in the contact-type constructor; Cleanup sets the backing field to null
        /// without raising a notification.
        /// </summary>
        public Lookup SelectedContactType
        {
            get { return _selectedContactType; }
            set
            {
                _selectedContactType = value;
                RaisePropertyChanged(() => SelectedContactType);
            }
        }
    }
}
