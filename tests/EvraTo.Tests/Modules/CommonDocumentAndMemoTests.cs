/*
 * Drives memo and document dialog view models through their commands inside a ModuleHost, which
 * the tests give canned JSON replies by service operation and then read back for posted request
 * bodies and shown alerts. Each test hooks a navigation context and navigates the view model with
 * its parameter. It then sets fields as a user would and executes a command. Finally it checks the
 * request sent, the callback reached, an alert, or the state left on the view model. Loads that
 * finish later are awaited with ModuleHost.Until on a condition rather than a fixed delay.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceMemo;
using EvraTo.Framework.Common.Services.Default;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001: a memo written on an invoice, and a crew dispute memo kept for a local save.
    /// </summary>
    public class CommonDocumentAndMemoTests
    {
        [Fact]
        public async Task AMemoSavedFromTheInvoiceDialogPostsTheInvoiceItsRecipientAndCategory()
        {
            using (var host = new ModuleHost())
            {
                // The memo types and the recipient detail are fetched once the dialog is navigated
                // to, so their replies are registered before OnNavigatedTo; SaveInvoiceMemo also
                // gets a reply so the save has something to receive.
                host.Answer("GetAccountingCompanyMemoTypes", "[{\"MntId\":\"GLAS00000001\",\"MntName\":\"For Information Only\"}]")
                    .Answer("GetInvoiceMemoRecipientDetail", "{\"UserId\":\"U5\",\"UserName\":\"Ann Lee\",\"UserEmail\":\"ann@crew.example\"}")
                    .Answer("SaveInvoiceMemo", "true");
                var dialog = new CreateInvoiceMemoDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "CreateInvoiceMemoDialogView"));
                await dialog.OnNavigatedTo(new InvoiceHeader { InvoiceHeaderId = "INV1", AccountingCompanyID = "AC1", CoyId = "C2", VoucherNumber = "V1" });
                var memo = dialog.CreateMemoView;
                // Waiting for both loads keeps the test from picking a memo type out of a list
                // that is still empty.
                await ModuleHost.Until(() => memo.SelectedRecipientDetails != null && memo.MemoTypeList.Count == 1);
                Assert.Contains("INV1", host.BodyOf("GetInvoiceMemoRecipientDetail"));

                memo.SelectedMemoNoteType = memo.MemoTypeList.Single();
                memo.Title = "Short paid";
                memo.Message = "Please check the freight line.";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveInvoiceMemo") != null);

                // The save body nests the memo under InvoiceMemoToSave and the mail under
                // EmailParameters. The invoice id comes from the header, the recipient id and
                // email from the detail reply, and the note type from the single listed type.
                var saved = JObject.Parse(host.BodyOf("SaveInvoiceMemo"));
                Assert.Equal("INV1", (string)saved["InvoiceMemoToSave"]["InvoiceId"]);
                Assert.Equal("U5", (string)saved["InvoiceMemoToSave"]["ToUserId"]);
                Assert.Equal("GLAS00000001", (string)saved["InvoiceMemoToSave"]["MemoNoteTypeId"]);
                Assert.Equal("ann@crew.example", (string)saved["EmailParameters"]["Recipients"][0]);
            }
        }
    

        [Fact]
        public async Task ALocalDisputeMemoSaveTellsTheCallerOnceThatItSucceeded()
        {
            using (new ModuleHost())
            {
                // Every ok value passed to SaveExecuted is kept, so the test can tell how many
                // times the callback ran as well as what it said.
                var told = new List<bool>();
                var context = new NavigationContext("Common", "AddDisputeMemoDialogView");
                var dialog = new AddDisputeMemoDialogViewModel();
                dialog.HookContext(context);
                // IsLocalSave is set and no service reply is registered, so the outcome can only
                // reach the test through SaveExecuted.
                await dialog.OnNavigatedTo(new CrewNavParam { CrewId = "C1", IsLocalSave = true, SaveExecuted = (ok, memos) => told.Add(ok) });
                dialog.MemoNotes = "Not released by the owner.";
                dialog.AddNoteCommand.Execute(null);
                // The context is marked dirty after the note is added, as a user's edit would
                // leave it, before the save runs.
                context.AddIsDirty();

                dialog.SaveCommand.Execute(null);

                // A list holding exactly one true is required; a second report or a false fails
                // the equality.
                Assert.Equal(new[] { true }, told);
            }
        }

        [Fact]
        public async Task AGuidanceDocumentAttachmentOfAnUnacceptedTypeIsRefusedAndTheDialogIsNoLongerBusy()
        {
            // ChangeExtension only builds a .txt path next to the temp file, which WriteAllText
            // then creates; the finally block deletes that .txt path.
            var file = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".txt");
            System.IO.File.WriteAllText(file, "notes");
            try
            {
                using (var host = new ModuleHost())
                {
                    var dialog = new EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer.AddAttachmentGuidanceDocDialogViewModel();
                    dialog.HookContext(new NavigationContext("Common", "AddAttachmentGuidanceDocDialogView"));
                    // The accepted extensions list only .pdf, with a limit of 5242880 bytes (5
                    // MiB), so a .txt file falls outside it.
                    await dialog.OnNavigatedTo(new EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter
                    {
                        FileFilter = "PDF|*.pdf",
                        CloudEntityExtensionDetails = new List<EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail>
                        {
                            new EvraTo.Framework.Common.Model.DocumentAPI.CloudEntityExtensionDetail { DetExtension = ".pdf", CteMaxUploadSize = 5242880 }
                        }
                    });
                    // The host's dialog service hands back this path when the browse command asks
                    // for a file.
                    host.Dialogs.FileToOpen = file;

                    dialog.BrowseCommand.Execute(null);

                    Assert.Contains(host.Dialogs.Alerts, a => a.Contains("is not an acceptable type"));
                    Assert.Null(dialog.Document);
                    // The refusal must also clear IsBusy, or the dialog would be left looking busy
                    // after the alert.
                    Assert.False(dialog.IsBusy);
                }
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public async Task AnOrderMemoAddressTypedWithoutItsAtSignAndDomainIsRefusedAtOnce()
        {
            using (new ModuleHost())
            {
                var memo = new EvraTo.Framework.Common.Module.ViewModel.CreateMemo.CreateOrderMemoViewModel();
                memo.HookContext(new NavigationContext("Common", "CreateOrderMemoView"));
                await memo.OnNavigatedTo(new CreateMemoParameter { AccountingCompanyId = "C1", OrderNumber = "O1" });
                // The typed address has no @ and no domain.
                memo.EnterEmailAddress = "thechiefengineeroftheaurora";

                // Off the UI thread, so that a check that never ends fails the test instead of holding the run.
                var check = Task.Run(() => memo.OnEmailAddressChangedCommand.Execute(null));

                // WhenAny returns check only if the command finished within five seconds;
                // otherwise it returns the delay and the assertion fails.
                Assert.Same(check, await Task.WhenAny(check, Task.Delay(TimeSpan.FromSeconds(5))));
                // A refused address must not be added to the CC recipients.
                Assert.Empty(memo.CCRecipientsList);
            }
        }
    }
}
