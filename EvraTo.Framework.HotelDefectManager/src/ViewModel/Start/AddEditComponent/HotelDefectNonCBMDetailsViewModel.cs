using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// Details of a mapped job that is not counter based: holds the job picked in the mapped job
    /// list so the details panel can show it.
    /// </summary>
    public class HotelDefectNonCBMDetailsViewModel : BaseViewModel
    {
        private HDMWorkOrderViewModel _selectedJob;

        /// <summary>
        /// The job whose details are shown.
        /// </summary>
        public HDMWorkOrderViewModel SelectedJob
        {
            get => _selectedJob;
            set => Set(() => SelectedJob, ref _selectedJob, value);
        }

        public HotelDefectNonCBMDetailsViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Design-time constructor.
        /// </summary>
        public HotelDefectNonCBMDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Drops the selected job before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _selectedJob = null;
            base.Cleanup();
        }
    }
}
