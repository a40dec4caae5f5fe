/*
 * Wraps an audit-log detail entity so that each of its fields can be bound as a property. Every
 * getter reads straight through to Entity and returns null while no entity is attached. Every
 * setter does nothing when Entity is null. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when object.Equals finds a difference, then calls
 * RaisePropertyChanged whether or not anything changed. No field in this class holds the values,
 * so the entity must be attached before any value set here is kept.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no state of its own. Entity and the dirty and notification helpers come from
    /// BaseEntityWrapper.
    /// </summary>
    public class OperatingChartAuditLogDetailViewModel : BaseEntityWrapper<OperatingChartAuditLogDetail>
    {
        public string ChartHeaderId
        {
            get { return Entity != null ? this.Entity.ChartHeaderId : null; }
            // A value assigned while Entity is null is dropped silently and raises no
            // notification, so a later read still returns null.
            set
            {
                if (Entity != null)
                {
                    {
                        // object.Equals compares without throwing when either side is null. Null
                        // to null counts as unchanged and does not mark the wrapper dirty.
                        if (!object.Equals(this.Entity.ChartHeaderId, value))
                        {
                            Entity.ChartHeaderId = value;
                            AddConditionalIsDirty();
                        }
                        // This call sits outside the change check, so assigning the same string
                        // again still notifies listeners but leaves the dirty state alone.
                        RaisePropertyChanged(() => this.ChartHeaderId);
                    }
                }
            }
        }
        public string ActionMessage
        {
            get { return Entity != null ? this.Entity.ActionMessage : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.ActionMessage, value))
                        {
                            Entity.ActionMessage = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.ActionMessage);
                    }
                }
            }
        }
        public string Event
        {
            get { return Entity != null ? this.Entity.Event : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Event, value))
                        {
                            Entity.Event = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Event);
                    }
                }
            }
        }
        public string UpdatedBy
        {
            get { return Entity != null ? this.Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.UpdatedBy, value))
                        {
                            Entity.UpdatedBy = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.UpdatedBy);
                    }
                }
            }
        }
        public string UpdatorRole
        {
            get { return Entity != null ? this.Entity.UpdatorRole : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.UpdatorRole, value))
                        {
                            Entity.UpdatorRole = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.UpdatorRole);
                    }
                }
            }
        }
        public DateTime? LogDate
        {
            get { return Entity != null ? this.Entity.LogDate : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        // The nullable values are boxed for object.Equals. Two DateTime values
                        // with the same ticks are equal even when their Kind differs, so a value
                        // that differs only in Kind is neither written nor marked dirty.
                        if (!object.Equals(this.Entity.LogDate, value))
                        {
                            Entity.LogDate = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.LogDate);
                    }
                }
            }
        }
        public DateTime? LogDateUTC
        {
            // Kept apart from LogDate, and nothing here converts between the two, so each one must
            // be set on its own.
            get { return Entity != null ? this.Entity.LogDateUTC : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.LogDateUTC, value))
                        {
                            Entity.LogDateUTC = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.LogDateUTC);
                    }
                }
            }
        }

    }

   
}
