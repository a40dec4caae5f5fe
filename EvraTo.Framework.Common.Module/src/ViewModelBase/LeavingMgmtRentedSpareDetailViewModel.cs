/*
 * Exposes the fields of a LeavingMgmtRentedSpareDetail record as bindable properties, reading and
 * writing straight through the wrapped Entity. Getters return null while no Entity is attached,
 * and setters then discard the value. Each setter calls AddConditionalIsDirty only for a real
 * change, judged by Object.Equals. It calls RaisePropertyChanged on every assignment while an
 * Entity exists.
 */
using System;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class LeavingMgmtRentedSpareDetailViewModel : BaseEntityWrapper<LeavingMgmtRentedSpareDetail>
    {
        public String VivId
        {
            get => Entity?.VivId;
            // A VivId set before an Entity is attached is lost, since nothing is buffered for
            // later.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public String VesselInventoryName
        {
            get => Entity?.VesselInventoryName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }

        /// <summary>
        /// The nullable integer is compared after boxing. Setting 5 over 5 leaves the dirty state
        /// alone but still notifies listeners, and setting null over null is likewise treated as no
        /// change.
        /// </summary>
        public Int32? RemainingOnBoard
        {
            get => Entity?.RemainingOnBoard;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }

        public String MeasurementUnitId
        {
            get => Entity?.MeasurementUnitId;
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so a unit id that differs only
                    // in letter case still marks the record dirty.
                    if (!Object.Equals(Entity.MeasurementUnitId, value))
                    {
                        Entity.MeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitId);
                }
            }
        }

        public String RentedFromCompanyName
        {
            get => Entity?.RentedFromCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RentedFromCompanyName, value))
                    {
                        Entity.RentedFromCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RentedFromCompanyName);
                }
            }
        }

    }

}
