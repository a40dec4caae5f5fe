/*
 * Each test builds one screen's view model against canned service answers and navigates to it as
 * the module would. It then changes a single property and checks the effect that property's setter
 * causes: a new due date, a second voyage load, or an interval stored on the work order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 001's ViewModelBase from HDMWorkOrderViewModel on: handlers of the first commit that the added
    /// properties' setters now run. A postponement, in days as the wizard hands it to its jobs, moves the work
    /// order's due date by exactly the days asked; 048's discharge start date never told the screen that
    /// loads its voyage, nor the cargo tank cleaning screen that reloads it on StartDateChanged; 019's work
    /// orders kept none of the interval values entered on a job's components tab.
    /// </summary>
    public class HandlersBTests
    {
        [Fact]
        public async Task ARescheduleAskedForInDaysMovesTheDueDate()
        {
            using (var host = new ModuleHost())
            {
                // The due date is set relative to today so that the job lies ahead whatever day
                // the test runs, and the expected date is derived from the same value.
                var due = DateTime.Today.AddDays(5);
                host.Answer("GetWORescheduleHeaderDetail", "{\"PwoId\":\"W1\",\"IntervalValue\":6}");
                // The one associated job can be rescheduled and carries the same due date as the
                // wizard, so a 45 day extension should put it at that due date plus 45.
                host.Answer("GetAssociatedJobsToReschedule", "[{\"PwoId\":\"W1\",\"CanReschedule\":true,\"OriginalDueDate\":\"" + due.ToString("s") + "\"}]");
                var wizard = new RescheduleWorkOrderWizardViewModel();
                wizard.HookContext(new NavigationContext("PlannedMaintenance", "RescheduleWorkOrderWizardView"));
                await wizard.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "WorkOrderId", "W1" }, { "ParentId", "P1" }, { "DueDate", due }, { "ScheduleTaskId", "T1" }, { "VesselId", "V1" },
                    { "FrequencyTypeId", "SYST00000001" }, { "FrequencyValue", 6 }
                });
                var step = wizard.Steps.OfType<RescheduleDetailWizardStepViewModel>().Single();
                // Jobs load in the background. Waiting for a selected one means the step has both
                // loaded and preselected it, and Single then confirms that only one job came back.
                await ModuleHost.Until(() => step.AssociatedJobs != null && step.AssociatedJobs.Any(j => j.IsSelected));
                var job = step.AssociatedJobs.Single();

                // ExtendedBy is set on the wizard's shared data, not on the job, so the job's
                // RequestedDueDate can only change through that setter. With the due date five
                // days ahead, it moves to fifty days from today.
                wizard.SharedData.ExtendedBy = 45;

                Assert.Equal(due.AddDays(45), job.RequestedDueDate);
            }
        }

        [Fact]
        public async Task ADischargesStartDateReachesTheScreenThatLoadsItsVoyage()
        {
            using (var host = new ModuleHost())
            {
                var calls = 0;
                // The answer embeds a running call count, so ChtVoyCode shows how often the voyage
                // was loaded: "1" after navigation and "2" after a reload.
                host.Answer("GetVoyageDetailsForHeader", body => "{\"ChtVoyCode\":\"" + ++calls + "\"}");
                var transfer = new InternalTransferViewModel();
                transfer.HookContext(new NavigationContext("EnvironmentalManagement", "InternalTransferView"));
                await transfer.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.InternalTransferOfCargoAndBallast,
                    ApplicableForSea = true
                });
                // The first load comes from navigation alone. It must finish first, or the later
                // "2" could not be told apart from it.
                await ModuleHost.Until(() => transfer.VoyageDetails?.Entity?.ChtVoyCode == "1");

                // Only the start date changes here, so the second voyage load must come from this
                // setter.
                transfer.InternalTransferDetail.WasteDischargeDetailModel.StartOnlyDate = DateTime.Today.AddDays(-1);

                await ModuleHost.Until(() => transfer.VoyageDetails?.Entity?.ChtVoyCode == "2");
                Assert.Equal("2", transfer.VoyageDetails?.Entity?.ChtVoyCode);
            }
        }

        [Fact]
        public async Task AnIntervalEnteredForAHotelJobsComponentReachesItsWorkOrder()
        {
            using (var host = new ModuleHost())
            {
                // The job's single work order starts with an empty Intervals list, so any interval
                // found after the edit was added by the setter.
                host.Answer("GetHotelDefectJobForEdit", "{\"HjbId\":\"J1\",\"WorkOrderDetail\":[{\"WorkOrderId\":\"W1\",\"ComponentId\":\"C1\",\"Intervals\":[]}]}");
                var job = new HdmAddEditJobNavigationViewModel();
                job.HookContext(new NavigationContext("HotelDefectManager", "HdmAddEditJobNavigationView"));
                await job.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedVessel", new UserMenuItem { Identifier = "V1" } }, { "SystemAreaKey", null }, { "ParentId", "P1" },
                    { "JobId", "J1" }, { "CopyJobKey", false }, { "IsInViewMode", false }
                });
                // The work order is taken from the components tab rather than from SharedObject,
                // so the edit goes through the tab's item as a user's would.
                var workOrder = job.Items.OfType<HdmComponentMappingTabViewModel>().Single().ComponentList.Single();

                workOrder.RunningHoursValue = 750;

                // The value entered on the tab must land in the shared entity's work order as one
                // interval, with the expected PjiId and the same value, 750.
                var interval = job.SharedObject.Entity.WorkOrderDetail.Single().Intervals.Single();
                Assert.Equal("SYST00000004", interval.PjiId);
                Assert.Equal(750, interval.IntervalValue);
            }
        }

        [Fact]
        public async Task ACleaningOfCargoTanksStartDateReloadsItsVoyage()
        {
            using (var host = new ModuleHost())
            {
                var calls = 0;
                // This is the same counting answer as in the transfer test, so a reload raised by
                // StartDateChanged shows up as ChtVoyCode "2".
                host.Answer("GetVoyageDetailsForHeader", body => "{\"ChtVoyCode\":\"" + ++calls + "\"}");
                var cleaning = new CleaningOfCargoTanksViewModel();
                cleaning.HookContext(new NavigationContext("EnvironmentalManagement", "CleaningOfCargoTanksView"));
                await cleaning.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.CleaningOfCargoTanks,
                    ApplicableForSea = true
                });
                await ModuleHost.Until(() => cleaning.VoyageDetails?.Entity?.ChtVoyCode == "1");

                // The start date sits on the cleaning detail's WasteDischarge, one level below the
                // screen itself.
                cleaning.CleaningDischargeDetail.WasteDischarge.StartOnlyDate = DateTime.Today.AddDays(-1);

                await ModuleHost.Until(() => cleaning.VoyageDetails?.Entity?.ChtVoyCode == "2");
                Assert.Equal("2", cleaning.VoyageDetails?.Entity?.ChtVoyCode);
            }
        }
    }
}
