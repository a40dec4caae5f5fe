/*
 * Exposes three DateTime fields of a wrapped IhmProviderAuditLogResponse entity as bindable
 * properties. Each property reads through to the entity and writes back to it. A write marks the
 * wrapper dirty through AddConditionalIsDirty only when the value really changes, then raises a
 * change notification. With no entity attached, reads yield default(DateTime) and writes are
 * dropped without notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Represents a Model that wraps a POCO class.
    /// </summary>

    public class IhmProviderAuditLogResponseViewModel : BaseEntityWrapper<IhmProviderAuditLogResponse>
    {
        #region Properties
        public DateTime IpaCreatedOn
        {
            // With no entity attached the getter returns DateTime.MinValue, so bindings get a
            // value instead of failing on a null entity.
            get { return (this.Entity == null) ? default(DateTime) : this.Entity.IpaCreatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed values, so assigning the same timestamp
                    // again leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.IpaCreatedOn, value))
                    {
                        this.Entity.IpaCreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    // Notification fires whenever an entity exists, even if the value did not
                    // change.
                    RaisePropertyChanged(() => IpaCreatedOn);
                }
            }
        }

        public DateTime IpaUpdatedOn
        {
            get { return (this.Entity == null) ? default(DateTime) : this.Entity.IpaUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IpaUpdatedOn, value))
                    {
                        this.Entity.IpaUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IpaUpdatedOn);
                }
            }
        }

        public DateTime IpaUpdatedUtc
        {
            get { return (this.Entity == null) ? default(DateTime) : this.Entity.IpaUpdatedUtc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IpaUpdatedUtc, value))
                    {
                        this.Entity.IpaUpdatedUtc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IpaUpdatedUtc);
                }
            }
        }
        #endregion

    }
}
