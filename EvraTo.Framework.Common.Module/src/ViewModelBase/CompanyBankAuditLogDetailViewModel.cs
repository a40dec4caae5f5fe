/*
 * Wraps a CompanyBankAuditLogDetail entity so its fields can be bound in a view: five strings and
 * two nullable timestamps. Each getter yields null while no entity is wrapped, and each setter is
 * ignored in that case. Otherwise the setter writes the value through, marks the row dirty via the
 * base wrapper only when object.Equals reports a change, and raises PropertyChanged regardless.
 * The class declares no fields, so all its state is the wrapped entity plus whatever the base
 * wrapper keeps.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CompanyBankAuditLogDetailViewModel : BaseEntityWrapper<CompanyBankAuditLogDetail>
    {
        #region Properties
        #region CoyId
        /// <summary>
        /// The comparison uses object.Equals, so for these strings a change in letter case or a
        /// trailing space counts as different and marks the row dirty.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity == null ? null : this.Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        #endregion

        #region ActionMessage
        public string ActionMessage
        {
            get { return this.Entity == null ? null : this.Entity.ActionMessage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ActionMessage, value))
                    {
                        this.Entity.ActionMessage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionMessage);
                }
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Event is an ordinary string property here, not a C# event. Assigning it only updates the
        /// entity and raises PropertyChanged.
        /// </summary>
        public string Event
        {
            get { return this.Entity == null ? null : this.Entity.Event; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.Event, value))
                    {
                        this.Entity.Event = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Event);
                }
            }
        }
        #endregion

        #region UpdatedBy
        public string UpdatedBy
        {
            get { return this.Entity == null ? null : this.Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        #endregion

        #region UpdatorRole
        public string UpdatorRole
        {
            get { return this.Entity == null ? null : this.Entity.UpdatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatorRole, value))
                    {
                        this.Entity.UpdatorRole = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatorRole);
                }
            }
        }
        #endregion

        #region LogDate
        /// <summary>
        /// For the nullable timestamps, the getter's null covers both a missing entity and an
        /// entity with no date. object.Equals treats two nulls as equal and null versus a value as
        /// a change. So clearing a set date marks the row dirty, while clearing an already empty
        /// one does not.
        /// </summary>
        public DateTime? LogDate
        {
            get { return this.Entity == null ? null : this.Entity.LogDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDate);
                }
            }
        }
        #endregion

        #region LogDateUTC
        /// <summary>
        /// LogDateUTC is stored separately from LogDate. Setting one never updates or notifies the
        /// other, so keeping the two consistent is left to the caller.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get { return this.Entity == null ? null : this.Entity.LogDateUTC; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.LogDateUTC, value))
                    {
                        this.Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDateUTC);
                }
            }
        }
        #endregion
        #endregion

    }
}
