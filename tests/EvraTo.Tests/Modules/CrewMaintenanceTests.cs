/*
 * Tests crew maintenance view models against canned server replies: the combined-experience
 * template side list and its name search, reloads driven by entity-changed messages, a rank
 * deletion, expected wages saved for a nationality, a yes/no attribute's default, the Map Rank
 * screen's cleanup, and an expense line's audit logs. Several tests count the requests the host
 * recorded for an operation. This shows whether a step reloaded from the server or worked on the
 * data it already had. Most tests call Cleanup on the view model at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpectedWagesMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 029: the side list of combined-experience templates and its name search, the rank list after a delete,
    /// the expected wages saved for the nationality searched, a yes/no attribute's stored default, and the Map Rank
    /// screen's closing.
    /// </summary>
    public class CrewMaintenanceTests
    {
        [Fact]
        public async Task TheTemplatesLoadOnceAndTheSearchKeepsThoseWhoseNameStartsWithTheText()
        {
            using (var host = new ModuleHost())
            {
                // Three templates. Only "Able seamen" and "abseil team" start with "ab" when case
                // is ignored, while "Cable crew" only contains it.
                host.Answer("GetCrwCombinedExpTemplates", "[{\"TemplateId\":\"T1\",\"TemplateName\":\"Able seamen\"},"
                    + "{\"TemplateId\":\"T2\",\"TemplateName\":\"Cable crew\"},{\"TemplateId\":\"T3\",\"TemplateName\":\"abseil team\"}]");
                var templates = new CombinedExperienceMaintainerStartItemsViewModel(new NavigationContext("Combined Experience", "Combined Experience"));

                // The single load from the server.
                await templates.RefreshAsync();
                Assert.Equal(new[] { "T1", "T2", "T3" }, templates.Select(t => t.TemplateId));
                Assert.Equal("Combined Experience", templates.Title);

                templates.SideListFilter.SearchText = "AB";
                templates.SideListFilter.SearchCommand.Execute(null);
                // Searching "AB" leaves two templates, so the match ignores case and must come at
                // the start of the name.
                await ModuleHost.Until(() => templates.Count == 2);

                Assert.Equal(new[] { "Able seamen", "abseil team" }, templates.Select(t => t.TemplateName));
                // One request in total shows that the search filtered the loaded templates and did
                // not ask the server again.
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates"));

                // Clearing the search brings back all three templates without another request.
                templates.SideListFilter.ClearSearchCommand.Execute(null);
                await ModuleHost.Until(() => templates.Count == 3);
                Assert.Equal(3, templates.Count);
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates"));
                templates.Cleanup();
            }
        }

        [Fact]
        public async Task AnAddedOrEditedTemplateReloadsTheListFromTheServerAndADeletionDoesNot()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCrwCombinedExpTemplates", "[{\"TemplateId\":\"T1\",\"TemplateName\":\"Able seamen\"}]");
                var templates = new CombinedExperienceMaintainerStartItemsViewModel(new NavigationContext("Combined Experience", "Combined Experience"));
                await templates.RefreshAsync();
                // The second reply is registered only after the first load, so T4 can only appear
                // through a reload.
                host.Answer("GetCrwCombinedExpTemplates", "[{\"TemplateId\":\"T1\",\"TemplateName\":\"Able seamen\"},{\"TemplateId\":\"T4\",\"TemplateName\":\"Deck cadets\"}]");

                // A delete message triggers no reload; the request count stays at one.
                Messenger.Default.Send(new EntityChangedMessage<CrewCombineExpTemplateResponse>(new CrewCombineExpTemplateResponse(), ChangeTypes.Delete));
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates"));

                // An add message triggers a reload, which returns T1 and T4.
                Messenger.Default.Send(new EntityChangedMessage<CrewCombineExpTemplateResponse>(new CrewCombineExpTemplateResponse(), ChangeTypes.Add));
                await ModuleHost.Until(() => templates.Count == 2);

                Assert.Equal(new[] { "T1", "T4" }, templates.Select(t => t.TemplateId));
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates")));
                templates.Cleanup();
            }
        }

        [Fact]
        public async Task DeletingARankDeactivatesItAndReloadsTheDepartmentsRanks()
        {
            using (var host = new ModuleHost())
            {
                // The rank is active as the integer 1. The save reply is a bare true.
                host.Answer("GetCrewRankDetailsByDepartmentId", "[{\"RankId\":\"R1\",\"RankDescription\":\"Master\",\"IsActive\":1}]")
                    .Answer("SaveCrewRank", "true");
                var ranks = new RankMaintainerStartItemViewModel(new NavigationContext("CrewMaintenance", "RankMaintainerStartView"));
                // Loading the ranks of department D1 is expected to select its first rank.
                ranks.Refresh(new RankMaintainerGroupWrapper(new Lookup { Identifier = "D1", Description = "Deck" }));
                await ModuleHost.Until(() => ranks.CrewRankSelectedItem != null);

                ranks.DeleteRankCommand.Execute(null);
                // A second request for the department's ranks shows the list was reloaded after
                // the delete.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetCrewRankDetailsByDepartmentId")) == 2);

                // Deleting saves the rank with IsActive 0 rather than removing it.
                Assert.Equal(0, (int)JObject.Parse(host.BodyOf("SaveCrewRank"))["IsActive"]);
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetCrewRankDetailsByDepartmentId")));
                ranks.Cleanup();
            }
        }

        [Fact]
        public async Task EditedExpectedWagesAreSavedUnderTheNationalityTheyWereSearchedFor()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetExpectedWagesDetails", "[{\"CEWId\":\"W1\",\"RankId\":\"R1\",\"NatId\":\"N1\",\"ExpectedWages\":100}]")
                    .Answer("SaveExpectedWageDetails", "true");
                var wages = new CrewExpectedWagesMaintainerViewModel();
                wages.HookContext(new NavigationContext("CrewMaintenance", "CrewExpectedWagesMaintainerView"));
                await wages.OnNavigatedTo(null);
                // The search is run for N1, Greek.
                wages.SelectedNationality = new Lookup { Identifier = "N1", Description = "Greek" };
                wages.SearchCommand.Execute(null);
                await ModuleHost.Until(() => wages.ExpectedWagesList != null && wages.ExpectedWagesList.Count == 1);

                // The nationality is changed to N2 after the search and before the save.
                wages.SelectedNationality = new Lookup { Identifier = "N2", Description = "Polish" };
                wages.ExpectedWagesList[0].ExpectedWages = 120;
                wages.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveExpectedWageDetails") != null);

                var saved = JArray.Parse(host.BodyOf("SaveExpectedWageDetails")).Single();
                // The row is saved under N1, the nationality it was searched for, not the N2 now
                // selected.
                Assert.Equal("N1", (string)saved["NatId"]);
                // The edited amount is sent: 120 in place of the 100 that was loaded.
                Assert.Equal(120, (double)saved["ExpectedWages"]);
                wages.Cleanup();
            }
        }

        [Fact]
        public async Task AYesNoAttributeStoredWithNoOpensWithNoAndKeepsItsDefault()
        {
            using (var host = new ModuleHost())
            {
                // A type with data type id 4 whose stored default is the text "False".
                host.Answer("GetAttributeTypes", "[{\"AttributeTypeId\":\"A1\",\"AttributeTypeDesc\":\"Smoker\",\"AttributeTypeDataTypeId\":4,\"AttributeTypeDefaultValue\":\"False\"}]");
                var editor = new AddEditAttributeTypeViewModel();
                editor.HookContext(new NavigationContext("CrewMaintenance", "AddEditAttributeTypeView"));
                // The attribute to edit is passed in a dictionary under the key AttributeTypeId.
                await editor.OnNavigatedTo(new Dictionary<string, object> { { "AttributeTypeId", "A1" } });
                // The wait holds until the details have loaded and the yes/no radio buttons are
                // shown.
                await ModuleHost.Until(() => editor.AttributeTypeDetail != null && editor.IsRadioButtonVisible);

                Assert.True(editor.IsDefaultNo);
                Assert.False(editor.IsDefaultYes);
                // The stored default text stays "False" after it has been shown.
                Assert.Equal("False", editor.AttributeTypeDetail.AttributeTypeDefaultValue);
                editor.Cleanup();
            }
        }

        [Fact]
        public async Task TheMapRankScreenWithItsTwoListsLinkedCloses()
        {
            using (new ModuleHost())
            {
                var screen = new MapRankNavigationViewModel();
                screen.HookContext(new NavigationContext("CrewMaintenance", "MapRankNavigationView"));
                await screen.OnNavigatedTo(null);
                // The screen's mapped list and the rank collection's list are the same instance.
                Assert.Same(screen.MappedRankCollection, screen.RankCollection.RankList);

                screen.Cleanup();
                // Cleanup releases the rank collection.
                Assert.Null(screen.RankCollection);
            }
        }

        [Fact]
        public async Task AnExpenseLinesLogsOpenWhenALogHasNoCreationDate()
        {
            using (var host = new ModuleHost())
            {
                // The first log has no CreatedOn value and the second one has a time of 10:30.
                host.Answer("GetExpensesAuditLogDetails", "[{\"CreatedBy\":\"U1\"},{\"CreatedBy\":\"U1\",\"CreatedOn\":\"2024-03-05T10:30:00\"}]");
                var logs = new LineDetailsLogsDialogViewModel();
                logs.HookContext(new NavigationContext("CrewMaintenance", "LineDetailsLogsDialogView"));
                // The dialog is opened with the integer parameter 5.
                await logs.OnNavigatedTo(5);
                await ModuleHost.Until(() => logs.ExpenseAuditLogs.Count == 2);

                Assert.Equal(2, logs.ExpenseAuditLogs.Count);
                // A log with no creation date gets a null filter date.
                Assert.Null(logs.ExpenseAuditLogs[0].CreatedOnFilter);
                // The filter date keeps only the day of the creation timestamp, dropping its 10:30
                // time.
                Assert.Equal(new System.DateTime(2024, 3, 5), logs.ExpenseAuditLogs[1].CreatedOnFilter);
                logs.Cleanup();
            }
        }
    }
}
