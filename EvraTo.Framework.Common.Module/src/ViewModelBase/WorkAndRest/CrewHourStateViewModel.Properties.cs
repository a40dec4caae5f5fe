/*
 * Holds one hour's work-and-rest state in a crew grid. It reports each state assignment to the
 * callback supplied at construction, together with the hour's column name.
 */
using GalaSoft.MvvmLight;
using System;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest
{
    public partial class CrewHourStateViewModel : BaseViewModel
    {
        public WorkAndRestHourState HourStat
        {
            get { return _hourStat; }
            set
            {
                // The callback receives the old state, because HourStat is read before Set, and
                // the new one. It fires on every assignment, even when the value is unchanged.
                if (this._onHourStatusChange != null)
                {
                    _onHourStatusChange(HourStat, value, HourColumnName);
                }
                Set(() => HourStat, ref _hourStat, value);
            }
        }
        public Boolean IsHourError
        {
            get { return _isHourError; }
            set
            {
                Set(() => IsHourError, ref _isHourError, value);
            }
        }
        public String HourColumnName
        {
            get { return _hourColumnName; }
            set
            {
                Set(() => HourColumnName, ref _hourColumnName, value);
            }
        }

        public CrewHourStateViewModel(INavigationContext context, Action<WorkAndRestHourState, WorkAndRestHourState, String> onHourStatusChange)
            : base(context)
        {
            this._onHourStatusChange = onHourStatusChange;
        }


        /// <summary>
        /// Leaves the callback null, so HourStat changes are stored but reported to no one.
        /// </summary>
        public CrewHourStateViewModel()
        {
        }
    }
}
