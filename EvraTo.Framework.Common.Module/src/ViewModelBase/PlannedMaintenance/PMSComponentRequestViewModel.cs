/*
 * Wraps a component request. Its request and closing dates pass through to the entity and mark it
 * dirty only on a real change. A single rule requires a reason for the change.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
	public partial class PMSComponentRequestViewModel : BaseEntityWrapper<PMSComponentRequest>
	{
		/// <summary>
		/// No entity gives null and ignores writes. There are no changing or changed hooks, just a
		/// dirty mark on a real change and a notification every time.
		/// </summary>
		public DateTime? RequestOn
		{
			get { return Entity == null ? default(DateTime?) : Entity.RequestOn; }
			set
			{
				if (Entity == null)
				{
					return;
				}
				if (!object.Equals(Entity.RequestOn, value))
				{
					Entity.RequestOn = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RequestOn);
			}
		}
		public DateTime? ClosedOn
		{
			get { return Entity == null ? default(DateTime?) : Entity.ClosedOn; }
			set
			{
				if (Entity == null)
				{
					return;
				}
				if (!object.Equals(Entity.ClosedOn, value))
				{
					Entity.ClosedOn = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => ClosedOn);
			}
		}
		private void AddValidation()
		{
			// A reason made only of whitespace counts as blank and fails.
			AddPropertyValidation(() => ReasonForChange, () => string.IsNullOrWhiteSpace(ReasonForChange) ? "Reason for change cannot be blank" : string.Empty);
		}
	}
}
