/*
 * Wraps a statistics entity that holds three counts and exposes each one as a bindable property
 * that reads 0 when there is no entity. Each setter lets its Changing hook adjust the value and
 * then compares it with the entity's value. Only a real change is written, marked dirty and
 * reported to the Changed hook. The constructors either wrap a given entity or create a new one,
 * and they pass true as the base's third argument only when they create it.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    using System;
    using EvraTo.Framework.Common.Model.Marine.PMSInventory;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    [Serializable]
    public partial class LubeOilSetupStatisticsDetailViewModel : BaseEntityWrapper<LubeOilSetupStatisticsDetail>
    {

        #region Properties
        /// <summary>
        /// With no entity every count reads as 0 and writes are ignored.
        /// </summary>
        public int TotalRecordsCount
        {
            get
            {
                return this.Entity?.TotalRecordsCount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The partial hook may adjust the value before it is compared and stored.
                    OntotalRecordsCountChanging(ref value);
                    // object.Equals compares the boxed ints by value, so writing 5 over a stored 5
                    // leaves the entity, the dirty state and the Changed hook untouched.
                    if (!object.Equals(this.Entity.TotalRecordsCount, value))
                    {
                        this.Entity.TotalRecordsCount = value;
                        this.AddConditionalIsDirty();
                        this.OntotalRecordsCountChanged();
                    }

                    // Change notification is raised even when the value is unchanged, so bindings
                    // also refresh after a hook has adjusted the value.
                    this.RaisePropertyChanged(() => this.TotalRecordsCount);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as TotalRecordsCount: without an entity the getter returns 0,
        /// and an assignment is dropped entirely, including its change notification.
        /// </summary>
        public int MappedGradeCount
        {
            get
            {
                return this.Entity?.MappedGradeCount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnmappedGradeCountChanging(ref value);
                    if (!object.Equals(this.Entity.MappedGradeCount, value))
                    {
                        this.Entity.MappedGradeCount = value;
                        this.AddConditionalIsDirty();
                        this.OnmappedGradeCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.MappedGradeCount);
                }
            }
        }

        public int PendingGradeCount
        {
            get
            {
                return this.Entity?.PendingGradeCount ?? 0;
            }

            set
            {
                // The null check guards every step, so no hook runs for an instance without an
                // entity.
                if (this.Entity != null)
                {
                    OnpendingGradeCountChanging(ref value);
                    if (!object.Equals(this.Entity.PendingGradeCount, value))
                    {
                        this.Entity.PendingGradeCount = value;
                        this.AddConditionalIsDirty();
                        this.OnpendingGradeCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.PendingGradeCount);
                }
            }
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Chains to the three-argument constructor with true, so the isStartMarkingDirty flag
        /// defaults to on for a wrapped entity.
        /// </summary>
        public LubeOilSetupStatisticsDetailViewModel(LubeOilSetupStatisticsDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity to the base with false as the third argument, unlike the
        /// constructor below, which builds its own empty entity and passes true.
        /// </summary>
        public LubeOilSetupStatisticsDetailViewModel(LubeOilSetupStatisticsDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Viewmodel for LubeOilSetupStatisticsDetail
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="isStartMarkingDirty">Flag to determine if isdirty property should be marked on new value assignment/changed</param>
        public LubeOilSetupStatisticsDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                 : base(new LubeOilSetupStatisticsDetail(), context, true, isStartMarkingDirty, true)
        {
            // The creation hooks run before the initialisation hooks.
            this.OnCreated();
            this.OnInitialised();
        }


        #endregion Singleton

        #region Partial Methods


        #region totalRecordsCount

        /// <summary>
        /// A partial method that no other part of the class implements is dropped together with its
        /// calls, so the value passes through unchanged and nothing extra runs.
        /// </summary>
        partial void OntotalRecordsCountChanging(ref int newValue);

        partial void OntotalRecordsCountChanged();

        #endregion


        #region mappedGradeCount

        /// <summary>
        /// Receives the value by ref, so an implementation can rewrite the count before it is
        /// compared with the entity.
        /// </summary>
        partial void OnmappedGradeCountChanging(ref int newValue);

        partial void OnmappedGradeCountChanged();

        #endregion


        #region pendingGradeCount

        partial void OnpendingGradeCountChanging(ref int newValue);

        partial void OnpendingGradeCountChanged();

        #endregion


        #endregion
    }
}
