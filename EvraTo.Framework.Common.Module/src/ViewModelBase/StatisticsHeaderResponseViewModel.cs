/*
 * Presents one statistics-header row for display: its Id, Statistic and Count, plus display-only
 * values for brush resource names, clickability and a maintenance-history flag. The entity-backed
 * setters let the partial Changing hooks adjust the incoming value first. They mark the wrapper
 * dirty and call the Changed hooks only on a real change. The constructor runs OnInitialised once
 * to derive the brushes and clickability from the statistic text. Changing Statistic, Id or
 * IsMaintenanceHistory afterwards does not recompute them.
 */
using System;
using System.Linq;

using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Marine.HDM;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class StatisticsHeaderResponseViewModel : BaseEntityWrapper<StatisticsHeaderResponse>
    {
        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public StatisticsHeaderResponseViewModel(StatisticsHeaderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Brushes and clickability are derived here, after the base constructor has attached
            // the entity, so the Statistic and Id getters read real data.
            OnInitialised();
        }

        /// <summary>
        /// Holds a resource key such as "BrushRed", chosen in OnInitialised; it stays null when the
        /// statistic is blank.
        /// </summary>
        private string _brushName;
        private string _separatorBrushName;
        private bool _isMaintenanceHistory;
        private bool _isClickable;
        public string Id
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.Id;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A Changing hook may rewrite value by ref before the comparison, so the
                    // stored and compared value is the adjusted one.
                    this.OnIdChanging(ref value);
                    if(!object.Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        this.AddConditionalIsDirty();
                        // Runs only after the entity has actually changed, and before the
                        // notification below.
                        this.OnIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.Id);
                }
            }
        }
        public string Statistic
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.Statistic;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnStatisticChanging(ref value);
                    if(!object.Equals(this.Entity.Statistic, value))
                    {
                        this.Entity.Statistic = value;
                        this.AddConditionalIsDirty();
                        this.OnStatisticChanged();
                    }
                    this.RaisePropertyChanged(() => this.Statistic);
                }
            }
        }
        public int Count
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.Count;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCountChanging(ref value);
                    // object.Equals on two boxed ints compares their values, so assigning the same
                    // count is not a change.
                    if(!object.Equals(this.Entity.Count, value))
                    {
                        this.Entity.Count = value;
                        this.AddConditionalIsDirty();
                        this.OnCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.Count);
                }
            }
        }

        /// <summary>
        /// A null or blank Statistic leaves every brush null and IsClickable false. Matching
        /// lowercases the text, so "OD" and "od" both give red. The checks run in order, and the
        /// first match wins. For example, "Total OD" fails the exact "od" test but contains
        /// "total", so it gets BrushBlack with a BrushBackground separator.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.Statistic))
            {
                // A row counts as clickable only when it has both a statistic and a non-blank Id.
                if (!string.IsNullOrWhiteSpace(this.Id))
                {
                    this.IsClickable = true;
                }

                // This is the default separator; the branches below overwrite it only for total,
                // rejected or temporary rows.
                SeparatorBrushName = "BrushBorder";

                if (!this.IsMaintenanceHistory)
                {
                    if (this.Statistic.ToLower().Equals("od"))
                    {
                        this.BrushName = "BrushRed";
                    }
                    else if (this.Statistic.ToLower().Contains("total"))
                    {
                        this.BrushName = "BrushBlack";
                        SeparatorBrushName = "BrushBackground";
                    }
                    else if (this.Statistic.ToLower().Equals("hwo") || this.Statistic.ToLower().Equals("hdef"))
                    {
                        this.BrushName = "BrushPurple";
                    }
                    else if (this.Statistic.ToLower().Equals("rp") || this.Statistic.ToLower().Equals("cp"))
                    {
                        this.BrushName = "BrushGreen";
                    }
                    else if (this.Statistic.ToLower().Equals("urgent"))
                    {
                        // This branch gives the same result as the final else.
                        this.BrushName = "BrushGray";
                    }
                    else
                    {
                        this.BrushName = "BrushGray";
                    }
                }
                else
                {

                    // In maintenance history only total rows get a black brush; every other
                    // statistic is gray.
                    if (this.Statistic.ToLower().Contains("total"))
                    {
                        this.BrushName = "BrushBlack";
                    }
                    else
                    {
                        this.BrushName = "BrushGray";
                    }

                    // "total" is tested before "temporary", so "Temporary Total" gets a black
                    // separator. Statistics matching none of the three keep BrushBorder.
                    if (this.Statistic.ToLower().Contains("total") || this.Statistic.ToLower().Contains("rejected"))
                    {
                        this.SeparatorBrushName = "BrushBlack";
                    }
                    else if (this.Statistic.ToLower().Contains("temporary"))
                    {
                        this.SeparatorBrushName = "BrushBackground";
                    }
                }
            }
        }
        /// <summary>
        /// These partial hooks are optional: if no other part of the class supplies a body, the
        /// calls to them compile away.
        /// </summary>
        partial void OnIdChanging(ref string value);
        partial void OnIdChanged();
        partial void OnStatisticChanging(ref string value);
        partial void OnStatisticChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();

        public string BrushName
        {
            get { return _brushName; }
            set
            {
                _brushName = value;
                RaisePropertyChanged(() => BrushName);
            }
        }

        public string SeparatorBrushName
        {
            get { return _separatorBrushName; }
            set
            {
                _separatorBrushName = value;
                RaisePropertyChanged(() => SeparatorBrushName);
            }
        }

        /// <summary>
        /// Setting this after construction only raises notification; the brushes picked by
        /// OnInitialised stay as they were.
        /// </summary>
        public bool IsMaintenanceHistory
        {
            get { return _isMaintenanceHistory; }
            set
            {
                _isMaintenanceHistory = value;
                RaisePropertyChanged(() => IsMaintenanceHistory);
            }
        }

        public bool IsClickable
        {
            get { return _isClickable; }
            set
            {
                _isClickable = value;
                RaisePropertyChanged(() => IsClickable);
            }
        }
    }
}
