/*
 * Builds and manages the counter tab of the add/edit component screen, which holds a counter
 * details sub-tab and, for a component that already has an id, a counter history sub-tab. The full
 * constructor stores the ids and flags in fields and then calls InitialiseTabs, which reads them
 * to build the sub-tabs. Validation runs every sub-tab and the base, save and view-mode changes
 * are passed on to the details sub-tab, and Cleanup releases the shared component object and the
 * sub-tab collection.
 */
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class AddEditComponentCounterTabViewModel : TabItemViewModel<HDMComponentDetailsViewModel>
    {
        private string _vesselId;
        private string _componentId;
        private string _categoryId;
        private string _topLevelComponentId;
        private string _parentComponentId;
        private string _topLevelComponentName;

        private HdmCounterDetailsTabViewModel _counterDetails = null;
        private bool _isCopyMaintenance;

        #region Notifiable properties

        private TabCollectionViewModel _items;
        private HDMComponentDetailsViewModel _sharedObject;

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public HDMComponentDetailsViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }


        #endregion

        #region Constructor
        public AddEditComponentCounterTabViewModel(
            INavigationContext context,
            string vesselId,
            string categoryId,
            string componentId,
            HDMComponentDetailsViewModel sharedObject,
            string parentComponentId,
            bool isInViewMode,bool isCopyMaintenance)
            : base(context, "COUNTER", true, false)
        {
            // All fields and IsInViewMode must be set before InitialiseTabs, because it reads them
            // to build the sub-tabs.
            SharedObject = sharedObject;
            this._vesselId = vesselId;
            this._componentId = componentId;
            _parentComponentId = parentComponentId;
            _categoryId = categoryId;
            _isCopyMaintenance = isCopyMaintenance;
            this.IsInViewMode = isInViewMode;
            InitialiseTabs();

        }

        public AddEditComponentCounterTabViewModel()
            : base(NavigationContext.DesignContext(), "COUNTER", false)
        {
            // Outside design mode Items stays null here.
            if (IsInDesignMode)
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(),
                    new HdmCounterDetailsTabViewModel(),
                    new HdmCounterHistoryTabViewModel());
        }
        #endregion
        #region Override Region

        /// <summary>
        /// Refreshing does nothing in this tab; the sub-tabs keep whatever state they were built
        /// with.
        /// </summary>
        public override void Refresh(HDMComponentDetailsViewModel parameter)
        {

        }

        public override bool Validate()
        {
            bool checkEverything = true;
            foreach (TabItemViewModel item in Items)
            {
                // item.Validate() comes before the && so every sub-tab is validated even after one
                // has failed; with true, false, true the result is false, but all three still run.
                checkEverything = item.Validate() && checkEverything;
            }
            return base.Validate() && checkEverything;
        }
        #endregion
        #region Public Methods
        public void SetSave()
        {
            foreach (TabItemViewModel item in Items)
            {
                // The match is on the exact type, so a subclass of the details tab would not
                // receive SetSave.
                if (item.GetType() == typeof(HdmCounterDetailsTabViewModel))
                {
                    ((HdmCounterDetailsTabViewModel)item).SetSave();
                }
            }
        }
        #endregion
        #region Private Methods
        private void InitialiseTabs()
        {

            // The details tab gets a copy of IsInViewMode at creation; changing IsInViewMode later
            // does not reach it, which is why DisableSubTabViewMode also calls DisableViewMode.
            _counterDetails = new HdmCounterDetailsTabViewModel(NavigationContext, SharedObject, _vesselId, SharedObject.PtrId, _categoryId, _parentComponentId, _isCopyMaintenance) { IsInViewMode = IsInViewMode };
            Items = new TabCollectionViewModel(NavigationContext, true, _counterDetails);
            // A null, empty or whitespace component id gives only the details tab. Any other id
            // adds history, which is looked up by SharedObject.PtrId rather than by that id.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                Items.Add(new HdmCounterHistoryTabViewModel(NavigationContext, _vesselId, SharedObject.PtrId));
            }

        }

        public void DisableSubTabViewMode()
        {
            IsInViewMode = false;
            _counterDetails.DisableViewMode();
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            // The shared object is cleaned up and cleared first, then the sub-tab collection, and
            // only then the base cleanup.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
