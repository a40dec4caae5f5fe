/*
 * Exposes six string fields of a RiskManagerAuditLogDetail as bindable properties that read and
 * write straight through to the wrapped entity. Each setter compares with object.Equals and marks
 * the wrapper dirty through AddConditionalIsDirty only on a real change. It then raises
 * PropertyChanged even when the value was equal. The constructors let callers wrap an existing
 * entity or a fresh one, with dirty marking on by default and validation on each property change.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps a RiskManagerAuditLogDetail so it can be bound and edited. Every setter does nothing
	/// while no entity is wrapped, and raises no notification then either.
	/// </summary>
	public partial class RiskManagerAuditLogDetailViewModel : BaseEntityWrapper<RiskManagerAuditLogDetail>
	{

		public string Action
		{
			get
			{
				return Entity?.Action;
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals compares strings by value, so null over null is no change, but
					// an empty string over null is. For example, setting "Edit" over "Edit" still
					// notifies the view but leaves the dirty flag alone.
					if (!object.Equals(Entity.Action, value))
					{
						Entity.Action = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Action);
				}
			}
		}

		public string Description
		{
			get
			{
				return Entity?.Description;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}

		public string NewValue
		{
			get
			{
				return Entity?.NewValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.NewValue, value))
					{
						Entity.NewValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NewValue);
				}
			}
		}

		public string OldValue
		{
			get
			{
				return Entity?.OldValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OldValue, value))
					{
						Entity.OldValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OldValue);
				}
			}
		}

		public string UserName
		{
			get
			{
				return Entity?.UserName;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserName, value))
					{
						Entity.UserName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserName);
				}
			}
		}

		public string UserRole
		{
			get
			{
				return Entity?.UserRole;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserRole, value))
					{
						Entity.UserRole = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserRole);
				}
			}
		}

		/// <summary>
		/// Callers that do not say otherwise get dirty marking from the start.
		/// </summary>
		public RiskManagerAuditLogDetailViewModel(RiskManagerAuditLogDetail entity, INavigationContext context)
			: this(entity, context, isStartMarkingDirty: true)
		{
		}

		/// <summary>
		/// Passes isNew false because the entity comes from the caller, and turns on validation at
		/// every property change. isStartMarkingDirty goes to the base unchanged.
		/// </summary>
		public RiskManagerAuditLogDetailViewModel(RiskManagerAuditLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public RiskManagerAuditLogDetailViewModel(INavigationContext context)
			: this(context, isStartMarkingDirty: true)
		{
		}

		/// <summary>
		/// Wraps a fresh, unsaved entity, flagged as new for the base class.
		/// </summary>
		public RiskManagerAuditLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new RiskManagerAuditLogDetail(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		/// <summary>
		/// Wraps no entity. While Entity stays null, every getter returns null and every setter is
		/// ignored.
		/// </summary>
		public RiskManagerAuditLogDetailViewModel()
		{
		}
	}
}
