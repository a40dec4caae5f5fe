/*
 * Wraps a DrillCampaignMaintainerVesselDetails entity so each of its fields can be bound in the
 * view, with getters reading the entity and setters writing through to it. Every setter compares
 * the new value with the entity's current one using object.Equals. Only on a difference does it
 * write and call AddConditionalIsDirty, and it raises the change notification whenever an entity
 * is wrapped, changed or not. There are no hooks, so values are stored exactly as given; with no
 * entity, getters return defaults and setters are ignored. OnInitialised derives VesselAge from
 * BuiltDate, where a build date 10 days in the future floors to -1, and seeds the selection from
 * IsMappedRecord.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DrillCampaign;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model for the <see cref="DrillCampaignMaintainerVesselDetails"/> entity type.
	/// </summary>
	public partial class DrillCampaignMaintainerVesselDetailsViewModel
		: Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.DrillCampaign.DrillCampaignMaintainerVesselDetails>
	{
		#region Properties

		#region VesselId
		/// <summary>
		/// Gets or sets the VesselId property value.
		/// </summary>
		public string VesselId
		{
			// Returns null when no entity is wrapped, the same as a vessel with no identifier.
			get { return (base.Entity != null) ? base.Entity.VesselId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // No hook can adjust the value, so the comparison uses exactly what the caller
				    // passed.
				    if (!object.Equals(base.Entity.VesselId, value))
				    {
                        base.Entity.VesselId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => VesselId);
                }
			}
		}
		#endregion

		#region VesselName
		/// <summary>
		/// Gets or sets the VesselName property value.
		/// </summary>
		public string VesselName
		{
			get { return (base.Entity != null) ? base.Entity.VesselName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // Identical text is skipped, so rebinding the same name does not call
				    // AddConditionalIsDirty.
				    if (!object.Equals(base.Entity.VesselName, value))
				    {
                        base.Entity.VesselName = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => VesselName);
                }
			}
		}
		#endregion

		#region ImoNumber
		/// <summary>
		/// Gets or sets the ImoNumber property value.
		/// </summary>
		public string ImoNumber
		{
			get { return (base.Entity != null) ? base.Entity.ImoNumber : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.ImoNumber, value))
				    {
                        base.Entity.ImoNumber = value;
						// Reached only when the stored value differs, such as "1234567" written
						// over null.
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => ImoNumber);
                }
			}
		}
		#endregion

		#region BuiltDate
		/// <summary>
		/// Gets or sets the BuiltDate property value.
		/// </summary>
		public System.Nullable<System.DateTime> BuiltDate
		{
			// The nullable default is null, so a missing entity and an unknown build date read the
			// same.
			get { return (base.Entity != null) ? base.Entity.BuiltDate : default(System.Nullable<System.DateTime>); }
			set
			{
                if (base.Entity != null)
                {
				    // Boxed nullables compare by value: null against null, or the same date and
				    // time, counts as equal, while two dates differing only in time of day do not.
				    if (!object.Equals(base.Entity.BuiltDate, value))
				    {
                        base.Entity.BuiltDate = value;
						// Changing BuiltDate here does not recompute VesselAge; that is derived
						// only in OnInitialised.
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<System.Nullable<System.DateTime>>(() => BuiltDate);
                }
			}
		}
		#endregion

		#region Size
		/// <summary>
		/// Gets or sets the Size property value.
		/// </summary>
		public string Size
		{
			get { return (base.Entity != null) ? base.Entity.Size : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // Size is kept as text, so "100" and "100.0" are different values and
				    // switching between them marks the record dirty.
				    if (!object.Equals(base.Entity.Size, value))
				    {
                        base.Entity.Size = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => Size);
                }
			}
		}
		#endregion

		#region VesselType
		/// <summary>
		/// Gets or sets the VesselType property value.
		/// </summary>
		public string VesselType
		{
			// Returns null when no entity is wrapped.
			get { return (base.Entity != null) ? base.Entity.VesselType : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.VesselType, value))
				    {
                        base.Entity.VesselType = value;
						AddConditionalIsDirty();
				    }
                    // Raised even when the value was unchanged, so bound controls re-read it on
                    // every assignment.
                    base.RaisePropertyChanged<string>(() => VesselType);
                }
			}
		}
		#endregion

		#region TotalRecords
		/// <summary>
		/// Gets or sets the TotalRecords property value.
		/// </summary>
		public System.Nullable<int> TotalRecords
		{
			// Null when no entity is wrapped, which cannot be told apart from a count that was
			// never supplied.
			get { return (base.Entity != null) ? base.Entity.TotalRecords : default(System.Nullable<int>); }
			set
			{
                if (base.Entity != null)
                {
				    // Null against null is equal, but 0 against null counts as a change and marks
				    // the record dirty.
				    if (!object.Equals(base.Entity.TotalRecords, value))
				    {
                        base.Entity.TotalRecords = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<System.Nullable<int>>(() => TotalRecords);
                }
			}
		}
		#endregion

		#region OfficeName
		/// <summary>
		/// Gets or sets the OfficeName property value.
		/// </summary>
		public string OfficeName
		{
			get { return (base.Entity != null) ? base.Entity.OfficeName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // Comparison is case-sensitive, so "Office" over "office" is a change.
				    if (!object.Equals(base.Entity.OfficeName, value))
				    {
                        base.Entity.OfficeName = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => OfficeName);
                }
			}
		}
		#endregion

		#region GroupName
		/// <summary>
		/// Gets or sets the GroupName property value.
		/// </summary>
		public string GroupName
		{
			get { return (base.Entity != null) ? base.Entity.GroupName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // Same write-through rule: only a differing value reaches the entity.
				    if (!object.Equals(base.Entity.GroupName, value))
				    {
                        base.Entity.GroupName = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => GroupName);
                }
			}
		}
		#endregion

		#region ClientName
		/// <summary>
		/// Gets or sets the ClientName property value.
		/// </summary>
		public string ClientName
		{
			get { return (base.Entity != null) ? base.Entity.ClientName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.ClientName, value))
				    {
                        // Written straight to the entity; ClientId is a separate property, and
                        // nothing here keeps the two in step.
                        base.Entity.ClientName = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => ClientName);
                }
			}
		}
		#endregion

		#region Flag
		/// <summary>
		/// Gets or sets the Flag property value.
		/// </summary>
		public string Flag
		{
			get { return (base.Entity != null) ? base.Entity.Flag : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.Flag, value))
				    {
                        // A repeated identical value leaves the entity untouched and only
                        // renotifies.
                        base.Entity.Flag = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => Flag);
                }
			}
		}
		#endregion

		#region OnBoardCount
		/// <summary>
		/// Gets or sets the OnBoardCount property value.
		/// </summary>
		public System.Nullable<int> OnBoardCount
		{
			get { return (base.Entity != null) ? base.Entity.OnBoardCount : default(System.Nullable<int>); }
			set
			{
                if (base.Entity != null)
                {
				    // As with TotalRecords, boxing makes null equal to null but unequal to 0.
				    if (!object.Equals(base.Entity.OnBoardCount, value))
				    {
                        base.Entity.OnBoardCount = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<System.Nullable<int>>(() => OnBoardCount);
                }
			}
		}
		#endregion

		#region VtyId
		/// <summary>
		/// Gets or sets the VtyId property value.
		/// </summary>
		public string VtyId
		{
			get { return (base.Entity != null) ? base.Entity.VtyId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    // VtyId and VesselType are set independently; this setter does not touch
				    // VesselType.
				    if (!object.Equals(base.Entity.VtyId, value))
				    {
                        base.Entity.VtyId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => VtyId);
                }
			}
		}
		#endregion

		#region VesGenTypeId
		/// <summary>
		/// Gets or sets the VesGenTypeId property value.
		/// </summary>
		public string VesGenTypeId
		{
			get { return (base.Entity != null) ? base.Entity.VesGenTypeId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.VesGenTypeId, value))
				    {
                        // Only this identifier is written; VesGeTypeDescription is not refreshed
                        // from it.
                        base.Entity.VesGenTypeId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => VesGenTypeId);
                }
			}
		}
		#endregion

		#region VesGeTypeDescription
		/// <summary>
		/// Gets or sets the VesGeTypeDescription property value.
		/// </summary>
		public string VesGeTypeDescription
		{
			get { return (base.Entity != null) ? base.Entity.VesGeTypeDescription : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.VesGeTypeDescription, value))
				    {
                        // Stored as given; no lookup is done from VesGenTypeId.
                        base.Entity.VesGeTypeDescription = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => VesGeTypeDescription);
                }
			}
		}
		#endregion

		#region Country
		/// <summary>
		/// Gets or sets the Country property value.
		/// </summary>
		public string Country
		{
			get { return (base.Entity != null) ? base.Entity.Country : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.Country, value))
				    {
                        // Null and "" are unequal here, so replacing one with the other counts as
                        // a change.
                        base.Entity.Country = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => Country);
                }
			}
		}
		#endregion

		#region GroupId
		/// <summary>
		/// Gets or sets the GroupId property value.
		/// </summary>
		public string GroupId
		{
			get { return (base.Entity != null) ? base.Entity.GroupId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.GroupId, value))
				    {
                        // Writing GroupId leaves GroupName as it was.
                        base.Entity.GroupId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => GroupId);
                }
			}
		}
		#endregion

		#region DimensionId
		/// <summary>
		/// Gets or sets the DimensionId property value.
		/// </summary>
		public string DimensionId
		{
			get { return (base.Entity != null) ? base.Entity.DimensionId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.DimensionId, value))
				    {
                        // Same compare-then-write rule as the other string fields.
                        base.Entity.DimensionId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => DimensionId);
                }
			}
		}
		#endregion

		#region OfficeId
		/// <summary>
		/// Gets or sets the OfficeId property value.
		/// </summary>
		public string OfficeId
		{
			get { return (base.Entity != null) ? base.Entity.OfficeId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.OfficeId, value))
				    {
                        // Writing OfficeId leaves OfficeName as it was.
                        base.Entity.OfficeId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => OfficeId);
                }
			}
		}
		#endregion

		#region FleetId
		/// <summary>
		/// Gets or sets the FleetId property value.
		/// </summary>
		public string FleetId
		{
			get { return (base.Entity != null) ? base.Entity.FleetId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.FleetId, value))
				    {
                        // Writing FleetId leaves FleetName as it was.
                        base.Entity.FleetId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => FleetId);
                }
			}
		}
		#endregion

		#region FleetName
		/// <summary>
		/// Gets or sets the FleetName property value.
		/// </summary>
		public string FleetName
		{
			get { return (base.Entity != null) ? base.Entity.FleetName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.FleetName, value))
				    {
                        base.Entity.FleetName = value;
						AddConditionalIsDirty();
				    }
                    // Notification follows every assignment while an entity is wrapped.
                    base.RaisePropertyChanged<string>(() => FleetName);
                }
			}
		}
		#endregion

		#region ClientId
		/// <summary>
		/// Gets or sets the ClientId property value.
		/// </summary>
		public string ClientId
		{
			get { return (base.Entity != null) ? base.Entity.ClientId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.ClientId, value))
				    {
                        // Writing ClientId leaves ClientName as it was.
                        base.Entity.ClientId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => ClientId);
                }
			}
		}
		#endregion

		#region ClientFleetId
		/// <summary>
		/// Gets or sets the ClientFleetId property value.
		/// </summary>
		public string ClientFleetId
		{
			get { return (base.Entity != null) ? base.Entity.ClientFleetId : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.ClientFleetId, value))
				    {
                        // Stored as given, separately from FleetId.
                        base.Entity.ClientFleetId = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<string>(() => ClientFleetId);
                }
			}
		}
		#endregion

		#region ClientFleetName
		/// <summary>
		/// Gets or sets the ClientFleetName property value.
		/// </summary>
		public string ClientFleetName
		{
			get { return (base.Entity != null) ? base.Entity.ClientFleetName : default(string); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.ClientFleetName, value))
				    {
                        base.Entity.ClientFleetName = value;
						AddConditionalIsDirty();
				    }
                    // Notification follows every assignment while an entity is wrapped.
                    base.RaisePropertyChanged<string>(() => ClientFleetName);
                }
			}
		}
		#endregion

		#region IsMappedRecord
		/// <summary>
		/// Gets or sets the IsMappedRecord property value.
		/// </summary>
		public bool IsMappedRecord
		{
			// With no entity this reads as false.
			get { return (base.Entity != null) ? base.Entity.IsMappedRecord : default(bool); }
			set
			{
                if (base.Entity != null)
                {
				    if (!object.Equals(base.Entity.IsMappedRecord, value))
				    {
                        // Writing IsMappedRecord does not update the selection; _isSelected copies
                        // it only in OnInitialised.
                        base.Entity.IsMappedRecord = value;
						AddConditionalIsDirty();
				    }
                    base.RaisePropertyChanged<bool>(() => IsMappedRecord);
                }
			}
		}
		#endregion


		#endregion

		#region Methods
		#region OnInitialised
		/// <summary>
		/// Raised when the view model is Initialised
		/// </summary>
		private void OnInitialised()
		{
            // Age is the whole days since the built date divided by 365.25 to allow for leap
            // years, then floored to the whole years completed; for example 3,700 days gives
            // 10.13, stored as 10.
            VesselAge = (BuiltDate == null) ? null : Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25));
            // Writes the backing field and raises only the property notification;
            // RaiseIsSelectedChanged is not called here, so no IsSelectedChanged handler runs for
            // this initial state.
            _isSelected = IsMappedRecord;
            RaisePropertyChanged(() => IsSelected);

        }
        #endregion
        #endregion
    }
}
