/*
 * Empty view model derived from BaseViewModel, with only a parameterless constructor.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PcInventoryDummyEntityViewModel : BaseViewModel
    {

		public PcInventoryDummyEntityViewModel()
        { 
        }

    }
}
