/*
 * Exercises lookups and dialogs that one screen opens for another, the ways chosen values travel
 * back to the opener, and several lookup controls and row view models on their own. Most dialog
 * tests share one pattern. They register the Common module and the dialog view model with
 * IModuleService and trigger the opener's command. They check the view name the host's dialog
 * service recorded, then build the dialog view model by hand from the recorded parameter. Finally
 * they drive it and assert on the opener's callback or SelectedItem. Service replies are canned
 * per operation name on ModuleHost, and its recorded request bodies and query strings are parsed
 * to check what was sent.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using Xunit;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.Module.ViewModel.Forms;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001: the lookups and dialogs other screens open with a parameter and a way back (the vessel
    /// lookup, the job description editor, the oil grade lookup), a customer row's vessel lookup, an imported job's
    /// intervals, the airport and auxiliary lookups.
    /// </summary>
    public class CommonLookupTests
    {
        [Fact]
        public async Task TheVesselLookupHandsTheChosenVesselToTheScreenThatOpenedIt()
        {
            using (var host = new ModuleHost())
            {
                // Two vessels are returned so that choosing the second one shows the selection
                // itself, not simply the first row, is handed back.
                host.Answer("GetVesselLookupSearch", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\"},{\"VesselId\":\"V2\",\"VesselName\":\"Aurora Star\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                // The view has to be registered, or CreateViewModel below could not build the
                // lookup by its module and view names.
                views.RegisterView<object, CommonVesselLookupViewModel>("Common", "CommonVesselLookupView");
                var context = new NavigationContext("PlannedMaintenance", "WorkBasketView");
                BaseScrollItem<VesselLookupWrapper> chosen = null;
                // The callback stores what the lookup hands back, so it can be compared with the
                // picker's own SelectedItem.
                var picker = new CommonVesselLookupControlViewModel(context, vessel => chosen = vessel, true);
                picker.SearchCommand.Execute(null);

                Assert.Equal("Common/CommonVesselLookupView", host.Dialogs.Shown.Single());
                // The dialog service only records the request; the test builds the lookup itself
                // from the first recorded parameter, which carries the opener's way back.
                var lookup = (CommonVesselLookupViewModel)views.CreateViewModel("Common", "CommonVesselLookupView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => lookup.IsDataLoaded);
                lookup.VesselName = "Aurora";
                lookup.SearchCommand.Execute(null);
                await ModuleHost.Until(() => lookup.VesselList.Count == 2);
                lookup.VesselList.SelectedItem = lookup.VesselList[1];
                lookup.SelectCommand.Execute(null);

                // The search body has to carry IsVesselsCurrentlyInManagement as true.
                Assert.True((bool)JObject.Parse(host.BodyOf("GetVesselLookupSearch"))["IsVesselsCurrentlyInManagement"]);
                Assert.Equal("V2", chosen.Entity.VesselId);
                Assert.Same(chosen, picker.SelectedItem);
            }
        }

        [Fact]
        public async Task TheCharterLookupsAdvancedSearchHandsTheChosenCharterBack()
        {
            using (var host = new ModuleHost())
            {
                // A paged reply: the Result list plus the page and record counts.
                host.Answer("GetCharterDetailLookupPaged", "{\"Result\":[{\"CharterId\":\"C1\",\"CharterNumber\":\"3096/VC/1\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":20,\"PageNumber\":1}");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, CharterAdvancedLookupViewModel>("Common", "CharterAdvancedLookupView");
                var context = new NavigationContext("PortPlanning", "PortCallView");
                var lookup = new CharterLookupViewModel(context, null, "V1", null, true);
                // Searching by text here opens the advanced search dialog, as the single shown
                // view name confirms.
                lookup.SearchBySearchText("3096");
                Assert.Equal("Common/CharterAdvancedLookupView", host.Dialogs.Shown.Single());
                var search = (CharterAdvancedLookupViewModel)views.CreateViewModel("Common", "CharterAdvancedLookupView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => search.IsDataLoaded);
                search.SearchChartNumber = "3096";
                search.SearchCommand.Execute(null);
                await ModuleHost.Until(() => search.CharterList.Count == 1);
                // SelectToken with ".." finds the property at any depth, so the checks don't
                // depend on how the request nests its filter.
                var request = JObject.Parse(host.BodyOf("GetCharterDetailLookupPaged"));
                Assert.Equal("V1", (string)request.SelectToken("..VesselId"));
                Assert.True((bool)request.SelectToken("..IsAdvancePortPlanning"));
                search.CharterList.SelectedItem = search.CharterList[0];
                search.SaveCommand.Execute(null);
                // The selected item wraps a wrapper, hence Entity.Entity to reach the charter.
                Assert.Equal("C1", lookup.SelectedItem.Entity.Entity.CharterId);
                lookup.Cleanup();
            }
        }

        [Fact]
        public async Task TheOcrSettingsOpenTheAssignedEmailsOfTheirCompany()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOCRAssignedEmailAddressByCompanyId", "[{\"Email\":\"ap@alpha.example\",\"CompanyId\":\"C1\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, AddEditAssignedEmailDialogViewModel>("Common", "AddEditAssignedEmailDialogView");
                var context = new NavigationContext("Common", "CompanyMaintainerView");
                var refreshed = false;
                // The navigation takes the company id and a refresh action; RefreshAfterSave below
                // must invoke that action.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().AccountMaintenance.NavigateAddEditAssignedEmailDialogView(context, "C1", new System.Action(() => refreshed = true));
                Assert.Equal("Common/AddEditAssignedEmailDialogView", host.Dialogs.Shown.Single());
                var dialog = (AddEditAssignedEmailDialogViewModel)views.CreateViewModel("Common", "AddEditAssignedEmailDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.AssignedEmails != null && dialog.AssignedEmails.Count == 1);
                // The company id travels in the query string, not in a body; Last takes the most
                // recent such request.
                Assert.EndsWith("companyId=C1", host.Requests.Last(r => r.PathAndQuery.Contains("GetOCRAssignedEmailAddressByCompanyId")).PathAndQuery);
                dialog.RefreshAfterSave();
                Assert.True(refreshed);
            }
        }

        [Fact]
        public async Task AnEditedJobDescriptionCanBeSavedBackToTheJobThatOpenedIt()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, CommonUpdateJobDescriptionDialogViewModel>("Common", "CommonUpdateJobDescriptionDialogView");
                var context = new NavigationContext("PlannedMaintenance", "ImportJobsView");
                // The job starts with the description the dialog should open with.
                var job = new ImportJobDetailViewModel(new ImportJobDetail(), context) { GuidelineDescription = "Clean the filters" };
                job.UpdateJobDescriptionCommand.Execute(null);

                Assert.Equal("Common/CommonUpdateJobDescriptionDialogView", host.Dialogs.Shown.Single());
                var dialog = (CommonUpdateJobDescriptionDialogViewModel)views.CreateViewModel("Common", "CommonUpdateJobDescriptionDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);
                Assert.Equal("Clean the filters", dialog.UpdatedJobDescription);
                // Save stays disabled while the text is unchanged.
                Assert.False(dialog.SaveCommand.CanExecute(null));

                var saveChanged = false;
                // The handler is attached after the load, so only the edit below can set the flag.
                dialog.SaveCommand.CanExecuteChanged += (sender, e) => saveChanged = true;
                dialog.UpdatedJobDescription = "Clean the filters and strainers";
                // The edit must raise CanExecuteChanged, or a bound save button would stay
                // disabled.
                Assert.True(saveChanged);
                Assert.True(dialog.SaveCommand.CanExecute(null));
                dialog.SaveCommand.Execute(null);

                Assert.Equal("Clean the filters and strainers", job.GuidelineDescription);
                job.Cleanup();
            }
        }
    

        [Fact]
        public async Task PickingAVesselOfAnotherCompanyDropsTheAccountOfTheFormerChart()
        {
            using (new ModuleHost())
            {
                // A customer row that starts on company C1 with account A1 from that company's
                // chart.
                var row = new AssignedCustomersDetailsViewModel(new AssignedCustomersDetails { CoyId = "C1", CoyCompanyDescription = "First", AccountId = "A1", AccountDescription = "Repairs" }, new NavigationContext("Common", "CompanyMaintainerView"), true);
                // The row is marked initialised before the vessel change, as a loaded row would
                // be.
                row.SetIsInitialised(true);

                // The chosen vessel belongs to accounting company C2, not C1.
                row.VesselLookup_SelectedItemChanged(new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V2", VesselName = "Second", AccountingCompanyId = "C2" })));
                // The account lookup showing marks the point where the change has been handled.
                await ModuleHost.Until(() => row.IsAccountCodeLookUpVisible);

                Assert.Equal("C2", row.CoyId);
                // The account and its description are cleared because they came from C1's chart.
                Assert.Null(row.AccountId);
                Assert.Null(row.AccountDescription);
            }
        }

        [Fact]
        public void AnImportedJobsWeekRangeIsSavedInWeeks()
        {
            using (new ModuleHost())
            {
                // Interval details built for the calendar range interval type.
                var intervals = new EvraTo.Framework.Common.Module.ViewModel.Data.ImportJobIntervalDetails(new NavigationContext("PlannedMaintenance", "ImportJobsView"),
                    EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.CalendarRange));
                // A range from 4 to 8 with the unit "W"; the other four values are null.
                intervals.SetIntervals(4, 8, null, null, null, null, "W");

                // Single asserts that the range produces exactly one interval value.
                var calendar = intervals.GetIntervalValues().Single();

                // The unit maps to the Week key and the numbers stay 4 and 8, so nothing is
                // converted into days.
                Assert.Equal(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CalendarIntervalTypes.Week), calendar.PjiId);
                Assert.Equal(4, calendar.IntervalValue);
                Assert.Equal(8, calendar.ToIntervalValue);
            }
        }

        [Fact]
        public async Task ABankSearchThatIsNotPreloadedAsksForTheGivenPaymentTypeAndListsWhatCameBack()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetBankDetailByCoyIdAndPayType", "[{\"ChartDetailAccountNo\":\"1210080\",\"AccountDesc\":\"City Bank - London (USD)\"}]");
                // The lookup is built for company C1 and the cheque payment type, without a
                // preloaded list.
                var lookup = new BankLookupControlViewModel(new NavigationContext("Ledger", "SalesLedgerView"), null, "C1", EvraTo.DataServices.Shared.Enumerations.Accounts.InvoicePaymentTypeEnum.Cheque);
                lookup.CurrentTextSearch = "City";
                // RefreshAsync runs the search with the current text.
                await lookup.RefreshAsync();

                Assert.Equal("1210080", lookup.Single().Entity.ChartDetailAccountNo);
                // The search text goes out as SearchAccountCode, and the payment type as its
                // integer value.
                var request = JObject.Parse(host.BodyOf("GetBankDetailByCoyIdAndPayType"));
                Assert.Equal("C1", (string)request["AccountingCompanyId"]);
                Assert.Equal((int)EvraTo.DataServices.Shared.Enumerations.Accounts.InvoicePaymentTypeEnum.Cheque, (int)request["PaymentType"]);
                Assert.Equal("City", (string)request["SearchAccountCode"]);
                lookup.Cleanup();
            }
        }

        [Fact]
        public async Task TheCrewLookupOpensWithoutASearchFilter()
        {
            using (new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, CrewLookupViewModel>("Common", "CrewLookupView");
                var lookup = (CrewLookupViewModel)views.CreateViewModel("Common", "CrewLookupView", new NavigationContext("Crew", "CrewListView"), null);
                await ModuleHost.Until(() => lookup.IsDataLoaded);

                Assert.True(lookup.IsDataLoaded);
                // Nothing is searched on opening, so the crew list stays null after the load.
                Assert.Null(lookup.CrewList);
                lookup.Cleanup();
            }
        }

        [Fact]
        public async Task TheUserVesselLookupOpenedWithoutAParameterSearchesByTheImoNumberAlone()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetUserVesselsLookup", "{\"Result\":[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":50,\"PageNumber\":1}");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, CrewUserVesselLookupViewModel>("Common", "CrewUserVesselLookupView");
                var lookup = (CrewUserVesselLookupViewModel)views.CreateViewModel("Common", "CrewUserVesselLookupView", new NavigationContext("Crew", "CrewListView"), null);
                await ModuleHost.Until(() => lookup.IsDataLoaded);
                // The IMO number is typed with spaces around it, and the request must carry it
                // trimmed.
                lookup.SearchTextImoNumber = " 9321483 ";
                lookup.SearchCommand.Execute(null);
                await ModuleHost.Until(() => lookup.VesselList.Count == 1);

                var request = JObject.Parse(host.BodyOf("GetUserVesselsLookup"));
                Assert.Equal("9321483", (string)request.SelectToken("..VesselIMONumber"));
                // The empty vessel name is sent as an empty string, not left out or null.
                Assert.Equal(string.Empty, (string)request.SelectToken("..VesName"));
                Assert.Single(lookup.VesselList);
                lookup.Cleanup();
            }
        }

        [Fact]
        public void AColumnAddedToTheGridContentEditorAfterADeleteKeepsTheRowsOfTheOtherColumns()
        {
            using (new ModuleHost())
            {
                // A saved grid of three columns with one row each, as a form template column hands it to the editor.
                var contents = new SpecialisedObservableCollection<FormTemplateControlsContent>();
                // Each column entry has a row entry with the same ItemIndex and RowIndex 0; that
                // shared index ties a row to its column.
                for (var i = 0; i < 3; i++)
                {
                    contents.Add(new FormTemplateControlsContent { Label = "Col" + i, Name = "Col" + i, ItemIndex = i });
                    contents.Add(new FormTemplateControlsContent { Label = "Row" + i, Name = "Row" + i, ItemIndex = i, RowIndex = 0 });
                }
                SpecialisedObservableCollection<FormTemplateControlsContent> saved = null;
                // The callback receives the edited contents when save runs.
                var editor = new EditFormTemplateGridViewControlViewModel(new EditFormTemplateControlViewModelParameters(result => saved = result, contents), null);
                editor.HookContext(new NavigationContext("Common", "EditFormTemplateGridViewControlView"));

                // Deletes the middle column, Col1.
                editor.DeleteCommand.Execute(editor.GridColumns[1]);
                editor.NewColumn = "Extra";
                editor.AddCommand.Execute(null);
                // Adding and then removing Extra after the delete must leave the rows of Col0 and
                // Col2 in place.
                editor.DeleteCommand.Execute(editor.GridColumns.Single(c => c.Name == "Extra"));
                editor.GridColumn = editor.GridColumns.Single(c => c.Name == "Col2");

                // Selecting Col2 must show only its own row, Row2.
                Assert.Equal(new[] { "Row2" }, editor.ColumnRows.Select(r => r.Label));
                editor.SaveCommand.Execute(null);
                // The saved contents list the remaining columns first and then their rows; Col1
                // and Row1 are gone.
                Assert.Equal(new[] { "Col0", "Col2", "Row0", "Row2" }, saved.Select(c => c.Label));
            }
        }

        [Fact]
        public async Task AFormAllocationWhoseSaveFailsForOneFormIsNotReportedAsAllocated()
        {
            using (var host = new ModuleHost())
            {
                // The first form is allocated, the second is refused by the service.
                host.Answer("SaveFormVesselAllocation", body => (string)JObject.Parse(body)["FormId"] == "F1"
                    ? "{\"Result\":{\"FormVesselAllocationId\":\"A1\"},\"RecordsAffected\":1}"
                    : "{\"RecordsAffected\":0}");
                var closed = false;
                // The allocation targets vessel V1, and its completion callback does nothing.
                var allocation = new SelectFormVesselAllocationViewModel(new EditFormAllocationViewModelParameters(() => { }, "V1"), null);
                allocation.HookContext(new NavigationContext("Common", "SelectFormAllocationView"));
                allocation.Closed += (sender, e) => closed = true;
                allocation.SelectedVessel = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" });
                // Two forms means one save request each.
                allocation.AllocatedForms = new SpecialisedObservableCollection<FormLight> { new FormLight { FormId = "F1" }, new FormLight { FormId = "F2" } };

                allocation.SaveCommand.Execute(null);
                // The alert appears once the saves are done.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Both forms are still sent after F2's reply reports no records affected.
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.EndsWith("/SaveFormVesselAllocation")));
                Assert.Equal("Error: Failed to allocate all forms to the selected vessel.", host.Dialogs.Alerts.Single());
                // The dialog must stay open when not every form was allocated.
                Assert.False(closed);
            }
        }

        [Fact]
        public async Task AnAirportLookupSearchedFromMemoryListsOnlyTheAirportsOfItsCountry()
        {
            using (var host = new ModuleHost())
            {
                // Every airport is loaded once into memory; the lookup is limited to one country.
                host.Answer("SearchAirportsPaged", "{\"Result\":[{\"AirportCode\":\"LHR\",\"AirportName\":\"London Heathrow\",\"CountryId\":\"GB\"},{\"AirportCode\":\"LAX\",\"AirportName\":\"Los Angeles\",\"CountryId\":\"US\"}],\"TotalPages\":1,\"TotalRecords\":2,\"PageSize\":3500,\"PageNumber\":1}");
                // The cache is static, so it is cleared before and after, which keeps other tests
                // from seeing these airports.
                AirportLookupControlViewModel.CleanupPersitentCache();
                var lookup = new AirportLookupControlViewModel(new NavigationContext("Crew", "CrewAirportView"), null, null) { UsePersistantCacheMode = true, CountryId = "GB" };
                // "L" matches both London and Los Angeles, so only the country limit can leave LAX
                // out.
                lookup.CurrentTextSearch = "L";
                await lookup.RefreshAsync();

                Assert.Equal(new[] { "LHR" }, lookup.Select(a => a.AirportCode));
                lookup.Cleanup();
                AirportLookupControlViewModel.CleanupPersitentCache();
            }
        }

        [Fact]
        public void AnAuxiliaryLookupOpenedWithACodeTellsItsOwnerTheCodeUnderItsOwnAuxType()
        {
            using (new ModuleHost())
            {
                // Nullable, so a callback that never ran shows as null.
                Auxiliary? told = null;
                AuxiliaryListLookupWrapper toldCode = null;
                var code = new AuxiliaryListLookupWrapper(new AuxiliaryResponse { Identifier = "R1", Description = "Master" }, Auxiliary.Rank);
                // The callback is reached from the constructor with the initial code; no command
                // is executed.
                var lookup = new AuxiliaryListLookupControlViewModel(new NavigationContext("Ledger", "LedgerView"), code, Auxiliary.Rank, "C1", (aux, item) => { told = aux; toldCode = item; });

                Assert.Equal(Auxiliary.Rank, told);
                // The very wrapper passed in is handed on, not a copy.
                Assert.Same(code, toldCode);
                lookup.Cleanup();
            }
        }

        [Fact]
        public void AnOilGradePickedInTheLookupGoesOnlyToTheScreenThatOpenedIt()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, OilGradeTypeLookupViewModel>("Common", "OilGradeTypeLookupView");
                var lubeOilJob = new NavigationContext("PlannedMaintenance", "LubeOilJobView");
                var fuelOilJob = new NavigationContext("PlannedMaintenance", "FuelOilJobView");
                var opener = new OilGradeTypeLookupControlViewModel(lubeOilJob, new List<OillGradeTypeSpecification>());
                // A second control in another screen's context, to show the selection does not
                // reach it.
                var other = new OilGradeTypeLookupControlViewModel(fuelOilJob, new List<OillGradeTypeSpecification>());
                opener.SearchCommand.Execute(null);

                // The dialog opens in a context of the screen that asked for it, as the dialog service makes it.
                Assert.Equal("Common/OilGradeTypeLookupView", host.Dialogs.Shown.Single());
                // The dialog is built in a child context of the lube oil job, the screen that
                // opened it.
                var dialog = (OilGradeTypeLookupViewModel)views.CreateViewModel("Common", "OilGradeTypeLookupView", lubeOilJob.CreateChildContext("Common", "OilGradeTypeLookupView"), host.Dialogs.ShownParameters[0]);
                // The preview list is set up by hand with the search text "SAE", and an item is
                // selected in it.
                dialog.OilGradeTypeList = new OilGradeTypeLookupPreviewViewModel(dialog.NavigationContext, "SAE");
                dialog.OilGradeTypeList.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Identifier = "G1", Description = "SAE 40" });
                dialog.SelectCommand.Execute(null);

                Assert.Equal("G1", opener.SelectedItem.Entity.Identifier);
                // The control of the other screen keeps no selection.
                Assert.Null(other.SelectedItem);
                opener.Cleanup();
                other.Cleanup();
            }
        }
    }
}
