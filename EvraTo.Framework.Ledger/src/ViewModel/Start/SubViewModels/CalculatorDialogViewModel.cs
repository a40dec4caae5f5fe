/*
 * A dialog view model whose only content is the title "Calculator", passed as both of its first
 * two base arguments.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class CalculatorDialogViewModel : BaseNavigationViewModel
    {
        public CalculatorDialogViewModel() :
            base("Calculator", "Calculator", null)
        {
        }
    }
}
