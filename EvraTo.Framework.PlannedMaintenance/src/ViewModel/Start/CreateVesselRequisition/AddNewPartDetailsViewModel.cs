/*
 * View model for a popup that adds a new vessel spare part or edits an existing one. Refresh loads
 * the part (fetched by id in edit mode, built as a blank entity otherwise), then builds a general
 * tab and an attachments tab over that same part and refreshes them. Validate takes its answer
 * from the general tab. SetSave copies the general tab's new stock locations, component mapping
 * and, in edit mode, new alternative part numbers onto the part entity. The host supplies the
 * ValueChanged and ClosePopup callbacks, and Cleanup releases the part, the parameters and both
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class AddNewPartDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised when the attachments tab reports a change, through RaiseValueChanged, which does
        /// nothing while no handler is set.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// The general tab's lambda reads this field when it is invoked, not when the tab is built.
        /// A handler assigned after Refresh is therefore still used, and once Cleanup sets the
        /// field to null the call does nothing.
        /// </summary>
        public Action ClosePopup;

        private SparesAttachmentTabViewModel _attachmentsTab;
        private AddNewPartGeneralTabViewModel _generalTab;
        private TabCollectionViewModel _tabItems;

        private VesselInventoryViewModel _partDetails;
        /// <summary>
        /// Supplies edit mode, the vessel inventory id, order type, vessel id and component id.
        /// SetSave also writes the chosen component id back into it.
        /// </summary>
        private OrderLineParameters _parameters;

        public SparesAttachmentTabViewModel AttachmentTab
        {
            get { return _attachmentsTab; }
            set { Set(() => AttachmentTab, ref _attachmentsTab, value); }
        }
        public AddNewPartGeneralTabViewModel GeneralTab
        {
            get { return _generalTab; }
            set { Set(() => GeneralTab, ref _generalTab, value); }
        }
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        public VesselInventoryViewModel PartDetails
        {
            get { return _partDetails; }
            set { Set(() => PartDetails, ref _partDetails, value); }
        }
        public OrderLineParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }

        /// <summary>
        /// Design-time constructor: the sample part is built only when IsInDesignMode is true, and
        /// otherwise the instance is left without Parameters or PartDetails.
        /// </summary>
        public AddNewPartDetailsViewModel()
                : base(DefaultNavigationContext.DesignContext())
        {
            // Sample numbers used only for the designer's HarmonizedWeight and EstimatedCost.
            var measurementUnit = 56;
            var measurementPrice = 35;
            if (IsInDesignMode)
            {
                Parameters = new OrderLineParameters();
                PartDetails = new VesselInventoryViewModel(new VesselInventory()
                {
                    VivId = "GLAS00084658",
                    IsConsumable = false,
                    VesselInventoryName = "Exhaust valve stud",
                    MakerReferenceNumber = "A1242605400123156489",
                    PlateSheetNumber = " P90101-0181-125",
                    DrawingPosition = " P90101-0181-125",
                    Comments = "Spare part",
                    HarmonizedNumber = "HN-154",
                    HarmonizedWeight = measurementUnit,
                    EstimatedCost = measurementPrice,
                    MeasurementUnit = "GLAS00000001",
                    IsCritical = true,
                    RemainingOnBoard = 1,
                    IsCertificateRequired = true,
                    CertificateName = "Certificate",
                    IsDangerousGoods = true,
                    DangerousGoods = "Flammable",
                    DglId = "GLAS00000001",
                    TechnicalMinimumStock = 5,
                    OperationalMinimumStock = 4,
                    MinimumStock = 5,
                    MinimumReorderLevel = 5,
                    RecommendedROB = 6,
                    MappedComponents = new List<VesselInventoryEquip>()
                    {
                        new VesselInventoryEquip()
                        {
                            ComponentName= "ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                            ComponentType= "BO 0 510 525 006",
                            ComponentPosition= "ER",
                            NumberFitted = 4,
                            SystemAreaName= "Main Propulsion Engine"
                        }
                    },
                    VesselInventoryLocationDetails = new List<VesselInventoryLocation>()
                    {
                        new VesselInventoryLocation()
                        {
                            MlaId = "1",
                            Quantity = 1,
                            PltId = "CPSS00000145",
                            VivId = "1"
                        },
                        new VesselInventoryLocation()
                        {
                            MlaId = "2",
                            Quantity = 2,
                            PltId = "CPSS00000144",
                            VivId = "2"
                        }
                    },
                    AlternativePartNumberDetails = new List<AlternativePartNumber>()
                    {
                        new AlternativePartNumber()
                        {
                            MlaId = "1",
                            ApnValue = "11"
                        },
                        new AlternativePartNumber()
                        {
                            MlaId = "2",
                            ApnValue = "11"
                        }
                    },
                }, DefaultNavigationContext.DesignContext())
                {
                    QuantityRequired = 5
                };
            }
        }

        /// <summary>
        /// Runtime constructor; componentDetails becomes Parameters, which GetSpareDeatils and
        /// SetSave both read.
        /// </summary>
        public AddNewPartDetailsViewModel(INavigationContext context, OrderLineParameters componentDetails)
             : base(context)
        {
            Parameters = componentDetails;
        }

        /// <summary>
        /// Rebuilds everything from scratch on each call: the old tabs are cleaned up and dropped,
        /// the part is loaded, and new tabs are built only if a part is available.
        /// </summary>
        public async Task Refresh()
        {
            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
            // The previous token is released before a new one is created, so each load runs on its
            // own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            await GetSpareDeatils(cancelToken);
            // With no part there are no tabs, and TabItems stays null from the reset above.
            if (PartDetails == null)
            {
                return;
            }
            SetTabItems();
            // The general tab is passed first and the attachments tab second, and both wrap the
            // same PartDetails instance.
            TabItems = new TabCollectionViewModel(NavigationContext, true,
                                                  GeneralTab,
                                                  AttachmentTab);
            if (TabItems != null && TabItems.Any())
            {
                // Pushes the loaded part into every tab so they show its current values.
                TabItems.Refresh(PartDetails);
            }
        }

        private void SetTabItems()
        {
            // The general tab's Validate In Catalogue closes the popup through this view model's
            // ClosePopup, which the add/edit part dialog sets after this runs.
            GeneralTab = new AddNewPartGeneralTabViewModel(NavigationContext, PartDetails, Parameters)
            {
                ClosePopup = () => ClosePopup?.Invoke()
            };
            // The attachments are keyed by the part's VivId. For a new part the entity built in
            // GetSpareDeatils sets only IsConsumable and VesId, so VivId is not assigned here.
            // IsInViewMode is false so attachments can be edited, and tab changes are forwarded to
            // ValueChanged.
            AttachmentTab = new SparesAttachmentTabViewModel(NavigationContext, PartDetails.VivId, PartDetails)
            {
                ValueChanged = RaiseValueChanged,
                IsInViewMode = false
            };
        }

        private async Task GetSpareDeatils(CancellationToken cancelToken)
        {
            // In edit mode the part is fetched by VesselInventoryId. If the id is blank, the call
            // is cancelled, or it returns null, PartDetails keeps its previous value, which may be
            // null. Refresh then skips building the tabs while PartDetails is null.
            if (Parameters.IsEditMode)
            {
                // The busy indicator is raised and released inside the id-guarded block, so a blank
                // VesselInventoryId leaves it untouched.
                VesselInventory data = null;
                if (!string.IsNullOrWhiteSpace(Parameters.VesselInventoryId))
                {
                    AddIsBusy();
                    try
                    {
                        // The token from Refresh is passed through; a cancellation is swallowed by
                        // the catch below and leaves data null.
                        data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(Parameters.VesselInventoryId, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                if (data != null)
                {
                    PartDetails = new VesselInventoryViewModel(data, NavigationContext, false, false);
                }
            }
            else
            {
                // Add mode: IsConsumable is true only when the order type is SparesAndConsumables,
                // so any other order type gives a non-consumable part.
                PartDetails = new VesselInventoryViewModel(new VesselInventory { IsConsumable = Parameters.OrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.SparesAndConsumables,
                                                                                VesId = Parameters?.VesselId }, NavigationContext, true, true);
            }
        }

        /// <summary>
        /// Returns the result of the first tab whose type is exactly AddNewPartGeneralTabViewModel,
        /// and stops at that tab. If no such tab is found the result stays true, so a collection
        /// holding only the attachments tab validates as true.
        /// </summary>
        public override bool Validate()
        {
            var result = true;
            foreach (var item in TabItems)
            {
                // Exact type comparison: a subclass of the general tab would not match.
                if (item != null && item.GetType() == typeof(AddNewPartGeneralTabViewModel))
                {
                    result = ((AddNewPartGeneralTabViewModel)item).Validate();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the general tab's edits onto the part entity ahead of a save. It does not
        /// validate, and it does nothing when GeneralTab, its PartDetails or its Entity is null.
        /// Missing lists are created first so the appends below always have a target.
        /// </summary>
        public void SetSave()
        {
            if (GeneralTab != null)
            {
                if (GeneralTab.PartDetails != null && GeneralTab.PartDetails.Entity != null)
                {
                    if (GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails == null)
                    {
                        GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                    }
                    // Only stock rows with a blank PilId are appended, and rows that already have
                    // an id are left out. Each call appends the matching rows again; nothing here
                    // removes rows added by an earlier call.
                    if (GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails != null
                        && GeneralTab.StockDetailList != null && GeneralTab.StockDetailList.Any())
                    {
                        GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails.AddRange(
                            GeneralTab.StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId)).Select(x => x.Entity).ToList());
                    }
                      
                    if (GeneralTab.PartDetails.Entity.MappedComponents == null)
                    {
                        GeneralTab.PartDetails.Entity.MappedComponents = new List<VesselInventoryEquip>();
                    }
                    if (GeneralTab.PartDetails.Entity.MappedComponents != null 
                        && Parameters!=null)
                    {
                        // The component mapping changes only when adding a part. In edit mode
                        // MappedComponents is left as loaded.
                        if (!Parameters.IsEditMode)
                        {
                            // A selected component replaces every existing mapping. For example, a
                            // list with two mappings ends up with one entry for the selected
                            // Identifier, and that Identifier is also stored in
                            // Parameters.ComponentId.
                            if (GeneralTab.ComponentList != null && GeneralTab.SelectedComponent != null)
                            {
                                GeneralTab.PartDetails.Entity.MappedComponents.Clear();
                                GeneralTab.PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip
                                {
                                    PtrId = GeneralTab.SelectedComponent.Identifier,
                                    Deleted = false
                                });
                                Parameters.ComponentId = GeneralTab.SelectedComponent.Identifier;
                            }
                            else
                            {
                                // With no selection, a mapping for the component id passed in
                                // through Parameters is appended without clearing the list.
                                GeneralTab.PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip
                                {
                                    PtrId = Parameters.ComponentId,
                                    Deleted = false
                                });
                            }
                        }
                    }

                    // Alternative part numbers are merged only in edit mode.
                    if (Parameters.IsEditMode)
                    {
                        if (GeneralTab.PartDetails.Entity.AlternativePartNumberDetails == null)
                        {
                            GeneralTab.PartDetails.Entity.AlternativePartNumberDetails = new List<AlternativePartNumber>();
                        }
                        if (GeneralTab.PartDetails.Entity.AlternativePartNumberDetails != null
                        && GeneralTab.AlternativePartNumberList != null && GeneralTab.AlternativePartNumberList.Any())
                        {
                            // As with stock rows, only entries with a blank ApnId are appended.
                            GeneralTab.PartDetails.Entity.AlternativePartNumberDetails.AddRange(
                                GeneralTab.AlternativePartNumberList.Where(x=> string.IsNullOrWhiteSpace(x.ApnId)).Select(x => x.Entity).ToList());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the attachments tab's ValueChanged; forwards the event to this view model's
        /// own handler if one is set.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Releases the part and the parameters through their own Cleanup, then clears both
        /// callbacks so the host's delegates are no longer held, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_partDetails != null)
            {
                _partDetails.Cleanup();
                _partDetails = null;
            }
            if (_parameters != null)
            {
                _parameters.Cleanup();
                _parameters = null;
            }
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            ClosePopup = null;
            base.Cleanup();
        }
    }
}
