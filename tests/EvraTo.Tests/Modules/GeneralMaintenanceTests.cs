using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 008: a new payment sub-group is saved under its parent and handed back to the maintainer's list.
    /// </summary>
    public class GeneralMaintenanceTests
    {
        [Fact]
        public async Task ANewSubGroupIsSavedUnderItsParentAndHandedBack()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveAccountPayableGroups", "{\"ActionResult\":true}");
                AccountPayableGroup saved = null;
                var form = new AddEditAccountPaygroupViewModel();
                form.HookContext(new NavigationContext("GeneralMaintenance", "Invoice Paygroup"));
                await form.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ParentAccountGroupId", "APG1" }, { "ParentAccountGroupName", "Wages" },
                    { "Action", new Action<AccountPayableGroup>(g => saved = g) }, { "Invoice", null },
                });

                form.AccountPayableGroup.Name = "Overtime";
                form.AccountPayableGroup.Priority = 2;
                form.AccountPayableGroup.ApplicableToId = "TA1";
                form.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Success: Account Payable Group saved successfully", host.Dialogs.Alerts.Single());
                Assert.Equal("APG1", saved.AccountPayableGroupParentId);
                Assert.Contains("\"AccountPayableGroupParentId\":\"APG1\"", host.BodyOf("SaveAccountPayableGroups"));
                Assert.Contains("\"Name\":\"Overtime\"", host.BodyOf("SaveAccountPayableGroups"));
            }
        }
        [Fact]
        public async Task ARefusedSaveShowsTheServersReasonAndKeepsTheForm()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveAccountPayableGroups", "{\"ActionResult\":false,\"ErrorMessage\":\"Name already in use\"}");
                var saved = false;
                var form = new AddEditAccountPaygroupViewModel();
                form.HookContext(new NavigationContext("GeneralMaintenance", "Invoice Paygroup"));
                await form.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ParentAccountGroupId", null }, { "ParentAccountGroupName", null },
                    { "Action", new Action<AccountPayableGroup>(g => saved = true) }, { "Invoice", null },
                });

                form.AccountPayableGroup.Name = "Wages";
                form.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Failure: Name already in use", host.Dialogs.Alerts.Single());
                Assert.False(saved);
                Assert.Equal("Wages", form.AccountPayableGroup.Name);
            }
        }
    }
}
