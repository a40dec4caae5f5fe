/*
 * Wraps a VoyageFuelTankDetail entity so that a fuel tank row can be bound and edited with change
 * tracking. Each property reads through to Entity and writes back only when an entity exists,
 * marking the wrapper dirty only when the stored value actually changes.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VoyageFuelTankDetailViewModel : BaseEntityWrapper<VoyageFuelTankDetail>
    {
        #region Private Variables
        private Boolean _isChecked;
        private Boolean _isSelectionEnable;
        #endregion Private Variables

        #region Public Events
        public Action OnSelectedItemChange;
        #endregion

        #region Public Properties

        /// <summary>
        /// The getter gives null when Entity is null; the setter ignores the write in that case and
        /// otherwise still raises the notification even when the value is unchanged.
        /// </summary>
        public String RobTypeId
        {
            get
            {
                return Entity?.RobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RobTypeId, value))
                    {
                        Entity.RobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RobTypeId);
                }
            }
        }

        public String TankId
        {
            get
            {
                return Entity?.TankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }

        public String TankName
        {
            get
            {
                return Entity?.TankName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankName);
                }
            }
        }

        public Decimal? TankCapacity
        {
            get
            {
                return Entity?.TankCapacity;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed decimals compares numeric value, so changing 1.0 to 1.00 is
                    // not treated as a change and does not mark dirty, while null to 0 does.
                    if (!Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }

        public String FuelType
        {
            get
            {
                return Entity?.FuelType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }
        #endregion Public Properties
    }
}
