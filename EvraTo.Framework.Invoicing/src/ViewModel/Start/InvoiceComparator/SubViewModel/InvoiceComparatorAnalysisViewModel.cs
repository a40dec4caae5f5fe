/*
 * Declares a navigation view model with no members of its own, fixing its base setup to the text
 * Analysis.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    public class InvoiceComparatorAnalysisViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Passes Analysis as both base strings and the type's default value as the icon.
        /// </summary>
        public InvoiceComparatorAnalysisViewModel() : base("Analysis", "Analysis", default(BaseIconViewModel))
        {
        }
    }
}
