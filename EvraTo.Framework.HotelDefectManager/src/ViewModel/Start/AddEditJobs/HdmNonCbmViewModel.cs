using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    /// <summary>
    /// Details of a job mapped to a component that is not counter based: follows the component
    /// selected in the component mapping list.
    /// </summary>
    public class HdmNonCbmViewModel : BaseViewModel
    {
        private HDMWorkOrderViewModel _selectedComponent;

        /// <summary>
        /// The mapped component whose job details are shown.
        /// </summary>
        public HDMWorkOrderViewModel SelectedComponent
        {
            get => _selectedComponent;
            set => Set(() => SelectedComponent, ref _selectedComponent, value);
        }

        public HdmNonCbmViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Drops the selected component before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _selectedComponent = null;
            base.Cleanup();
        }
    }
}
