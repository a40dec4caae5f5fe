/*
 * Checks view models that wrap a record and expose its values as properties. The cases cover the
 * contract supplier and HSE assessment dialogs opened through navigation, rows for crew,
 * purchasing, budget, charts, maintenance and accounting, and a voyage setup's validation. Dialog
 * tests register the view model with IModuleService and trigger the navigation a list would. They
 * then build the dialog view model from the single parameter the host recorded as shown, wait for
 * it to load, edit and save, and inspect the JSON body sent. Row tests build the view model
 * directly and read computed names, icons, colours, KPI ratings and totals; two of them run
 * without a ModuleHost.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.Vessel.ViewModels.Start.Contracts;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Values the wrapped record holds, read and written through the wrapper: 033's contract supplier account and value
    /// rows, 006's HSE assessments, and 001's crew rows, header, next of kin and NAN, sentinel factor ratings, auxiliary
    /// engine lube oil costs, chart headers, combined crew rows, a job library row's calendar range, fixed asset
    /// depreciating flags, task HSE risk and spare part status colours, and the voyage setup's own rules.
    /// </summary>
    public class EntityBackedPropertiesTests
    {
        [Fact]
        public async Task AStoredContractSupplierOpensWithItsAccountAndSavesThePickedOne()
        {
            using (var host = new ModuleHost())
            {
                // Stored supplier S1 has account A1, described as Repairs, and the reply also
                // gives the USD currency list that the dialog loads.
                host.Answer("GetVesselContractSupplierDetailForEdit", "{\"VcsId\":\"S1\",\"VesselId\":\"V1\",\"CmpId\":\"C1\",\"CompanyName\":\"Harbour Supplies\",\"CurrenyId\":\"USD\",\"AccId\":\"A1\",\"AccountCodeDescription\":\"Repairs\",\"StartDate\":\"2024-01-01T00:00:00\",\"Area\":\"Technical\",\"IsAuthorised\":true}")
                    .Answer("GetCurrencyListForSupplier", "[{\"CurId\":\"USD\"}]");
                // Registers the dialog's view model under Vessel/ContractSupplierAddEditView so
                // that it can be created from the shown parameter below.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterView<object, ContractSupplierDialogViewModel>("Vessel", "ContractSupplierAddEditView");
                // As the contracts list opens a stored supplier: vessel, supplier type, supplier, list id.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().Vessel.VesselNavigationEditContractSupplier(new NavigationContext("Vessel", "ContractsListView"), "V1", "CST1", "S1", "P1");
                // The navigation leaves exactly one shown parameter with the host, and the dialog
                // view model is built from it.
                var dialog = (ContractSupplierDialogViewModel)views.CreateViewModel("Vessel", "ContractSupplierAddEditView", new NavigationContext("Vessel", "ContractSupplierAddEditView"), host.Dialogs.ShownParameters.Single());
                // Items being set is taken as the end of loading.
                await ModuleHost.Until(() => dialog.Items != null);

                var supplier = dialog.ContractSupplierEntity;
                // The account lookup opens on the stored account A1.
                Assert.Equal("A1", supplier.AccountCodeLookup.SelectedItem?.Entity.Identifier);
                supplier.AccountCodeLookup.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(new Lookup { Identifier = "A2", Description = "Stores" }), supplier.NavigationContext);
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselContractSupplierDetail") != null);

                var saved = JObject.Parse(host.BodyOf("SaveVesselContractSupplierDetail"));
                // Both the id and the description of the picked account reach the save body.
                Assert.Equal("A2", (string)saved["AccId"]);
                Assert.Equal("Stores", (string)saved["AccountCodeDescription"]);
            }
        }

        [Fact]
        public async Task AStoredContractSuppliersValueRowsAreKeptWhenAnotherFieldIsSaved()
        {
            using (var host = new ModuleHost())
            {
                // The stored supplier carries two value rows, P1 and P2, for years 1 and 2.
                host.Answer("GetVesselContractSupplierDetailForEdit", "{\"VcsId\":\"S1\",\"VesselId\":\"V1\",\"CmpId\":\"C1\",\"CurrenyId\":\"USD\",\"AccId\":\"A1\",\"StartDate\":\"2024-01-01T00:00:00\",\"Area\":\"Technical\",\"IsAuthorised\":true,"
                    + "\"ContractValueDetails\":[{\"VpvId\":\"P1\",\"VpvYear\":1,\"VpvAmount\":100},{\"VpvId\":\"P2\",\"VpvYear\":2,\"VpvAmount\":120}]}")
                    .Answer("GetCurrencyListForSupplier", "[{\"CurId\":\"USD\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterView<object, ContractSupplierDialogViewModel>("Vessel", "ContractSupplierAddEditView");
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().Vessel.VesselNavigationEditContractSupplier(new NavigationContext("Vessel", "ContractsListView"), "V1", "CST1", "S1", "P1");
                var dialog = (ContractSupplierDialogViewModel)views.CreateViewModel("Vessel", "ContractSupplierAddEditView", new NavigationContext("Vessel", "ContractSupplierAddEditView"), host.Dialogs.ShownParameters.Single());
                await ModuleHost.Until(() => dialog.Items != null);

                // Only the comment changes; the value rows are left untouched.
                dialog.ContractSupplierEntity.Comment = "Renewed";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselContractSupplierDetail") != null);

                var rows = JObject.Parse(host.BodyOf("SaveVesselContractSupplierDetail"))["ContractValueDetails"];
                // Both rows are sent, in their stored order, and neither is marked for deletion.
                Assert.Equal(new[] { "P1", "P2" }, rows.Select(r => (string)r["VpvId"]));
                Assert.All(rows, r => Assert.False((bool)r["IsVpvDelete"]));
            }
        }

        [Fact]
        public async Task AnEditedHseAssessmentOpensWithItsRankAndSendsBackThePickedNames()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterView<object, DefectHseAssessmentAddEditViewModel>("DefectManager", "DefectHseAssessmentAddEditView");
                var context = new NavigationContext("DefectManager", "HSEAssessmentHistoryTabView");
                // One stored assessment, ranked R1 with the responsibility Chief Engineer, and
                // with impact and likelihood both HSETYPE00001.
                var list = new DefectHSECollectionViewModel(context, new List<DefectReportWorkOrderHSE>
                {
                    new DefectReportWorkOrderHSE { HSENumber = 1, HSEHazard = "Hot surface", RnkId = "R1", Responsibility = "Chief Engineer", HSEImpactId = "HSETYPE00001", HSEImpact = "1. Low", HSELikelihoodId = "HSETYPE00001", HSELikelihood = "1. Low" }
                });
                list.SelectedItem = list[0];
                // Editing the selected row shows the edit dialog, whose view model is built from
                // the single shown parameter.
                list.EditCommand.Execute(null);
                var edit = (DefectHseAssessmentAddEditViewModel)views.CreateViewModel("DefectManager", "DefectHseAssessmentAddEditView", context, host.Dialogs.ShownParameters.Single());
                await ModuleHost.Until(() => edit.IsDataLoaded);

                var assessment = edit.HseAssessment;
                // The rank lookup is matched from the stored responsibility text.
                Assert.Equal("Chief Engineer", assessment.RankLookup.SelectedItem?.Entity.RankDescription);
                assessment.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = "R2", RankDescription = "Second Engineer" }, context);
                assessment.HSEImpactId = "HSETYPE00003";
                assessment.HSELikelihoodId = "HSETYPE00002";
                // Adding writes the edited values back into the list's existing row, so the list
                // still holds exactly one item.
                edit.AddCommand.Execute(null);

                var sent = list.Single().Entity;
                // Expects the picked rank's id and description, and the names High and Medium for
                // the two new ids.
                Assert.Equal(new[] { "R2", "Second Engineer", "High", "Medium" }, new[] { sent.RnkId, sent.Responsibility, sent.HSEImpact, sent.HSELikelihood });
                list.Cleanup();
            }
        }

        [Fact]
        public void AServiceReceiptsBalanceIsTheDiscountedQuoteLessAllReceivedSoFar()
        {
            using (new ModuleHost())
            {
                // The line has a quoted amount of 1000 with a 5% discount, and 250 already
                // received in total at a unit price of 100.
                var line = new EvraTo.Framework.Common.Module.ViewModelBase.EntityGoodReceiptDetailResponseViewModel(
                    new EvraTo.Contracts.Custom.EntityPurchasing.EntityGoodReceiptDetailResponse { QuantityOrdered = 1, QuotedAmount = 1000m, DiscountPercent = 5m, PreviouslyReceivedUnitPrice = 100m, PreviouslyReceivedTotalAmount = 250m },
                    new NavigationContext("EntityPurchasing", "GoodsReceiptView"), null, false, true);

                // The expected balance is 1000 less 5%, which is 950, less the 250 received so
                // far, which leaves 700. It is not 950 less quantity 1 times unit price 100, which
                // would give 850.
                line.PreviouslyReceivedQuantity = 1;

                Assert.Equal(700m, line.BalanceAmount);
            }
        }

        [Fact]
        public void AConsolidatedPurchaseLedgerInvoiceIsProformaOnlyWhenItsRecordIsFlaggedProforma()
        {
            // Builds the wrappers with no host; the entity's IsProformaInv flag is the only input.
            var ordinary = new EvraTo.Framework.Common.Module.ViewModelBase.Accounting.PurchaseLedgerInvConsResponseViewModel { Entity = new EvraTo.Framework.Common.Model.Finance.PurchaseLedgerInvConsResponse { IsProformaInv = false } };
            var proforma = new EvraTo.Framework.Common.Module.ViewModelBase.Accounting.PurchaseLedgerInvConsResponseViewModel { Entity = new EvraTo.Framework.Common.Model.Finance.PurchaseLedgerInvConsResponse { IsProformaInv = true } };

            Assert.False(ordinary.IsProformaInv);
            Assert.True(proforma.IsProformaInv);
        }

        [Fact]
        public void ACrewExperienceRowAndHeaderShowTheIconsOfTheCrewRecordTheyAreGiven()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("Crew", "CrewExperienceMatrixView");
                var row = new EvraTo.Framework.Common.Module.ViewModelBase.CrewExperienceMatrixResponseViewModel(context, false)
                {
                    Entity = new EvraTo.Contracts.Custom.Crew.CrewExperienceMatrixResponse { NTBRStatusId = "VSHP00000002", InRankExperience = 3.456m }
                };
                var doc = new EvraTo.Framework.Common.Module.ViewModelBase.CrewPersonalHeaderDetaislResponseViewModel(context, false)
                {
                    Entity = new EvraTo.Contracts.Custom.Crew.CrewPersonalHeaderDetaislResponse { CrewEmploymentType = "DOCEmployment" }
                };
                var bareboat = new EvraTo.Framework.Common.Module.ViewModelBase.CrewPersonalHeaderDetaislResponseViewModel(context, false)
                {
                    Entity = new EvraTo.Contracts.Custom.Crew.CrewPersonalHeaderDetaislResponse { CrewEmploymentType = "BareBoat" }
                };

                // The status id gives the AuthorisedGeometry icon, and the experience is rounded
                // to two places, so 3.456 becomes 3.46.
                Assert.Equal(new object[] { "AuthorisedGeometry", 3.46m }, new object[] { row.NotToBeReEmployedIcon, row.InRankExperience });
                // DOCEmployment gives the icon D with the tooltip Direct Employment, and BareBoat
                // gives O with Owner.
                Assert.Equal(new[] { "D", "Direct Employment", "O", "Owner" }, new[] { doc.Icons, doc.IconToolTip, bareboat.Icons, bareboat.IconToolTip });
            }
        }

        [Fact]
        public async Task ANextOfKinOpenedFromTheContractTabShowsTheNumberMaskedAndSavesTheRealOne()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveForCrewNextOfKin", "true");
                // Holds one contact number, 5551234567, with the country prefix 44.
                var nextOfKin = new EvraTo.Framework.Common.Module.ViewModelBase.CrewNextOfKinDetailsResponseViewModel(
                    new EvraTo.DataServices.Shared.Definitions.CrewNextOfKinDetailsResponse { CrewContactDetails = new List<EvraTo.DataServices.Shared.Definitions.NextOfKinContactDetails> { new EvraTo.DataServices.Shared.Definitions.NextOfKinContactDetails { CcnValue = "5551234567", Country = new EvraTo.DataServices.Shared.Definitions.ContactCountry { CntTelexPrefix = "44" } } } },
                    new NavigationContext("Crew", "CrewContractView"), false, true);

                await nextOfKin.Save();

                // The display shows the prefix in brackets, then six X and the last four digits,
                // while the save body carries the full number.
                Assert.Equal(" (+44) XXXXXX4567", nextOfKin.PrimaryContact);
                Assert.Equal("5551234567", (string)JObject.Parse(host.BodyOf("SaveForCrewNextOfKin"))["CrewContactDetails"][0]["CcnValue"]);
            }
        }

        [Fact]
        public async Task ANanWithNoEndDateIsNotSavedAndSendsNothing()
        {
            using (var host = new ModuleHost())
            {
                // The LOI detail has service S1, a contract length of 2 whose unit is a blank, and
                // no end date.
                var nan = new EvraTo.Framework.Common.Module.ViewModelBase.CrewLOIDetailViewModel(
                    new EvraTo.Contracts.DtoClasses.CrewLOIDetail { ServiceId = "S1", ContractLength = 2, ContractLengthUnit = " " },
                    new NavigationContext("Crew", "CrewAddEditLOIDialogView"), false);
                var saved = (bool?)null;
                // SaveExecuted reports the outcome in e.Data.
                nan.SaveExecuted += (sender, e) => saved = e.Data;

                await nan.Save();

                // The outcome is false, and no SaveCrewLOIDetail body was sent.
                Assert.False(saved);
                Assert.Null(host.BodyOf("SaveCrewLOIDetail"));
            }
        }

        [Fact]
        public void ASentinelFactorsGreenIndicatorRatesGoodAndItsRedOnePoor()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("Common", "SentinelDashboardView");
                // A local helper that builds a factor row with the given indicator colour and
                // reads its KPI.
                EvraTo.Framework.Common.Model.KPI Rating(string colour) => new EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard.SentinelVesselModelExpertTypeFactorDetailResponseViewModel(
                    new EvraTo.Framework.Common.Model.Dashboards.HSEQManager.SentinelVesselModelExpertTypeFactorDetailResponse { IndicatorColor = colour }, context).IndicationValueColorKPI;

                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Good, Rating("Green"));
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Average, Rating("Amber"));
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.PoorOrBelowAvg, Rating("Red"));
            }
        }

        [Fact]
        public void AnAuxiliaryEnginesLubeOilCostEnteredBeforeItsBudgetMonthCostsNothingADay()
        {
            using (new ModuleHost())
            {
                // The engine has a conversion factor of 0.9 and costs 0.8 USD per litre.
                var engine = new EvraTo.Framework.Common.Module.ViewModelBase.Budget.AuxiliaryEngineDetailViewModel(new NavigationContext("Common", "LubOilCostDetailView"));
                engine.EotKgtoLiterConversionFactor = 0.9m;
                engine.USDPerLiter = 0.8m;
                engine.GensetRunningAtSea = 1;
                engine.DaysAtSea = 10;
                engine.MaximumContinuousRatingGenset = 500;
                engine.NonContinousRating = 85;
                engine.GPerKWHR = 200;

                // One genset × 10 days × 24 hours × 500 kW × 85% × 200 g per kWh gives 20,400,000
                // g, which is 20,400 kg a year.
                Assert.Equal(20400m, engine.KiloGramPerYear);
                Assert.NotNull(engine.PerYearUnitedStatesDollar);
                // A yearly cost is computed, yet the daily cost stays at 0.
                Assert.Equal(0m, engine.PerDayUnitedStatesDollar);
            }
        }

        [Fact]
        public void AChartHeadersVesselChartTypeStaysWhenTheSameTypeIsChosenAgain()
        {
            using (new ModuleHost())
            {
                // The callback receives a usedByVessel flag and does nothing here.
                var header = new EvraTo.Framework.Common.Module.ViewModelBase.ChartMasterHeaderMainViewModel(new NavigationContext("Common", "ChartMasterView"), new EvraTo.DataServices.Shared.UserIdentity.ChartMasterHeaderMain(), usedByVessel => { });

                header.VesselChartType = EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute.Cargo;
                // The same type is set a second time, and it must not clear the first: ChartType
                // stays "C".
                header.VesselChartType = EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute.Cargo;

                Assert.Equal("C", header.ChartType);
                Assert.Equal(EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute.Cargo, header.VesselChartType);
            }
        }

        [Fact]
        public void ACombinedCrewRowShowsTheNamesAndLoginEmailOfItsRecord()
        {
            using (new ModuleHost())
            {
                // The row holds a synced and an unsynced name pair, an unsynced email used for
                // login, and the PCN numbers P1 and T1.
                var row = new EvraTo.Framework.Common.Module.ViewModelBase.CombineCrewDetailResponseViewModel(new NavigationContext("Common", "CombineCrewView"), false)
                {
                    Entity = new EvraTo.Contracts.Custom.CrewOnBoard.CombineCrewDetailResponse
                    {
                        SyncCrewLastName = "Smith", SyncCrewFirstName = "Ann", UnsyncCrewLastName = "Smyth", UnsyncCrewFirstName = "Ann",
                        UnsyncEmailAddress = "ann@crew.example", IsUnsyncEmailUseForLogin = true, SyncPcnNumber = "P1", UnsyncPcnNumber = "T1"
                    }
                };

                // Names are formatted "Last, First", and the login email is the unsynced address,
                // whose login flag is set.
                Assert.Equal(new[] { "Smith, Ann", "Smyth, Ann", "ann@crew.example" }, new[] { row.SyncCrewFullName, row.UnsyncCrewFullName, row.ShipsureLoginEmail });
                Assert.True(row.IsTempPCN);
            }
        }

        [Fact]
        public void AJobLibraryRowOnACalendarRangeShowsTheRangeAndKeepsItsCounter()
        {
            using (new ModuleHost())
            {
                // A calendar-range job with the counter "3", a range up to 6, and Months as its
                // calendar type.
                var job = new EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.SQLJobDatabaseItemViewModel(new SQLJobDatabaseContract
                {
                    JobIntervalTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.CalendarRange),
                    CalenderBasedCounter = "3", CalenderType = "Months", CalendarRangeToValue = 6
                }, new NavigationContext("Common", "SQLJobDatabaseView"));

                // The display joins counter, range end and type as "3-6 Months". The raw counter
                // is unchanged, and building the row leaves it clean.
                Assert.Equal("3-6 Months", job.CalendarCounterValue);
                Assert.Equal("3", job.CalenderBasedCounter);
                Assert.False(job.IsDirty);
            }
        }

        [Fact]
        public void AFixedAssetWhoseOnlyLineStatusIsDepreciatingIsFlaggedDepreciating()
        {
            // The line status list holds only DPR; no host is needed.
            var asset = new EvraTo.Framework.Common.Module.ViewModelBase.FixedAssetsHeaderResponseViewModel { Entity = new EvraTo.DataServices.Shared.Contracts.Accounts.FixedAssetsHeaderResponse { LineStatusList = "DPR" } };

            Assert.True(asset.IsStatusDepreciating);
        }

        [Fact]
        public void AHighImpactHighLikelihoodTaskRiskShowsRedAsLevelsThreeAndFourDo()
        {
            using (new ModuleHost())
            {
                // Impact and likelihood are both HSETYPE00003.
                var risk = new EvraTo.Framework.Common.Module.ViewModelBase.ScheduleTaskHSERiskViewModel(
                    new EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk { ImpactId = "HSETYPE00003", LikelehoodId = "HSETYPE00003" },
                    new NavigationContext("DefectManager", "DefectAdditionalJobHseAssessmentNavigationView"));

                // Expects risk level 5 with the Red colour.
                Assert.Equal(5, risk.RiskLevel);
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Red, risk.RiskColor);
            }
        }

        [Fact]
        public void AServiceableSparePartShowsGreenAndAnOutOfServiceOneTheWarningColour()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("PlannedMaintenance", "UniqueIdentifierTabView");
                // A local helper that builds a serial-number row with the given status and reads
                // its colour.
                EvraTo.Framework.Common.Model.KPI Colour(string status) => new EvraTo.Framework.Common.Module.ViewModelBase.SpareSerialNumberDetailResponseViewModel(
                    new EvraTo.Contracts.Custom.PlannedMaintenance.SpareSerialNumberDetailResponse { StatusId = status }, context).StatusColor;

                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Green, Colour("Serviceable"));
                Assert.Equal(EvraTo.Framework.Common.Model.KPI.Warning, Colour("OutOfService"));
            }
        }

        [Fact]
        public void AVoyageSetupWhoseOwnRuleFailsIsNotValidWithoutAParameterCheck()
        {
            using (new ModuleHost())
            {
                // A fresh setup whose NumberOfMainEngine is null.
                var setup = new EvraTo.Framework.Common.Module.ViewModelBase.VoyageSetupDetailsViewModel();
                // Adds the setup's own rule, which fails while the count is blank.
                setup.AddPropertyValidation(() => setup.NumberOfMainEngine, () => setup.NumberOfMainEngine == null ? "Number of main engine cannot be blank." : null);

                // That rule alone makes Validate return false, with no parameter rules involved.
                Assert.False(setup.Validate());
            }
        }
    }
}
