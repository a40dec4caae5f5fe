/*
 * Drives two wrapper view models through their own set-up against canned service answers
 * registered by call name on a ModuleHost, then reads the JSON body each save posts. Each test
 * registers its answers before creating the view model, waits on ModuleHost.Until for the
 * asynchronous loads to land, edits the loaded record as a user would, and checks fields of the
 * request body the save sent. The second test also registers a module and a dialog view so the
 * map-components command can show its dialog, then hands the chosen components back through the
 * MvvmLight messenger.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001's ViewModelBase wrappers: the set-up each wrapper declares (child models, pickers,
    /// validation rules) runs when the screens create it.
    /// </summary>
    public class SetupCallsViewModelBaseTests
    {
        [Fact]
        public async Task AddInternalTransferOpensAndItsSaveSendsTheDischargeDetail()
        {
            using (var host = new ModuleHost())
            {
                // The waste types, oil sub-codes and tanks answered here fill the screen's
                // pickers; the single tank T1 is what the save is later expected to carry as
                // FromTankId.
                host.Answer("GetCargoWasteType", "[{\"Identifier\":\"W1\",\"Description\":\"Slops\"}]");
                host.Answer("GetOilItemSubCode", "[{\"EnoId\":\"E1\",\"EalIdOptionType\":\"X\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true}]");
                host.Answer("GetWasteTankDetails", "[{\"TankId\":\"T1\",\"TankName\":\"Slop 1\",\"TankCapacity\":100}]");
                host.Answer("SaveInternalTransferTemplateDetails", "{\"OperationSuccess\":true}");
                var transfer = new InternalTransferViewModel();
                transfer.HookContext(new NavigationContext("EnvironmentalManagement", "InternalTransferView"));
                await transfer.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.InternalTransferOfCargoAndBallast,
                    ApplicableForSea = true,
                    IsForApprove = true
                });
                // The transfer method and tank list fill after OnNavigatedTo returns, so the test
                // waits for both; a count of exactly 1 matches the one tank answered above.
                await ModuleHost.Until(() => transfer.SelectedTransferMethod != null && transfer.FromTankList?.Count == 1);

                var detail = transfer.InternalTransferDetail;
                Assert.NotNull(detail.WasteDischargeDetailModel);
                transfer.SelectedFromTank = transfer.FromTankList.First();
                // Gives the record an end date, set equal to its start, before saving.
                detail.WasteDischargeDetailModel.EndDate = detail.WasteDischargeDetailModel.StartDate;
                detail.InternalWasteDischargeModel.FromInitialQty = 50;
                detail.InternalWasteDischargeModel.FromFinalQty = 20;
                // Save runs through a command that is not awaited, so the test waits for the
                // posted body to appear instead.
                transfer.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveInternalTransferTemplateDetails") != null);

                var sent = JObject.Parse(host.BodyOf("SaveInternalTransferTemplateDetails"));
                // VesselId comes from the menu item's Identifier "V1" passed in the navigation
                // parameter.
                Assert.Equal("V1", (string)sent["WasteDischargeDetail"]["VesselId"]);
                Assert.Equal("T1", (string)sent["InternalWasteDischarge"]["FromTankId"]);
            }
        }

        [Fact]
        public async Task MappingComponentsToJobsSendsTheChosenComponents()
        {
            using (var host = new ModuleHost())
            {
                var modules = ServiceLocator.Current.GetInstance<IModuleService>();
                modules.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
                modules.RegisterView<object>("PlannedMaintenance", "MapComponentDialogView");
                host.Answer("GetJobIntervalsAndComponentIds", "{\"JobIntervalValue\":[{\"IsCalendarBased\":true,\"IntervalValue\":30}],\"MappedComponentIds\":[]}");
                host.Answer("MapComponentsToJobs", "{\"OperationSuccess\":true}");

                // The map-components wizard's shared data, as the wizard creates it; its steps (the
                // wizard base makes no steps) would add the chosen job and Finish would save.
                var shared = new JobsComponentSharedData(new NavigationContext("PlannedMaintenance", "MapComponentsToJobsWizardView"), "V1");
                shared.AddSelectedJobs(new List<SearchJobResponse>
                {
                    new SearchJobResponse { JobId = "J1", JobName = "Adjust rudders", JobIntervalTypeId = "GLAS00000024", CalendarBasedCounter = "30", CalendarToRangeValue = "40", CalenderType = "M" }
                });
                var job = shared.SelectedJobs.First();
                shared.SelectedJob = job;
                shared.MapComponentsCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Shown.Contains("PlannedMaintenance/MapComponentDialogView"));
                // The dialog's ParentId is the token the shared data listens on; the chosen
                // components are sent back under that token, so only a recipient registered with
                // it receives the list.
                var parentId = (string)((Dictionary<string, object>)host.Dialogs.ShownParameters.Last())["ParentId"];
                Messenger.Default.Send(new List<SearchJobMapComponentResponseViewModel>
                {
                    new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse { ComponentId = "C1" }, shared.NavigationContext)
                }, parentId);
                // These job fields are filled before Validate so the job can pass; if it fails,
                // job.Error becomes the assertion's message.
                job.ResponsibleDepartmentId = "D1";
                job.ResponsibleRankId = "R1";
                job.ResponsibleRank = "Chief Engineer";
                job.LastCompleteDate = System.DateTime.Today;

                Assert.True(shared.Validate(), job.Error);
                await shared.SaveAsync();

                var sent = JArray.Parse(host.BodyOf("MapComponentsToJobs"));
                // The first entry of the posted array carries the one component, C1, delivered
                // through the messenger.
                Assert.Equal(new[] { "C1" }, sent[0]["ComponentIds"].Select(c => (string)c));
            }
        }
    }
}
