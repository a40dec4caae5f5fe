/*
 * Builds the editing form for a spare part attached to an order line, either loading an existing
 * part or starting a blank one, and splits it into a general tab and an attachments tab. Refresh
 * drives the flow: it discards any earlier tabs, fetches or creates PartDetails according to
 * Parameters, builds both tabs from that part and hands the part to the tab collection. Validate
 * reads TabItems and SetSave reads GeneralTab, and Refresh sets both only once a part exists.
 * Changes reported by the attachments tab are passed on through the ValueChanged callback.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonAddNewPartDetailViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Callback set by the owner; RaiseValueChanged invokes it when the attachments tab reports
        /// a change. Cleanup clears it, as it does ClosePopup, so this object no longer holds the
        /// owner's delegates.
        /// </summary>
        public Action ValueChanged;
        public Action ClosePopup;  
        private CommonSparesAttachmentTabViewModel _attachmentsTab;
        private CommonAddNewPartGeneralTabViewModel _generalTab;
        private TabCollectionViewModel _tabItems;
        /// <summary>
        /// The part being edited; GetSpareDetails sets it, and it is passed to both tabs and to the
        /// tab collection.
        /// </summary>
        private VesselInventoryViewModel _partDetails;
        /// <summary>
        /// Order-line settings that decide between loading an existing part (IsEditMode with
        /// VesselInventoryId) and creating a new one. Cleanup also cleans this object, so it is
        /// owned here once passed in.
        /// </summary>
        private OrderLineParameters _parameters;

        #endregion

        #region Constructor

        /// <summary>
        /// The new part of an order line, added with the line's parameters.
        /// </summary>
        public CommonAddNewPartDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, OrderLineParameters parameters) : base(navigationContext)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Design-time constructor: sample data is filled in only when IsInDesignMode holds;
        /// otherwise Parameters and PartDetails stay null.
        /// </summary>
        public CommonAddNewPartDetailViewModel() : base(NavigationContext.DesignContext())
        {
            int harmonizedWeight = 56;
            int estimatedCost = 35;

            if (IsInDesignMode)
            {
                this.Parameters = new OrderLineParameters();

                this.PartDetails = new VesselInventoryViewModel(new VesselInventory
                {
                    VivId = "GLAS00084658",
                    IsConsumable = false,
                    VesselInventoryName = "Exhaust valve stud",
                    MakerReferenceNumber = "A1242605400123156489",
                    PlateSheetNumber = " P90101-0181-125",
                    DrawingPosition = " P90101-0181-125",
                    Comments = "Spare part",
                    HarmonizedNumber = "HN-154",
                    HarmonizedWeight = harmonizedWeight,
                    EstimatedCost = estimatedCost,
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
                    MappedComponents = new System.Collections.Generic.List<VesselInventoryEquip>
                {
                    new VesselInventoryEquip()
                    {
                        ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                        ComponentType = "BO 0 510 525 006",
                        ComponentPosition = "ER",
                        NumberFitted = 4,
                        SystemAreaName = "Main Propulsion Engine"

                    }
                },
                    VesselInventoryLocationDetails = new System.Collections.Generic.List<VesselInventoryLocation>()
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
                    AlternativePartNumberDetails = new System.Collections.Generic.List<AlternativePartNumber>()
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
                }
                },
                    NavigationContext.DesignContext())
                { QuantityRequired = 5 };           
            }            
        }

        #endregion
        #region Methods

        /// <summary>
        /// Rebuilds the form from Parameters. The old tab collection is cleaned and cleared first
        /// so its tabs do not outlive the part they showed. If no part results, the method returns
        /// with TabItems still null.
        /// </summary>
        public async Task Refresh()
        {
            if (this.TabItems != null)
            {
                this.TabItems.Cleanup();
                this.TabItems = null;
            }

            // Drops the token from any earlier Refresh and creates a new one that is passed to
            // this fetch.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            
            await this.GetSpareDetails(cancelToken);
            // In edit mode, a blank id, a cancelled fetch or a null result leaves PartDetails as
            // it was, so this return happens only when no part was ever set.
            if (this.PartDetails == null)
            {
                return;
            }

            SetTabItems();
            
            // Tabs appear in the order General, then Attachments; SetTabItems must have built both
            // first.
            this.TabItems = new TabCollectionViewModel(NavigationContext, true, GeneralTab, AttachmentTab);

            if (this.TabItems != null && this.TabItems.Any())
            {
                this.TabItems.Refresh(PartDetails);
            }
        }

        /// <summary>
        /// The attachments tab gets the part's VivId as well as the part itself. It is opened
        /// editable and reports its changes through RaiseValueChanged.
        /// </summary>
        private void SetTabItems()
        {
            //General Tab
            this.GeneralTab = new CommonAddNewPartGeneralTabViewModel(NavigationContext, PartDetails, Parameters);           
            this.AttachmentTab = new CommonSparesAttachmentTabViewModel(NavigationContext, this.PartDetails.VivId, this.PartDetails) { ValueChanged = RaiseValueChanged, IsInViewMode = false };
        }

        /// <summary>
        /// Edit mode loads the stored part by VesselInventoryId; otherwise a new, empty part is
        /// built from the order-line settings.
        /// </summary>
        private async Task GetSpareDetails( CancellationToken cancelToken)
        {
            if (Parameters.IsEditMode)
            {
                // The busy flag is added and removed inside the fetch block, so a blank
                // VesselInventoryId leaves it untouched.
                VesselInventory data = null;

                if (!string.IsNullOrWhiteSpace(Parameters.VesselInventoryId))
                {
                    AddIsBusy();
                    try
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetSparePartDetailsByVivId(Parameters.VesselInventoryId, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                if (data != null)
                {
                    this.PartDetails = new VesselInventoryViewModel(data, NavigationContext, false);
                }
            }
            else
            {
                // A new part is consumable only for running orders; for any other
                // PurchaseOrderType IsConsumable is false. The vessel id is taken from the order
                // line.
                this.PartDetails = new VesselInventoryViewModel(NavigationContext, isRequestFromCommonMap: false, isRequisition: Parameters.IsRequisition)
                {
                    IsConsumable = Parameters.OrderType == PurchaseOrderType.RunningOrder,
                    VesId = Parameters != null ? Parameters.VesselId : null
                };

                this.PartDetails.SetStartMarkDirty();               
            }
        }

        /// <summary>
        /// Only the first tab whose runtime type is exactly CommonAddNewPartGeneralTabViewModel is
        /// validated, so a subclass would not match. With no such tab the result is true.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            foreach (var item in this.TabItems)
            {
                if (item != null && item.GetType() == typeof(CommonAddNewPartGeneralTabViewModel) )
                {
                    isValid = ((CommonAddNewPartGeneralTabViewModel)item).Validate();
                    break;
                }
            } 

            return isValid;
        }

        /// <summary>
        /// Copies rows added in the general tab's lists into the part's entity before saving. A row
        /// counts as new when its server id is blank: stock rows with no PilId, mapped components
        /// with no VaiId that are not deleted, and, in edit mode only, alternative part numbers
        /// with no ApnId. Missing collections are created empty first. Each call appends again, so
        /// calling it twice adds the same new rows twice.
        /// </summary>
        public void SetSave()
        {            
            if (GeneralTab != null)
            {
                if (GeneralTab.PartDetails != null && GeneralTab.PartDetails.Entity != null)
                {
                    if (GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails == null)
                    {
                        GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails = new System.Collections.Generic.List<VesselInventoryLocation>();
                    }

                    if (this.GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails != null && this.GeneralTab.StockDetailList != null
                   && this.GeneralTab.StockDetailList.Any())
                    {
                        // For example, three stock rows, one of which has a PilId, append two
                        // location entities.
                        GeneralTab.PartDetails.Entity.VesselInventoryLocationDetails.AddRange(this.GeneralTab.StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId)).Select(x => x.Entity).ToList());
                    }

                    if (GeneralTab.PartDetails.Entity.MappedComponents == null)
                    {
                        GeneralTab.PartDetails.Entity.MappedComponents = new System.Collections.Generic.List<VesselInventoryEquip>();
                    }

                    if (this.GeneralTab.PartDetails.Entity.MappedComponents != null && this.GeneralTab.MappedComponentsList != null
                   && this.GeneralTab.MappedComponentsList.Any())
                    {
                        GeneralTab.PartDetails.Entity.MappedComponents.AddRange(this.GeneralTab.MappedComponentsList.Where(x => string.IsNullOrWhiteSpace(x.VaiId) && x.Deleted == false).Select(x => x.Entity).ToList());
                    }

                    // Alternative part numbers are merged only when an existing part is being
                    // edited.
                    if (Parameters.IsEditMode)
                    {
                        if (GeneralTab.PartDetails.Entity.AlternativePartNumberDetails == null)
                        {
                            GeneralTab.PartDetails.Entity.AlternativePartNumberDetails = new System.Collections.Generic.List<AlternativePartNumber>();
                        }

                        if (this.GeneralTab.PartDetails.Entity.AlternativePartNumberDetails != null && this.GeneralTab.AlternativePartNumberList != null
                        && this.GeneralTab.AlternativePartNumberList.Any())
                        {
                            GeneralTab.PartDetails.Entity.AlternativePartNumberDetails.AddRange(this.GeneralTab.AlternativePartNumberList.Where(x => string.IsNullOrWhiteSpace(x.ApnId)).Select(x => x.Entity).ToList());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Given to the attachments tab so its changes reach the owner's ValueChanged handler; with
        /// no handler it does nothing.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (this.ValueChanged != null)
                this.ValueChanged();
        }

        /// <summary>
        /// Releases the part, the parameters and the tab collection, then drops both callbacks
        /// before the base cleanup. GeneralTab and AttachmentTab are not cleaned here directly.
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

            if (TabItems != null)
            {
                this.TabItems.Cleanup();
                this.TabItems = null;
            }

            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            
            ClosePopup = null;

            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// Like every property in this class, the setter raises PropertyChanged on each assignment,
        /// even when the value is unchanged.
        /// </summary>
        public CommonAddNewPartGeneralTabViewModel GeneralTab
        {
            get { return _generalTab; }
            set
            {
                _generalTab = value;
                RaisePropertyChanged(() => GeneralTab);
            }
        }

        public CommonSparesAttachmentTabViewModel AttachmentTab
        {
            get { return _attachmentsTab; }
            set
            {
                _attachmentsTab = value;
                RaisePropertyChanged(() => AttachmentTab);
            }
        }

        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set
            {
                _tabItems = value;
                RaisePropertyChanged(() => TabItems);
            }
        }

        public VesselInventoryViewModel PartDetails
        {
            get { return _partDetails; }
            set
            {
                _partDetails = value;
                RaisePropertyChanged(() => PartDetails);
            }
        }

        public OrderLineParameters Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }
    }
}
