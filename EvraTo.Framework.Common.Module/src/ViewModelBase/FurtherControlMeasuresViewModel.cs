/*
 * Binds the action and review dates of a further control measures entity. Both return null when no
 * entity is wrapped, and writes in that case are dropped without any notification.
 */
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class FurtherControlMeasuresViewModel : BaseEntityWrapper<FurtherControlMeasures>
	{
		#region Fields
		#endregion

		#region Properties
		public System.DateTime? ActionDate
		{
			get { return Entity == null ? null : Entity.ActionDate; }
			set
			{
				if (Entity != null)
				{
					OnActionDateChanging(ref value);
					if (!Equals(Entity.ActionDate, value))
					{
						Entity.ActionDate = value;
						AddConditionalIsDirty();
						OnActionDateChanged();
					}
					RaisePropertyChanged(() => ActionDate);
				}
			}
		}
		public System.DateTime? ReviewDate
		{
			get { return Entity == null ? null : Entity.ReviewDate; }
			set
			{
				if (Entity != null)
				{
					OnReviewDateChanging(ref value);
					// An unchanged date skips the dirty flag and the changed hook, but the
					// notification below still goes out.
					if (!Equals(Entity.ReviewDate, value))
					{
						Entity.ReviewDate = value;
						AddConditionalIsDirty();
						OnReviewDateChanged();
					}
					RaisePropertyChanged(() => ReviewDate);
				}
			}
		}
		#endregion
	}
}
