/*
 * Drives the "Parts Used" step of a report-work-done wizard, where the user records spare parts
 * consumed or marked for reorder against the work order held in the shared
 * HDMReportWorkOrderViewModel. The part list is built when the step is first selected, from the
 * selected vessel's identifier and the shared data's ids. Its change events are forwarded so
 * wizard navigation and the Adjust Stock command re-evaluate. Stock results arrive as Messenger
 * messages tagged with this step's ID and are merged into the list, GoNext copies the qualifying
 * rows back into the shared data, and Cleanup unregisters the message and detaches events before
 * releasing the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Wizard step whose SharedData is the report work order view model; the base class receives
    /// the step title "Parts Used" and the action used to refresh wizard commands.
    /// </summary>
    [Obsolete]
    public class HotelPartUsedWizardStepViewModel : WizardStepViewModel<HDMReportWorkOrderViewModel>
    {
        #region Members

        private bool _isEditReportWorkDone;

        #endregion

        #region Public Properties
        /// <summary>
        /// Only its Identifier is read here, as the vessel id for the part list query and for the
        /// stock navigation parameters.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        /// <summary>
        /// Null until OnSelected runs with a vessel and shared data; GoNext, CanGoNext and the
        /// command checks all treat null as an empty list.
        /// </summary>
        private HotelPartCollectionViewModel _partList;
        public HotelPartCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        private HotelPartDetailsViewModel _partDetailView;
        public HotelPartDetailsViewModel PartDetailView
        {
            get { return _partDetailView; }
            set { Set(() => PartDetailView, ref _partDetailView, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private ComponentSearchResponseViewModel _componentDetail;
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Built on first read, so PartDetailView must already exist (OnSelected creates it)
        /// because InitialiseContextMenu reads its ShowDetailsMenu.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        private RelayCommand _adjustStockCommand;
        public RelayCommand AdjustStockCommand
        {
            // Created lazily with CanNavigateAdjustStock as its guard, so it is enabled only while
            // a part row is selected.
            get { return _adjustStockCommand ?? (_adjustStockCommand = new RelayCommand(NavigateAdjustStock, CanNavigateAdjustStock)); }
        }

        #region Constructors
        public HotelPartUsedWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction,
            HDMReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool isEditReportWorkDone)
            : base(context, "Parts Used", raiseCommandChangesAction, sharedData)
        {
            // The token is this step's ID, so only stock lists sent with that same ID reach
            // AddLocationAndAdjustStock; Cleanup unregisters with the same token.
            Messenger.Default.Register<List<SearchPartResponseViewModel>>(this, ID, AddLocationAndAdjustStock);
            SelectedVessel = selectedVessel;
            _isEditReportWorkDone = isEditReportWorkDone;
        }

        /// <summary>
        /// Parameterless constructor for the designer: sample vessel, component and work order data
        /// are filled in only when IsInDesignMode is true, otherwise the step is left empty.
        /// </summary>
        public HotelPartUsedWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Parts Used")
        {
            if (IsInDesignMode)
            {
                PartList = new HotelPartCollectionViewModel();
                PartDetailView = new HotelPartDetailsViewModel();

                SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.MarineSeaPort
                };

                var context = NavigationContext.DesignContext();

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "MAIN PROPULSION & MANVOURING SYSTEM"
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Propulsion Engine (Slow Speed)"
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Engine"
                    }, context),
                };

                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                this.SharedData = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder() 
                { 
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true
                }, context);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes two views of the list into the shared data: PartsUsed gets only rows that are
        /// dirty and either have a used quantity or are marked for order with a reorder quantity,
        /// while SparePartsUsed takes the same filter without the dirty check. For example, an
        /// unchanged row with QuantityUsed 2 goes into SparePartsUsed but not PartsUsed. If
        /// PartList is null or empty, both shared values are left as they were.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (PartList != null && PartList.Any())
                {
                    SharedData.Entity.PartsUsed = PartList.Where(x => x.IsDirty && (x.QuantityUsed.HasValue || (x.IsMarkForOrder && x.ReorderQuantity.HasValue))).Select(x => x.Entity).ToList();
                    SharedData.SparePartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(NavigationContext, PartList.Where(x => (x.QuantityUsed.HasValue || (x.IsMarkForOrder && x.ReorderQuantity.HasValue))).Select(y => y));
                }
            }
        }

        /// <summary>
        /// When the shared data says spares are required, at least one row must have QuantityUsed
        /// above zero (a null quantity compares as false), and every row marked for order must pass
        /// its own Validate. With SparesRequired false and nothing marked for order the step can
        /// always move on.
        /// </summary>
        public override bool CanGoNext()
        {

            var CanClose = true;

            if (SharedData != null && SharedData.SparesRequired.HasValue && SharedData.SparesRequired.Value)
                CanClose = PartList != null && (PartList.Any(x => x.QuantityUsed > 0));

            if (PartList != null && PartList.Any(x => x.IsMarkForOrder))
            {
                CanClose = CanClose && (PartList != null && PartList.Where(x => x.IsMarkForOrder).All(x => x.Validate()));
            }

            return CanClose;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs each time the step is selected, but the PartList == null check means the list and
        /// detail view are created and loaded once, so returning to the step keeps the user's
        /// edits.
        /// </summary>
        protected override void OnSelected()
        {
            if (SelectedVessel != null && SharedData != null && PartList == null)
            {
                PartList = new HotelPartCollectionViewModel(NavigationContext, SelectedVessel.Identifier, SharedData.PtrId, SharedData.HrwId, SharedData.HdwId);
                // Both handlers are attached: the base RaiseCommandChanges re-evaluates wizard
                // navigation and RaiseCommandChanged refreshes AdjustStockCommand; Cleanup
                // detaches both.
                PartList.RaiseCommandChanged += RaiseCommandChanges;
                PartList.RaiseCommandChanged += RaiseCommandChanged;
                PartList.Refresh();
                PartDetailView = new HotelPartDetailsViewModel(NavigationContext, false, SharedData.PtrId);
            }
        }

        /// <summary>
        /// The second entry is the first item of the detail view's ShowDetailsMenu, which
        /// FirstOrDefault turns into null when that menu is empty.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Adjust Stock",
                    Command = AdjustStockCommand,
                    Icon = new ResourceIcon("AdjustStockGeometry")
                },
                PartDetailView.ShowDetailsMenu.FirstOrDefault(),
            };
        }

        private bool CanNavigateAdjustStock()
        {
            return PartList != null && PartList.SelectedItem != null;
        }

        /// <summary>
        /// Wraps the selected row as a one-item SearchPartResponseViewModel list and sets ParentId
        /// to this step's ID, the token under which the constructor listens for stock lists.
        /// </summary>
        private void NavigateAdjustStock()
        {
            var selectedItemCollection = new List<SearchPartResponseViewModel>();
            selectedItemCollection.Add(TransformSelectedItem(PartList.SelectedItem));

            var navParams = new CommonViewNavigationParameter()
            {
                VesselId = _selectedVessel.Identifier,
                ParentId = ID,
                SelectedItem = selectedItemCollection,
                IsFinalSave = false
            };
        }

        /// <summary>
        /// Converts a list row back into a search response. ComponentName and PartName both take
        /// VesselInventoryName, which is the field AddLocationAndAdjustStock compares with
        /// ComponentName when matching rows without a PilId. MinimumStock and NewStockValue are not
        /// carried over.
        /// </summary>
        private SearchPartResponseViewModel TransformSelectedItem(HotelDefectComponentSparesViewModel SelectedItem)
        {
            return new SearchPartResponseViewModel(new SearchPartResponse()
            {
                AdjustStock = SelectedItem.AdjustStock,
                AvailableStock = SelectedItem.AvailableStock,
                ComponentId = SelectedItem.PtrId,
                Condition = SelectedItem.Condition,
                DrawingPosition = SelectedItem.DrawingPosition,
                IsCertificateRequired = SelectedItem.IsCertificateRequired,
                IsCritical = SelectedItem.IsCritical,
                IsDangerousGoods = SelectedItem.IsDangerousGoods,
                IsMarkedForReorder = SelectedItem.IsMarkForOrder,
                Location = SelectedItem.Location,
                LocationId = SelectedItem.PltId,
                MakerReferenceNumber = SelectedItem.MakerReferenceNumber,
                MeasurUnit = SelectedItem.MeasurementUnit,
                MlaId = SelectedItem.MlaId,
                OperationalMinimumStock = SelectedItem.OperationalMinimumStock,
                PartId = SelectedItem.ParId,
                ComponentName = SelectedItem.VesselInventoryName,
                PilId = SelectedItem.PilId,
                PartName = SelectedItem.VesselInventoryName,
                PlateSheetNumber = SelectedItem.PlateSheetNumber,
                QuantityUsed = SelectedItem.QuantityUsed,
                Remarks = SelectedItem.Remark,
                ReorderQuantity = SelectedItem.ReorderQuantity,
                VesselInventoryId = SelectedItem.VivId
            }, NavigationContext);
        }

        /// <summary>
        /// Merges a received stock list into PartList. Items with a PilId update the stock figures
        /// of the row with the same PilId and are otherwise ignored. Items without one first look
        /// for a row with no PilId that matches on eight fields; if none matches, a new row is
        /// inserted at the top and one old row with a blank PltId and the same VivId is removed. An
        /// empty or null list changes nothing.
        /// </summary>
        private void AddLocationAndAdjustStock(List<SearchPartResponseViewModel> partsList)
        {
            if (partsList != null && partsList.Any())
            {
                if (PartList != null)
                {
                    foreach (var item in partsList)
                    {
                        //If Vessel component selected with Location
                        if (!string.IsNullOrWhiteSpace(item.PilId))
                        {
                            // Only AvailableStock and AdjustStock are copied; quantities and
                            // reorder flags on the existing row stay as the user entered them.
                            var existingItem = PartList.Where(x => x.PilId == item.PilId).FirstOrDefault();

                            if (existingItem != null)
                            {
                                existingItem.AvailableStock = item.AvailableStock;
                                existingItem.AdjustStock = item.AdjustStock;
                            }
                        }
                        //If Vessel component selected without Location i.e. Component without location
                        else
                        {
                            // Every field must match exactly, including PltId against LocationId
                            // and MlaId, so a single differing value sends the item down the
                            // insert-and-replace path.
                            var existingItem = PartList.Where(x => x.PilId == null &&
                                                            x.VivId == item.VesselInventoryId &&
                                                            x.VesselInventoryName == item.ComponentName &&
                                                            x.MakerReferenceNumber == item.MakerReferenceNumber &&
                                                            x.DrawingPosition == item.DrawingPosition &&
                                                            x.PlateSheetNumber == item.PlateSheetNumber &&
                                                            x.PltId == item.LocationId &&
                                                            x.MlaId == item.MlaId).FirstOrDefault();

                            //Component is already present but with no vessel location so update the data only
                            if (existingItem != null)
                            {
                                existingItem.AvailableStock = item.AvailableStock;
                                existingItem.AdjustStock = item.AdjustStock;
                            }
                            //Component has got the vessel location so now we are removing the old one and replacing it with the one with location,
                            //Also performing Stock Adjustance.
                            else
                            {
                                // Inserting at index 0 keeps the newly located part at the top of
                                // the list the user sees.
                                var newEntry = new HotelDefectComponentSparesViewModel(CreateEntity(item.Entity), NavigationContext);
                                PartList.Insert(0, newEntry);

                                // This lookup runs after the insert, so it must skip the row just
                                // added.
                                var oldEntry = PartList.FirstOrDefault(x => x != newEntry && string.IsNullOrWhiteSpace(x.PltId) &&
                                    x.VivId == item.VesselInventoryId);

                                if (oldEntry != null)
                                {
                                    PartList.Remove(oldEntry);
                                }
                            }
                        }
                    }
                }
                else
                {
                    PartList.AddRange(partsList.Select(x => new HotelDefectComponentSparesViewModel((CreateEntity(x.Entity)), NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Field-by-field mapping from search response to the stored spares entity, renaming
        /// LocationId to PltId, ComponentId to PtrId, PartName to VesselInventoryName and
        /// MinimunStock to MinimumStock.
        /// </summary>
        private HotelDefectComponentSpares CreateEntity(SearchPartResponse entity)
        {
            return new HotelDefectComponentSpares()
            {
                AdjustStock = entity.AdjustStock,
                AvailableStock = entity.AvailableStock,
                Condition = entity.Condition,
                DrawingPosition = entity.DrawingPosition,
                IsCertificateRequired = entity.IsCertificateRequired,
                IsCritical = entity.IsCritical,
                IsDangerousGoods = entity.IsDangerousGoods,
                IsMarkForOrder = entity.IsMarkedForReorder,
                Location = entity.Location,
                MakerReferenceNumber = entity.MakerReferenceNumber,
                MeasurementUnit = entity.MeasurUnit,
                MinimumStock = entity.MinimunStock,
                MlaId = entity.MlaId,
                NewStockValue = entity.NewStock,
                OperationalMinimumStock = entity.OperationalMinimumStock,
                ParId = entity.PartId,
                PilId = entity.PilId,
                PlateSheetNumber = entity.PlateSheetNumber,
                PltId = entity.LocationId,
                PtrId = entity.ComponentId,
                QuantityUsed = entity.QuantityUsed,
                Remark = entity.Remarks,
                ReorderQuantity = entity.ReorderQuantity,
                VesselInventoryName = entity.PartName,
                VivId = entity.VesselInventoryId
            };
        }

        /// <summary>
        /// Reads the backing field rather than the property so the lazy getter does not create the
        /// command just to refresh it.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (_adjustStockCommand != null)
            {
                _adjustStockCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Unregisters the message first so no stock list can arrive mid-teardown. Event handlers
        /// are detached before PartList.Cleanup so the list no longer calls back into this step,
        /// child view models are cleaned up and released, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<SearchPartResponseViewModel>>(this, ID, AddLocationAndAdjustStock);

            if (PartList != null)
            {
                PartList.RaiseCommandChanged -= RaiseCommandChanged;
                PartList.RaiseCommandChanged -= RaiseCommandChanges; ;
                PartList.Cleanup();
                PartList = null;
            }

            if (PartDetailView != null)
            {
                PartDetailView.Cleanup();
                PartDetailView = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (_contextMenu != null)
            {
                // Clearing before nulling empties the list for any binding that still holds a
                // reference to it.
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_adjustStockCommand != null)
            {
                _adjustStockCommand = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
