/*
 * Carries one chart point: a text X value, a decimal Y value and a display label, each raising
 * change notification through the base view model's Set so bound chart elements refresh when
 * reassigned.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class ChartPointPlotInfo:BaseViewModel
    {
        private string _xValue;
        public string XValue
        {
            get => _xValue;
            set => Set(() => XValue, ref _xValue, value);
        }

        private decimal _yValue;

        public decimal YValue
        {
            get => _yValue;
            set => Set(() => YValue, ref _yValue, value);
        }

        /// <summary>
        /// Navigation collection attached to this point; it is stored and announced like the other
        /// values, with no logic of its own here.
        /// </summary>
        private INavigationChildCollection _hazOcCollection;

        public INavigationChildCollection HazOcCollection
        {
            get => _hazOcCollection;
            set => Set(() => HazOcCollection, ref _hazOcCollection, value);
        }

        private string _pointLabel;
        public string PointLabel {
            get => _pointLabel;
            set => Set(() => PointLabel, ref _pointLabel, value);
        }

    }
}
