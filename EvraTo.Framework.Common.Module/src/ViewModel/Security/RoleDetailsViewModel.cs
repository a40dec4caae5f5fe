/*
 * Wraps a RoleDetails entity for binding. Each wrapped property reads from the entity and writes
 * back to it. A write marks the wrapper dirty through AddConditionalIsDirty only when the stored
 * value actually changes, then raises PropertyChanged. IsDisableRole lives only in the wrapper and
 * never reaches the entity. Only the constructor that takes an existing entity registers the rule
 * that RoleName must not be blank.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModel.Security
{
	public partial class RoleDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.SharedAPI.RoleDetails>
	{
		#region Wrapped properties.
		/// <summary>
		/// While Entity is null the getter returns null and the setter does nothing, not even raise
		/// a notification. object.Equals compares the boxed nullable values, so null against null
		/// or true against true skips the dirty mark, but PropertyChanged is still raised.
		/// </summary>
		public System.Nullable< System.Boolean> IsApplicableForVessel
		{
			get { return Entity == null ? default( System.Nullable< System.Boolean>) : Entity.IsApplicableForVessel; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsApplicableForVessel, value))
					{
						Entity.IsApplicableForVessel = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => IsApplicableForVessel);
				}
			}
		}

		public System.Nullable< System.Boolean> IsDefaultRoleForVessel
		{
			get { return Entity == null ? default( System.Nullable< System.Boolean>) : Entity.IsDefaultRoleForVessel; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsDefaultRoleForVessel, value))
					{
						Entity.IsDefaultRoleForVessel = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => IsDefaultRoleForVessel);
				}
			}
		}

		/// <summary>
		/// Guid.Empty is returned while Entity is null, so a missing entity and an unset id read
		/// the same.
		/// </summary>
		public System.Guid RoleId
		{
			get { return Entity == null ? default(System.Guid) : Entity.RoleId; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RoleId, value))
					{
						Entity.RoleId = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => RoleId);
				}
			}
		}

		public  System.String RoleIdentifier
		{
			get { return Entity == null ? default(  System.String ) : Entity.RoleIdentifier; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RoleIdentifier, value))
					{
						Entity.RoleIdentifier = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => RoleIdentifier);
				}
			}
		}

		public  System.String RoleName
		{
			get { return Entity == null ? default(  System.String ) : Entity.RoleName; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => RoleName);
				}
			}
		}

		public  System.String StartupModuleIdentifier
		{
			get { return Entity == null ? default(  System.String ) : Entity.StartupModuleIdentifier; }

			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.StartupModuleIdentifier, value))
					{
						Entity.StartupModuleIdentifier = value;
						AddConditionalIsDirty();
					}	
					RaisePropertyChanged(() => StartupModuleIdentifier);
				}
			}
		}
		#endregion
		
		#region View Only properties.
		private bool _isDisableRole;
		/// <summary>
		/// Kept in this wrapper's own field rather than in the entity, so changing it does not call
		/// AddConditionalIsDirty.
		/// </summary>
		public bool IsDisableRole
		{
			get { return this._isDisableRole; }

			set { Set(() => IsDisableRole, ref _isDisableRole, value); }
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Builds on a new, empty RoleDetails and passes on the caller's choice of whether dirty
		/// marking starts at once; the one-argument overload below forwards true.
		/// </summary>
		public RoleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.SharedAPI.RoleDetails(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public RoleDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}

		public RoleDetailsViewModel(EvraTo.Framework.Common.Model.SharedAPI.RoleDetails entity, INavigationContext context) : base(entity, context, false, true, true)
		{
			OnInitialised();
			AddValidationRules();
		}
		#endregion


		#region Validation rules 

		private void AddValidationRules()
		{
			// The rule is keyed by the name "RoleName" and returns an error text, or null when the
			// value is valid. For example, "   " fails because IsNullOrWhiteSpace treats
			// whitespace-only text as blank, while "Admin" returns null.
			ValidationRules.Add(ObservableObject.GetPropertyName(() => RoleName),
				() =>
				{
					// Role name is required
					if (string.IsNullOrWhiteSpace(RoleName))
						return "Role name is mandatory.";
					  return null;				
				});
		}
		#endregion
	}
}
