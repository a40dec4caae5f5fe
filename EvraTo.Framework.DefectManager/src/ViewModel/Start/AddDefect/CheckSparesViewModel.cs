/*
 * Shows the spares of a component on a vessel in a filterable dialog and, once quantities are
 * entered, opens requisition creation with the parts to order. Refresh reads the vessel and
 * component ids from a parameter dictionary and loads the full list into a private paged
 * collection. When that load completes, a filtered subset sorted by component name is copied into
 * PartList for display. The IncludeChildComponents and IsCritical flags filter the full list again
 * whenever they change. The create-requisition command is enabled while any loaded part is dirty;
 * quantity and selection changes check it again, and running it sends every part with a positive
 * required quantity, whether filtered out or not, and then closes.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class CheckSparesViewModel : BaseNavigationViewModel
    {
        #region Class Variables

        /// <summary>
        /// Holds the full result of the last load; the filters read from it, and the requisition is
        /// built from it rather than from PartList.
        /// </summary>
        private CheckSparesScrollCollectionViewModel
            _localPartList;

        /// <summary>
        /// Set from the Refresh parameters; when child components are excluded, _componentId also
        /// decides which parts count as the component's own.
        /// </summary>
        private string
            _vesselId, _componentId;

        private bool
            _includeChildComponents, _isCritical;

        #endregion

        #region Constructor

        public CheckSparesViewModel()
            : base("Check Spares", "Check Spares dailogue box.", null)
        {

            // In the designer the list is the sample collection and the count is taken from it; at
            // run time both stay unset until the first load completes.
            if (IsInDesignMode)
            {
                PartList = new CheckSparesScrollCollectionViewModel();
                PartListCount = PartList.ItemsCount;
            }
        }

        #endregion

        #region bool IncludeChildComponents

        public bool IncludeChildComponents
        {
            get { return _includeChildComponents; }
            // Set returns true only on a real change, so assigning the same value does not filter
            // again; a change filters with the new value and the current critical flag.
            set
            {
                //Checks for change.
                if (Set(() => IncludeChildComponents, ref _includeChildComponents, value))
                {
                    UpdatePartList(value, _isCritical);
                }
            }
        }
        #endregion

        #region bool IsCritical

        public bool IsCritical
        {
            get { return _isCritical; }
            // Filters like IncludeChildComponents, keeping the current child-components flag.
            set
            {
                //Checks for change.
                if (Set(() => IsCritical, ref _isCritical, value))
                {
                    UpdatePartList(_includeChildComponents, value);
                }
            }
        }
        #endregion

        #region CheckSparesScrollCollectionViewModel PartList

        private CheckSparesScrollCollectionViewModel _partList;
        public CheckSparesScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }
        #endregion

        #region int PartListCount
        private int _partListCount;
        public int PartListCount
        {
            get { return _partListCount; }
            set { Set(() => PartListCount, ref _partListCount, value); }
        }
        #endregion

        #region Overriden Functions
        /// <summary>
        /// The parameters must be read before the list is created, because the new collection is
        /// built with the ids they supply.
        /// </summary>
        protected override void Refresh(object parameter)
        {

            ExtractParameters(parameter as Dictionary<string, string>);

            InitialiseLocalPartList();
        }
        /// <summary>
        /// Checks again whether the requisition command can run, then lets the base raise its own
        /// command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CreateRequisitionCommand != null)
            {
                CreateRequisitionCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog can close only once PartList exists and is not busy, so it cannot close
        /// before the first load has filled it.
        /// </summary>
        public override bool CanClose()
        {
            return PartList != null &&
                (!PartList.IsBusy);
        }
        #endregion

        #region RelayCommand CreateRequisitionCommand

        private RelayCommand _createRequisitionCommand;
        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the cache.
                return _createRequisitionCommand ??
                    (_createRequisitionCommand = new RelayCommand(
                    NavigateCreateRequisition, CanNavigateCreateRequisition));
            }
        }
        #endregion

        #region PartListLoaded
        /// <summary>
        /// Runs when the private collection finishes loading. Each part's quantity change is hooked
        /// to check the command again, and the shown list is filled with only the component's own
        /// parts, critical or not. Then the busy count raised in InitialiseLocalPartList is
        /// lowered.
        /// </summary>
        private void PartListLoaded()
        {
            _localPartList.ToList().ForEach(part => part.RaiseQuantityRequiredChanged += QuantityRequiredChanged);
            UpdatePartList(false, false);
            RemoveIsBusy();
        }
        #endregion

        #region UpdatePartList
        private void UpdatePartList(bool includeChildComponents, bool isCritical)
        {
            // Does nothing before the first load, since there is nothing to filter yet.
            if (_localPartList != null)
            {
                // A part passes when the critical flag is off or its IsCritical equals the
                // IsCritical property, and when child components are included or its ComponentId
                // equals _componentId. With both flags false, only the component's own parts
                // remain; with both true, every critical part remains.
                var partList = _localPartList.Where(part =>
                    (!isCritical || (part.IsCritical == IsCritical)) &&
                    (includeChildComponents || part.ComponentId == _componentId ))
                    .OrderBy(part => part.ComponentName).ToList();

                // The first call creates PartList from the filtered items; later calls reuse it
                // and replace its content, so bindings keep the same instance.
                if (PartList == null)
                {
                    PartList = new CheckSparesScrollCollectionViewModel(NavigationContext, partList);
                }
                else
                {
                    PartList.Clear();
                    PartList.AddRange(partList);
                }
                // Runs on every refill, so each filter change calls SetStartMarkDirty again on the
                // parts now shown.
                PartList.ToList().ForEach(x => x.SetStartMarkDirty());

                // Selection changes in the shown list check the command state again.
                PartList.ParentRaiseNavigationChangedCommand += RaiseCommandChanges;

                // The explicit raise notifies bindings even when the count is unchanged, which Set
                // alone does not do.
                PartListCount = PartList.ItemsCount;
                RaisePropertyChanged(() => PartListCount);
            }
        }
        #endregion

        #region ExtractParameters

        /// <summary>
        /// A null dictionary leaves both ids as they were; a non-null one must hold both keys,
        /// because the Dictionary indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        private void ExtractParameters(Dictionary<string, string> sparesParameters)
        {
            if (sparesParameters != null)
            {
                _vesselId = sparesParameters["VesselId"];

                _componentId = sparesParameters["ComponentId"];
            }
        }
        #endregion

        #region InitialiseLocalPartList

        /// <summary>
        /// Each call builds a new collection and subscribes PartListLoaded; the busy count raised
        /// here is lowered in PartListLoaded once OnRefreshComplete fires.
        /// </summary>
        private void InitialiseLocalPartList()
        {
            _localPartList = new CheckSparesScrollCollectionViewModel(NavigationContext, _vesselId, _componentId);
            _localPartList.OnRefreshComplete += PartListLoaded;
            AddIsBusy();
            _localPartList.Refresh();
        }
        #endregion
       
        #region QuantityRequiredChanged

        /// <summary>
        /// Hooked to every loaded part, so entering a quantity checks the command again.
        /// </summary>
        void QuantityRequiredChanged()
        {
            RaiseCommandChanges();
        }

        #endregion

        #region NavigateCreateRequisition

        /// <summary>
        /// Builds the list from _localPartList, so parts hidden by the current filters are still
        /// sent. Only parts with QuantityRequired above zero are copied: quantities 0, 2 and 5 give
        /// two entries. An empty list still navigates.
        /// </summary>
        private void NavigateCreateRequisition()
        {
            var defectSparesList = new System.Collections.Generic.List<VesselInventoryResponse>();
            if (_localPartList != null && _localPartList.Any())
            {
                foreach (var item in _localPartList)
                {
                    if (item.QuantityRequired > 0)
                        defectSparesList.Add(new VesselInventoryResponse
                        {
                            ComponentId = item.ComponentId,
                            ComponentName = item.ComponentName,
                            ComponentClassCode = item.ComponentClassCode,
                            ComponentMaker = item.ComponentMaker,
                            ComponentPostion = item.ComponentPostion,
                            DangerousGoodType = item.DangerousGoodType,
                            DrawingPosition = item.DrawingPosition,
                            EstimatedPrice = item.EstimatedPrice,
                            ExtraStock = item.ExtraStock,
                            IsCritical = item.IsCritical,
                            IsOperationalCritical = item.IsOperationalCritical,
                            IsDangerousGood = item.IsDangerousGood,
                            IsTechnicalCritical = item.IsTechnicalCritical,
                            LastPurchaseCost = item.LastPurchaseCost,
                            MakerReferenceNumber = item.MakerReferenceNumber,
                            MinimunStock = item.MinimunStock,
                            ModelName = item.ModelName,
                            MeasurUnit =item.MeasurUnit,
                            NewROBQuantity = item.NewROBQuantity,
                            OperationalMinimumQuantity = item.OperationalMinimumQuantity,
                            OrderLineId = item.OrderLineId,
                            OrderLineNumber = item.OrderLineNumber,
                            OrderNumber = item.OrderNumber,
                            PartName = item.PartName,
                            PlateSheetNumber = item.PlateSheetNumber,
                            PartId = item.PartId,
                            PendingOrderCount = item.PendingOrderCount,
                            QuantityEnquired = item.QuantityEnquired,
                            QuantityRequiredAsPerOPR = item.QuantityRequiredAsPerOPR,
                            QuantityRequiredasPerTech = item.QuantityRequiredasPerTech,
                            QuantityROB = item.QuantityROB,
                            RecommendedQuantity = item.RecommendedQuantity,
                            ReconditionedROBQuantity = item.ReconditionedROBQuantity,
                            ReorderLevel = item.ReorderLevel,
                            QuantityRequired = item.QuantityRequired,
                            SystemAreaName = item.SystemAreaName,
                            TechnicalMinimumQuantity = item.TechnicalMinimumQuantity,
                            VesselInventoryId = item.VesselInventoryId
                        });
                }
            }

            // The parameters mark the order line as a new one opened from this dialog, and the
            // dialog closes once navigation has been requested.
            var orderLineParameters = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = _componentId,
                OrderType = PurchaseOrderType.OrderLine,
                IsEditMode = false,
                NavigateToOrderLine = false,
                DefectSparesList = defectSparesList,
                IsFromCheckSpares = true,
                IsFromDefectManager=true
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(orderLineParameters);          

            CloseAfterSave();
        }

        /// <summary>
        /// Enabled only when a loaded list exists and at least one of its parts reports IsDirty.
        /// </summary>
        private bool CanNavigateCreateRequisition()
        {
            return _localPartList != null && _localPartList.Any(part => part.IsDirty);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Dirty flags are cleared on both lists before each is detached, cleaned and released;
        /// dropping the cached command means a later access builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.ToList().ForEach(part => part.ClearIsDirty());
                _partList.ParentRaiseNavigationChangedCommand -= RaiseCommandChanges;
                _partList.Cleanup();
                _partList = null;
            }
            if (_localPartList != null)
            {
                _localPartList.ToList().ForEach(part => part.ClearIsDirty());
                _localPartList.OnRefreshComplete -= PartListLoaded;
                _localPartList.Cleanup();
                _localPartList = null;
            }
            _createRequisitionCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
