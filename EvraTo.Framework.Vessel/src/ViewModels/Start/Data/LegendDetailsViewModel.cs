/*
 * Holds the display values for one legend entry: a title, a KPI value named BrushColorName, a
 * stroke colour string, a monthly performance brush string and a shared size scope name. Each
 * property only stores its value through the base Set helper, and nothing is derived or validated.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class LegendDetailsViewModel : BaseViewModel
    {
        #region Fields

        private string _legendItemTitle;

        /// <summary>
        /// Typed as KPI rather than string, unlike the other colour-related values in this class.
        /// </summary>
        private KPI _brushColorName;

        private string _strokeColor;

        /// <summary>
        /// Backs MonthlyPerformanceBrush even though the spelling differs from the property name.
        /// </summary>
        private string _monthlyPerformanaceBrush;

        private string _sharedSizeScope;

        #endregion

        #region Properties

        public string LegendItemTitle
        {
            get => _legendItemTitle;
            set => Set(() => LegendItemTitle, ref _legendItemTitle, value);
        }

        public KPI BrushColorName
        {
            get => _brushColorName;
            set => Set(() => BrushColorName, ref _brushColorName, value);
        }

        public string StrokeColor
        {
            get => _strokeColor;
            set => Set(() => StrokeColor, ref _strokeColor, value);
        }

        public string MonthlyPerformanceBrush
        {
            get => _monthlyPerformanaceBrush;
            set => Set(() => MonthlyPerformanceBrush, ref _monthlyPerformanaceBrush, value);
        }

        public string SharedSizeScope
        {
            get => _sharedSizeScope;
            set => Set(() => SharedSizeScope, ref _sharedSizeScope, value);
        }
        #endregion
    }
}
