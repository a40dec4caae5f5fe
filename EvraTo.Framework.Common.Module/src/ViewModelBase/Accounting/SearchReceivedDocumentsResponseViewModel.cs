/*
 * Wraps a received-document search result for binding. It passes its dates and value through to
 * the entity, marking the record dirty only on a real change. It also exposes date-only copies of
 * the timestamps so rows can be compared or filtered by day.
 */
using System;

using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class SearchReceivedDocumentsResponseViewModel : BaseEntityWrapper<SearchReceivedDocumentsResponse>
    {
        /// <summary>
        /// With no entity the set is ignored. PropertyChanged is raised on every set while an
        /// entity exists, whether or not the value changed.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return this.Entity != null ? this.Entity.UpdatedOn : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return this.Entity != null ? this.Entity.CreatedOn : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        /// <summary>
        /// Keeps the calendar day and drops the time, so an update at 14:35 yields midnight of the
        /// same day. With no entity or no timestamp the result is null.
        /// </summary>
        public DateTime? UpdatedOnFilterdDate
        {
            get
            {
                if (this.Entity != null && this.Entity.UpdatedOn != null && this.Entity.UpdatedOn.HasValue)
                    return this.Entity.UpdatedOn.Value.Date;
                else
                    return default(DateTime?);
            }
        }

        public DateTime? CreatedOnFilterdDate
        {
            get
            {
                if (this.Entity != null && this.Entity.CreatedOn != null && this.Entity.CreatedOn.HasValue)
                    return this.Entity.CreatedOn.Value.Date;
                else
                    return default(DateTime?);
            }
        }

        /// <summary>
        /// Null is a valid stored value; setting null over a stored amount counts as a change and
        /// marks the record dirty.
        /// </summary>
        public decimal? Value
        {
            get
            {
                return this.Entity != null ? this.Entity.Value : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }
    }
}
