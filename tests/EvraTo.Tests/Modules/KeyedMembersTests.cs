/*
 * Opens the Add Crew Expense dialog through the module navigation service and builds its view
 * model from the parameters the host recorded. It then picks a crew whose expense account check
 * answers true. The test expects the payment type to default to 6 and the expense account
 * allotment to be selected.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.AddCrewExpense;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 029's Add Crew Expense dialog defaults the payment method by the keyed payment type members.
    /// </summary>
    public class KeyedMembersTests
    {
        [Fact]
        public async Task ACrewWithAnExpenseBankAccountDefaultsToTheBankAccountAndItsExpenseAccount()
        {
            using (var host = new ModuleHost())
            {
                // Of the two allotments, only A2 is marked as the expense account.
                host.Answer("CheckCrewExpenseAccountExists", "true")
                    .Answer("GetAllotmentDetailsByCrewId", "[{\"AllotmentId\":\"A1\",\"IsExpenseAccount\":false},{\"AllotmentId\":\"A2\",\"IsExpenseAccount\":true}]");
                // The module and the dialog view are registered first, so the navigation call and
                // CreateViewModel can resolve them.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("CrewMaintenance", null));
                views.RegisterView<object, AddCrewExpenseDetailsDialogViewModel>("CrewMaintenance", "AddCrewExpenseDetailsDialogView");
                var context = new NavigationContext("CrewMaintenance", "CrewExpensesStartView");
                // Navigating records the dialog's parameters on the host, and the dialog is built
                // from the first set of them.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().CrewMaintenance.NavigateAddCrewExpenseDetailsDialogView(context);
                var dialog = (AddCrewExpenseDetailsDialogViewModel)views.CreateViewModel("CrewMaintenance", "AddCrewExpenseDetailsDialogView", context, host.Dialogs.ShownParameters[0]);
                // The payment methods and expense details load asynchronously.
                await ModuleHost.Until(() => dialog.PaymentMethods != null && dialog.CrewExpenseDetails != null);

                Assert.Equal(new[] { "Bank Account", "Payment Card", "Portage Bill" }, dialog.PaymentMethods.Select(m => m.Description));
                // Setting the crew starts the account check and the allotment lookup for C1.
                dialog.SelectedCrewDetails = new BaseScrollItem<CrewSearchResultViewModel>
                {
                    Entity = new CrewSearchResultViewModel(dialog.NavigationContext) { Entity = new CrewSearchResult { CrewId = "C1" } }
                };
                await ModuleHost.Until(() => dialog.CrewExpenseHeaderDetails.SelectedExpensePaymentMethodsDetails != null);

                // The payment type is held both as the string "6" and as the number 6.
                Assert.Equal("6", dialog.CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType);
                Assert.Equal(6, dialog.CrewExpenseHeaderDetails.PaymentType);
                // A2 is picked because it is the only allotment with IsExpenseAccount set to true.
                Assert.Equal("A2", dialog.CrewExpenseHeaderDetails.SelectedExpensePaymentMethodsDetails.ExpensePaymentMethodId);
                Assert.Contains("\"CrewId\":\"C1\"", host.BodyOf("GetAllotmentDetailsByCrewId"));
            }
        }
    }
}
