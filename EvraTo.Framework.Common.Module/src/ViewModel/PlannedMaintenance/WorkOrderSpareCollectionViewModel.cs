/*
 * Holds the spare parts used by a work order and keeps the count, total cost and reorder flag that
 * the view shows in step with them. Parts arrive in two ways: through Messenger messages keyed by
 * this instance's ID, which LinkPart also hands to the link-spare screen, or through
 * AddRelatedSpareParts. Both routes go through AddPartList, which skips parts already listed and
 * marks the new ones dirty. ExecuteDelete flags a part as deleted and drops it from the list only
 * when it has no PtsId. SaveRequiredSparesDetail sends every dirty part in one request and clears
 * dirty state on success, and Cleanup unregisters the message handlers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class WorkOrderSpareCollectionViewModel : BaseEditableCollection<SearchPartResponseViewModel>
    {
        /// <summary>
        /// Invoked on every RaiseCommandChanges pass, which follows selection changes, deletes and
        /// added related spares, so the owner can react to edits.
        /// </summary>
        public Action OnValueChanged;
        /// <summary>
        /// Identifiers given to the constructor. They feed the navigation calls and the save
        /// request, where _scheduleTaskId is sent as PstId and _componentId as PtrId.
        /// </summary>
        string _vesselId;
        string _componentId;
        string _scheduleTaskId;
        string _sourceId;

        #region Custom Properties

        private ReportWorkDonePartsUsedRequest _request;

        /// <summary>
        /// True when any listed part is marked for reorder, deleted or not.
        /// CheckAnySpareMarkedForReorder recomputes it.
        /// </summary>
        private bool _isAnyMarkedForOrder;
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set { Set(() => IsAnyMarkedForOrder, ref _isAnyMarkedForOrder, value); }
        }

        /// <summary>
        /// Count of parts not flagged deleted. In this class, only ExecuteDelete sets it.
        /// </summary>
        private int _spareItemCounts;
        public int SpareItemCounts
        {
            get { return _spareItemCounts; }
            set { Set(() => SpareItemCounts, ref _spareItemCounts, value); }
        }

        /// <summary>
        /// Sum of TotalCost over the non-deleted parts that have a cost. UpdateTotalSparesCost sets
        /// it.
        /// </summary>
        private Decimal? _totalCostSpares;
        public Decimal? TotalCostSpares
        {
            get { return _totalCostSpares; }
            set { Set(() => TotalCostSpares, ref _totalCostSpares, value); }
        }

        #endregion Custom Properties

        #region Commands

        private RelayCommand _linkSpareCommand;
        private RelayCommand _allocateSpareCommand;

        public RelayCommand LinkSpareCommand
        {
            get
            {
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(LinkPart));
            }
        }

        public RelayCommand AllocateSpareCommand
        {
            get
            {
                // Enabled only when the user holds the permission checked in
                // CanNavigateToAllocateSpareView.
                return _allocateSpareCommand ?? (_allocateSpareCommand = new RelayCommand(NavigateAllocateSpareView, CanNavigateToAllocateSpareView));
            }
        }

        #endregion Commands

        #region Constructor

        public WorkOrderSpareCollectionViewModel(INavigationContext context, string vesselId, string scheduleTaskId, string componentId, string sourceId) : base(context)
        {
            // Both handlers are registered with this instance's ID as token, so only messages sent
            // with that token reach them. Cleanup unregisters them with the same token.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Register<bool>(this, ID, RefreshList);

            _vesselId = vesselId;
            _componentId = componentId;
            _scheduleTaskId = scheduleTaskId;
            _sourceId = sourceId;
        }

        /// <summary>
        /// Designer constructor. It adds sample rows only in design mode and leaves the identifiers
        /// null.
        /// </summary>
        public WorkOrderSpareCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Balancing Cylinder",
                    MakerReferenceNumber = "90201-0220",
                    DrawingPosition = "075",
                    PendingOrderCount = 5,
                    QuantityROB = 2,
                    QuantityRequired = 1,
                    IsCritical = true,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Ball Bearing",
                    MakerReferenceNumber = "90201-0220",
                    DrawingPosition = "072",
                    PendingOrderCount = 6,
                    QuantityROB = 1,
                    QuantityRequired = 1,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/118",
                    DrawingPosition = "118",
                    PendingOrderCount = 0,
                    QuantityROB = 3,
                    QuantityRequired = 1,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/035",
                    DrawingPosition = "202",
                    PendingOrderCount = 5,
                    QuantityROB = 1,
                    QuantityRequired = 1,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Circlip",
                    MakerReferenceNumber = "90401-0183/595",
                    DrawingPosition = "202",
                    PendingOrderCount = 2,
                    QuantityROB = 2,
                    QuantityRequired = 2,
                    IsCritical = true,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Coupling Intermediate ring KS",
                    MakerReferenceNumber = "072",
                    DrawingPosition = "90401-0183/11",
                    PendingOrderCount = 2,
                    QuantityROB = 4,
                    QuantityRequired = 2,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Flat Gasket",
                    MakerReferenceNumber = "072",
                    DrawingPosition = "90401-0183/11",
                    PendingOrderCount = 9,
                    QuantityROB = 4,
                    QuantityRequired = 2,
                });
                Add(new SearchPartResponseViewModel(new SearchPartResponse(), NavigationContext)
                {
                    PartName = "Gasket",
                    MakerReferenceNumber = "90401-0183/084",
                    DrawingPosition = "90401-0183/11",
                    PendingOrderCount = 1,
                    QuantityROB = 1,
                    QuantityRequired = 2,
                });
            }
        }

        #endregion Constructor

        #region Overrides

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // Sends the selected part's entity, or null when nothing is selected, to listeners
                // on this navigation context's ID.
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(SelectedItem.Entity, NavigationContext.ID));
            }
            else
            {
                Messenger.Default.Send(new SelectionMessage<SearchPartResponse>(null, NavigationContext.ID));
            }

            RaiseCommandChanges();
        }

        protected override bool ValidateItem(SearchPartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // Each item validates itself. The old values are not consulted.
            return item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            // Because this runs here, every path that raises command changes also refreshes
            // IsAnyMarkedForOrder.
            CheckAnySpareMarkedForReorder();
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // A part with a PtsId stays in Items with IsDeleted set, so the count, cost and
                // link list skip it while it remains in the collection. A part without a PtsId is
                // removed outright.
                SelectedItem.IsDeleted = true;
                if (string.IsNullOrWhiteSpace(SelectedItem.PtsId))
                {
                    Items.Remove(SelectedItem);
                }

                // Counts only live parts. With three parts and one deleted, the count becomes 2
                // whether the deleted part was removed or only flagged. Null Items gives 0.
                SpareItemCounts = Items != null
                    ? Items.Where(x => x.IsDeleted == false).Count()
                    : 0;

                this.UpdateTotalSparesCost();

                RaiseCommandChanges();
            }
        }

        #endregion Overrides

        #region Button Action

        private void CheckAnySpareMarkedForReorder()
        {
            // Null Items gives false.
            IsAnyMarkedForOrder = Items != null
                ? Items.Any(x => x.IsMarkedForReorder)
                : false;
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // Ignores null messages, null entity lists and empty lists.
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                AddPartList(partsList.Entity);
            }
        }

        /// <summary>
        /// Keeps the request that names the component and work order whose used parts the list shows.
        /// </summary>
        public void SetRequest(ReportWorkDonePartsUsedRequest request)
        {
            _request = request;
        }

        /// <summary>
        /// Adds the spares related to the defect's equipment that are not listed yet.
        /// </summary>
        public void AddRelatedSpareParts(List<SearchPartResponseViewModel> parts)
        {
            // Unlike message-driven adds, this path also calls RaiseCommandChanges, so the owner
            // callback and the delete command see the new parts.
            if (parts != null && parts.Any())
            {
                AddPartList(parts);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Adds the linked parts not listed yet; they count as changes, so the next save sends
        /// them.
        /// </summary>
        private void AddPartList(List<SearchPartResponseViewModel> parts)
        {
            // A part counts as new when no non-deleted listed part has the same PartId, so a part
            // that matches only a deleted entry is added again. Entries within the incoming list
            // are not compared with each other: two entries with PartId P, when P is not yet
            // listed, are both added.
            var newParts = parts.Where(part => !this.Any(x => !x.IsDeleted && x.PartId == part.PartId)).ToList();
            // Marking the new parts dirty makes SaveRequiredSparesDetail include them in the next
            // request.
            newParts.ForEach(part => part.AddIsDirty());
            AddRange(newParts);
            CheckAnySpareMarkedForReorder();
        }

        private void LinkPart()
        {
            List<string> linkedParts = null;
            if (Items != null && Items.Any())
            {
                // Only non-deleted parts are passed as already linked. With no items the list
                // stays null.
                linkedParts = Items.Where(x => x.IsDeleted == false).Select(x => x.PartId).ToList();
            }

            // Passes this instance's ID, the same token the message handlers are registered under.
            VMService.ModuleNavigationService.Common.NavigateCommonLinkSpare(NavigationContext, _vesselId, _componentId, this.ID, linkedParts, isStorePartLink: false);
        }

        public async Task<bool> SaveRequiredSparesDetail()
        {
            AddIsBusy();

            // Drops the previous cancellation token and creates a fresh one for this save.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            RequiredSpareRequest request = null;
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<List<SearchPartResponse>> response = null;

            if (Items != null && Items.Any())
            {
                // Only dirty parts go into the request. When none are dirty, no request is built,
                // no service call is made and the method returns false.
                IEnumerable<SearchPartResponseViewModel> changedSpares = Items.Where(x => x.IsDirty);

                if (changedSpares != null && changedSpares.Any())
                    request = new RequiredSpareRequest()
                            {
                                PstId = _scheduleTaskId,
                                VesselId = _vesselId,
                                PtrId = _componentId,
                                SpareParts = new List<SearchPartResponse>(Items.Where(x => x.IsDirty).Select(x => x.Entity))
                            };
            }

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveSTSparePartDetail(request, _cancelationToken: cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled
            }
            finally
            {
                // Busy state is cleared after success, cancellation or failure. Exceptions other
                // than cancellation propagate after this.
                RemoveIsBusy();
            }

            // A null response, from cancellation or from having nothing to send, returns false
            // without an alert.
            if (response != null) // Success from API
            {
                string message = "Required spares saved successfully.";
                // All listed parts, deleted ones included, are checked to decide whether the
                // message gets the extra sentence.
                if (Items != null && Items.Any(x=> x.IsMarkedForReorder))
                {
                    message += " Parts marked for order added to Purchase Basket successfully.";
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, message);
                // Dirty state is cleared only after a successful save, so a cancelled save leaves
                // the changes to be sent again.
                RemoveIsDirty();

                return true;
            }

            return false;
        }

        private bool CanNavigateToAllocateSpareView()
        {
            // The permission returned for this key decides whether AllocateSpareCommand can
            // execute.
            var access = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BD2846FD-7822-4CF8-AC47-14010A9808EC");
            return access.Permission;
        }

        private void NavigateAllocateSpareView()
        {
            // ParentId carries this instance's ID, the token RefreshList is registered under.
            PMSNavigationParameter pMSNavigationParameter = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId,
                SourceId = _sourceId,
                ComponentId = _componentId,
                ParentId = this.ID,
                SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.AllSpares)
            };

            VMService.ModuleNavigationService.Common.NavigateToAllocateSpareView(NavigationContext, pMSNavigationParameter);
        }

        private void RefreshList(bool refresh)
        {
            // A false message is ignored.
            if (refresh)
            {
                this.Refresh();
            }
        }

        #endregion Button Action

        #region Local Methods
        /// <summary>
        /// Updates the total spares cost.
        /// </summary>
        public void UpdateTotalSparesCost()
        {
            // Parts without a cost are left out rather than counted as zero. For example, live
            // parts costing 10, null and 5 give 15, and with no costed parts the total is 0.
            this.TotalCostSpares = Items.Where(x => !x.IsDeleted && x.TotalCost.HasValue).Sum(x => x.TotalCost.GetValueOrDefault());
        }


        #endregion Local Methods

        #region Cleanup

        public override void Cleanup()
        {
            // Uses the same token and handlers as the registration, so this instance stops
            // receiving these messages.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);

            _request = null;
            _linkSpareCommand = null;
            _allocateSpareCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup

        #region Reportstatisfactory
        void OnSpareItemChanged(SearchPartResponseViewModel spare)
        {
            spare.CalculateTotalCost();
            spare.PropertyChanged += (sender, eventArgs) =>
            {
                this.RaiseCommandChanges();
            };
        }
        #endregion
    }
}
