/*
 * Wraps one rank-and-hours row of a defect report work order. OnInitialised creates the rank
 * lookup, calls SetStartMarkDirty and registers validation. The lookup is wired to selectedRank,
 * so a chosen rank fills RnkId and ShipStaffRank. Validation depends on IsShoreStaff: ship staff
 * need a rank from the lookup and shore staff need ShoreStaffRank text. Hours must also be
 * positive unless _isFromRwd is set. Cleanup releases the child list and the lookup before the
 * base class runs.
 */
using EvraTo.Contracts.Custom.DefectManager;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class DefectReportWorkOrderRankViewModel : BaseEntityWrapper<DefectReportWorkOrderRank>
    {
        #region Fields

        private bool _isFromRwd, _isDeleted;
        private RankLookupControlViewModel _rankLookup;
        private bool _isShoreStaff;
        private List<DefectReportWorkOrderRankViewModel> _rankHours;
        private string _rank, _staffType;
        private float? _totalHours;
        private string _parentId;
        #endregion

        #region Properties

        [DependsOn(nameof(Entity) + "." + nameof(DefectReportWorkOrderRank.Hours))]
        public float? Hours
        {
            get { return Entity?.Hours;}
            set
            {
                if (Entity != null)
                {
                    // The changing hook may replace the value by reference before it is compared
                    // and stored.
                    OnHoursChanging(ref value);                    
                    if (!Equals(Entity.Hours, value))
                    {
                        Entity.Hours = value;
                        AddConditionalIsDirty();
                        OnHoursChanged();
                    }

                    RaisePropertyChanged(() => Hours);
                }
            }
        }
        #endregion

        #region Method

        void OnInitialised()
        {
            // Selections made in the lookup arrive in selectedRank.
            RankLookup = new RankLookupControlViewModel(NavigationContext, new Action<BaseScrollItem<SearchCrewRankResponse>>(selectedRank));
            SetStartMarkDirty();
            CreateValidation();
        }

        public void CreateValidation()
        {
            // At most one of this rule and the ShoreStaffRank rule can fail, because they test
            // opposite values of IsShoreStaff.
            AddPropertyValidation(() => RnkId, () =>
            {
                if (string.IsNullOrWhiteSpace(RnkId) && !IsShoreStaff)
                {
                    return "Please enter rank; this field cannot be left blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => Hours, () =>
            {
                // The explicit null test is needed because a null Hours makes "Hours <= 0" false.
                // So 0 and null both fail and 0.5 passes, while nothing fails when _isFromRwd is
                // true.
                if (!_isFromRwd && ((Hours <= 0) || (Hours == null)))
                {
                    return "Hours should be greater than 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => ShoreStaffRank, () =>
            {
                if (string.IsNullOrWhiteSpace(ShoreStaffRank) && IsShoreStaff)
                {
                    return "Please enter rank; this field cannot be left blank.";
                }

                return string.Empty;
            });

        }

        void selectedRank(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            // A missing selection or entity clears both the rank id and the description, so the
            // rank rule fails again for ship staff.
            if (selectedRank != null && selectedRank.Entity != null)
            {
                RnkId = selectedRank.Entity.RankId;
                ShipStaffRank = selectedRank.Entity.RankDescription;
            }
            else
            {
                RnkId = null;
                ShipStaffRank = null;
            }
        }

        public override void Cleanup()
        {
            // Empties the list before dropping the reference. The lookup then gets its own cleanup
            // before the base class runs.
            if (RankHours != null)
            {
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
