/*
 * Backs the items tab of a landing form by keeping a LandingItemEntityCollection of item view
 * models for the shared form detail. The constructor fills the collection from the item list
 * passed in, or else asks it to Refresh. Port and agent company details are copied from the shared
 * detail into the collection after a refresh, after the passed-in items are added, and whenever
 * the shared detail raises its change event. Collection callbacks are passed on through
 * ExternalChanges and OnItemsListChanged. SetSave copies new or edited items into the shared
 * entity, and Cleanup releases the shared object and the collection.
 */
namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm
{
    #region Namespace
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.LandingForm;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    #endregion Namespace

    public class LandingFormItemsTabViewModel : TabItemViewModel
    {
        #region Public Events

        /// <summary>
        /// Raised through RaiseExternalChanges, which is set as the collection's ExternalChanges
        /// callback. Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Receives the item count and the distinct package count, in that order, each time the
        /// collection reports a change in package count.
        /// </summary>
        public Action<int, int> OnItemsListChanged;

        #endregion Public Events

        #region Private Member

        private string _vesselId;

        private string _landingFormTitle;

        private List<LandingFormItemDetail> _landingItemsFromBasket;

        #endregion Private Member

        #region Public Property

        public LandingFormDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                this.Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private LandingFormDetailViewModel _sharedObject;

        public LandingItemEntityCollection LandingItems
        {
            get
            {
                return _landingItems;
            }

            set
            {
                this.Set(() => LandingItems, ref _landingItems, value);
            }
        }

        private LandingItemEntityCollection _landingItems;

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }

            set
            {
                this.Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private bool _isInViewMode;

        #endregion Public Property

        #region Constructor

        public LandingFormItemsTabViewModel(INavigationContext context, LandingFormDetailViewModel sharedObject, string landingFormTitle, List<LandingFormItemDetail> landingItems) :
            base(context, "ITEMS", true, false)
        {
            _vesselId = sharedObject?.VesId;
            _landingFormTitle = landingFormTitle;
            _landingItemsFromBasket = landingItems;
            SharedObject = sharedObject;
            Parameter = sharedObject;

            if (_landingItems == null)
            {
                // The callbacks are set here so that events raised by the collection reach this
                // tab.
                _landingItems = new LandingItemEntityCollection(NavigationContext, _vesselId, SharedObject?.LfdId, landingFormTitle, SharedObject?.MlaIdLandingType)
                {
                    ExternalChanges = new Action(RaiseExternalChanges),
                    OnPackageCountChanged = new Action(GetItemsAndPackageCount),
                    VesselName = SharedObject?.VesselName
                };

                // Runs when the collection finishes a refresh. This covers the Refresh branch
                // below, where no details are copied directly.
                _landingItems.OnRefreshComplete = new Action(UpdateLandingPortAndCompanyDetails);
            }

            if (landingItems != null && landingItems.Any())
            {
                // Each passed-in item is wrapped in a view model that uses this tab's navigation
                // context.
                _landingItems.AddRange(landingItems.Select(item => new LandingFormItemDetailViewModel(item, base.NavigationContext)));



                // ToList iterates over a snapshot of the collection. The lookup is rebuilt from
                // each item's stored reason id and name, so items with a blank reason id keep no
                // selection.
                _landingItems.ToList().ForEach(item =>
                {
                    if (!string.IsNullOrWhiteSpace(item.MlaIdLandingReason))
                    {
                        item.SetLandingReason(new MaintenanceAttributeLookup { AttributeId = item.MlaIdLandingReason, AttributeName = item.LandingReason });
                    }
                });

                // This branch does not go through Refresh, so the package count is recalculated
                // and the details are copied here instead.
                _landingItems.UpdateDistinctPackageCount();
                UpdateLandingPortAndCompanyDetails();
            }
            else
            {
                _landingItems.Refresh();
            }

            if (SharedObject != null)
            {
                SharedObject.OnLandingPortAndCompanyDetailsChanged += UpdateLandingPortAndCompanyDetails;
            }
        }

        /// <summary>
        /// Uses the design-time context and builds no collection, so LandingItems stays null.
        /// </summary>
        public LandingFormItemsTabViewModel() :
          base(Common.Services.Default.NavigationContext.DesignContext(), "ITEMS", true, false)
        {
        }

        #endregion Constructor

        public override bool Validate()
        {
            bool isVaild = true;

            // Needs at least one item that is not deleted. For example, two items that are both
            // deleted give false, show the warning and mark the tab invalid. The method returns
            // true only if the base validation also passes.
            isVaild = _landingItems != null && _landingItems.Any(item => !item.IsDeleted);

            if (!isVaild)
            {
                ShowAtleasetOnItemNeededMessage();
            }

            IsTabValid = isVaild;

            return base.Validate() && IsTabValid;
        }

        private void UpdateLandingPortAndCompanyDetails()
        {
            // Nothing is copied while the collection is empty or there is no shared detail.
            if (LandingItems != null && LandingItems.Any() && SharedObject != null)
            {
                LandingItems.LandingPortDetails = SharedObject.PortHeader;
                LandingItems.LandingAgentCmpId = SharedObject.LandedWithAgentCmpId;
                LandingItems.LandingAgentCmpName = SharedObject.LandedWithAgentCompanyName;
            }
        }

        private void ShowAtleasetOnItemNeededMessage()
        {
            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, ("Atleast one item is needed to save landing form."));
        }

        /// <summary>
        /// Sets the form's total packages from the distinct package count. Then appends the
        /// entities of items that are dirty or have a blank LfiId to the shared entity's list,
        /// creating that list if needed. For example, with one new item, one edited item and one
        /// unchanged item, two entities are appended.
        /// </summary>
        public void SetSave()
        {
            if (_sharedObject != null && _landingItems != null)
            {
                _sharedObject.TotalPackages = _landingItems.DistinctPackageCount;

                if (_sharedObject.Entity != null && _landingItems.Any(item => item.IsDirty || string.IsNullOrWhiteSpace(item.LfiId)))
                {
                    if (_sharedObject.Entity.LandingItems == null)
                    {
                        _sharedObject.Entity.LandingItems = new List<LandingFormItemDetail>();
                    }

                    _sharedObject.Entity.LandingItems.AddRange(_landingItems.Where(item => item.IsDirty || string.IsNullOrWhiteSpace(item.LfiId)).Select(l => l.Entity));
                }
            }
        }

        public bool IsTabDirty()
        {
            // && binds tighter than ||, so the tab is dirty if its own flag is set, or if the
            // collection exists and either it or any of its items is dirty.
            return IsDirty || _landingItems != null && (_landingItems.IsDirty || _landingItems.Any(item => item.IsDirty));
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        private void GetItemsAndPackageCount()
        {
            if (OnItemsListChanged != null)
            {
                // Both counts fall back to zero when the collection is null, such as after
                // Cleanup.
                int itemsCount = _landingItems != null ? _landingItems.ItemsCount : 0;
                int packageCount = _landingItems != null ? _landingItems.DistinctPackageCount : 0;

                OnItemsListChanged(itemsCount, packageCount);
            }
        }

        /// <summary>
        /// Cleans up and clears the shared object and the collection, then clears both outgoing
        /// delegates so no outside handler is called again, and only then calls the base cleanup.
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
