/*
 * Hosts the Accounts sub-tabs for a company maintainer entity: bank details, payment terms, credit
 * control, billing company and OCR configuration. The child collection is built lazily on the
 * first read of Items. Refresh stores the parameter, calls CallSetURL, selects the sub-tab named
 * by Entity.SubTabSelected and then forwards the parameter to the children. OnSelected calls
 * CallSetURL again with the last stored parameter. Cleanup cleans up the children and drops them,
 * so the next read of Items builds a new collection.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonAccountsTabViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        private CompanyMaintainerParameterWrapper _currentParameter;
        private INavigationChildCollection _items;
        public INavigationChildCollection Items { get { return _items ?? (_items = GetChildItems()); } }


        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // A null parameter or entity is ignored, and the previously stored parameter stays in
            // use.
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);
                if (Items != null)
                {

                    // The requested sub-tab is selected before the children are refreshed.
                    SetSubTab(_currentParameter.Entity.SubTabSelected);
                    Items.Refresh(parameter);

                }
            }
        }

        protected override void OnSelected()
        {
            // Before any successful Refresh, no URL is set and only the base selection runs.
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        /// <summary>
        /// The list order is the order in which the tabs are passed to TabCollectionViewModel.
        /// </summary>
        private INavigationChildCollection GetChildItems()
        {
            List<TabItemViewModel> items = new List<TabItemViewModel>();

            items.Add(new CommonBankDetailsViewModel(NavigationContext));
            items.Add(new CommonPaymentTermsViewModel(NavigationContext));
            items.Add(new CommonCreditControlViewModel(NavigationContext));
            items.Add(new CommonBillingCompanyViewModel(NavigationContext));
            items.Add(new CommonOcrConfigurationViewModel(NavigationContext));

            return new TabCollectionViewModel(NavigationContext, items.ToArray());
        }

        private void SetSubTab(string subTab)
        {
            if (!string.IsNullOrWhiteSpace(subTab))
            {
                if (Items is TabCollectionViewModel collection)
                {
                    // Matches on the runtime type's simple name, so "CommonPaymentTermsViewModel"
                    // selects the payment terms tab. An unknown name leaves the selection
                    // unchanged.
                    TabItemViewModel tabViewModel = collection.FirstOrDefault(x => x.GetType().Name == subTab.ToString());
                    if (tabViewModel != null)
                    {
                        tabViewModel.IsSelected = true;
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // After _items is set to null, the Items getter builds a new collection on its next
            // read.
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            _currentParameter = null;

            base.Cleanup();
        }

    }
}
