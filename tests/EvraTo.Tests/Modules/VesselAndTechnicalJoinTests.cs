/*
 * Tests three joins between module view models, each inside a ModuleHost whose Requests the tests
 * read back to see the service calls made. Its static Until awaits a condition. The engine log
 * book test runs synchronously and makes a round trip: a saved propeller answer is put into the
 * setup collection, read off the motor engine, then written back into the same row. The
 * attachments test counts document fetches as upload tokens arrive on the shared MvvmLight
 * messenger. The weekly minutes test listens on that messenger for the week the side list
 * announces. The two asynchronous tests clean up or unregister what they hooked onto the messenger
 * before the host is disposed.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;
using EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes;
using Xunit;
using EngineLogBookVesselSetupResponse = EvraTo.Framework.Common.Model.EngineLogBook.EngineLogBookVesselSetupResponse;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Vessel and technical parts' own joins: 004's propeller type saved and read back, 019's
    /// uploads reaching the attachments that reload on them, 026's saved week.
    /// </summary>
    public class VesselAndTechnicalJoinTests
    {
        /// <summary>
        /// Counts the requests made to one service method. The query string is cut off at the first
        /// '?', and the path must end in '/' plus the name. So
        /// '.../GetWorkOrderDocumentsByHdwId?id=1' counts, while a longer name that merely ends the
        /// same way, say 'XGetWorkOrderDocumentsByHdwId', does not.
        /// </summary>
        private static int Calls(ModuleHost host, string method) => host.Requests.ToArray().Count(r => r.PathAndQuery.Split('?')[0].EndsWith("/" + method));

        [Fact]
        public void TheEngineLogBookSavesAndReadsBackThePropellerTypeTheListOffers()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("EngineLogBook", "SetupEngineLogBookView");
                // The setup data view model is built for vessel V1 over an empty collection, which
                // is replaced below once the engine is in place.
                var data = new SetupEngineLogBookDataViewModel(new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(context), "V1", null, null, context);
                var engine = new MotorEngineViewModel(context, () => { }, () => { }, () => { }, () => { }, () => { });
                // The motor engine and its propulsion type are set before EntityCollection. The
                // assert that follows then shows that assigning the collection alone carried the
                // saved answer onto the engine.
                data.SelectedPropulsionViewModel = engine;
                data.PropulsionType = EngineType.MotorTankers;
                data.EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(context)
                {
                    new EngineLogBookVesselSetupViewModel(new EngineLogBookVesselSetupResponse { EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerType), SetupAnswer = "F" }, context)
                };

                // Reading: the saved answer 'F' is expected to surface on the engine as the fixed
                // pitch propeller.
                Assert.Equal(PropellerType.FixedPitchPropeller, engine.SelectedPropellerType);
                // Writing: SetMainEngineOtherDetails is expected to put the engine's propeller
                // type back into the same setup row as 'F', closing the round trip.
                data.SetMainEngineOtherDetails();
                Assert.Equal("F", data.EntityCollection.Single(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerType)).SetupAnswer);
            }
        }

        [Fact]
        public async Task AnUploadAnnouncedByTheDefectOrReportScreensReloadsTheWorkOrdersAttachments()
        {
            using (var host = new ModuleHost())
            {
                var attachments = new HotelWorkOrderAttachmentsSubTabViewModel(new NavigationContext("HotelDefectManager", "HotelWorkOrderDetailsView"), "WO1", "J1", "V1");
                // The view model fetches the work order's documents when it is constructed.
                // Waiting for that first fetch sets a baseline of one before any token is sent.
                await ModuleHost.Until(() => Calls(host, "GetWorkOrderDocumentsByHdwId") == 1);

                // Both upload tokens are sent with a null payload. Each is expected to add one
                // reload, for three fetches in all.
                Messenger.Default.Send<string>(null, "HdmAttachmentUploaded");
                Messenger.Default.Send<string>(null, "HdmReportAttachmentUploaded");
                await ModuleHost.Until(() => Calls(host, "GetWorkOrderDocumentsByHdwId") == 3);

                Assert.Equal(3, Calls(host, "GetWorkOrderDocumentsByHdwId"));
                attachments.Cleanup();
            }
        }

        [Fact]
        public async Task AChosenWeekShowsTheMinutesSavedForIt()
        {
            using (var host = new ModuleHost())
            {
                // The canned weekly minutes, with WmnId W5, are what the side list is expected to
                // load and announce for vessel V1.
                host.Answer("GetVesselWeeklyMinutes", "{\"WmnId\":\"W5\",\"VesId\":\"V1\",\"Operational\":\"Engines fine\"}");
                var recipient = new object();
                WeeklyMinutesDetails announced = null;
                // Messenger.Default is shared by the whole process, so the handler is registered
                // under a recipient object of its own. That recipient is unregistered at the end
                // so sends from later tests do not reach it.
                Messenger.Default.Register<WeeklyMinutesDetails>(recipient, "SelectedWeeklyMinutesDate", week => announced = week);
                var side = new WeeklyMinutesSideListViewModel(new NavigationContext("Weekly Minutes or Handover Notes", "WeeklyMinutesStartView"));

                // Setting VesselId is the only trigger here. The wait ends when the side list
                // announces the selected week on the token listened to above.
                side.VesselId = "V1";
                await ModuleHost.Until(() => announced != null);

                Assert.Equal("W5", announced.WmnId);
                Assert.Equal("Engines fine", side.SelectedItem.Operational);
                // The vessel id must travel in the query string of the single weekly minutes
                // request.
                Assert.Contains("vesselId=V1", host.Requests.Single(r => r.PathAndQuery.Contains("GetVesselWeeklyMinutes")).PathAndQuery);
                Messenger.Default.Unregister(recipient);
            }
        }
    }
}
