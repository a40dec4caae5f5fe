/*
 * Wraps a work order interval entity and exposes its start and end interval values as nullable
 * bindable properties. Both setters ignore assignments while no entity is attached and let the
 * changing hook adjust the value. They write and mark dirty only when the result differs from the
 * stored value.
 */
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    public partial class HDMWorkOrderIntervalViewModel : BaseEntityWrapper<HDMWorkOrderInterval>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the IntervalValue.
        /// </summary>
        public int? IntervalValue
        {
            get { return Entity == null ? default(int?) : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalValueChanging(ref value);
                    // Setting 4 over a stored 4 runs the changing hook but skips the write, the
                    // dirty flag and the changed hook; the property-changed event below still
                    // fires.
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                        OnIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IntervalToValue.
        /// </summary>
        public int? IntervalToValue
        {
            get { return Entity == null ? default(int?) : Entity.IntervalToValue; }
            set
            {
                if (Entity != null)
                {
                    OnIntervalToValueChanging(ref value);
                    if (!object.Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                        OnIntervalToValueChanged();
                    }
                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }
        #endregion
    }
}
