/*
 * Runs the associated-suppliers tab of the company maintainer, showing its rows in a
 * CommonAssociateSupplierCollectionViewModel. Refresh acts only when the parameter and its Entity
 * are set: it stores the parameter, updates the URL, points the list at Entity.CmpId, takes
 * read-only from IsFromCompanyMaintainer and reloads. A null parameter or entity leaves the tab
 * unchanged. Selecting the tab again re-sends the URL for the last stored parameter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.AttachSupplier;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier
{
    public partial class CompanyMaintainerCommonAssociatedSupplierViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        private CompanyMaintainerParameterWrapper _currentParameter;
        private CommonAssociateSupplierCollectionViewModel _assoicatedSupplierList;

        public CompanyMaintainerCommonAssociatedSupplierViewModel(INavigationContext navigationContext) :
            base(navigationContext, "ASSOCIATED SUPPLIERS", false)
        {
            // Parameter may not be set yet at construction, so the list can start with an empty
            // company id; Refresh later assigns the real CmpId.
            this.AssoicatedSupplierList = new CommonAssociateSupplierCollectionViewModel(this.NavigationContext, Parameter != null ? Parameter.Entity.CmpId : "");
        }

        /// <summary>
        /// Builds no list, so the first Refresh with a valid parameter creates it.
        /// </summary>
        public CompanyMaintainerCommonAssociatedSupplierViewModel() :
            base(DefaultNavigationContext.DesignContext(), "ASSOCIATED SUPPLIERS", false)
        {
        }

        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null && parameter.Entity is not null)
            {
                this._currentParameter = parameter;
                this.CallSetURL(parameter);
                if (this.AssoicatedSupplierList == null)
                {
                    this.AssoicatedSupplierList = new CommonAssociateSupplierCollectionViewModel(this.NavigationContext, parameter.Entity.CmpId);
                }
                this.AssoicatedSupplierList.CompanyId = parameter.Entity.CmpId;
                // The list is made read-only when the tab is opened from the company maintainer.
                this.AssoicatedSupplierList.IsReadOnly = parameter.IsFromCompanyMaintainer;
                this.AssoicatedSupplierList.Refresh();
            }
        }

        protected override void OnSelected()
        {
            if (this._currentParameter != null && this._currentParameter.Entity is not null)
            {
                // Re-sends the URL only when a valid parameter was stored by an earlier Refresh.
                this.CallSetURL(this._currentParameter);               
            }
            base.OnSelected();
        }

        public override void Cleanup()
        {
            if (AssoicatedSupplierList is not null)
            {
                // The list is emptied and its items are disposed before the list itself is cleaned
                // up and released.
                AssoicatedSupplierList.Clear();
                AssoicatedSupplierList.CleanupItems();
                AssoicatedSupplierList.Cleanup();
                AssoicatedSupplierList = null;
            }
            _currentParameter = null;
            base.Cleanup();
        }

        public CommonAssociateSupplierCollectionViewModel AssoicatedSupplierList
        {
            get { return _assoicatedSupplierList; }
            set
            {
                _assoicatedSupplierList = value;
                RaisePropertyChanged(() => AssoicatedSupplierList);
            }
        }
    }
}
