/*
 * Wraps a ProcurementLandingPageItem entity so a landing page can bind to its summary counts,
 * dates and vessel details, and turns some of those counts into three pie chart data lists. Every
 * entity-backed property reads through to Entity and returns a default when Entity is null. On set
 * it writes to the entity, calls AddConditionalIsDirty only when the value really changes, and
 * then raises PropertyChanged. OnInitialised copies the stage, type and status counts into the
 * chart lists, adding a filler slice when a chart would be all zeros. UpdateProperties works out
 * whether the warehouse action shows, and Cleanup empties and releases the chart lists before the
 * base cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ProcurementLandingPageItemViewModel : BaseEntityWrapper<ProcurementLandingPageItem>
    {
        /// <summary>
        /// Backing store for the order stage chart. It is filled in OnInitialised and is a plain
        /// List, so adding items to it raises no change notice; only assigning the property does.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _orderStageCountList;
        /// <summary>
        /// Backing store for the order type chart. It is built the same way as the stage list, from
        /// the four type counts.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _orderTypeCountList;
        /// <summary>
        /// Backing store for the order status chart. It is built from the open, hold and cancel
        /// counts only.
        /// </summary>
        private List<LandingPagePiechartDetailsViewMopdel> _orderStatusCountList;
        private bool _isActionsOpen;
        /// <summary>
        /// Set only through IsWarehouseActionVisible, whose value UpdateProperties computes from a
        /// security permission and the vessel type description.
        /// </summary>
        private bool _isWarehouseActionVisible;

        #region Properties

        /// <summary>
        /// The getter returns the literal 0 when Entity is null. C# lets 0 convert to any enum
        /// type, so a missing entity reads as whichever UserMenuItemType member has the value zero,
        /// if one exists.
        /// </summary>
        public UserMenuItemType SummaryListType
        {
            get { return Entity != null ? Entity.SummaryListType : 0; }
            set
            {
                // With no entity the setter silently drops the value and raises no
                // PropertyChanged, so a binding keeps showing the default from the getter.
                if (Entity != null)
                {
                    // Equals(object, object) boxes both enum values and compares them by value, so
                    // setting the same member again skips the dirty mark.
                    if (!Equals(Entity.SummaryListType, value))
                    {
                        Entity.SummaryListType = value;
                        AddConditionalIsDirty();
                    }

                    // PropertyChanged is raised even when the value is unchanged, so bound views
                    // refresh on every set while Entity exists. Only the dirty mark depends on a
                    // real change.
                    RaisePropertyChanged(() => SummaryListType);
                }
            }
        }
        public string WelnerenId
        {
            // Reads straight through to the entity with no local copy, so a change made to Entity
            // elsewhere shows here on the next read, although no PropertyChanged is raised for it.
            get { return Entity != null ? Entity.WelnerenId : null; }
            set
            {
                if (Entity != null)
                {
                    // For strings, Equals compares by content. Setting "A" over an existing "A"
                    // therefore leaves the item clean, while null over "A" marks it dirty.
                    if (!Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Same read-through pattern as the other string properties. A null Entity and a null
        /// Identifier both read as null, so callers cannot tell them apart from this value.
        /// </summary>
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// For the integer counts a missing entity reads as 0. A bound view shows the same number
        /// for "no entity" and "no invoices".
        /// </summary>
        public int InvoiceCount
        {
            get { return Entity != null ? Entity.InvoiceCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed before Equals runs, which compares them by value.
                    // Setting 5 over 5 skips AddConditionalIsDirty but still raises
                    // PropertyChanged below.
                    if (!Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }
        public int DisputedInvoiceCount
        {
            get { return Entity != null ? Entity.DisputedInvoiceCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisputedInvoiceCount, value))
                    {
                        Entity.DisputedInvoiceCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisputedInvoiceCount);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false, the same as an entity that has no next position.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return Entity != null ? Entity.IsNextPositionAvailable : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }
        /// <summary>
        /// VesselPosition is a reference type, so the change test uses whatever Equals that type
        /// defines. If it only compares references, assigning a new object with the same contents
        /// still counts as a change and marks the item dirty.
        /// </summary>
        public VesselPosition VesselNextPosition
        {
            get { return Entity != null ? Entity.VesselNextPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselNextPosition, value))
                    {
                        Entity.VesselNextPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselNextPosition);
                }
            }
        }
        /// <summary>
        /// ConfirmedOrderCount and NonConfirmedOrderCount are plain entity values. The chart lists
        /// in OnInitialised do not use them.
        /// </summary>
        public int ConfirmedOrderCount
        {
            get { return Entity != null ? Entity.ConfirmedOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConfirmedOrderCount, value))
                    {
                        Entity.ConfirmedOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConfirmedOrderCount);
                }
            }
        }
        public int NonConfirmedOrderCount
        {
            get { return Entity != null ? Entity.NonConfirmedOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NonConfirmedOrderCount, value))
                    {
                        Entity.NonConfirmedOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NonConfirmedOrderCount);
                }
            }
        }
        public int OverDueOrderCount
        {
            get { return Entity != null ? Entity.OverDueOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverDueOrderCount, value))
                    {
                        Entity.OverDueOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverDueOrderCount);
                }
            }
        }
        public int AuthorisePendingOrderCount
        {
            get { return Entity != null ? Entity.AuthorisePendingOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuthorisePendingOrderCount, value))
                    {
                        Entity.AuthorisePendingOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthorisePendingOrderCount);
                }
            }
        }
        /// <summary>
        /// OpenOrderCount feeds the "Open" slice of the status chart, but only the value held when
        /// OnInitialised runs. Setting it later changes the entity and raises PropertyChanged here,
        /// yet OrderStatusCountList keeps the old number.
        /// </summary>
        public int OpenOrderCount
        {
            get { return Entity != null ? Entity.OpenOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenOrderCount, value))
                    {
                        Entity.OpenOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OpenOrderCount);
                }
            }
        }
        /// <summary>
        /// Feeds the "Hold" status slice when OnInitialised runs. A later set does not rebuild the
        /// chart list.
        /// </summary>
        public int HoldOrderCount
        {
            get { return Entity != null ? Entity.HoldOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HoldOrderCount, value))
                    {
                        Entity.HoldOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HoldOrderCount);
                }
            }
        }
        /// <summary>
        /// Feeds the "Cancel" status slice when OnInitialised runs.
        /// </summary>
        public int CancelOrderCount
        {
            get { return Entity != null ? Entity.CancelOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CancelOrderCount, value))
                    {
                        Entity.CancelOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CancelOrderCount);
                }
            }
        }
        /// <summary>
        /// CloseOrderCount is not one of the three counts the status chart is built from.
        /// </summary>
        public int CloseOrderCount
        {
            get { return Entity != null ? Entity.CloseOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloseOrderCount, value))
                    {
                        Entity.CloseOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloseOrderCount);
                }
            }
        }
        public int OrderCount
        {
            get { return Entity != null ? Entity.OrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCount, value))
                    {
                        Entity.OrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderCount);
                }
            }
        }
        /// <summary>
        /// The five stage counts, from requisition through freight order, become the five slices of
        /// OrderStageCountList in this order: REQ, ENQ, AUTH ENQ, PO, FO. Each slice copies the
        /// number at build time, so a later change to this count does not update the chart.
        /// </summary>
        public int RequisitionStageOrderCount
        {
            get { return Entity != null ? Entity.RequisitionStageOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionStageOrderCount, value))
                    {
                        Entity.RequisitionStageOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequisitionStageOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "ENQ" stage slice in OnInitialised.
        /// </summary>
        public int EnquiryStageOrderCount
        {
            get { return Entity != null ? Entity.EnquiryStageOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnquiryStageOrderCount, value))
                    {
                        Entity.EnquiryStageOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnquiryStageOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "AUTH ENQ" stage slice in OnInitialised.
        /// </summary>
        public int AuthEnquiryStageOrderCount
        {
            get { return Entity != null ? Entity.AuthEnquiryStageOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuthEnquiryStageOrderCount, value))
                    {
                        Entity.AuthEnquiryStageOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthEnquiryStageOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "PO" stage slice in OnInitialised.
        /// </summary>
        public int PurchaseOrderStageOrderCount
        {
            get { return Entity != null ? Entity.PurchaseOrderStageOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchaseOrderStageOrderCount, value))
                    {
                        Entity.PurchaseOrderStageOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseOrderStageOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "FO" stage slice, the last stage, in OnInitialised.
        /// </summary>
        public int FreightOrderStageOrderCount
        {
            get { return Entity != null ? Entity.FreightOrderStageOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightOrderStageOrderCount, value))
                    {
                        Entity.FreightOrderStageOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FreightOrderStageOrderCount);
                }
            }
        }
        /// <summary>
        /// The materials, services, spares and consumables counts become the four slices of
        /// OrderTypeCountList, labelled Materials, Services, Spares and Cons.
        /// </summary>
        public int MaterialsTypeOrderCount
        {
            get { return Entity != null ? Entity.MaterialsTypeOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaterialsTypeOrderCount, value))
                    {
                        Entity.MaterialsTypeOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaterialsTypeOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "Services" type slice in OnInitialised.
        /// </summary>
        public int ServicesTypeOrderCount
        {
            get { return Entity != null ? Entity.ServicesTypeOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServicesTypeOrderCount, value))
                    {
                        Entity.ServicesTypeOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServicesTypeOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the "Spares" type slice in OnInitialised.
        /// </summary>
        public int SparesTypeOrderCount
        {
            get { return Entity != null ? Entity.SparesTypeOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparesTypeOrderCount, value))
                    {
                        Entity.SparesTypeOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SparesTypeOrderCount);
                }
            }
        }
        /// <summary>
        /// Copied into the slice labelled "Cons." in OnInitialised.
        /// </summary>
        public int ConsumablesTypeOrderCount
        {
            get { return Entity != null ? Entity.ConsumablesTypeOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConsumablesTypeOrderCount, value))
                    {
                        Entity.ConsumablesTypeOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConsumablesTypeOrderCount);
                }
            }
        }
        /// <summary>
        /// The priority counts (local, urgent, normal, fast track) are exposed for binding only and
        /// are not turned into a chart list here.
        /// </summary>
        public int LocalPriorityOrderCount
        {
            get { return Entity != null ? Entity.LocalPriorityOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalPriorityOrderCount, value))
                    {
                        Entity.LocalPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LocalPriorityOrderCount);
                }
            }
        }
        public int UrgentPriorityOrderCount
        {
            get { return Entity != null ? Entity.UrgentPriorityOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UrgentPriorityOrderCount, value))
                    {
                        Entity.UrgentPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UrgentPriorityOrderCount);
                }
            }
        }
        public int NormalPriorityOrderCount
        {
            get { return Entity != null ? Entity.NormalPriorityOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NormalPriorityOrderCount, value))
                    {
                        Entity.NormalPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NormalPriorityOrderCount);
                }
            }
        }
        public int FastTrackPriorityOrderCount
        {
            get { return Entity != null ? Entity.FastTrackPriorityOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FastTrackPriorityOrderCount, value))
                    {
                        Entity.FastTrackPriorityOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FastTrackPriorityOrderCount);
                }
            }
        }
        /// <summary>
        /// Plain pass-through count with the shared pattern: it reads 0 with no entity and sets
        /// only when an entity exists.
        /// </summary>
        public int TrackedOrderCount
        {
            get { return Entity != null ? Entity.TrackedOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrackedOrderCount, value))
                    {
                        Entity.TrackedOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrackedOrderCount);
                }
            }
        }
        public int AdditionalInfoReqOrderCount
        {
            get { return Entity != null ? Entity.AdditionalInfoReqOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AdditionalInfoReqOrderCount, value))
                    {
                        Entity.AdditionalInfoReqOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalInfoReqOrderCount);
                }
            }
        }
        public int DefectiveOrdersCount
        {
            get { return Entity != null ? Entity.DefectiveOrdersCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectiveOrdersCount, value))
                    {
                        Entity.DefectiveOrdersCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectiveOrdersCount);
                }
            }
        }
        /// <summary>
        /// The equipment category counts are independent entity values. Nothing in this class adds
        /// them up or checks them against one another.
        /// </summary>
        public int EquipCategoryIsmCriticalSysCount
        {
            get { return Entity != null ? Entity.EquipCategoryIsmCriticalSysCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipCategoryIsmCriticalSysCount, value))
                    {
                        Entity.EquipCategoryIsmCriticalSysCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipCategoryIsmCriticalSysCount);
                }
            }
        }
        public int EquipCategorySafetyCriticalSysCount
        {
            get { return Entity != null ? Entity.EquipCategorySafetyCriticalSysCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipCategorySafetyCriticalSysCount, value))
                    {
                        Entity.EquipCategorySafetyCriticalSysCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipCategorySafetyCriticalSysCount);
                }
            }
        }
        public int EquipCategoryEnvCriticalSysCount
        {
            get { return Entity != null ? Entity.EquipCategoryEnvCriticalSysCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipCategoryEnvCriticalSysCount, value))
                    {
                        Entity.EquipCategoryEnvCriticalSysCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipCategoryEnvCriticalSysCount);
                }
            }
        }
        public int EquipCategoryBusinessCriticalSysCount
        {
            get { return Entity != null ? Entity.EquipCategoryBusinessCriticalSysCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipCategoryBusinessCriticalSysCount, value))
                    {
                        Entity.EquipCategoryBusinessCriticalSysCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipCategoryBusinessCriticalSysCount);
                }
            }
        }
        public int EquipCategoryOthersCount
        {
            get { return Entity != null ? Entity.EquipCategoryOthersCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipCategoryOthersCount, value))
                    {
                        Entity.EquipCategoryOthersCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipCategoryOthersCount);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other counts. Writing it marks the wrapper dirty only when the
        /// number differs from the stored one.
        /// </summary>
        public int AccrualsAdjAuthPendingOrderCount
        {
            get { return Entity != null ? Entity.AccrualsAdjAuthPendingOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccrualsAdjAuthPendingOrderCount, value))
                    {
                        Entity.AccrualsAdjAuthPendingOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccrualsAdjAuthPendingOrderCount);
                }
            }
        }
        public int DryDockOrderCount
        {
            get { return Entity != null ? Entity.DryDockOrderCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DryDockOrderCount, value))
                    {
                        Entity.DryDockOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DryDockOrderCount);
                }
            }
        }
        /// <summary>
        /// The contract counts are separate values from the order counts and feed no chart.
        /// </summary>
        public int AllContractsCount
        {
            get { return Entity != null ? Entity.AllContractsCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllContractsCount, value))
                    {
                        Entity.AllContractsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AllContractsCount);
                }
            }
        }
        public int DueEndDateContractsCount
        {
            get { return Entity != null ? Entity.DueEndDateContractsCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueEndDateContractsCount, value))
                    {
                        Entity.DueEndDateContractsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueEndDateContractsCount);
                }
            }
        }
        public int PendingAuthContractCount
        {
            get { return Entity != null ? Entity.PendingAuthContractCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingAuthContractCount, value))
                    {
                        Entity.PendingAuthContractCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingAuthContractCount);
                }
            }
        }
        /// <summary>
        /// A null Entity and a null date read the same. When both sides are null, Equals(null,
        /// null) is true, so setting null over null leaves the item clean.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get { return Entity != null ? Entity.ManagementStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // A DateTime? that holds a value boxes to a DateTime, so two equal dates
                    // compare as equal, while null against a date counts as a change.
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        public DateTime? ManagementEndDate
        {
            get { return Entity != null ? Entity.ManagementEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }
        /// <summary>
        /// Read-through flag. A missing entity reads as false, the same as "has not left".
        /// </summary>
        public bool HasVesselLeftManagement
        {
            get { return Entity != null ? Entity.HasVesselLeftManagement : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasVesselLeftManagement, value))
                    {
                        Entity.HasVesselLeftManagement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasVesselLeftManagement);
                }
            }
        }
        /// <summary>
        /// Same nullable-date pattern as the start and end dates: no entity and no date both give
        /// null.
        /// </summary>
        public DateTime? ManagementEstEndDate
        {
            get { return Entity != null ? Entity.ManagementEstEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementEstEndDate, value))
                    {
                        Entity.ManagementEstEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ManagementEstEndDate);
                }
            }
        }
        public int ProformaAuthCount
        {
            get { return Entity != null ? Entity.ProformaAuthCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProformaAuthCount, value))
                    {
                        Entity.ProformaAuthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProformaAuthCount);
                }
            }
        }
        /// <summary>
        /// UpdateProperties compares this value with the DryBulk description. Setting it does not
        /// re-run UpdateProperties, so IsWarehouseActionVisible keeps its old result until
        /// UpdateProperties is called again.
        /// </summary>
        public string VesTypeDesc
        {
            get { return Entity != null ? Entity.VesTypeDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesTypeDesc, value))
                    {
                        Entity.VesTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesTypeDesc);
                }
            }
        }
        /// <summary>
        /// Last of the pass-through counts. It follows the same null guard, change test and
        /// notification order as the rest.
        /// </summary>
        public int FOPendingAuthCount
        {
            get { return Entity != null ? Entity.FOPendingAuthCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FOPendingAuthCount, value))
                    {
                        Entity.FOPendingAuthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FOPendingAuthCount);
                }
            }
        }
        #endregion Properties

        #region Initialise
        
        /// <summary>
        /// Reads Entity directly instead of through the null-guarded properties, so Entity must be
        /// set before this runs or the first count read throws. Each call replaces all three lists
        /// with new ones rather than adding to the old ones.
        /// </summary>
        private void OnInitialised()
        {
            // Assigning through the properties raises PropertyChanged while the lists are still
            // empty. The items added below raise no further notice, because List<T> does not
            // report additions.
            OrderStageCountList = new List<LandingPagePiechartDetailsViewMopdel>();
            OrderTypeCountList = new List<LandingPagePiechartDetailsViewMopdel>();
            OrderStatusCountList = new List<LandingPagePiechartDetailsViewMopdel>();
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.RequisitionStageOrderCount, Description = "REQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.EnquiryStageOrderCount, Description = "ENQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.AuthEnquiryStageOrderCount, Description = "AUTH ENQ" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.PurchaseOrderStageOrderCount, Description = "PO" });
            OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.FreightOrderStageOrderCount, Description = "FO" });

            // When every stage count is zero the chart would have nothing to draw, so a filler
            // slice of 1 with no label is added. For example, counts 0,0,0,0,0 sum to 0 and give
            // six items; counts 3,0,0,0,0 sum to 3 and leave five.
            if (OrderStageCountList.Select(x => x.ValueData).Sum() == 0)
            {
                // The null Description marks the filler slice apart from the real stages, which
                // all have labels.
                OrderStageCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });
            }

            OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.MaterialsTypeOrderCount, Description = "Materials" });
            OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.ServicesTypeOrderCount, Description = "Services" });
            OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.SparesTypeOrderCount, Description = "Spares" });
            OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.ConsumablesTypeOrderCount, Description = "Cons." });

            // Same rule for the type chart. Four zero counts give a fifth, unlabelled slice of 1,
            // and any non-zero type count leaves the list at four items.
            if (OrderTypeCountList.Select(x => x.ValueData).Sum() == 0)
            {
                OrderTypeCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });
            }

            // The status chart takes only the open, hold and cancel counts, so it has three real
            // slices.
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.OpenOrderCount, Description = "Open" });
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.HoldOrderCount, Description = "Hold" });
            OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = Entity.CancelOrderCount, Description = "Cancel" });

            // When open, hold and cancel are all zero, a single filler slice of 1 is added, giving
            // four items. Otherwise the list stays at three.
            if (OrderStatusCountList.Select(x => x.ValueData).Sum() == 0)
            {
                OrderStatusCountList.Add(new LandingPagePiechartDetailsViewMopdel { ValueData = 1, Description = null });
            }
        }

        /// <summary>
        /// Recomputes IsWarehouseActionVisible and always assigns it, which raises PropertyChanged
        /// even when the result has not changed. It must be called again after VesTypeDesc or the
        /// user's permission changes.
        /// </summary>
        public void UpdateProperties()
        {
            // The && chain runs left to right, so the security key lookup is always made, even
            // when Entity is null. The flag is true only if the permission is granted, Entity
            // exists, VesTypeDesc is not blank and it equals the DryBulk description. For example,
            // permission true with VesTypeDesc null gives false.
            IsWarehouseActionVisible = VMService.ModuleService.GetSecurityKey("Purchasing", "31634EEC-7EFA-4637-8142-2DB1C53C04B5")
                                               .Permission && Entity != null && !string.IsNullOrWhiteSpace(Entity.VesTypeDesc) && Entity.VesTypeDesc == VesselTypeEnum.DryBulk.GetDescription();
        }
        #endregion Initialise

        #region Destruct
        /// <summary>
        /// Empties and releases the three chart lists, then hands over to the base cleanup. After
        /// this the list properties read null.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks let Cleanup run before OnInitialised, or a second time, without
            // touching a missing list.
            if (OrderStageCountList != null)
            {
                // Clear empties the list object itself, so any binding or caller still holding
                // this list also sees it empty before the property is set to null.
                OrderStageCountList.Clear();
                // Setting null through the property raises PropertyChanged, so bound charts are
                // told the list is gone.
                OrderStageCountList = null;
            }

            if (OrderTypeCountList != null)
            {
                OrderTypeCountList.Clear();
                OrderTypeCountList = null;
            }

            if (OrderStatusCountList != null)
            {
                OrderStatusCountList.Clear();
                OrderStatusCountList = null;
            }
            // Runs last, after the lists are released, so the base cleanup runs only once this
            // class's own state is torn down.
            base.Cleanup();
        }
        #endregion Destruct

        /// <summary>
        /// Replacing the whole list raises PropertyChanged. Changing items inside it does not, so
        /// callers that want the chart to refresh should assign a new list.
        /// </summary>
        public List<LandingPagePiechartDetailsViewMopdel> OrderStageCountList
        {
            get { return _orderStageCountList; }
            set
            {
                _orderStageCountList = value;
                RaisePropertyChanged(() => OrderStageCountList);
            }
        }

        /// <summary>
        /// Same replace-to-notify rule as the stage list. It holds the four type slices, plus a
        /// filler when they sum to zero.
        /// </summary>
        public List<LandingPagePiechartDetailsViewMopdel> OrderTypeCountList
        {
            get { return _orderTypeCountList; }
            set
            {
                _orderTypeCountList = value;
                RaisePropertyChanged(() => OrderTypeCountList);
            }
        }

        /// <summary>
        /// Holds the three status slices, plus a filler when they sum to zero. Like the other lists
        /// it notifies only when it is assigned.
        /// </summary>
        public List<LandingPagePiechartDetailsViewMopdel> OrderStatusCountList
        {
            get { return _orderStatusCountList; }
            set
            {
                _orderStatusCountList = value;
                RaisePropertyChanged(() => OrderStatusCountList);
            }
        }

        /// <summary>
        /// Has no equality check, so every assignment, including the one UpdateProperties makes,
        /// raises PropertyChanged.
        /// </summary>
        public bool IsWarehouseActionVisible
        {
            get { return _isWarehouseActionVisible; }
            set
            {
                _isWarehouseActionVisible = value;
                RaisePropertyChanged(() => IsWarehouseActionVisible);
            }
        }
    }
}
