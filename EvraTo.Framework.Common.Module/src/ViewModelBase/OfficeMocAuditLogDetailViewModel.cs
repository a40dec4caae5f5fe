/*
 * Exposes the fields of a wrapped OfficeMocAuditLogDetail entity as bindable properties. These are
 * two timestamps plus strings for the event, its description, the old and new values, and the
 * user's name and role. Every property follows one pattern: reads fall back to a default when
 * Entity is null, and writes are ignored without an entity. AddConditionalIsDirty runs only when
 * the value differs, and a change notification follows every write made while an entity exists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Data;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMocAuditLogDetailViewModel : BaseEntityWrapper<OfficeMocAuditLogDetail>
    {
        #region Fields

        #endregion

        #region Properties

        #region OfficeMocAuditLogDetails DB Table fields
        public System.DateTime LogDateUTC
        {
            get
            {
                // LogDateUTC and LogDateLocal are separate stored values; neither is computed from
                // the other here.
                if (this.Entity != null)
                {
                    return this.Entity.LogDateUTC;
                }

                // DateTime is a value type, so without an entity the getter returns
                // DateTime.MinValue rather than null, and a view could show that as if it were a
                // real time.
                return default(System.DateTime);
            }
            set
            {

                if (this.Entity != null)
                {
                    // Both DateTime values are boxed and compared with DateTime.Equals, which
                    // compares ticks only. A value that differs only in DateTimeKind therefore
                    // counts as unchanged and is not written to the entity.
                    if (!object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.LogDateUTC);
                }

            }
        }

        public System.DateTime LogDateLocal
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.LogDateLocal;
                }

                return default(System.DateTime);
            }
            set
            {

                if (this.Entity != null)
                {
                    // This uses the same tick comparison as LogDateUTC. The value is not converted
                    // from the UTC value or checked against it.
                    if (!object.Equals(this.Entity.LogDateLocal, value))
                    {
                        this.Entity.LogDateLocal = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.LogDateLocal);
                }

            }
        }

        public string Event
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Event;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;

                        this.AddConditionalIsDirty();

                    }
                    // The notification is raised for every assignment while an entity exists,
                    // including one that leaves Event unchanged.
                    this.RaisePropertyChanged(() => this.Event);
                }

            }
        }

        public string Description
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Description;
                }

                // Like every string property in this class, this reads as null when no entity is
                // wrapped.
                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Description);
                }

            }
        }

        public string OldValue
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.OldValue;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // OldValue and NewValue are independent strings; setting one neither touches
                    // the other nor compares the two.
                    if (!object.Equals(this.Entity.OldValue, value))
                    {
                        this.Entity.OldValue = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.OldValue);
                }

            }
        }

        public string NewValue
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.NewValue;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewValue, value))
                    {
                        this.Entity.NewValue = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.NewValue);
                }

            }
        }

        public string UserName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.UserName;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // As with the other string fields, null and an empty string count as different
                    // values, so switching between them marks the wrapper dirty.
                    if (!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.UserName);
                }

            }
        }

        public string UserRole
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.UserRole;
                }

                return default(string);
            }
            set
            {

                // Writes made before an entity is attached are lost, so Entity must be assigned
                // before UserRole is set.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserRole, value))
                    {
                        this.Entity.UserRole = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.UserRole);
                }

            }
        }
        #endregion
        #endregion
    }
}
