/*
 * Wraps a single list-detail response entity for binding, exposing each entity field as a property
 * that reads through to the entity. Reads return null when no entity is attached, and writes are
 * dropped in that case. Otherwise a write updates the entity, marks the wrapper dirty only when
 * the value actually differs, and raises change notification either way. The wrapper also keeps a
 * status colour that SetStatusColor derives from StatusId. It holds a list of database
 * configuration entries as well, which GetDBConfiguration searches by name and Cleanup empties.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesDatabaseMaintainerListDetailResponseViewModel : BaseEntityWrapper<VesDatabaseMaintainerListDetailResponse>
    {
        /// <summary>
        /// Name/value configuration entries. A null list is handled the same as a list with no
        /// matching name.
        /// </summary>
        List<VesselDatabaseConfigurationResponse> _databaseConfiguration;
        /// <summary>
        /// Stored on the wrapper rather than the entity, so changing the colour never touches the
        /// entity or the dirty state.
        /// </summary>
        KPI _statusColor;

        /// <summary>
        /// Returns the value of the first entry whose name equals source, using case-sensitive
        /// string equality. With entries ("A","1") and ("A","2"), source "A" yields "1". A null
        /// list or no match gives an empty string rather than null.
        /// </summary>
        string GetDBConfiguration(string source)
        {
            if (_databaseConfiguration != null && _databaseConfiguration.Any(c => c.ConfigurationName == source))
            {
                // FirstOrDefault cannot return null at this point, because Any has just confirmed
                // that a matching entry exists.
                return _databaseConfiguration.FirstOrDefault(c => c.ConfigurationName == source).ConfigurationValue;
            }
            else return string.Empty;
        }

        void SetStatusColor()
        {
            // Pending's key value gives Red, Released's gives White, and any other value falls
            // through to Yellow. The comparison uses object.Equals, so StatusId must equal the key
            // value exactly. The colour is computed only when this method runs.
            if (Equals(StatusId, VESStatusTypeEnum.Pending.GetKeyValue()))
            {
                StatusColor = KPI.Red;
            }
            else if (Equals(StatusId, VESStatusTypeEnum.Released.GetKeyValue()))
            {
                StatusColor = KPI.White;
            }
            else
            {
                StatusColor = KPI.Yellow;
            }
        }
        #region Common
        /// <summary>
        /// Empties and drops the configuration list before base cleanup. After this,
        /// GetDBConfiguration returns an empty string for every name.
        /// </summary>
        public override void Cleanup()
        {
            if (_databaseConfiguration != null)
            {
                _databaseConfiguration.Clear();
                _databaseConfiguration = null;
            }

            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Every entity-backed property below follows this pattern: read through to the entity, and
        /// write, mark dirty and notify only when an entity exists.
        /// </summary>
        public string VDD_ID
        {
            get { return Entity != null ? Entity.VDD_ID : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats null and null as equal, so assigning null over null
                    // counts as unchanged and does not mark the wrapper dirty.
                    if (!Equals(Entity.VDD_ID, value))
                    {
                        Entity.VDD_ID = value;
                        // Dirty marking happens only on a real change, so re-assigning the current
                        // value leaves the wrapper's dirty state alone.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised whenever an entity exists, even when the value did
                    // not change.
                    RaisePropertyChanged(() => VDD_ID);
                }
            }
        }
        public string Ves_Id
        {
            get { return Entity != null ? Entity.Ves_Id : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ves_Id, value))
                    {
                        Entity.Ves_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ves_Id);
                }
            }
        }
        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public string DatabaseTypeId
        {
            get { return Entity != null ? Entity.DatabaseTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatabaseTypeId, value))
                    {
                        Entity.DatabaseTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatabaseTypeId);
                }
            }
        }
        public string DatabaseType
        {
            get { return Entity != null ? Entity.DatabaseType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatabaseType, value))
                    {
                        Entity.DatabaseType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatabaseType);
                }
            }
        }
        /// <summary>
        /// Changing StatusId here does not update StatusColor; SetStatusColor has to run again for
        /// the colour to follow the new status.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusName
        {
            get { return Entity != null ? Entity.StatusName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusName);
                }
            }
        }
        public string CreatedById
        {
            get { return Entity != null ? Entity.CreatedById : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedById, value))
                    {
                        Entity.CreatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedById);
                }
            }
        }
        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        /// <summary>
        /// This is the only non-string field. Equals compares the boxed nullable dates, so two
        /// identical timestamps, or two nulls, count as unchanged.
        /// </summary>
        public System.DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public string VddDatabaseName
        {
            get { return Entity != null ? Entity.VddDatabaseName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VddDatabaseName, value))
                    {
                        Entity.VddDatabaseName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VddDatabaseName);
                }
            }
        }

        /// <summary>
        /// Written through the base class's Set helper against the wrapper's own field. This setter
        /// does no entity write and no dirty marking.
        /// </summary>
        public KPI StatusColor
        {
            get { return _statusColor; }
            set { Set(() => StatusColor, ref _statusColor, value); }
        }
    }
}
