/*
 * Chooses which of three DataTemplates renders a crew expense payment method item, based on its
 * payment type. The three template properties must be assigned before items are shown, because
 * SelectTemplate only reads them.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.View.Start.DataTemplates
{
    public class CrewExpensePaymentDetailsTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        public DataTemplate BankAllotmentDetailsTemplate
        {
            get;
            set;
        }

        public DataTemplate PaymentsCardDetailsTemplate
        {
            get;
            set;
        }

        public DataTemplate PortageBillDetailsTemplate
        {
            get;
            set;
        }
        #endregion

        #region Public Methods

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            // The is check already rejects null, and any other item type skips the
            // PaymentMethodType checks and goes straight to the fallback below.
            if (item != null && item is CrewExpensePaymentMethodsDetailsViewModel)
            {
                CrewExpensePaymentMethodsDetailsViewModel viewModel = ((CrewExpensePaymentMethodsDetailsViewModel)item);
                if (viewModel.PaymentMethodType == CrewExpensePaymentTypeEnum.PaymentCard)
                {
                    template = this.PaymentsCardDetailsTemplate;
                }
                else if (viewModel.PaymentMethodType == CrewExpensePaymentTypeEnum.BankAccount)
                {
                    template = this.BankAllotmentDetailsTemplate;
                }
                else if (viewModel.PaymentMethodType == CrewExpensePaymentTypeEnum.PortageBill)
                {
                    template = this.PortageBillDetailsTemplate;
                }
            }
            // A null template, from an unmatched payment type or an unassigned property, falls to
            // the base DataTemplateSelector, which returns null. For example, a PortageBill item
            // with no PortageBillDetailsTemplate set is left to WPF's default template choice.
            return template ?? base.SelectTemplate(item, container);
        }
        #endregion
    }
}
