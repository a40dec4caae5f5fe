/*
 * Wraps a per-project summary of linked order counts, exposing the project id and the counts as
 * bindable properties that read 0 when no entity is wrapped. The setters follow the same pattern:
 * a hook, then a write and dirty mark only on a real change, then notification. Tile details built
 * by CreateLandingPageDetails carry a count, the Orders link type and a secondary count type.
 * Their command routes back through ExecuteActionCommand to the ActionCommand delegate supplied by
 * the owner. Cleanup breaks that chain and cleans up AllCount before the base cleanup.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ProjectList;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public partial class ProjectLinkedOrdersCountResViewModel : BaseEntityWrapper<ProjectLinkedOrdersCountRes>
    {
        #region Declarations
        /// <summary>
        /// Tile details held for binding; this view model cleans them up and releases them in
        /// Cleanup.
        /// </summary>
        private ProjectListLandingPageDetails _allCount;
        #endregion

        #region Binding Properties
        public ProjectListLandingPageDetails AllCount
        {
            get
            {
                return _allCount;
            }
            set
            {
                this.Set(() => this.AllCount, ref _allCount, value);
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Public field set by the owner to handle tile commands; while it is null, tile commands
        /// do nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommand;
        #endregion
        #region Properties
        public string PrjId
        {
            get { return Entity != null ? this.Entity.prjId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPrjIdChanging(ref value);

                    if (!object.Equals(this.Entity.prjId, value))
                    {
                        this.Entity.prjId = value;

                        this.AddConditionalIsDirty();

                        this.OnPrjIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.PrjId);
                }
            }
        }

        public int TotalCount
        {
            // Counts read as 0 with no entity, so a missing summary looks the same as an empty
            // one.
            get { return Entity != null ? this.Entity.totalCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalCountChanging(ref value);

                    // object.Equals compares the boxed ints by value; for example, setting
                    // TotalCount from 5 to 5 skips the write and dirty mark but still raises
                    // notification.
                    if (!object.Equals(this.Entity.totalCount, value))
                    {
                        this.Entity.totalCount = value;

                        this.AddConditionalIsDirty();

                        this.OnTotalCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.TotalCount);
                }
            }
        }

        public int InProgressCount
        {
            get { return Entity != null ? this.Entity.inProgressCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnInProgressCountChanging(ref value);

                    if (!object.Equals(this.Entity.inProgressCount, value))
                    {
                        this.Entity.inProgressCount = value;

                        this.AddConditionalIsDirty();

                        this.OnInProgressCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.InProgressCount);
                }
            }
        }

        public int OrderedCount
        {
            get { return Entity != null ? this.Entity.orderedCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOrderedCountChanging(ref value);

                    if (!object.Equals(this.Entity.orderedCount, value))
                    {
                        this.Entity.orderedCount = value;

                        this.AddConditionalIsDirty();

                        this.OnOrderedCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.OrderedCount);
                }
            }
        }

        public int DeliveryOnTheWayCount
        {
            get { return Entity != null ? this.Entity.deliveryOnTheWayCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDeliveryOnTheWayCountChanging(ref value);

                    if (!object.Equals(this.Entity.deliveryOnTheWayCount, value))
                    {
                        this.Entity.deliveryOnTheWayCount = value;

                        this.AddConditionalIsDirty();

                        this.OnDeliveryOnTheWayCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.DeliveryOnTheWayCount);
                }
            }
        }

        public int ReceivedCount
        {
            get { return Entity != null ? this.Entity.receivedCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnReceivedCountChanging(ref value);

                    if (!object.Equals(this.Entity.receivedCount, value))
                    {
                        this.Entity.receivedCount = value;

                        this.AddConditionalIsDirty();

                        this.OnReceivedCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReceivedCount);
                }
            }
        }
        #endregion

        public ProjectLinkedOrdersCountResViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProjectLinkedOrdersCountRes(), context, true, isStartMarkingDirty, true)
        {
            // Both hooks run after the base constructor has wrapped the new empty entity,
            // OnCreated first.
            this.OnCreated();
            this.OnInitialised();
        }

        #region Methods
        private ProjectListLandingPageDetails CreateLandingPageDetails(int count , ProjectListLinksCountType type)
        {
            // The tile's command points at this instance's ExecuteActionCommand rather than at
            // ActionCommand directly, so replacing or clearing ActionCommand later also affects
            // tiles already built. For example, a count of 3 gives ValueData 3, Type Orders and
            // the passed type as SecondaryType.
            return new ProjectListLandingPageDetails()
            {
                ValueData = Convert.ToInt32(count),
                CommandData = this.ExecuteActionCommand,
                Type = ProjectListLinksType.Orders,
                SecondaryType = type
            };
        }
        private void ExecuteActionCommand(LandingPageDetails details)
        {
            // Only non-null ProjectListLandingPageDetails instances are forwarded; any other
            // LandingPageDetails is ignored.
            if (details != null && details is ProjectListLandingPageDetails)
            {
                // The null-conditional call makes this a no-op when no handler is set, including
                // after Cleanup.
                ActionCommand?.Invoke(details);
            }
        }
        #endregion

        #region Cleaning
        public override void Cleanup()
        {
            // Cleared first, so any tile still holding ExecuteActionCommand can no longer reach
            // the owner's handler.
            ActionCommand = null;

            if (_allCount != null)
            {
                // AllCount gets its own Cleanup before the reference is released.
                _allCount.Cleanup();
                _allCount = null;
            }

            base.Cleanup();

        }
        #endregion
        /// <summary>
        /// Hooks for the setters; the Changing hooks can adjust the value by reference, and any
        /// without an implementation do nothing.
        /// </summary>
        partial void OnPrjIdChanging(ref string value);
        partial void OnPrjIdChanged();
        partial void OnTotalCountChanging(ref int value);
        partial void OnTotalCountChanged();
        partial void OnInProgressCountChanging(ref int value);
        partial void OnInProgressCountChanged();
        partial void OnOrderedCountChanging(ref int value);
        partial void OnOrderedCountChanged();
        partial void OnDeliveryOnTheWayCountChanging(ref int value);
        partial void OnDeliveryOnTheWayCountChanged();
        partial void OnReceivedCountChanging(ref int value);
        partial void OnReceivedCountChanged();
    }
}
