/*
 * Checks that wrappers build their validation rules when their record is set. A failing save or
 * Validate call reports the rule's message through the view model's string indexer, read by
 * property name, and sends nothing; once the value is supplied, the save posts it. Two screens are
 * opened through HookContext and OnNavigatedTo with canned answers, two rows are built directly
 * and validated, and the reschedule header is checked for the interval text it builds from its
 * loaded record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.HazOcs.ViewModel.Start.Actions;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Wrappers whose rules are made under other names (AddValidations, CreateValidation, ...) make them
    /// when their record is assigned, so the screens refuse what the rules refuse; the reschedule header builds its
    /// interval text from the loaded record.
    /// </summary>
    public class ValidationSetupTests
    {
        [Fact]
        public async Task ClosingAHazOccActionIsRefusedWithoutAClosureDateAndSentWithOne()
        {
            using (var host = new ModuleHost())
            {
                // The lookup's only entry carries the third-party key, so ResponsibilityList holds
                // a single option, which is selected below.
                var thirdParty = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty);
                host.Answer("GetHazoccActionDetailById", "{\"IaeId\":\"A1\",\"ActionDate\":\"2026-03-05T00:00:00\"}")
                    .Answer("GetVesselAttributeLookup", "[{\"VlkId\":\"" + thirdParty + "\",\"Description\":\"Third party\"}]")
                    .Answer("CloseHazoccActions", "{\"OperationSuccess\":true,\"Result\":true}");
                var close = new CloseHazoccActionViewModel();
                close.HookContext(new NavigationContext("HazOcs", "CloseHazoccActionView"));
                await close.OnNavigatedTo(new HazOcsParameter { VesselId = "V1", IaeId = "A1", IncidentDate = new DateTime(2026, 3, 1) });

                var request = close.CloseActionRequest;
                close.ResponsibilityList.Single().IsSelected = true;
                // The third-party and action fields are filled so that the closure date is the
                // only value left blank.
                request.ThirdPartyFirstName = "Ann";
                request.ThirdPartyLastName = "Lee";
                request.ActionClosedByThirdPartyPosition = "Surveyor";
                request.ActionTaken = "Rail repaired";
                request.ActionTakenDescription = "Welded and painted";
                close.SaveCommand.Execute(null);

                // The first save stops at validation: the indexer reports the blank date, and no
                // close request is posted.
                Assert.Equal("Date cannot be blank.", request[nameof(request.ClosureDate)]);
                Assert.Null(host.BodyOf("CloseHazoccActions"));

                // With a closure date set, the same command posts it, and the action id A1 becomes
                // the one entry of IaeIds.
                request.ClosureDate = new DateTime(2026, 3, 10);
                close.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Contains("Information: Selected Action Closed successfully."));

                var sent = JObject.Parse(host.BodyOf("CloseHazoccActions"));
                Assert.Equal(new DateTime(2026, 3, 10), (DateTime)sent["ClosureDate"]);
                Assert.Equal(new[] { "A1" }, sent["IaeIds"].Select(id => (string)id));
            }
        }

        [Fact]
        public async Task OpeningAPayrollPeriodIsRefusedWithoutAPayName()
        {
            using (var host = new ModuleHost())
            {
                // The open-period answer fills the dialog; PayName is cleared below so that its
                // rule is the one that fails.
                host.Answer("GetOpenPayrollPeriod", "{\"ClientId\":\"C1\",\"PeriodStartDate\":\"2026-01-01T00:00:00\",\"ClientStartDate\":\"2025-01-01T00:00:00\"}")
                    .Answer("OpenPayrollPeriod", "{\"PayId\":\"P2\",\"OpenPayrollBatchId\":\"B1\"}");
                var dialog = new OpenPayrollPeriodDialogViewModel();
                dialog.HookContext(new NavigationContext("GrossPayroll", "OpenPayrollPeriodDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ClientName", "Client" }, { "VesselName", "Vessel" }, { "ClientId", "C1" }, { "IsEnableEdit", true } });

                dialog.OpenPayroll.PayName = null;
                dialog.SaveCommand.Execute(null);

                Assert.Equal("Pay name cannot be blank.", dialog.OpenPayroll[nameof(dialog.OpenPayroll.PayName)]);
                // No OpenPayrollPeriod request is made while the pay name is blank.
                Assert.Null(host.BodyOf("OpenPayrollPeriod"));

                dialog.OpenPayroll.PayName = "February";
                dialog.SaveCommand.Execute(null);
                // The success alert marks the end of the second save.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Contains("Info: Pay period opened successfully."));

                Assert.Equal("February", (string)JObject.Parse(host.BodyOf("OpenPayrollPeriod"))["PayName"]);
            }
        }

        [Fact]
        public async Task TheRescheduleHeaderShowsTheLoadedInterval()
        {
            using (var host = new ModuleHost())
            {
                // Worked: IntervalValue 30 and the short name "Days " with a trailing space are
                // expected to give "30 Days", so the text comes out without the trailing space.
                host.Answer("GetHMMWORescheduleHeaderDetail", "{\"JobName\":\"Clean filters\",\"IntervalValue\":30,\"IntervalTypeShortName\":\"Days \"}");
                var reschedule = new HotelDefectRescheduleNavigationViewModel();
                reschedule.HookContext(new NavigationContext("HotelDefectManager", "HotelDefectRescheduleNavigationView"));
                var workOrder = new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse { HdwId = "W1", DueDate = new DateTime(2026, 4, 1) }, reschedule.NavigationContext);
                // The work order is built against the screen's own navigation context and handed
                // over as WorkOrderRequest.
                await reschedule.OnNavigatedTo(new Dictionary<string, object> { { "ParentId", "P1" }, { "VesselId", "V1" }, { "WorkOrderRequest", workOrder } });
                await ModuleHost.Until(() => reschedule.HeaderDetails != null);

                Assert.Equal("30 Days", reschedule.HeaderDetails.Interval);
            }
        }

        [Fact]
        public void AnAllotmentPreviewMadeFixedIsRefusedWithoutADeductionPriority()
        {
            using (new ModuleHost())
            {
                var allotment = new CrewAllotmentPreviewViewModel(new NavigationContext("Common", "CrewAllotmentPreviewView"));

                // Once the allotment is fixed, Validate requires a deduction priority.
                allotment.IsFixedAllotment = true;
                allotment.Validate();

                Assert.Equal("Deduction priority cannot be empty.", allotment[nameof(allotment.DeductionPriority)]);
            }
        }

        [Fact]
        public void AServiceGoodsReceiptLineIsRefusedWhenMoreIsUsedThanReceived()
        {
            using (new ModuleHost())
            {
                var line = new GoodReceiptDetailResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.GoodReceiptDetailResponse { ReceivedQty = 5, PartsUsedQuantity = 7 }, true, new NavigationContext("PlannedMaintenance", "OrderLinesDialogView"));

                // The line is selected before Validate; with 7 used against 5 received, the used
                // quantity is refused.
                line.IsSelect = true;
                line.Validate();

                Assert.Equal("Used quantity cannot be greater than received quantity.", line[nameof(line.PartsUsedQuantity)]);
            }
        }
    }
}
