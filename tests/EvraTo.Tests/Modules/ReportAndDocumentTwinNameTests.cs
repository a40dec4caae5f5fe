using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Report requests and document files named by another spelling of a format member: the
    /// environmental management CO2 emission report (printed as a PDF through the vessel report
    /// service) and an invoice's memo print (queued as Excel from the invoice dialog's memos tab),
    /// which sent the added member's own number, a format the report server doesn't know; and the
    /// add-link dialog, which took a PDF chosen from the document manager for some other file,
    /// comparing its ".pdf" with the added member's name.
    /// </summary>
    public class ReportAndDocumentTwinNameTests
    {
        [Fact]
        public async Task TheCO2EmissionReportOfAVesselIsRequestedAsAPdf()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@VesselId\"},{\"ParameterName\":\"@dFrom\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var report = new VesselWasteEmissionListingReportViewModel();
                report.HookContext(new NavigationContext("EnvironmentalManagement", "VesselWasteEmissionListingReportView"));
                await report.OnNavigatedTo(new Dictionary<string, object> { { "Identifier", "V1" }, { "FleetDescription", "Aurora" }, { "MenuType", UserMenuItemType.Vessel } });
                report.FromDate = new DateTime(2024, 1, 1);
                report.ToDate = new DateTime(2024, 3, 31);

                report.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("InitiateReportRequest") != null);

                var request = JObject.Parse(host.BodyOf("InitiateReportRequest"));
                Assert.Equal((int)ReportExportTypes.PDF, (int)request["ReportFormat"]);
                Assert.Equal("V1", (string)request["ReportParameters"][0]["ValueToSet"][0]);
            }
        }

        [Fact]
        public async Task AnInvoicesMemoIsPrintedAsAnExcelReport()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInvoiceMemoByHeaderId", "[{\"MemoId\":\"M1\",\"Title\":\"Price query\"}]")
                    .Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@memoid\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var memos = new InvoiceMemoTabViewModel(new NavigationContext("Common", "InvoiceMainDialogView"), true, false);
                memos.IsSelected = true;
                memos.NavigateRefresh(new InvoiceHeader { InvoiceHeaderId = "H1", VoucherNumber = "IV1", AccountingCompanyID = "C1" });
                await ModuleHost.Until(() => memos.Memos?.SelectedItem != null);

                memos.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var request = JObject.Parse(host.BodyOf("InitiateReportRequest"));
                Assert.Equal((int)ReportExportTypes.Excel, (int)request["ReportFormat"]);
                Assert.Equal("M1", (string)request["ReportParameters"][0]["ValueToSet"][0]);
            }
        }

        [Fact]
        public async Task APdfChosenFromTheDocumentManagerInTheAddLinkDialogCanHaveAPageMarked()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetSubModuleCategory", "[]");
                var link = new AddLinkNavigationViewModel();
                link.HookContext(new NavigationContext("Common", "AddLinkNavigationView"));
                await link.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "Parameters", new AttachmentParameters { HasDocumentManagerLinking = true, VesselId = "V1" } },
                    { "DocumentId", null },
                    { "SelectedDocument", null },
                    { "ParentNavigationIdKey", null },
                    { "ChildItemNavigationIdKey", null }
                });

                // The document manager's explorer hands back the chosen file to the dialog that opened it.
                Messenger.Default.Send(new DocumentManagerFileContent(link.NavigationContext, null) { Id = "F1", Name = "Manual", FileType = ".pdf" }, link.ID + "MapDocumentFile");

                Assert.True(link.IsDocManTypePdf);
            }
        }
    }
}
