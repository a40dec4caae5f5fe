/*
 * Wraps a PayrollBaseViewModel together with a navigation context by passing both to
 * BaseEntityWrapper along with two false flags; the parameterless constructor leaves all setup to
 * the base.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayrollClientSetupViewModel : BaseEntityWrapper<PayrollBaseViewModel>
    {
        public PayrollClientSetupViewModel()
        {

        }
        public PayrollClientSetupViewModel(PayrollBaseViewModel entity, INavigationContext context) : base(entity, context, false, false)
        {

        }
    }

}
