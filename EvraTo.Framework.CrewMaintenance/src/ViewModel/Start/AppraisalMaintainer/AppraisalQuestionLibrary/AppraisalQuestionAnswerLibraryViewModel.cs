/*
 * Hosts the questions library and the answer list library as two tabs. Refresh stores the parent
 * id from the parameter's text. It then builds both tabs against this view's navigation context
 * and refreshes each one, so each tab loads its own collection. The design-time constructor builds
 * the same two tabs with their parameterless constructors.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    public class AppraisalQuestionAnswerLibraryViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set only from a non-blank parameter; a blank one keeps the previous value.
        /// </summary>
        private string _parentId;
        private TabCollectionViewModel _tabItems;
        #endregion Fields

        #region Properties
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }
        #endregion Properties

        #region Constructors 
        public AppraisalQuestionAnswerLibraryViewModel() : base("Questions Library", "QuestionsLibrary", null)
        {
            if (IsInDesignMode)
            {
                TabItems = new TabCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new TabItemViewModel[] { new AppraisalQuestionLibraryTabViewModel(), new AppraisalAnswerListLibraryTabViewModel()});
            }
        }
        #endregion Constructors

        #region Commmands & Command Methods
        protected override void Refresh(object parameter)
        {
            // The parameter must be non-null, because ToString is called on it directly.
            ExtractParameters(parameter.ToString());
            InitialiseTabs();
        }
        #endregion Commmands & Command Methods

        #region Methods
        private void ExtractParameters(string parentId)
        {
            if (!string.IsNullOrWhiteSpace(parentId))
            {
                _parentId = parentId;
            }
        }

        private void InitialiseTabs()
        {
            // Tabs are rebuilt on every refresh, in this order: questions first, then answer
            // lists.
            TabItems = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { new AppraisalQuestionLibraryTabViewModel(NavigationContext), new AppraisalAnswerListLibraryTabViewModel(NavigationContext) });
            foreach (var tabItem in TabItems)
                tabItem.Refresh(null);
        }

        #region Cleanup Methods
        public override void Cleanup()
        {
            // This override only delegates to the base cleanup.
            base.Cleanup();
        }
        #endregion Cleanup Methods

        #endregion Methods
    }
}
