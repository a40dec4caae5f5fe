/*
 * Wraps a consolidated GL voucher details response as a scroll item, handing the response and a
 * navigation context to the base class.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class ConsolidatedGLVoucherDetailsWrapper : BaseScrollItem<ConsolidatedGLVoucherDetailsResponse>
    {
        /// <summary>
        /// Leaves the base state at its defaults.
        /// </summary>
        public ConsolidatedGLVoucherDetailsWrapper()
        {
        }
        /// <summary>
        /// Passes both arguments to the base constructor unchanged.
        /// </summary>
        public ConsolidatedGLVoucherDetailsWrapper(ConsolidatedGLVoucherDetailsResponse details, INavigationContext context) : base(details, context)
        {

        }
    }
}
