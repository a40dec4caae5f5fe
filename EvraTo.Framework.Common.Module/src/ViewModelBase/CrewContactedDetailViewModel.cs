/*
 * Exposes the fields of a crew-contacted detail record as bindable properties. Each property reads
 * straight from the wrapped Entity and writes back to it. Every setter follows the same steps: do
 * nothing when there is no entity; otherwise store the value and call AddConditionalIsDirty only
 * if it differs; then raise a change notification. Reads and writes depend on the base class
 * having assigned Entity first.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own, so every value lives on Entity. Swapping the entity changes all
    /// values at once without any setter running.
    /// </summary>
    public class CrewContactedDetailViewModel : BaseEntityWrapper<CrewContactedDetail>
    {
        public string CrewContactedId
        {
            // With no entity, the getter returns null rather than throwing, so bindings show empty
            // values before an entity is attached.
            get => Entity?.CrewContactedId;
            set
            {
                // Without an entity, the assignment is dropped silently and no notification is
                // raised, so a value set too early is lost.
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning "A" over "A" skips
                    // AddConditionalIsDirty. An empty string and null count as different, so ""
                    // over null still calls it.
                    if (!object.Equals(Entity.CrewContactedId, value))
                    {
                        Entity.CrewContactedId = value;
                        AddConditionalIsDirty();
                    }

                    // This runs even when the value is unchanged, so listeners are told about
                    // every assignment, not only real changes.
                    RaisePropertyChanged(() => CrewContactedId);
                }
            }
        }
        public DateTime? ContactedDate
        {
            get => Entity?.ContactedDate;
            set
            {
                if (Entity != null)
                {
                    // The nullable dates are boxed, so two nulls, or two equal DateTime values,
                    // compare as equal and skip AddConditionalIsDirty. A date with a different
                    // time of day or Kind does count as a change.
                    if (!object.Equals(Entity.ContactedDate, value))
                    {
                        Entity.ContactedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedDate);
                }
            }
        }
        public string ContactedBy
        {
            get => Entity?.ContactedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactedBy, value))
                    {
                        Entity.ContactedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedBy);
                }
            }
        }
        public string ContactedReason
        {
            get => Entity?.ContactedReason;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactedReason, value))
                    {
                        Entity.ContactedReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedReason);
                }
            }
        }
        public string ContactedRemarks
        {
            get => Entity?.ContactedRemarks;
            set
            {
                if (Entity != null)
                {
                    // The comparison is case-sensitive, so changing "note" to "Note" counts as a
                    // change.
                    if (!object.Equals(Entity.ContactedRemarks, value))
                    {
                        Entity.ContactedRemarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedRemarks);
                }
            }
        }
        public DateTime? ContactedAddedOn
        {
            get => Entity?.ContactedAddedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactedAddedOn, value))
                    {
                        // This value is stored as given, with no conversion to local or UTC time.
                        Entity.ContactedAddedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedAddedOn);
                }
            }
        }
        public string ContactedAddedBy
        {
            get => Entity?.ContactedAddedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactedAddedBy, value))
                    {
                        Entity.ContactedAddedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContactedAddedBy);
                }
            }
        }
        public string DeBriefingId
        {
            get => Entity?.DeBriefingId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeBriefingId, value))
                    {
                        Entity.DeBriefingId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeBriefingId);
                }
            }
        }
        public string BriefingId
        {
            get => Entity?.BriefingId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BriefingId, value))
                    {
                        Entity.BriefingId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BriefingId);
                }
            }
        }
        /// <summary>
        /// ServiceId follows the same steps as every other property, so a new field should copy
        /// this shape, including raising the notification with the matching property name.
        /// </summary>
        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }
    }
}
