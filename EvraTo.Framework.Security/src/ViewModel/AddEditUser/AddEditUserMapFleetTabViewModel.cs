/*
 * Builds and coordinates the four nested fleet-mapping sub-tabs (office, user, client, fleet) of
 * the add/edit user screen, giving each one the same navigation context, shared user-detail object
 * and user id. Each sub-tab gets CheckAnyMapFleetTabDirty as its _raise callback. When a sub-tab
 * invokes it, this class scans all four sub-tabs and, if any of them holds dirty mappings, invokes
 * its own _raise to pass the notice up to its owner. SetSave passes a save request down to every
 * sub-tab. Cleanup drops the callback and tears down the sub-tabs and the shared object.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set by the owner of this tab. It is invoked only when a dirty scan finds at least one
        /// changed mapping, and is never invoked for a clean result.
        /// </summary>
        public Action _raise;
        private string _userId;

        private TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }
        private UserDetailMainViewModel _sharedObject;
        public UserDetailMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        /// <summary>
        /// Result of the most recent dirty scan. It stays false until a sub-tab first calls back,
        /// and each scan overwrites it rather than accumulating.
        /// </summary>
        public bool _isAllMapFleetDitrty = false;
        public AddEditUserMapFleetTabViewModel(INavigationContext navigationContext, UserDetailMainViewModel sharedObject, string userId) : base(navigationContext, "MAP FLEET", true, false)
        {
            this._userId = userId;
            this.SharedObject = sharedObject;
            // Must run after _userId and SharedObject are assigned, because both values are handed
            // to every sub-tab as it is created.
            InitialiseTabItems();

        }

        public AddEditUserMapFleetTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "MAP FLEET", false)
        {
            // The sub-tabs built here get a null shared object, an empty user id and no _raise
            // callback. Outside design mode TabItems is left unset.
            if (this.IsInDesignMode)
            {
                var navigationContext = Common.Services.Default.NavigationContext.DesignContext();
                this.TabItems = new TabCollectionViewModel(this.NavigationContext);
                this.TabItems.Add(new AddEditUserMapFleetOfficeSubTabViewModel(navigationContext, null,""));
                this.TabItems.Add(new AddEditUserMapFleetUserSubTabViewModel(navigationContext, null, ""));
                this.TabItems.Add(new AddEditUserMapFleetClientSubTabViewModel(navigationContext, null,""));
                this.TabItems.Add(new AddEditUserMapFleetFleetSubTabViewModel(navigationContext, null, ""));
            }
        }

        private void InitialiseTabItems()
        {
            this.TabItems = new TabCollectionViewModel(NavigationContext);
            // Adding the sub-tabs in this order fixes their tab order and the order in which
            // SetSave reaches them.
            this.TabItems.Add(new AddEditUserMapFleetOfficeSubTabViewModel(NavigationContext, SharedObject, _userId) { _raise = CheckAnyMapFleetTabDirty });
            this.TabItems.Add(new AddEditUserMapFleetUserSubTabViewModel(NavigationContext, SharedObject, _userId) { _raise = CheckAnyMapFleetTabDirty });
            this.TabItems.Add(new AddEditUserMapFleetClientSubTabViewModel(NavigationContext, SharedObject, _userId) { _raise = CheckAnyMapFleetTabDirty });
            this.TabItems.Add(new AddEditUserMapFleetFleetSubTabViewModel(NavigationContext, SharedObject, _userId) { _raise = CheckAnyMapFleetTabDirty });         
        }
        private void CheckAnyMapFleetTabDirty()
        {
            bool isOfficeDirty = false;
            bool isUserDirty = false;
            bool isClientDirty = false;
            bool isFleetDirty = false;

            // Types are compared exactly with GetType, so a subclass of one of the sub-tab types
            // would match none of the branches. Each flag keeps the value from the last matching
            // item.
            foreach (TabItemViewModel item in this.TabItems)
            {
                if (item.GetType() == typeof(AddEditUserMapFleetOfficeSubTabViewModel))
                {
                    AddEditUserMapFleetOfficeSubTabViewModel officeViewModel = (AddEditUserMapFleetOfficeSubTabViewModel)item;
                  
                    // An available item counts as dirty only if it is also already mapped. For
                    // example, a dirty available item with IsAlreadyMapped false leaves
                    // isOfficeDirty false unless a mapped item is dirty.
                    isOfficeDirty = (officeViewModel.MappedFleetList != null && officeViewModel.MappedFleetList.Any() && officeViewModel.MappedFleetList.Any(x => x.IsDirty)) ||
                       (officeViewModel.AvailableFleetList != null && officeViewModel.AvailableFleetList.Any(x => x.IsAlreadyMapped && x.IsDirty));
                }
                if (item.GetType() == typeof(AddEditUserMapFleetUserSubTabViewModel))
                {
                    AddEditUserMapFleetUserSubTabViewModel userViewModel = (AddEditUserMapFleetUserSubTabViewModel)item;
                    // The user sub-tab has a single FleetList, so any dirty entry in it marks the
                    // tab dirty.
                    isUserDirty = userViewModel.FleetList != null && userViewModel.FleetList.Any() && userViewModel.FleetList.Any(x => x.IsDirty);
                }
                if (item.GetType() == typeof(AddEditUserMapFleetClientSubTabViewModel))
                {
                    AddEditUserMapFleetClientSubTabViewModel clienteViewModel = (AddEditUserMapFleetClientSubTabViewModel)item;
                   
                    // Same rule as the office tab: any dirty mapped item, or an available item
                    // that is both already mapped and dirty.
                    isClientDirty = (clienteViewModel.MappedFleetList != null && clienteViewModel.MappedFleetList.Any() && clienteViewModel.MappedFleetList.Any(x => x.IsDirty)) ||
                        (clienteViewModel != null && clienteViewModel.AvailableFleetList.Any() && clienteViewModel.AvailableFleetList.Any(y => y.IsAlreadyMapped && y.IsDirty));

                }

                if (item.GetType() == typeof(AddEditUserMapFleetFleetSubTabViewModel))
                {
                    AddEditUserMapFleetFleetSubTabViewModel fleetViewModel = (AddEditUserMapFleetFleetSubTabViewModel)item;
                  
                    // Same rule as the client tab, applied to the fleet sub-tab's lists.
                    isFleetDirty = (fleetViewModel.MappedFleetList != null && fleetViewModel.MappedFleetList.Any() && fleetViewModel.MappedFleetList.Any(x => x.IsDirty)) ||
                         (fleetViewModel != null && fleetViewModel.AvailableFleetList.Any() && fleetViewModel.AvailableFleetList.Any(y => y.IsAlreadyMapped && y.IsDirty));
                }
            }
            // One dirty sub-tab is enough. For example, office clean, user clean, client dirty and
            // fleet clean gives true.
            _isAllMapFleetDitrty = isOfficeDirty || isUserDirty || isClientDirty || isFleetDirty;
            if (_isAllMapFleetDitrty)
            {
                // A null callback is allowed. The flag is still updated even when no owner is
                // listening.
                if (_raise != null)
                {
                    _raise.Invoke();
                }
            }
        }
        public void SetSave()
        {
            // Each sub-tab is told to save in collection order. The dirty state is not checked
            // here, so clean sub-tabs are called too.
            foreach (TabItemViewModel item in this.TabItems)
            {
                if (item.GetType() == typeof(AddEditUserMapFleetOfficeSubTabViewModel))
                {
                    AddEditUserMapFleetOfficeSubTabViewModel officeViewModel = (AddEditUserMapFleetOfficeSubTabViewModel)item;
                    officeViewModel.SetSave();
                }
                if (item.GetType() == typeof(AddEditUserMapFleetUserSubTabViewModel))
                {
                    AddEditUserMapFleetUserSubTabViewModel userViewModel = (AddEditUserMapFleetUserSubTabViewModel)item;
                    userViewModel.SetSave();
                }
                if (item.GetType() == typeof(AddEditUserMapFleetClientSubTabViewModel))
                {
                    AddEditUserMapFleetClientSubTabViewModel clienteViewModel = (AddEditUserMapFleetClientSubTabViewModel)item;
                    clienteViewModel.SetSave();
                }

                if (item.GetType() == typeof(AddEditUserMapFleetFleetSubTabViewModel))
                {
                    AddEditUserMapFleetFleetSubTabViewModel fleetViewModel = (AddEditUserMapFleetFleetSubTabViewModel)item;
                    fleetViewModel.SetSave();
                }
            }        
        }
       
        public override void Cleanup()
        {
            // The callback is cleared first, so after this point no dirty notice from this
            // instance can reach the owner.
            if (_raise != null)
            {
                _raise = null;
            }
            if (this.TabItems != null)
            {
                // The collection is cleaned before the reference is dropped, so its sub-tabs get
                // their own teardown.
                this.TabItems.Cleanup();
                this.TabItems = null;
            }

            if (this.SharedObject != null)
            {
                // The shared object is cleaned up here even though it came from the caller and is
                // also held by the sub-tabs. Nothing may use it after this call.
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }
            // The base class is cleaned up last, after all state owned by this tab has been
            // released.
            base.Cleanup();
        }
    }
}
