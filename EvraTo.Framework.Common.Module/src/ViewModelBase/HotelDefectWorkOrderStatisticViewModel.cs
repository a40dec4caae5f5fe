/*
 * Wraps a HotelDefectWorkOrderStatistic record for binding and, once at construction, derives
 * display settings from its Statistic text. Id, Statistic and Count read through to the entity and
 * mark it dirty only on a real change. The brush names and the two flags live in private fields
 * and never touch the record. Both constructors finish by calling OnInitialised, which maps the
 * lower-cased statistic label to a fill brush name and a separator brush name, choosing between
 * two rule sets by IsMaintenanceHistory. Nothing else calls OnInitialised, so later edits to
 * Statistic or Id leave the brushes and IsClickable as they were.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectWorkOrderStatisticViewModel : BaseEntityWrapper<HotelDefectWorkOrderStatistic>
    {
        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWorkOrderStatisticViewModel(HotelDefectWorkOrderStatistic entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already set when the Statistic and Id
            // getters are read.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record, marked new or not, with change tracking from the start or not.
        /// </summary>
        public HotelDefectWorkOrderStatisticViewModel(HotelDefectWorkOrderStatistic entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew, bool isStartMarkingDirty)
            : base(entity, context, isNew, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Custom Properties
        
        /// <summary>
        /// A non-blank Id at construction is what turns on IsClickable.
        /// </summary>
        public string Id
        {
            get => Entity?.Id;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public string Statistic
        {
            get => Entity?.Statistic;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Statistic, value))
                    {
                        Entity.Statistic = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Statistic);
                }
            }
        }
        
        public int Count
        {
            // Reads 0 without an entity, the same as a record with a count of 0.
            get => Entity?.Count ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Count, value))
                    {
                        Entity.Count = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }

        /// <summary>
        /// Brush names are string keys chosen in OnInitialised, and they stay null when the
        /// statistic is blank.
        /// </summary>
        private string _brushName;
        
        private string _separatorBrushName;
        
        private bool _isMaintenanceHistory;
        
        private bool _isClickable;
        
        private void OnInitialised()
        {
            // A blank or whitespace label skips every assignment, leaving both brush names null
            // and IsClickable false.
            if (!string.IsNullOrWhiteSpace(Statistic))
            {
                if (!string.IsNullOrWhiteSpace(Id))
                {
                    IsClickable = true;
                }

                // Default separator, which each branch below may override.
                SeparatorBrushName = "BrushBorder";

                if (!IsMaintenanceHistory)
                {
                    // Branch order matters: "OD" in any case is an exact match, while a label such
                    // as "Total OD" fails that test and is caught by the Contains("total") check
                    // next, giving BrushBlack over BrushBackground.
                    if (Statistic.ToLower().Equals("od"))
                    {
                        BrushName = "BrushRed";
                    }
                    else if (Statistic.ToLower().Contains("total"))
                    {
                        BrushName = "BrushBlack";
                        SeparatorBrushName = "BrushBackground";
                    }
                    else if (Statistic.ToLower().Equals("hwo")
                        || Statistic.ToLower().Equals("hdef"))
                    {
                        BrushName = "BrushPurple";
                    }
                    else if (Statistic.ToLower().Equals("rp")
                        || Statistic.ToLower().Equals("cp"))
                    {
                        BrushName = "BrushGreen";
                    }
                    else if (Statistic.ToLower().Equals("urgent"))
                    {
                        // Gives the same result as the fallback below, so "urgent" and any
                        // unlisted label both get BrushGray.
                        BrushName = "BrushGray";
                    }
                    else
                    {
                        BrushName = "BrushGray";
                    }
                }
                else
                {
                    if (Statistic.ToLower().Contains("total"))
                    {
                        BrushName = "BrushBlack";
                    }
                    else
                    {
                        BrushName = "BrushGray";
                    }

                    // The separator is chosen apart from the fill: "Temporary repairs" gets a gray
                    // fill and a BrushBackground separator, while a label with neither word keeps
                    // BrushBorder.
                    if (Statistic.ToLower().Contains("total")
                        || Statistic.ToLower().Contains("rejected"))
                    {
                        SeparatorBrushName = "BrushBlack";
                    }
                    else if (Statistic.ToLower().Contains("temporary"))
                    {
                        SeparatorBrushName = "BrushBackground";
                    }
                }
            }
        }
        #endregion

        public string BrushName
        {
            get { return _brushName; }
            set
            {
                // The brush and flag setters raise PropertyChanged on every assignment with no
                // equality check, and never mark the record dirty.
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
