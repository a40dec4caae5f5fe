/*
 * Exposes the wrapped entity's job due date as a bindable property that marks the wrapper dirty
 * only when the value really changes.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

		public partial class InventoryRequiredInJobDetailViewModel : BaseEntityWrapper<InventoryRequiredInJobDetail>
		{
			public DateTime JobDueDate
			{
				get
			{
				// With no entity, reads return the default DateTime and writes do nothing.
				return Entity?.JobDueDate ?? new DateTime();
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.JobDueDate, value))
					{
						Entity.JobDueDate = value;
						AddConditionalIsDirty();
					}
					// The change notice is raised even when the value is unchanged.
					RaisePropertyChanged(() => JobDueDate);
				}
			}
			}
	}
}
