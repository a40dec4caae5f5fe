/*
 * Wraps a PortAvailableService entity as a bindable view model, exposing each of its fields as a
 * property that reads through to the entity and writes back into it. Every property follows one
 * pattern. The getter returns the type's default (null, false or zero) when no entity is attached,
 * and the setter does nothing at all in that case. When an entity is present, the setter writes
 * the value and calls AddConditionalIsDirty only if the value actually differs. It then raises a
 * change notification either way, so bound controls refresh even on a same-value write.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity lives in the base wrapper as Entity; this class adds no state of its own, so
    /// everything it shows is the entity's current field values.
    /// </summary>
    public class PortAvailableServiceViewModel : BaseEntityWrapper<PortAvailableService>
    {
        public string PstId
        {
            // With a null entity this reads as null rather than throwing, so a binding against an
            // empty wrapper shows blank.
            get { return this.Entity == null ? default(string) : this.Entity.PstId; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so clearing an already-null id,
                    // or setting null over a set one, is compared correctly without a separate
                    // null check.
                    if (!object.Equals(this.Entity.PstId, value))
                    {
                        this.Entity.PstId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised outside the inequality check, so writing the same value still
                    // notifies but leaves the dirty state untouched.
                    this.RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        public string Type
        {
            get { return this.Entity == null ? default(string) : this.Entity.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        public string Service
        {
            get { return this.Entity == null ? default(string) : this.Entity.Service; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Service, value))
                    {
                        this.Entity.Service = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Service);
                }
            }
        }

        public string PstParentId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PstParentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PstParentId, value))
                    {
                        this.Entity.PstParentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PstParentId);
                }
            }
        }

        public bool IsActive
        {
            // A missing entity reads as false here, which a view cannot tell apart from an
            // inactive service.
            get { return this.Entity == null ? default(bool) : this.Entity.IsActive; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public decimal SortOrder
        {
            get { return this.Entity == null ? default(decimal) : this.Entity.SortOrder; }
            set
            {
                if (this.Entity != null)
                {
                    // The decimals are boxed and compared by value, so 1.0 and 1.00 count as
                    // equal: setting 1.00 over a stored 1.0 neither writes nor marks dirty, though
                    // it still notifies.
                    if (!object.Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }

        public decimal ServiceSortOrder
        {
            get { return this.Entity == null ? default(decimal) : this.Entity.ServiceSortOrder; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceSortOrder, value))
                    {
                        this.Entity.ServiceSortOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ServiceSortOrder);
                }
            }
        }

        public string PsmId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PsmId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsmId, value))
                    {
                        this.Entity.PsmId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PsmId);
                }
            }
        }

        public string PrtId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PrtId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PrtId, value))
                    {
                        this.Entity.PrtId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PrtId);
                }
            }
        }
    }
}
