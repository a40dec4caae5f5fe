/*
 * Presents a dry-dock order statistics record to data binding as a vessel id plus five order
 * counts, each read from and written to the wrapped Entity. Every property follows one pattern:
 * reads fall back to null or 0 while no entity is attached, and writes are dropped in that case.
 * Assigning an equal value leaves the dirty state alone but still raises the change notification,
 * so bound views refresh either way.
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
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged come from the base wrapper; this
    /// class adds only pass-through properties over them.
    /// </summary>
    public class DryDockOrderLinkStatisticsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DryDock.DryDockOrderLinkStatistics>
    {
        #region Public View Model Methods

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no entity the assignment is lost and no notification is raised, so attach
                // the entity before binding values into it.
                if (Entity != null)
                {
                    // Equals compares the values, so assigning 5 over an existing 5 skips the
                    // dirty mark and only a real change counts as an edit.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so the view is notified even when nothing
                    // changed.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public int AllCount
        {
            // A missing entity reads as 0, which a view cannot tell apart from a real zero count.
            get { return Entity != null ? Entity.AllCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllCount, value))
                    {
                        Entity.AllCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllCount);
                }
            }
        }

        public int InProgressCount
        {
            get { return Entity != null ? Entity.InProgressCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InProgressCount, value))
                    {
                        Entity.InProgressCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InProgressCount);
                }
            }
        }

        public int RecievedCount
        {
            get { return Entity != null ? Entity.RecievedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecievedCount, value))
                    {
                        Entity.RecievedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecievedCount);
                }
            }
        }

        public int OrderedCount
        {
            get { return Entity != null ? Entity.OrderedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderedCount, value))
                    {
                        Entity.OrderedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedCount);
                }
            }
        }

        public int DeliveryOnWayCount
        {
            get { return Entity != null ? Entity.DeliveryOnWayCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryOnWayCount, value))
                    {
                        Entity.DeliveryOnWayCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryOnWayCount);
                }
            }
        }
             

        #endregion
    }
}
