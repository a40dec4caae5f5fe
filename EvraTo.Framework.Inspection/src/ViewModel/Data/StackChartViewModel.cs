/*
 * Read-only data point for a stacked chart: one representative's performance value in one quarter,
 * set only through the constructor. The parameterless constructor leaves both names null and
 * performance at 0.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class StackChartViewModel : BaseViewModel
    {
        private string _quarterName;
        private string _representativeName;
        private double _performance;

        public string QuarterName { get { return _quarterName; } }
        public string RepresentativeName { get { return _representativeName; } }
        public double Performance { get { return _performance; } }

        /// <summary>
        /// The argument order differs from the property order: name goes to RepresentativeName and
        /// quarter goes to QuarterName.
        /// </summary>
        public StackChartViewModel(string name, string quarter, double performance)
        {
            _representativeName = name;
            _quarterName = quarter;
            _performance = performance;
        }

        public StackChartViewModel()
        {

        }
    }
}
