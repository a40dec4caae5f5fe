/*
 * Reaches HSEQ lists and dialogs the way the running program does. Some view models are created
 * through the IModuleService resolved from ServiceLocator, and dialog parameters are taken from
 * the ones ModuleHost records as shown. Each test answers the paged or lookup services it needs,
 * waits with ModuleHost.Until for the asynchronous load, and then checks the request sent and the
 * rows or events produced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.NearMiss;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// HSEQ lists reached as the program joins them: a vessel's job safety analyses (005), the hazardous
    /// occurrences opened from the module list (018), a near miss whose save fails (018), and a defect's
    /// HSE assessments added and edited in their dialog (006 with 001's list).
    /// </summary>
    public class HseqListsJoinTests
    {
        /// <summary>
        /// Opened with IsVesselClickedKey for one vessel, the list asks GetJsaJobDetailPaged for
        /// that vessel and selects the first job. The risk filter offers three items, with "All"
        /// checked.
        /// </summary>
        [Fact]
        public async Task AVesselsJobSafetyAnalysesLoadUnderTheRiskFilterAll()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetJsaJobDetailPaged", "{\"Result\":[{\"JobId\":\"J1\",\"JobName\":\"Enclosed space entry\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var list = new JobSafetyAnalysisListDetailViewModel();
                list.HookContext(new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisListDetailView"));
                await list.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "VesselName", "Aurora" }, { "IsVesselClickedKey", true } });
                // The jobs are kept in the view model's SideList, which the test casts to its
                // concrete type to read rows and filters.
                var jobs = (JobSafetyAnalysisStartItemsViewModel)list.SideList;
                await ModuleHost.Until(() => jobs.Count() == 1);

                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("GetJsaJobDetailPaged"))["RequestEntity"]["VesselId"]);
                Assert.Equal("Enclosed space entry", jobs.SelectedItem.Entity.JobName);
                // The labels are compared in order, and the first item, "All", is the one expected
                // to be checked.
                Assert.Equal(new[] { "All", "Low", "Medium & High" }, jobs.SideFilter.RiskFilter.Items.Select(i => i.Label));
                Assert.True(jobs.SideFilter.RiskFilter.Items[0].IsChecked);
            }
        }

        /// <summary>
        /// The start view model is created through IModuleService after its view is registered, as
        /// the module list does. Picking a vessel in the side filter's lookup starts the paged load
        /// of that vessel's reports.
        /// </summary>
        [Fact]
        public async Task HazOcsOpenedFromTheModuleListLoadsTheReportsOfTheVesselChosen()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOccPreviewPaged", "{\"Result\":[{\"Identifier\":\"H1\",\"ReportTitle\":\"Slip on deck\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var modules = ServiceLocator.Current.GetInstance<IModuleService>();
                modules.RegisterView<object, StartViewModel>("HazOcs", "HazOcsStartView");
                var start = (StartViewModel)modules.CreateViewModel("HazOcs", "HazOcsStartView", new NavigationContext("HazOcs", "HazOcsStartView"), null);
                // The vessel lookup is filled asynchronously after creation, so the test waits for
                // it before choosing a vessel.
                await ModuleHost.Until(() => (start.SideList as StartItemsViewModel)?.SideFilters?.VesselLookup != null);
                var reports = (StartItemsViewModel)start.SideList;

                reports.SideFilters.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" }));
                await ModuleHost.Until(() => reports.Count() == 1);

                // This service wraps its filter under "requestParameter", and StartDate must equal
                // the start view model's FromDate.
                var request = JObject.Parse(host.BodyOf("GetHazOccPreviewPaged"))["requestParameter"];
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(start.FromDate, (System.DateTime)request["StartDate"]);
                Assert.Equal("H1", reports.SelectedItem.Entity.Identifier);
            }
        }

        /// <summary>
        /// A blank report fails validation, so SaveExecuted reports false. The dialog must then
        /// stay open and send nothing under "P1RefreshAfterClose".
        /// </summary>
        [Fact]
        public async Task AFailedNearMissSaveKeepsTheDialogOpenAndTellsTheListNothing()
        {
            using (var host = new ModuleHost())
            {
                var nearMiss = new AddNearMissViewModel();
                nearMiss.HookContext(new NavigationContext("HazOcs", "AddNearMissView"));
                await nearMiss.OnNavigatedTo(new HazOcsParameter { VesselId = "V1", ParentId = "P1" });
                var closed = false;
                string told = null;
                bool? saved = null;
                var token = new object();
                nearMiss.Closed += (s, e) => closed = true;
                // The topic is the ParentId followed by "RefreshAfterClose", which is where a
                // successful save would tell its list.
                Messenger.Default.Register<string>(token, "P1RefreshAfterClose", id => told = id);
                nearMiss.Report.SaveExecuted += (s, e) => saved = e.Data;

                // A blank report fails the core's validation, which raises SaveExecuted with false.
                await nearMiss.Report.Save();
                Messenger.Default.Unregister(token);

                Assert.False(saved);
                Assert.False(closed);
                Assert.Null(told);
            }
        }

        /// <summary>
        /// Adding opens a dialog whose new row takes the next number after the existing ones (1
        /// here, so 2). Editing the selected row replaces it in place and keeps its number.
        /// </summary>
        [Fact]
        public async Task AnAddedHseAssessmentIsNumberedIntoTheDefectsListAndAnEditedOneReplacesItsRow()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterView<object, DefectHseAssessmentAddEditViewModel>("DefectManager", "DefectHseAssessmentAddEditView");
                var context = new NavigationContext("DefectManager", "HSEAssessmentHistoryTabView");
                var list = new DefectHSECollectionViewModel(context, new List<DefectReportWorkOrderHSE> { new DefectReportWorkOrderHSE { HSENumber = 1, HSEHazard = "Hot surface", RnkId = "R1", HSEImpactId = "I1", HSELikelihoodId = "L1" } });
                System.Func<int, Task<DefectHseAssessmentAddEditViewModel>> open = async i =>
                {
                    // ShownParameters[i] is the parameter of the i-th dialog the list asked to
                    // show: 0 for the add and 1 for the edit.
                    var dialog = (DefectHseAssessmentAddEditViewModel)views.CreateViewModel("DefectManager", "DefectHseAssessmentAddEditView", context, host.Dialogs.ShownParameters[i]);
                    // The dialog loads its lookups asynchronously, and IsDataLoaded marks that it
                    // is ready to edit.
                    await ModuleHost.Until(() => dialog.IsDataLoaded);
                    return dialog;
                };

                list.AddCommand.Execute(null);
                var add = await open(0);
                add.HseAssessment.HSEHazard = "Loose rail";
                add.HseAssessment.RnkId = "R2";
                add.HseAssessment.HSEImpactId = "I1";
                add.HseAssessment.HSELikelihoodId = "L1";
                add.AddCommand.Execute(null);

                // Row 0 is the original assessment numbered 1, so the edit must replace it while
                // the added row stays second.
                list.SelectedItem = list[0];
                list.EditCommand.Execute(null);
                var edit = await open(1);
                edit.HseAssessment.HSEHazard = "Hot exhaust";
                edit.AddCommand.Execute(null);

                Assert.Equal(new[] { "Hot exhaust", "Loose rail" }, list.Select(x => x.HSEHazard));
                // Numbers stay 1 and 2 after the edit, which shows the edited row kept its
                // HSENumber.
                Assert.Equal(new int?[] { 1, 2 }, list.Select(x => x.HSENumber));
                list.Cleanup();
            }
        }
    }
}
