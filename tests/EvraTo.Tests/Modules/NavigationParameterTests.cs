/*
 * Checks dialogs that take a caller's navigation parameter and write their result back into the
 * caller. Each test preloads service answers with host.Answer and registers the dialog's view with
 * its view model type under "Common". The caller's command then shows the dialog. The test builds
 * the dialog's view model with IModuleService.CreateViewModel from the shown parameter and acts on
 * it. Finally it checks the caller's state, the callback or the request body.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.CommonAddCrew;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.DeliveryAddress;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Dialogs that take their caller's navigation parameter and answer the caller: the add crew dialog of
    /// 047's toolbox talk, the company's discounts and delivery addresses, a component parameter's oil grades.
    /// </summary>
    public class NavigationParameterTests
    {
        /// <summary>
        /// Registers the Common module and one view with object as its view type and the given view
        /// model type. It returns the module service so the test can build that view model. A
        /// further view is added with RegisterView directly, because a second call would register
        /// the Common module again.
        /// </summary>
        private static IModuleService Register<TViewModel>(string view) where TViewModel : class
        {
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            views.RegisterModule(new ModuleInfo("Common", null));
            views.RegisterView<object, TViewModel>("Common", view);
            return views;
        }

        [Fact]
        public async Task TheToolboxTalksCrewListAddsTheCrewChosenFromItsVesselsCrew()
        {
            using (var host = new ModuleHost())
            {
                // The canned page holds two crew in a single page, and the dialog's list is
                // awaited until it holds both.
                host.Answer("SearchVesselCrewPaged", "{\"Result\":[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"LastName\":\"Lee\"},{\"CrewId\":\"C2\",\"FirstName\":\"Bo\",\"LastName\":\"Ray\"}],\"TotalPages\":1,\"TotalRecords\":2,\"PageSize\":500,\"PageNumber\":1}");
                var views = Register<CommonAddCrewDialogViewModel>("CommonAddCrewDialogView");
                var context = new NavigationContext("PlannedMaintenance", "AddEditAdhocJobNavigationView");
                var toolbox = new AdhocJobToolboxTalkViewModel(context, false, 3) { RaiseExternalChanges = () => { } };
                // Refreshing with a detail for vessel V1 creates the crew list. That happens
                // asynchronously, so the next line polls for it.
                toolbox.Refresh(new WorkPlanningDetailResponseViewModel(new WorkPlanningDetailResponse { VesselId = "V1" }, context));
                await ModuleHost.Until(() => toolbox.CrewList != null);
                // AddCommand shows the add crew dialog with the toolbox's parameter.
                toolbox.CrewList.AddCommand.Execute(null);

                Assert.Equal("Common/CommonAddCrewDialogView", host.Dialogs.Shown.Single());
                // The dialog's view model is built from the parameter the toolbox handed to the
                // dialog service.
                var dialog = (CommonAddCrewDialogViewModel)views.CreateViewModel("Common", "CommonAddCrewDialogView", new NavigationContext("Common", "CommonAddCrewDialogView"), host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.CrewMemberList != null && dialog.CrewMemberList.Count == 2);
                // SelectToken("..VesselId") searches the whole JSON tree, so the vessel id is
                // found at any depth of the crew search request.
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("SearchVesselCrewPaged")).SelectToken("..VesselId"));
                var chosen = dialog.CrewMemberList.Single(x => x.CrewId == "C2");
                chosen.IsSelected = true;
                // The chosen member is both flagged and reported as the selection before Add runs.
                dialog.CrewMemberList.SelectedItemsChanged(new ObservableCollection<OnboardCrewSearchResponseViewModel> { chosen });
                dialog.AddCommand.Execute(null);

                // Only C2 comes back into the toolbox's list, although the dialog listed two crew.
                Assert.Equal("C2", toolbox.CrewList.Single().CrewId);
                dialog.Cleanup();
                toolbox.CrewList.Cleanup();
            }
        }

        [Fact]
        public async Task SavingTheCompanysDiscountsRunsThePaymentTermsCallback()
        {
            using (var host = new ModuleHost())
            {
                // The company has one discount: 2 for 10 days.
                host.Answer("GetCompanyDiscountByCmpId", "[{\"PddId\":\"D1\",\"CmpId\":\"CMP1\",\"Days\":10,\"Discount\":2}]");
                host.Answer("SaveCompanyDiscount", "{\"OperationSuccess\":true}");
                var views = Register<ManageCommonDiscountsDialogViewModel>("ManageCommonDiscountsDialogView");
                views.RegisterView<object, AddEditManageCommonDiscountsDialogViewModel>("Common", "AddEditManageCommonDiscountsDialogView");
                var refreshed = false;
                // As the payment terms open it (their parameter wrapper holds a WPF image, so they can't be made here).
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().ProcurementMaintenance.NavigateToManageDiscountsDialogView(new NavigationContext("Common", "CompanyMaintainerView"), "CMP1", new System.Action(() => refreshed = true));

                Assert.Equal("Common/ManageCommonDiscountsDialogView", host.Dialogs.Shown[0]);
                var dialog = (ManageCommonDiscountsDialogViewModel)views.CreateViewModel("Common", "ManageCommonDiscountsDialogView", new NavigationContext("Common", "ManageCommonDiscountsDialogView"), host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.DiscountCollection != null && dialog.DiscountCollection.Count == 1);
                // The company id passed to the navigation ends the path of the discount request.
                Assert.EndsWith("CMP1", host.Requests.Last(r => r.PathAndQuery.Contains("GetCompanyDiscountByCmpId")).PathAndQuery);
                // The discount is edited in its own dialog, which hands the edited discount back.
                dialog.DiscountCollection.SelectedItem = dialog.DiscountCollection[0];
                dialog.DiscountCollection.EditCommand.Execute(null);
                // The edit dialog is the second one shown. Its parameter carries the discount and
                // the callback that hands it back.
                var edit = (Dictionary<string, object>)host.Dialogs.ShownParameters[1];
                var edited = (CompanyEarlyPaymentDiscountDetail)edit["DiscountDetail"];
                edited.Discount = 3;
                ((System.Delegate)edit["ActionDetail"]).DynamicInvoke(edited, false);
                dialog.SaveCommand.Execute(null);

                // Saving finishes asynchronously, so the test waits for the callback before
                // reading the save request.
                await ModuleHost.Until(() => refreshed);
                // The edited discount of 3 is what gets saved.
                Assert.Contains("\"Discount\":3", host.BodyOf("SaveCompanyDiscount"));
                Assert.True(refreshed);
            }
        }

        [Fact]
        public async Task TheOilGradeListAnswersTheComponentParameterThatOpenedIt()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOilGradeTypePagedService", "{\"Result\":[{\"GrdId\":\"G1\",\"GrdName\":\"SAE 30\"},{\"GrdId\":\"G2\",\"GrdName\":\"SAE 40\"}],\"TotalPages\":1,\"TotalRecords\":2,\"PageSize\":50,\"PageNumber\":1}");
                var views = Register<OilGradeTypeListingNavigationViewModel>("OilGradeTypeListingNavigationView");
                var context = new NavigationContext("PlannedMaintenance", "AddEditComponentView");
                // A single Popup parameter P1 whose stored value is the grade G1.
                var parameters = new ParameterDetailsViewModel(context, "V1", "VP1", "CMP1",
                    new List<ComponentParameter> { new ComponentParameter { ParameterId = "P1", ComponentParameterDatatype = ComponentParameterDataType.Popup } },
                    new List<ParticularSpecificValue> { new ParticularSpecificValue { PpsId = "P1", ParameterValue = "G1" } }, null, false);
                // The parameter view model enumerates one row for the one component parameter.
                var row = parameters.Single();
                row.NavigateParameterCountCommand.Execute(null);

                Assert.Equal("Common/OilGradeTypeListingNavigationView", host.Dialogs.Shown.Single());
                var list = (OilGradeTypeListingNavigationViewModel)views.CreateViewModel("Common", "OilGradeTypeListingNavigationView", new NavigationContext("Common", "OilGradeTypeListingNavigationView"), host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => list.OilGradeTypeList != null && list.OilGradeTypeList.Count == 2);
                // G1 starts checked because the row's stored value is G1.
                Assert.True(list.OilGradeTypeList.Single(x => x.GrdId == "G1").IsChecked);
                list.OilGradeTypeList.Single(x => x.GrdId == "G2").IsChecked = true;
                list.SelectCommand.Execute(null);

                // Selecting adds the newly checked G2 after the stored G1 in the row's ids.
                Assert.Equal(new[] { "G1", "G2" }, row.ParamIds);
                row.Cleanup();
            }
        }
    

        [Fact]
        public async Task EditingADeliveryAddressKeepsItsStoredSouthAndWestIndicators()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCountries", "[{\"CntId\":\"GBR\",\"CntDesc\":\"United Kingdom\"}]");
                // The stored address has the south and west indicators "S" and "W".
                host.Answer("GetDeliveryAddressByDeaId", "{\"DeaId\":\"D1\",\"CmpId\":\"CMP1\",\"CntId\":\"GBR\",\"DeaAddr\":\"1 Quay St\",\"DeaLatIndicator\":\"S\",\"DeaLongIndicator\":\"W\"}");
                var views = Register<CompanyMaintainerCommonAddEditDeliveryAddressViewModel>("CompanyMaintainerCommonAddEditDeliveryAddressView");
                // The dialog is built straight from the dictionary a caller would pass: address
                // id, company id and a callback.
                var dialog = (CompanyMaintainerCommonAddEditDeliveryAddressViewModel)views.CreateViewModel("Common", "CompanyMaintainerCommonAddEditDeliveryAddressView", new NavigationContext("Common", "CompanyMaintainerCommonAddEditDeliveryAddressView"),
                    new Dictionary<string, object> { { "DeaId", "D1" }, { "CmpId", "CMP1" }, { "Action", new System.Action(() => { }) } });
                await ModuleHost.Until(() => dialog.CurrentDeliveryAddress != null);

                // The indicators come from the loaded address rather than any default.
                Assert.Equal("S", dialog.SelectedLatitudeIndicator);
                Assert.Equal("W", dialog.SelectedLongitudeIndicator);
                dialog.Cleanup();
            }
        }
    }
}
