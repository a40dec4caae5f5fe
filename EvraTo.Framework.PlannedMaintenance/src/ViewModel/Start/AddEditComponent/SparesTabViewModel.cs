/*
 * Runs the "SPARES" tab of the component editor, which hosts a spares sub-tab and, for a component
 * that already has an id, a purchase sub-tab. Changes in the spares sub-tab go through
 * RaiseValuesChanged, which marks this tab dirty and then notifies the owner through
 * ValuesChanged. GetAddedSpares reads the spare ids that are not deleted straight from the spares
 * sub-tab. Validate checks every sub-tab. Cleanup releases the shared component object and the
 * spares sub-tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// SparesTabViewModel class
    /// </summary>
    public class SparesTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        private string _componentId;
        private string _vesselId;
        private SpareSubTabViewModel _spareSubTab;
        private bool _isCopySpares;
        private ComponentMainViewModel _sharedObject;
        private TabCollectionViewModel _items;
        private bool _isInViewMode;

        /// <summary>
        /// Shared component object
        /// </summary>
        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Gets or sets the sub tab collection.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        /// <summary>
        /// Public delegate the owner assigns; RaiseValuesChanged invokes it after the tab has been
        /// marked dirty.
        /// </summary>
        public Action ValuesChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="SparesTabViewModel"/> class.
        /// </summary>
        /// <param name="context">Thje Navigation context.</param>
        public SparesTabViewModel(INavigationContext context, string vesselId, string componentId, ComponentMainViewModel sharedObject, bool isCopySpares, bool isInViewMode = false)
            : base(context, "SPARES", true, false)
        {
            // Set before InitialiseTabs, because both sub-tabs are given SharedObject when they
            // are built.
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _componentId = componentId;
            _isInViewMode = isInViewMode;
            _isCopySpares = isCopySpares;
            // Runs last, after every field it passes to the sub-tabs (vessel id, component id,
            // copy flag, view mode) has been set.
            InitialiseTabs();
        }

        public SparesTabViewModel()
            : base(NavigationContext.DesignContext(), "SPARES", false)
        {
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext, true, new SpareSubTabViewModel(), new PurchaseSubTabViewModel());
            }
        }

        /// <summary>
        /// Initialises the tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            // The object initializer sets ValuesChanged and IsInViewMode after the sub-tab's
            // constructor has run. CheckIsControlEnabled is called next, so it sees the view-mode
            // value that was just set.
            _spareSubTab = new SpareSubTabViewModel(NavigationContext, _vesselId, _componentId, SharedObject, _isCopySpares) { ValuesChanged = RaiseValuesChanged, IsInViewMode = _isInViewMode };
            _spareSubTab.CheckIsControlEnabled();
            Items = new TabCollectionViewModel(NavigationContext, true,
                _spareSubTab);

            // An empty or whitespace component id, as for a component not yet saved, gives only
            // the spares sub-tab.
            if (!string.IsNullOrWhiteSpace(_componentId))
                Items.Add(new PurchaseSubTabViewModel(NavigationContext, SharedObject));
        }

        public List<string> GetAddedSpares()
        {
            List<string> spareAdded = new List<string>();
            // Returns an empty list, never null, when there is no sub-tab, no spare list, or only
            // deleted spares. For example, spares X (kept) and Y (deleted) give a list holding
            // only X's VivId.
            if (_spareSubTab != null && _spareSubTab.SpareDetailsList != null
                   && _spareSubTab.SpareDetailsList.Any(spare => spare.IsDeleted == false))
            {
                spareAdded = _spareSubTab.SpareDetailsList.Where(spare => spare.IsDeleted == false).Select(spare => spare.VivId).ToList();
            }

            return spareAdded;
        }

        /// <summary>
        /// Raises the values changed.
        /// </summary>
        public void RaiseValuesChanged()
        {
            // The tab is marked dirty before the owner is notified, so the owner already sees the
            // dirty state when its callback runs.
            AddIsDirty();
            if (ValuesChanged != null)
                ValuesChanged();
        }

        public void SetSave()
        {
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    // Matches the exact type only, so only SpareSubTabViewModel itself is told to
                    // save; other sub-tabs are skipped.
                    if (item.GetType() == typeof(SpareSubTabViewModel))
                        (item as SpareSubTabViewModel).SetSave();
                }
            }
        }

        /// <summary>
        /// Disable subtab's view mode - must be disabled so that all parameters icn the subtab will be disabled
        /// </summary>
        public void DisableSubTabViewMode()
        {
            // Delegates to the spares sub-tab built in InitialiseTabs.
            _spareSubTab.DisableViewMode();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var allSubTabsValid = true;
            foreach (var subTab in Items)
            {
                // The non-short-circuit & makes every sub-tab's Validate run even after one has
                // failed. For example, false from the first sub-tab still lets the second one
                // validate, and the combined result stays false.
                allSubTabsValid = subTab.Validate() & allSubTabsValid;
            }
            // Base validation runs after the sub-tabs; the tab is valid only if the base check and
            // all sub-tabs pass.
            return base.Validate() && allSubTabsValid;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(ComponentMainViewModel parameter)
        {
        }

        public override void Cleanup()
        {
            // This tab cleans up the shared component object it was given, so that object cannot
            // be used after this tab is cleaned up.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_spareSubTab != null)
            {
                _spareSubTab.Cleanup();
                _spareSubTab = null;
            }
            // Base cleanup runs last, after the shared object and the spares sub-tab have been
            // released.
            base.Cleanup();
        }
    }
}
