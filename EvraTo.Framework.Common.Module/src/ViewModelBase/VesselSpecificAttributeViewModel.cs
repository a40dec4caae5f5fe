/*
 * Wraps a VesselSpecificAttribute entity and exposes its update time and three typed value slots
 * (bit, integer and date) as nullable properties. Each setter writes to the entity, calls
 * AddConditionalIsDirty only when the value differs, and raises a change notification on every
 * assignment made while an Entity exists.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselSpecificAttributeViewModel
        : BaseEntityWrapper<VesselSpecificAttribute>
    {
        /// <summary>
        ///     Gets or sets the VesselSpecificAttribute's UpdatedOn property
        /// </summary>
        public Nullable<System.DateTime> UpdatedOn
        {
            get => Entity?.UpdatedOn;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Two nulls compare equal, so assigning null to an already empty UpdatedOn is not
                // a change.
                if (!Entity.UpdatedOn.Equals(value))
                {
                    Entity.UpdatedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UpdatedOn);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselSpecificAttribute's ValueBit property
        /// </summary>
        public Nullable<bool> ValueBit
        {
            get => Entity?.ValueBit;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Null, false and true are three distinct states, so clearing a stored false to
                // null counts as a change.
                if (!Entity.ValueBit.Equals(value))
                {
                    Entity.ValueBit = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ValueBit);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselSpecificAttribute's ValueInt property
        /// </summary>
        public Nullable<int> ValueInt
        {
            get => Entity?.ValueInt;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Nullable<int>.Equals tells null apart from 0, so setting 0 over null counts as a
                // change, while 5 over 5 does not.
                if (!Entity.ValueInt.Equals(value))
                {
                    Entity.ValueInt = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ValueInt);
            }
        }
        /// <summary>
        ///     Gets or sets the VesselSpecificAttribute's ValueDate property
        /// </summary>
        public Nullable<System.DateTime> ValueDate
        {
            get => Entity?.ValueDate;

            set
            {
                if (Entity == null)
                {
                    return;
                }

                // As with UpdatedOn, only a different instant or a switch between null and a value
                // reaches AddConditionalIsDirty.
                if (!Entity.ValueDate.Equals(value))
                {
                    Entity.ValueDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ValueDate);
            }
        }
    }
}
