using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;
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
            return Enum.GetNames(typeof(T)).Select(name => new TableAttribute
            {
                AttributeName = name,
                AttributeDescription = name + " text",
                BitValue = bits.Where(b => b.Item1.ToString() == name).Select(b => b.Item2).FirstOrDefault()
            }).ToList();
        }

        private static Tuple<T, long> Bit<T>(T member, long bit) => Tuple.Create(member, bit);

        [Fact]
        public async Task InvoicesReadyForIssueComeFromTheFinanceListWithCreditNotesShownNegative()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetSalesInvoiceDetail", "{\"Result\":[{\"InvoiceId\":\"I1\",\"Attribute\":6,\"Amount\":150,\"AmountUSD\":120},{\"InvoiceId\":\"I2\",\"Attribute\":1,\"Amount\":80,\"AmountUSD\":64}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(
                        Bit(TemporaryInvoiceHeaderAttribute.CreateAPFromSVUpdate, 1),
                        Bit(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote, 2),
                        Bit(TemporaryInvoiceHeaderAttribute.IsCreditNote, 4))));
                var list = new SalesInvoiceCollectionViewModel(new NavigationContext("SalesInvoicing", "InvoiceOperationsNavigationView"), null);
                list.SearchRequest = new SalesInvoiceRequest { Status = SalesInvoiceStatus.ReadyForIssue };

                await list.RefreshAsync();

                Assert.Null(host.BodyOf("GetSalesInvoiceDetailPaged"));
                Assert.NotNull(host.BodyOf("GetSalesInvoiceDetail"));
                Assert.True(list.ShowIssueColumns);
                Assert.False(list.ShowAttacmentColumns);
                var credit = list.Single(i => i.InvoiceId == "I1");
                Assert.True(credit.IsCreditInvoice);
                Assert.False(credit.IsInvoiceReversedByCreditNote);
                Assert.Equal(-150m, credit.DisplayAmount);
                Assert.Equal(-120m, credit.DisplayAmountUSD);
                var invoice = list.Single(i => i.InvoiceId == "I2");
                Assert.True(invoice.IsCreateAPEnabled);
                Assert.False(invoice.IsCreditInvoice);
                Assert.Equal(80m, invoice.DisplayAmount);
            }
        }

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
                host.Answer("GetSalesInvoiceDetailPaged", "{\"Result\":[{\"InvoiceId\":\"I1\",\"Attribute\":4,\"Amount\":150,\"AmountUSD\":120},{\"InvoiceId\":\"I2\",\"Attribute\":0,\"Amount\":80,\"AmountUSD\":64}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(Bit(TemporaryInvoiceHeaderAttribute.IsCreditNote, 4))));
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
                list.SearchRequest = new DashboardSalesQuoteDetailsRequest { CoyId = "C01", StatusId = EntitySalesOrderStatus.Won.GetKeyValue(), IsShowAll = true };

                await list.RefreshAsync();

                var request = JObject.Parse(host.BodyOf("GetSalesQuoteOrderDetailsByStatus"));
                Assert.Equal("GLAS00000055", (string)request["StatusId"]);
                Assert.Equal("C01", (string)request["CoyId"]);
                Assert.False(list.IsDeliveryStatusSelected);
                Assert.Equal(new[] { "SO1" }, list.Select(o => o.OrderNumber));

                list.SearchRequest.StatusId = EntitySalesOrderStatus.DELIVERY.GetKeyValue();
                await list.RefreshAsync();

                Assert.True(list.IsDeliveryStatusSelected);
            }
        }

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
                var dialog = await RateSchedule(new InvoiceRateScheduleMain());
                dialog.ScheduleDetail.ScheduleName = "Crew rates";
                dialog.ScheduleDetail.IsActive = true;

                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal("Add Rate Schedule", dialog.Title);
                Assert.Equal("Recharge and Precoding Schedule", dialog.RateScheduleType);
                var saved = JObject.Parse(host.BodyOf("AddRateSchedule"));
                Assert.Equal("Crew rates", (string)saved["ScheduleName"]);
                Assert.Equal(33, (int)saved["Attribute"]);
                Assert.Equal(new[] { "Info: Rate schedule saved sucessfully." }, host.Dialogs.Alerts);
                Assert.False(dialog.ScheduleDetail.IsDirty);
            }
        }

        [Fact]
        public async Task AnEditedScheduleLoadsItsActiveFlagAndARefusedSaveShowsTheServersReason()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("AddRateSchedule", "\"A schedule with this name exists.\"");
                var dialog = await RateSchedule(new InvoiceRateScheduleMain { IsrId = "S1", ScheduleName = "Crew rates", Attribute = 33 });

                Assert.Equal("Edit Rate Schedule", dialog.Title);
                Assert.True(dialog.ScheduleDetail.IsActive);

                dialog.ScheduleDetail.IsActive = false;
                dialog.ScheduleDetail.ScheduleName = "Crew rates 2";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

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
                await ModuleHost.Until(() => dialog.DescriptionList != null && !dialog.IsBusy);

                Assert.DoesNotContain("ADHocDesc", dialog.DescriptionList.Select(c => c.AttributeName));
                Assert.Equal(new[] { "ServiceType", "NoOfDays" }, dialog.DescriptionList.Where(c => c.IsSelected).Select(c => c.AttributeName));
                Assert.Equal("ServiceType", dialog.SelectedDesc.AttributeName);
                Assert.False(dialog.IsAdhocSelected);

                dialog.IsAdhocSelected = true;
                Assert.Equal(32, dialog.RateDetails.FnlDescAttribute);
                Assert.Empty(dialog.DescriptionList.Where(c => c.IsSelected));

                dialog.IsAdhocSelected = false;
                dialog.DescriptionList.Single(c => c.AttributeName == "Month").IsSelected = true;
                Assert.Equal(64, dialog.RateDetails.FnlDescAttribute);
                Assert.Equal("Month", dialog.SelectedDesc.AttributeName);
            }
        }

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
                host.Answer("GetTableAttributesByName", JsonConvert.SerializeObject(Definitions(Bit(InvScheduleOfRateAttribute.IsActive, 1), Bit(InvScheduleOfRateAttribute.Internal, 4), Bit(InvScheduleOfRateAttribute.External, 8))));
                var views = Views<AddRateScheduleDialogViewModel>("AddRateScheduleDialogView");
                var context = new NavigationContext("SalesInvoicing", "RateScheduleStartView");
                var tab = new InvoiceIssuingTabViewModel(context, Definitions<InvoiceScheduleRateDetailsAttribute>());
                tab.IsSelected = true;
                tab.NavigateRefresh(new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C01" }, context));
                Func<int> loads = () => host.Requests.Count(r => r.PathAndQuery.Contains("GetRateSchedules"));
                await ModuleHost.Until(() => loads() == 1);

                tab.AddRateScheduleCommand.Execute(null);
                var dialog = (AddRateScheduleDialogViewModel)views.CreateViewModel("SalesInvoicing", "AddRateScheduleDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);
                dialog.ScheduleDetail.ScheduleName = "Crew rates";
                dialog.SaveCommand.Execute(null);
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
                host.Answer("SaveBasicServiceItem", "[\"The reference exists.\"]");
                var views = Views<AddEditCopyBasicLineItemDialogViewModel>("AddEditCopyBasicLineItemDialogView");
                var context = new NavigationContext("SalesInvoicing", "AdministrativeToolsStartView");
                var heard = new List<EntityChangedMessage<InvoiceBasicServiceItemMain>>();
                Messenger.Default.Register<EntityChangedMessage<InvoiceBasicServiceItemMain>>(heard, heard.Add);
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
                item.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                Assert.Equal(new[] { "The reference exists." }, host.Dialogs.Alerts);
                Assert.Empty(heard);

                host.Answer("SaveBasicServiceItem", "[]");
                item.SaveCommand.Execute(null);
                await ModuleHost.Until(() => heard.Any());

                Messenger.Default.Unregister(heard);
                var added = Assert.Single(heard);
                Assert.Equal(ChangeTypes.Add, added.ChangeType);
                Assert.Same(item.Entity, added.Entity);
                Assert.Equal(dialog.NavigationContext.ID, added.ContextId);
                Assert.Equal("C01", (string)JObject.Parse(host.BodyOf("SaveBasicServiceItem"))["AccountingCompanyId"]);
            }
        }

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
                var tab = await InvoiceDetail(host, 0x100);

                Assert.Equal("INV1", tab.InvoiceSummary.InvoiceId);
                Assert.True(tab.IsServicePeriodFieldVisible);
                Assert.Equal(new[] { "FINAL_INV_CREATED", "VSCAPPROVAL" }, tab.SalesInvoiceHeaderAttributeList.Select(a => a.AttributeName));
                Assert.All(tab.SalesInvoiceHeaderAttributeList, a => Assert.True(a.IsSelected));
                Assert.Contains("invoiceId=INV1", host.Requests.First(r => r.PathAndQuery.Contains("GetEntitySalesInvoiceHeaderByInvId")).PathAndQuery);
            }
        }

        [Fact]
        public async Task AFinalInvoiceWithATemporaryCreditNoteShowsOnlyTheFinalFlag()
        {
            using (var host = new ModuleHost())
            {
                var tab = await InvoiceDetail(host, 0x400 + 0x20000000);

                Assert.Equal(new[] { "FINAL_INV_CREATED" }, tab.SalesInvoiceHeaderAttributeList.Select(a => a.AttributeName));
            }
        }

        [Fact]
        public async Task ARecipientRemovedFromAConsolidatedInvoicesEmailCanBeAddedAgain()
        {
            using (new ModuleHost())
            {
                var email = new ConsolidatedAttachToEmailDialogViewModel();
                email.HookContext(new NavigationContext("SalesInvoicing", "ConsolidatedAttachToEmailDialogView"));
                await email.OnNavigatedTo(null);
                email.ToSearchText = "ops@fleet.example";
                email.ToItemAddedCommand.Execute(null);
                email.ToRecipients.Remove("ops@fleet.example");

                email.ToSearchText = "ops@fleet.example";
                email.ToItemAddedCommand.Execute(null);

                Assert.Equal(new[] { "ops@fleet.example" }, email.ToRecipients);
                Assert.Null(email.ToSearchText);
            }
        }
    }
}
