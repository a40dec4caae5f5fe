/*
 * Wraps a VesselDashboardEngineLogbookResponse entity, exposing its vessel id and three logbook
 * dates as change-notifying properties and turning each date into a LandingPageDetails tile. The
 * tiles are created once in the constructor, and only for dates that hold a value, so a missing
 * date leaves its tile null. Every tile's command runs ActionMethod, which hands the tile to the
 * ActionCommandMethod delegate set by the owner. Cleanup releases the tiles and then runs the base
 * cleanup.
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
    /// This is Entity Wrapper class for the entity 'VesselDashboardEngineLogbookResponse'.<br/>
    /// </summary>
    public partial class VesselDashboardEngineLogbookResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardEngineLogbookResponse>
    {
        /// <summary>
        /// Receives the activated tile; while it is null, activation does nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #region Prism Wrapper Properties
		/// <summary>
		/// With no Entity, the getter yields null and the setter does nothing. Otherwise
		/// OnVesselIdChanging may rewrite the value by ref, and a value differing under
		/// object.Equals is stored and marked through AddConditionalIsDirty. PropertyChanged is
		/// raised whether or not anything changed.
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
		/// Uses the same pattern with a nullable date: setting null over a stored date counts as a
		/// change, while setting an equal date only raises the notification.
		/// </summary>
		public DateTime? LastApprovedDate
		{
            get { return Entity != null ? Entity.LastApprovedDate : default(DateTime?); }
			set
			{
            if (Entity != null)
            {
					OnLastApprovedDateChanging(ref value);
					if (!object.Equals(Entity.LastApprovedDate, value))
					{
						Entity.LastApprovedDate = value;
						AddConditionalIsDirty();
						OnLastApprovedDateChanged();
					}
					RaisePropertyChanged(() => LastApprovedDate);
            }
			}
		}
		public DateTime? LastSubmittedDate
		{
            get { return Entity != null ? Entity.LastSubmittedDate : default(DateTime?); }
			set
			{
            if (Entity != null)
            {
					OnLastSubmittedDateChanging(ref value);
					if (!object.Equals(Entity.LastSubmittedDate, value))
					{
						Entity.LastSubmittedDate = value;
						AddConditionalIsDirty();
						OnLastSubmittedDateChanged();
					}
					RaisePropertyChanged(() => LastSubmittedDate);
            }
			}
		}
		public DateTime? ActiveLogbookDate
		{
            get { return Entity != null ? Entity.ActiveLogbookDate : default(DateTime?); }
			set
			{
            if (Entity != null)
            {
					OnActiveLogbookDateChanging(ref value);
					if (!object.Equals(Entity.ActiveLogbookDate, value))
					{
						Entity.ActiveLogbookDate = value;
						AddConditionalIsDirty();
						OnActiveLogbookDateChanged();
					}
					RaisePropertyChanged(() => ActiveLogbookDate);
            }
			}
		}
		#endregion

        #region Constructor & the Init method
        /// <summary>
        /// Wraps a newly created entity. OnCreated runs before OnInitialised, so the date checks
        /// see the values as they stand after it.
        /// </summary>
        public VesselDashboardEngineLogbookResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselDashboardEngineLogbookResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        private void OnInitialised()
        {
            // Each tile is built from the date held at this moment, and the setter above neither
            // creates nor refreshes it. For example, if LastApprovedDate is null here,
            // LastApproved stays null unless it is assigned directly.
            if (LastApprovedDate.HasValue)
            {
                LastApproved = new LandingPageDetails()
                {
                    ValueDate = LastApprovedDate,
                    CommandData = ActionMethod,
                    Type = EngineLogbookDashboardType.LastApprovedDate

                };
            }
            if (LastSubmittedDate.HasValue)
            {
                LastSubmitted = new LandingPageDetails()
                {
                    ValueDate = LastSubmittedDate,
                    CommandData = ActionMethod,
                    Type = EngineLogbookDashboardType.LastSubmittedDate

                };
            }
            if (ActiveLogbookDate.HasValue)
            {
                ActiveLogbook = new LandingPageDetails()
                {
                    ValueDate = ActiveLogbookDate,
                    CommandData = ActionMethod,
                    Type = EngineLogbookDashboardType.ActiveLogbookDate
                };
            }
        }
        /// <summary>
        /// Tiles capture this method during construction, before any delegate can be assigned, so
        /// routing through it lets a delegate set later receive the call.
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
        /// Tiles whose date was missing were never created, so each is checked before its cleanup.
        /// Nulling them goes through the setters and raises property changes.
        /// </summary>
        public override void Cleanup()
        {
            if (LastSubmitted != null)
            {
                LastSubmitted.Cleanup();
                LastSubmitted = null;
            }
            if (LastApproved != null)
            {
                LastApproved.Cleanup();
                LastApproved = null;
            }
            if (ActiveLogbook != null)
            {
                ActiveLogbook.Cleanup();
                ActiveLogbook = null;
            }
            // Runs after the tiles are released, so the base cleanup comes last.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Optional hooks for the setters above; the Changing hooks receive the value by ref. Under
        /// C# rules, an unimplemented partial method and its calls are removed.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnLastApprovedDateChanging(ref DateTime? value);
        partial void OnLastApprovedDateChanged();
        partial void OnLastSubmittedDateChanging(ref DateTime? value);
        partial void OnLastSubmittedDateChanged();
        partial void OnActiveLogbookDateChanging(ref DateTime? value);
        partial void OnActiveLogbookDateChanged();

        /// <summary>
        /// Backing field for the tile built from LastApprovedDate. Each tile property raises
        /// PropertyChanged on every assignment, with no equality check.
        /// </summary>
        private LandingPageDetails _lastApproved;

        public LandingPageDetails LastApproved
        {
            get { return _lastApproved; }
            set
            {
                _lastApproved = value;
                RaisePropertyChanged(() => LastApproved);
            }
        }

        private LandingPageDetails _lastSubmitted;

        public LandingPageDetails LastSubmitted
        {
            get { return _lastSubmitted; }
            set
            {
                _lastSubmitted = value;
                RaisePropertyChanged(() => LastSubmitted);
            }
        }

        private LandingPageDetails _activeLogbook;

        public LandingPageDetails ActiveLogbook
        {
            get { return _activeLogbook; }
            set
            {
                _activeLogbook = value;
                RaisePropertyChanged(() => ActiveLogbook);
            }
        }

    }
}
