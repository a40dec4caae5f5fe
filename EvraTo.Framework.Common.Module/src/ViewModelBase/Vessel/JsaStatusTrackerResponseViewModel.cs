/*
 * Wraps a JsaStatusTrackerResponse for binding, exposing its step number, completion flag, role,
 * status, updater and reopen fields as editable properties that read through to the entity. Every
 * setter follows one sequence: it returns silently when there is no entity, passes the value
 * through an empty changing hook by ref, and writes and marks dirty only when the value differs.
 * It then calls the changed hook and raises a change notification whether or not the value
 * changed. Reading any property with no entity gives the type's default of false, 0 or null.
 * Constructors either wrap a supplied entity or create a new one, and only the latter runs
 * OnCreated.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	public partial class JsaStatusTrackerResponseViewModel : BaseEntityWrapper<JsaStatusTrackerResponse>
	{
		/// <summary>
		/// Because the hook runs before the comparison, a hook that alters value decides both what
		/// is stored and whether dirty marking happens.
		/// </summary>
		public bool IsCompleted
		{
			get { return Entity == null ? default(bool) : Entity.IsCompleted; }
			set
			{
				if (Entity != null)
				{
					OnIsCompletedChanging(ref value);
					if (!Equals(Entity.IsCompleted, value))
					{
						Entity.IsCompleted = value; AddConditionalIsDirty(); OnIsCompletedChanged();
					}
					RaisePropertyChanged(() => IsCompleted);
				}
			}
		}

		/// <summary>
		/// Equals boxes both ints and compares them by value, so setting StepNo from 3 to 3 marks
		/// nothing dirty but still notifies.
		/// </summary>
		public int StepNo
		{
			get { return Entity == null ? default(int) : Entity.StepNo; }
			set
			{
				if (Entity != null)
				{
					OnStepNoChanging(ref value);
					if (!Equals(Entity.StepNo, value))
					{
						Entity.StepNo = value; AddConditionalIsDirty(); OnStepNoChanged();
					}
					RaisePropertyChanged(() => StepNo);
				}
			}
		}

		public string UpdateById
		{
			get { return Entity == null ? default(string) : Entity.UpdateById; }
			set
			{
				if (Entity != null)
				{
					OnUpdateByIdChanging(ref value);
					// String Equals is ordinal and case-sensitive, so changing abc to ABC counts
					// as a change and marks dirty. Setting null over null does not.
					if (!Equals(Entity.UpdateById, value))
					{
						Entity.UpdateById = value; AddConditionalIsDirty(); OnUpdateByIdChanged();
					}
					RaisePropertyChanged(() => UpdateById);
				}
			}
		}

		public string UpdatedBy
		{
			get { return Entity == null ? default(string) : Entity.UpdatedBy; }
			set
			{
				if (Entity != null)
				{
					OnUpdatedByChanging(ref value);
					if (!Equals(Entity.UpdatedBy, value))
					{
						Entity.UpdatedBy = value; AddConditionalIsDirty(); OnUpdatedByChanged();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}

		public string RoleId
		{
			get { return Entity == null ? default(string) : Entity.RoleId; }
			set
			{
				if (Entity != null)
				{
					OnRoleIdChanging(ref value);
					if (!Equals(Entity.RoleId, value))
					{
						Entity.RoleId = value; AddConditionalIsDirty(); OnRoleIdChanged();
					}
					RaisePropertyChanged(() => RoleId);
				}
			}
		}

		public string RoleName
		{
			get { return Entity == null ? default(string) : Entity.RoleName; }
			set
			{
				if (Entity != null)
				{
					OnRoleNameChanging(ref value);
					if (!Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value; AddConditionalIsDirty(); OnRoleNameChanged();
					}
					RaisePropertyChanged(() => RoleName);
				}
			}
		}

		public string StatusId
		{
			get { return Entity == null ? default(string) : Entity.StatusId; }
			set
			{
				if (Entity != null)
				{
					OnStatusIdChanging(ref value);
					if (!Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value; AddConditionalIsDirty(); OnStatusIdChanged();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string StatusName
		{
			get { return Entity == null ? default(string) : Entity.StatusName; }
			set
			{
				if (Entity != null)
				{
					OnStatusNameChanging(ref value);
					if (!Equals(Entity.StatusName, value))
					{
						Entity.StatusName = value; AddConditionalIsDirty(); OnStatusNameChanged();
					}
					RaisePropertyChanged(() => StatusName);
				}
			}
		}
		/// <summary>
		/// The reopen fields are written only by their own setters. Setting IsReopened does not
		/// fill ReopenedDate or the reopen role and updater.
		/// </summary>
		public string ReopenRoleId
		{
			get { return Entity == null ? default(string) : Entity.ReopenRoleId; }
			set
			{
				if (Entity != null)
				{
					OnReopenRoleIdChanging(ref value);
					if (!Equals(Entity.ReopenRoleId, value))
					{
						Entity.ReopenRoleId = value; AddConditionalIsDirty(); OnReopenRoleIdChanged();
					}
					RaisePropertyChanged(() => ReopenRoleId);
				}
			}
		}

		public string ReopenRoleName
		{
			get { return Entity == null ? default(string) : Entity.ReopenRoleName; }
			set
			{
				if (Entity != null)
				{
					OnReopenRoleNameChanging(ref value);
					if (!Equals(Entity.ReopenRoleName, value))
					{
						Entity.ReopenRoleName = value; AddConditionalIsDirty(); OnReopenRoleNameChanged();
					}
					RaisePropertyChanged(() => ReopenRoleName);
				}
			}
		}

		public string ReopenUpdateById
		{
			get { return Entity == null ? default(string) : Entity.ReopenUpdateById; }
			set
			{
				if (Entity != null)
				{
					OnReopenUpdateByIdChanging(ref value);
					if (!Equals(Entity.ReopenUpdateById, value))
					{
						Entity.ReopenUpdateById = value; AddConditionalIsDirty(); OnReopenUpdateByIdChanged();
					}
					RaisePropertyChanged(() => ReopenUpdateById);
				}
			}
		}

		public string ReopenUpdateBy
		{
			get { return Entity == null ? default(string) : Entity.ReopenUpdateBy; }
			set
			{
				if (Entity != null)
				{
					OnReopenUpdateByChanging(ref value);
					if (!Equals(Entity.ReopenUpdateBy, value))
					{
						Entity.ReopenUpdateBy = value; AddConditionalIsDirty(); OnReopenUpdateByChanged();
					}
					RaisePropertyChanged(() => ReopenUpdateBy);
				}
			}
		}
		/// <summary>
		/// A null-to-null write is no change, while null to a date is a change. Two DateTime values
		/// with the same Ticks compare equal even if their Kind differs.
		/// </summary>
		public DateTime? ReopenedDate
		{
			get { return Entity == null ? default(DateTime?) : Entity.ReopenedDate; }
			set
			{
				if (Entity != null)
				{
					OnReopenedDateChanging(ref value);
					if (!Equals(Entity.ReopenedDate, value))
					{
						Entity.ReopenedDate = value; AddConditionalIsDirty(); OnReopenedDateChanged();
					}
					RaisePropertyChanged(() => ReopenedDate);
				}
			}
		}

		/// <summary>
		/// IsReopened and IsCompleted are separate entity flags, so setting one leaves the other as
		/// it was.
		/// </summary>
		public bool IsReopened
		{
			get { return Entity == null ? default(bool) : Entity.IsReopened; }
			set
			{
				if (Entity != null)
				{
					OnIsReopenedChanging(ref value);
					if (!Equals(Entity.IsReopened, value))
					{
						Entity.IsReopened = value; AddConditionalIsDirty(); OnIsReopenedChanged();
					}
					RaisePropertyChanged(() => IsReopened);
				}
			}
		}

		public JsaStatusTrackerResponseViewModel(JsaStatusTrackerResponse entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Wraps a supplied entity. The new-entity constructors below pass true where this one
		/// passes false as the third base argument.
		/// </summary>
		public JsaStatusTrackerResponseViewModel(JsaStatusTrackerResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public JsaStatusTrackerResponseViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// OnCreated runs before OnInitialised, and only on this path, where the base is given a
		/// new empty entity.
		/// </summary>
		public JsaStatusTrackerResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new JsaStatusTrackerResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Runs neither OnCreated nor OnInitialised.
		/// </summary>
		public JsaStatusTrackerResponseViewModel()
		{
		}

		/// <summary>
		/// All hooks are empty. Filling in a changing hook lets it replace the incoming value by
		/// ref. A changed hook runs only after a real write and dirty marking, and before the
		/// notification.
		/// </summary>
		private void OnInitialised() { }
		private void OnCreated() { }
		private void OnStatusNameChanging(ref string value) { }
		private void OnStatusNameChanged() { }
		private void OnStatusIdChanging(ref string value) { }
		private void OnStatusIdChanged() { }
		private void OnRoleNameChanging(ref string value) { }
		private void OnRoleNameChanged() { }
		private void OnRoleIdChanging(ref string value) { }
		private void OnRoleIdChanged() { }
		private void OnUpdatedByChanging(ref string value) { }
		private void OnUpdatedByChanged() { }
		private void OnUpdateByIdChanging(ref string value) { }
		private void OnUpdateByIdChanged() { }
		private void OnStepNoChanging(ref int value) { }
		private void OnStepNoChanged() { }
		private void OnIsCompletedChanging(ref bool value) { }
		private void OnIsCompletedChanged() { }
		private void OnIsReopenedChanging(ref bool value) { }
		private void OnIsReopenedChanged() { }
		private void OnReopenedDateChanging(ref DateTime? value) { }
		private void OnReopenedDateChanged() { }
		private void OnReopenUpdateByChanging(ref string value) { }
		private void OnReopenUpdateByChanged() { }
		private void OnReopenUpdateByIdChanging(ref string value) { }
		private void OnReopenUpdateByIdChanged() { }
		private void OnReopenRoleNameChanging(ref string value) { }
		private void OnReopenRoleNameChanged() { }
		private void OnReopenRoleIdChanging(ref string value) { }
		private void OnReopenRoleIdChanged() { }
	}
}
