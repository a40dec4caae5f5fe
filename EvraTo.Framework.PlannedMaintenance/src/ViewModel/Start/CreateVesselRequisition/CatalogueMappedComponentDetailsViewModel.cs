/*
 * Shows a list of strings describing what a catalogue entry is mapped to, rebuilt on each refresh
 * from an AvailableCatalogResponseViewModel passed as the navigation parameter. Refresh always
 * replaces the collection first, so a parameter of any other type leaves an empty list and the
 * previous title. Cleanup releases the collection before the base cleanup runs.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class CatalogueMappedComponentDetailsViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<string> _mappedDetails;
        public SpecialisedObservableCollection<string> MappedDetails
        {
            get
            {
                return _mappedDetails;
            }
            set
            {
                Set(() => MappedDetails, ref _mappedDetails, value);
            }
        }
        public CatalogueMappedComponentDetailsViewModel()
            : base("Mapped Component", "Mapped Component", null)
        {
        }
        protected override void Refresh(object parameter)
        {
            MappedDetails = new SpecialisedObservableCollection<string>();
            AvailableCatalogResponseViewModel response = (parameter as AvailableCatalogResponseViewModel);
            if (response != null)
            {
                // Component mapping is checked before system areas. For example, with
                // AreComponentMapped false or null and AreSystemAreasMapped true, the title
                // becomes "Mapped System Area". A null flag counts as not mapped because each test
                // compares with true.
                Title = response.AreComponentMapped == true ? "Mapped Component" : (response.AreSystemAreasMapped == true ? "Mapped System Area" : "Mapped Details");
                if (response.AreComponentMapped == true)
                {
                    MappedDetails.AddRange(response.MappedComponents);
                }
                else if (response.AreSystemAreasMapped == true)
                {
                    MappedDetails.AddRange(response.SystemAreas);
                }
                else
                {
                    // With neither flag set, the freshly created list stays empty.
                    MappedDetails.Clear();
                }
            }
        }
        public override void Cleanup()
        {
            if (MappedDetails != null)
            {
                MappedDetails.Cleanup();
                MappedDetails = null;
            }
            base.Cleanup();
        }
    }
}
