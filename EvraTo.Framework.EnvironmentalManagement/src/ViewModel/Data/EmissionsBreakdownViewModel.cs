/*
 * View model for one row of an emissions breakdown: fuel grade, fuel consumption, CO2 emission and
 * an optional emission factor. Each setter raises change notification through Set.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public class EmissionsBreakdownViewModel:BaseViewModel
    {
        #region Variables
        private string _fuelGrade;
        private decimal _fuelConsumption;
        private decimal _cO2Emission;
        private decimal? _emissionFactor;
        #endregion

        #region Accessors
        public  string FuelGrade
        {
            get { return _fuelGrade; }
            // Unlike DischargeCategoryViewModel, these setters ignore the result of Set and never
            // mark the model dirty.
            set  { Set( () => FuelGrade, ref  _fuelGrade,  value);  }
        }

        public decimal FuelConsumption
        {
            get { return _fuelConsumption; }
            set { Set(() => FuelConsumption, ref _fuelConsumption, value); }
        }

        /// <summary>
        /// The value is stored as given; nothing here calculates it from FuelConsumption or
        /// EmissionFactor.
        /// </summary>
        public decimal CO2Emission
        {
            get { return _cO2Emission; }
            set { Set(() => CO2Emission, ref _cO2Emission, value); }
        }

        /// <summary>
        /// This is the only nullable value, so a missing factor stays distinct from a factor of
        /// zero.
        /// </summary>
        public decimal? EmissionFactor
        {
            get { return _emissionFactor; }
            set  { Set( () => EmissionFactor, ref _emissionFactor,  value);}
        }
        #endregion

        public EmissionsBreakdownViewModel(INavigationContext context) : base(context)
        {            
        }     
     }
}
