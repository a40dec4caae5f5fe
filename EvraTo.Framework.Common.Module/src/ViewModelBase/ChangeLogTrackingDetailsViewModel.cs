/*
 * Wraps a ChangeLogTrackingDetails entity so views can bind to it, exposing each entity field as a
 * property that reads from and writes to the wrapped entity. Every setter uses the same pattern:
 * compare, write on change, flag dirty, then raise a change notification. The constructors differ
 * in two ways: whether they wrap a supplied entity or create an empty one, and whether
 * isStartMarkingDirty is passed as given or defaults to true. All of them hand the real setup to
 * BaseEntityWrapper.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; all values live in the inherited Entity. If Entity is null, every
    /// getter returns null and every setter does nothing.
    /// </summary>
    public class ChangeLogTrackingDetailsViewModel : BaseEntityWrapper<ChangeLogTrackingDetails>
    {
        #region Custom Properties
        public int? SiteId
		{
			get { return Entity?.SiteId; }
			// The check uses object.Equals, so null compared with null counts as no change.
			// AddConditionalIsDirty runs only when the stored value actually differs.
			// RaisePropertyChanged is still raised when the value is unchanged, but not when
			// Entity is null. All the other setters in this class follow the same sequence.
			set { if (Entity != null) { if (!Equals(Entity.SiteId, value)) { Entity.SiteId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SiteId); } }
		}

		public string TableName
		{
			get { return Entity?.TableName; }
			set { if (Entity != null) { if (!Equals(Entity.TableName, value)) { Entity.TableName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TableName); } }
		}

		public string Vessel
		{
			get { return Entity?.Vessel; }
			set { if (Entity != null) { if (!Equals(Entity.Vessel, value)) { Entity.Vessel = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Vessel); } }
		}

		public string RowIdentifierField
		{
			get { return Entity?.RowIdentifierField; }
			set { if (Entity != null) { if (!Equals(Entity.RowIdentifierField, value)) { Entity.RowIdentifierField = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RowIdentifierField); } }
		}

		public string RowIdentifierFieldValue
		{
			get { return Entity?.RowIdentifierFieldValue; }
			set { if (Entity != null) { if (!Equals(Entity.RowIdentifierFieldValue, value)) { Entity.RowIdentifierFieldValue = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RowIdentifierFieldValue); } }
		}

		public string FieldName
		{
			get { return Entity?.FieldName; }
			set { if (Entity != null) { if (!Equals(Entity.FieldName, value)) { Entity.FieldName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FieldName); } }
		}

		public string FieldValue
		{
			get { return Entity?.FieldValue; }
			set { if (Entity != null) { if (!Equals(Entity.FieldValue, value)) { Entity.FieldValue = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FieldValue); } }
		}

		public string Operation
		{
			get { return Entity?.Operation; }
			set { if (Entity != null) { if (!Equals(Entity.Operation, value)) { Entity.Operation = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Operation); } }
		}

		public string ChangeBy
		{
			get { return Entity?.ChangeBy; }
			set { if (Entity != null) { if (!Equals(Entity.ChangeBy, value)) { Entity.ChangeBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChangeBy); } }
		}

		public DateTime? ChangeOn
		{
			get { return Entity?.ChangeOn; }
			// Equals compares boxed nullable DateTime values, so a change of even a single tick
			// counts as a difference and marks the wrapper dirty.
			set { if (Entity != null) { if (!Equals(Entity.ChangeOn, value)) { Entity.ChangeOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChangeOn); } }
		}

		public string DataStatus
		{
			get { return Entity?.DataStatus; }
			set { if (Entity != null) { if (!Equals(Entity.DataStatus, value)) { Entity.DataStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DataStatus); } }
		}

		public int? PackageNo
		{
			get { return Entity?.PackageNo; }
			set { if (Entity != null) { if (!Equals(Entity.PackageNo, value)) { Entity.PackageNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackageNo); } }
		}

		public string PackageStatus
		{
			get { return Entity?.PackageStatus; }
			set { if (Entity != null) { if (!Equals(Entity.PackageStatus, value)) { Entity.PackageStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackageStatus); } }
		}

		public string Type
		{
			get { return Entity?.Type; }
			set { if (Entity != null) { if (!Equals(Entity.Type, value)) { Entity.Type = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Type); } }
		}

		public string DataReviewedIn
		{
			get { return Entity?.DataReviewedIn; }
			set { if (Entity != null) { if (!Equals(Entity.DataReviewedIn, value)) { Entity.DataReviewedIn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DataReviewedIn); } }
		}

		public long? ChangeId
		{
			get { return Entity?.ChangeId; }
			// ChangeId is a nullable long, unlike the nullable int identifiers above. Both the
			// getter and the setter keep the 64-bit range of the entity field without narrowing
			// it.
			set { if (Entity != null) { if (!Equals(Entity.ChangeId, value)) { Entity.ChangeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChangeId); } }
		}
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty through the overload
        /// below.
        /// </summary>
        public ChangeLogTrackingDetailsViewModel(ChangeLogTrackingDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// For a supplied entity, the third base argument is false. The constructors that build a
        /// new ChangeLogTrackingDetails pass true in that position instead.
        /// </summary>
        public ChangeLogTrackingDetailsViewModel(ChangeLogTrackingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ChangeLogTrackingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty ChangeLogTrackingDetails, so every property starts at its type
        /// default until a value is set.
        /// </summary>
        public ChangeLogTrackingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ChangeLogTrackingDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Uses the base default constructor and supplies no entity here. Whether Entity is set
        /// then depends on that constructor. If it stays null, the properties behave as described
        /// on the class.
        /// </summary>
        public ChangeLogTrackingDetailsViewModel()
        {
        }

        #endregion
    }
}
