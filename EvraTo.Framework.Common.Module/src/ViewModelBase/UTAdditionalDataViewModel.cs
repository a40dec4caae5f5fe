/*
 * Exposes each field of a UTAdditionalData entity as a bindable property by forwarding to the
 * Entity held by BaseEntityWrapper. Every property follows one pattern. The getter returns the
 * type's default while Entity is null, and the setter does nothing at all without an Entity. With
 * an Entity, the setter writes the field and calls AddConditionalIsDirty only when object.Equals
 * finds the new value different, but it raises PropertyChanged on every assignment, so bound views
 * refresh even on an unchanged value. Nothing is cached here, so reading a property after Entity
 * changes yields the new entity's value.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.UserTask.DataTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UTAdditionalData entity class.
    /// </summary>
    public class UTAdditionalDataViewModel : BaseEntityWrapper<UTAdditionalData>
    {
		#region " Entity Properties "
		/// <summary>
		/// Assigning the same string again leaves the dirty state alone; string Equals compares
		/// content, so a distinct but equal string instance counts as unchanged.
		/// </summary>
		public string UTAdditionalDataId
        {
            get
            {
                return Entity == null ? null : Entity.UTAdditionalDataId;
            }
            set
            {
                if (Entity != null)
                {
                    // Skipping the write on equal values keeps an untouched entity from being
                    // flagged dirty; without this check every rebind of the same value would mark
                    // it dirty.
                    if (!Equals(Entity.UTAdditionalDataId, value))
                    {
                        Entity.UTAdditionalDataId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so listeners hear about every set on a live
                    // entity, including sets that change nothing.
                    RaisePropertyChanged(() => UTAdditionalDataId);
                }
            }
        }

        /// <summary>
        /// Reads as 0 while no entity is wrapped, so a caller cannot tell an empty wrapper from a
        /// type id of 0.
        /// </summary>
        public int AdditionalDataTypeId
        {
            get
            {
                return Entity == null ? 0 : Entity.AdditionalDataTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which compares their values, so
                    // replacing 3 with 3 does not touch the dirty state.
                    if (!Equals(Entity.AdditionalDataTypeId, value))
                    {
                        Entity.AdditionalDataTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalDataTypeId);
                }
            }
        }

        /// <summary>
        /// For reference-typed members such as this one, object.Equals defers to the member type's
        /// own Equals, so whether a new instance with the same content counts as a change depends
        /// on that type.
        /// </summary>
        public Information Information
        {
            get
            {
                return Entity == null ? null : Entity.Information;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Information, value))
                    {
                        Entity.Information = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Information);
                }
            }
        }

        public Appointment Appointment
        {
            get
            {
                return Entity == null ? null : Entity.Appointment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Appointment, value))
                    {
                        Entity.Appointment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Appointment);
                }
            }
        }

        public ContactDetails ContactDetails
        {
            get
            {
                return Entity == null ? null : Entity.ContactDetails;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContactDetails, value))
                    {
                        Entity.ContactDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContactDetails);
                }
            }
        }

        public Document Document
        {
            get
            {
                return Entity == null ? null : Entity.Document;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Document, value))
                    {
                        Entity.Document = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Document);
                }
            }
        }

        /// <summary>
        /// Holds the signing-contract object; a null Entity reads as null, the same as an entity
        /// whose contract is unset.
        /// </summary>
        public HelloSignContract SignContract
        {
            get
            {
                return Entity == null ? null : Entity.SignContract;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignContract, value))
                    {
                        Entity.SignContract = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignContract);
                }
            }
        }

        public SystemLink Link
        {
            get
            {
                return Entity == null ? null : Entity.Link;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Link, value))
                    {
                        Entity.Link = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Link);
                }
            }
        }

        public AcceptReject AcceptReject
        {
            get
            {
                return Entity == null ? null : Entity.AcceptReject;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcceptReject, value))
                    {
                        Entity.AcceptReject = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AcceptReject);
                }
            }
        }

        /// <summary>
        /// Kept as a string key on the entity; a null Entity reads as null, not as an empty string.
        /// </summary>
        public string TaskId
        {
            get
            {
                return Entity == null ? null : Entity.TaskId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskId, value))
                    {
                        Entity.TaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskId);
                }
            }
        }

        /// <summary>
        /// Reads as false with no entity; setting it only marks the entity and raises a change, and
        /// nothing in this wrapper deletes anything.
        /// </summary>
        public bool IsForDelete
        {
            get
            {
                return Entity == null ? false : Entity.IsForDelete;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsForDelete, value))
                    {
                        Entity.IsForDelete = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForDelete);
                }
            }
        }
		#endregion
    }
}
