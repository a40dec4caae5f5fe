/*
 * Presents a set of allotment status counters from an OBAllotmentStats record as bindable
 * properties, such as for a dashboard or summary panel. Each property reads its integer from the
 * wrapped entity and falls back to 0 when there is none. Each setter writes back only when the new
 * count differs, and then marks the wrapper dirty. No code here relates the counters to one
 * another, so TotalCount is never checked against, or derived from, the other counts.
 */
using System;
using System.Windows;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.CommandWpf;
using TelerikInput = Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Announcement;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.CrewFileExport;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor of its own, so instances are built through BaseEntityWrapper's
    /// parameterless constructor.
    /// </summary>
    public class OBAllotmentStatsViewModel : BaseEntityWrapper<OBAllotmentStats>
    {
        #region Properties

        /// <summary>
        /// With no entity, reads return 0 and writes are ignored without any notification. A
        /// displayed 0 can therefore mean either an empty count or a missing record.
        /// </summary>
        public int TotalCount
        {
            get { return Entity != null ? Entity.TotalCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }

        /// <summary>
        /// object.Equals on two boxed ints compares their values. Setting PendingCount from 3 to 3
        /// raises PropertyChanged without marking the wrapper dirty. Setting it from 3 to 4 updates
        /// the entity, marks the wrapper dirty and notifies.
        /// </summary>
        public int PendingCount
        {
            get { return Entity != null ? Entity.PendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingCount, value))
                    {
                        Entity.PendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingCount);
                }
            }
        }

        public int AwaitingApprovalCount
        {
            get { return Entity != null ? Entity.AwaitingApprovalCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingApprovalCount, value))
                    {
                        Entity.AwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingApprovalCount);
                }
            }
        }

        public int SubmittedToOfficeCount
        {
            get { return Entity != null ? Entity.SubmittedToOfficeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubmittedToOfficeCount, value))
                    {
                        Entity.SubmittedToOfficeCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedToOfficeCount);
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
                    if (!object.Equals(Entity.ClosedCount, value))
                    {
                        Entity.ClosedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedCount);
                }
            }
        }

        /// <summary>
        /// This count and SubmittedCount are separate fields. Changing one never adjusts the other,
        /// or any of the remaining counters.
        /// </summary>
        public int NotSubmittedCount
        {
            get { return Entity != null ? Entity.NotSubmittedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NotSubmittedCount, value))
                    {
                        Entity.NotSubmittedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotSubmittedCount);
                }
            }
        }

        public int SubmittedCount
        {
            get { return Entity != null ? Entity.SubmittedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubmittedCount, value))
                    {
                        Entity.SubmittedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedCount);
                }
            }
        }
        #endregion
    }
}
