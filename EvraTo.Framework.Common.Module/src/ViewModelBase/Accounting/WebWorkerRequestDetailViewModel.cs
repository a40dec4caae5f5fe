/*
 * Wraps a web-worker request detail so it can be bound. Four nullable properties read and write
 * the entity directly. Each marks the row dirty only when the value changes and raises its change
 * on every assignment while an entity exists. TimeElapsed derives whole minutes since the last
 * update.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public class WebWorkerRequestDetailViewModel : BaseEntityWrapper<WebWorkerRequestDetail>
    {
        #region Entity Property(ies)
        public bool? IsSuccess
        {
            get
            {
                // A missing entity reads as null rather than throwing.
                return base.Entity == null ? null : base.Entity.IsSuccess;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsSuccess, value))
                    {
                        base.Entity.IsSuccess = value;
                        // Dirty is marked only on a real change; assigning the current value just
                        // raises the notification.
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSuccess);
                }
            }
        }

        public decimal? ProgPercent
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ProgPercent;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ProgPercent, value))
                    {
                        base.Entity.ProgPercent = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProgPercent);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CreatedOn;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CreatedOn, value))
                    {
                        base.Entity.CreatedOn = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        public DateTime? LastUpdatedOn
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LastUpdatedOn;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.LastUpdatedOn, value))
                    {
                        base.Entity.LastUpdatedOn = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastUpdatedOn);
                }
            }
        }
        #endregion

        public string TimeElapsed
        {
            get
            {
                // Whole minutes between the current UTC time and LastUpdatedOn, with the fraction
                // dropped by the int cast; a null LastUpdatedOn gives "0". For example, 90.7
                // minutes gives "90". The value is worked out on each read, and no change
                // notification is raised for it.
                return ((int)(!this.LastUpdatedOn.HasValue ? 0 : DateTime.UtcNow.Subtract(this.LastUpdatedOn.Value).TotalMinutes)).ToString();
            }
        }
    }
}
