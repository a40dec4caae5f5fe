/*
 * Wraps one crew service-tracking record for data binding, so that screen fields read from and
 * write to it. Each property passes straight through to the entity field of the same name, and the
 * entity comes from the inherited Entity property. Each setter follows the same steps: it stops if
 * no entity is attached, writes the value and calls AddConditionalIsDirty only when object.Equals
 * reports a difference, then raises a change notification for that property alone. The only
 * derived value is the display name, which is built from the last-name and first-name getters each
 * time it is read. No setter checks a value or updates a related field.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Exposes a CrewServiceTrackingDetail record to the screen. Every property reads through
    /// Entity and returns null, 0 or an empty nullable when no entity is attached. Every setter
    /// does nothing in that case.
    /// </summary>
    public class CrewServiceTrackingDetailViewModel : BaseEntityWrapper<CrewServiceTrackingDetail>
    {
        #region "Private Fields"

        private string _crewFullName;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Read-only, and computed on every get. The string is never stored in _crewFullName. It
        /// raises no change notification of its own, so a binding does not refresh when
        /// CrewFirstName or CrewLastName changes.
        /// </summary>
        public string CrewFullName
        {
            // Null names concatenate as empty text. With no entity this yields ", ". With last
            // name "Smith" and first name "Ann" it yields "Smith, Ann".
            get { return this.CrewLastName + ", " + this.CrewFirstName;  }
        }

        /// <summary>
        /// The getter returns null both when no entity is attached and when the entity holds a null
        /// id. A caller reading the result alone cannot tell these two cases apart.
        /// </summary>
        public string CrewServiceTrackingId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewServiceTrackingId;
            }
            set
            {
                // The guard comes first, so with no entity attached nothing is read or written and
                // no notification is raised. The assignment is dropped without any signal, and the
                // getter keeps returning null.
                if (this.Entity == null)
                    return;
                // Values are compared through object.Equals after boxing. Only a real change marks
                // the wrapper dirty, so assigning the same value again leaves the dirty state
                // alone.
                if (!object.Equals(this.Entity.CrewServiceTrackingId, value))
                {
                    // The entity field is written before AddConditionalIsDirty is called, so the
                    // new value is already stored when that call runs.
                    this.Entity.CrewServiceTrackingId = value;
                    this.AddConditionalIsDirty();
                }
                // The notification is raised even when the value did not change. Bindings are
                // refreshed on every assignment while an entity is attached.
                this.RaisePropertyChanged<string>(() => this.CrewServiceTrackingId);
            }
        }

        /// <summary>
        /// The type is a non-nullable int, so with no entity the getter reports 0. That looks the
        /// same as a stored serial number of 0.
        /// </summary>
        public int SerialNumber
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.SerialNumber;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // The int values are boxed before Equals. Two equal numbers still compare as
                // equal, so re-setting the same serial number does not mark the record dirty.
                if (!object.Equals(this.Entity.SerialNumber, value))
                {
                    this.Entity.SerialNumber = value;
                    this.AddConditionalIsDirty();
                }
                // The generic argument matches the property's type. MvvmLight takes the property
                // name from the lambda, so the notification keeps using the right name if the
                // property is renamed.
                this.RaisePropertyChanged<int>(() => this.SerialNumber);
            }
        }

        /// <summary>
        /// Strings go through object.Equals, which compares them ordinally and case-sensitively.
        /// Changing "ab" to "AB" counts as a change and marks the record dirty.
        /// </summary>
        public string PCN
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PCN;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PCN, value))
                {
                    this.Entity.PCN = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.PCN);
            }
        }

        /// <summary>
        /// The value is stored exactly as given, without trimming. A first name of " Ann" keeps its
        /// leading space and shows as "Smith,  Ann" in CrewFullName.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewFirstName;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CrewFirstName, value))
                {
                    this.Entity.CrewFirstName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.CrewFirstName);
            }
        }

        /// <summary>
        /// object.Equals treats null and "" as different. Changing the last name from null to an
        /// empty string therefore marks the record dirty, although CrewFullName reads the same
        /// before and after.
        /// </summary>
        public string CrewLastName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewLastName;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CrewLastName, value))
                {
                    this.Entity.CrewLastName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.CrewLastName);
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselName;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // When exactly one side is null, object.Equals returns false. Clearing an existing
                // vessel name to null therefore counts as a change.
                if (!object.Equals(this.Entity.VesselName, value))
                {
                    this.Entity.VesselName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.VesselName);
            }
        }

        /// <summary>
        /// The Old and New date pairs and their Delta values are stored independently. No setter
        /// here recomputes DeltaStartDate or DeltaEndDate when a date changes, so callers must keep
        /// them consistent.
        /// </summary>
        public DateTime? OldStartDate
        {
            get
            {
                // new DateTime?() is a nullable with no value, the same as null. An unattached
                // wrapper and a record with no old start date read identically.
                return this.Entity == null ? new DateTime?() : this.Entity.OldStartDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // Nullable DateTime values are compared by value. Null equals null, and a null
                // compared with a date counts as a change.
                if (!object.Equals(this.Entity.OldStartDate, value))
                {
                    // The DateTime comparison uses ticks and ignores Kind. A local value and a UTC
                    // value with the same ticks count as equal and do not mark the record dirty.
                    // The same day at a different time does count as a change.
                    this.Entity.OldStartDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.OldStartDate);
            }
        }

        public DateTime? NewStartDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.NewStartDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.NewStartDate, value))
                {
                    this.Entity.NewStartDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.NewStartDate);
            }
        }

        /// <summary>
        /// This is a plain stored number. It is not derived from OldStartDate and NewStartDate in
        /// this class.
        /// </summary>
        public int? DeltaStartDate
        {
            get
            {
                return this.Entity == null ? new int?() : this.Entity.DeltaStartDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // Boxing an int? with a value yields a boxed int, and boxing an empty one yields
                // null. Setting 3 over a stored 3 is not a change, but setting 0 over null is.
                if (!object.Equals(this.Entity.DeltaStartDate, value))
                {
                    this.Entity.DeltaStartDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int?>(() => this.DeltaStartDate);
            }
        }

        public DateTime? OldEndDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.OldEndDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.OldEndDate, value))
                {
                    this.Entity.OldEndDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.OldEndDate);
            }
        }

        public DateTime? NewEndDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.NewEndDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.NewEndDate, value))
                {
                    // No setter checks the order of dates. An end date earlier than its start date
                    // is stored as given.
                    this.Entity.NewEndDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.NewEndDate);
            }
        }


        /// <summary>
        /// This is stored as given, like DeltaStartDate. Changing OldEndDate or NewEndDate does not
        /// update it.
        /// </summary>
        public int? DeltaEndDate
        {
            get
            {
                return this.Entity == null ? new int?() : this.Entity.DeltaEndDate;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // Example: with 5 stored, assigning 5 leaves the dirty state alone, while
                // assigning null marks the record dirty. Both assignments still raise the
                // notification.
                if (!object.Equals(this.Entity.DeltaEndDate, value))
                {
                    this.Entity.DeltaEndDate = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<int?>(() => this.DeltaEndDate);
            }
        }

        /// <summary>
        /// No length or content check is applied. Any string, null included, goes straight to the
        /// entity.
        /// </summary>
        public string SourceDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SourceDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.SourceDescription, value))
                {
                    this.Entity.SourceDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.SourceDescription);
            }
        }

        public string ImpactedCellDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ImpactedCellDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ImpactedCellDescription, value))
                {
                    this.Entity.ImpactedCellDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.ImpactedCellDescription);
            }
        }

        /// <summary>
        /// Free text is not trimmed. A trailing space makes the value differ from the stored one,
        /// so the record is marked dirty.
        /// </summary>
        public string NotesDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NotesDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.NotesDescription, value))
                {
                    this.Entity.NotesDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.NotesDescription);
            }
        }

        /// <summary>
        /// The value is held as a string and stored exactly as given. The setter changes no other
        /// field.
        /// </summary>
        public string SetId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SetId;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.SetId, value))
                {
                    this.Entity.SetId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.SetId);
            }
        }

        /// <summary>
        /// Changing the crew id here leaves the name, rank and vessel fields as they were. Those
        /// fields stay unchanged until each one is set separately.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewId;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CrewId, value))
                {
                    this.Entity.CrewId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.CrewId);
            }
        }

        /// <summary>
        /// Setting this marks the wrapper dirty like any other field. Loading values through these
        /// setters after the wrapper starts tracking will therefore flag the record as edited.
        /// </summary>
        public DateTime? AcknowledgeOn
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.AcknowledgeOn;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.AcknowledgeOn, value))
                {
                    this.Entity.AcknowledgeOn = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.AcknowledgeOn);
            }
        }

        public string AcknowledgeByName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AcknowledgeByName;
            }
            set
            {
                if (this.Entity == null)
                    return;
                // The acknowledging name and AcknowledgeOn are separate setters, and setting one
                // leaves the other unchanged. To record both, a caller sets each of them.
                if (!object.Equals(this.Entity.AcknowledgeByName, value))
                {
                    this.Entity.AcknowledgeByName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.AcknowledgeByName);
            }
        }

        public DateTime? ConfirmationExpired
        {
            get
            {
                // The getter returns only the stored date. Nothing here compares it with the
                // current time, so it reads the same whether or not that date has passed.
                return this.Entity == null ? new DateTime?() : this.Entity.ConfirmationExpired;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.ConfirmationExpired, value))
                {
                    this.Entity.ConfirmationExpired = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.ConfirmationExpired);
            }
        }

        /// <summary>
        /// The short code and RankDescription are stored separately. Changing the code does not
        /// update the description, or the reverse.
        /// </summary>
        public string RankShortCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RankShortCode;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.RankShortCode, value))
                {
                    this.Entity.RankShortCode = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.RankShortCode);
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RankDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.RankDescription, value))
                {
                    this.Entity.RankDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.RankDescription);
            }
        }

        /// <summary>
        /// This is plain stored text, and it has no link to the other cell description fields of
        /// this class.
        /// </summary>
        public string PlanningCellDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PlanningCellDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PlanningCellDescription, value))
                {
                    this.Entity.PlanningCellDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.PlanningCellDescription);
            }
        }

        /// <summary>
        /// This works like the other description setters, and a change marks the record dirty
        /// through AddConditionalIsDirty.
        /// </summary>
        public string CMPCellDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CMPCellDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CMPCellDescription, value))
                {
                    this.Entity.CMPCellDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.CMPCellDescription);
            }
        }

        /// <summary>
        /// Like UpdatedOn, a changed value here goes through AddConditionalIsDirty. Writing audit
        /// values counts as an edit of the record.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.UpdatedBy, value))
                {
                    this.Entity.UpdatedBy = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.UpdatedBy);
            }
        }

        /// <summary>
        /// This is tracked like user-edited fields. Writing audit values through this setter counts
        /// as a change for the dirty state.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.UpdatedOn;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.UpdatedOn, value))
                {
                    this.Entity.UpdatedOn = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<DateTime?>(() => this.UpdatedOn);
            }
        }

        /// <summary>
        /// This is independent of RankShortCode and RankDescription. Each rank field is set on its
        /// own and none of them updates another.
        /// </summary>
        public string RankCategoryDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RankCategoryDescription;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.RankCategoryDescription, value))
                {
                    this.Entity.RankCategoryDescription = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>(() => this.RankCategoryDescription);
            }
        }


        #endregion
    }
}
