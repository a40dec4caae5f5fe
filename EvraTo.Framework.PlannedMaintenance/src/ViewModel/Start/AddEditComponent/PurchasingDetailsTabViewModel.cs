/*
 * Presents the purchasing details tab for a component as a container of a purchasing details sub
 * tab and a purchase sub tab, both built from the same shared component object. The purchasing
 * details sub tab is also kept in a field, so view mode, save marking and control enabling can be
 * pushed to it directly. Its supplier change callback marks this tab dirty and raises
 * ValuesChanged, which is the callback handed in by the constructor. Cleanup releases the shared
 * object, the sub tab collection and the direct sub tab reference.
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
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class PurchasingDetailsTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        public Action ValuesChanged;
        private string _componentId;
        private string _vesselId;
        private PurchasingDetailsSubTabViewModel _purchasingDetailsSubTab;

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
                // Set returns true only when the value actually changes, so the sub tab is updated
                // only on a real change, and not at all before InitialiseTabs has created it.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    if (_purchasingDetailsSubTab != null) { _purchasingDetailsSubTab.IsInViewMode = value; }
                }
            }
        }

        #endregion

        #region Constructor

        public PurchasingDetailsTabViewModel(INavigationContext context, string componentId, ComponentMainViewModel sharedObject, string vesselId, Action _valuesChanged)
            : base(context, "PURCHASING DETAILS", true, false)
        {
            ValuesChanged = _valuesChanged;
            _componentId = componentId;
            SharedObject = sharedObject;
            _vesselId = vesselId;
            // Runs after the fields are stored because the sub tabs are built from them. View mode
            // has not been set yet, so the sub tab starts with the default value false.
            InitialiseTabs();
        }

        public PurchasingDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PURCHASING DETAILS", false)
        {
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), new PurchasingDetailsSubTabViewModel(), new PurchaseSubTabViewModel());
            }
        }

        public void SetSave()
        {
            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel tab in Items)
                {
                    // Matches the exact type, so only the purchasing details sub tab is told to
                    // save.
                    if (tab.GetType() == typeof(PurchasingDetailsSubTabViewModel))
                    {
                        ((PurchasingDetailsSubTabViewModel)tab).SetSave();
                    }
                }
            }
        }

        #endregion

        #region Methods

        private void InitialiseTabs()
        {
            _purchasingDetailsSubTab = new PurchasingDetailsSubTabViewModel(NavigationContext, _componentId, SharedObject, _vesselId)
            {
                IsInViewMode = IsInViewMode,
                OnSelectedSupplierChange = RaiseValuesChanged
            };

            Items = new TabCollectionViewModel(NavigationContext, true, _purchasingDetailsSubTab, new PurchaseSubTabViewModel(NavigationContext, SharedObject));
        }

        /// <summary>
        /// Performs a Values Changed operation
        /// </summary>
        public void RaiseValuesChanged()
        {
            // Dirty marking happens before the callback, and it still happens when no callback was
            // supplied.
            AddIsDirty();

            if (ValuesChanged != null) { ValuesChanged(); }
        }

        public void SetControlEnabilities()
        {
            if (_purchasingDetailsSubTab != null)
            {
                _purchasingDetailsSubTab.SetControlEnabilities();
            }
        }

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

            // The sub tab is also cleaned through its own field after the collection, and the
            // field is nulled so IsInViewMode and SetControlEnabilities no longer reach it.
            if (_purchasingDetailsSubTab != null)
            {
                _purchasingDetailsSubTab.Cleanup();
                _purchasingDetailsSubTab = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
