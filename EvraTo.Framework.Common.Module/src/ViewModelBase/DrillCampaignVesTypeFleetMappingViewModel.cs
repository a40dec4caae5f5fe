/*
 * Exposes the fields of a DrillCampaignVesTypeFleetMapping entity as bindable properties over the
 * inherited Entity: paired ids and names, flags and a child count. Reads pass straight through.
 * Writes go to Entity, call AddConditionalIsDirty only when the value changes and raise
 * PropertyChanged whenever Entity exists. Nothing is cached or derived here, so each property
 * stands alone.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignVesTypeFleetMappingViewModel : BaseEntityWrapper<DrillCampaignVesTypeFleetMapping>
    {
		public System.String DvfId
		{

			get
            {
				// Null when Entity is missing, the same as a stored null DvfId.
				return this.Entity != null ? this.Entity.DvfId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// The comparison is ordinal and case-sensitive: "F1" over "f1" is a change,
					// and null over "" is one too.
					if (!object.Equals(this.Entity.DvfId, value))
					{
						this.Entity.DvfId = value;
						this.AddConditionalIsDirty();
					}
					// Notified even when the value was unchanged, since this call sits outside the
					// equality check.
					this.RaisePropertyChanged(() => this.DvfId);
				}
			}
		}

		public System.String VgtId
		{

			get
            {
				return this.Entity != null ? this.Entity.VgtId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VgtId, value))
					{
						// Writing VgtId leaves VgtName as it was. Each id and its name are stored
						// separately, so the two can disagree unless both are set.
						this.Entity.VgtId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VgtId);
				}
			}
		}

		public System.String VgtName
		{

			get
            {
				return this.Entity != null ? this.Entity.VgtName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VgtName, value))
					{
						this.Entity.VgtName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VgtName);
				}
			}
		}

		public System.Boolean IsPartialMapped
		{

			get
            {
				// False with no Entity, like a stored false.
				return this.Entity != null ? this.Entity.IsPartialMapped : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsPartialMapped, value))
					{
						this.Entity.IsPartialMapped = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsPartialMapped);
				}
			}
		}

		public System.String VtyId
		{

			get
            {
				return this.Entity != null ? this.Entity.VtyId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VtyId, value))
					{
						// This works the same as the VgtId pair: VtyName is not updated from
						// VtyId.
						this.Entity.VtyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VtyId);
				}
			}
		}

		public System.String VtyName
		{

			get
            {
				return this.Entity != null ? this.Entity.VtyName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VtyName, value))
					{
						this.Entity.VtyName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VtyName);
				}
			}
		}

		public System.String FltId
		{

			get
            {
				return this.Entity != null ? this.Entity.FltId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FltId, value))
					{
						// FltName likewise stays as it was when FltId changes.
						this.Entity.FltId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.FltId);
				}
			}
		}

		public System.String FltName
		{

			get
            {
				return this.Entity != null ? this.Entity.FltName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FltName, value))
					{
						this.Entity.FltName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.FltName);
				}
			}
		}

		public System.String CompanyName
		{

			get
            {
				return this.Entity != null ? this.Entity.CompanyName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// CompanyName and VesName have no matching id property here; they are compared
					// and written like any other string.
					if (!object.Equals(this.Entity.CompanyName, value))
					{
						this.Entity.CompanyName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CompanyName);
				}
			}
		}

		public System.String VesName
		{

			get
            {
				return this.Entity != null ? this.Entity.VesName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesName, value))
					{
						this.Entity.VesName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesName);
				}
			}
		}

		public System.Boolean IsDeleted
		{

			get
            {
				// IsDeleted is only a stored flag here. Setting it marks the entity dirty like any
				// edit and removes nothing.
				return this.Entity != null ? this.Entity.IsDeleted : default(System.Boolean);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}

		public System.Int32 VesselGroupChildCount
		{

			get
            {
				// With no Entity this reads 0.
				return this.Entity != null ? this.Entity.VesselGroupChildCount : default(System.Int32);
            }
			set
			{
				if (this.Entity != null)
				{
					// The count is stored as given with no range check, so any Int32, including a
					// negative one, is accepted.
					if (!object.Equals(this.Entity.VesselGroupChildCount, value))
					{
						this.Entity.VesselGroupChildCount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselGroupChildCount);
				}
			}
		}

    }
}
