/*
 * Bindable pair of a voyage index and a numeric value, each raising change notification through
 * Set only when its value actually changes.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class ValueByVoyageIndex : BaseViewModel
    {
        private int _voyageIndex;
        public int VoyageIndex
        {
            get { return _voyageIndex; }
            set { this.Set(() => VoyageIndex, ref _voyageIndex, value); }
        }

        private double _value;

        public double Value
        {
            get { return _value; }
            set { this.Set(() => Value, ref _value, value); }
        }
    }
}
