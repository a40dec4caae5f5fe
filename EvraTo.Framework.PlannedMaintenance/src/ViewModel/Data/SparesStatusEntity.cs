/*
 * Bindable status entry for spares holding a KPI used as the foreground colour, a count that may
 * be null, and a statistic stored as any Enum, each raising property-changed notification through
 * Set.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SparesStatusEntity : BaseViewModel
    {
        private KPI _foregroundColor;
        public KPI ForegroundColor
        {
            get { return _foregroundColor; }
            set { Set(() => ForegroundColor, ref _foregroundColor, value); }
        }
        private int? _sparesCount;
        public int? SparesCount
        {
            get { return _sparesCount; }
            set { Set(() => SparesCount, ref _sparesCount, value); }
        }
        private Enum _statistics;
        public Enum Statistics
        {
            get { return _statistics; }
            set { Set(() => Statistics, ref _statistics, value); }
        }
    }
}
