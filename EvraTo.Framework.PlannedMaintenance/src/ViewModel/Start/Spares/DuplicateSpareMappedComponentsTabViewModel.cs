/*
 * Wraps the mapped-components list of a spare being duplicated in a tab, building the list from
 * the spare's entity when one is given and an empty list otherwise; Cleanup releases that list
 * before the base cleanup.
 */
using EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    internal class DuplicateSpareMappedComponentsTabViewModel : TabItemViewModel
    {
        #region Properties
        private CommonSparesMappedComponentListViewModel _mappedComponentsList;
        public CommonSparesMappedComponentListViewModel MappedComponentsList
        {
            get => _mappedComponentsList;
            set => Set(() => MappedComponentsList, ref _mappedComponentsList, value);
        }
        #endregion

        #region Constructor
        public DuplicateSpareMappedComponentsTabViewModel(INavigationContext context, VesselInventoryViewModel sharedObject) : base(context, "MAPPED COMPONENTS")
        {
            // A null spare or a spare without an entity gives an empty list instead of throwing.
            if (sharedObject != null && sharedObject.Entity != null)
            {
                MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, sharedObject.Entity.MappedComponents, "", "");
            }
            else
            {
                MappedComponentsList = new CommonSparesMappedComponentListViewModel();
            }
        }
        /// <summary>
        /// Design-time constructor; it leaves MappedComponentsList null.
        /// </summary>
        public DuplicateSpareMappedComponentsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MAPPED COMPONENTS")
        {

        }
        #endregion

        #region cleanup
        public override void Cleanup()
        {
            // The list's items are cleaned and cleared before the list is cleaned and released.
            if (MappedComponentsList != null)
            {
                MappedComponentsList.CleanupItems();
                MappedComponentsList.Clear();
                MappedComponentsList.Cleanup();
                MappedComponentsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
