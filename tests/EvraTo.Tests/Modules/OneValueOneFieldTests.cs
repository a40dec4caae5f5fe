/*
 * Five tests build view models from a caller, a property or a constructor, then read the value
 * back where a command, a message or a rule uses it. One opens a claim's linked purchase order for
 * a user with the purchasing module registered. One wraps a risk assessment's hazards in its work
 * activity. Two check that a certificate job keeps its indication through interval and monitoring
 * changes, and one reloads a landing form attachments tab from a saved-form message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Insurance.ViewModel.Start.Links;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Values that a caller, a property or a constructor hands a view model, read back under the name they were kept in.
    /// </summary>
    public class OneValueOneFieldTests
    {
        [Fact]
        public async Task AClaimsLinkedOrderOpensForAUserWithPurchasingAccess()
        {
            using (var host = new ModuleHost())
            {
                // With a Purchasing module registered, the view order command is expected to open
                // the order rather than refuse it.
                ServiceLocator.Current.GetInstance<IModuleService>().RegisterModule(new ModuleInfo("Purchasing", null));
                // One linked order for claim CL1 on vessel V1 and company C1, the same ids as the
                // claim passed below.
                host.Answer("GetInsuranceLinkOrders", "[{\"OrderId\":\"O1\",\"OrderNumber\":\"PO1\",\"CoyId\":\"C1\",\"VesselId\":\"V1\",\"InsuranceId\":\"CL1\"}]");
                // UseShell records what is asked to open; the first item of each entry is searched
                // for the purchasing view below.
                var opened = host.UseShell();
                var context = new NavigationContext("Insurance", "InsuranceStartView");
                var links = new LinkTabItemViewModel(context, null);
                // NavigateRefresh with the claim starts the order load; the test then waits until
                // exactly one order is listed.
                links.NavigateRefresh(new InsuranceClaimViewModel(new InsuranceClaim { Id = "CL1", VesId = "V1", CoyId = "C1", NumberAux = "AUX1" }, context));
                await ModuleHost.Until(() => links.OrdersExpander?.Orders?.Count == 1);

                links.OrdersExpander.Orders.First().ViewOrderCommand.Execute(null);

                // The order is asked of the purchasing part (not in this tree), not refused.
                Assert.DoesNotContain("You do not have access to purchasing module.", host.Dialogs.Alerts);
                // The purchasing view name may show up either in an alert or in what was opened,
                // so both are searched.
                Assert.Contains(host.Dialogs.Alerts.Concat(opened.Select(o => o.Item1)), m => m.Contains("PurchasingNavigateItemView"));
            }
        }

        [Fact]
        public void ARiskAssessmentWithHazardsLoadsAsTheRiskAssessmentTabsRow()
        {
            using (var host = new ModuleHost())
            {
                var risk = new JSARiskAssessmentDetail { WorkActivityDescription = "Hot work", HazardList = new List<JSAHazardDetail>
                {
                    new JSAHazardDetail { RiskCount = 4, HazardActive = true, RiskFactorDescription = "4 - Medium" },
                    new JSAHazardDetail { RiskCount = 2, HazardActive = false, RiskFactorDescription = "2 - Low" }
                } };

                // As the job's risk assessment tab wraps each assessment the service returns.
                var assessment = new JSARiskAssessmentDetailViewModel(risk, new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisStartView"));

                // Both hazards are wrapped, active or not, while ActiveHazards must hold only the
                // one with HazardActive true.
                Assert.Equal(2, assessment.WorkActivity.Hazards.Count);
                Assert.Single(assessment.WorkActivity.ActiveHazards);
            }
        }

        [Fact]
        public void ACertificateJobKeepsItsIndicationWhenItsIntervalChanges()
        {
            using (var host = new ModuleHost())
            {
                // The job starts with IndicationtypeId CERT and JobIntervalTypeId H; the change to
                // M below must leave CERT in place.
                var job = new MaintenanceJobViewModel(new MaintenanceJob { IndicationtypeId = "CERT", JobIntervalTypeId = "H" }, new NavigationContext("PlannedMaintenance", "AddEditJobView"));
                // The job details tab marks a certificate renewal job on the job it shares.
                job.IsCertificatesSelected = true;

                // Changing the interval type is the step that must not reset the indication.
                job.JobIntervalTypeId = "M";

                Assert.Equal("CERT", job.IndicationtypeId);
            }
        }

        [Fact]
        public void ALandingFormsAttachmentsTabReloadsAfterTheFormIsSaved()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView");
                // P1 is the parent id; the refresh message token below is that id followed by
                // RefreshLandingFormAttachments, giving P1RefreshLandingFormAttachments.
                var tab = new LandingFormAttachmentsTabViewModel(context, "P1");

                // What the add/edit dialog opened from that list sends once its save is done.
                Messenger.Default.Send(new LandingFormDetailViewModel(new LandingFormDetail { LfdId = "LF1", VesId = "V1" }, context), "P1RefreshLandingFormAttachments");

                // The list's load (GetDocumentDetails) can't be seen under Mono: its document client's interface names a WPF type.
                Assert.Equal("LF1", tab.Attachments?.Parameters.SourceId);
                // The saved form's vessel goes into the attachments' parameters along with its id.
                Assert.Equal("V1", tab.Attachments.Parameters.VesselId);
                // Cleanup runs inside the using block, while the host is still alive.
                tab.Cleanup();
            }
        }

        [Fact]
        public void ACertificateJobKeepsItsIndicationWhenItsMonitoringParameterChanges()
        {
            using (var host = new ModuleHost())
            {
                var job = new MaintenanceJobViewModel(new MaintenanceJob { IndicationtypeId = "CERT", JobIntervalTypeId = "H" }, new NavigationContext("PlannedMaintenance", "AddEditJobView"));
                job.IsCertificatesSelected = true;

                // A change to CbtId, like the interval change in the earlier test, must leave the
                // certificate indication in place.
                job.CbtId = "VIB";

                Assert.Equal("CERT", job.IndicationtypeId);
            }
        }
    }
}
