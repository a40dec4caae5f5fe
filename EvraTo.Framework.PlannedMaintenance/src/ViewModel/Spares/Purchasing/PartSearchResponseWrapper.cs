/*
 * Extends a part search result view model with purchasing, stock and certificate fields and an
 * optional linked component. The owner assigns ParentRaiseNavigationChangedCommand. Changing
 * Selected or QuantityRequired calls it, so the owner can react whenever a part is picked or its
 * required quantity is edited. Cleanup drops that callback, then cleans up and releases the
 * component.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Spares.Purchasing
{
    public class PartSearchResponseWrapper : PartSearchResponseViewModel
    {
        /// <summary>
        /// Owner-supplied callback with no arguments; edits to any field other than Selected and
        /// QuantityRequired never invoke it.
        /// </summary>
        public System.Action ParentRaiseNavigationChangedCommand;
        private bool _isCertificateRequired;
        private bool _isDangerousGoods;
        private bool _hasMultipleComponents;
        decimal? _lastPurchaseCost;
        string _unit;
        string _plateSheetNumber;
        ComponentDetailViewModel _componentDetails;
        private int _quantityUsed;
        private int _minimunStock;
        private int _orderedQuantity;
        private int _outStandingOrders;
        private bool _isCertificateReceived;
        private int _receivedQuantity;
        private bool _selected;
        private int _quantityRequired;

        public bool IsCertificateRequired
        {
            get { return _isCertificateRequired; }
            set { Set(() => IsCertificateRequired, ref _isCertificateRequired, value); }
        }

        public bool IsDangerousGoods
        {
            get => _isDangerousGoods;
            set { Set(() => IsDangerousGoods, ref _isDangerousGoods, value); }
        }

        /// <summary>
        /// The property name differs from its field _hasMultipleComponents; Set is given the
        /// property, so HasMultipleMappedComponents is the name bindings use.
        /// </summary>
        public bool HasMultipleMappedComponents
        {
            get { return _hasMultipleComponents; }
            set { Set(() => HasMultipleMappedComponents, ref _hasMultipleComponents, value); }
        }
        public decimal? LastPurchaseCost
        {
            get { return _lastPurchaseCost; }
            set { Set(() => LastPurchaseCost, ref _lastPurchaseCost, value); }
        }

        public string Unit
        {
            get { return _unit; }
            set { Set(() => Unit, ref _unit, value); }
        }
        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); }
        }
        public ComponentDetailViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public int QuantityUsed
        {
            get { return _quantityUsed; }
            set { Set(()=>QuantityUsed,ref _quantityUsed, value); }
        }

        public int MinimunStock
        {
            get { return _minimunStock; }
            set { Set(() => MinimunStock, ref _minimunStock, value); }
        }

        public int OrderedQuantity
        {
            get { return _orderedQuantity; }
            set { Set(() => OrderedQuantity, ref _orderedQuantity, value); }
        }

        public int OutStandingOrders
        {
            get { return _outStandingOrders; }
            set { Set(() => OutStandingOrders, ref _outStandingOrders, value); }
        }

        public bool IsCertificateReceived
        {
            get { return _isCertificateReceived; }
            set { Set(() => IsCertificateReceived, ref _isCertificateReceived, value); }
        }

        public int ReceivedQuantity
        {
            get { return _receivedQuantity; }
            set { Set(() => ReceivedQuantity, ref _receivedQuantity, value); }
        }
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // The owner is called only when Set returns true, so selecting a part that is
                // already selected does not call it again.
                if (Set(() => Selected, ref _selected, value))
                {
                    if (ParentRaiseNavigationChangedCommand != null)
                    {
                        ParentRaiseNavigationChangedCommand();
                    }
                }
            }
        }

        public int QuantityRequired
        {
            get { return _quantityRequired; }
            set
            {
                // The same rule as Selected: changing the quantity from 2 to 5 calls the owner
                // once, while setting 5 again does not.
                if (Set(() => QuantityRequired, ref _quantityRequired, value))
                {
                    if (ParentRaiseNavigationChangedCommand != null)
                    {
                        ParentRaiseNavigationChangedCommand();
                    }
                }
            }
        }

        #region Constructores

        /// <summary>
        /// The base constructor takes the response first and the context second; ComponentDetails
        /// stays null with this constructor.
        /// </summary>
        public PartSearchResponseWrapper(EvraTo.Framework.Common.Services.INavigationContext context,PartSearchResponse response) : base(response, context)
        {
        }

        /// <summary>
        /// Built on the context returned by DesignContext() and without any search response.
        /// </summary>
        public PartSearchResponseWrapper() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        public PartSearchResponseWrapper(PartSearchResponse entity, ComponentDetailViewModel component, Common.Services.INavigationContext context) : base(entity, context)
        {
            // The component is assigned to the field directly, bypassing Set; a null component
            // leaves ComponentDetails null. The wrapper's Cleanup later cleans up this component,
            // so the component should not be shared with another wrapper.
            if (component != null)
            {
                _componentDetails = component;
            }
        }

        #endregion

        #region Overrides

        public override void Cleanup()
        {
            // Dropping the callback first means no later Selected or QuantityRequired change can
            // reach the owner.
            if (ParentRaiseNavigationChangedCommand != null)
            {
                ParentRaiseNavigationChangedCommand = null;
            }
            if (_componentDetails != null)
            {
                // The component is cleaned up, not just released, so anything else holding the
                // same ComponentDetailViewModel sees it already cleaned up.
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
