namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LandingFormItemDetailViewModel
    {
        private bool _isSelectionEnabled = true;
        private bool _isReturnedToVesselDisabled;

        /// <summary>
        /// Whether the row may be ticked; false for a row already taken into another list.
        /// </summary>
        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            set { Set(() => IsSelectionEnabled, ref _isSelectionEnabled, value); }
        }

        /// <summary>
        /// Whether the return-to-vessel choice is locked, as for items landed for calibration.
        /// </summary>
        public bool IsReturnedToVesselDisabled
        {
            get { return _isReturnedToVesselDisabled; }
            set { Set(() => IsReturnedToVesselDisabled, ref _isReturnedToVesselDisabled, value); }
        }
    }
}
