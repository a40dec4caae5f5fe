using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 029: the side list of combined-experience templates and its name search.
    /// </summary>
    public class CrewMaintenanceTests
    {
        [Fact]
        public async Task TheTemplatesLoadOnceAndTheSearchKeepsThoseWhoseNameStartsWithTheText()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCrwCombinedExpTemplates", "[{\"TemplateId\":\"T1\",\"TemplateName\":\"Able seamen\"},"
                    + "{\"TemplateId\":\"T2\",\"TemplateName\":\"Cable crew\"},{\"TemplateId\":\"T3\",\"TemplateName\":\"abseil team\"}]");
                var templates = new CombinedExperienceMaintainerStartItemsViewModel(new NavigationContext("Combined Experience", "Combined Experience"));

                await templates.RefreshAsync();
                Assert.Equal(new[] { "T1", "T2", "T3" }, templates.Select(t => t.TemplateId));
                Assert.Equal("Combined Experience", templates.Title);

                templates.SideListFilter.SearchText = "AB";
                templates.SideListFilter.SearchCommand.Execute(null);
                await ModuleHost.Until(() => templates.Count == 2);

                Assert.Equal(new[] { "Able seamen", "abseil team" }, templates.Select(t => t.TemplateName));
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates"));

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
                host.Answer("GetCrwCombinedExpTemplates", "[{\"TemplateId\":\"T1\",\"TemplateName\":\"Able seamen\"},{\"TemplateId\":\"T4\",\"TemplateName\":\"Deck cadets\"}]");

                Messenger.Default.Send(new EntityChangedMessage<CrewCombineExpTemplateResponse>(new CrewCombineExpTemplateResponse(), ChangeTypes.Delete));
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates"));

                Messenger.Default.Send(new EntityChangedMessage<CrewCombineExpTemplateResponse>(new CrewCombineExpTemplateResponse(), ChangeTypes.Add));
                await ModuleHost.Until(() => templates.Count == 2);

                Assert.Equal(new[] { "T1", "T4" }, templates.Select(t => t.TemplateId));
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetCrwCombinedExpTemplates")));
                templates.Cleanup();
            }
        }
    }
}
