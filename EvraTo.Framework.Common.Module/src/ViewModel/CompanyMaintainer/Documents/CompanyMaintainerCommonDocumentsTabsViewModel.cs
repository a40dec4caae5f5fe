/*
 * Parent tab for company documents; it hosts two child tabs, a supporting documents browser and a
 * new document tab, and passes the selected company down to them. Refresh keeps the latest
 * parameter that has an entity and hands its company id to the children, and OnSelected reapplies
 * the stored parameter when the tab is shown again.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerCommonDocumentsTabsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Fields

        private CompanyMaintainerParameterWrapper _currentParameter;

        private INavigationChildCollection _items;

        #endregion 

        /// <summary>
        /// Child tabs are built on first access, which the null check in Refresh triggers.
        /// </summary>
        public INavigationChildCollection Items => _items ?? (_items = GetChildItems());

        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);
            }

            if(Items != null)
            {
                // Children are refreshed even without an entity, and then receive a null company
                // id.
                CompanyDocumentParameter param = new CompanyDocumentParameter() { CompanyId = (parameter != null && parameter.Entity != null) ? parameter.Entity.CmpId : null, IsFromMDMValidator = false };
                Items.Refresh(param);
            }
        }

        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity!=null)
            {
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        private INavigationChildCollection GetChildItems()
        {
            var collection = new List<TabItemViewModel>();

            // The supporting documents tab is listed first, ahead of the new document tab.
            collection.Add(new CompanyMaintainerCommonFederateTabViewModel(NavigationContext));
            collection.Add(new CompanyMaintainerNewDocumentTabViewModel(NavigationContext));

            return new TabCollectionViewModel(NavigationContext, collection.ToArray());
        }

        /// <summary>
        /// Releases the child tabs and forgets the parameter; a later read of Items builds fresh
        /// children.
        /// </summary>
        public override void Cleanup()
        {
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
