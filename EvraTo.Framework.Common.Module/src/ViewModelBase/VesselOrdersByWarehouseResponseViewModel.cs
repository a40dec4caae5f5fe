/*
 * Wraps a VesselOrdersByWarehouseResponse entity, exposing its vessel identifiers, warehouse order
 * counts and two leaving dates, plus a computed ActualDateLevel flag. Scalar properties write
 * through to the entity, flag a real change through AddConditionalIsDirty and notify on each set.
 * ActualDateLevel is recomputed from the dates and the local clock on every read. Cleanup releases
 * the two child view model fields before handing over to the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselOrdersByWarehouseResponse.
    /// Wraps the VesselOrdersByWarehouseResponse entity.
    /// </summary>
    public class VesselOrdersByWarehouseResponseViewModel : BaseEntityWrapper<VesselOrdersByWarehouseResponse>
    {
        #region Properties

        /// <summary>
        /// Child collection released in Cleanup; nothing else in this class assigns it.
        /// </summary>
        private SpecialisedObservableCollection<WarehouseOrderDetailsViewModel> _selectedWarehouseOrderList;
        /// <summary>
        /// Released and cleared by Cleanup along with the order list.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Written by the ActualDateLevel getter with whichever leaving date it used, truncated to
        /// the day.
        /// </summary>
        private DateTime? _exceptedLeavingDate;

        /// <summary>
        /// Gets or sets the Vessel Id.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Management Id.
        /// </summary>
        public string VesselManagementId
        {
            get => Entity?.VesselManagementId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Vessel Name.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Accounting Company Id.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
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
        /// Gets or sets the Stored At Warehouse Order Count.
        /// </summary>
        public int StoredAtWarehouseOrderCount
        {
            // Reads 0 with no entity, so an absent entity looks like a vessel with no stored
            // orders.
            get => Entity?.StoredAtWarehouseOrderCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Ints compare by value; setting 3 over 3 only re-raises the notification.
                    if (!Equals(Entity.StoredAtWarehouseOrderCount, value))
                    {
                        Entity.StoredAtWarehouseOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StoredAtWarehouseOrderCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Delivery To Warehouse Order Count.
        /// </summary>
        public int DeliveryToWarehouseOrderCount
        {
            get => Entity?.DeliveryToWarehouseOrderCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryToWarehouseOrderCount, value))
                    {
                        Entity.DeliveryToWarehouseOrderCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeliveryToWarehouseOrderCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Estimated Leaving Mgmt Date.
        /// </summary>
        public DateTime? EstimateLeavingMgmtDate
        {
            get => Entity?.EstimateLeavingMgmtDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimateLeavingMgmtDate, value))
                    {
                        Entity.EstimateLeavingMgmtDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimateLeavingMgmtDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Leaving Mgmt Date.
        /// </summary>
        public DateTime? LeavingMgmtDate
        {
            get => Entity?.LeavingMgmtDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeavingMgmtDate, value))
                    {
                        Entity.LeavingMgmtDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LeavingMgmtDate);
                }
            }
        }

        /// <summary>
        /// Gets the Actual Date Level.
        /// </summary>
        public int ActualDateLevel
        {
            get
            {
                // The estimated date wins whenever it is set. The actual leaving date is consulted
                // only when the estimate is null, even if the estimate is far off and the actual
                // date is near.
                if (this.EstimateLeavingMgmtDate != null && this.EstimateLeavingMgmtDate.HasValue)
                {
                    this._exceptedLeavingDate = this.EstimateLeavingMgmtDate.Value.Date;
                    // The cutoff is today plus one calendar month on the local clock, inclusive,
                    // and any past date also qualifies: an estimate 20 days out gives 1, one 40
                    // days out gives 0. AddMonths clamps, so from day 31 of a month the cutoff is
                    // the last day of a shorter next month.
                    if (this.EstimateLeavingMgmtDate.Value.Date <= DateTime.Now.Date.AddMonths(1))
                    {
                        return 1;
                    }
                }
                else if (this.LeavingMgmtDate != null && this.LeavingMgmtDate.HasValue)
                {
                    this._exceptedLeavingDate = this.LeavingMgmtDate.Value.Date;
                    if (this.LeavingMgmtDate.Value.Date <= DateTime.Now.Date.AddMonths(1))
                    {
                        return 1;
                    }
                }
                // Also reached when both dates are null. The result changes with the current day,
                // yet the date setters raise only their own names, so bound views refresh it only
                // when it is read again.
                return 0;
            }
        }

        /// <summary>
        /// Cleanup the VM.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then nulled, so a second Cleanup call skips it instead
            // of cleaning it twice.
            if (_selectedWarehouseOrderList != null)
            {
                _selectedWarehouseOrderList.Cleanup();
                _selectedWarehouseOrderList = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }
            // Base cleanup runs last, after the children held here are released.
            base.Cleanup();
        }

        #endregion Public Properties
    }
}
