/*
 * Wraps a DrillCampaignMaintainerAuditLog entity and mirrors its fields, plus a CategoryType, as
 * properties that bind to the view. Reads pass through to the inherited Entity and writes go
 * straight back to it, so no copy of the data is kept here. A set only counts as an edit, via
 * AddConditionalIsDirty, when the new value differs from the stored one, but it raises
 * PropertyChanged either way once an Entity is present.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignMaintainerAuditLogViewModel : BaseEntityWrapper<DrillCampaignMaintainerAuditLog>
    {
		public System.String DcdId
		{

			get
            {
				// Returns null both when Entity is missing and when the stored DcdId is null; a
				// caller sees the two cases as the same.
				return this.Entity != null ? this.Entity.DcdId : null;
            }
			set
			{
				// The whole setter, notification included, is skipped when Entity is null, so a
				// view bound before the entity arrives gets no update from a set.
				if (this.Entity != null)
				{
					// Example: stored "D1" and new "D1" skips the write and the dirty call; new
					// "d1" differs ordinally and is written.
					if (!object.Equals(this.Entity.DcdId, value))
					{
						this.Entity.DcdId = value;
						// Called after the write, so the entity already carries the new value when
						// the dirty state changes.
						this.AddConditionalIsDirty();
					}
					// Raised after any write, so a handler that reads DcdId sees the new value.
					this.RaisePropertyChanged(() => this.DcdId);
				}
			}
		}

		public System.String RefNo
		{

			get
            {
				return this.Entity != null ? this.Entity.RefNo : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RefNo, value))
					{
						this.Entity.RefNo = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RefNo);
				}
			}
		}

		public System.String EventType
		{

			get
            {
				return this.Entity != null ? this.Entity.EventType : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EventType, value))
					{
						this.Entity.EventType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.EventType);
				}
			}
		}

		public System.String Description
		{

			get
            {
				return this.Entity != null ? this.Entity.Description : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Description);
				}
			}
		}

		public System.String OldValue
		{

			get
            {
				return this.Entity != null ? this.Entity.OldValue : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.OldValue, value))
					{
						this.Entity.OldValue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.OldValue);
				}
			}
		}

		public System.String NewValue
		{

			get
            {
				return this.Entity != null ? this.Entity.NewValue : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.NewValue, value))
					{
						this.Entity.NewValue = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.NewValue);
				}
			}
		}

		public System.String UserName
		{

			get
            {
				return this.Entity != null ? this.Entity.UserName : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UserName, value))
					{
						this.Entity.UserName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.UserName);
				}
			}
		}

		public System.String UserRole
		{

			get
            {
				return this.Entity != null ? this.Entity.UserRole : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UserRole, value))
					{
						this.Entity.UserRole = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.UserRole);
				}
			}
		}

		public System.DateTime LogDateLocal
		{

			get
            {
				// With no Entity this returns default(DateTime), which is DateTime.MinValue, not
				// null, since the property type is not nullable.
				return this.Entity != null ? this.Entity.LogDateLocal : default(System.DateTime);
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.LogDateLocal, value))
					{
						this.Entity.LogDateLocal = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LogDateLocal);
				}
			}
		}

		public System.DateTime LogDateUTC
		{

			get
            {
				return this.Entity != null ? this.Entity.LogDateUTC : default(System.DateTime);
            }
			set
			{
				if (this.Entity != null)
				{
					// DateTime equality ignores Kind. Replacing a stored value with one of equal
					// ticks but a different Kind leaves the old Kind on the entity and marks
					// nothing dirty.
					if (!object.Equals(this.Entity.LogDateUTC, value))
					{
						this.Entity.LogDateUTC = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LogDateUTC);
				}
			}
		}

		public System.String CategoryType
		{

			get
            {
				return this.Entity != null ? this.Entity.CategoryType : null;
            }
			set
			{
				if (this.Entity != null)
				{
					// CategoryType is compared like the other strings: case matters, and null and
					// "" are different values.
					if (!object.Equals(this.Entity.CategoryType, value))
					{
						this.Entity.CategoryType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CategoryType);
				}
			}
		}

    }
}
