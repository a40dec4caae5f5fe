/*
 * Hosts the relief rule maintainer as a list-detail screen titled "Relief Rule". Its side list
 * shows relief rule templates and its detail pane edits the rules of the selected template. The
 * base pattern builds both through the two factory methods, and each one receives this view
 * model's NavigationContext.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ReliefRules
{

    public class ReliefRulesMaintainerStartViewModel : ListDetailViewModel<CrewMaintainerTemplateResponseViewModel>
    {

        #region Cosntructors

        public ReliefRulesMaintainerStartViewModel()
            : base("Relief Rule", "Relief Rule", new ResourceIcon("ReliefRuleGeometry"))
        {
        }

        #endregion

        #region Creations Methods


        protected override INavigationChild CreateDetail()
        {
            // The detail pane loads and edits the rules of the template passed as its navigation
            // parameter.
            return new ReliefRulesMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list supplies the templates and the Add and Edit actions.
            return new ReliefRulesMaintainerStartItemsViewModel(NavigationContext);
        }

        #endregion

    }

}
