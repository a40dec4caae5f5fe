/*
 * Holds one pie chart slice for binding: a numeric value and its description, each updated through
 * Set.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class PiechartDetailsViewModel:BaseViewModel
    {


        
        private double _valueData;

        public double ValueData
        {
            get { return _valueData; }
            set { Set(() => ValueData, ref _valueData, value); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

    }
}
