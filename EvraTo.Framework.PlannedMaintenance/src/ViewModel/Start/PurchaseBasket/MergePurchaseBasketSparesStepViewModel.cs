/*
 * A wizard step that loads purchase basket spare parts for the component ids picked earlier in the
 * shared merge request, lets the user tick some, and writes the ticked entities back into that
 * request. Each time the step is selected it builds a new part list, handing it the wizard's
 * RaiseCommandChanges as its OnSelection callback. CanGoNext and GoNext both read the selected
 * items of that list. Cleanup releases the child view models and the cached command.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket
{
    public class MergePurchaseBasketSparesStepViewModel : WizardStepViewModel<MergePurchaseBasketRequestViewModel>
    {
        #region Member

        /// <summary>
        /// Set only from the navigation parameter in the main constructor; it stays null otherwise
        /// and is passed as is to each new part list.
        /// </summary>
        private string _vesselId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }

            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }

            set
            {
                Set(() => ComponentDetail, ref _componentDetail, value);
            }
        }

        #endregion

        private PurchaseBasketScrollCollectionViewModel _partList;
        public PurchaseBasketScrollCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }

            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        #region Commands

        /// <summary>
        /// Created on the first read of NavigateComponentDetailCommand and reused after that;
        /// Cleanup nulls it, so a later read builds a new command.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand =>
            _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        #endregion

        #region Constructors

        /// <summary>
        /// The step title is "Merge Spares"; sharedObject is the request that GoNext writes into
        /// through SharedData.
        /// </summary>
        public MergePurchaseBasketSparesStepViewModel(INavigationContext navigationContext, PMSNavigationParameter navigationParameter, Action raiseCommandChanges, MergePurchaseBasketRequestViewModel sharedObject) : base(navigationContext, "Merge Spares", raiseCommandChanges, sharedObject)
        {
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
            }
        }

        /// <summary>
        /// Design-time constructor; only in design mode does it give the view an empty part list to
        /// bind to.
        /// </summary>
        public MergePurchaseBasketSparesStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Merge Spares")
        {
            if (IsInDesignMode)
            {
                PartList = new PurchaseBasketScrollCollectionViewModel();
            }
        }

        #endregion

        #region Override

        protected override void OnSelected()
        {
            // GetParts replaces the whole list, so coming back to this step drops any ticks made
            // earlier.
            GetParts();

            base.OnSelected();
        }

        #endregion

        public override bool CanGoNext()
        {
            // False while the list is null or empty, so Next stays disabled until at least one
            // part is ticked.
            return PartList != null && PartList.Any(x => x.IsSelected);
        }

        public override void GoNext()
        {
            // When nothing is ticked, ItemsToMerge keeps its previous value. For example, with
            // five parts of which two are ticked, it becomes a list of those two entities in list
            // order.
            if (PartList != null && PartList.Any(x => x.IsSelected))
            {
                SharedData.Entity.ItemsToMerge = PartList.Where(x => x.IsSelected).Select(y => y.Entity).ToList();
            }
        }

        #region Private Method

        private void GetParts()
        {
            PartList = new PurchaseBasketScrollCollectionViewModel(NavigationContext, _vesselId) { OnSelection = RaiseCommandChanges };
            // Without any selected component ids the new list is never filled, so it stays empty
            // and CanGoNext returns false.
            if (SharedData != null && SharedData.SelectedComponentIds != null && SharedData.SelectedComponentIds.Any())
            {
                PartList.GetPurchaseBasketSpareParts(SharedData.SelectedComponentIds);
            }
        }

        private void NavigateComponentDetail()
        {
            // The null-conditional reads give a null Identifier and DisplayText when the header or
            // its vessel detail is missing, instead of throwing.
            var vesselMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = _vesselHeaderDetail?.VesselDetail?.Id,
                DisplayText = _vesselHeaderDetail?.VesselDetail?.Name
            };
            // Navigation happens only when a component detail with a non-blank id is present;
            // otherwise the command does nothing.
            if (ComponentDetail != null && !string.IsNullOrWhiteSpace(ComponentDetail.ComponentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, ComponentDetail.ComponentId, null, vesselMenuItem, null, true);
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Each child view model is cleaned up and then dropped; the hierarchy list has no
            // Cleanup, so it is only cleared.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            _navigateComponentDetailCommand = null;

            // The base cleanup runs last, after this step's own references are released.
            base.Cleanup();
        }
        #endregion
    }
}
