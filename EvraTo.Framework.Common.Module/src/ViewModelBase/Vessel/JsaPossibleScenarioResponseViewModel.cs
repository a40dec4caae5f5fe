/*
 * Wraps a JsaPossibleScenarioResponse for binding. It exposes WfdId and WorkflowName as
 * entity-backed editable properties, plus six read-only strings listing the role names in each
 * workflow list on the entity. The editable setters call an empty changing hook that may rewrite
 * the value, write and mark dirty only on a real change, then raise a notification.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	public partial class JsaPossibleScenarioResponseViewModel : BaseEntityWrapper<JsaPossibleScenarioResponse>
	{
		public string WfdId
		{
			get { return Entity == null ? default(string) : Entity.WfdId; }
			set
			{
				if (Entity != null)
				{
					OnWfdIdChanging(ref value);
					if (!Equals(Entity.WfdId, value))
					{
						Entity.WfdId = value; AddConditionalIsDirty(); OnWfdIdChanged();
					}
					RaisePropertyChanged(() => WfdId);
				}
			}
		}

		public string WorkflowName
		{
			get { return Entity == null ? default(string) : Entity.WorkflowName; }
			set
			{
				if (Entity != null)
				{
					OnWorkflowNameChanging(ref value);
					if (!Equals(Entity.WorkflowName, value))
					{
						Entity.WorkflowName = value; AddConditionalIsDirty(); OnWorkflowNameChanged();
					}
					RaisePropertyChanged(() => WorkflowName);
				}
			}
		}

		/// <summary>
		/// Recomputed from the entity's list on every read. It has no setter, so no change
		/// notification is raised for it here.
		/// </summary>
		public string PlannedListRoleNames
		{
			get { return GetRoleNames(Entity.PlannedList); }
		}

		public string ApprovalPendingListRoleNames
		{
			get { return GetRoleNames(Entity.ApprovalPendingList); }
		}

		public string OfficeApprovalPendingListRoleNames
		{
			get { return GetRoleNames(Entity.OfficeApprovalPendingList); }
		}

		public string ApprovedListRoleNames
		{
			get { return GetRoleNames(Entity.ApprovedList); }
		}

		public string CompletedListRoleNames
		{
			get { return GetRoleNames(Entity.CompletedList); }
		}
		public string CancelledListRoleNames
		{
			get { return GetRoleNames(Entity.CancelledList); }
		}

		public JsaPossibleScenarioResponseViewModel(JsaPossibleScenarioResponse entity, INavigationContext context) : this(entity, context, true) { }

		public JsaPossibleScenarioResponseViewModel(JsaPossibleScenarioResponse entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public JsaPossibleScenarioResponseViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Only a freshly created entity gets OnCreated, which runs before OnInitialised.
		/// </summary>
		public JsaPossibleScenarioResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new JsaPossibleScenarioResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		public JsaPossibleScenarioResponseViewModel()
		{
		}

		/// <summary>
		/// Joins role names in list order with a comma and a space, so roles Master and Bosun give
		/// Master, Bosun. A null or empty list gives N/A, and a null RoleName joins as an empty
		/// entry.
		/// </summary>
		private string GetRoleNames(List<JsaWorkflowDetail> roleList) 
		{
			return roleList != null && roleList.Any()
			? string.Join(", ", roleList.Select(x => x.RoleName).ToList())
			: "N/A";
		}

		/// <summary>
		/// These hooks are empty. A changing hook receives the incoming value by ref, so filling
		/// one in can replace the value before the equality check.
		/// </summary>
		private void OnInitialised() { }
		private void OnCreated() { }
		private void OnWorkflowNameChanging(ref string value) { }
		private void OnWorkflowNameChanged() { }
		private void OnWfdIdChanging(ref string value) { }
		private void OnWfdIdChanged() { }
	}
}
