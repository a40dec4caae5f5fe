/*
 * Runs view models against the core's navigation contexts inside a ModuleHost that each test
 * disposes when it ends. The first test opens two tabs through the navigation service and a dialog
 * under the second tab, then checks that CloseAfterSave closes whichever context its view model
 * was created for. The second test follows a port lookup from its search command, through the
 * dialog it requests, to the caller's callback. The third test gives an attach view model the
 * dialog view model's CloseAfterSave as its close action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Tests.Modules;
using Xunit;

namespace EvraTo.Tests.Core
{
    /// <summary>
    /// The core's tabs and dialogs: closing them from their view models (a save, a lookup's choice, an attach
    /// dialog's save) and a lookup's view model handed in as the dialog's. A registered view's WPF class doesn't
    /// load under Mono, so a dialog's view model is attached to its context here as the module service attaches
    /// it; the document clients' downloads and uploads aren't reached either (their classes return WPF images).
    /// </summary>
    public class DialogAndTabTests
    {
        [Fact]
        public void CloseAfterSaveClosesTheTabOrTheDialogTheViewModelIsShownIn()
        {
            using (var host = new ModuleHost())
            {
                host.UseShell();
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                var navigation = ServiceLocator.Current.GetInstance<INavigationService>();
                views.RegisterView<object, AddAttachmentsNavigationViewModel>("Common", "AddAttachmentsNavigationView");
                // Two tabs of the same view, plus a dialog under the second, let the test tell
                // three cases apart: closing a tab, closing a dialog, and leaving an unrelated
                // context open.
                var tab = (NavigationContext)navigation.NavigateNew("Common", "AddAttachmentsNavigationView");
                var other = (NavigationContext)navigation.NavigateNew("Common", "AddAttachmentsNavigationView");
                var dialog = (NavigationContext)other.CreateChildContext("Common", "AddAttachmentsNavigationView");

                ((BaseNavigationViewModel)views.CreateViewModel("Common", "AddAttachmentsNavigationView", tab, null)).CloseAfterSave();
                ((BaseNavigationViewModel)views.CreateViewModel("Common", "AddAttachmentsNavigationView", dialog, null)).CloseAfterSave();

                // Each view model closed only its own context. The dialog's parent tab stays open
                // and is the only context the navigation service still lists.
                Assert.True(tab.IsClosed);
                Assert.True(dialog.IsClosed);
                Assert.False(other.IsClosed);
                Assert.Equal(new INavigationContext[] { other }, navigation.OpenContexts);
            }
        }

        [Fact]
        public void ThePortChosenInTheLookupsOwnDialogReachesTheCallerAndClosesOnlyTheDialog()
        {
            using (var host = new ModuleHost())
            {
                var tab = new NavigationContext("Voyage", "VoyageStartView");
                PortLookupWrapper chosen = null;
                // The callback keeps whatever the lookup hands back, so the test can check that
                // the caller gets the very wrapper the lookup selected.
                var lookup = new PortLookupControlViewModel(tab, null, null, port => chosen = port) { CurrentTextSearch = "Rot" };

                // With search text set, the search command asks the host's dialog service for the
                // port lookup dialog and passes a PortLookupViewModel as its single parameter. The
                // test reads both back from host.Dialogs.
                lookup.SearchCommand.Execute(null);

                Assert.Equal(new[] { "Common/PortLookupDialog" }, host.Dialogs.Shown);
                var handedIn = Assert.IsType<PortLookupViewModel>(host.Dialogs.ShownParameters.Single());
                var dialog = (NavigationContext)tab.CreateChildContext("Common", "PortLookupDialog");
                ViewModelBinder.Attach(handedIn, dialog, handedIn);
                Assert.Same(dialog, handedIn.NavigationContext);

                // Choosing P7 and running SelectCommand should copy the choice into the original
                // lookup, pass the same object to the callback, and close the dialog context but
                // not the tab.
                handedIn.PortList.SelectedItem = new PortLookupWrapper(new PortDetail { PortIdentifier = "P7", PortName = "Rotterdam" });
                handedIn.SelectCommand.Execute(null);

                Assert.Equal("P7", lookup.SelectedItem.Entity.PortIdentifier);
                Assert.Same(lookup.SelectedItem, chosen);
                Assert.True(dialog.IsClosed);
                Assert.False(tab.IsClosed);
            }
        }

        [Fact]
        public void AnAttachDialogGivenOneCloseActionClosesAfterItsDocumentsAreSaved()
        {
            // A uniquely named file in the temp folder gives the view model a real path. The
            // finally block deletes it whether the test passes or not.
            var file = Path.Combine(Path.GetTempPath(), "i20-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(file, "%PDF");
            try
            {
                using (new ModuleHost())
                {
                    var views = ServiceLocator.Current.GetInstance<IModuleService>();
                    views.RegisterView<object, AddAttachmentsNavigationViewModel>("Common", "AddAttachmentsNavigationView");
                    var tab = new NavigationContext("Inspection", "InspectionStartView");
                    var dialog = (NavigationContext)tab.CreateChildContext("Common", "AddAttachmentsNavigationView");
                    var navigation = (AddAttachmentsNavigationViewModel)views.CreateViewModel("Common", "AddAttachmentsNavigationView", dialog, null);
                    // The close action is the dialog view model's CloseAfterSave, so saving closes
                    // that view model's context, which is the dialog. One file path gives one
                    // item.
                    var attachments = new Attachments(dialog, navigation.CloseAfterSave, new List<string> { file });
                    Assert.Single(attachments.Items);

                    // Each document's Save returns an already completed task, and the test expects
                    // the dialog to be closed as soon as the command returns.
                    attachments.SaveCommand.Execute(null);

                    Assert.True(dialog.IsClosed);
                    Assert.False(tab.IsClosed);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// An attach dialog built, as 001's DocumentDataViewModel is, with the one close action.
        /// </summary>
        private sealed class Attachments : BaseAttachmentViewModel
        {
            public Attachments(INavigationContext context, Action closeAction, List<string> files)
                : base(context, closeAction, files, null, 5, 0)
            {
            }

            /// <summary>
            /// Makes one document per path, which is why one file gives the single item asserted
            /// above.
            /// </summary>
            public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
            {
                return files.Select(f => new Document(f)).ToList();
            }

            /// <summary>
            /// Save returns a completed task, UploadState keeps its default value and Thumbnail
            /// stays null.
            /// </summary>
            private sealed class Document : IDocumentUpload
            {
                public Document(string fileName)
                {
                    FileName = fileName;
                }

                public string FileName { get; }

                public UploadStates UploadState { get; }

                public BaseImageViewModel Thumbnail { get; }

                public Task Save()
                {
                    return Task.FromResult(0);
                }
            }
        }
    }
}
