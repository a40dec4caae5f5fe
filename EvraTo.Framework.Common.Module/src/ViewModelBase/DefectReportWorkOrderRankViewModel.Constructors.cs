/*
 * Builds the rank-hour row wrapper either around an existing DefectReportWorkOrderRank or around a
 * new empty one, and declares the partial hooks that the property setters call. The two-argument
 * constructors forward with isStartMarkingDirty set to true. The wrapping path passes false as the
 * base's third argument and the new-entity path passes true. Both paths end in OnInitialised, and
 * the new-entity path runs OnCreated first.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectReportWorkOrderRankViewModel : BaseEntityWrapper<DefectReportWorkOrderRank>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing entity. The lookup and validation rules are set up in OnInitialised.
        /// </summary>
        public DefectReportWorkOrderRankViewModel(DefectReportWorkOrderRank entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// OnInitialised runs after the base constructor has attached the entity, so the lookup
        /// callback and the rules work against that entity.
        /// </summary>
        public DefectReportWorkOrderRankViewModel(DefectReportWorkOrderRank entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DefectReportWorkOrderRankViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Starts from a new, empty DefectReportWorkOrderRank.
        /// </summary>
        public DefectReportWorkOrderRankViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectReportWorkOrderRank(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any default it sets lands before
            // SetStartMarkDirty and counts as part of the clean state.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so RankLookup stays null and no validation rules are added.
        /// </summary>
        public DefectReportWorkOrderRankViewModel()
        {
        }

        private void OnCreated()
        {

        }

        #region Validation
        #endregion
        /// <summary>
        /// In C#, a partial void hook with no implementing part does nothing, so the setters can
        /// call every hook freely.
        /// </summary>
        partial void OnDrrIdChanging(ref string value);
        partial void OnDrrIdChanged();
        partial void OnDrwIdChanging(ref string value);
        partial void OnDrwIdChanged();
        partial void OnRnkIdChanging(ref string value);
        partial void OnRnkIdChanged();
        partial void OnShipStaffRankChanging(ref string value);
        partial void OnShipStaffRankChanged();
        partial void OnShoreStaffRankChanging(ref string value);
        partial void OnShoreStaffRankChanged();
        partial void OnHoursChanging(ref float? value);
        partial void OnHoursChanged();
        partial void OnIsDeletedChanged();
        partial void OnIsDeletedChanging(ref bool value);

        #endregion
        #region Cleanup Wrapper Class

        #endregion
    }
}
