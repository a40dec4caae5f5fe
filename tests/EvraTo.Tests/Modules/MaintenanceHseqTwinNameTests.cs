using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Maintenance, HSEQ and environment screens that named a state by another spelling than the one
    /// the other side sets or reads: 047's report work done details step (its work planning job opened
    /// as a work order source, and the timeline tolerance of a job due by events), 004's engine log book setup (the main air compressor count read back),
    /// and 047's e-permit links dialog (an active linked job safety analysis past its end shown as
    /// overdue for closure).
    /// </summary>
    public class MaintenanceHseqTwinNameTests
    {
        [Fact]
        public void AReportedWorkOrdersWorkPlanningJobOpensWithTheWorkOrderSourceType()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("PlannedMaintenance", null));
                views.RegisterView<object>("PlannedMaintenance", "PlanCOWDialogView");
                var context = new NavigationContext("PlannedMaintenance", "ReportWorkDoneWizardView");
                var order = new ReportWorkOrderViewModel(new ReportWorkOrder { PwoId = "W1", PstId = "T1", PjbId = "J1", PtrId = "C1", VesId = "V1" }, context);
                // The step as 047's report work done wizard builds it, with the work planning header it
                // loaded (the tests' configuration does not point the work planning service at the
                // loopback server).
                var details = new JobDescriptionWizardStepViewModel(context, () => { }, order, new UserMenuItem { Identifier = "V1" }, false)
                {
                    WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponse { VesselId = "V1", PpwId = "P1", JobNumber = "WP/001", StatusId = "S1" }
                };

                details.ViewWorkPlanningJobDetailsCommand.Execute(null);

                Assert.Equal(new[] { "PlannedMaintenance/PlanCOWDialogView" }, host.Dialogs.Shown);
                var opened = (PMSNavigationParameter)host.Dialogs.ShownParameters[0];
                Assert.Equal("SYST00000455", opened.SourceTypeId);
                Assert.Equal("W1", opened.SourceId);
            }
        }

        [Fact]
        public void AnEventsJobDoneTenDaysAfterItsDueDateIsWithinTheCounterJobsTimelineTolerance()
        {
            using (new ModuleHost())
            {
                var settings = ServiceLocator.Current.GetInstance<IModuleService>().GlobalSettings;
                settings.RWDTimelineChangeGreaterThanMaxIntervalValueDays = 30;
                settings.RWDTimelineChangeLessThanMaxIntervalValueDays = 5;
                settings.RWDTimelineChangeMaxIntervalValueCounter = 100;
                var context = new NavigationContext("PlannedMaintenance", "ReportWorkDoneWizardView");
                var due = new DateTime(2026, 3, 1);
                var order = new ReportWorkOrderViewModel(new ReportWorkOrder { PwoId = "W1", PstId = "T1", VesId = "V1", DueDate = due, DueInterval = 500, DueDateIntervalTypeId = JobIntervalType.Events.GetKeyValue() }, context);
                var details = new JobDescriptionWizardStepViewModel(context, () => { }, order, new UserMenuItem { Identifier = "V1" }, false) { ComponentDetail = new ComponentSearchResponseViewModel(context) };

                details.WorkDoneDate = due.AddDays(10);
                Assert.False(details.ShowChangeInTimeline);
                details.WorkDoneDate = due.AddDays(40);
                Assert.True(details.ShowChangeInTimeline);
            }
        }

        [Fact]
        public async Task TheEngineLogBookSetupReadsBackTheMainAirCompressorCountItSaved()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetEngineLogBookSetupDetail", "[{\"EngineLogBookSetupId\":\"" + EngineLogBookSetup.MainCompressorAvailable.GetKeyValue() + "\",\"SetupAnswer\":\"Y\",\"VesselId\":\"V1\"}]");
                var context = new NavigationContext("EngineLogBook", "SetupEngineLogBookStartView");
                var setup = new SetupEngineLogBookStartViewModel();
                setup.HookContext(context);
                await setup.OnNavigatedTo(new Dictionary<string, object> { { "PropulsionType", "Motor" }, { "VesId", "V1" } });
                await ModuleHost.Until(() => setup.SelectedTab != null);

                setup.AUXMachineryData.MainCompressorCount = 2;

                // The saved rows, as the setup screen loads them when it opens again.
                var reopened = new SetupEngineLogBookDataViewModel(new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(context), "V1", null, null, context);
                reopened.EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(setup.SharedData.EntityCollection.Where(x => !x.IsDeleted));
                Assert.Equal(2, reopened.MainCompressorCount);
            }
        }

        [Fact]
        public async Task AnEPermitsActiveLinkedJsaPastItsEndShowsAsActiveAndOverdueForClosure()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetLinkedJsaDetails", "[{\"JobId\":\"J1\",\"StatusId\":\"" + JSAStatus.Active.GetKeyValue() + "\",\"EstimatedEndDate\":\"2020-01-01T10:00:00\"}]");
                var links = new EPermitLinkedDetailsDialogViewModel();
                links.HookContext(new NavigationContext("PlannedMaintenance", "EPermitLinkedDetailsDialogView"));

                await links.OnNavigatedTo(new PMSNavigationParameter { VesselId = "V1", EPermitId = "E1" });

                var jsa = links.JSAList.Single();
                Assert.Equal("A", jsa.JobStatusShortCode);
                Assert.True(jsa.IsClosureOverdue);
            }
        }
    }
}
