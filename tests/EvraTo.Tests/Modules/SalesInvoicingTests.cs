/*
 * Exercises sales-invoicing view models against a ModuleHost that answers web API calls by name
 * with canned JSON and records each request, its body, every alert shown and the parameters of
 * each dialog opened. Each test primes the host with Answer before its view model loads, then
 * drives the view model through RefreshAsync, OnNavigatedTo, commands or property setters. It
 * waits with ModuleHost.Until and asserts on both the view model and the recorded requests.
 * Attribute flags come from Definitions, which turns an enum and Bit pairs into the table
 * attribute rows the view models fetch, so each bit in a test is the one its assertions add up.
 * Dialogs opened through navigation are registered with Views and built from the parameters the
 * host saw shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 028: sales invoicing: the invoice operations list, the quotes and orders of a status in the overview,
    /// saving a rate schedule (and the invoice-issuing tab hearing it), the detail tab of an entity sales invoice, and
    /// what a saved basic line item tells its list, and a recipient removed from a consolidated invoice's email.
    /// </summary>
    public class SalesInvoicingTests
    {
        /// <summary>
        /// The attribute definitions of a table as the web API gives them: one row per member of
        /// <typeparamref name="T"/>, in member order, with the bits given and none for the others.
        /// </summary>
        private static List<TableAttribute> Definitions<T>(params Tuple<T, long>[] bits)
        {
            // Builds one row per name, in the order Enum.GetNames returns them. A row's BitValue
            // is the bit paired with that member, matched by ToString against the name, so a
            // member with no pair gets 0 from FirstOrDefault and a member paired twice keeps its
            // first bit. The description is the name plus a suffix, so a view model showing names
            // can be told from one showing descriptions.
            return Enum.GetNames(typeof(T)).Select(name => new TableAttribute
            {
                AttributeName = name,
                AttributeDescription = name + " text",
                BitValue = bits.Where(b => b.Item1.ToString() == name).Select(b => b.Item2).FirstOrDefault()
            }).ToList();
        }

        /// <summary>
        /// Pairs an enum member with its bit so calls to Definitions read as member-to-bit lists; T
        /// is inferred from the member.
        /// </summary>
        private static Tuple<T, long> Bit<T>(T member, long bit) => Tuple.Create(member, bit);

        /// <summary>
        /// Ready-for-issue status: the list is expected to call the unpaged GetSalesInvoiceDetail
        /// endpoint, show the issue columns and hide the attachment columns.
        /// </summary>
        [Fact]
        public async Task InvoicesReadyForIssueComeFromTheFinanceListWithCreditNotesShownNegative()
        {
            using (var host = new ModuleHost())
            {
                // Header bits here are CreateAPFromSVUpdate 1, ReversedByCreditNote 2 and
                // IsCreditNote 4. I1 carries 6, that is 4 plus 2, and I2 carries 1, so I1 is a
                // credit note and I2 may create an AP entry; the test still expects
                // IsInvoiceReversedByCreditNote to be false for I1.
                host.Answer("GetSalesInvoiceDetail", "{\"Result\":[{\"InvoiceId\":\"I1\",\"Attribute\":6,\"Amount\":150,\"AmountUSD\":120},{\"InvoiceId\":\"I2\",\"Attribute\":1,\"Amount\":80,\"AmountUSD\":64}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(
                        Bit(TemporaryInvoiceHeaderAttribute.CreateAPFromSVUpdate, 1),
                        Bit(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote, 2),
                        Bit(TemporaryInvoiceHeaderAttribute.IsCreditNote, 4))));
                var list = new SalesInvoiceCollectionViewModel(new NavigationContext("SalesInvoicing", "InvoiceOperationsNavigationView"), null);
                // SearchRequest is set before RefreshAsync because its Status is what the
                // assertions tie to the endpoint called and the column set shown.
                list.SearchRequest = new SalesInvoiceRequest { Status = SalesInvoiceStatus.ReadyForIssue };

                await list.RefreshAsync();

                // A null body for the paged endpoint shows it was not called for this status,
                // while the unpaged one was.
                Assert.Null(host.BodyOf("GetSalesInvoiceDetailPaged"));
                Assert.NotNull(host.BodyOf("GetSalesInvoiceDetail"));
                Assert.True(list.ShowIssueColumns);
                Assert.False(list.ShowAttacmentColumns);
                var credit = list.Single(i => i.InvoiceId == "I1");
                Assert.True(credit.IsCreditInvoice);
                Assert.False(credit.IsInvoiceReversedByCreditNote);
                // Credit notes are shown negative: an Amount of 150 and AmountUSD of 120 become
                // -150 and -120, while the ordinary invoice keeps its 80.
                Assert.Equal(-150m, credit.DisplayAmount);
                Assert.Equal(-120m, credit.DisplayAmountUSD);
                var invoice = list.Single(i => i.InvoiceId == "I2");
                Assert.True(invoice.IsCreateAPEnabled);
                Assert.False(invoice.IsCreditInvoice);
                Assert.Equal(80m, invoice.DisplayAmount);
            }
        }

        /// <summary>
        /// Any other status, here Issued, goes to the paged endpoint and flips the two column sets;
        /// no attribute definitions are answered, and the row with Attribute 0 is still listed.
        /// </summary>
        [Fact]
        public async Task OtherStatusesComeFromTheAccountsListWithAttachmentColumns()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetSalesInvoiceDetailPaged", "{\"Result\":[{\"InvoiceId\":\"I3\",\"Attribute\":0,\"Amount\":10}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var list = new SalesInvoiceCollectionViewModel(new NavigationContext("SalesInvoicing", "InvoiceOperationsNavigationView"), null);
                list.SearchRequest = new SalesInvoiceRequest { Status = SalesInvoiceStatus.Issued };

                await list.RefreshAsync();

                Assert.Null(host.BodyOf("GetSalesInvoiceDetail"));
                Assert.NotNull(host.BodyOf("GetSalesInvoiceDetailPaged"));
                Assert.False(list.ShowIssueColumns);
                Assert.True(list.ShowAttacmentColumns);
                Assert.Equal(new[] { "I3" }, list.Select(i => i.InvoiceId));
            }
        }

        [Fact]
        public async Task TheApprovalLevelOfARowFollowsTheCompanysCreditNoteOrInvoiceLimits()
        {
            using (var host = new ModuleHost())
            {
                // Only IsCreditNote is defined, at bit 4, so I1 with Attribute 4 is a credit note
                // and I2 with Attribute 0 is an invoice.
                host.Answer("GetSalesInvoiceDetailPaged", "{\"Result\":[{\"InvoiceId\":\"I1\",\"Attribute\":4,\"Amount\":150,\"AmountUSD\":120},{\"InvoiceId\":\"I2\",\"Attribute\":0,\"Amount\":80,\"AmountUSD\":64}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(Bit(TemporaryInvoiceHeaderAttribute.IsCreditNote, 4))));
                // Limits: invoices 100 and 500, credit notes 50 and 100. I1, a credit note of 150
                // (120 in USD), lies above both credit-note limits and is expected to need level
                // 2. I2, an invoice of 80 (64 in USD), lies below the first invoice limit and is
                // expected to need level 1.
                var limits = new AcccompanyextraInfoResponse { AceSalesInvoiceLimit1 = 100, AceSalesInvoiceLimit2 = 500, AceSalesCreditNoteLimit1 = 50, AceSalesCreditNoteLimit2 = 100 };
                var list = new SalesInvoiceCollectionViewModel(new NavigationContext("SalesInvoicing", "InvoiceOperationsNavigationView"), null, limits);
                list.SearchRequest = new SalesInvoiceRequest { Status = SalesInvoiceStatus.PendingForApproval };

                await list.RefreshAsync();

                Assert.Equal(2, list.Single(i => i.InvoiceId == "I1").RequiredAuthLevel);
                Assert.Equal(1, list.Single(i => i.InvoiceId == "I2").RequiredAuthLevel);
            }
        }

        [Fact]
        public async Task TheOverviewListsAStatusesQuotesAndOrdersAskedForByTheStatusKey()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetSalesQuoteOrderDetailsByStatus", "{\"Result\":[{\"AccountingCompanyId\":\"C01\",\"OrderNumber\":\"SO1\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var list = new SalesQuotesOrdersDetailsCollectionViewModel(new NavigationContext("SalesInvoicing", "EntitySalesQuotesOverviewStartView"));
                // StatusId carries the key value of the Won status, not its name; the assertions
                // below check that this exact key string and the company id reach the request
                // body.
                list.SearchRequest = new DashboardSalesQuoteDetailsRequest { CoyId = "C01", StatusId = EntitySalesOrderStatus.Won.GetKeyValue(), IsShowAll = true };

                await list.RefreshAsync();

                var request = JObject.Parse(host.BodyOf("GetSalesQuoteOrderDetailsByStatus"));
                Assert.Equal("GLAS00000055", (string)request["StatusId"]);
                Assert.Equal("C01", (string)request["CoyId"]);
                Assert.False(list.IsDeliveryStatusSelected);
                Assert.Equal(new[] { "SO1" }, list.Select(o => o.OrderNumber));

                // Changing only StatusId to the delivery key and refreshing again turns
                // IsDeliveryStatusSelected on; the same canned answer serves both loads.
                list.SearchRequest.StatusId = EntitySalesOrderStatus.DELIVERY.GetKeyValue();
                await list.RefreshAsync();

                Assert.True(list.IsDeliveryStatusSelected);
            }
        }

        /// <summary>
        /// Opens the rate schedule dialog the way navigation would, with IsActive as bit 1 and
        /// ChargesPadding as bit 32, and 32L given to the AttributeManager. HookContext runs first
        /// so the dialog has its context when OnNavigatedTo hands it the parameters. Whether the
        /// dialog adds or edits follows the schedule passed in, as the next two tests show.
        /// </summary>
        private static async Task<AddRateScheduleDialogViewModel> RateSchedule(InvoiceRateScheduleMain schedule)
        {
            var definitions = Definitions(Bit(InvScheduleOfRateAttribute.IsActive, 1), Bit(InvScheduleOfRateAttribute.ChargesPadding, 32));
            var dialog = new AddRateScheduleDialogViewModel();
            dialog.HookContext(new NavigationContext("SalesInvoicing", "AddRateScheduleDialogView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { "RateScheduleEntity", new InvoiceRateScheduleMainViewModel(schedule, new NavigationContext("SalesInvoicing", "RateScheduleStartView"), false) },
                { "AttributeManager", new AttributeManager<InvScheduleOfRateAttribute>(definitions, 32L) },
                { "attributeDefinitionsForInvSRDetails", definitions }
            });
            return dialog;
        }

        [Fact]
        public async Task ANewRateScheduleIsSavedWithItsScheduleTypeAndActiveFlag()
        {
            using (var host = new ModuleHost())
            {
                // An empty InvoiceRateScheduleMain has no IsrId, and the dialog is expected to
                // treat it as new and title it Add Rate Schedule.
                var dialog = await RateSchedule(new InvoiceRateScheduleMain());
                dialog.ScheduleDetail.ScheduleName = "Crew rates";
                dialog.ScheduleDetail.IsActive = true;

                // SaveCommand completes asynchronously, so the test waits for the alert the save
                // raises before it checks the request and the dirty flag.
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Add Rate Schedule", dialog.Title);
                Assert.Equal("Recharge and Precoding Schedule", dialog.RateScheduleType);
                var saved = JObject.Parse(host.BodyOf("AddRateSchedule"));
                Assert.Equal("Crew rates", (string)saved["ScheduleName"]);
                // ChargesPadding 32 plus IsActive 1 gives the saved Attribute of 33.
                Assert.Equal(33, (int)saved["Attribute"]);
                Assert.Equal(new[] { "Info: Rate schedule saved sucessfully." }, host.Dialogs.Alerts);
                // A successful save clears IsDirty; the refused save in the next test leaves it
                // set.
                Assert.False(dialog.ScheduleDetail.IsDirty);
            }
        }

        [Fact]
        public async Task AnEditedScheduleLoadsItsActiveFlagAndARefusedSaveShowsTheServersReason()
        {
            using (var host = new ModuleHost())
            {
                // The server answers the save with a bare JSON string, which the dialog is
                // expected to show as an error alert.
                host.Answer("AddRateSchedule", "\"A schedule with this name exists.\"");
                // Attribute 33 holds both ChargesPadding 32 and IsActive 1, so the loaded schedule
                // reads as active, and the IsrId makes this an edit.
                var dialog = await RateSchedule(new InvoiceRateScheduleMain { IsrId = "S1", ScheduleName = "Crew rates", Attribute = 33 });

                Assert.Equal("Edit Rate Schedule", dialog.Title);
                Assert.True(dialog.ScheduleDetail.IsActive);

                dialog.ScheduleDetail.IsActive = false;
                dialog.ScheduleDetail.ScheduleName = "Crew rates 2";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Clearing IsActive removes bit 1, so 33 becomes 32 and ChargesPadding stays.
                Assert.Equal(32, (int)JObject.Parse(host.BodyOf("AddRateSchedule"))["Attribute"]);
                Assert.Equal(new[] { "Error: A schedule with this name exists." }, host.Dialogs.Alerts);
                Assert.True(dialog.ScheduleDetail.IsDirty);
            }
        }

        [Fact]
        public async Task AHobRateLinesDescriptionIsItsChosenColumnsOrTheAdHocTextAlone()
        {
            using (var host = new ModuleHost())
            {
                // Description bits are ServiceType 1, RankCat 2, NoOfDays 4, ADHocDesc 32 and
                // Month 64. The stored FnlDescAttribute of 5 is 1 plus 4, so ServiceType and
                // NoOfDays load as selected and ServiceType, the first of them, becomes
                // SelectedDesc.
                host.Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(
                    Bit(InvoiceScheduleRateDetailDescriptionAttribute.ServiceType, 1),
                    Bit(InvoiceScheduleRateDetailDescriptionAttribute.RankCat, 2),
                    Bit(InvoiceScheduleRateDetailDescriptionAttribute.NoOfDays, 4),
                    Bit(InvoiceScheduleRateDetailDescriptionAttribute.ADHocDesc, 32),
                    Bit(InvoiceScheduleRateDetailDescriptionAttribute.Month, 64))));
                var dialog = new AddInvoiceRateScheduleDetailForHOBRatesDialogViewModel();
                dialog.HookContext(new NavigationContext("SalesInvoicing", "AddInvoiceRateScheduleDetailForHOBRatesDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "RateScheduleDetail", new InvoiceScheduleRateDetailsMain { IsrId = "R1", FnlDescAttribute = 5 } },
                    { "ChartHeaderId", "CH1" },
                    { "InvScheduleRateId", "R1" },
                    { "Coy Id", "C01" },
                    { "attributeDefinitionsForInvSRDetails", Definitions<InvoiceScheduleRateDetailsAttribute>() }
                });
                // The description list loads in the background, so the test waits until it exists
                // and the dialog is no longer busy.
                await ModuleHost.Until(() => dialog.DescriptionList != null && !dialog.IsBusy);

                // ADHocDesc is not among the selectable columns; ad hoc text is chosen through
                // IsAdhocSelected instead.
                Assert.DoesNotContain("ADHocDesc", dialog.DescriptionList.Select(c => c.AttributeName));
                Assert.Equal(new[] { "ServiceType", "NoOfDays" }, dialog.DescriptionList.Where(c => c.IsSelected).Select(c => c.AttributeName));
                Assert.Equal("ServiceType", dialog.SelectedDesc.AttributeName);
                Assert.False(dialog.IsAdhocSelected);

                // Choosing ad hoc text sets the value to 32 alone and clears every column
                // selection, so ad hoc text never mixes with columns.
                dialog.IsAdhocSelected = true;
                Assert.Equal(32, dialog.RateDetails.FnlDescAttribute);
                Assert.Empty(dialog.DescriptionList.Where(c => c.IsSelected));

                dialog.IsAdhocSelected = false;
                // With ad hoc switched off the columns stay cleared, so selecting Month alone
                // gives 64 and makes Month the SelectedDesc.
                dialog.DescriptionList.Single(c => c.AttributeName == "Month").IsSelected = true;
                Assert.Equal(64, dialog.RateDetails.FnlDescAttribute);
                Assert.Equal("Month", dialog.SelectedDesc.AttributeName);
            }
        }

        /// <summary>
        /// Registers the SalesInvoicing module and one view with the shared IModuleService so that
        /// CreateViewModel can build, by view name, a dialog that the code under test opened
        /// through navigation. The view type is object; only the view model is built.
        /// </summary>
        private static IModuleService Views<TViewModel>(string view) where TViewModel : class
        {
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            views.RegisterModule(new ModuleInfo("SalesInvoicing", null));
            views.RegisterView<object, TViewModel>("SalesInvoicing", view);
            return views;
        }

        [Fact]
        public async Task AnAddedRateScheduleReloadsTheInvoiceIssuingTabsSchedules()
        {
            using (var host = new ModuleHost())
            {
                // Rate schedule bits IsActive 1, Internal 4 and External 8 answer the tab's
                // attribute lookups.
                host.Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(Bit(InvScheduleOfRateAttribute.IsActive, 1), Bit(InvScheduleOfRateAttribute.Internal, 4), Bit(InvScheduleOfRateAttribute.External, 8))));
                var views = Views<AddRateScheduleDialogViewModel>("AddRateScheduleDialogView");
                var context = new NavigationContext("SalesInvoicing", "RateScheduleStartView");
                var tab = new InvoiceIssuingTabViewModel(context, Definitions<InvoiceScheduleRateDetailsAttribute>());
                tab.IsSelected = true;
                // NavigateRefresh on a selected tab with company C01 starts the first
                // GetRateSchedules load. The loads function counts those requests, so the reload
                // after saving shows up as a count above one.
                tab.NavigateRefresh(new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C01" }, context));
                Func<int> loads = () => host.Requests.Count(r => r.PathAndQuery.Contains("GetRateSchedules"));
                await ModuleHost.Until(() => loads() == 1);

                tab.AddRateScheduleCommand.Execute(null);
                // The tab opens the dialog through navigation, and building the view model from
                // the first recorded ShownParameters gives it exactly what the tab passed, which
                // is how C01 reaches the saved body.
                var dialog = (AddRateScheduleDialogViewModel)views.CreateViewModel("SalesInvoicing", "AddRateScheduleDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);
                dialog.ScheduleDetail.ScheduleName = "Crew rates";
                dialog.SaveCommand.Execute(null);
                // The save is expected to make the tab load its schedules again, seen as a
                // GetRateSchedules count above one.
                await ModuleHost.Until(() => loads() > 1);

                Assert.Equal("C01", (string)JObject.Parse(host.BodyOf("AddRateSchedule"))["CoyId"]);
                Assert.True(loads() > 1);
                Assert.Equal(new[] { "Info: Rate schedule saved sucessfully." }, host.Dialogs.Alerts);
                tab.Cleanup();
            }
        }

        [Fact]
        public async Task ASavedNewBasicLineItemTellsTheBasicLineItemsListItWasAddedAndARefusedOneDoesNot()
        {
            using (var host = new ModuleHost())
            {
                // The first save is answered with a list holding one message, which the dialog is
                // expected to show as an alert without telling the list anything.
                host.Answer("SaveBasicServiceItem", "[\"The reference exists.\"]");
                var views = Views<AddEditCopyBasicLineItemDialogViewModel>("AddEditCopyBasicLineItemDialogView");
                var context = new NavigationContext("SalesInvoicing", "AdministrativeToolsStartView");
                var heard = new List<EntityChangedMessage<InvoiceBasicServiceItemMain>>();
                // The list itself is the recipient token and its Add is the handler, so every
                // EntityChangedMessage for basic line items sent while it is registered lands in
                // it.
                Messenger.Default.Register<EntityChangedMessage<InvoiceBasicServiceItemMain>>(heard, heard.Add);
                // Opening through the navigation service records the parameters it passes, which
                // the next line hands to the dialog view model.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().SalesInvoicing.AddEditCopyBasicLineItemsDialog(context, null, "C01", "Add ", "CH1", "USD");
                var dialog = (AddEditCopyBasicLineItemDialogViewModel)views.CreateViewModel("SalesInvoicing", "AddEditCopyBasicLineItemDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);
                var item = dialog.SelectedBasicLineItem;
                item.AccountCode = "748006";
                item.CurrencyId = "USD";
                item.LineItemDescription = "Manning fees";
                item.LineItemQuantity = 1;
                item.LineItemRate = 75;
                item.LineItemUom = "each";
                // The same item is saved twice: once refused and once accepted, so the refused
                // save must leave the item in place for the retry.
                item.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                Assert.Equal(new[] { "The reference exists." }, host.Dialogs.Alerts);
                Assert.Empty(heard);

                // Re-answering the endpoint with an empty list makes the next save succeed. The
                // retry is expected to send exactly one Add message carrying the same entity
                // instance and the dialog's context id.
                host.Answer("SaveBasicServiceItem", "[]");
                item.SaveCommand.Execute(null);
                await ModuleHost.Until(() => heard.Any());

                // Unregistering before the assertions keeps later messages out of the list and
                // removes this recipient from the shared Messenger.Default.
                Messenger.Default.Unregister(heard);
                var added = Assert.Single(heard);
                Assert.Equal(ChangeTypes.Add, added.ChangeType);
                Assert.Same(item.Entity, added.Entity);
                Assert.Equal(dialog.NavigationContext.ID, added.ContextId);
                Assert.Equal("C01", (string)JObject.Parse(host.BodyOf("SaveBasicServiceItem"))["AccountingCompanyId"]);
            }
        }

        /// <summary>
        /// Loads the detail tab of invoice INV1 of company C01 with the given header status bits.
        /// The bits are VSCAPPROVAL 0x100, CUSTOMERAPPROVAL 0x200 and FINAL_INV_CREATED 0x400, and
        /// the company answer turns on service period dates. The tab loads in the background, so
        /// the helper waits for InvoiceDetails and for IsBusy to drop before returning.
        /// </summary>
        private static async Task<EntitySalesInvoiceDetailTabViewModel> InvoiceDetail(ModuleHost host, int statusAttribute)
        {
            host.Answer("GetEntitySalesInvoiceHeaderByInvId", "{\"InvoiceId\":\"INV1\",\"CoyId\":\"C01\",\"CustomerId\":\"\",\"StatusAttribute\":" + statusAttribute + "}")
                .Answer("GetAccountingCompanyById", "{\"CoySalesInvServicePeriodDates\":true}")
                .Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(
                    Bit(TemporaryInvoiceHeaderAttribute.VSCAPPROVAL, 0x100),
                    Bit(TemporaryInvoiceHeaderAttribute.CUSTOMERAPPROVAL, 0x200),
                    Bit(TemporaryInvoiceHeaderAttribute.FINAL_INV_CREATED, 0x400))));
            var tab = new EntitySalesInvoiceDetailTabViewModel(new NavigationContext("SalesInvoicing", "EntitySalesInvoiceMainDialogView"));
            tab.Refresh(new EntitySalesInvoiceHeader { InvoiceId = "INV1", CoyId = "C01" });
            await ModuleHost.Until(() => tab.InvoiceDetails != null && !tab.IsBusy);
            return tab;
        }

        [Fact]
        public async Task AnEntityInvoicesDetailShowsItsApprovalFlagsAndTheServicePeriodItsCompanyAsksFor()
        {
            using (var host = new ModuleHost())
            {
                // Status 0x100 sets only VSCAPPROVAL, yet the tab is expected to list
                // FINAL_INV_CREATED as well as VSCAPPROVAL, all selected, and not
                // CUSTOMERAPPROVAL.
                var tab = await InvoiceDetail(host, 0x100);

                Assert.Equal("INV1", tab.InvoiceSummary.InvoiceId);
                Assert.True(tab.IsServicePeriodFieldVisible);
                Assert.Equal(new[] { "FINAL_INV_CREATED", "VSCAPPROVAL" }, tab.SalesInvoiceHeaderAttributeList.Select(a => a.AttributeName));
                Assert.All(tab.SalesInvoiceHeaderAttributeList, a => Assert.True(a.IsSelected));
                // The header is fetched by query string, so the invoice id is checked in the path
                // rather than in a body.
                Assert.Contains("invoiceId=INV1", host.Requests.First(r => r.PathAndQuery.Contains("GetEntitySalesInvoiceHeaderByInvId")).PathAndQuery);
            }
        }

        [Fact]
        public async Task AFinalInvoiceWithATemporaryCreditNoteShowsOnlyTheFinalFlag()
        {
            using (var host = new ModuleHost())
            {
                // 0x400 is FINAL_INV_CREATED, and the other bit is not among the definitions; with
                // these, only the final flag is expected to be listed.
                var tab = await InvoiceDetail(host, 0x400 + 0x20000000);

                Assert.Equal(new[] { "FINAL_INV_CREATED" }, tab.SalesInvoiceHeaderAttributeList.Select(a => a.AttributeName));
            }
        }

        [Fact]
        public async Task ARecipientRemovedFromAConsolidatedInvoicesEmailCanBeAddedAgain()
        {
            // No answers are primed; adding and removing recipients is expected to work on the
            // dialog's own collections.
            using (new ModuleHost())
            {
                var email = new ConsolidatedAttachToEmailDialogViewModel();
                email.HookContext(new NavigationContext("SalesInvoicing", "ConsolidatedAttachToEmailDialogView"));
                await email.OnNavigatedTo(null);
                email.ToSearchText = "ops@fleet.example";
                email.ToItemAddedCommand.Execute(null);
                // The address is removed from the collection directly, not through a command, so
                // the second add checks that the dialog accepts it again.
                email.ToRecipients.Remove("ops@fleet.example");

                email.ToSearchText = "ops@fleet.example";
                email.ToItemAddedCommand.Execute(null);

                // The re-added address appears once, and the search text is cleared to null after
                // adding.
                Assert.Equal(new[] { "ops@fleet.example" }, email.ToRecipients);
                Assert.Null(email.ToSearchText);
            }
        }

        [Fact]
        public async Task AnInvoicesLinesReloadedWhileLoadingDropTheEarlierLoadAndShowTheNewOne()
        {
            using (var host = new ModuleHost())
            using (var answer = new ManualResetEventSlim())
            {
                // The handler blocks each request until answer is set, for at most ten seconds, so
                // the first load is still waiting when the second starts. Each reply gets a new
                // Rowguid.
                host.Answer("GetEntitySalesInvoiceLinesPaged", body =>
                {
                    answer.Wait(TimeSpan.FromSeconds(10));
                    return "{\"Result\":[{\"InvoiceId\":\"INV1\",\"LineNumber\":1,\"AccountId\":\"748006\",\"Rowguid\":\"" + Guid.NewGuid() + "\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}";
                });
                var lines = new InvoiceDetailLinesCollectionViewModel(new NavigationContext("SalesInvoicing", "CreateSalesInvoiceWizardMainView"), "INV1");
                var first = lines.RefreshAsync();
                // Waiting for the request to arrive makes sure the first load is in flight before
                // the second RefreshAsync begins.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetEntitySalesInvoiceLinesPaged")));

                var second = lines.RefreshAsync();
                answer.Set();

                // The earlier load must end without an exception, and after both finish the list
                // holds the line once, not twice.
                Assert.Null(await Record.ExceptionAsync(() => first));
                await second;
                Assert.Equal("748006", Assert.Single(lines).Entity.AccountId);
            }
        }

        [Fact]
        public async Task AGroupRowGivenAnAccountNewToTheGroupIsSavedAsAnUpdateOfItsStoredMapping()
        {
            using (var host = new ModuleHost())
            {
                // Stored mapping D1 in header H1 links account A1 to the group; the same list is
                // passed as both the selected item and the group list.
                var stored = new List<GetCustGroupAccMappingResponse>
                {
                    new GetCustGroupAccMappingResponse { GcdId = "D1", GchId = "H1", AccId = "A1", GroupDesc = "Crew", InvDesc = "Crew charges" }
                };
                host.Answer("GetCustGroupAccMappingList", JsonConvert.SerializeObject(stored))
                    .Answer("SaveCustGroupAccMappingDetails", "{\"Result\":[]}");
                var dialog = new AddGroupDialogViewModel();
                dialog.HookContext(new NavigationContext("SalesInvoicing", "AddGroupDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedItem", stored },
                    { "SelectedGcmId", "G1" },
                    { "IsEdit", true },
                    { "ChartHeaderId", "CH1" },
                    { "SelectedGchId", "H1" },
                    { "GroupList", stored },
                    { "CoyId", "C01" }
                });
                await ModuleHost.Until(() => !dialog.IsBusy);

                // Switching the only row to A2 must be saved as an update of D1 with IsDeleted
                // false, not as a deletion of the old row followed by a new one.
                dialog.AccountGroupList.Single().AccId = "A2";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveCustGroupAccMappingDetails") != null);

                var row = Assert.Single(JObject.Parse(host.BodyOf("SaveCustGroupAccMappingDetails"))["AccDetails"]);
                Assert.Equal("D1", (string)row["GcdId"]);
                Assert.Equal("A2", (string)row["AccId"]);
                Assert.False((bool)row["IsDeleted"]);
            }
        }

        [Fact]
        public void ACompanyPickedInTheLookupBeforeTheCompanyTreeIsOpenedFiltersTheOrdersByIt()
        {
            using (new ModuleHost())
            {
                EntitySalesOrdersStartParameter applied = null;
                // The apply callback captures the parameter the filter sends, so the test can read
                // which company was applied without any UI.
                var filter = new EntitySalesOrdersSideListFilter(new EntitySalesOrdersStartParameter(), p => applied = p, new List<SalesOrderStageStausMapResponse>(), new List<PurchasingAttributeLookupCodeDetail>(), new NavigationContext("SalesInvoicing", "EntitySalesOrdersStartView"));

                // Choosing C02 in the lookup is expected to apply at once and set CoyId, although
                // the company tree was never opened.
                filter.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C02" }, null);

                Assert.Equal("C02", applied.Filter.AccountingCompanyId);
                Assert.Equal("C02", filter.CoyId);
            }
        }

        [Fact]
        public async Task AMemoTheServerFailsToCreateLeavesItsDialogOpen()
        {
            using (var host = new ModuleHost())
            {
                // The recipient lookup returns one user, and the create call answers false, a
                // refusal rather than a failed request.
                host.Answer("GetSalesInvoiceMemoRecipient", "{\"UserId\":\"U1\",\"UserName\":\"Ann Lee\",\"UserEmail\":\"ann@fleet.example\"}")
                    .Answer("CreateSalesInvoiceMemo", "false");
                var dialog = new CreateEntitySalesMemoDialogViewModel();
                dialog.HookContext(new NavigationContext("SalesInvoicing", "CreateEntitySalesMemoDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "InvoiceId", "INV1" }, { "IsRejectInvoice", false } });
                var closed = false;
                dialog.Closed += (sender, e) => closed = true;
                var memo = dialog.CreateSalesMemoViewModel;
                memo.MemoTitle = "Rates";
                memo.MemoMessage = "Please check the rates.";
                memo.SelectedMemoNoteType = MemoNoteTypeEnum.ForInformationOnly;
                memo.SelectedRecipient = MemoRecipientType.Both;
                // Choosing Both as recipients starts the recipient lookup; waiting for ToUserId
                // means the memo has a recipient before it is saved.
                await ModuleHost.Until(() => memo.ToUserId != null);

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.NotNull(host.BodyOf("CreateSalesInvoiceMemo"));
                Assert.Equal(new[] { "Error: Memo creation failed." }, host.Dialogs.Alerts);
                // After the refused create the dialog is expected to stay open with the typed
                // message kept, so the memo can be sent again.
                Assert.False(closed);
                Assert.Equal("Please check the rates.", memo.MemoMessage);
            }
        }

        [Fact]
        public void AnOnDateOfMonthScheduleFallsOnTheLastDayOfShorterMonthsAndItsFirstDateCanBeCleared()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("SalesInvoicing", "CreateSalesInvoiceWizardView");
                // The schedule writes its preview rows into this request, whose ChildInvoices the
                // test reads; the empty action is its callback.
                var request = new SalesInvoiceScheduleCreateRequestViewModel(context, null, () => { }, false);
                var schedule = new ScheduleInvoiceViewModel(context, null, false, request);
                // The schedule picks day 31 of each month, so a first date set on day 10 of a
                // 28-day month is expected to move to day 28, that month's last day.
                schedule.SelectedSchedule = new ScheduleTimingMainViewModel(new ScheduleTimingMain { Frequency = 8, DateOfMonth = 31 }, context);

                schedule.FirstInvoiceDate = new DateTime(2031, 2, 10);
                Assert.Equal(new DateTime(2031, 2, 28), schedule.FirstInvoiceDate);

                schedule.Occurrence = 3;
                // Three occurrences from that first date fall on days 28, 31 and 30 of three
                // successive months, each day 31 clamped to the month's length.
                schedule.ViewCommand.Execute(null);
                Assert.Equal(new[] { new DateTime(2031, 2, 28), new DateTime(2031, 3, 31), new DateTime(2031, 4, 30) },
                    request.ChildInvoices.Select(c => c.PreviewInvoiceDate.Value));

                // Setting null is kept as null rather than moved to a day of the month.
                schedule.FirstInvoiceDate = null;
                Assert.Null(schedule.FirstInvoiceDate);
            }
        }

        [Fact]
        public async Task AnInvoiceGroupTabRefreshedAgainWhileItsCustomersLoadListsEachCustomerOnce()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCustGroupMappedListByCoyId", "[{\"GcmId\":\"G1\",\"CustCmpId\":\"CMP1\"},{\"GcmId\":\"G1\",\"CustCmpId\":\"CMP2\"}]");
                var context = new NavigationContext("SalesInvoicing", "AccountGroupMaintainerStartView");
                var tab = new EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer.AccountGroupMaintainerCustTabViewModel(context, "C01");
                var company = new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C01" }, context);

                // Two refreshes in a row start two loads of the same two customers; after both
                // answer, the list must hold CMP1 and CMP2 once each, not four rows.
                tab.Refresh(company);
                tab.Refresh(company);
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetCustGroupMappedListByCoyId")) == 2 && !tab.IsBusy);

                Assert.Equal(new[] { "CMP1", "CMP2" }, tab.CustomerList.Select(c => c.CustCmpId));
            }
        }

        [Fact]
        public void FilesDroppedOnANewVesselInvoicesDocumentsReachTheInvoiceOnlyWhenTheyPassTheUploadCheck()
        {
            using (var host = new ModuleHost())
            {
                // A new folder under the temp path, deleted with its files in finally, holds one
                // PDF and one text file to drop.
                var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                System.IO.Directory.CreateDirectory(folder);
                try
                {
                    var pdf = System.IO.Path.Combine(folder, "survey.pdf");
                    var text = System.IO.Path.Combine(folder, "notes.txt");
                    System.IO.File.WriteAllText(pdf, "%PDF-1.4");
                    System.IO.File.WriteAllText(text, "notes");
                    var added = new List<string>();
                    // The last argument collects the paths the collection passes on, so added
                    // holds exactly what reached the invoice.
                    var documents = new EvraTo.Framework.SalesInvoicing.ViewModel.Data.VesselSalesInvoicingDocumentCollectionViewModel(new NavigationContext("SalesInvoicing", "VesselSalesInvoicingAddDocumentDialogView"), null, null, true, true, added.AddRange);

                    // Both files are dropped together: the PDF passes the upload check, and the
                    // text file is refused with an error alert naming its full path.
                    documents.Drop(new EvraTo.Framework.Common.ViewModel.IDragData[] { new EvraTo.Framework.Common.ViewModel.FileDragData(pdf), new EvraTo.Framework.Common.ViewModel.FileDragData(text) });

                    Assert.Equal(new[] { pdf }, added);
                    Assert.Equal(new[] { "Error: File " + text + " is not a acceptable type!" }, host.Dialogs.Alerts);
                }
                finally
                {
                    System.IO.Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public async Task AMasterInvoiceTemplateLoadedAgainEndsTheEarlierLoadQuietly()
        {
            using (var host = new ModuleHost())
            {
                var template = new EvraTo.Framework.SalesInvoicing.ViewModel.Data.SalesInvoiceWrapperViewModel(new NavigationContext("SalesInvoicing", "MasterInvAutoMainView"), new SaveAutoMasterInvoiceRequest());
                template.SrcCoyId = "C01";
                template.SrcCmpId = "CMP1";

                // Both loads start before either is awaited. The later one is awaited first, and
                // the earlier must then finish without throwing, leaving routing and AP origin
                // details set.
                var earlier = template.LoadRequiredDetails();
                var later = template.LoadRequiredDetails();
                await later;
                await earlier;

                Assert.NotNull(template.InvoiceRouting);
                Assert.NotNull(template.InvoiceApOriginDetails);
            }
        }

        [Fact]
        public async Task ARateLineOpenedForEditWithoutAUnitListStillLoadsLockedForEditing()
        {
            using (new ModuleHost())
            {
                // Opened with IsNew false, the dialog is an edit. No unit-of-measure list is
                // answered, and it must still load with the receivable account and rank fields
                // read-only.
                var dialog = new AddRateScheduleDetailDialogViewModel();
                dialog.HookContext(new NavigationContext("SalesInvoicing", "AddRateScheduleDetailDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "RateScheduleDetail", new InvoiceScheduleRateDetailsMain { IsrId = "R1", UOMID = "U1" } },
                    { "ChartHeaderId", "CH1" },
                    { "BaseCurrency", "USD" },
                    { "IsNew", false },
                    { "InvScheduleRateId", "R1" },
                    { "Coy Id", "C01" },
                    { "attributeDefinitionsForInvSRDetails", Definitions<InvoiceScheduleRateDetailsAttribute>() }
                });
                await ModuleHost.Until(() => dialog.RateDetails != null && !dialog.IsBusy);

                Assert.Equal("Edit Rate Detail", dialog.Title);
                Assert.Null(dialog.UOMList);
                Assert.True(dialog.IsReceivableAccountReadOnly);
                Assert.True(dialog.IsRankAuxReadOnly);
            }
        }

        [Fact]
        public async Task AMasterChosenForAnEditedVesselInvoiceKeepsItsIdAndQueuesItsSavedLinesForDeletion()
        {
            using (var host = new ModuleHost())
            {
                // The table is named in the query of the request being answered, the last one received.
                host.Answer("GetTableAttributesByName", body => host.Requests.Last().PathAndQuery.ToUpperInvariant().Contains("VESINVDETAIL")
                    ? JsonConvert.SerializeObject(Definitions(Bit(TemporaryInvoiceDetailAttribute.TaxLine, 2)))
                    : JsonConvert.SerializeObject(Definitions(Bit(TemporaryInvoiceHeaderAttribute.HasMaster, 4))));
                // Header bit HasMaster is 4 and detail bit TaxLine is 2. The stored invoice INV1
                // has one saved line L1, which the screen loads as an edit of a master invoice.
                host.Answer("GetVesselSalesInvoiceById", JsonConvert.SerializeObject(new VessInvoiceHeaderTemporaryMain
                {
                    InvId = "INV1",
                    VessInvoiceDetailTemporaries = new List<VessInvoiceDetailTemporary> { new VessInvoiceDetailTemporary { IndId = "L1", Invline = 1 } }
                }));
                var screen = new CreateVesselSalesInvoiceViewModel();
                screen.HookContext(new NavigationContext("SalesInvoicing", "CreateVesselSalesInvoiceView"));
                await screen.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SupplierCoyID", "C01" },
                    { "SupplierChartID", "CH1" },
                    { "BaseCurrency", "USD" },
                    { "IsEdit", true },
                    { "IsMasterInvoice", true },
                    { "InvoiceHeaderId", "INV1" }
                });
                await ModuleHost.Until(() => screen.VesselSalesInvoiceDetail != null && screen.VesselSalesInvoiceDetail.SalesInvoiceDetail.Any() && !screen.IsBusy);

                // The master picked for the screen has one line with the same line number and no
                // IndId.
                var master = new VesselSalesInvoiceHeaderWrapperViewModel(new VesselSalesInvoiceHeaderWrapperParameters
                {
                    Context = screen.NavigationContext,
                    Entity = new VessInvoiceHeaderTemporaryMain
                    {
                        VessInvoiceDetailTemporaries = new List<VessInvoiceDetailTemporary> { new VessInvoiceDetailTemporary { Invline = 1 } }
                    }
                });
                // The master is sent on the shared Messenger with the screen's context id as
                // token, so only a recipient registered under that id takes it.
                Messenger.Default.Send(master, screen.NavigationContext.ID);
                await ModuleHost.Until(() => screen.VesselSalesInvoiceDetail.SalesInvoiceDetail == master.SalesInvoiceDetail);

                // Taking the master's lines keeps the edited invoice's id INV1 and queues the
                // saved line L1 in DeletedIndIds.
                Assert.Equal("INV1", screen.VesselSalesInvoiceDetail.Entity.InvId);
                Assert.Contains("L1", screen.VesselSalesInvoiceDetail.DeletedIndIds);
                screen.Cleanup();
            }
        }
    }
}
