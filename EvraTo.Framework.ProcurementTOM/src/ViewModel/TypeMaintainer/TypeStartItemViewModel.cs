/*
 * Shows the detail area for one selected type as a tab collection holding a single mapped system
 * area tab. The tab is created when items are initialised, kept in a field, and released in
 * Cleanup before the base cleanup runs.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.Tabs;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer
{
    public class TypeStartItemViewModel : DetailViewModel
    {
        private TypeMappedSystemAreaTabViewModel _mappedComponents;

        public TypeStartItemViewModel(INavigationContext context) : base(context)
        {
        }

        #region "Base Overrides"

        protected override INavigationChildCollection InitialiseItems()
        {
            // Kept in a field so Cleanup can release this tab; each call overwrites the previous
            // reference.
            _mappedComponents = new TypeMappedSystemAreaTabViewModel(NavigationContext);
            TabCollectionViewModel items = new TabCollectionViewModel(NavigationContext, _mappedComponents);
            return items;
        }

        #region "Loading"

        public override void Refresh(object parameter)
        {
            InitialiseItems();
            base.Refresh(parameter);
        }

        #endregion

        public override void Cleanup()
        {
            // The null check lets Cleanup skip the tab part when InitialiseItems never ran or
            // Cleanup already cleared it.
            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
