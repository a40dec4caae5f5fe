/*
 * Wraps an ExpectedReceiveItemResponse entity for binding, exposing its fields as notifying
 * properties and adding commands that load the item's history or open the related landing form,
 * component and spare screens. The constructors that take a navigation context hand the entity to
 * the base wrapper and then derive the inventory, component and new-item flags from VivId and
 * PtrId. The history command calls the vessel PMS service with the vessel, landing form, source
 * and landing reason ids. It wraps each returned row in its own view model and nets scrapped
 * quantities out of the rest to give PendingQuantity. The navigation commands build parameter
 * objects from the entity's ids and pass them to the module navigation service. Cleanup releases
 * the history collection, drops the cached commands and clears the selection callback before the
 * base cleanup runs.
 */
#region Using Directives

using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExpectedReceiveItemResponseViewModel : BaseEntityWrapper<ExpectedReceiveItemResponse>
    {
        /// <summary>
        /// This constructor passes no entity or context to the base and does not call
        /// OnInitialised, so IsInventory, IsComponent and IsNewItem keep their default false.
        /// </summary>
        public ExpectedReceiveItemResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ExpectedReceiveItemResponseViewModel(ExpectedReceiveItemResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public ExpectedReceiveItemResponseViewModel(ExpectedReceiveItemResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has received the entity, because
            // it reads VivId and PtrId through Entity. The third base argument is false here and
            // true in the new-entity constructor.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ExpectedReceiveItemResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public ExpectedReceiveItemResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExpectedReceiveItemResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised derives the three flags from whatever VivId and PtrId the freshly
            // created entity holds.
            OnInitialised();
        }

        #region Private Variables

        /// <summary>
        /// Public callback an owner can assign to hear about selection. RaiseSelectionChanged
        /// invokes it, and Cleanup sets it to null so the owner is no longer referenced.
        /// </summary>
        public Action SelectionChanged;
        bool _isSelected;
        /// <summary>
        /// Backing store for ItemHistory. It is null until ViewItemHistoryAsync completes, and
        /// Cleanup cleans it up and sets it back to null.
        /// </summary>
        SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel> _itemHistory;
        /// <summary>
        /// Net quantity from the last non-empty history load. It stays 0 until then, and a later
        /// load that returns nothing does not reset it.
        /// </summary>
        int _pendingQuantity;
        /// <summary>
        /// These flags are set by OnInitialised from VivId and PtrId; afterwards they change only
        /// through their public setters.
        /// </summary>
        bool _isInventory;
        bool _isNewItem;
        bool _isComponent;

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created lazily on first read and cached in its field. Cleanup nulls
        /// these fields, so a read after Cleanup builds a new command.
        /// </summary>
        RelayCommand _viewItemHistoryCommand;
        public RelayCommand ViewItemHistoryCommand => _viewItemHistoryCommand ?? (_viewItemHistoryCommand = new RelayCommand(ViewItemHistory));


        RelayCommand _navigateLandingFormCommand;
        /// <summary>
        /// CanNavigateLandingForm is the can-execute predicate, so the command is disabled for rows
        /// without a LandingFormId.
        /// </summary>
        public RelayCommand NavigateLandingFormCommand => _navigateLandingFormCommand ?? (_navigateLandingFormCommand = new RelayCommand(NavigateLandingForm, CanNavigateLandingForm));


        RelayCommand _navigateLandingFormBrowseViewCommand;
        /// <summary>
        /// This command has no can-execute predicate. It passes whatever LandingFormId and
        /// reference number the row holds.
        /// </summary>
        public RelayCommand NavigateLandingFormBrowseViewCommand => _navigateLandingFormBrowseViewCommand ?? (_navigateLandingFormBrowseViewCommand = new RelayCommand(NavigateLandingFormBrowseView));

        RelayCommand _viewComponentCommand;
        /// <summary>
        /// Enabled only when PtrId is present, because the component screen is opened by that id.
        /// </summary>
        public RelayCommand ViewComponentCommand => _viewComponentCommand ?? (_viewComponentCommand = new RelayCommand(ViewComponent, CanViewComponent));

        RelayCommand _viewSpareDetailCommand;
        /// <summary>
        /// Enabled by CanViewSpareDetail, which checks only VivId, even though the spare screen
        /// also receives PtrId.
        /// </summary>
        public RelayCommand ViewSpareDetailCommand => _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand(ViewSpareDetail, CanViewSpareDetail));



        #endregion

        #region Event Handlers

        /// <summary>
        /// The null-conditional invoke avoids a NullReferenceException when no callback is
        /// assigned, including after Cleanup has cleared it.
        /// </summary>
        void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        #endregion

        #region Command handlers



        /// <summary>
        /// Starts the asynchronous history load and returns at once. The task is held only in a
        /// local and never awaited, which keeps the handler a plain Action as RelayCommand expects.
        /// </summary>
        void ViewItemHistory()
        {
            var task = ViewItemHistoryAsync();
        }

        /// <summary>
        /// Only an item that came in on a landing form can open it.
        /// </summary>
        bool CanNavigateLandingForm()
        {
            // IsNullOrWhiteSpace treats null, empty and blank ids alike, so a LandingFormId made
            // only of spaces also disables the command.
            return !string.IsNullOrWhiteSpace(LandingFormId);
        }

        /// <summary>
        /// Only an item tied to a component (PtrId) can open it.
        /// </summary>
        bool CanViewComponent()
        {
            // A null, empty or blank PtrId disables ViewComponentCommand.
            return !string.IsNullOrWhiteSpace(PtrId);
        }

        /// <summary>
        /// The landing form dialog is titled with the form's reference number.
        /// </summary>
        string GetLandingFormTitle()
        {
            // Returns null when the entity is null or has no reference number, and the dialog
            // receives that value unchanged.
            return LandingFormReferenceNumber;
        }

        /// <summary>
        /// The busy marker is added before any work and removed in finally, so it stays balanced
        /// whether the call succeeds, is cancelled or throws. The current cancellation token is
        /// released before a new one is created and passed to the service call.
        /// </summary>
        async Task ViewItemHistoryAsync()
        {

            // Add busy
            AddIsBusy();

            // Release unused cancel token
            ReleaseCurrentCancelationToken();

            // Create new cancel token
            var cancelToken = CreateCurrentCancelationToken();

            // Prepare response
            List<ExpectedItemHistoryResponse> itemHistory = null;

            // The request carries the ids as they are read at this moment. Any of them may be null
            // when the entity lacks it or the entity itself is null.
            ExpectedItemHistoryRequest request = new ExpectedItemHistoryRequest { VesId = VesId, LandingFormId = LandingFormId, SourceId = SourceId, MlaIdReason = MlaIdLandingReason };

            // Only OperationCanceledException is caught. In that case itemHistory stays null and
            // the else branch below assigns an empty list. Other exceptions leave the method after
            // finally removes busy and surface on the un-awaited task.
            try
            {

                // Get the item history.
                itemHistory = await VMService.DataService.VesselPMSService.GetExpectedLandedItemHistory(request, cancelToken);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Remove busy
                RemoveIsBusy();
            }

            // A null result and an empty result are handled the same way.
            if (itemHistory != null && itemHistory.Any())
            {
                // The whole collection is replaced rather than updated, with one wrapper per
                // returned row in the order the service returned them.
                ItemHistory = new SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel>(NavigationContext,
                    itemHistory.Select(history => new ExpectedItemHistoryResponseViewModel(history, NavigationContext)));

                // Pending quantity is the sum of every row whose Type is not exactly "Scrapped"
                // minus the sum of the "Scrapped" rows. The comparison is ordinal and
                // case-sensitive, and a null Quantity counts as 0. Each Any guard makes its side 0
                // when no row of that kind exists. Example: rows of other types with 5, 3 and null
                // plus a Scrapped row of 2 give (5+3+0)-2 = 6.
                PendingQuantity = (itemHistory.Any(y => y.Type != "Scrapped") ? itemHistory.Where(y => y.Type != "Scrapped").Sum(x => x.Quantity.GetValueOrDefault()) : 0) -
                        (itemHistory.Any(y => y.Type == "Scrapped") ? itemHistory.Where(y => y.Type == "Scrapped").Sum(x => x.Quantity.GetValueOrDefault()) : 0);
            }
            else
            {
                // An empty collection is still assigned, so bindings see a non-null list.
                // PendingQuantity keeps its previous value in this branch.
                ItemHistory = new SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Opens the landing form dialog in view mode for this row's landing form. It uses the row
        /// ID as the parent, the vessel id, and the reference number as the title.
        /// </summary>
        void NavigateLandingForm()
        {
            LandingFormNavigationParameter landingFormNavParameters = new LandingFormNavigationParameter()
            {
                ParentId = ID,
                VesselId = VesId,
                LfdId = LandingFormId,
                LandingFormTitle = GetLandingFormTitle(),
                IsInViewMode = true
            };

            // Passes this wrapper's NavigationContext so the dialog opens within the same
            // navigation scope.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateAddEditLandingFormDialog(NavigationContext, landingFormNavParameters);
        }

        /// <summary>
        /// Opens the landing form browse view instead of a dialog, and no NavigationContext is
        /// passed here.
        /// </summary>
        void NavigateLandingFormBrowseView()
        {
            // Filters to this vessel and to one status key (New) and one type key (Landing), each
            // produced by EnumsHelper.GetKeyValue. The reference number is the search text, and
            // forms both with and without a port are included.
            LandingFormNavigationParameter landingFormNavParameters = new LandingFormNavigationParameter()
            {
                SelectedVessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VesId },
                LfdId = LandingFormId,
                StatusIds = new List<string>() { EnumsHelper.GetKeyValue(LandingFormStatus.New) },
                TypeIds = new List<string>() { EnumsHelper.GetKeyValue(LandingType.Landing) },
                SearchText = LandingFormReferenceNumber,
                GetLandingFormsWithoutPort = true,
                GetLandingFormsWithPort = true,
            };

            VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormBrowseView(landingFormNavParameters);
        }

        /// <summary>
        /// Opens the component screen by PtrId. This handler runs only when CanViewComponent found
        /// PtrId non-blank.
        /// </summary>
        void ViewComponent()
        {
            // The vessel id is wrapped as a Vessel-type UserMenuItem, the same shape the browse
            // view receives.
            UserMenuItem vessel = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.Vessel };

            // The row ID and PtrId are the only row values passed besides the vessel. The other
            // arguments are fixed nulls and flags, and no NavigationContext is given.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, PtrId, null, vessel, null, true, false, false, null, false);
        }

        void ViewSpareDetail()
        {
            // The vessel is wrapped the same way as in ViewComponent.
            UserMenuItem vessel = new UserMenuItem { Identifier = VesId, UserMenuItemType = UserMenuItemType.Vessel };

            // Passes VivId, which CanViewSpareDetail guarantees is non-blank, together with PtrId,
            // which may be null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, vessel, VivId, PtrId, null, true);
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases what this wrapper owns before base cleanup. Commands read afterwards are
        /// rebuilt lazily.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup collection
            if (_itemHistory != null)
            {
                // The collection is cleaned up before the reference is dropped, so its item
                // wrappers are released along with it.
                _itemHistory.Cleanup();
                _itemHistory = null;
            }

            // Cleanup Commands
            _viewItemHistoryCommand = null;
            // Nulling the cached commands releases their delegates, which reference this instance.
            _navigateLandingFormCommand = null;
            _navigateLandingFormBrowseViewCommand = null;
            _viewComponentCommand = null;
            _viewSpareDetailCommand = null;

            // Clearing the callback stops this wrapper from holding the owner that assigned it.
            SelectionChanged = null;
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter reads through Entity
        /// and yields null, or false for bools, when there is no entity. The setter ignores the
        /// write entirely when Entity is null and calls AddConditionalIsDirty only when Equals
        /// finds a change. It raises PropertyChanged even when the value is unchanged. VesId also
        /// feeds the history request and every navigation command.
        /// </summary>
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals handles null on either side, so setting null over null
                    // counts as unchanged and does not mark the wrapper dirty.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised outside the change check, so assigning the same
                    // value again still notifies bindings.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Nullable quantity. A null is stored as null and is not turned into 0, unlike the history
        /// quantities that PendingQuantity sums.
        /// </summary>
        public int? LandingQuantity
        {
            get { return Entity?.LandingQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingQuantity, value))
                    {
                        Entity.LandingQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingQuantity);
                }
            }
        }
        public string ItemName
        {
            get { return Entity?.ItemName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItemName, value))
                    {
                        Entity.ItemName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemName);
                }
            }
        }
        /// <summary>
        /// This value is sent as MlaIdReason in the history request.
        /// </summary>
        public string MlaIdLandingReason
        {
            get { return Entity?.MlaIdLandingReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdLandingReason, value))
                    {
                        Entity.MlaIdLandingReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdLandingReason);
                }
            }
        }
        public string LandingReason
        {
            get { return Entity?.LandingReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingReason, value))
                    {
                        Entity.LandingReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingReason);
                }
            }
        }
        /// <summary>
        /// SourceId is one of the keys of the history request.
        /// </summary>
        public string SourceId
        {
            get { return Entity?.SourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        /// <summary>
        /// The bool getter returns false instead of throwing when Entity is null.
        /// </summary>
        public bool IsDangerousGoods
        {
            get { return Entity != null && Entity.IsDangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        public int? ReceivedQuantity
        {
            get { return Entity?.ReceivedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQuantity, value))
                    {
                        Entity.ReceivedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQuantity);
                }
            }
        }
        /// <summary>
        /// The reference number serves as the landing form dialog title and as the browse view
        /// search text.
        /// </summary>
        public string LandingFormReferenceNumber
        {
            get { return Entity?.LandingFormReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingFormReferenceNumber, value))
                    {
                        Entity.LandingFormReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormReferenceNumber);
                }
            }
        }
        /// <summary>
        /// A null, empty or blank value disables NavigateLandingFormCommand. A non-blank value is
        /// sent as LfdId to both landing form screens.
        /// </summary>
        public string LandingFormId
        {
            get { return Entity?.LandingFormId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingFormId, value))
                    {
                        Entity.LandingFormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormId);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get { return Entity?.DrawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        public string MeasurementUnit
        {
            get { return Entity?.MeasurementUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }
        /// <summary>
        /// PtrId enables ViewComponentCommand and is read by OnInitialised. Setting it later does
        /// not recompute IsComponent or IsNewItem.
        /// </summary>
        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        /// <summary>
        /// VivId enables ViewSpareDetailCommand and is read by OnInitialised. Setting it later does
        /// not recompute IsInventory or IsNewItem.
        /// </summary>
        public string VivId
        {
            get { return Entity?.VivId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        public string PlateSheetNumber
        {
            get { return Entity?.PlateSheetNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        /// <summary>
        /// Stored as given and not derived from ReceivedQuantity or PendingQuantity in this class.
        /// </summary>
        public int? RemainingQuantity
        {
            get { return Entity?.RemainingQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingQuantity, value))
                    {
                        Entity.RemainingQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingQuantity);
                }
            }
        }
        public string ItemType
        {
            get { return Entity?.ItemType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItemType, value))
                    {
                        Entity.ItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemType);
                }
            }
        }
        public string ComponentPosition
        {
            get { return Entity?.ComponentPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }
        public string ComponentMaker
        {
            get { return Entity?.ComponentMaker; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }
        public string ComponentModel
        {
            get { return Entity?.ComponentModel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentModel, value))
                    {
                        Entity.ComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentModel);
                }
            }
        }

        public DateTime? ComponentWarrantyDate
        {
            get { return Entity?.ComponentWarrantyDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentWarrantyDate, value))
                    {
                        Entity.ComponentWarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentWarrantyDate);
                }
            }
        }
        public string ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        /// <summary>
        /// Like IsDangerousGoods, this property reads false when Entity is null.
        /// </summary>
        public bool IsComponentActive
        {
            get { return Entity != null && Entity.IsComponentActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsComponentActive, value))
                    {
                        Entity.IsComponentActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }
        public string ReceivingAgentCmpId
        {
            get { return Entity?.ReceivingAgentCmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingAgentCmpId, value))
                    {
                        Entity.ReceivingAgentCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingAgentCmpId);
                }
            }
        }
        public string ReceivingAgentCompanyName
        {
            get { return Entity?.ReceivingAgentCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingAgentCompanyName, value))
                    {
                        Entity.ReceivingAgentCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingAgentCompanyName);
                }
            }
        }

        public DateTime? ReceivingEtaDate
        {
            get { return Entity?.ReceivingEtaDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingEtaDate, value))
                    {
                        Entity.ReceivingEtaDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingEtaDate);
                }
            }
        }
        public string ReceivingPosId
        {
            get { return Entity?.ReceivingPosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingPosId, value))
                    {
                        Entity.ReceivingPosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingPosId);
                }
            }
        }

        public string ReceivingPortId
        {
            get { return Entity?.ReceivingPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingPortId, value))
                    {
                        Entity.ReceivingPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingPortId);
                }
            }
        }
        public string ReceivingPortName
        {
            get { return Entity?.ReceivingPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingPortName, value))
                    {
                        Entity.ReceivingPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingPortName);
                }
            }
        }
        public string ReceivingCountryName
        {
            get { return Entity?.ReceivingCountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingCountryName, value))
                    {
                        Entity.ReceivingCountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingCountryName);
                }
            }
        }
        public string ReceivingPortStatus
        {
            get { return Entity?.ReceivingPortStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingPortStatus, value))
                    {
                        Entity.ReceivingPortStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingPortStatus);
                }
            }
        }
        public DateTime? ReceivingDateOfArrival
        {
            get { return Entity?.ReceivingDateOfArrival; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivingDateOfArrival, value))
                    {
                        Entity.ReceivingDateOfArrival = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivingDateOfArrival);
                }
            }
        }
        #endregion
        #region Other Methods
        /// <summary>
        /// IsInventory is true when VivId is non-blank, IsComponent when PtrId is non-blank, and
        /// IsNewItem when both are blank. Example: VivId set and PtrId blank gives true, false,
        /// false; both set gives true, true, false; both blank gives only IsNewItem true. The
        /// fields are written directly, bypassing the setters, and each change is then notified.
        /// </summary>
        private void OnInitialised()
        {
            _isInventory = !String.IsNullOrWhiteSpace(VivId);
            RaisePropertyChanged(() => IsInventory);
            _isComponent = !String.IsNullOrWhiteSpace(PtrId);
            RaisePropertyChanged(() => IsComponent);
            _isNewItem = String.IsNullOrWhiteSpace(VivId) && String.IsNullOrWhiteSpace(PtrId);
            RaisePropertyChanged(() => IsNewItem);
        }

        #endregion

        /// <summary>
        /// The setter notifies even when the value is unchanged, and it touches neither the entity
        /// nor the dirty state.
        /// </summary>
        public bool IsComponent
        {
            get { return _isComponent; }
            set
            {
                _isComponent = value;
                RaisePropertyChanged(() => IsComponent);
            }
        }

        /// <summary>
        /// Same behaviour as IsComponent: it is not tied to the entity, and each set notifies.
        /// </summary>
        public bool IsInventory
        {
            get { return _isInventory; }
            set
            {
                _isInventory = value;
                RaisePropertyChanged(() => IsInventory);
            }
        }

        /// <summary>
        /// Same behaviour as IsComponent: it is not tied to the entity, and each set notifies.
        /// </summary>
        public bool IsNewItem
        {
            get { return _isNewItem; }
            set
            {
                _isNewItem = value;
                RaisePropertyChanged(() => IsNewItem);
            }
        }

        /// <summary>
        /// The setter only swaps the reference and notifies. It does not mark the wrapper dirty.
        /// </summary>
        public SpecialisedObservableCollection<ExpectedItemHistoryResponseViewModel> ItemHistory
        {
            get { return _itemHistory; }
            set
            {
                _itemHistory = value;
                RaisePropertyChanged(() => ItemHistory);
            }
        }

        /// <summary>
        /// Not backed by the entity, so assigning it never marks the wrapper dirty.
        /// ViewItemHistoryAsync sets it after a non-empty load.
        /// </summary>
        public int PendingQuantity
        {
            get { return _pendingQuantity; }
            set
            {
                _pendingQuantity = value;
                RaisePropertyChanged(() => PendingQuantity);
            }
        }

        /// <summary>
        /// The spare can only be opened when the row has an inventory id.
        /// </summary>
        private bool CanViewSpareDetail()
        {
            // Blank or null VivId disables the spare command. PtrId is not checked here.
            return !string.IsNullOrWhiteSpace(VivId);
        }
    }
}
