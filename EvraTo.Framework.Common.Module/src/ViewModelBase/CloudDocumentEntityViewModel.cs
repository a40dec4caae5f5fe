/*
 * Exposes the fields of a CloudDocumentEntity as bindable properties: cloud upload status,
 * creation and update times, OCR validation date and status, replication and sync flags, migration
 * status and the row GUID. Each getter reads straight from the wrapped Entity. When Entity is
 * null, nullable properties return null and DateTime or Guid properties return their type's
 * default. Every setter writes to Entity only when the value differs, calls AddConditionalIsDirty
 * after a real change, and raises PropertyChanged whether or not anything changed.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CloudDocumentEntityViewModel : BaseEntityWrapper<CloudDocumentEntity>
    {

        EvraTo.Framework.Common.ViewModel.BaseImageViewModel _thumbnail;
        string _filePath = null;

       

        /// <summary>
        /// Setting this while Entity is null is ignored: nothing is stored and no PropertyChanged
        /// is raised, so a binding keeps showing null.
        /// </summary>
        public CloudUploadStatus? CloudStatus
        {
            get
            {
                return Entity?.CloudStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as equal. Assigning the same status twice in a row therefore calls
                    // AddConditionalIsDirty only the first time.
                    if (!object.Equals(this.Entity.CloudStatus, value))
                    {
                        this.Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so bound views are
                    // refreshed even when the assigned value matched the stored one.
                    RaisePropertyChanged(() => CloudStatus);
                }
            }
        }

        public DateTime EttCreatedOn
        {
            get
            {
                // The property type is non-nullable, so with no Entity this returns
                // DateTime.MinValue rather than null, and a view cannot tell a missing entity from
                // an unset date.
                return Entity?.EttCreatedOn ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores DateTimeKind, so a value that
                    // differs from the stored one only in its Kind is treated as unchanged and is
                    // not written.
                    if (!object.Equals(this.Entity.EttCreatedOn, value))
                    {
                        this.Entity.EttCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttCreatedOn);
                }
            }
        }

        public DateTime? EttOcrvalidationDate
        {
            get
            {
                return Entity?.EttOcrvalidationDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.EttOcrvalidationDate, value))
                    {
                        this.Entity.EttOcrvalidationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttOcrvalidationDate);
                }
            }
        }

        public int? EttOcrvalidationStatus
        {
            get
            {
                return Entity?.EttOcrvalidationStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.EttOcrvalidationStatus, value))
                    {
                        this.Entity.EttOcrvalidationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttOcrvalidationStatus);
                }
            }
        }
        /// <summary>
        /// Null stays distinct from false. Assigning false over a stored null counts as a change
        /// and calls AddConditionalIsDirty.
        /// </summary>
        public bool? EttReplicateToVessel
        {
            get
            {
                return Entity?.EttReplicateToVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.EttReplicateToVessel, value))
                    {
                        this.Entity.EttReplicateToVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttReplicateToVessel);
                }
            }
        }

        public DateTime EttUpdatedOn
        {
            get
            {
                return Entity?.EttUpdatedOn ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.EttUpdatedOn, value))
                    {
                        this.Entity.EttUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttUpdatedOn);
                }
            }
        }

        public bool? IsDestSync
        {
            get
            {
                return Entity?.IsDestSync;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDestSync, value))
                    {
                        this.Entity.IsDestSync = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDestSync);
                }
            }
        }

        public int? MigrationStatus
        {
            get
            {
                return Entity?.MigrationStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.MigrationStatus, value))
                    {
                        this.Entity.MigrationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MigrationStatus);
                }
            }
        }

        public Guid Rowguid
        {
            get
            {
                // As with the date properties, a missing Entity yields default(Guid) here instead
                // of null.
                return Entity?.Rowguid ?? default(Guid);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.Rowguid, value))
                    {
                        this.Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

    }
}
