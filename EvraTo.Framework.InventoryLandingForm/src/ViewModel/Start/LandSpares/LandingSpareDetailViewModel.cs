using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares
{
    /// <summary>
    /// LandingSpareDetailViewModel : represents landing spare detail view model.
    /// </summary>
    public class LandingSpareDetailViewModel : LandingFormItemDetailViewModel
    {
        private bool _isLandedQtyReadOnly = true;
        private bool _isLocationAvailable;

        #region Declaration

        /// <summary>
        /// Gets IsLandedQtyReadOnly.
        /// </summary>
        public bool IsLandedQtyReadOnly => _isLandedQtyReadOnly;

        /// <summary>
        /// Gets IsLocationAvailable.
        /// </summary>
        public bool IsLocationAvailable => _isLocationAvailable;

        #endregion

        /// <summary>
        /// Initialises a new instance of <see cref="LandingSpareDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">instance of LandingFormItemDetail</param>
        /// <param name="navigationContext">instance of navigation context</param>
        /// <param name="isStartDirty">states whether validation should begin from start or not</param>
        public LandingSpareDetailViewModel(LandingFormItemDetail entity, INavigationContext navigationContext, bool isStartDirty) : base(entity, navigationContext, isStartDirty)
        {
        }

        /// <summary>
        /// Initialises a new instance of <see cref="LandingSpareDetailViewModel"/> class.
        /// </summary>
        public LandingSpareDetailViewModel()
        {
        }

        /// <summary>
        /// On Item initialised
        /// </summary>
        protected override void OnItemInitialised()
        {
            // A location is available only when the item has a non-blank PilId; this is checked
            // once when the item is initialised.
            _isLocationAvailable = !string.IsNullOrWhiteSpace(PilId);

            RaisePropertyChanged(() => IsLocationAvailable);
        }

        /// <summary>
        /// Raises when IsSelectedChanges is called.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // Without a serial number the user types the quantity. With a serial number the
                // item is one unit, so the quantity is fixed at 1 and stays read-only.
                if (string.IsNullOrWhiteSpace(SerialNumber))
                {
                    _isLandedQtyReadOnly = false;
                }
                else
                {
                    LandingQuantity = 1;
                }
            }
            else
            {
                // Deselecting clears the quantity, reason and package, so a row that is not picked
                // carries no landing data.
                _isLandedQtyReadOnly = true;
                LandingQuantity = null;
                SelectedLandingReason = null;
                PackageNumber = null;
            }

            RaisePropertyChanged(() => IsLandedQtyReadOnly);

            // The base handler runs after the quantity and read-only state are settled.
            base.OnIsSelectedChanged();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
