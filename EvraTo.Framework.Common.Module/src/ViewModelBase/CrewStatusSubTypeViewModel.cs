/*
 * Exposes a crew status sub-type entity for binding by passing each property through to the
 * wrapped entity. Getters return null, false or default(DateTime) when there is no entity, and
 * setters then do nothing. A setter writes the value and calls AddConditionalIsDirty only on a
 * real change, but raises the change notification every time. No validation rules or change hooks
 * are attached.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// No constructor is declared, so only the default parameterless one exists and the entity has
    /// to be supplied through the base class.
    /// </summary>
    public class CrewStatusSubTypeViewModel : BaseEntityWrapper<CrewStatusSubType>
    {
        /// <summary>
        /// Comparison uses object.Equals, so a different string instance with the same text counts
        /// as no change.
        /// </summary>
        public string SubStatusId
        {
            get
            {
                return this.Entity != null ? Entity.SubStatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SubStatusId, value))
                    {
                        Entity.SubStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubStatusId);
                }
            }
        }

        public string SubStatusShortCode
        {
            get
            {
                return this.Entity != null ? Entity.SubStatusShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SubStatusShortCode, value))
                    {
                        Entity.SubStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubStatusShortCode);
                }
            }
        }

        public string SubStatusDescription
        {
            get
            {
                return this.Entity != null ? Entity.SubStatusDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SubStatusDescription, value))
                    {
                        Entity.SubStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubStatusDescription);
                }
            }
        }

        /// <summary>
        /// A bool compared through object.Equals is compared by value, so setting the same flag
        /// again raises a notification but leaves the dirty state alone.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return this.Entity != null ? Entity.IsDefault : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }

        /// <summary>
        /// Without an entity the getter yields default(DateTime), the minimum date, rather than
        /// null; assigning an equal timestamp is not a change.
        /// </summary>
        public DateTime UpdatedOn
        {
            get
            {
                return this.Entity != null ? Entity.UpdatedOn : default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
    }
}
