/*
 * Wraps a WindForce entity for binding and exposes its minimum and maximum speeds. Getters return
 * 0 when there is no entity, and setters then do nothing. A set writes through and calls
 * AddConditionalIsDirty only when the new float differs from the stored one. Change notification
 * is raised on every set while an entity exists.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WindForceViewModel : BaseEntityWrapper<WindForce>
    {
        #region Properties
        public float MaxSpeed
        {
            get { return Entity == null ? default(float) : Entity.MaxSpeed; }
            set
            {
                if (Entity != null)
                {
                    // The comparer's object overload compares the boxed floats with float.Equals,
                    // so NaN set over NaN counts as unchanged.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.MaxSpeed, value))
                    {
                        Entity.MaxSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSpeed);
                }
            }
        }
        public float MinSpeed
        {
            get { return Entity == null ? default(float) : Entity.MinSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.MinSpeed, value))
                    {
                        Entity.MinSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinSpeed);
                }
            }
        }
        #endregion
    }
}
