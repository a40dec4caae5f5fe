/*
 * Wraps a VesselDatabaseMaintainerItem entity for binding, exposing its identifiers, names,
 * status, creator and management details as properties. Every property follows one pattern: the
 * getter returns null when there is no Entity, and the setter acts only when an Entity exists. In
 * that case it writes a differing value, calls AddConditionalIsDirty, and raises a change
 * notification on every assignment. The class adds no validation, callbacks or constructors of its
 * own, so construction and dirty tracking come entirely from BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselDatabaseMaintainerItemViewModel : BaseEntityWrapper<VesselDatabaseMaintainerItem>
    {

        #region Public Properties

        /// <summary>
        /// While Entity is null, the setter discards the value and raises nothing, so values
        /// assigned before an entity exists are lost rather than held.
        /// </summary>
        public string VDD_ID
        {
            get => Entity?.VDD_ID;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VDD_ID, value))
                    {
                        // Written only when different, so repeated identical assignments reach
                        // AddConditionalIsDirty at most once through this path.
                        Entity.VDD_ID = value;

                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners can receive a
                    // notification without any actual edit.
                    this.RaisePropertyChanged(() => VDD_ID);
                }
            }
        }   
        public string Ves_Id
        {
            get => Entity?.Ves_Id;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ves_Id, value))
                    {
                        Entity.Ves_Id = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Ves_Id);
                }
            }
        }
        public string Name
        {
            get => Entity?.Name;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// DatabaseTypeId and DatabaseType are separate entity fields, and setting one neither
        /// updates nor notifies the other.
        /// </summary>
        public string DatabaseTypeId
        {
            get => Entity?.DatabaseTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatabaseTypeId, value))
                    {
                        Entity.DatabaseTypeId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DatabaseTypeId);
                }
            }
        }
        public string DatabaseType
        {
            get => Entity?.DatabaseType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatabaseType, value))
                    {
                        Entity.DatabaseType = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DatabaseType);
                }
            }
        }
        /// <summary>
        /// Stored as a plain string, and this class does not check it against any list of statuses.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// CreatedById and CreatedBy are independent fields. Changing the id does not refresh the
        /// name, so callers must keep the pair consistent.
        /// </summary>
        public string CreatedById
        {
            get => Entity?.CreatedById;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedById, value))
                    {
                        Entity.CreatedById = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CreatedById);
                }
            }
        }
        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        /// <summary>
        /// Nullable date: Equals compares both presence and value. Going from null to a date counts
        /// as a change and marks dirty, while assigning the same date again only notifies.
        /// </summary>
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// Compared the same way as CreatedDate. A date equal to the tick counts as unchanged, but
        /// one that differs only in time of day counts as a change and marks dirty.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        public string ManagementType
        {
            get => Entity?.ManagementType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManagementType);
                }
            }
        }
        /// <summary>
        /// Mirrors the entity's LinkedSever member with the spelling as it stands, and bindings
        /// must use that same name.
        /// </summary>
        public string LinkedSever
        {
            get => Entity?.LinkedSever;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedSever, value))
                    {
                        Entity.LinkedSever = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => LinkedSever);
                }
            }
        }
        public string SSVersion
        {
            get => Entity?.SSVersion;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SSVersion, value))
                    {
                        Entity.SSVersion = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => SSVersion);
                }
            }
        }
        /// <summary>
        /// SSVersionId and SSVersion are independent fields, and setting one neither updates nor
        /// notifies the other.
        /// </summary>
        public string SSVersionId
        {
            get => Entity?.SSVersionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SSVersionId, value))
                    {
                        Entity.SSVersionId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => SSVersionId);
                }
            }
        }

        #endregion
    }
}
