/*
 * Hosts a tab collection for a crew requirement and opens a single candidate tab when asked.
 * ShowSelectedRequestedCrew creates the RequirementRequestCandidateViewModel once, adds it to
 * Items if it is missing, refreshes it with the request and selects it. CloseTab removes a tab,
 * collapses the panel when no tabs remain, and forgets the candidate tab so the next show builds a
 * new one. Refresh and Reset pass the entity, or null, to the whole tab collection. Cleanup
 * releases the collection and the candidate tab.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using Common.Module.ViewModelBase;
    using Framework.Common.ViewModel;
    using Framework.Common.Services;
    using Framework.Common.Module.Patterns.Tabs;

    public partial class RequirementRequestCandidateTabViewModel : BaseDetailsViewModel<CrewRequirementDetailViewModel>
    {
        #region Private Members
        /// <summary>
        /// Null until the first ShowSelectedRequestedCrew call and again after its tab is closed.
        /// </summary>
        private RequirementRequestCandidateViewModel _candidateRequirementTab;
        private TabCollectionViewModel _items;
        #endregion

        #region Public Properties

        #region Command properties		
		private RelayCommand<TabItemViewModel> _closeTabCommand;
        public RelayCommand<TabItemViewModel> CloseTabCommand
        {
            get
            {
                if (_closeTabCommand == null) _closeTabCommand = new RelayCommand<TabItemViewModel>(CloseTab);
                return _closeTabCommand;
            }
        }
        #endregion

        /// <summary>
        /// Collapsed by default. CloseTab sets it back to false once the last tab is closed.
        /// </summary>
        private bool _isExpanded = false;

		
		#endregion

		#region Constructor		
		/// <summary>
        /// Initializes a new instance of RequirementRequestCandidateTabViewModel.
        /// </summary>
        /// <param name="context">Datacontext of Parent ViewModel.</param>
		public RequirementRequestCandidateTabViewModel(INavigationContext context) : base(context)
		{			
            // The runtime constructor starts with no tabs, and the candidate tab is added only on
            // demand.
            Items = new TabCollectionViewModel(NavigationContext,
               new TabItemViewModel[] { });
        }

		/// <summary>
        /// Initializes a new instance of RequirementRequestCandidateTabViewModel.
        /// </summary>
        public RequirementRequestCandidateTabViewModel()
        {
            // Constructor for designmode
            if (IsInDesignMode)
            {
                // Only the designer constructor creates the candidate tab up front, so design
                // views show content.
                _candidateRequirementTab = new RequirementRequestCandidateViewModel(NavigationContext);

                Items = new TabCollectionViewModel(NavigationContext,
                new TabItemViewModel[] { _candidateRequirementTab }
                );
            }
        }
		#endregion

		#region Public Methods

        /// <summary>
        /// Contains no await, so it completes synchronously and the token is not used.
        /// </summary>
        protected override async Task Refresh(CrewRequirementDetailViewModel entity, CancellationToken token)
        {
            if( Items != null )
            {
                Items.Refresh(entity);
            }
        }

        protected override void Reset()
        {
            if(Items != null )
            {
                // Passing null gives every tab in the collection a cleared state.
                Items.Refresh(null);
            }
        }

        private void CloseTab(TabItemViewModel tabItem)
        {
            if(tabItem != null)
            {
                Items.Remove(tabItem);
            }

            // Runs even when tabItem is null, so an empty collection always ends up collapsed.
            if (!Items.Any())
            {
                IsExpanded = false;
            }

            // Compared by reference. Forgetting the closed tab makes the next
            // ShowSelectedRequestedCrew create and add a fresh instance.
            if (_candidateRequirementTab != null && tabItem == _candidateRequirementTab)
            {
                _candidateRequirementTab = null;
            }
        }

        /// <summary>
        /// Shows the candidates of the selected requirement.
        /// </summary>
        public void ShowSelectedRequestedCrew(CrewRequirementDetailViewModel request)
        {
            if (_candidateRequirementTab == null)
            {
                _candidateRequirementTab = new RequirementRequestCandidateViewModel(NavigationContext);
            }

            // The Contains check keeps repeated shows from adding the same tab twice.
            if (!Items.Contains(_candidateRequirementTab))
            {
                Items.Add(_candidateRequirementTab);
            }

            // Reloads the candidates for the new request and then brings the tab to the front.
            _candidateRequirementTab.Refresh(request);
            _candidateRequirementTab.IsSelected = true;
        }

        public override void Cleanup()
        {
            // Dropped so the command and its delegate are released.
            _closeTabCommand = null;

            if (_items != null)
            {
                // Releases the collection first. The candidate tab reference is handled separately
                // because it can exist outside Items after a design-time setup.
                _items.Cleanup();
                _items = null;
            }

            if( _candidateRequirementTab != null)
            {
                _candidateRequirementTab.Cleanup();
                _candidateRequirementTab = null;
            }

            base.Cleanup();            
        }

        #endregion

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }
    }
}
