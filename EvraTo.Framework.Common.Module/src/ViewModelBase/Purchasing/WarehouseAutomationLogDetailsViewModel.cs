/*
 * Wraps a warehouse automation log details entity so a view can bind to it. The two nullable
 * timestamps read through to the entity, and on a real change they write back and mark the wrapper
 * dirty. Two read-only strings show those timestamps as dates only.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class WarehouseAutomationLogDetailsViewModel : BaseEntityWrapper<WarehouseAutomationLogDetails>
    {
        #region Entity Wrapper
        /// <summary>
        /// Gets or Sets LocalDateTime
        /// </summary>
        public DateTime? LocalDateTime
        {
            get => Entity?.LocalDateTime;
            set
            {
                // With no entity the setter does nothing. With an entity, the change notification
                // is raised even when the value is unchanged.
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalDateTime, value))
                    {
                        Entity.LocalDateTime = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalDateTime);
                }
            }
        }

        /// <summary>
        /// Gets or Sets UTCDateTime
        /// </summary>
        public DateTime? UTCDateTime
        {
            get => Entity?.UTCDateTime;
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
        #endregion Entity Wrapper

        #region Dynamic Properties
        public string LocalDate
        {
            // Returns null when the entity or the timestamp is null. Otherwise it shows day,
            // abbreviated month name and four-digit year in the current culture, without the time.
            get => Entity?.LocalDateTime?.ToString("dd MMM yyyy");
        }

        public string UTCDate
        {
            get => Entity?.UTCDateTime?.ToString("dd MMM yyyy");
        }
        #endregion
    }
}
