/*
 * Exercises general maintenance dialogs: the payable group form, the role mapping dialog, the
 * report form and the report parameter dialog. Each test hooks a navigation context and passes the
 * parameters that OnNavigatedTo reads. It then sets fields, runs SaveCommand and waits until the
 * host has recorded an alert. Both success and refusal show up as a single alert whose exact text
 * is asserted. On refusal, the tests also check that the navigation context stays open and that
 * the entered values are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer;
using EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapRolesViewModels;
using EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel;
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
                // An ActionResult of true is the answer the form treats as a successful save.
                host.Answer("SaveAccountPayableGroups", "{\"ActionResult\":true}");
                // Stays null unless the form invokes the Action callback passed in below, so a
                // null here would fail the parent id assertion.
                AccountPayableGroup saved = null;
                var form = new AddEditAccountPaygroupViewModel();
                form.HookContext(new NavigationContext("GeneralMaintenance", "Invoice Paygroup"));
                // The form reads its parent from ParentAccountGroupId and gets its save callback
                // from the Action entry; the test captures what that callback receives.
                await form.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ParentAccountGroupId", "APG1" }, { "ParentAccountGroupName", "Wages" },
                    { "Action", new Action<AccountPayableGroup>(g => saved = g) }, { "Invoice", null },
                });

                form.AccountPayableGroup.Name = "Overtime";
                form.AccountPayableGroup.Priority = 2;
                form.AccountPayableGroup.ApplicableToId = "TA1";
                form.SaveCommand.Execute(null);
                // The save runs asynchronously, so the test polls for the alert instead of
                // asserting straight after Execute.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Success alerts carry a "Success: " prefix before the message text.
                Assert.Equal("Success: Account Payable Group saved successfully", host.Dialogs.Alerts.Single());
                Assert.Equal("APG1", saved.AccountPayableGroupParentId);
                // These are raw JSON fragments, so the property names and the compact
                // serialisation of the request body both matter to the match.
                Assert.Contains("\"AccountPayableGroupParentId\":\"APG1\"", host.BodyOf("SaveAccountPayableGroups"));
                Assert.Contains("\"Name\":\"Overtime\"", host.BodyOf("SaveAccountPayableGroups"));
            }
        }
        [Fact]
        public async Task ARefusedSaveShowsTheServersReasonAndKeepsTheForm()
        {
            using (var host = new ModuleHost())
            {
                // A false ActionResult with an ErrorMessage is how this answer describes the
                // refusal; the form should show that message to the user.
                host.Answer("SaveAccountPayableGroups", "{\"ActionResult\":false,\"ErrorMessage\":\"Name already in use\"}");
                var saved = false;
                var form = new AddEditAccountPaygroupViewModel();
                form.HookContext(new NavigationContext("GeneralMaintenance", "Invoice Paygroup"));
                // Null parent id and name open the form with no parent, and OnNavigatedTo must
                // accept them.
                await form.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "ParentAccountGroupId", null }, { "ParentAccountGroupName", null },
                    { "Action", new Action<AccountPayableGroup>(g => saved = true) }, { "Invoice", null },
                });

                form.AccountPayableGroup.Name = "Wages";
                form.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Refusals are shown with a "Failure: " prefix followed by the server's
                // ErrorMessage, unchanged.
                Assert.Equal("Failure: Name already in use", host.Dialogs.Alerts.Single());
                // After a refusal, the callback that hands the group back must not run.
                Assert.False(saved);
                // The entered name is still on the form, so the user can correct it and save
                // again.
                Assert.Equal("Wages", form.AccountPayableGroup.Name);
            }
        }

        [Fact]
        public async Task ARoleMappingTheServerRefusesIsReportedAndTheDialogStaysOpen()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAvailableRoleForReport", "[{\"Identifier\":\"RL1\",\"Description\":\"Master\"}]");
                // The mapping call answers with a bare JSON false rather than an object.
                host.Answer("MapRolesToReport", "false");
                var context = new NavigationContext("GeneralMaintenance", "MapRoleDialogView");
                var roles = new MapRoleDialogViewModel();
                roles.HookContext(context);
                // Unlike the other dialogs here, this one takes its parameters as a
                // string-to-string dictionary.
                await roles.OnNavigatedTo(new Dictionary<string, string> { { "ReportId", "R1" }, { "ReportName", "Defect list" } });
                // The available roles load after navigation, so the test waits for them before
                // mapping.
                await ModuleHost.Until(() => roles.AvailableRolesList.Any());

                // Moves every available role into the mapped list, so the save has something to
                // send.
                roles.MappedRolesList.MapSelectedItems(roles.AvailableRolesList.ToList());
                roles.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Error: Failed to map role/s for selected report.", host.Dialogs.Alerts.Single());
                // A refused mapping must leave the dialog's context open.
                Assert.False(context.IsClosed);
            }
        }

        [Fact]
        public async Task AReportSaveTheServerRefusesKeepsTheFormOpen()
        {
            using (var host = new ModuleHost())
            {
                // The report save also answers with a bare false.
                host.Answer("SaveReportDetails", "false");
                var context = new NavigationContext("GeneralMaintenance", "AddEditReportView");
                var form = new AddEditReportViewModel();
                form.HookContext(context);
                // An empty ReportId with IsView false opens the form without naming an existing
                // report.
                await form.OnNavigatedTo(new Dictionary<string, object> { { "ReportId", "" }, { "IsView", false } });

                form.ReportDetail.ReportName = "Defect list";
                form.ReportDetail.Description = "Open defects";
                form.ReportDetail.SpName = "spDefects";
                // The type and group are set as objects, and the group is wrapped in its light
                // view model with the same context; the asserted alert is the one that goes with
                // the server's false answer.
                form.ReportDetail.SelectedReportType = new Lookup { Identifier = "T1", Description = "Crystal" };
                form.ReportDetail.SelectedGroup = new ReportGroupLightViewModel(new ReportGroupLight { RpgId = "G1", Description = "Fleet" }, context);
                form.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Error: Failed to save data.", host.Dialogs.Alerts.Single());
                Assert.False(context.IsClosed);
                // The report name survives the refusal, so nothing the user typed is lost.
                Assert.Equal("Defect list", form.ReportDetail.ReportName);
            }
        }

        [Fact]
        public async Task TheReportFormListsEveryGroupOfTheTreeTheServerSends()
        {
            using (var host = new ModuleHost())
            {
                // One group with one child group, two levels deep.
                host.Answer("GetReportGroupList", "[{\"RpgId\":\"G1\",\"Description\":\"Fleet\",\"Children\":[{\"RpgId\":\"G2\",\"Description\":\"Tankers\",\"Children\":[]}]}]");
                var form = new AddEditReportViewModel();
                form.HookContext(new NavigationContext("GeneralMaintenance", "AddEditReportView"));
                await form.OnNavigatedTo(new Dictionary<string, object> { { "ReportId", "" }, { "IsView", false } });
                await ModuleHost.Until(() => form.GroupList != null);

                // The list holds every node of the tree in order, parent before child, not only
                // the top level.
                Assert.Equal(new[] { "Fleet", "Tankers" }, form.GroupList.Select(g => g.Description));
            }
        }

        [Fact]
        public async Task EditingAParameterSelectsTheReportFileParameterOfTheSameName()
        {
            // No answers are registered; this dialog is driven only by its navigation parameters.
            using (new ModuleHost())
            {
                var dialog = new AddEditReportParameterViewModel();
                dialog.HookContext(new NavigationContext("GeneralMaintenance", "AddEditReportParameterView"));
                // SharedObject is the parameter being edited. Its name differs from the report
                // file's parameter only in letter case.
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SaveAction", null }, { "Parameters", new List<ReportParameterDetails>() },
                    { "ReportFileParameters", new List<ReportFileParameters> { new ReportFileParameters { ParameterName = "@VesselId" } } },
                    { "SharedObject", new ReportParameterDetails { ParameterName = "@vesselid", TempParameterId = "P1" } },
                    { "FetchImplementationList", new List<ReportFetchFilterImplementation>() }, { "FilterImplementationList", new List<ReportFetchFilterImplementation>() },
                    { "ControlNameList", new List<ReportStandardControl>() }, { "ParameterTypeList", new List<ReportParameterTypeDetails>() },
                });

                // The file parameter is selected even though the case differs, so the name match
                // ignores case.
                Assert.Equal("@VesselId", dialog.ParameterDetails.SelectedFileParameter?.ParameterName);
            }
        }
    }
}
