using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Issue 68: the schedule job interval types added under the keyed ones' spellings (Calendar, Counter,
    /// CalendarVsSingleCounter, ...) give their keys, so a stored interval type reads as the type it is.
    /// </summary>
    public class NameTwinsScheduleTests
    {
        [Fact]
        public async Task AComponentsCalendarBasedJobReadsAsCalendarBasedOnItsMaintenanceTab()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("PlannedMaintenance", "ComponentAddEditView");
                // As the component editor wraps the component it loads for edit and builds its maintenance tab.
                var component = new ComponentMainViewModel(new ComponentMain
                {
                    PtrId = "C1", VesId = "V1",
                    ScheduleTask = new List<ComponentScheduleTask> { new ComponentScheduleTask { PstId = "S1", JobIntervalTypeId = "GLAS00000012" } }
                }, context);
                var tab = new MaintenanceTabViewModel(context, "A1", "C1", component, new UserMenuItem { Identifier = "V1" }, false, null);
                var jobs = tab.Items.OfType<MaintainanceSubTabViewModel>().Single().ComponentMaintenanceDetails;
                await ModuleHost.Until(() => jobs.Any());

                Assert.True(jobs.Single().IsCalendarBased);
            }
        }
    }
}
