using System.Linq;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using EvraTo.Framework.HazOcs.ViewModel.Start.Manage;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The shell's module list, which offers every view a module registers after its start view, and the
    /// HazOcs analysis page that the side list opens by the name 018 now registers.
    /// </summary>
    public class ShellModuleListTests
    {
        [Fact]
        public void TheShellOffersEveryViewOfReplicationAndProcurementAfterTheStartViewAndOneOpensWithItsViewModel()
        {
            using (var host = new ModuleHost())
            {
                // The ModuleInits register their modules; their view types need WPF, so the views are registered
                // here as the ModuleInits register them (a stand-in view type), in their order.
                host.Bootstrapper.LoadModules(new[] { typeof(EvraTo.Framework.DatabaseReplication.ModuleInit), typeof(EvraTo.Framework.ProcurementTOM.ModuleInit) });
                var modules = ServiceLocator.Current.GetInstance<IModuleService>();
                foreach (var view in new[] { "DatabaseReplicationStartView", "ManageSiteListView", "ControlRoomView", "FieldRelationshipListView", "TableAndFieldMappingView", "BackupDatabaseView", "VesselProfileListView" })
                {
                    modules.RegisterView<object>("DatabaseReplication", view);
                }

                modules.RegisterView<object, RecordRequestViewModel>("DatabaseReplication", "RecordRequestView");
                foreach (var view in new[] { "CategoryMaintainerView", "RoleMaintainerView", "TypeMaintainerView", "InventorySystemAreaView", "InventoryPartsView" })
                {
                    modules.RegisterView<object>("ProcurementTOM", view);
                }

                var shell = new ShellViewModel(modules, host.Dialogs, null);

                var offered = shell.Modules.Select(m => m.Name + "/" + m.StartViewName).ToList();
                Assert.Equal(new[] { "DatabaseReplication/", "DatabaseReplication/ManageSiteListView", "DatabaseReplication/ControlRoomView", "DatabaseReplication/FieldRelationshipListView", "DatabaseReplication/TableAndFieldMappingView", "DatabaseReplication/BackupDatabaseView", "DatabaseReplication/VesselProfileListView", "DatabaseReplication/RecordRequestView" },
                    offered.Where(o => o.StartsWith("DatabaseReplication/")));
                Assert.Equal(new[] { "ProcurementTOM/", "ProcurementTOM/RoleMaintainerView", "ProcurementTOM/TypeMaintainerView", "ProcurementTOM/InventorySystemAreaView", "ProcurementTOM/InventoryPartsView" },
                    offered.Where(o => o.StartsWith("ProcurementTOM/")));
                // The shell creates the entry's view, then its view model as here (the view itself needs WPF).
                var entry = shell.Modules.Single(m => m.StartViewName == "RecordRequestView");
                var requests = Assert.IsType<RecordRequestViewModel>(modules.CreateViewModel(entry.Name, entry.StartViewName, new NavigationContext(entry.Name, entry.StartViewName), null));
                Assert.False(requests.RegenerateCommand.CanExecute(null));
            }
        }

        [Fact]
        public void TheSideListsAnalysisActionOpensTheAnalysisPageWithTheViewModelItBuilds()
        {
            using (var host = new ModuleHost())
            {
                var side = new SideListViewModel(new NavigationContext("HazOcs", "HazOcsStartView"));
                side.SelectedItem = new IncidentPreviewViewModel(new IncidentPreview(), side.NavigationContext);

                // Nothing in the part offers the action yet, so it is called as the side list would call it.
                typeof(SideListViewModel).GetMethod("AnalysisAction", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(side, null);

                Assert.Equal("HazOcs/AnalysisPageView", Assert.Single(host.Dialogs.Shown));
                Assert.IsType<AnalysisViewModel>(Assert.Single(host.Dialogs.ShownParameters));
            }
        }
    }
}
