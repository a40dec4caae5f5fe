/*
 * Exposes an audit entry's local and UTC timestamps as editable nullable values, plus two
 * read-only day-level strings derived from them. Setters write through to Entity only on a real
 * change and call AddConditionalIsDirty then. They notify whenever an Entity exists.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Wrapper Class for <see cref="CollectorUserAuditLogDetailsViewModel"/>
    /// </summary>
    public partial class CollectorUserAuditLogDetailsViewModel : BaseEntityWrapper<CollectorUserAuditLogDetails>
    {
        public DateTime? LocalDateTime
        {
            get { return Entity == null ? null : Entity.LocalDateTime; }
            set
            {
                if (Entity != null)
                {
                    // Equals(null, null) is true, so clearing an already empty timestamp neither
                    // writes nor calls AddConditionalIsDirty.
                    if (!Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        AddConditionalIsDirty();
                    }
                    // Only LocalDateTime is announced here. LocalDate, which is computed from it,
                    // gets no notification from this setter.
                    RaisePropertyChanged(() => LocalDateTime);
                }
            }
        }
        public DateTime? UTCDateTime
        {
            get { return Entity == null ? null : Entity.UTCDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UTCDateTime, value))
                    {
                        Entity.UTCDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UTCDateTime);
                }
            }
        }

        public string LocalDate
        {
            get
            {
                // The result is null when there is no Entity or no timestamp. Otherwise the date
                // is formatted as a two-digit day, an abbreviated month name from the current
                // culture and a four-digit year, and the time is dropped.
                if (Entity != null && Entity.LocalDateTime.HasValue)
                {
                    return Entity.LocalDateTime.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }

        public string UTCDate
        {
            get
            {
                if (Entity != null && Entity.UTCDateTime.HasValue)
                {
                    return Entity.UTCDateTime.Value.ToString("dd MMM yyyy");
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
