/*
 * Provides the ITEMS tab of the landing form confirmation, holding a collection of landing items
 * tied to a shared detail object. The constructor builds the collection for the shared object's
 * vessel and landing form, wires its callbacks and refreshes it, and subscribes to the shared
 * object's port and company changes so they are copied onto the collection. Validate requires at
 * least one undeleted item and, for landing types other than calibration, a receiving port and
 * agent on each undeleted item returning to the vessel. SetSave copies the package count and
 * appends the undeleted item entities onto the shared entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm
{
    public class ConfirmLandingFormItemsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// ExternalChanges is forwarded from the collection; OnItemsListChanged receives the item
        /// count and the distinct package count, in that order.
        /// </summary>
        public Action ExternalChanges;
        public Action<int, int> OnItemsListChanged;
        private string _vesselId;
        private ConfirmLandingFormDetailViewModel _sharedObject;

        public ConfirmLandingFormDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private LandingItemEntityCollection _landingItems;

        #region Properties
        public LandingItemEntityCollection LandingItems
        {
            get { return _landingItems; }
            set { Set(() => LandingItems, ref _landingItems, value); }
        }
        #endregion

        public ConfirmLandingFormItemsTabViewModel(Common.Services.INavigationContext context, ConfirmLandingFormDetailViewModel sharedObject, string landingFormTitle)
            : base(context, "ITEMS", true)
        {
            // Null-conditional reads mean a null shared object gives null vessel and form ids
            // rather than an exception.
            _vesselId = sharedObject?.VesId;
            SharedObject = sharedObject;
            Parameter = sharedObject;
            // The field is always null at this point, so each construction builds a new
            // collection.
            if (_landingItems == null)
            {
                _landingItems = new LandingItemEntityCollection(NavigationContext, _vesselId, SharedObject?.LfdId, landingFormTitle)
                {
                    ExternalChanges = RaiseExternalChanges,
                    OnPackageCountChanged = GetItemsAndPackageCount,
                    VesselName = SharedObject?.VesselName

                };
                // After each refresh the current port and agent details are copied onto the loaded
                // items.
                _landingItems.OnRefreshComplete = UpdateLandingPortAndCompanyDetails;

            }
            _landingItems.Refresh();
            if (SharedObject != null)
            {
                SharedObject.OnLandingPortAndCompanyDetailsChanged += UpdateLandingPortAndCompanyDetails;
            }
        }

        public ConfirmLandingFormItemsTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "ITEMS")
        {
            if (IsInDesignMode)
            {

            }
        }

        public override bool Validate()
        {
            bool result = true;
            // Replaces the initial true: for example two items both marked deleted give false and
            // the warning.
            result = _landingItems != null && _landingItems.Where(item => item.IsDeleted == false).Any();
            if (!result)
            {
                ShowAtleasetOnItemNeededMessage();
            }
            //Check if return back to vessel against all landing item , if not , error..
            if ( LandingItems != null &&  LandingItems.Any() && SharedObject!= null
                 && SharedObject.MlaIdLandingType != EnumsHelper.GetKeyValue(LandingFormType.LandingForCalibration))
            {
                // An undeleted item with ReturnBackToVessel true but a blank receiving port or
                // agent fails; a null ReturnBackToVessel counts as false.
                if (LandingItems.Any(x => !x.IsDeleted && x.ReturnBackToVessel.GetValueOrDefault()
                                            && (string.IsNullOrWhiteSpace(x.ReceivingPosId)
                                                || string.IsNullOrWhiteSpace(x.ReceivingAgentCmpId))))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "All the landing items returning back to vessel must have returning details.");
                    result = false;
                }
            }

            // Both warnings can appear in one call; the tab passes only if its own checks and the
            // base validation both succeed.
            IsTabValid = result;
            return base.Validate() && IsTabValid;
        }

        private void ShowAtleasetOnItemNeededMessage()
        {
            VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one item is needed to save landing form.");
        }

        private void UpdateLandingPortAndCompanyDetails()
        {
            // Skipped while the collection is empty; OnRefreshComplete applies the details once
            // items exist.
            if (LandingItems != null && LandingItems.Any() && SharedObject != null)
            {
                LandingItems.LandingPortDetails = SharedObject.PortHeader;
                LandingItems.LandingAgentCmpId = SharedObject.LandedWithAgentCmpId;
                LandingItems.LandingAgentCmpName = SharedObject.LandedWithAgentCompanyName;
            }
        }

        public void SetSave()
        {
            if (_sharedObject != null && _landingItems != null)
            {
                // Set even when no items remain, so a list of deleted items saves zero packages.
                _sharedObject.TotalPackages = _landingItems.DistinctPackageCount;
                // Add new landing items
                if (_sharedObject.Entity != null && _landingItems.Where(x => !x.IsDeleted).Any())
                {
                    if (_sharedObject.Entity.LandingItems == null)
                    {
                        _sharedObject.Entity.LandingItems = new List<LandingFormItemDetail>();
                    }
                    // Appends to any entities already in the list without removing them.
                    _sharedObject.Entity.LandingItems.AddRange(_landingItems.Where(x => !x.IsDeleted).Select(l => l.Entity));
                    
                }
            }
        }



        public bool IsTabDirty()
        {
            // Dirty when the tab, the collection or any single item is dirty.
            return IsDirty ||
                (_landingItems != null &&
                (_landingItems.IsDirty || _landingItems.Any(item => item.IsDirty)));
        }

        void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }

        void GetItemsAndPackageCount()
        {
            if (OnItemsListChanged != null)
            {
                // Zero counts are reported when the collection is null.
                int items = _landingItems != null ? _landingItems.ItemsCount : 0;
                int packages = _landingItems != null ? _landingItems.DistinctPackageCount : 0;
                OnItemsListChanged(items, packages);
            }
        }

        /// <summary>
        /// Cleans up the shared detail object as well as the collection, then clears the callbacks.
        /// </summary>
        public override void Cleanup()
        {
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            ExternalChanges = null;
            OnItemsListChanged = null;
            base.Cleanup();
        }
    }
}
