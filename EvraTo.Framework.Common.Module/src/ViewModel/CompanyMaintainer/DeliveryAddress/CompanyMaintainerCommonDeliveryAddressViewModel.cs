/*
 * Acts as the delivery address tab of the company maintainer. Refresh takes a
 * CompanyMaintainerParameterWrapper, keeps it, passes it to CallSetURL, and sets IsReadOnly from
 * IsFromCompanyMaintainer. It also builds a new CommonDeliveryAddressCollectionViewModel for the
 * entity's CmpId and starts loading it. OnSelected passes the kept parameter to CallSetURL again.
 * Cleanup tears down the list and forgets the parameter.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.DeliveryAddress
{
    public partial class CompanyMaintainerCommonDeliveryAddressViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        private CompanyMaintainerParameterWrapper _currentParameter;
        private CommonDeliveryAddressCollectionViewModel _deliveryAddressList;
        private bool _isReadOnly;
        /// <summary>
        /// Starts with a design navigation context. In the designer it shows a list built for an
        /// empty company id.
        /// </summary>
        public CompanyMaintainerCommonDeliveryAddressViewModel() : base(NavigationContext.DesignContext(), "DELIVERY ADDRESS", false)
        {
            if (IsInDesignMode)
            {
                DeliveryAddressList = new CommonDeliveryAddressCollectionViewModel(NavigationContext, "");
                DeliveryAddressList.Refresh();
            }
        }

        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // A null parameter or entity is ignored, and the earlier list and parameter stay in
            // place.
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);
                string smCompanyId = parameter.Entity.CmpId;
                IsReadOnly = parameter.IsFromCompanyMaintainer;
                // A blank CmpId still updates the kept parameter and IsReadOnly, but it keeps the
                // previous list.
                if (!string.IsNullOrWhiteSpace(smCompanyId))
                {
                    // Each refresh builds a new collection bound to this tab's navigation context
                    // and the company id.
                    DeliveryAddressList = 
                        new CommonDeliveryAddressCollectionViewModel(NavigationContext, smCompanyId);
                    DeliveryAddressList.Refresh();
                }
            }
        }

        protected override void OnSelected()
        {
            // Passes the kept parameter to CallSetURL again when the tab is reselected, but only
            // when a previous Refresh had an entity.
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }

        public override void Cleanup()
        {
            // Cleans up the items, then the collection itself, then empties it before dropping the
            // reference.
            if (DeliveryAddressList != null)
            {
                DeliveryAddressList.CleanupItems();
                DeliveryAddressList.Cleanup();
                DeliveryAddressList.Clear();
                DeliveryAddressList = null;
            }

            _currentParameter = null;
            base.Cleanup();
        }

        public CommonDeliveryAddressCollectionViewModel DeliveryAddressList
        {
            get { return _deliveryAddressList; }
            set
            {
                _deliveryAddressList = value;
                RaisePropertyChanged(() => DeliveryAddressList);
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }
    }
}
