/*
 * Wraps a VesselDashboardMOCResponse entity, exposing its vessel id and its approval-pending,
 * expired-permit and open-escalation counts as change-notifying properties. The constructor builds
 * a LandingPageDetails tile for each count, tagged with a ManagementOfChangeCount type and holding
 * a copy of the count as it stood then. All tiles route their command through ActionMethod to the
 * owner's ActionCommandMethod delegate, which may be assigned after construction. Cleanup removes
 * the delegate and cleans up and drops each tile.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls.Docking;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using FrameworkModel = EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// This is Entity Wrapper class for the entity 'VesselDashboardMOCResponse'.<br/>
    /// </summary>
    public partial class VesselDashboardMOCResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardMOCResponse>
    {
        /// <summary>
        /// Handler the owner supplies for tile activation. While it is null, activation is a no-op,
        /// and Cleanup clears it.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #region Prism Wrapper Properties
		/// <summary>
		/// With no Entity, the getter gives null and the setter does nothing. Otherwise
		/// OnVesselIdChanging may rewrite the value by ref, and a differing value is stored, marked
		/// through AddConditionalIsDirty and reported to OnVesselIdChanged. The notification is
		/// raised even for an equal value.
		/// </summary>
		public string VesselId
		{
            get { return Entity != null ? Entity.VesselId : default(string); }
			set
			{
            if (Entity != null)
            {
					OnVesselIdChanging(ref value);
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
            }
			}
		}
		/// <summary>
		/// Uses the same pattern for each count: setting 0 over a stored 0 stores nothing and marks
		/// nothing dirty, yet still raises PropertyChanged.
		/// </summary>
		public int ApprovalPendingCount
		{
            get { return Entity != null ? Entity.ApprovalPendingCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnApprovalPendingCountChanging(ref value);
					if (!object.Equals(Entity.ApprovalPendingCount, value))
					{
						Entity.ApprovalPendingCount = value;
						AddConditionalIsDirty();
						OnApprovalPendingCountChanged();
					}
					RaisePropertyChanged(() => ApprovalPendingCount);
            }
			}
		}
		public int ExpiredPermitCount
		{
            get { return Entity != null ? Entity.ExpiredPermitCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnExpiredPermitCountChanging(ref value);
					if (!object.Equals(Entity.ExpiredPermitCount, value))
					{
						Entity.ExpiredPermitCount = value;
						AddConditionalIsDirty();
						OnExpiredPermitCountChanged();
					}
					RaisePropertyChanged(() => ExpiredPermitCount);
            }
			}
		}
		public int OpenEscalationsCount
		{
            get { return Entity != null ? Entity.OpenEscalationsCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnOpenEscalationsCountChanging(ref value);
					if (!object.Equals(Entity.OpenEscalationsCount, value))
					{
						Entity.OpenEscalationsCount = value;
						AddConditionalIsDirty();
						OnOpenEscalationsCountChanged();
					}
					RaisePropertyChanged(() => OpenEscalationsCount);
            }
			}
		}
		#endregion
        #region Constructor & the Init method
        /// <summary>
        /// Always wraps a new entity. OnCreated runs first, so the tiles take the counts as they
        /// stand after it.
        /// </summary>
        public VesselDashboardMOCResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardMOCResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each of the three tiles is always created, even when its count is zero.
        /// </summary>
        private void OnInitialised()
        {
            // If ExpiredPermitCount is 2 here, ExpiredPermit.ValueData is 2. A later assignment to
            // ExpiredPermitCount goes only to the entity and leaves the tile's number unchanged.
            ExpiredPermit = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ExpiredPermitCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.ExpiredPermits
            };
            OpenEscalations = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OpenEscalationsCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.OpenEscalations
            };
            ApprovalPending = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ApprovalPendingCount),
                CommandData = ActionMethod,
                Type = ManagementOfChangeCount.ApprovalPending
            };
        }
        /// <summary>
        /// The tiles captured this method before any delegate could be assigned, so it reads
        /// ActionCommandMethod at call time and ignores the call when that delegate is null.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion

        #region Cleanup Method
        /// <summary>
        /// Clears the callback, then cleans up each tile and nulls it through its setter, which
        /// raises a property change. A second call finds everything null and does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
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
        #endregion
        /// <summary>
        /// Optional hooks for the setters above; the Changing hooks may replace the value by ref.
        /// Under C# rules, a partial method without an implementation is removed together with its
        /// calls.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnApprovalPendingCountChanging(ref int value);
        partial void OnApprovalPendingCountChanged();
        partial void OnExpiredPermitCountChanging(ref int value);
        partial void OnExpiredPermitCountChanged();
        partial void OnOpenEscalationsCountChanging(ref int value);
        partial void OnOpenEscalationsCountChanged();

        /// <summary>
        /// Backing field for the expired-permit tile. Each tile property raises PropertyChanged on
        /// every assignment, with no equality check.
        /// </summary>
        private LandingPageDetails _expiredPermit;

        public LandingPageDetails ExpiredPermit
        {
            get { return _expiredPermit; }
            set
            {
                _expiredPermit = value;
                RaisePropertyChanged(() => ExpiredPermit);
            }
        }

        private LandingPageDetails _openEscalations;

        public LandingPageDetails OpenEscalations
        {
            get { return _openEscalations; }
            set
            {
                _openEscalations = value;
                RaisePropertyChanged(() => OpenEscalations);
            }
        }

        private LandingPageDetails _approvalPending;

        public LandingPageDetails ApprovalPending
        {
            get { return _approvalPending; }
            set
            {
                _approvalPending = value;
                RaisePropertyChanged(() => ApprovalPending);
            }
        }

    }
}
