/*
 * Holds one selectable statistic tile: a decimal count, a label, a KPI foreground colour and an
 * untyped TypeOfData key. When IsSelected changes from false to true, SelectionChanged is called
 * with TypeOfData. Deselecting does not call it, and neither does setting the same value again.
 * RemoveSelected clears the selection without calling the callback.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JobSafetyAnalysisStatistics : BaseViewModel
    {
        /// <summary>
        /// Receives TypeOfData, so the subscriber can tell which tile was selected.
        /// </summary>
        public Action<object> SelectionChanged;
        public JobSafetyAnalysisStatistics(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }
        private object _typeOfData;
        public object TypeOfData
        {
            get { return _typeOfData; }
            set { Set(() => TypeOfData, ref _typeOfData, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {

                // Set returns false when the value is unchanged, so setting true twice calls
                // SelectionChanged only once.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (value)
                    {
                        if (SelectionChanged != null)
                        {
                            SelectionChanged(TypeOfData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the field directly instead of using Set, so SelectionChanged is never called, and
        /// PropertyChanged is raised even if the tile was already unselected.
        /// </summary>
        public void RemoveSelected()
        {
            _isSelected = false;
            RaisePropertyChanged(() => IsSelected);
        }

        private decimal _count;
        public decimal Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        private string _statistic;
        public string Statistic
        {
            get { return _statistic; }
            set { Set(() => Statistic, ref _statistic, value); }
        }
        private KPI _statisticsForegroundColor;
        public KPI StatisticsForegroundColor
        {
            get { return _statisticsForegroundColor; }
            set { Set(() => StatisticsForegroundColor, ref _statisticsForegroundColor, value); }
        }
    }
}
