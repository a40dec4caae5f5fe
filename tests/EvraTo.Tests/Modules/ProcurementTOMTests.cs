/*
 * Exercises the add/edit type view model in two cases. A new type cannot be saved until it has a
 * non-blank name; it is then sent once and handed back through the callback passed in navigation.
 * An existing type id for which nothing is found raises an error alert and closes the editor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.AddEditType;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 046: adding and editing a procurement type.
    /// </summary>
    public class ProcurementTOMTests
    {
        [Fact]
        public async Task ANewTypeIsSavedOnceNamedAndTakesTheIdTheServerGives()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveTOMTypeDetail", "\"TY1\"");
                PTOMTypeDetail listed = null;
                var type = new AddEditTypeViewModel();
                // A null TypeId puts the editor in add mode, and the Action is how the saved type
                // reaches the caller.
                await type.OnNavigatedTo(new Dictionary<string, object> { { "TypeId", null }, { "Action", (Action<PTOMTypeDetail>)(t => listed = t) } });
                Assert.Equal("Add Type", type.Title);
                Assert.False(type.SaveCommand.CanExecute(null));

                // A single space counts as no name: the indexer reports the error and no save
                // request is sent.
                type.TypeDetail.TypeName = " ";
                type.SaveCommand.Execute(null);
                Assert.Equal("Name is mandatory.", type.TypeDetail["TypeName"]);
                Assert.Null(host.BodyOf("SaveTOMTypeDetail"));

                type.TypeDetail.TypeName = "Spares";
                type.SaveCommand.Execute(null);
                await ModuleHost.Until(() => listed != null);

                var sent = JObject.Parse(host.BodyOf("SaveTOMTypeDetail"));
                Assert.Equal("Spares", (string)sent["TypeName"]);
                // A new type is sent as active.
                Assert.True((bool)sent["IsActive"]);
                // The id comes from the server's answer "TY1", not from the editor.
                Assert.Equal("TY1", listed.TypeId);
                Assert.Contains("Success: Type saved successfully.", host.Dialogs.Alerts);
                // After a successful save the command is disabled again.
                Assert.False(type.SaveCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task ATypeTheServerNoLongerHasIsReportedAndTheEditorCloses()
        {
            using (var host = new ModuleHost())
            {
                var type = new AddEditTypeViewModel();
                var closed = false;
                type.Closed += (s, e) => closed = true;

                // Nothing is answered for TY9's details, so the load finds none; a null Action is
                // accepted here.
                await type.OnNavigatedTo(new Dictionary<string, object> { { "TypeId", "TY9" }, { "Action", null } });

                Assert.Contains("Error: No details found", host.Dialogs.Alerts);
                Assert.True(closed);
            }
        }
    }
}
