/*
 * Holds the linked components shown in a dialog. The list is rebuilt from the navigation parameter
 * each time Refresh runs and is torn down in Cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer
{
    public class LinkedComponentDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> _componentList;

        public SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel> ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        #endregion

        #region Override Methods

        protected override void Refresh(object parameter)
        {
            // A null parameter, or one of any other type, becomes null through the as cast and is
            // treated like an empty list.
            var componentList = parameter as List<HierarchyExplorerMappingDetail>;

            ComponentList = new SpecialisedObservableCollection<HierarchyExplorerMappingDetailViewModel>();
            // The outcome depends on the parameter. A list of three mappings yields three wrapped
            // view models, while null or empty input ends with ComponentList null rather than an
            // empty collection.
            if (componentList != null && componentList.Any() && ComponentList != null)
            {
                componentList.ForEach(x => ComponentList.Add(new HierarchyExplorerMappingDetailViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentList = null;
            }
        }

        public override void Cleanup()
        {
            //Cleans up the ComponentList Before removing the reference for Garbage Collection
            if (ComponentList != null)
            {
                // The items are cleared and the property is nulled through its setter before the
                // base cleanup runs.
                ComponentList.Clear();
                ComponentList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
