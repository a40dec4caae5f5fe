/*
 * Builds this component tab's history sub-tabs when the tab is selected and tears them down on
 * cleanup. Each selection creates a fresh Items collection holding a purchase sub-tab that
 * receives the tab's current Parameter, then runs the base selection logic. Cleanup releases
 * SharedObject and Items before the base cleanup. The parameterless constructor supplies a design
 * context and a sample sub-tab for designers.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class HistoryTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region Constructor
        public HistoryTabViewModel(INavigationContext context, string vesselId, string componentId)
            :base(context, "HISTORY", true, false)
        {
            _vesselId = vesselId;
            _componentId = componentId;
        }

        public HistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "HISTORY", false)
        {
            // Outside design mode Items stays null until the tab is first selected.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(),
                    new PurchaseSubTabViewModel());
            }
        }
        #endregion

        #region Private Fields
        private string _vesselId;
        private string _componentId;
        #endregion

        #region Public Properties
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        private TabCollectionViewModel _items;

        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        private ComponentMainViewModel _sharedObject;
        #endregion
        public override void Refresh(ComponentMainViewModel parameter)
        {
        }

        #region Protected Methods
        protected override void OnSelected()
        {
            // Building Items before the base call means the sub-tabs exist by the time base
            // selection logic runs.
            InitialiseTabs();

            base.OnSelected();
        }
        #endregion

        #region Private Methods

        private void InitialiseTabs()
        {
           
            // Parameter is read at selection time, so the purchase sub-tab sees whatever value the
            // tab holds then.
            Items = new TabCollectionViewModel(NavigationContext, true,
                    new PurchaseSubTabViewModel(NavigationContext, Parameter));

        }

        #region Cleanup
        public override void Cleanup()
        {
            // Setting the reference to null after cleanup makes a repeated Cleanup call skip this
            // block.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (Items != null)
            {
                // Each item is cleaned, then the collection is emptied and cleaned itself.
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }
            

                // Runs last, after the objects this tab owns are released.
                base.Cleanup();
        }
        #endregion
        #endregion
    }
}
