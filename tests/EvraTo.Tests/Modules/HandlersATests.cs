using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Documents;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// First-commit handlers of 001's view models run by the properties they belong to: a file listed for the cloud
    /// upload, and a counter reading.
    /// </summary>
    public class HandlersATests
    {
        [Fact]
        public void AFileListedForTheCloudUploadGetsItsTitleAndType()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterView<object, DocumentUploadNavigationViewModel>("Common", "UploadCloudDocuments");
                // A file that is no picture: a picture's thumbnail is a WPF bitmap, which Mono can't load.
                var file = Path.Combine(Path.GetTempPath(), "Bunker survey.csv");
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().Common.UploadCloudDocuments(new NavigationContext("Common", "CommonDocumentsView"), new List<string> { file }, "M1", DocumentCategory.VesselInspection, null);
                var upload = (DocumentUploadNavigationViewModel)views.CreateViewModel("Common", "UploadCloudDocuments", new NavigationContext("Common", "UploadCloudDocuments"), host.Dialogs.ShownParameters.Single());

                var document = upload.Documents.Single();
                document.Description = "March bunkering";

                Assert.Equal("Bunker survey", document.ShortFileName);
                Assert.Equal(DocumentFileType.Csv, document.DocumentFileType);
                Assert.True(document.Validate());
            }
        }

        [Fact]
        public async Task ACounterReadingSavesTheLastTotalPlusTheHoursEntered()
        {
            using (var host = new ModuleHost())
            {
                // 047's counter edit screen holds a WPF type, so its reading is built here as the screen builds it from
                // the counter it loads (GetComponentCounterDetailById).
                var context = new NavigationContext("PlannedMaintenance", "ComponentCounterEditView");
                var reading = new ComponentCounterReadingViewModel(new ComponentCounterReading { PprId = "R1", HistoryDate = new DateTime(2024, 3, 1), TotalRunningHours = 1200, TotalMeterReading = 5000 }, context)
                {
                    IntervalType = "Running Hours",
                    IntervalTypeId = "M"
                };
                reading.LastCounterReading = new SearchCounterHistoryResponseViewModel(new SearchCounterHistoryResponse { HistoryDate = new DateTime(2024, 2, 1), TotalRunningHours = 1200, MeterTotalReading = 5000 }, context);

                reading.RunningHours = 35;
                await reading.Save();

                Assert.Equal(1235, (int)JObject.Parse(host.BodyOf("SaveComponentCounterReading"))["TotalRunningHours"]);
            }
        }
    }
}
