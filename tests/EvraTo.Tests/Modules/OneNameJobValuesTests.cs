/*
 * Two tests drive screens through their navigation, then check the entity their rules and save
 * read, not the property the user set. The first opens a hotel job for edit, with one work order
 * that has no intervals, and sets a calendar value on its component row. The second loads the
 * shared risk lookups and opens the additional hazard dialog on a hazard with one saved answer
 * row. It adds a second row, edits both, and catches what the dialog sends through the messenger.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Values a screen sets under one name and its rules or save read under another. 019's
    /// component work orders kept no calendar interval; 021's additional hazard rows kept none of the answer,
    /// likelihood and severity picked for them. (047's oil job screen holds a WPF image in its schedule task, so
    /// no test reaches its oil parameter check under Mono.)
    /// </summary>
    public class OneNameJobValuesTests
    {
        [Fact]
        public async Task ACalendarValueEnteredForAHotelJobsComponentReachesItsWorkOrder()
        {
            using (var host = new ModuleHost())
            {
                // The job comes back with one work order whose Intervals list is empty, so any
                // interval found later was made by setting the calendar value.
                host.Answer("GetHotelDefectJobForEdit", "{\"HjbId\":\"J1\",\"WorkOrderDetail\":[{\"WorkOrderId\":\"W1\",\"ComponentId\":\"C1\",\"Intervals\":[]}]}");
                var job = new HdmAddEditJobNavigationViewModel();
                job.HookContext(new NavigationContext("HotelDefectManager", "HdmAddEditJobNavigationView"));
                // JobId J1 is the same id as the canned job above; copy and view mode are both
                // off.
                await job.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedVessel", new UserMenuItem { Identifier = "V1" } }, { "SystemAreaKey", null }, { "ParentId", "P1" },
                    { "JobId", "J1" }, { "CopyJobKey", false }, { "IsInViewMode", false }
                });
                // Single on both the tab and its component list also asserts that exactly one
                // component mapping tab and one component row were built from the one work order.
                var workOrder = job.Items.OfType<HdmComponentMappingTabViewModel>().Single().ComponentList.Single();

                // Setting 6 on the row must create one interval on the shared entity's work order:
                // calendar based, of the month interval type, with value 6.
                workOrder.Calendar = 6;

                // The interval is read from SharedObject.Entity rather than from the row, so the
                // check covers what the screen keeps, not what it shows.
                var interval = job.SharedObject.Entity.WorkOrderDetail.Single().Intervals.Single();
                Assert.True(interval.IsCalenderBased);
                Assert.Equal(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month), interval.PjiId);
                Assert.Equal(6, interval.IntervalValue);
            }
        }

        [Fact]
        public async Task AnAdditionalHazardRowPickedBySelectionPassesItsRulesAndSendsItsIds()
        {
            using (var host = new ModuleHost())
            {
                // The low and medium keys become the RAT_IDs of the two RAT_Type 5 rows, so a risk
                // taken from the lookup can be compared with them.
                var low = EnumsHelper.GetKeyValue(RiskFactorKeyValue.Low);
                var medium = EnumsHelper.GetKeyValue(RiskFactorKeyValue.Medium);
                // Lookup rows by RAT_Type: type 3 carries L1 and L2 with RAT_Risk 1 and 2, type 4
                // carries S1 to S6 with RAT_Risk 1 to 6, and type 5 carries the low and medium
                // keys.
                host.Answer("GetTORVALIXRiskTypeDetails", "[{\"RAT_ID\":\"L1\",\"RAT_Description\":\"Rare\",\"RAT_Type\":3,\"RAT_Risk\":1},"
                    + "{\"RAT_ID\":\"L2\",\"RAT_Description\":\"Likely\",\"RAT_Type\":3,\"RAT_Risk\":2},"
                    + string.Join(string.Empty, Enumerable.Range(1, 6).Select(risk => "{\"RAT_ID\":\"S" + risk + "\",\"RAT_Description\":\"Severity " + risk + "\",\"RAT_Type\":4,\"RAT_Risk\":" + risk + "},"))
                    + "{\"RAT_ID\":\"" + low + "\",\"RAT_Description\":\"Low\",\"RAT_Type\":5,\"RAT_Risk\":1},"
                    + "{\"RAT_ID\":\"" + medium + "\",\"RAT_Description\":\"Medium\",\"RAT_Type\":5,\"RAT_Risk\":2}]");
                // Two YesNo answers, A1 with the value Yes and A2 with No; the saved row uses A1
                // and the added row picks A2.
                host.Answer("GetGenericHazardAnswerTypes", "[{\"RhtType\":\"YesNo\",\"RhtId\":\"A1\",\"RhtValue\":\"Yes\",\"RhtRiskApplicable\":true},"
                    + "{\"RhtType\":\"YesNo\",\"RhtId\":\"A2\",\"RhtValue\":\"No\",\"RhtRiskApplicable\":true}]");
                // Clears and then fetches again the shared lookup data through the view model
                // service, so the dialog reads this test's canned lookup rows.
                TorvalixHazardDetailViewModel.CleanupStaticData();
                await TorvalixHazardDetailViewModel.FetchStaticLookupAsync(ServiceLocator.Current.GetInstance<IViewModelService>(), CancellationToken.None);
                // The hazard's one saved row, R1, answers A1 with likelihood L1 and severity S1,
                // and its risk is set to the low key.
                var hazard = new TorvalixHazardDetail
                {
                    InitialLikelihoodId = "L1", InitialLikelihoodDescription = "Rare", InitialSeverityId = "S1", InitialSeverityDescription = "Severity 1", InitialRiskFactorDescription = "1 - Low",
                    AdditionalHazardAnswerDetails = new List<TorvalixAdditionalHazardAnswerDetail>
                    {
                        new TorvalixAdditionalHazardAnswerDetail { JarId = "R1", RhtId = "A1", RhtValue = "Yes", JarLikelihood = "L1", JarSeverity = "S1", JarRisk = low, JarDefault = true }
                    }
                };
                TorvalixHazardDetail sent = null;
                var receiver = new object();
                // The same string is given as PopupOrigin below; the test expects the dialog's
                // result under that token.
                Messenger.Default.Register<TorvalixHazardDetail>(receiver, "AdditionalHazardOrigin", detail => sent = detail);
                var dialog = new TORVALIXAddEditAdditionalHazardDialogViewModel();
                dialog.HookContext(new NavigationContext("CrewRiskAssessment", "TORVALIXAddEditAdditionalHazardDialogView"));
                await dialog.OnNavigatedTo(new TorvalixNavigationParameter { PopupOrigin = "AdditionalHazardOrigin", SharedObject = hazard });
                var answers = dialog.SharedObject.HazardAnswers;
                var edited = answers.Single();
                // The loaded row starts clean; the later change to its likelihood must still reach
                // the row sent.
                Assert.False(edited.IsDirty);

                // AddCommand on the answers list appends a row and leaves it as SelectedItem,
                // which the test then fills by selection alone.
                answers.AddCommand.Execute(null);
                var added = answers.SelectedItem;
                added.SelectedAnswer = answers.AnswerTypes.Single(answer => answer.RhtId == "A2");
                added.SelectedLikelihood = answers.LikelihoodTypes.First(likelihood => likelihood.RAT_ID == "L1");
                added.SelectedSeverity = answers.SeverityTypes.First(severity => severity.RAT_ID == "S1");
                // Moving the loaded row from L1 to L2 checks that an edit to an existing row is
                // kept, not only new rows.
                edited.SelectedLikelihood = answers.LikelihoodTypes.First(likelihood => likelihood.RAT_ID == "L2");
                dialog.SharedObject.Description = "Slippery deck";
                dialog.AddCommand.Execute(null);
                // Unregistering here keeps the receiver from catching messages sent in later
                // tests.
                Messenger.Default.Unregister(receiver);

                Assert.NotNull(sent);
                var rows = sent.AdditionalHazardAnswerDetails;
                Assert.Equal(new[] { "A1", "A2" }, rows.Select(row => row.RhtId));
                // Rows come back in the order they were loaded and added: A1 edited to L2, then A2
                // with L1.
                Assert.Equal(new[] { "L2", "L1" }, rows.Select(row => row.JarLikelihood));
                Assert.Equal(new[] { "S1", "S1" }, rows.Select(row => row.JarSeverity));
                Assert.Equal(new[] { medium, medium }, rows.Select(row => row.JarRisk));
                // The added row's text comes from the picked answer A2, whose RhtValue is No.
                Assert.Equal("No", rows[1].RhtValue);
            }
        }
    }
}
