/*
 * Exposes the fields of one TableFieldDetail to the view layer through properties that all share
 * one read and write path. A getter reads straight from Entity. Once Entity exists, a setter
 * compares the old and new value with object.Equals, writes the entity and calls
 * AddConditionalIsDirty only when they differ, then calls RaisePropertyChanged whatever the
 * outcome. The wrapper keeps no copy of any value, so every write lands in the TableFieldDetail it
 * was given and is seen at once by any other code holding that object. Text fields and their
 * nullable Id counterparts are separate members and are never kept in step here.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a TableFieldDetail so the view can bind to it. Every property follows one rule: it
    /// reads from Entity and falls back to the type default when Entity is null. A write is ignored
    /// while Entity is null.
    /// </summary>
    public class TableFieldDetailViewModel : BaseEntityWrapper<TableFieldDetail>
    {
        #region Properties

        //TableFieldDetail
        public int TableId
        {
            get
            {
                // With no Entity this returns 0, which a binding cannot tell apart from a real
                // table id of 0.
                return (Entity != null) ? Entity.TableId : default(Int32);
            }

            set
            {
                // Setting a value before Entity is assigned is silently dropped, and no change
                // notification is raised for it.
                if (Entity != null)
                {
                    // The dirty flag is set only when the value really changes. Equals compares
                    // boxed values, so assigning the same id twice leaves the wrapper clean.
                    if (!Equals(Entity.TableId, value))
                    {
                        // The value goes directly into the wrapped entity and no earlier value is
                        // kept in this class, so undoing an edit means setting the old value back.
                        Entity.TableId = value;
                        // AddConditionalIsDirty runs after the write, so by then Entity already
                        // holds the new id.
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value is unchanged, so bound
                    // controls re-read the value after every assignment.
                    RaisePropertyChanged(() => TableId);
                }
            }
        }
        /// <summary>
        /// Equals on two strings compares their characters, ordinal and case-sensitive, so "Orders"
        /// over "orders" marks the wrapper dirty; null and the empty string also differ, so
        /// replacing null with "" counts as a change.
        /// </summary>
        public string TableName
        {
            get
            {
                // With no Entity this yields null, not an empty string.
                return (Entity != null) ? Entity.TableName : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    // Passing the property as a lambda rather than a string literal keeps the
                    // notified name in step if the property is renamed.
                    RaisePropertyChanged(() => TableName);
                }
            }
        }
        /// <summary>
        /// IsActive is a plain bool, so with no Entity it reads false and looks the same as an
        /// inactive row.
        /// </summary>
        public Boolean IsActive
        {
            get
            {
                return (Entity != null) ? Entity.IsActive : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools, so assigning true over true leaves the dirty state
                    // alone while the notification below still fires.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// The column list is held as one string exactly as given; nothing here splits, trims or
        /// checks it, so "Id,Name" and "Id, Name" count as different values.
        /// </summary>
        public string PrimaryKeyColumns
        {
            get
            {
                return (Entity != null) ? Entity.PrimaryKeyColumns : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryKeyColumns, value))
                    {
                        Entity.PrimaryKeyColumns = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryKeyColumns);
                }
            }
        }
        /// <summary>
        /// Same rule as PrimaryKeyColumns: any change in the text, even a trailing space, writes
        /// the entity and marks the wrapper dirty.
        /// </summary>
        public string VesselIdentifierColumns
        {
            get
            {
                return (Entity != null) ? Entity.VesselIdentifierColumns : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselIdentifierColumns, value))
                    {
                        Entity.VesselIdentifierColumns = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselIdentifierColumns);
                }
            }
        }
        /// <summary>
        /// Setting this text leaves UniqueIdentifierId untouched, so a caller that changes both
        /// must set each property.
        /// </summary>
        public string UniqueIdentifier
        {
            get
            {
                return (Entity != null) ? Entity.UniqueIdentifier : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }
        /// <summary>
        /// The nullable id pairs with the UniqueIdentifier text above. A null here means no id is
        /// set, which is distinct from 0.
        /// </summary>
        public Int32? UniqueIdentifierId
        {
            get
            {
                return (Entity != null) ? Entity.UniqueIdentifierId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    // Equals on two null Int32? values is true, so clearing an already-cleared id
                    // does not mark the wrapper dirty.
                    if (!Equals(Entity.UniqueIdentifierId, value))
                    {
                        Entity.UniqueIdentifierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifierId);
                }
            }
        }
        /// <summary>
        /// MediaFilePath and MediaFilePathId form another text and id pair handled independently;
        /// each setter can mark the wrapper dirty on its own.
        /// </summary>
        public string MediaFilePath
        {
            get
            {
                return (Entity != null) ? Entity.MediaFilePath : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaFilePath, value))
                    {
                        Entity.MediaFilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediaFilePath);
                }
            }
        }
        /// <summary>
        /// Equals treats null and any number as different, so 5 over null and null over 5 both mark
        /// the wrapper dirty, while null over null does not.
        /// </summary>
        public Int32? MediaFilePathId
        {
            get
            {
                return (Entity != null) ? Entity.MediaFilePathId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaFilePathId, value))
                    {
                        Entity.MediaFilePathId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediaFilePathId);
                }
            }
        }
        /// <summary>
        /// BlobFile is stored as plain text; this wrapper neither opens nor checks anything it may
        /// name.
        /// </summary>
        public string BlobFile
        {
            get
            {
                return (Entity != null) ? Entity.BlobFile : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BlobFile, value))
                    {
                        Entity.BlobFile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BlobFile);
                }
            }
        }
        public Int32? BlobFileId
        {
            get
            {
                return (Entity != null) ? Entity.BlobFileId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BlobFileId, value))
                    {
                        Entity.BlobFileId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BlobFileId);
                }
            }
        }
        /// <summary>
        /// MediaSyncFlag is a string rather than a bool, so it holds whatever text the entity has
        /// and the comparison is exact on that text.
        /// </summary>
        public string MediaSyncFlag
        {
            get
            {
                return (Entity != null) ? Entity.MediaSyncFlag : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaSyncFlag, value))
                    {
                        Entity.MediaSyncFlag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediaSyncFlag);
                }
            }
        }
        public Int32? MediaSyncFlagId
        {
            get
            {
                return (Entity != null) ? Entity.MediaSyncFlagId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MediaSyncFlagId, value))
                    {
                        Entity.MediaSyncFlagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediaSyncFlagId);
                }
            }
        }
        /// <summary>
        /// TableSyncType and TableSyncTypeId are separate members, so reading one says nothing
        /// about whether the other has been set.
        /// </summary>
        public string TableSyncType
        {
            get
            {
                return (Entity != null) ? Entity.TableSyncType : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableSyncType, value))
                    {
                        Entity.TableSyncType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableSyncType);
                }
            }
        }
        public Int32? TableSyncTypeId
        {
            get
            {
                return (Entity != null) ? Entity.TableSyncTypeId : default(Int32?);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableSyncTypeId, value))
                    {
                        Entity.TableSyncTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableSyncTypeId);
                }
            }
        }
        /// <summary>
        /// UpdateQuery is passed straight through to the entity. Nothing in this wrapper checks or
        /// alters the text.
        /// </summary>
        public string UpdateQuery
        {
            get
            {
                return (Entity != null) ? Entity.UpdateQuery : default(String);
            }

            set
            {
                if (Entity != null)
                {
                    // The whole query text is compared on every assignment, so editing a single
                    // character marks the wrapper dirty.
                    if (!Equals(Entity.UpdateQuery, value))
                    {
                        Entity.UpdateQuery = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdateQuery);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise behaves as the three-argument
        /// overload.
        /// </summary>
        public TableFieldDetailViewModel(TableFieldDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity itself, so the caller and this view model share one object and
        /// edits through either are visible to both; false goes to the base as the third argument.
        /// </summary>
        public TableFieldDetailViewModel(TableFieldDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TableFieldDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new TableFieldDetail, so every property starts at whatever that type's
        /// constructor sets, and passes true as the third base argument where the entity-taking
        /// overload passes false.
        /// </summary>
        public TableFieldDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TableFieldDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity and no context; it only runs the base class's parameterless
        /// constructor.
        /// </summary>
        public TableFieldDetailViewModel()
        {
        }

        #endregion
    }
}
