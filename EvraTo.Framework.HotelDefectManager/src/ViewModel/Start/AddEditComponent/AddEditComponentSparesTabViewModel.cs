/*
 * Hosts a spares sub-tab, plus a purchase-history sub-tab when a component id is given, inside a
 * tab collection. The constructor stores its inputs and then builds the sub-tabs. The spares
 * sub-tab reports edits through RaiseValuesChanged, which marks this tab dirty and forwards to the
 * owner's ValuesChanged delegate. SetSave and DisableSubTabViewMode reach only sub-tabs whose
 * exact type is HdmSparesSubTabViewModel. Cleanup releases the shared details, the collection and
 * the spares sub-tab.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    public class AddEditComponentSparesTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Assigned by the owner and invoked from RaiseValuesChanged; cleared in Cleanup.
        /// </summary>
        public System.Action ValuesChanged;
        private bool _isCopySpare;
        private string _componentId;
        private string _vesselId;

        private HdmSparesSubTabViewModel _spareSubTab;
        private bool _isInViewMode;
        private HDMComponentDetailsViewModel _sharedObject;
        private TabCollectionViewModel _items;

        #endregion

        #region Properties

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



        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Passes no context or title to the base and builds no tabs, so Items stays null and
        /// SetSave and DisableSubTabViewMode do nothing.
        /// </summary>
        public AddEditComponentSparesTabViewModel()
        {
        }

        /// <summary>
        /// InitialiseTabs runs last because it reads the ids, the copy flag, view mode and
        /// SharedObject set above.
        /// </summary>
        public AddEditComponentSparesTabViewModel(INavigationContext navigationContext, HDMComponentDetailsViewModel sharedObject, string vesselId, string componentId, bool isInViewMode, bool isCopySpare) : base(navigationContext, "SPARES", true, false)
        {
            _componentId = componentId;
            _vesselId = vesselId;
            IsInViewMode = isInViewMode;
            _isCopySpare = isCopySpare;
            SharedObject = sharedObject;
            this.InitialiseTabs();
        }

        #endregion

        #region Methods


        public void SetSave()
        {
            //set save for all tabs including sub tabs
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.GetType() == typeof(HdmSparesSubTabViewModel))
                    {
                        (item as HdmSparesSubTabViewModel).SetSave();

                    }
                }
            }
        }

        public void DisableSubTabViewMode()
        {
            // Clears this tab's own flag before the sub-tabs; this path only switches view mode
            // off.
            IsInViewMode = false;

            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.GetType() == typeof(HdmSparesSubTabViewModel))
                    {
                        (item as HdmSparesSubTabViewModel).DisableViewMode();

                    }
                }
            }
        }

        /// <summary>
        /// The dirty mark is added even when no handler is assigned; the owner is then notified.
        /// </summary>
        public void RaiseValuesChanged()
        {
            AddIsDirty();
            ValuesChanged?.Invoke();
        }

        private void InitialiseTabs()
        {
            // View mode is copied once at creation; later changes reach the sub-tab only through
            // DisableSubTabViewMode.
            _spareSubTab = new HdmSparesSubTabViewModel(NavigationContext, _vesselId, _componentId, this.SharedObject, _isCopySpare) { ValuesChanged = this.RaiseValuesChanged, IsInViewMode = _isInViewMode };
            Items = new TabCollectionViewModel(this.NavigationContext, true, _spareSubTab);
            // When the component id is null or whitespace, the collection holds only the spares
            // sub-tab.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                Items.Add(new HdmPurchaseHistorySubTabViewModel(this.NavigationContext, this.SharedObject));
            }
        }

        /// <summary>
        /// The backing fields are cleared directly, so no property-change notification is raised
        /// through Set during cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_sharedObject != null)
            {
                this._sharedObject.Cleanup();
                this._sharedObject = null;
            }
            if (_items != null)
            {
                this._items.Cleanup();
                this._items = null;
            }
            if (_spareSubTab != null)
            {
                this._spareSubTab.Cleanup();
                this._spareSubTab = null;
            }
            this.ValuesChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
