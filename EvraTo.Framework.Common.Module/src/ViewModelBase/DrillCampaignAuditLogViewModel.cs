/*
 * Wraps a DrillCampaignAuditLog entity, reached through the inherited Entity property, and exposes
 * each of its fields as a bindable property of the same name and type. Each getter reads straight
 * through to Entity. Each setter writes back to Entity, calls AddConditionalIsDirty only on a real
 * change and then raises a change notification. No values are held here, so with no Entity reads
 * give null or a default and writes are lost.
 */
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class DrillCampaignAuditLogViewModel : BaseEntityWrapper<DrillCampaignAuditLog>
    {
		public System.String VdcId
		{

			get
            {
				// The null check lets bindings read before an entity is assigned; they get null
				// instead of an exception.
				return this.Entity != null ? this.Entity.VdcId : null;
            }
			set
			{
				// Writes with no Entity are dropped silently: set VdcId to "V1", read it back, and
				// the result is still null.
				if (this.Entity != null)
				{
					// object.Equals compares strings ordinally and case-sensitively, and null
					// differs from an empty string. So "ab" to "AB" or null to "" counts as a
					// change, while "ab" to "ab" does not.
					if (!object.Equals(this.Entity.VdcId, value))
					{
						this.Entity.VdcId = value;
						// Reached only on a real change and only after the entity holds the new
						// value, so re-entering the same text leaves the dirty state as it was.
						this.AddConditionalIsDirty();
					}
					// Sits outside the equality check, so listeners are notified on every set
					// while Entity exists, even when nothing changed.
					this.RaisePropertyChanged(() => this.VdcId);
				}
			}
		}

		public System.String DcdId
		{

			get
            {
				return this.Entity != null ? this.Entity.DcdId : null;
            }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DcdId, value))
					{
						this.Entity.DcdId = value;
						this.AddConditionalIsDirty();
					}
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
				// DateTime cannot be null, so the fallback is default(DateTime), which equals
				// DateTime.MinValue and cannot be told apart from a stored minimum date.
				return this.Entity != null ? this.Entity.LogDateLocal : default(System.DateTime);
            }
			set
			{
				if (this.Entity != null)
				{
					// Boxed DateTime values compare by ticks alone. A new value that differs only
					// in Kind, such as Local versus Utc with the same ticks, counts as equal and
					// is not written.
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
					// LogDateUTC is compared and written on its own; nothing here keeps it in step
					// with LogDateLocal.
					if (!object.Equals(this.Entity.LogDateUTC, value))
					{
						this.Entity.LogDateUTC = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LogDateUTC);
				}
			}
		}

    }
}
