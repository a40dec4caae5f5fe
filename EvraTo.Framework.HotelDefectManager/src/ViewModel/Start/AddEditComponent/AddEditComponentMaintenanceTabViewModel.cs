/*
 * Hosts a single maintenance sub-tab inside a tab collection and passes save, validation,
 * view-mode and change notifications between it and the owner. The constructor stores the
 * category, component, vessel and shared component details, then builds the sub-tab, whose
 * ValuesChanged callback forwards to this class's public ValuesChanged delegate. Validate and
 * SetSave walk the collection, and UpdateViewMode pushes the current IsInViewMode into the
 * sub-tab, so the owner sets IsInViewMode before calling it. OnSelected rebuilds the sub-tab when
 * Items has been cleared.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class AddEditComponentMaintenanceTabViewModel : TabItemViewModel<HDMComponentDetailsViewModel>
    {
        #region Fields
        /// <summary>
        /// A public delegate rather than an event; the owner assigns it, OnValuesChanged calls it
        /// when the sub-tab reports a change, and Cleanup clears it.
        /// </summary>
        public System.Action ValuesChanged;
        private string _vesselId = null;
        private string _componentId;
        private string _categoryId;
        private UserMenuItem _selectedVessel;
        private HotelDefectMaintenanceSubTabViewModel _maintenanceSubTab;
        private TabCollectionViewModel _items;
        private HDMComponentDetailsViewModel _sharedObject;
        private bool _isInViewMode;

        #endregion

        #region Properties

        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }

            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public HDMComponentDetailsViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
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
        private bool _isFirstTimeLoad = true;

        #endregion

        #region Constructor
        /// <summary>
        /// InitialiseTabs runs last because it reads SharedObject, IsInViewMode and the stored ids,
        /// which must be assigned first.
        /// </summary>
        public AddEditComponentMaintenanceTabViewModel(INavigationContext context, string categoryId,
                string componentId, HDMComponentDetailsViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode) : base(context, "MAINTENANCE", true, false)
        {
            _selectedVessel = selectedVessel;
            // A null vessel gives a null id instead of throwing.
            _vesselId = selectedVessel?.Identifier;
            _componentId = componentId;
            _categoryId = categoryId;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;
            InitialiseTabs();
        }

        /// <summary>
        /// Items is built only in design mode; otherwise it stays null until OnSelected creates the
        /// sub-tab.
        /// </summary>
        public AddEditComponentMaintenanceTabViewModel() : base(NavigationContext.DesignContext(), "MAINTENANCE", false)
        {
            if (this.IsInDesignMode)
            {
                this.Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[] { new HotelDefectMaintenanceSubTabViewModel() });
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Does nothing, so refreshing this tab does not reload the sub-tab.
        /// </summary>
        public override void Refresh(HDMComponentDetailsViewModel parameter)
        {
        }

        /// <summary>
        /// Rebuilds the sub-tab whenever Items is null, for example after Cleanup, using whatever
        /// SharedObject and ids are held at that moment.
        /// </summary>
        protected override void OnSelected()
        {
            if (Items == null)
            {
                InitialiseTabs();
                this._isFirstTimeLoad = false;
            }
            base.OnSelected();
        }

        public override bool Validate()
        {
            bool result = true;

            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    // item.Validate() is evaluated before result, so every item is validated even
                    // after one fails; with items A failing and B passing, result ends false and B
                    // still ran its checks.
                    result = item.Validate() && result;
                }
            }

            // Both the base checks and the sub-tab checks must pass for the tab to be valid.
            return base.Validate() && result;
        }


        public void SetSave()
        {
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    // An exact type comparison, so a subclass of
                    // HotelDefectMaintenanceSubTabViewModel would not get SetSave.
                    if (item.GetType() == typeof(HotelDefectMaintenanceSubTabViewModel))
                    {
                        (item as HotelDefectMaintenanceSubTabViewModel).SetSave();
                    }
                }
            }
        }

        private void InitialiseTabs()
        {
            // The sub-tab's change callback points at OnValuesChanged, linking its edits to this
            // tab's ValuesChanged.
            _maintenanceSubTab = new HotelDefectMaintenanceSubTabViewModel(NavigationContext, _categoryId,
                 _componentId, SharedObject, _selectedVessel, IsInViewMode)
            {
                ValuesChanged = this.OnValuesChanged
            };

            Items = new TabCollectionViewModel(NavigationContext, true, _maintenanceSubTab);

        }

        private void OnValuesChanged()
        {
            // Guards the case where no owner has assigned a handler.
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        public void UpdateViewMode()
        {
            if (_maintenanceSubTab != null)
            {
                // Copies the backing field, so the sub-tab takes whatever IsInViewMode the owner
                // last set here.
                _maintenanceSubTab.IsInViewMode = _isInViewMode;
                _maintenanceSubTab.UpdateViewMode();
            }
        }

        /// <summary>
        /// The sub-tab is held both in Items and in _maintenanceSubTab, so both references are
        /// cleaned up and dropped, along with the shared details and the vessel.
        /// </summary>
        public override void Cleanup()
        {
            this.ValuesChanged = null;
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }

            if (this.Items != null)
            {
                this.Items.Cleanup();
                this.Items = null;
            }

            if (this._maintenanceSubTab != null)
            {
                this._maintenanceSubTab.Cleanup();
                this._maintenanceSubTab = null;
            }

            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
