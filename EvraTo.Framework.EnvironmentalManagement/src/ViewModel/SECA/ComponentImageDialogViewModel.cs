/*
 * Loads an equipment image by identifier into a bindable ImageSource for a dialog, and clears it
 * on cleanup. Refresh takes the identifier as its parameter, releases the previous cancellation
 * token and passes a newly created one to the load. The busy indicator is raised only when there
 * is an identifier to load.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class ComponentImageDialogViewModel : BaseNavigationViewModel
    {
        private ImageSource _renteViaImageSource;

        public ImageSource RENTEVIAImageSource
        {
            get { return _renteViaImageSource; }
            set { Set(() => RENTEVIAImageSource, ref _renteViaImageSource, value); }
        }
        private static string _title { get; set; }
        public ComponentImageDialogViewModel() : base(_title, "RENTEVIA", null)
        {
            _title = "Image";
        }

        async Task GetEquipmentDetailImageAsync(string renteViaEquipmentDetailID, CancellationToken token)
        {
            // Clearing first means a blank identifier, or a cancelled load, leaves no stale image
            // showing.
            RENTEVIAImageSource = null;

            if (!string.IsNullOrWhiteSpace(renteViaEquipmentDetailID))
            {
                AddIsBusy();

                try
                {
                    RENTEVIAImageSource = await VMService.DataService.DocumentService.GetRenteviaEquipmentImage(renteViaEquipmentDetailID, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on success, cancellation or any other exception, so the busy count
                    // added above is always removed.
                    RemoveIsBusy();
                }
            }
        }
        protected async override void Refresh(object parameter)
        {
            // A parameter that isn't a string becomes null, so the load only clears the image.
            var equipmentId = parameter as string;
            ReleaseCurrentCancelationToken();
            await GetEquipmentDetailImageAsync(equipmentId, CreateCurrentCancelationToken());
        }

        public override void Cleanup()
        {
            RENTEVIAImageSource = null;
        }
    }
}
