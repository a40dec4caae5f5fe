/*
 * Each test builds a screen whose behaviour turns on a numeric value in its data: a document type,
 * a package status, a log status, a discharge type or a reason attribute. Server answers are
 * registered with the ModuleHost first. The view model is then navigated or constructed and
 * awaited with ModuleHost.Until. The tests then check properties, whether a command can run, the
 * dialogs and alerts shown, or the request bodies sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Jobs that read the keys of the document, discharge, replication package and inventory reason
    /// enumerations as numbers: an attachment list telling links from files, the hub's package list,
    /// the export packages, a new garbage discharge and a stock adjustment's reasons.
    /// </summary>
    public class DocumentsReplicationKeyTests
    {
        /// <summary>
        /// On Edit, D1, which has DocumentType 2 and a web address, opens the link dialog, while
        /// D2, which has neither, opens the attachment dialog. Each dialog gets the document's
        /// DatId as DocumentId.
        /// </summary>
        [Fact]
        public void AnAttachmentListEditsAWebLinkInTheLinkDialogAndAFileInTheAttachmentDialog()
        {
            using (var host = new ModuleHost())
            {
                // Both dialog views are registered under the Common module so that EditCommand has
                // views to show.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object>("Common", "AddLinkNavigationView");
                views.RegisterView<object>("Common", "AddAttachmentsNavigationView");
                var context = new NavigationContext("Common", "AttachmentsView");
                var attachments = new DocumentDetailCollectionViewModel(context, new AttachmentParameters());
                attachments.Add(new DocumentDetailViewModel(new DocumentDetail { DatId = "D1", Title = "Class rules", DocumentType = 2, WebAddress = "www.class.example" }, context));
                attachments.Add(new DocumentDetailViewModel(new DocumentDetail { DatId = "D2", Title = "Survey report" }, context));

                // ToList takes a copy, so the loop does not iterate the live collection while it
                // changes SelectedItem.
                foreach (var document in attachments.ToList())
                {
                    attachments.SelectedItem = document;
                    attachments.EditCommand.Execute(null);
                }

                Assert.Equal(new[] { "Common/AddLinkNavigationView", "Common/AddAttachmentsNavigationView" }, host.Dialogs.Shown);
                // The dialog parameters are dictionaries, and their DocumentId values follow the
                // order the documents were edited in.
                Assert.Equal(new object[] { "D1", "D2" }, host.Dialogs.ShownParameters.Select(p => ((Dictionary<string, object>)p)["DocumentId"]));
            }
        }

        /// <summary>
        /// Selecting package 11 (status 6) alone enables RegeneratePackageCommand. Selecting both,
        /// which adds package 12 (status 4), disables it.
        /// </summary>
        [Fact]
        public async Task TheHubsOutgoingPackagesAreListedAndOnlyAValidatedOneCanBeRegenerated()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPackageListPaged", "{\"Result\":[{\"SiteId\":7,\"PackageNo\":11,\"PackageTypeId\":2,\"PackageStatusId\":6},"
                    + "{\"SiteId\":7,\"PackageNo\":12,\"PackageTypeId\":2,\"PackageStatusId\":4}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var hub = new SiteWisePackageHubViewModel();
                hub.HookContext(new NavigationContext("DatabaseReplication", "SiteWisePackageHubView"));
                await hub.OnNavigatedTo(null);
                // A FromDate is set on the search request built during navigation, and only then
                // does the search run.
                hub.PackageSearchRequest.FromDate = new DateTime(2026, 3, 1);
                hub.SearchPackagesCommand.Execute(null);
                // The search fills the list asynchronously, so the test waits for both packages.
                await ModuleHost.Until(() => hub.PackageList.Count() == 2);

                Assert.Equal(new[] { 11, 12 }, hub.PackageList.Select(p => p.PackageNo));
                hub.PackageList.SelectedItemsChanged(new ObservableCollection<PackageDetailResponseViewModel> { hub.PackageList.First() });
                Assert.True(hub.PackageList.RegeneratePackageCommand.CanExecute(null));
                hub.PackageList.SelectedItemsChanged(new ObservableCollection<PackageDetailResponseViewModel>(hub.PackageList));
                Assert.False(hub.PackageList.RegeneratePackageCommand.CanExecute(null));
            }
        }

        /// <summary>
        /// Package 3, with LogStatusId 4, is selected for regeneration. The command must show the
        /// alert and never request GetNewExportImportRequest.
        /// </summary>
        [Fact]
        public async Task AConfirmedExportPackageIsNotSentForRegeneration()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetExportPackageListPaged", "{\"Result\":[{\"SiteId\":7,\"PackageNumber\":3,\"LogStatusId\":4}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var export = new ExportPackageViewModel();
                export.HookContext(new NavigationContext("DatabaseReplication", "ExportPackageView"));
                // The screen is opened with IsRegenerate true and a callback that does nothing.
                await export.OnNavigatedTo(new Dictionary<string, object> { { "IsRegenerate", true }, { "Action", (Action<object, object>)((result, type) => { }) } });
                await ModuleHost.Until(() => export.ExportPackageList.Count() == 1);

                export.ExportPackageList.SelectedItemsChanged(new ObservableCollection<PackageDetailViewModel>(export.ExportPackageList));
                export.RegenerateCommand.Execute(null);

                // The alert text is matched exactly as the screen words it.
                Assert.Contains("You cannot Regenerate package who's status is Package Confirmed", host.Dialogs.Alerts);
                Assert.Null(host.BodyOf("GetNewExportImportRequest"));
            }
        }

        /// <summary>
        /// Navigating with a menu item whose Identifier is V1 gives the add title and a new
        /// discharge for vessel V1 with EnhType 0.
        /// </summary>
        [Fact]
        public async Task TheAddGarbageDischargeScreenStartsANewGarbageEntryForTheVessel()
        {
            using (var host = new ModuleHost())
            {
                var add = new AddEditGarbageDischargeViewModel();
                add.HookContext(new NavigationContext("EnvironmentalManagement", "AddEditGarbageDischargeView"));
                await add.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" } });

                Assert.Equal("Add Garbage", add.Title);
                Assert.Equal("V1", add.GarbageDischarge.WasteDischarge.VesselId);
                Assert.Equal(0, add.GarbageDischarge.WasteDischarge.EnhType);
            }
        }

        /// <summary>
        /// The reasons load when the collection is built. The request asks for Attribute 1, and
        /// both answered codes are offered in order even though their own Attribute values are 5
        /// and 3.
        /// </summary>
        [Fact]
        public async Task AHotelSparesStockAdjustmentOffersTheInventoryAdjustmentReasons()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReasonCodes", "[{\"MlaId\":\"R1\",\"Attribute\":5},{\"MlaId\":\"R2\",\"Attribute\":3}]");
                // The stock collection is given an empty list of inventory locations.
                var stock = new AdjustStockCollectionViewModel(new NavigationContext("HotelDefectManager", "HdmFindSpareDetailsView"), "V1", "I1", new List<VesselInventoryLocation>());
                await ModuleHost.Until(() => stock.CommentCategories != null);

                Assert.NotNull(stock.CommentCategories);
                Assert.Equal(new[] { "R1", "R2" }, stock.CommentCategories.Select(c => c.MlaId));
                // The request body is parsed to read the Attribute that was asked for.
                Assert.Equal(1, (int)JObject.Parse(host.BodyOf("GetReasonCodes"))["Attribute"]);
            }
        }
    }
}
