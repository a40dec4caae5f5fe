/*
 * Bindable pair holding a vessel communication description and its number, each raising change
 * notification through Set. The parameterless constructor leaves both values null and registers no
 * validation rules.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    
    
    public class VesselCommunicationDetailViewModel : BaseViewModel
    {
        private string _commDesc;
        
        private string _commNumber;
        
       

        public string CommDesc
        {
            get
            {
                return _commDesc;
            }
            set
            {
                Set(() => CommDesc, ref _commDesc, value);
            }
        }
        
        public string CommNumber
        {
            get
            {
                return _commNumber;
            }
            set
            {
                Set(() => CommNumber, ref _commNumber, value);
            }
        }
       
        public VesselCommunicationDetailViewModel()
        {
          
        }
    }
}
