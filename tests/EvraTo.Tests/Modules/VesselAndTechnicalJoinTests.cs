using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.WeeklyMinutes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;
using VesselsIntoMangStartViewModel = EvraTo.Framework.VesselsIntoMang.ViewModels.StartViewModel;
using EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing;
using EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes;
using Xunit;
using EngineLogBookVesselSetupResponse = EvraTo.Framework.Common.Model.EngineLogBook.EngineLogBookVesselSetupResponse;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Vessel and technical parts' own joins: 004's propeller type saved and read back, 019's and 033's
    /// announcements reaching the screens that reload on them, 026's saved week, 025's vessel tree and picks.
    /// </summary>
    public class VesselAndTechnicalJoinTests
    {
        [Fact]
        public void TheEngineLogBookSavesAndReadsBackThePropellerTypeTheListOffers()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("EngineLogBook", "SetupEngineLogBookView");
                var data = new SetupEngineLogBookDataViewModel(new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(context), "V1", null, null, context);
                var engine = new MotorEngineViewModel(context, () => { }, () => { }, () => { }, () => { }, () => { });
                data.SelectedPropulsionViewModel = engine;
                data.PropulsionType = EngineType.MotorTankers;
                data.EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(context)
                {
                    new EngineLogBookVesselSetupViewModel(new EngineLogBookVesselSetupResponse { EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropType), SetupAnswer = "F" }, context)
                };

                Assert.Equal(PropellerType.FixedPitchPropeller, engine.SelectedPropellerType);
                data.SetMainEngineOtherDetails();
                Assert.Equal("F", data.EntityCollection.Single(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerType)).SetupAnswer);
            }
        }

        [Fact]
        public async Task UploadsAndMaintainerSavesReloadTheScreensThatShowThem()
        {
            using (var host = new ModuleHost())
            {
                var attachments = new HotelWorkOrderAttachmentsSubTabViewModel(new NavigationContext("HotelDefectManager", "HotelWorkOrderDetailsView"), "WO1", "J1", "V1");
                var rentevia = new RENTEVIASetupVesselMaintainerTabViewModel(new NavigationContext("EnvironmentalManagement", "RENTEVIASetupVesselMaintainerView"), "V1");
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetWorkOrderDocumentsByHdwId")) == 1 && host.Requests.Count(r => r.PathAndQuery.Contains("GetRENTEVIAEquimentDetail")) == 1);

                Messenger.Default.Send<string>(null, "HdmAttachmentUploaded");
                Messenger.Default.Send<string>(null, "HdmReportAttachmentUploaded");
                Messenger.Default.Send(true, "MaintainerDetailsChanged");

                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetWorkOrderDocumentsByHdwId")) == 3 && host.Requests.Count(r => r.PathAndQuery.Contains("GetRENTEVIAEquimentDetail")) == 2);
                Assert.Equal(3, host.Requests.Count(r => r.PathAndQuery.Contains("GetWorkOrderDocumentsByHdwId")));
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetRENTEVIAEquimentDetail")));
                attachments.Cleanup();
                rentevia.Cleanup();
            }
        }

        [Fact]
        public async Task AChosenWeekShowsTheMinutesSavedForIt()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselWeeklyMinutes", "{\"WmnId\":\"W5\",\"VesId\":\"V1\",\"Operational\":\"Engines fine\"}");
                var recipient = new object();
                WeeklyMinutesDetails announced = null;
                Messenger.Default.Register<WeeklyMinutesDetails>(recipient, "SelectedWeeklyMinutesDate", week => announced = week);
                var side = new WeeklyMinutesSideListViewModel(new NavigationContext("Weekly Minutes or Handover Notes", "WeeklyMinutesStartView"));

                side.VesselId = "V1";
                await ModuleHost.Until(() => announced != null);

                Assert.Equal("W5", announced.WmnId);
                Assert.Equal("Engines fine", side.SelectedItem.Operational);
                Assert.Contains("vesselId=V1", host.Requests.Single(r => r.PathAndQuery.Contains("GetVesselWeeklyMinutes")).PathAndQuery);
                Messenger.Default.Unregister(recipient);
            }
        }

        [Fact]
        public async Task TheVesselsIntoManagementTreeShowsItsStatesAndAPickedVesselIsListed()
        {
            using (var host = new ModuleHost())
            {
                ((UserSessionDataService)ServiceLocator.Current.GetInstance<IUserSessionDataService>()).CurrentUser = new User { UserId = "U1" };
                var start = new VesselsIntoMangStartViewModel(null, null);
                start.HookContext(new NavigationContext("VesselsIntoMang", "VesselsIntoMangStartView"));

                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => start.VesselListingSide.VesselFilter.Any(x => x.Entity.UserMenuItemType == UserMenuItemType.EnteringManagementVessel));
                start.Detail.Refresh(new VesselPreviewViewModel(new VesselPreview { Id = "V7", Name = "Aurora" }, start.NavigationContext));
                await ModuleHost.Until(() => host.BodyOf("GetVesselList") != null);

                Assert.Equal(5, start.VesselListingSide.VesselFilter.Count(x => x.Entity.Identifier == null && x.Entity.HasChildren));
                Assert.Contains("\"V7\"", host.BodyOf("GetVesselList"));
                Assert.Equal("Aurora", ((VesselListingDetailViewModel)start.Detail).VesselHeaderName);
            }
        }
    }
}
