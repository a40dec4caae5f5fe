/*
 * Builds the combined-experience screen on the list-detail base, with the template side list and
 * the detail editor as its two children. Both children receive the base's NavigationContext. Its
 * IsDirty flag enables Save in the detail and disables Add and Edit in the side list. The title
 * and the icon resource are passed to the base.
 */
#region Imports

using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience
{
    public class CombinedExperienceMaintainerStartViewModel : ListDetailViewModel<CrewMaintainerTemplateResponseViewModel>
    {
        public CombinedExperienceMaintainerStartViewModel()
            : base("Combined Experience", "Combined Experience", new ResourceIcon("CombinedExperienceGeometry"))
        {
        }

        /// <summary>
        /// Called by the base to create the detail pane, bound to this screen's navigation context.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new CombinedExperienceMaintainerStartItemViewModel(NavigationContext);
        }
        
        protected override INavigationChildCollection CreateSideList()
        {
            return new CombinedExperienceMaintainerStartItemsViewModel(NavigationContext);
        }
    }
}
