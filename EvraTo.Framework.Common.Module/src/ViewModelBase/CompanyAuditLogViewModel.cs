#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
	using System.Linq.Expressions;

	using EvraTo.Contracts.DtoClasses;
	using EvraTo.Framework.Common.ViewModel;
	
	
	public class CompanyAuditLogViewModel : BaseEntityWrapper<CompanyAuditLog>
	{
		/// <summary>
		/// Passes the same flag arguments that the certificate-detail wrapper's existing-entity
		/// constructor passes when isStartMarkingDirty is true.
		/// </summary>
		public CompanyAuditLogViewModel(CompanyAuditLog entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

		public System.String AuditLogEvent
		{
			get { return (Entity != null) ? Entity.AuditLogEvent : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.AuditLogEvent, value))
					{
						Entity.AuditLogEvent = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => AuditLogEvent);
				}
			}
		}
		
		public System.String CompanyId
		{
			get { return (Entity != null) ? Entity.CompanyId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CompanyId, value))
					{
						Entity.CompanyId = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => CompanyId);
				}
			}
		}
		
		public EvraTo.DataServices.Shared.Contracts.Common.Role Role
		{
			get { return (Entity != null) ? Entity.Role : null; }
			set
			{
				if (Entity != null)
				{
					// Role is a reference type, so Object.Equals uses its Equals override if it
					// has one and reference identity otherwise. An equal but distinct instance may
					// therefore leave the entity untouched.
					if (!Object.Equals(Entity.Role, value))
					{
						Entity.Role = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => Role);
				}
			}
		}
		
		public System.String RoleIdentifier
		{
			get { return (Entity != null) ? Entity.RoleIdentifier : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.RoleIdentifier, value))
					{
						Entity.RoleIdentifier = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => RoleIdentifier);
				}
			}
		}

		public System.String UpdatedBy
		{
			get { return (Entity != null) ? Entity.UpdatedBy : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UpdatedBy, value))
					{
						Entity.UpdatedBy = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}
		
		
		public System.DateTime UpdatedOn
		{
			// Without an entity the getter returns default(DateTime), the minimum DateTime value,
			// because this property cannot be null.
			get { return (Entity != null) ? Entity.UpdatedOn : new DateTime(); }
			set
			{
				if (Entity != null)
				{
					// DateTime equality compares ticks only, so a value that differs just in Kind
					// is treated as unchanged and is not written.
					if (!Object.Equals(Entity.UpdatedOn, value))
					{
						Entity.UpdatedOn = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => UpdatedOn);
				}
			}
		}
		
		public System.Nullable<System.DateTime> UpdatedOnUtc
		{
			get { return (Entity != null) ? Entity.UpdatedOnUtc : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.UpdatedOnUtc, value))
					{
						Entity.UpdatedOnUtc = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => UpdatedOnUtc);
				}
			}
		}
		
		public EvraTo.Contracts.Custom.Accounts.UserDetail UserDetail
		{
			get { return (Entity != null) ? Entity.UserDetail : null; }
			set
			{
				if (Entity != null)
				{
					// As with Role, whether a new UserDetail instance counts as a change depends
					// on that type's Equals, or on reference identity if it has none.
					if (!Object.Equals(Entity.UserDetail, value))
					{
						Entity.UserDetail = value;
	                    AddConditionalIsDirty();

					}
					RaisePropertyChanged(() => UserDetail);
				}
			}
		}

		/// <summary>
		/// Prefers the linked user detail's UserName when it has non-whitespace text, otherwise
		/// falls back to UpdatedBy, which is null when no entity is wrapped. For example, a
		/// UserName of only spaces with UpdatedBy "admin" shows "admin".
		/// </summary>
		public string DisplayUserName => Entity != null && Entity.UserDetail != null && !String.IsNullOrWhiteSpace(Entity.UserDetail.UserName) ? Entity.UserDetail.UserName : UpdatedBy;
	}
}
#pragma warning restore 1591
