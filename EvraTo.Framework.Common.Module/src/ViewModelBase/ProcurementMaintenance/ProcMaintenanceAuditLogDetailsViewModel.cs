/*
 * Adds the audit entry's timestamps to the same wrapper. Three nullable date-times are editable
 * and use the shared dirty-tracking pattern. Two non-nullable dates are read-only and never report
 * a missing value.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ProcurementMaintenance
{
    public partial class ProcMaintenanceAuditLogDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Purchasing.ProcMaintenanceAuditLogDetails>
    {
        #region Property Changes
        public DateTime? UpdatedOn
        {
            get => this.Entity?.UpdatedOn;
            set
            {
                if (this.Entity != null)
                {
                    // Equals on DateTime compares ticks and ignores Kind, so the same moment
                    // marked Local and then Utc counts as unchanged.
                    if (!Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        public DateTime? LocalDateTime
        {
            // LocalDateTime and UTCDateTime are stored separately, so setting one does not update
            // the other.
            get => this.Entity?.LocalDateTime;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LocalDateTime, value))
                    {
                        this.Entity.LocalDateTime = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LocalDateTime);
                }
            }
        }

        public DateTime? UTCDateTime
        {
            get => this.Entity?.UTCDateTime;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.UTCDateTime, value))
                    {
                        this.Entity.UTCDateTime = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UTCDateTime);
                }
            }
        }
        /// <summary>
        /// Falls back to DateTime.MinValue when there is no entity or no value. Unlike the nullable
        /// properties above, this one never returns null.
        /// </summary>
        public DateTime LocalDate
        {
            // These properties have no setter, so their values cannot be edited or marked dirty
            // through the wrapper.
            get => this.Entity?.LocalDate ?? default;
        }
        public DateTime UTCDate
        {
            get => this.Entity?.UTCDate ?? default;
        }

        #endregion
    }
}
