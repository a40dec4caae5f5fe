/*
 * Wraps an EntityPurchaseOrderStatusDetail for data binding, exposing each entity field as a
 * property that reads from the entity and writes back into it. Every setter follows the same
 * steps. It does nothing when no entity is wrapped. Otherwise it copies the value and calls
 * AddConditionalIsDirty only when the value differs from the stored one, then raises a change
 * notification for the property. A read-only StatusIdWithDescription joins the status id and
 * description for display.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityPurchaseOrderStatusDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityPurchaseOrderStatusDetail>
    {
        #region Properties
        /// <summary>
        /// The getter returns null while no entity is wrapped. In that state the setter discards
        /// the assigned value and raises no notification.
        /// </summary>
        public string EosId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.EosId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again does not call AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.EosId, value))
                    {
                        this.Entity.EosId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, so bound
                    // controls refresh on every assignment made while an entity is present.
                    RaisePropertyChanged(() => this.EosId);
                }
            }
        }

        public string PsoId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PsoId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsoId, value))
                    {
                        this.Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PsoId);
                }
            }
        }

        public string PsoDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PsoDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsoDescription, value))
                    {
                        this.Entity.PsoDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PsoDescription);
                }
            }
        }

        public decimal? SortOrder
        {
            get
            {
                return Entity == null ? default(decimal?) : this.Entity.SortOrder;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed, so decimal equality applies. With 1.0 stored and 1.00
                    // assigned, the values count as equal, the entity keeps 1.0 and no dirty call
                    // is made; null against null is also equal.
                    if (!object.Equals(this.Entity.SortOrder, value))
                    {
                        this.Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // With no entity the flag reads as false, the same as an entity whose flag is
                // false, so bindings cannot tell the two cases apart.
                return Entity == null ? default(bool) : this.Entity.IsActive;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        public bool IsOutstanding
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsOutstanding;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOutstanding, value))
                    {
                        this.Entity.IsOutstanding = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsOutstanding);
                }
            }
        }

        public bool IsInProgress
        {
            get
            {
                return Entity == null ? default(bool) : this.Entity.IsInProgress;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsInProgress, value))
                    {
                        this.Entity.IsInProgress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsInProgress);
                }
            }
        }
        #endregion Properties

        #region UI Convenience Proeprties
        /// <summary>
        /// Joins PsoId and PsoDescription with " - ", and a null part becomes empty. PsoId "A" with
        /// no description gives "A - ", and with no entity the result is " - ". No setter in this
        /// class raises a notification for this property.
        /// </summary>
        public string StatusIdWithDescription
        {
            get { return this.PsoId + " - " + this.PsoDescription; }
        }

        #endregion
    }
}
