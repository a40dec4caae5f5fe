/*
 * Holds an adjustment type and a cost as bindable properties whose setters go through the
 * inherited Set helper. Neither constructor sets any state, so the properties start as null and
 * zero until assigned.
 */
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class CrewTransactionWrapperViewModel: BaseViewModel
    {
        private string _adjustmentType;

        public string AdjustmentType
        {
            get { return _adjustmentType; }
            set { Set(() => AdjustmentType, ref _adjustmentType, value); }
        }

        float _cost;
        public float Cost
        {
            get { return _cost; }
            set { Set(() => Cost, ref _cost, value); }
        }
        public CrewTransactionWrapperViewModel(INavigationContext navigationContext)
        {

        }

        public CrewTransactionWrapperViewModel()
        {
        }
    }
}
