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
        private void OnInitialised()
        {
            // selectedRank is the lookup's callback, so picking a rank fills RnkId and
            // ShipStaffRank.
            RankLookup = new RankLookupControlViewModel(NavigationContext, selectedRank);
            base.SetStartMarkDirty();
            CreateValidation();
        }

        #region Validation
        public void CreateValidation()
        {
            AddPropertyValidation(() => RnkId, () =>
            {
                // Applies only to ship staff. For shore staff the ShoreStaffRank rule below takes
                // over.
                return string.IsNullOrWhiteSpace(RnkId) && !IsShoreStaff ? $"Please enter rank; this field cannot be left blank." : string.Empty;
            });
            AddPropertyValidation(() => Hours, () =>
            {
                // Hours <= 0 is false for null, hence the HasValue check. Null and 0 fail, 0.5
                // passes, and IsFromRwd turns the rule off.
                return (Hours <= 0 || !Hours.HasValue) && !_isFromRwd ? $"Hours should be greater than 0." : string.Empty;
            });

            AddPropertyValidation(() => ShoreStaffRank, () =>
            {
                return string.IsNullOrWhiteSpace(ShoreStaffRank) && IsShoreStaff ? $"Please enter rank; this field cannot be left blank." : string.Empty;
            });

        }

        #endregion

        private void selectedRank(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            if (selectedRank != null && selectedRank.Entity != null)
            {
                RnkId = selectedRank.Entity.RankId;
                ShipStaffRank = selectedRank.Entity.RankDescription;
            }
            else
            {
                // A null selection, or one with no Entity, clears both fields together so they
                // stay in step.
                RnkId = null;
                ShipStaffRank = null;
            }
        }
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

        public override void Cleanup()
        {
            if (RankHours != null)
            {
                // Emptied before the reference is dropped, so any other holder of the same list
                // also sees it empty.
                RankHours.Clear();
                RankHours = null;
            }

            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
