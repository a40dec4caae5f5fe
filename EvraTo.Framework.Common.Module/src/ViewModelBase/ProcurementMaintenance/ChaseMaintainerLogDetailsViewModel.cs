/*
 * Wraps a chase log entry and exposes its local and UTC timestamps as editable nullable values. It
 * also offers read-only, date-only strings for display. Each setter writes to the entity and marks
 * the wrapper dirty only when an entity exists and the value differs. Change notification is
 * raised on every write that has an entity. The date strings are computed on each read.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ProcurementMaintenance
{
    public class ChaseMaintainerLogDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.ChaseMaintainerLogDetails>
    {
        #region Property Changes

        public DateTime? LocalDateTime
        {
            // Returns null when no entity is attached, the same as an unset timestamp.
            get => this.Entity?.LocalDateTime;
            set
            {
                if (this.Entity != null)
                {
                    // Equals compares the nullable values, so assigning null over null counts as
                    // no change.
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
        public string LocalDate
        {
            get
            {
                if( this.Entity != null && this.Entity.LocalDateTime != null  )
                {
                    // Gives a two-digit day, an abbreviated month name and a four-digit year,
                    // using the current culture. The time of day is dropped.
                    return this.Entity.LocalDateTime.Value.ToString("dd MMM yyyy");
                } else
                {
                    return null;
                }
            }
        }
        public string UTCDate
        {
            get
            {
                if (this.Entity != null && this.Entity.UTCDateTime != null)
                {
                    // This uses the same day-month-year form as LocalDate, applied to the UTC
                    // value.
                    return this.Entity.UTCDateTime.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
