/*
 * Drives three screens and checks the numbers they send for enumeration values. Package generation
 * is navigated to, then a site, the PackageOut type and a package id are set. The save must then
 * send value=1 in the query and show an info alert. The health record search with the Vessel view
 * must post ReportViewId 2, and the findings tab must list filter keys 0 to 5 with their labels in
 * order.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DatabaseHealthRecord;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Values chosen in a list, stored in a property or looped over are sent by their numeric keys
    /// (042's package generation and health record view, 009's inspection findings filters).
    /// </summary>
    public class ChosenValueKeyTests
    {
        [Fact]
        public async Task APackageOutGenerationSendsSubTypeOneAndSaysItSucceeded()
        {
            using (var host = new ModuleHost())
            {
                // Answers for the package list load and for the save; "true" is the reply that
                // leads to the success alert.
                host.Answer("GetPackageList", "[]").Answer("SavePackageGeneration", "true");
                var generation = new PackageGenerationViewModel();
                generation.HookContext(new NavigationContext("DatabaseReplication", "PackageGenerationView"));
                await generation.OnNavigatedTo(null);

                // The site is set straight on the lookup control, with no search.
                generation.SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteDetail> { Entity = new SiteDetail { SiteId = 7 } };
                // Single also checks that PackageOut appears in the list exactly once.
                generation.SelectedPackageType = generation.PackageTypeList.Single(t => t == PackageSubType.PackageOut);
                generation.PackageId = 41;
                generation.SaveCommand.Execute(null);
                // The save runs asynchronously, so the test waits for the alert before asserting.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // EndsWith fixes both the parameter values and their order.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("/SavePackageGeneration?packageId=41&value=1"));
                Assert.Equal(new[] { "Info: Package generated successfully." }, host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AHealthRecordReportViewIsSentAsItsNumber()
        {
            using (var host = new ModuleHost())
            {
                var health = new DBHealthRecordViewModel();
                health.HookContext(new NavigationContext("DatabaseReplication", "DBHealthRecordView"));
                await health.OnNavigatedTo(null);

                health.SelectedReportView = DatabaseHealthRecordViewType.Vessel;
                health.SearchCommand.Execute(null);
                // The test waits for both the recorded body and IsBusy being cleared, so the
                // search has finished.
                await ModuleHost.Until(() => host.BodyOf("GetDatabaseHealthRecordList") != null && !health.IsBusy);

                // A raw text match on the JSON: the view is sent as the integer 2, not as a name.
                Assert.Contains("\"ReportViewId\":2", host.BodyOf("GetDatabaseHealthRecordList"));
            }
        }

        [Fact]
        public void TheInspectionFindingsTabOpensWithAFilterForEachKey()
        {
            using (new ModuleHost())
            {
                var findings = new InspectionFindingsTabViewModel(new NavigationContext("Inspection", "InspectionFindingsTabView"), null, false, null, false);
                findings.Initialise();

                // Keys and Values are checked in the same order, which pairs each key with its
                // label.
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, findings.FindingFilters.Keys);
                Assert.Equal(new[] { "All Findings", "Closed", "Outstanding", "Overdue", "Cleared", "Open" }, findings.FindingFilters.Values);
            }
        }
    }
}
