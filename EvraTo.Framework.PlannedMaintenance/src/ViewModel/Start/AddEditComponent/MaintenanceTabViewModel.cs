/*
 * Presents the maintenance tab for a component as a container of sub tabs. A maintenance sub tab
 * is always built, and a history sub tab is added only when a component id and a shared component
 * object are present. The constructor stores the ids, vessel and shared object and builds the sub
 * tabs at once, and OnSelected rebuilds them if Cleanup has cleared them. Validation, save
 * marking, view mode and navigation requests are passed down to the sub tabs, while value changes
 * from the maintenance sub tab are relayed upward through ValuesChanged.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Resource.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class MaintenanceTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        /// <summary>
        /// Raised when the maintenance sub tab reports a value change; while it is null, a change
        /// is simply not relayed.
        /// </summary>
        public Action ValuesChanged;
        private string _vesselId;
        private string _componentId;
        private string _categoryId;
        private UserMenuItem _selectedVessel;
        private MaintainanceSubTabViewModel _maintenanceSubTab;
        private MaintenanceHistorySubTabViewModel _maintenanceHistoryTab;
        private string _alternateHierarchyTemplateId;

        #region Fields

        private TabCollectionViewModel _items;
        private ComponentMainViewModel _sharedObject;
        private Boolean _isInViewMode;
        #endregion

        #region Properties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        #endregion

        #region Constructor

        public MaintenanceTabViewModel(INavigationContext context, string categoryId, string componentId, ComponentMainViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode, string alternateHierarchyTemplateId)
            : base(context, "MAINTENANCE", true, false)
        {
            _selectedVessel = selectedVessel;
            // A null vessel gives a null vessel id rather than an exception.
            _vesselId = selectedVessel == null ? null : selectedVessel.Identifier;
            _componentId = componentId;
            _categoryId = categoryId;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;
            _alternateHierarchyTemplateId = alternateHierarchyTemplateId;
            // Runs last because the sub tabs are built from the category, component, vessel,
            // shared object and view mode stored above.
            InitialiseTabs();
        }

        public MaintenanceTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MAINTENANCE", false)
        {
            // Sample sub tabs are created only inside a designer, so outside one Items stays null
            // here.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new MaintainanceSubTabViewModel(), new MaintenanceHistorySubTabViewModel());
            }
        }

        #endregion

        #region Methods

        public override void Refresh(ComponentMainViewModel parameter)
        {
        }

        private bool _isFirstTimeLoad = true;
        protected override void OnSelected()
        {
            // Items is null after Cleanup, so selecting the tab again builds a fresh set of sub
            // tabs.
            if (Items == null)
            {
                InitialiseTabs();
                _isFirstTimeLoad = false;
            }

            // ViewInspectionFindings is a one-shot request on the shared object. It is cleared
            // only after the history sub tab has been selected and moved to its inspection
            // section, so without a history tab the request stays pending.
            if (SharedObject != null && SharedObject.ViewInspectionFindings)
            {
                if (_maintenanceHistoryTab != null)
                {
                    _maintenanceHistoryTab.IsSelected = true;
                    NavigateToInspectionFindingsSection();
                    SharedObject.ViewInspectionFindings = false;
                }
            }

            base.OnSelected();
        }

        #region Work Item 11079
        /// <summary>
        /// Uses the non-short-circuiting &amp; so every sub tab's Validate still runs after one
        /// fails. For example, sub tabs returning false then true leave valid false, so the result
        /// is false whatever the base returns.
        /// </summary>
        public override bool Validate()
        {
            Boolean valid = true;

            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel tab in Items)
                {
                    valid = tab.Validate() & valid;
                }
            }

            return base.Validate() & valid;
        }
        #endregion

        public void NavigateToComponentRotation()
        {
            // Needs both sub tabs, so it does nothing when the history tab was never built. The
            // history tab is switched into component rotation search mode before its search
            // command runs, with this tab as the command parameter.
            if (Items != null && _maintenanceHistoryTab != null && _maintenanceSubTab != null)
            {
                _maintenanceSubTab.IsSelected = false;
                _maintenanceHistoryTab.IsSelected = true;
                _maintenanceHistoryTab.IsCompRotationSearch = true;
                _maintenanceHistoryTab.SearchCompRotationCommand.Execute(this);
            }
        }

        public void SetSave()
        {
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel tab in Items)
                {
                    // Matches the exact runtime type, so only the maintenance sub tab is told to
                    // save; the history tab and any subclass are skipped.
                    if (tab.GetType() == typeof(MaintainanceSubTabViewModel))
                    {
                        ((MaintainanceSubTabViewModel)tab).SetSave();
                    }
                }
            }
        }

        private void InitialiseTabs()
        {
            _maintenanceSubTab = new MaintainanceSubTabViewModel(NavigationContext, _categoryId, _componentId, SharedObject, _selectedVessel, IsInViewMode)
            {
                ValuesChanged = OnValuesChanged
            };

            // The maintenance sub tab is the first item, and the history sub tab, when built,
            // follows it.
            Items = new TabCollectionViewModel(NavigationContext, true, _maintenanceSubTab);
            
            if (!string.IsNullOrWhiteSpace(_componentId) && SharedObject != null)
            {
                // SharedObject is null after Cleanup, so the history tab is only built while it is
                // set, because its linked component id and name are read here.
                _maintenanceHistoryTab = new MaintenanceHistorySubTabViewModel(NavigationContext, _componentId, _selectedVessel, SharedObject.LinkedHDMComponentId, SharedObject.LinkedHDMComponentName);
                Items.Add(_maintenanceHistoryTab);
            }
        }

        private void OnValuesChanged()
        {
            if (ValuesChanged != null) { ValuesChanged(); }
        }

        public void DisableSubTabViewMode()
        {
            // Only the maintenance sub tab is taken out of view mode; the history sub tab is left
            // as it is.
            if (_maintenanceSubTab != null)
            {
                _maintenanceSubTab.DisableViewMode();
            }
        }

        public void NavigateToInspectionFindingsSection()
        {
            if (_maintenanceHistoryTab != null)
            {
                _maintenanceHistoryTab.SelectInspectionSection();
            }
        }

        /// <summary>
        /// The shared object is cleaned and nulled first. Then the sub tabs are cleaned and
        /// removed, and the collection is cleaned and nulled, which is what lets OnSelected detect
        /// a cleaned tab and rebuild it.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
