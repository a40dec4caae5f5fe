/*
 * Wraps an EntityStockAuditLogDetail for binding. Its timestamps, action, description and updater
 * fields are exposed as pass-through properties that write to the entity, mark the wrapper dirty
 * only on a real change and always notify. OnInitialised adds date-only copies of the UTC and
 * local timestamps in UTCDate and LocalDate, which live on the wrapper rather than in the entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityStockAuditLogDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityStockAuditLogDetail>
    
    {
        /// <summary>
        /// Returns null both when Entity is null and when the entity holds no local time. The
        /// setter is ignored entirely while Entity is null, and otherwise notifies even when the
        /// value is unchanged.
        /// </summary>
        public DateTime? LocalDateTime
        {
            get { return Entity != null ? Entity.LocalDateTime : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocalDateTime);
                }
            }
        }
        public DateTime? UTCDateTime
        {
            get { return Entity != null ? Entity.UTCDateTime : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UTCDateTime, value))
                    {
                        Entity.UTCDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UTCDateTime);
                }
            }
        }

        public string Action
        {
            get { return Entity != null ? Entity.Action : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string UpdateBy
        {
            get { return Entity != null ? Entity.UpdateBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateBy, value))
                    {
                        Entity.UpdateBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdateBy);
                }
            }
        }
        public string UpdateByRoleIdentifier
        {
            get { return Entity != null ? Entity.UpdateByRoleIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateByRoleIdentifier, value))
                    {
                        Entity.UpdateByRoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdateByRoleIdentifier);
                }
            }
        }

        #region Private Method 

        /// <summary>
        /// Truncates each timestamp to midnight of its own day through .Date, which keeps the
        /// DateTimeKind; for example, 14:30 becomes 00:00 of the same day. A null timestamp leaves
        /// the matching date property unchanged instead of clearing it.
        /// </summary>
        private void OnInitialised()
        {
            #region UTCDate
            // The UTC and local values are truncated separately, so near midnight the two derived
            // dates can fall on different days.
            if (UTCDateTime.HasValue)
            {
                this.UTCDate = UTCDateTime.Value.Date;
            }

            #endregion

            #region LocalDate
            if (LocalDateTime.HasValue)
            {
                this.LocalDate = LocalDateTime.Value.Date;
            }
            #endregion
        }

        #endregion

        #region Properties
        DateTime? _utcDate;
        /// <summary>
        /// A derived value kept only on the wrapper. Setting it neither touches Entity nor marks
        /// the wrapper dirty, and it notifies on every assignment.
        /// </summary>
        public DateTime? UTCDate
        {
            get
            {
                return _utcDate;
            }
            set
            {
                _utcDate = value;
                RaisePropertyChanged(() => this.UTCDate);
            }
        }

        DateTime? _localDate;
        /// <summary>
        /// Filled by OnInitialised from LocalDateTime; like UTCDate, it is not written back to the
        /// entity.
        /// </summary>
        public DateTime? LocalDate
        {
            get
            {
                return _localDate;
            }
            set
            {
                _localDate = value;
                RaisePropertyChanged(() => this.LocalDate);
            }
        }
        #endregion
    }
}
