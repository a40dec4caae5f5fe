using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// This is the start view model of the Payscale Template Maintainer.
    /// The MVVM Light framework is being used to facilitate commonly used features in an MVVM project.
    /// </summary>
    public class PayscaleTemplateMaintainerStartViewModel :
        ListDetailViewModel<CrewPayscaleTemplateWrapper>
    {
        /// <summary>
        /// Both the title and the header text are passed the same string, and the icon is looked up
        /// by the resource key "PayscaleMaintainerGeometry".
        /// </summary>
        public PayscaleTemplateMaintainerStartViewModel()
            : base("Payscale Template Maintainer", "Payscale Template Maintainer",
                new ResourceIcon("PayscaleMaintainerGeometry"))
        {
        }

        /// <summary>
        /// This is the side list of the module. 
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            // The side list and the detail share one navigation context, which lets them
            // coordinate the selected template.
            return new PayscaleTemplateMaintainerStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// This is the detail body of the module
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            // The base class builds this detail body when the screen is created, not once for each
            // selection.
            return new PayscaleTemplateMaintainerStartItemViewModel(NavigationContext);
        }
    }
}
