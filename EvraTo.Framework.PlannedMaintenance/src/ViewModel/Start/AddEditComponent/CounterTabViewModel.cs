/*
 * Builds the counter tab of the component add/edit screen. The constructor copies ids and the
 * view-mode flag from the navigation parameter, then creates a counter-details sub-tab and, only
 * when a component id was supplied, a counter-history sub-tab. The details sub-tab gets two
 * callbacks: a change marks this tab dirty and is passed on through ExternalChange, and a
 * validation request re-validates every sub-tab into IsTabValid. SetSave and DisableSubTabViewMode
 * pass on to the details sub-tab, and Cleanup releases the shared object, the sub-tabs and the
 * change callback.
 */
#region Using Directives
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class CounterTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region Public Variables

        /// <summary>
        /// Callback run after the details sub-tab reports a change, once this tab has marked itself
        /// dirty; the new modifier hides a base member of the same name.
        /// </summary>
        public new System.Action ExternalChange = null;

        #endregion

        #region Private Properties

        private string _vesselId;

        private string _componentId;

        private string _categoryId;

        private string _topLevelComponentId;

        private string _parentComponentId;

        private string _topLevelComponentName;

        private CounterDetailsSubTabViewModel _counterDetails;

        private bool _isCopyMaintenance;

        private PMSNavigationParameter _pmsNavigationParameter;

        private bool _isDuelFuelApplicableForVessel;

        private TabCollectionViewModel _items;

        private ComponentMainViewModel _sharedObject;

        private bool _isInViewMode;

        #endregion

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get => _items;
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public ComponentMainViewModel SharedObject
        {
            get => _sharedObject;
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// SharedObject must be non-null, because InitialiseTabs reads its PtrId. IsInViewMode is
        /// set before InitialiseTabs runs, since the details sub-tab copies it and the
        /// revolutions-counter flag depends on it.
        /// </summary>
        public CounterTabViewModel(INavigationContext context, PMSNavigationParameter navigationParameter, ComponentMainViewModel sharedObject, bool isCopyMaintenance, bool isDuelFuelApplicableForVessel) : base(context, "COUNTER", true, false)
        {
            SharedObject = sharedObject;
            _pmsNavigationParameter = navigationParameter;

            if (_pmsNavigationParameter != null)
            {
                this._vesselId = _pmsNavigationParameter.VesselId;
                this._componentId = _pmsNavigationParameter.ComponentId;
                this._parentComponentId = _pmsNavigationParameter.ParentComponentId;
                this._categoryId = _pmsNavigationParameter.SystemAreaId;
                IsInViewMode = _pmsNavigationParameter.IsInViewMode;
            }

            _isCopyMaintenance = isCopyMaintenance;
            _isDuelFuelApplicableForVessel = isDuelFuelApplicableForVessel;

            InitialiseTabs();
        }

        /// <summary>
        /// Design-Time Constructor
        /// </summary>
        public CounterTabViewModel() : base(NavigationContext.DesignContext(), "COUNTER", false)
        {
            // Sub-tabs are built only in the designer, using their parameterless constructors.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new CounterDetailsSubTabViewModel(), new CounterHistorySubTabViewModel());
            }
        }

        #endregion

        #region Methods

        public override void Refresh(ComponentMainViewModel parameter)
        {

        }

        public override bool Validate()
        {
            bool result = true;
            // Each sub-tab is called before the && test, so every sub-tab's Validate still runs
            // after an earlier one fails. For example, with two sub-tabs where the first fails,
            // the second is still validated and the result stays false.
            foreach (TabItemViewModel item in Items)
            {
                result = item.Validate() && result;
            }

            return base.Validate() && result;
        }

        public void SetSave()
        {
            foreach (var item in Items)
            {
                // Only an exact type match counts, so a subclass of CounterDetailsSubTabViewModel
                // would not be told to save.
                if (item.GetType() == typeof(CounterDetailsSubTabViewModel))
                {
                    ((CounterDetailsSubTabViewModel)item).SetSave();
                }
            }
        }

        private void InitialiseTabs()
        {
            // The details sub-tab takes its component id from the shared object's PtrId rather
            // than from the navigation parameter.
            var navigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ComponentId = this.SharedObject.PtrId,
                ParentComponentId = _parentComponentId,
                SystemAreaId = _categoryId
            };

            this._counterDetails = new CounterDetailsSubTabViewModel(NavigationContext, SharedObject, navigationParameter, _isCopyMaintenance, _isDuelFuelApplicableForVessel)
            {
                IsInViewMode = this.IsInViewMode,
                IsRevolutionsCounterEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6E930F95-CF9F-4B06-96AC-353C31904E19").Permission && !_isInViewMode,
                ExternalChange = RaiseExternalChange,
                ValidateParentTab = CheckIsTabValid
            };

            Items = new TabCollectionViewModel(NavigationContext, true, _counterDetails);

            // A blank or missing component id from the navigation parameter means no history
            // sub-tab, though the history sub-tab itself is given the shared object's PtrId.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                Items.Add(new CounterHistorySubTabViewModel(NavigationContext, _vesselId, this.SharedObject.PtrId));
            }
        }

        /// <summary>
        /// Changes only the view-mode flags. The revolutions-counter flag set in InitialiseTabs is
        /// not recomputed here.
        /// </summary>
        public void DisableSubTabViewMode()
        {
            IsInViewMode = false;
            _counterDetails.DisableViewMode();
        }

        private void RaiseExternalChange()
        {
            AddIsDirty();
            ExternalChange?.Invoke();
        }
        private void CheckIsTabValid()
        {
            IsTabValid = Validate();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The shared object is cleaned up here and then dropped, so this tab must not be used
            // after Cleanup.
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

            // Clearing the callback stops the sub-tab's change handler from reaching the outside
            // listener.
            ExternalChange = null;
            base.Cleanup();
        }

        #endregion
    }
}
