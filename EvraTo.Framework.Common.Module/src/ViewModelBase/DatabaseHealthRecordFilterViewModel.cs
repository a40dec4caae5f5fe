/*
 * Wraps a DatabaseHealthRecordFilter entity so a view can bind to its site, date range, report
 * view and latest-report flag. Each getter reads straight from the wrapped entity and falls back
 * to a default when there is no entity. Each setter does nothing without an entity. When the new
 * value differs, the setter writes it to the entity and calls AddConditionalIsDirty, and it raises
 * a property change on every assignment. Constructors either wrap a supplied entity or create a
 * new one, and pass different flags to the base accordingly.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DatabaseHealthRecordFilterViewModel : BaseEntityWrapper<DatabaseHealthRecordFilter>
    {
        #region Properties
        public int? SiteId
        {
            // With no entity, reading returns null rather than throwing.
            get { return Entity == null ? default(int?) : Entity.SiteId; }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullables treats null and null as equal, so clearing an already
                    // empty SiteId does not mark dirty. Setting 5 when SiteId is already 5 skips
                    // the write and the dirty call.
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh after any set
                    // while an entity exists.
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public int? ReportViewId
        {
            get { return Entity == null ? default(int?) : Entity.ReportViewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportViewId, value))
                    {
                        Entity.ReportViewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportViewId);
                }
            }
        }
        public bool IsLatestReport
        {
            // No entity reads as false, not null, since the flag is a plain bool.
            get { return Entity != null && Entity.IsLatestReport; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLatestReport, value))
                    {
                        Entity.IsLatestReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLatestReport);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Forwards with isStartMarkingDirty set to true.
        /// </summary>
        public DatabaseHealthRecordFilterViewModel(DatabaseHealthRecordFilter entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public DatabaseHealthRecordFilterViewModel(DatabaseHealthRecordFilter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DatabaseHealthRecordFilterViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh, empty entity and passes true as the third base argument, where the
        /// entity-taking overload passes false.
        /// </summary>
        public DatabaseHealthRecordFilterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DatabaseHealthRecordFilter(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Entity setup is left to the base parameterless constructor. If Entity stays null, every
        /// setter here does nothing.
        /// </summary>
        public DatabaseHealthRecordFilterViewModel()
        {
        }

        #endregion
    }
}
