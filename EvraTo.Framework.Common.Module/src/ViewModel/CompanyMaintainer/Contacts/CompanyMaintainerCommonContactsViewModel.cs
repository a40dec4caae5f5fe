/*
 * Contacts tab of the company maintainer: it holds a contact collection view model and points it
 * at the company named in the tab's parameter. Refresh creates the collection on first use, keeps
 * the parameter, calls CallSetURL, sets the company id and read-only flag, and then reloads the
 * collection. OnSelected repeats CallSetURL with the kept parameter, and Cleanup tears down the
 * collection and forgets the parameter.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Contacts
{
    public partial class CompanyMaintainerCommonContactsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        private CompanyMaintainerParameterWrapper _currentParameter;
        private CompanyCommonContactCollectionViewModel _companyContactList;

        /// <summary>
        /// Runs with a design-time navigation context. Mock contents are built only in the
        /// designer; at run time the collection is created by Refresh.
        /// </summary>
        public CompanyMaintainerCommonContactsViewModel()
            : base(NavigationContext.DesignContext(), "CONTACTS", false)
        {
            if (IsInDesignMode)
            {
                #region For Designer Use Only (Mock Data)
                CompanyContactList = new CompanyCommonContactCollectionViewModel(NavigationContext);

                #endregion

            }
        }

        /// <summary>
        /// The company id and read-only flag are set before the collection's Refresh, so it loads
        /// that company's contacts in the matching mode. A null parameter or entity only makes sure
        /// the collection exists.
        /// </summary>
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (CompanyContactList == null)
            {
                CompanyContactList = new CompanyCommonContactCollectionViewModel(NavigationContext);
            }
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;

                CallSetURL(parameter);

                CompanyContactList.CompanyId = parameter.Entity.CmpId;
                CompanyContactList.IsReadOnly = parameter.IsFromCompanyMaintainer;
                CompanyContactList.Refresh();
            }
        }
        /// <summary>
        /// Repeats CallSetURL with the parameter kept by the last Refresh each time the tab is
        /// selected. Before the first Refresh with an entity, it does nothing.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }
        /// <summary>
        /// The collection is cleaned and dropped and the kept parameter forgotten, so OnSelected
        /// does nothing after this.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyContactList != null)
            {
                CompanyContactList.CleanupItems();
                CompanyContactList.Cleanup();
                CompanyContactList.Clear();
                CompanyContactList = null;
            }
            _currentParameter = null;
            base.Cleanup();
        }

        public CompanyCommonContactCollectionViewModel CompanyContactList
        {
            get { return _companyContactList; }
            set
            {
                _companyContactList = value;
                RaisePropertyChanged(() => CompanyContactList);
            }
        }
    }
}
