using System;
using System.Linq.Expressions;
using System.ComponentModel;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model wrapper for the entity class <see cref="MocAuditLogDetail"/>.
	/// </summary>
	public class MocAuditLogDetailViewModel : BaseEntityWrapper<MocAuditLogDetail>
	{
		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.LogDateUTC"></see> 
		/// </summary>
		public System.DateTime LogDateUTC
		{
			// Without an entity this returns DateTime.MinValue, which bindings will display as a
			// real date rather than as empty.
			get
			{
				return this.Entity != null ? this.Entity.LogDateUTC : default(System.DateTime);
			}

			set
			{
				if (this.Entity != null)
				{
					// Object.Equals boxes both DateTimes and compares ticks, so two dates
					// differing only in Kind count as equal and do not mark the record dirty.
					if (!Object.Equals(this.Entity.LogDateUTC, value))
					{
						this.Entity.LogDateUTC = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LogDateUTC);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.LogDateLocal"></see> 
		/// </summary>
		public System.DateTime LogDateLocal
		{
			// The local time is stored on its own field and is not derived from LogDateUTC here,
			// so the two can drift apart if only one is set.
			get
			{
				return this.Entity != null ? this.Entity.LogDateLocal : default(System.DateTime);
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.LogDateLocal, value))
					{
						this.Entity.LogDateLocal = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LogDateLocal);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.Event"></see> 
		/// </summary>
		public string Event
		{
			get
			{
				return this.Entity != null ? this.Entity.Event : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// The dirty flag is raised only on an actual change in the event text.
					if (!Object.Equals(this.Entity.Event, value))
					{
						this.Entity.Event = value;
						this.AddConditionalIsDirty();
					}

					// Raised on every assignment while an entity is present, even for an unchanged
					// value.
					this.RaisePropertyChanged(() => Event);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.Description"></see> 
		/// </summary>
		public string Description
		{
			get
			{
				return this.Entity != null ? this.Entity.Description : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Description);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.OldValue"></see> 
		/// </summary>
		public string OldValue
		{
			get
			{
				return this.Entity != null ? this.Entity.OldValue : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// Old and new values are plain strings, so the comparison is ordinal; a change
					// in case alone still counts as an edit.
					if (!Object.Equals(this.Entity.OldValue, value))
					{
						this.Entity.OldValue = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => OldValue);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.NewValue"></see> 
		/// </summary>
		public string NewValue
		{
			get
			{
				return this.Entity != null ? this.Entity.NewValue : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.NewValue, value))
					{
						this.Entity.NewValue = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => NewValue);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.UserName"></see> 
		/// </summary>
		public string UserName
		{
			get
			{
				return this.Entity != null ? this.Entity.UserName : null;
			}

			set
			{
				if (this.Entity != null)
				{
					// The user name and role are stored as given; nothing here checks them against
					// a user record.
					if (!Object.Equals(this.Entity.UserName, value))
					{
						this.Entity.UserName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => UserName);
				}
			}
		}


		/// <summary>
		/// Gets or sets the value for the property <see cref="MocAuditLogDetail.UserRole"></see> 
		/// </summary>
		public string UserRole
		{
			get
			{
				return this.Entity != null ? this.Entity.UserRole : null;
			}

			set
			{
				if (this.Entity != null)
				{
					if (!Object.Equals(this.Entity.UserRole, value))
					{
						this.Entity.UserRole = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => UserRole);
				}
			}
		}
	}
}
