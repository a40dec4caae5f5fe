/*
 * Wraps one MOC status entry so that a view can show and edit it through change-notifying
 * properties over the wrapped Entity. Each getter returns a type default when there is no entity,
 * and each setter follows the same steps: the Changing hook, which may rewrite the value by ref,
 * then an equality check, then the write, the dirty mark and the Changed hook on a real change,
 * and then RaisePropertyChanged on every set. The only constructor builds a new entity, then runs
 * OnCreated and then OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using ModuleOfficeMoc = EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using Enum = EvraTo.DataServices.Shared.Enumerations.Vessel;


namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    public partial class OfficeMocStatusDetailViewModel :
        BaseEntityWrapper<ModuleOfficeMoc.OfficeMocStatusDetail>
    {
		#region Properties

		public string StatusDescription
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.StatusDescription;
			}
			set
			{
				if (Entity == null)
					return;

				OnStatusDescriptionChanging(ref value);
				// Strings compare by content, so setting an equal string neither writes nor marks
				// dirty, but a notification is still raised below.
				if (!object.Equals(Entity.StatusDescription, value))
				{
					Entity.StatusDescription = value;
					AddConditionalIsDirty();
					OnStatusDescriptionChanged();
				}
				RaisePropertyChanged(() => this.StatusDescription);
			}
		}

		/// <summary>
		/// With no entity this returns the enum's zero value, which may not be a named member. Enum
		/// values are boxed and compared by value in the setter.
		/// </summary>
		public Enum.MOCStatus MOCStatus
		{
			get
			{
				if (Entity == null)
					return default(Enum.MOCStatus);

				return Entity.MOCStatus;
			}
			set
			{
				if (Entity == null)
					return;

				OnMOCStatusChanging(ref value);
				if (!object.Equals(Entity.MOCStatus, value))
				{
					Entity.MOCStatus = value;
					AddConditionalIsDirty();
					OnMOCStatusChanged();
				}
				RaisePropertyChanged(() => this.MOCStatus);
			}
		}

		public string UserDisplayName
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.UserDisplayName;
			}
			set
			{
				if (Entity == null)
					return;

				OnUserDisplayNameChanging(ref value);
				if (!object.Equals(Entity.UserDisplayName, value))
				{
					Entity.UserDisplayName = value;
					AddConditionalIsDirty();
					OnUserDisplayNameChanged();
				}
				RaisePropertyChanged(() => this.UserDisplayName);
			}
		}

		public string Role
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.Role;
			}
			set
			{
				if (Entity == null)
					return;

				OnRoleChanging(ref value);
				if (!object.Equals(Entity.Role, value))
				{
					Entity.Role = value;
					AddConditionalIsDirty();
					OnRoleChanged();
				}
				RaisePropertyChanged(() => this.Role);
			}
		}

		/// <summary>
		/// This value is not nullable, so a missing entity reads as DateTime.MinValue. Equality
		/// compares ticks only, so a Kind-only difference is treated as no change.
		/// </summary>
		public DateTime UpdatedDate
		{
			get
			{
				return Entity == null ? default(DateTime) : Entity.UpdatedDate;
			}
			set
			{
				if (Entity == null)
					return;

				OnUpdatedDateChanging(ref value);
				if (!object.Equals(Entity.UpdatedDate, value))
				{
					Entity.UpdatedDate = value;
					AddConditionalIsDirty();
					OnUpdatedDateChanged();
				}
				RaisePropertyChanged(() => this.UpdatedDate);
			}
		}

		public bool IsMocEscalated
		{
			get
			{
				if (Entity == null)
					return default(bool);

				return Entity.IsMocEscalated;
			}
			set
			{
				if (Entity == null)
					return;

				OnIsMocEscalatedChanging(ref value);
				if (!object.Equals(Entity.IsMocEscalated, value))
				{
					Entity.IsMocEscalated = value;
					AddConditionalIsDirty();
					OnIsMocEscalatedChanged();
				}
				RaisePropertyChanged(() => this.IsMocEscalated);
			}
		}

		public string MelId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.MelId;
			}
			set
			{
				if (Entity == null)
					return;

				OnMelIdChanging(ref value);
				if (!object.Equals(Entity.MelId, value))
				{
					Entity.MelId = value;
					AddConditionalIsDirty();
					OnMelIdChanged();
				}
				RaisePropertyChanged(() => this.MelId);
			}
		}

		public string MoaId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.MoaId;
			}
			set
			{
				if (Entity == null)
					return;

				OnMoaIdChanging(ref value);
				if (!object.Equals(Entity.MoaId, value))
				{
					Entity.MoaId = value;
					AddConditionalIsDirty();
					OnMoaIdChanged();
				}
				RaisePropertyChanged(() => this.MoaId);
			}
		}

		public string MaeId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.MaeId;
			}
			set
			{
				if (Entity == null)
					return;

				OnMaeIdChanging(ref value);
				if (!object.Equals(Entity.MaeId, value))
				{
					Entity.MaeId = value;
					AddConditionalIsDirty();
					OnMaeIdChanged();
				}
				RaisePropertyChanged(() => this.MaeId);
			}
		}

		public string ModId
		{
			get
			{
				if (Entity == null)
					return default(string);

				return Entity.ModId;
			}
			set
			{
				if (Entity == null)
					return;

				OnModIdChanging(ref value);
				if (!object.Equals(Entity.ModId, value))
				{
					Entity.ModId = value;
					AddConditionalIsDirty();
					OnModIdChanged();
				}
				RaisePropertyChanged(() => this.ModId);
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// There is no constructor that wraps an existing entity, so each instance starts from a
		/// new OfficeMocStatusDetail.
		/// </summary>
		public OfficeMocStatusDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModuleOfficeMoc.OfficeMocStatusDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Each Changing hook can replace the incoming value before it is compared, and each
        /// Changed hook runs only after the entity was written and marked dirty. Hooks without a
        /// body have no effect.
        /// </summary>
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnMOCStatusChanging(ref Enum.MOCStatus value);
        partial void OnMOCStatusChanged();
        partial void OnUserDisplayNameChanging(ref string value);
        partial void OnUserDisplayNameChanged();
        partial void OnRoleChanging(ref string value);
        partial void OnRoleChanged();
        partial void OnUpdatedDateChanging(ref DateTime value);
        partial void OnUpdatedDateChanged();
        partial void OnIsMocEscalatedChanging(ref bool value);
        partial void OnIsMocEscalatedChanged();
        partial void OnMelIdChanging(ref string value);
        partial void OnMelIdChanged();
        partial void OnMoaIdChanging(ref string value);
        partial void OnMoaIdChanged();
        partial void OnMaeIdChanging(ref string value);
        partial void OnMaeIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
    }
}
