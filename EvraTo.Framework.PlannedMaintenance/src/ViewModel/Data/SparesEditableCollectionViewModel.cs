/*
 * Holds an editable list of spare-part search results. It has two ways to be built: with a
 * navigation context for real use, or without arguments as a design-time instance filled with
 * three sample parts. RefreshItems loads nothing, so rows come only from what callers add to
 * Items. Each row validates itself. Cleanup detaches the OnRequiredQuantityChanged subscriber
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SparesEditableCollectionViewModel : BaseEditableCollection<SearchSparePartResponseViewModel>
    {
        /// <summary>
        /// Raised when the RequiredQuantity property is Changed
        /// </summary>
        public Action OnRequiredQuantityChanged;

        public SparesEditableCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// The base gets one design context and the sample rows get a second one, created
        /// separately from DesignContext.
        /// </summary>
        public SparesEditableCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            Common.Services.INavigationContext navigationContext = Common.Services.Default.NavigationContext.DesignContext();

            // The sample rows differ only in name, component, drawing position, maker reference
            // and RemainingOnBoard (100, 10 and 50), which gives a designer varied values to lay
            // out.
            Items.Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
            {
                ComponentName = "ABC Component",
                DrawingPosition = "12@pRIORITY",
                MakerReferenceNumber = "1254 314",
                MeasurementUnit = "units",
                VesselInventoryName = "Part No. 1",
                RemainingOnBoard = 100
            }, navigationContext));

            Items.Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
            {
                ComponentName = "PQR Component",
                DrawingPosition = "14@pRIORITY",
                MakerReferenceNumber = "220 314",
                MeasurementUnit = "units",
                VesselInventoryName = "Part No. 2",
                RemainingOnBoard = 10
            }, navigationContext));

            Items.Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
            {
                ComponentName = "XYZ Component",
                DrawingPosition = "11@pRIORITY",
                MakerReferenceNumber = "154 441",
                MeasurementUnit = "units",
                VesselInventoryName = "Part No. 3",
                RemainingOnBoard = 50
            }, navigationContext));
        }

        /// <summary>
        /// Completes at once without touching Items.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Validate the selected item
        /// </summary>
        /// <param name="item">The item to validate</param>
        /// <param name="oldValues">The old values of the selected item</param>
        /// <returns>Returns whether the item is valid (true) or not (false).</returns>
        protected override bool ValidateItem(SearchSparePartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Validity is decided entirely by the row's own Validate.
            return item.Validate();
        }

        private void RaiseOnRequiredQuantityChanged()
        {
            // The null check lets the call go through with no subscriber attached.
            OnRequiredQuantityChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // Clearing the field releases the subscriber's handler before the base cleanup runs.
            OnRequiredQuantityChanged = null;
            base.Cleanup();
        }
    }
}
