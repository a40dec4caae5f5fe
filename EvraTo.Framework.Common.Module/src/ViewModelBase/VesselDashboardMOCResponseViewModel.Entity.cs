/*
 * Wraps a management-of-change response for a vessel dashboard. A vessel id and three counts read
 * and write through to the entity, and OnInitialised turns the counts into three
 * LandingPageDetails tiles typed with ManagementOfChangeCount members. Each tile's command is
 * ActionMethod, which forwards a clicked tile to the owner's ActionCommandMethod when one is set.
 * Tile values are copied once, so the entity must carry its counts before OnInitialised runs.
 * Cleanup clears the delegate, then cleans up and releases each tile.
 */
using EvraTo.Contracts.Custom.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselDashboardMOCResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardMOCResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDashboardMOCResponseViewModel : BaseEntityWrapper<VesselDashboardMOCResponse>
    {
        /// <summary>
        /// Owner callback for clicks on the change-control tiles; null leaves the tiles inert.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        public string VesselId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                // With no entity attached, a vessel id assigned here is dropped without a change
                // notice.
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.VesselId, value) == false))
                    {
                        base.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Each count reads 0 without an entity. When written, it marks the wrapper dirty only if
        /// the new value differs from the entity's.
        /// </summary>
        public int ApprovalPendingCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.ApprovalPendingCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.ApprovalPendingCount, value) == false))
                    {
                        base.Entity.ApprovalPendingCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApprovalPendingCount);
                }
            }
        }

        public int ExpiredPermitCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.ExpiredPermitCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // Suppose the entity holds 4 expired permits. Writing 4 leaves the dirty state
                    // as it was but still raises the notice below; writing 0 stores 0 and marks
                    // the wrapper dirty.
                    if ((object.Equals(base.Entity.ExpiredPermitCount, value) == false))
                    {
                        base.Entity.ExpiredPermitCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpiredPermitCount);
                }
            }
        }

        public int OpenEscalationsCount
        {
            get
            {
                return (base.Entity == null) ? 0 : base.Entity.OpenEscalationsCount;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.OpenEscalationsCount, value) == false))
                    {
                        base.Entity.OpenEscalationsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OpenEscalationsCount);
                }
            }
        }
        /// <summary>
        /// Tiles copy the counts at initialisation and keep no link to the entity, so a count set
        /// later is not shown.
        /// </summary>
        void OnInitialised()
        {
            // ExpiredPermitCount is read through its getter, so a missing entity yields a tile
            // with a value of 0 rather than a null dereference.
            ExpiredPermit = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ExpiredPermitCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.ExpiredPermits
            };
            // Binding ActionMethod creates a delegate that holds this view model, which keeps the
            // view model reachable from each tile until Cleanup nulls the tiles.
            OpenEscalations = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OpenEscalationsCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.OpenEscalations
            };
            // The order tiles are created in differs from the order the count properties are
            // declared; nothing here relies on either order.
            ApprovalPending = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ApprovalPendingCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.ApprovalPending
            };
        }
        /// <summary>
        /// A null delegate makes the click a no-op. The tile passed in is forwarded as it is, so
        /// the owner can switch on its Type.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod.Invoke(details);
            }
        }
        /// <summary>
        /// Clears the callback first so no click is forwarded during teardown; base.Cleanup is not
        /// called here.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // The null checks let Cleanup run before the tiles exist or more than once. Each tile
            // gets its own Cleanup before its reference is dropped.
            if (ExpiredPermit != null)
            {
                ExpiredPermit.Cleanup();
                ExpiredPermit = null;
            }
            if (OpenEscalations != null)
            {
                OpenEscalations.Cleanup();
                OpenEscalations = null;
            }
            if (ApprovalPending != null)
            {
                ApprovalPending.Cleanup();
                ApprovalPending = null;
            }
        }

        /// <summary>
        /// Tile properties hold null until OnInitialised assigns them and again after Cleanup. Set
        /// receives the backing field by reference to store the tile.
        /// </summary>
        private LandingPageDetails _approvalPending;
        public LandingPageDetails ApprovalPending
        {
            get { return _approvalPending; }
            set { Set(() => ApprovalPending, ref _approvalPending, value); }
        }

        private LandingPageDetails _expiredPermit;
        public LandingPageDetails ExpiredPermit
        {
            get { return _expiredPermit; }
            set { Set(() => ExpiredPermit, ref _expiredPermit, value); }
        }

        private LandingPageDetails _openEscalations;
        public LandingPageDetails OpenEscalations
        {
            get { return _openEscalations; }
            set { Set(() => OpenEscalations, ref _openEscalations, value); }
        }
    }
}
