/*
 * Wraps a dry-dock defect statistics model so that its vessel id and four counts can be bound and
 * edited. Each property reads from the wrapped Entity and writes back to it. A setter marks the
 * wrapper dirty only when the value really changes, but raises change notification on every
 * assignment. When Entity is null, setters neither write nor notify.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Enums;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DryDock
{
    /// <summary>
    /// Holds dry-dock defect counts for one vessel: total, open, closed and reported. The shown
    /// code does not enforce any relation between these counts.
    /// </summary>
    public class DryDockDefectLinkStatisticsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DryDock.DryDockDefectLinkStatistics>
    {
        #region Public View Model Methods

        public string VesselId
        {
            // Unlike the counts, a missing entity yields null here rather than a default value.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // A value assigned while Entity is null is dropped silently, so it is not applied
                // when an entity arrives later.
                if (Entity != null)
                {
                    // Reassigning an equal value does not mark the record dirty, but the change
                    // notification is still raised, so bindings refresh anyway.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public int TotalCount
        {
            // With no entity every count reads as 0, so an unloaded record shows zeros instead of
            // failing.
            get { return Entity != null ? Entity.TotalCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values: setting 3 over 3 skips the
                    // write and dirty mark, while setting 4 over 3 stores 4 and marks dirty.
                    if (!Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }

        /// <summary>
        /// Every count follows the same guard, compare, write, mark dirty and notify sequence as
        /// TotalCount.
        /// </summary>
        public int OpenCount
        {
            get { return Entity != null ? Entity.OpenCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenCount, value))
                    {
                        Entity.OpenCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenCount);
                }
            }
        }

        public int ClosedCount
        {
            get { return Entity != null ? Entity.ClosedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedCount, value))
                    {
                        Entity.ClosedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedCount);
                }
            }
        }

        public int ReportedCount
        {
            // Each count is stored independently, so ReportedCount is read as given and not
            // computed from the other counts.
            get { return Entity != null ? Entity.ReportedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedCount, value))
                    {
                        Entity.ReportedCount = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even for an unchanged value, so a binding refreshes
                    // after any assignment.
                    RaisePropertyChanged(() => ReportedCount);
                }
            }
        }

        #endregion
    }
}
