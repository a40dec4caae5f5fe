/*
 * Wraps one CrewJoiningBriefingPreview record for data binding: each entity field is exposed as a
 * property whose getter reads the wrapped entity and whose setter writes it back, marks the record
 * dirty on a real change and then raises PropertyChanged. It also keeps two display names, for the
 * onboard and onshore briefers, in private fields. OnInitialised fills both names from the
 * entity's name fields. It runs once in the constructor and again whenever one of the six name,
 * first-name or last-name setters stores a new value, which is why those setters write the entity
 * before calling it. Neither display name is stored on the entity.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewJoiningBriefingPreviewViewModel : BaseEntityWrapper<CrewJoiningBriefingPreview>
    {
        /// <summary>
        /// These fields hold the display names built in OnInitialised and are separate from the
        /// entity, so they are not covered by the entity's dirty tracking.
        /// </summary>
        private string _onboardBriefingByFullName;
        /// <summary>
        /// Backing field for OnshoreBriefingByFullName. In this code it is written only through
        /// that property's setter, which OnInitialised calls on each recompute.
        /// </summary>
        private string _onshoreBriefingByFullName;
        private string _crewId;
        private int _attachmentCount;
        private List<string> _ettIds;

        #region To avoid switch

        public string ServiceId
        {
            // Same pattern as every property below: null or default with no entity, a silent no-op
            // setter with no entity, and the dirty mark only on a real change.
            get { return Entity == null ? null : Entity.ServiceId; }
            set
            {
                // The guard covers the whole setter body, so with no entity even the notification
                // below is skipped and a bound control keeps showing whatever it last read.
                if (Entity != null)
                {
                    // Two nulls compare equal, so clearing an already empty field is not an edit.
                    // A notification is still raised after the check.
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        // The entity is the only store for this value. The view model keeps no
                        // copy, so the getter returns exactly what was written here.
                        Entity.ServiceId = value;
                        // Reached only on a real change. For example, null to "S1" or "S1" to "S2"
                        // arrive here, while "S1" written over "S1" does not.
                        AddConditionalIsDirty();
                    }
                    // The lambda refers to the property itself rather than to a string literal, so
                    // renaming the property through refactoring carries over to the notification.
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }
        #endregion
        #region To avoid switch

        public Nullable<int> ServiceActiveStatusId
        {
            // The null branch of the conditional converts to Nullable<int>, so a missing entity
            // reads the same as an unset status.
            get { return Entity == null ? null : Entity.ServiceActiveStatusId; }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable int comparison: equal numbers, or both null, leave the record
                    // clean.
                    if (!object.Equals(Entity.ServiceActiveStatusId, value))
                    {
                        // The status is stored as given. Nothing here restricts it to a range of
                        // known ids.
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// SignOnDate and SignOffDate are separate properties, and neither setter reads the other,
        /// so each date is stored exactly as bound.
        /// </summary>
        public Nullable<System.DateTime> SignOnDate
        {
            get { return Entity == null ? null : Entity.SignOnDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so changing just the Kind of an
                    // otherwise equal date does not mark the record dirty.
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        // Written even when the new value is null, which clears the stored sign-on
                        // date and, if it was set before, marks the record dirty.
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// A null value here is read back as null, the same as when no entity is wrapped.
        /// </summary>
        public Nullable<System.DateTime> SignOffDate
        {
            get { return Entity == null ? null : Entity.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        // Same ticks-only comparison as SignOnDate, so a change of DateTime.Kind
                        // alone leaves the stored value untouched.
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// The vessel id and the vessel name are kept apart. Setting one does not look up or change
        /// the other.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Display text only in this class. Writing it still counts as an edit when the text
        /// differs, including a change of letter case.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        // Strings compare ordinally here, so "Vessel A" and "vessel a" are
                        // different values and the second write marks the record dirty.
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// ServiceRankId, ServiceRankDesc and ServiceRankShortCode are three independent
        /// properties. Changing the id does not refresh the description or the short code.
        /// </summary>
        public string ServiceRankId
        {
            get { return Entity == null ? null : Entity.ServiceRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRankId, value))
                    {
                        Entity.ServiceRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceRankId);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string ServiceRankDesc
        {
            get { return Entity == null ? null : Entity.ServiceRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRankDesc, value))
                    {
                        Entity.ServiceRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceRankDesc);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string ServiceRankShortCode
        {
            get { return Entity == null ? null : Entity.ServiceRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceRankShortCode, value))
                    {
                        Entity.ServiceRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceRankShortCode);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// The onboard briefing properties mirror the onshore ones further down, and each keeps its
        /// own value on the entity.
        /// </summary>
        public string OnboardBriefingId
        {
            get { return Entity == null ? null : Entity.OnboardBriefingId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingId, value))
                    {
                        Entity.OnboardBriefingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingId);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Ticks-only equality, as for the service dates: an equal instant with a different Kind
        /// does not count as an edit.
        /// </summary>
        public Nullable<System.DateTime> OnboardBriefingDate
        {
            get { return Entity == null ? null : Entity.OnboardBriefingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingDate, value))
                    {
                        Entity.OnboardBriefingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingDate);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Unlike the name properties, this setter does not call OnInitialised, so changing it
        /// leaves OnboardBriefingByFullName as it was.
        /// </summary>
        public string OnboardBriefingBy
        {
            get { return Entity == null ? null : Entity.OnboardBriefingBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingBy, value))
                    {
                        Entity.OnboardBriefingBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingBy);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnboardBriefingByName
        {
            // With no entity this reads null, which makes OnInitialised fall back to building the
            // name from the first and last names.
            get { return Entity == null ? null : Entity.OnboardBriefingByName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingByName, value))
                    {
                        // Changing this after construction recomputes the full names through
                        // OnInitialised.
                        Entity.OnboardBriefingByName = value;
                        // Runs after the entity write so the getters read the new value. For
                        // example, setting "Dr Lee" over null makes OnboardBriefingByFullName "Dr
                        // Lee", whatever the first and last names hold.
                        OnInitialised();
                        // Marks dirty only after both full names have been recomputed. The
                        // full-name values are not part of the entity, so only this field's change
                        // is tracked.
                        AddConditionalIsDirty();
                    }
                    // By now OnInitialised has already raised notifications for both full names,
                    // so listeners see the derived names update before this property's own
                    // notification.
                    RaisePropertyChanged(() => OnboardBriefingByName);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnboardBriefingByFirstName
        {
            get { return Entity == null ? null : Entity.OnboardBriefingByFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingByFirstName, value))
                    {
                        // Editing a name part after construction recomputes the onboard full
                        // name.
                        Entity.OnboardBriefingByFirstName = value;
                        // The new first name shows only while OnboardBriefingByName is null. For
                        // example, first "Ann" with last "Lee" gives "Lee, Ann", but a non-null
                        // name, even an empty one, hides the edit.
                        OnInitialised();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingByFirstName);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnboardBriefingByLastName
        {
            get { return Entity == null ? null : Entity.OnboardBriefingByLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingByLastName, value))
                    {
                        Entity.OnboardBriefingByLastName = value;
                        // Recomputes both names. With first name "Ann", writing "Lee" gives "Lee,
                        // Ann", and writing "  " gives "Ann" because whitespace-only parts are
                        // skipped.
                        OnInitialised();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingByLastName);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// The rank description is not used in the display name, so this setter does not call
        /// OnInitialised.
        /// </summary>
        public string OnboardBriefingByRankDesc
        {
            get { return Entity == null ? null : Entity.OnboardBriefingByRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingByRankDesc, value))
                    {
                        Entity.OnboardBriefingByRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingByRankDesc);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnboardBriefingByRankShortCode
        {
            get { return Entity == null ? null : Entity.OnboardBriefingByRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingByRankShortCode, value))
                    {
                        Entity.OnboardBriefingByRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingByRankShortCode);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Free text stored as given. Unlike OnInitialised's name handling, no trimming or
        /// whitespace check is applied here.
        /// </summary>
        public string OnboardBriefingNotes
        {
            get { return Entity == null ? null : Entity.OnboardBriefingNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardBriefingNotes, value))
                    {
                        Entity.OnboardBriefingNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardBriefingNotes);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// The onshore id is independent of OnboardBriefingId. Neither setter reads or changes the
        /// other.
        /// </summary>
        public string OnshoreBriefingId
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingId, value))
                    {
                        Entity.OnshoreBriefingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingId);
                }
            }
        }
        #endregion
        #region To avoid switch

        public Nullable<System.DateTime> OnshoreBriefingDate
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingDate, value))
                    {
                        Entity.OnshoreBriefingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingDate);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// As with OnboardBriefingBy, this setter does not recompute OnshoreBriefingByFullName.
        /// </summary>
        public string OnshoreBriefingBy
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingBy, value))
                    {
                        Entity.OnshoreBriefingBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingBy);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnshoreBriefingByName
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingByName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingByName, value))
                    {
                        Entity.OnshoreBriefingByName = value;
                        // OnInitialised recomputes both full names, so an onshore edit also
                        // rewrites OnboardBriefingByFullName and discards any value assigned to it
                        // directly.
                        OnInitialised();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingByName);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnshoreBriefingByFirstName
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingByFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingByFirstName, value))
                    {
                        Entity.OnshoreBriefingByFirstName = value;
                        // Takes effect in the display name only while OnshoreBriefingByName is
                        // null. For example, with last name null, writing "Ann" gives the full
                        // name "Ann".
                        OnInitialised();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingByFirstName);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnshoreBriefingByLastName
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingByLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingByLastName, value))
                    {
                        Entity.OnshoreBriefingByLastName = value;
                        // Runs after the entity write, so GetFullName sees the new last name. For
                        // example, "Lee" with first name "Ann" gives "Lee, Ann".
                        OnInitialised();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingByLastName);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Like the onboard rank fields, this is not part of the display name and does not trigger
        /// a recompute.
        /// </summary>
        public string OnshoreBriefingByRankDesc
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingByRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingByRankDesc, value))
                    {
                        Entity.OnshoreBriefingByRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingByRankDesc);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string OnshoreBriefingByRankShortCode
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingByRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingByRankShortCode, value))
                    {
                        Entity.OnshoreBriefingByRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingByRankShortCode);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Stored exactly as bound. Clearing the text to null over an existing note counts as a
        /// change and marks the record dirty.
        /// </summary>
        public string OnshoreBriefingNotes
        {
            get { return Entity == null ? null : Entity.OnshoreBriefingNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnshoreBriefingNotes, value))
                    {
                        Entity.OnshoreBriefingNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreBriefingNotes);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Description text is written like any other field, so a bound control can change it and
        /// mark the record dirty.
        /// </summary>
        public string BriefingTypeDesc
        {
            get { return Entity == null ? null : Entity.BriefingTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingTypeDesc, value))
                    {
                        Entity.BriefingTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingTypeDesc);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Kept as a string id. Nothing here checks it against BriefingAttendanceTypeDesc or the
        /// other description fields.
        /// </summary>
        public string PlanningStatusId
        {
            get { return Entity == null ? null : Entity.PlanningStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Stored independently of the other description fields. No id field in this class is
        /// updated alongside it.
        /// </summary>
        public string BriefingAttendanceTypeDesc
        {
            get { return Entity == null ? null : Entity.BriefingAttendanceTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingAttendanceTypeDesc, value))
                    {
                        Entity.BriefingAttendanceTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BriefingAttendanceTypeDesc);
                }
            }
        }
        #endregion
        #region To avoid switch

        public DateTime ServiceUpdatedOn
        {
            // Non-nullable, so with no entity this reads DateTime.MinValue (default) rather than
            // null. A missing entity and a record really stamped with MinValue look the same.
            get { return Entity == null ? default : Entity.ServiceUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Ticks-only comparison as for the other dates. Because the type is not
                    // nullable, clearing is impossible and only a different instant counts as an
                    // edit.
                    if (!object.Equals(Entity.ServiceUpdatedOn, value))
                    {
                        // The entity is overwritten with the new instant, and dirty tracking then
                        // follows the same rule as the nullable dates.
                        Entity.ServiceUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    // Still raised on an equal write, so a binding that pushed MinValue back
                    // re-reads the property.
                    RaisePropertyChanged(() => ServiceUpdatedOn);
                }
            }
        }
        #endregion



   
        /// <summary>
        /// Always wraps a fresh, empty CrewJoiningBriefingPreview, so any data must be set through
        /// the properties after construction. isStartMarkingDirty is passed through to control
        /// whether dirty tracking is active from the start.
        /// </summary>
        public CrewJoiningBriefingPreviewViewModel(INavigationContext context,
           bool isStartMarkingDirty)
            : base(new CrewJoiningBriefingPreview(), context, true, isStartMarkingDirty, true)
        {
            // Runs against the fresh entity created in the base call, so the full names are
            // computed from whatever that new entity holds at this moment.
            OnInitialised();
        }

        /// <summary>
        /// Computes both briefer display names. Later changes to the name, first-name or
        /// last-name properties re-run this.
        /// </summary>
        private void OnInitialised()
        {
            // ?? falls back only on null. An empty or whitespace OnboardBriefingByName is kept
            // as-is and the first and last names are then ignored.
            OnboardBriefingByFullName = OnboardBriefingByName ?? GetFullName(OnboardBriefingByFirstName, OnboardBriefingByLastName);
            // Same rule as the onboard name: a non-null OnshoreBriefingByName wins even if it is
            // blank.
            OnshoreBriefingByFullName = OnshoreBriefingByName ?? GetFullName(OnshoreBriefingByFirstName, OnshoreBriefingByLastName);
        }
        /// <summary>
        /// Builds "Last, First" when both parts are present, otherwise whichever part exists.
        /// Whitespace-only parts count as missing. Examples: ("Ann", "Lee") gives "Lee, Ann";
        /// ("Ann", " ") gives "Ann"; (null, null) gives an empty string.
        /// </summary>
        public string GetFullName(string firstName, string lastName)
        {
            // The last name comes first to match the "Last, First" display order. Both parts are
            // used exactly as passed, without trimming.
            if (!string.IsNullOrWhiteSpace(firstName) && !string.IsNullOrWhiteSpace(lastName))
                return $"{lastName}, {firstName}";

            // Only the first name is usable at this point. It is returned untrimmed, so " Ann"
            // stays " Ann".
            if (!string.IsNullOrWhiteSpace(firstName))
                return firstName;

            // Returns an empty string rather than null when neither part is usable, so callers
            // always get a non-null display name from this method.
            return !string.IsNullOrWhiteSpace(lastName) 
                ? lastName 
                : string.Empty;
        }

        /// <summary>
        /// Reads the private field, not the entity, so it keeps its last computed value until
        /// OnInitialised runs again. If all three onboard name getters read null, the value is an
        /// empty string, because GetFullName never returns null.
        /// </summary>
        public string OnboardBriefingByFullName
        {
            get { return _onboardBriefingByFullName; }
            // Has no equality check and no dirty mark, so each OnInitialised run raises a
            // notification here even when the name is unchanged.
            set
            {
                // A value assigned directly here lasts only until one of the six name setters
                // stores a change and OnInitialised overwrites it.
                _onboardBriefingByFullName = value;
                RaisePropertyChanged(() => OnboardBriefingByFullName);
            }
        }

        /// <summary>
        /// Derived the same way as the onboard name. For example, OnshoreBriefingByName null, first
        /// "Ann" and last "Lee" gives "Lee, Ann".
        /// </summary>
        public string OnshoreBriefingByFullName
        {
            get { return _onshoreBriefingByFullName; }
            set
            {
                // Not copied to the entity, so this value does not affect the stored
                // OnshoreBriefingByName or the dirty state.
                _onshoreBriefingByFullName = value;
                // Raised unconditionally. Since OnInitialised always sets both full names, each
                // recompute notifies for both the onboard and onshore names.
                RaisePropertyChanged(() => OnshoreBriefingByFullName);
            }
        }
    }
}
