/*
 * Holds the data for one chart slice as two bindable properties. Each property is assigned through
 * Set so that a change can be reported to the views bound to it.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    /// <summary>
    /// One pie slice, made of a label and its numeric value.
    /// </summary>
    public class PieChartViewModel : BaseViewModel
    {
        private string _label;

        private double _value;

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                this.Set(() => Label, ref _label, value);
            }
        }

        /// <summary>
        /// No range is checked here, so a zero or negative value is stored as given.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set
            {
                this.Set(() => Value, ref _value, value);
            }
        }
    }
}
