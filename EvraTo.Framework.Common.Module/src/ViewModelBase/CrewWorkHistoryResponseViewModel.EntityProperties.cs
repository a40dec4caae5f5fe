/*
 * Wraps a CrewWorkHistoryResponse for binding. Each entity-backed property reads through to Entity
 * and, when a write changes it, stores the value, marks the wrapper dirty and raises a change
 * notification. The remaining properties hold view-only state such as selection, hour totals and
 * one CrewMonthlyDetailViewModel slot per day number. Every entity-backed getter and setter
 * tolerates a null Entity: getters return null or false, and setters drop the write.
 * CrewMonthlyDetail runs a changing hook before its comparison and a changed hook after storing.
 * IsChecked alone invokes the callback supplied to one constructor.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewWorkHistoryResponseViewModel : BaseEntityWrapper<CrewWorkHistoryResponse>
    {

        #region Private Member variable
        #endregion
        #region Public Property
        /// <summary>
        /// The same pattern is shared by every string and bool property down to TeamName. When
        /// Entity is null, the getter yields null and the setter drops the write with no
        /// notification. Otherwise static object.Equals compares old and new, handling null on
        /// either side and comparing strings by content. So assigning "A" over "A" skips the store
        /// and AddConditionalIsDirty but still raises PropertyChanged.
        /// </summary>
        public string WrkId
        {
            get => Entity?.WrkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        // This is reached only on a real change, so repeated equal assignments
                        // never add a dirty mark.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the inequality check, so bindings refresh even on an equal
                    // assignment. The lambda names the property, so a rename keeps the
                    // notification correct.
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        public string RgmId
        {
            get => Entity?.RgmId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RgmId, value))
                    {
                        Entity.RgmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgmId);
                }
            }
        }
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string Surname
        {
            get => Entity?.Surname;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }
        public string Department
        {
            get => Entity?.Department;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }
        public string DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public string RegimeName
        {
            get => Entity?.RegimeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }
        /// <summary>
        /// Reads false rather than null when Entity is null, so a binding cannot tell a missing
        /// entity from a false flag. Equals boxes both bools and compares their values.
        /// </summary>
        public bool IsSyncedCrewMember
        {
            get => Entity != null && Entity.IsSyncedCrewMember;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSyncedCrewMember, value))
                    {
                        Entity.IsSyncedCrewMember = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSyncedCrewMember);
                }
            }
        }
        public bool IsActive
        {
            get => Entity != null && Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public bool IsCommentAdded
        {
            get => Entity != null && Entity.IsCommentAdded;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCommentAdded, value))
                    {
                        Entity.IsCommentAdded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommentAdded);
                }
            }
        }
        public string RankChangeMessage
        {
            get => Entity?.RankChangeMessage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankChangeMessage, value))
                    {
                        Entity.RankChangeMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankChangeMessage);
                }
            }
        }
        public string CrwId
        {
            get => Entity?.CrwId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string CrewIdTp
        {
            get => Entity?.CrewIdTp;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }
        public string SetId
        {
            get => Entity?.SetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public string SvlId
        {
            get => Entity?.SvlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
        public string TeamName
        {
            get => Entity?.TeamName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Both entity-taking constructors that reach the base pass isNew: false, so a wrapped
        /// existing response is never flagged new here. This overload turns dirty marking on.
        /// </summary>
        public CrewWorkHistoryResponseViewModel(CrewWorkHistoryResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// isStartMarkingDirty is forwarded to the base untouched.
        /// </summary>
        public CrewWorkHistoryResponseViewModel(CrewWorkHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty) { }

        public CrewWorkHistoryResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Supplies a fresh CrewWorkHistoryResponse, so Entity is non-null and every setter takes
        /// effect. isNew is not passed, so the base default applies.
        /// </summary>
        public CrewWorkHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewWorkHistoryResponse(), context, isStartMarkingDirty: isStartMarkingDirty) { }

        /// <summary>
        /// Passes nothing to the base. If Entity ends up null, entity-backed properties read null
        /// or false and ignore writes until Entity is assigned.
        /// </summary>
        public CrewWorkHistoryResponseViewModel() { }

        /// <summary>
        /// Chains through the two-argument entity constructor, so dirty marking starts on, then
        /// keeps the callback that IsChecked invokes. No other constructor assigns it, so checking
        /// rows built by them notifies no one.
        /// </summary>
        public CrewWorkHistoryResponseViewModel(CrewWorkHistoryResponse entity, INavigationContext context, Action onIsCrewWorkHistoryResponseUpdated) : this(entity, context)
        {
            _onIsCrewWorkHistoryResponseUpdated = onIsCrewWorkHistoryResponseUpdated;
        }
        #endregion

        #region  Entity code
        /// <summary>
        /// Unlike the scalar properties, this setter brackets the store with a changing hook and a
        /// changed hook.
        /// </summary>
        public List<CrewMonthlyDetail> CrewMonthlyDetail
        {
            get => Entity?.CrewMonthlyDetail;
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison and takes value by ref, so the hook can replace
                    // the list. The replacement is what gets compared and stored.
                    OnCrewMonthlyDetailChanging(ref value);
                    // List does not override Equals, so this compares references. A new list with
                    // identical items counts as a change, while items added to or removed from the
                    // current list in place are never seen here and mark nothing dirty.
                    if (!Equals(Entity.CrewMonthlyDetail, value))
                    {
                        Entity.CrewMonthlyDetail = value;
                        // This setter calls AddIsDirty where the scalar setters call
                        // AddConditionalIsDirty. Keep that difference in mind when changing
                        // either.
                        AddIsDirty();
                        // Runs only after the new list is stored and dirty marking is added, so
                        // the hook sees Entity.CrewMonthlyDetail already holding it.
                        OnCrewMonthlyDetailChanged();
                    }
                    RaisePropertyChanged(() => CrewMonthlyDetail);
                }
            }
        }
        #endregion
        #region Other Properties
        /// <summary>
        /// From here down, backing fields rather than Entity hold the values, and these setters
        /// make no dirty-tracking call themselves.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Set's bool result gates the callback, so it runs only when the value actually
                // changed and a callback was supplied. Checking an already checked row fires
                // nothing. Set is evaluated first, so the field updates even without a callback.
                if (Set(() => IsChecked, ref _isChecked, value) && _onIsCrewWorkHistoryResponseUpdated != null)
                {
                    _onIsCrewWorkHistoryResponseUpdated();
                }
            }
        }
        public bool IsCheckEnable
        {
            get => _isCheckEnable;
            // Unlike IsChecked, changing this invokes no callback.
            set => Set(() => IsCheckEnable, ref _isCheckEnable, value);
        }
        public int Total
        {
            get => _total;
            set => Set(() => Total, ref _total, value);
        }
        /// <summary>
        /// Nullable, so it has a third, unset state besides true and false, and bindings must
        /// handle null.
        /// </summary>
        public bool? IsWatch
        {
            get => _isWatch;
            set => Set(() => IsWatch, ref _isWatch, value);
        }
        /// <summary>
        /// Held apart from FirstName, MiddleName and Surname on the entity. Nothing here builds it
        /// from them, so the two can diverge.
        /// </summary>
        public string CrewName
        {
            get => _crewName;
            set => Set(() => CrewName, ref _crewName, value);
        }
        /// <summary>
        /// Stored only in this wrapper. Setting it does not touch IsCommentAdded on the entity, so
        /// a caller must keep the two in step.
        /// </summary>
        public string Comment
        {
            get => _comment;
            set => Set(() => Comment, ref _comment, value);
        }
        /// <summary>
        /// TotalNormalHours through TotalNormalAndDrillHours are stored exactly as assigned, and
        /// nothing in this class sums them. For example, setting TotalNormalHours to 8 and
        /// TotalDrillHours to 1 leaves TotalNormalAndDrillHours unchanged until a caller sets it to
        /// 9.
        /// </summary>
        public double TotalNormalHours
        {
            get => _totalNormalHours;
            set => Set(() => TotalNormalHours, ref _totalNormalHours, value);
        }
        public double TotalOverTimeHours
        {
            get => _totalOverTimeHours;
            set => Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value);
        }
        public double TotalHours
        {
            get => _totalHours;
            set => Set(() => TotalHours, ref _totalHours, value);
        }
        public double TotalRestHours
        {
            get => _totalRestHours;
            set => Set(() => TotalRestHours, ref _totalRestHours, value);
        }
        public double TotalDrillHours
        {
            get => _totalDrillHours;
            set => Set(() => TotalDrillHours, ref _totalDrillHours, value);
        }

        public double TotalNormalAndDrillHours
        {
            get => _totalNormalAndDrillHours;
            set => Set(() => TotalNormalAndDrillHours, ref _totalNormalAndDrillHours, value);
        }
        
        /// <summary>
        /// Day1 to Day31 give one bindable slot per day number. Nothing in this class fills them
        /// from CrewMonthlyDetail or clears them, so for a 30-day month Day31 keeps whatever a
        /// caller last assigned.
        /// </summary>
        public CrewMonthlyDetailViewModel Day1
        {
            get => _day1;
            set => Set(() => Day1, ref _day1, value);
        }

        public CrewMonthlyDetailViewModel Day2
        {
            get => _day2;
            set => Set(() => Day2, ref _day2, value);
        }

        public CrewMonthlyDetailViewModel Day3
        {
            get => _day3;
            set => Set(() => Day3, ref _day3, value);
        }

        public CrewMonthlyDetailViewModel Day4
        {
            get => _day4;
            set => Set(() => Day4, ref _day4, value);
        }
        public CrewMonthlyDetailViewModel Day5
        {
            get => _day5;
            set => Set(() => Day5, ref _day5, value);
        }

        public CrewMonthlyDetailViewModel Day6
        {
            get => _day6;
            set => Set(() => Day6, ref _day6, value);
        }

        public CrewMonthlyDetailViewModel Day7
        {
            get => _day7;
            set => Set(() => Day7, ref _day7, value);
        }

        public CrewMonthlyDetailViewModel Day8
        {
            get => _day8;
            set => Set(() => Day8, ref _day8, value);
        }

        public CrewMonthlyDetailViewModel Day9
        {
            get => _day9;
            set => Set(() => Day9, ref _day9, value);
        }

        public CrewMonthlyDetailViewModel Day10
        {
            get => _day10;
            set => Set(() => Day10, ref _day10, value);
        }

        public CrewMonthlyDetailViewModel Day11
        {
            get => _day11;
            set => Set(() => Day11, ref _day11, value);
        }

        public CrewMonthlyDetailViewModel Day12
        {
            get => _day12;
            set => Set(() => Day12, ref _day12, value);
        }

        public CrewMonthlyDetailViewModel Day13
        {
            get => _day13;
            set => Set(() => Day13, ref _day13, value);
        }

        public CrewMonthlyDetailViewModel Day14
        {
            get => _day14;
            set => Set(() => Day14, ref _day14, value);
        }

        public CrewMonthlyDetailViewModel Day15
        {
            get => _day15;
            set => Set(() => Day15, ref _day15, value);
        }

        public CrewMonthlyDetailViewModel Day16
        {
            get => _day16;
            set => Set(() => Day16, ref _day16, value);
        }

        public CrewMonthlyDetailViewModel Day17
        {
            get => _day17;
            set => Set(() => Day17, ref _day17, value);
        }

        public CrewMonthlyDetailViewModel Day18
        {
            get => _day18;
            set => Set(() => Day18, ref _day18, value);
        }

        public CrewMonthlyDetailViewModel Day19
        {
            get => _day19;
            set => Set(() => Day19, ref _day19, value);
        }

        public CrewMonthlyDetailViewModel Day20
        {
            get => _day20;
            set => Set(() => Day20, ref _day20, value);
        }

        public CrewMonthlyDetailViewModel Day21
        {
            get => _day21;
            set => Set(() => Day21, ref _day21, value);
        }

        public CrewMonthlyDetailViewModel Day22
        {
            get => _day22;
            set => Set(() => Day22, ref _day22, value);
        }

        public CrewMonthlyDetailViewModel Day23
        {
            get => _day23;
            set => Set(() => Day23, ref _day23, value);
        }

        public CrewMonthlyDetailViewModel Day24
        {
            get => _day24;
            set => Set(() => Day24, ref _day24, value);
        }

        public CrewMonthlyDetailViewModel Day25
        {
            get => _day25;
            set => Set(() => Day25, ref _day25, value);
        }

        public CrewMonthlyDetailViewModel Day26
        {
            get => _day26;
            set => Set(() => Day26, ref _day26, value);
        }

        public CrewMonthlyDetailViewModel Day27
        {
            get => _day27;
            set => Set(() => Day27, ref _day27, value);
        }

        public CrewMonthlyDetailViewModel Day28
        {
            get => _day28;
            set => Set(() => Day28, ref _day28, value);
        }

        public CrewMonthlyDetailViewModel Day29
        {
            get => _day29;
            set => Set(() => Day29, ref _day29, value);
        }

        public CrewMonthlyDetailViewModel Day30
        {
            get => _day30;
            set => Set(() => Day30, ref _day30, value);
        }

        public CrewMonthlyDetailViewModel Day31
        {
            get => _day31;
            set => Set(() => Day31, ref _day31, value);
        }
        #endregion

        #region Partial Methods
        /// <summary>
        /// These are plain public methods with empty bodies, not C# partial methods, so both calls
        /// in the CrewMonthlyDetail setter run and do nothing. The list passes to the comparison
        /// unchanged.
        /// </summary>
        public void OnCrewMonthlyDetailChanging(ref List<CrewMonthlyDetail> value) { }
        /// <summary>
        /// Called only when the stored list changed by reference, after AddIsDirty.
        /// </summary>
        public void OnCrewMonthlyDetailChanged() { }
        #endregion
    }
}
