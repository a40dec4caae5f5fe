/*
 * Wraps a work-and-rest dashboard record, exposing its four crew counts as change-tracked
 * properties and building four LandingPageDetails tiles from them. Each count setter ignores
 * writes when no entity is present and lets a partial hook adjust the value. It writes and marks
 * dirty only when the value differs, and raises PropertyChanged whenever an entity exists. Every
 * tile's command routes through ActionMethod to the ActionCommandMethod delegate set by the owner;
 * Cleanup drops that delegate and the tiles.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    using Data;
    using Framework.Common.ViewModel;
    using static Data.Enumerations;

    /// <summary>
    /// View Model For Work And Rest
    /// </summary>
    public partial class WorkAndRestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.WorkAndRest>
    {
        #region Action

        /// <summary>
        /// Invoked when any tile's command fires; while null, tile clicks have no effect.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads 0 when there is no entity. The setter returns early with no notification when
        /// Entity is null, and the Changing hook may rewrite value by ref before the comparison.
        /// PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public int NotSubmittedCount
        {
            get => Entity != null ? Entity.NotSubmittedCount : default(int);
            set
            {
                if (Entity == null) return;
                OnNotSubmittedCountChanging(ref value);

                if (!Equals(Entity.NotSubmittedCount, value))
                {
                    Entity.NotSubmittedCount = value;
                    AddConditionalIsDirty();
                    OnNotSubmittedCountChanged();
                }

                RaisePropertyChanged(() => NotSubmittedCount);
            }
        }

        /// <summary>
        /// Follows the same steps as NotSubmittedCount, applied to the alert count.
        /// </summary>
        public int AlertCount
        {
            get => Entity != null ? Entity.AlertCount : default(int);
            set
            {
                if (Entity == null) return;
                OnAlertCountChanging(ref value);

                if (!Equals(Entity.AlertCount, value))
                {
                    Entity.AlertCount = value;
                    AddConditionalIsDirty();
                    OnAlertCountChanged();
                }

                RaisePropertyChanged(() => AlertCount);
            }
        }

        /// <summary>
        /// Follows the same steps as NotSubmittedCount, applied to the unsynced count.
        /// </summary>
        public int UnsyncedCount
        {
            get => Entity != null ? Entity.UnsyncedCount : default(int);
            set
            {
                if (Entity == null) return;
                OnUnsyncedCountChanging(ref value);

                if (!Equals(Entity.UnsyncedCount, value))
                {
                    Entity.UnsyncedCount = value;
                    AddConditionalIsDirty();
                    OnUnsyncedCountChanged();
                }

                RaisePropertyChanged(() => UnsyncedCount);
            }
        }

        /// <summary>
        /// Follows the same steps as NotSubmittedCount, applied to the lapsed sign-off count.
        /// </summary>
        public int SignOffLapsedCount
        {
            get => Entity != null ? Entity.SignOffLapsedCount : default(int);
            set
            {
                if (Entity == null) return;
                OnSignOffLapsedCountChanging(ref value);

                if (!Equals(Entity.SignOffLapsedCount, value))
                {
                    Entity.SignOffLapsedCount = value;
                    AddConditionalIsDirty();
                    OnSignOffLapsedCountChanged();
                }

                RaisePropertyChanged(() => SignOffLapsedCount);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts from a newly created entity and forwards isStartMarkingDirty to the base.
        /// OnCreated runs before the tiles are built.
        /// </summary>
        public WorkAndRestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.WorkAndRest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Each tile copies its count at this moment into ValueData; the count setters above do not
        /// update ValueData later. All tiles share ActionMethod and are told apart by Type.
        /// </summary>
        private void OnInitialised()
        {
            NotSubmitted = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(NotSubmittedCount),
                CommandData = ActionMethod,
                Type = WorkAndRestCrewCount.NotSubmitted,
            };
            Alert = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(AlertCount),
                CommandData = ActionMethod,
                Type = WorkAndRestCrewCount.Alert,
            };
            UnsyncedCrew = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(UnsyncedCount),
                CommandData = ActionMethod,
                Type = WorkAndRestCrewCount.UnsyncedCrew,
            };
            SignOffDateLapsed = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(SignOffLapsedCount),
                CommandData = ActionMethod,
                Type = WorkAndRestCrewCount.SignOffDateLapsed,
            };
        }
        #endregion

        /// <summary>
        /// Reads the delegate at click time, so tiles built in the constructor still reach a
        /// handler assigned afterwards.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }
        /// <summary>
        /// Clears the delegate first so no tile click reaches the owner during teardown, then
        /// cleans up and nulls each tile.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            if (NotSubmitted != null)
            {
                NotSubmitted.Cleanup();
                NotSubmitted = null;
            }
            if (Alert != null)
            {
                Alert.Cleanup();
                Alert = null;
            }
            if (UnsyncedCrew != null)
            {
                UnsyncedCrew.Cleanup();
                UnsyncedCrew = null;
            }
            if (SignOffDateLapsed != null)
            {
                SignOffDateLapsed.Cleanup();
                SignOffDateLapsed = null;
            }
        }
        /// <summary>
        /// Partial hooks for the count setters; if no part of the class implements one, its calls
        /// are removed at compile time.
        /// </summary>
        partial void OnNotSubmittedCountChanging(ref int value);
        partial void OnNotSubmittedCountChanged();
        partial void OnAlertCountChanging(ref int value);
        partial void OnAlertCountChanged();
        partial void OnUnsyncedCountChanging(ref int value);
        partial void OnUnsyncedCountChanged();
        partial void OnSignOffLapsedCountChanging(ref int value);
        partial void OnSignOffLapsedCountChanged();

        private LandingPageDetails _notSubmitted;

        /// <summary>
        /// Setters on the tile properties raise PropertyChanged on every assignment and do not mark
        /// the wrapper dirty.
        /// </summary>
        public LandingPageDetails NotSubmitted
        {
            get { return _notSubmitted; }
            set
            {
                _notSubmitted = value;
                RaisePropertyChanged(() => NotSubmitted);
            }
        }

        private LandingPageDetails _alert;

        public LandingPageDetails Alert
        {
            get { return _alert; }
            set
            {
                _alert = value;
                RaisePropertyChanged(() => Alert);
            }
        }

        private LandingPageDetails _unsyncedCrew;

        public LandingPageDetails UnsyncedCrew
        {
            get { return _unsyncedCrew; }
            set
            {
                _unsyncedCrew = value;
                RaisePropertyChanged(() => UnsyncedCrew);
            }
        }

        private LandingPageDetails _signOffDateLapsed;

        public LandingPageDetails SignOffDateLapsed
        {
            get { return _signOffDateLapsed; }
            set
            {
                _signOffDateLapsed = value;
                RaisePropertyChanged(() => SignOffDateLapsed);
            }
        }

    }
}
