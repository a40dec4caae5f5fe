/*
 * Makes a UTResponseData entity bindable by forwarding its type id and details object through
 * properties that read defaults while no Entity is wrapped and that mark the wrapper dirty only on
 * a real change.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UTResponseData entity class.
    /// </summary>
    public class UTResponseDataViewModel : BaseEntityWrapper<UTResponseData>
    {
		#region " Entity Properties "
		/// <summary>
		/// Reads 0 with no entity, so 0 doubles as the empty-wrapper value.
		/// </summary>
		public int ResponseDataTypeId
        {
            get
            {
                return Entity == null ? 0 : Entity.ResponseDataTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponseDataTypeId, value))
                    {
                        Entity.ResponseDataTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponseDataTypeId);
                }
            }
        }

        public UserTaskDataTypeDetails Details
        {
            get
            {
                return Entity == null ? null : Entity.Details;
            }
            set
            {
                if (Entity != null)
                {
                    // Uses the details type's Equals, so an object that is equal by Equals is
                    // neither written nor marked dirty, though PropertyChanged still fires.
                    if (!Equals(Entity.Details, value))
                    {
                        Entity.Details = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Details);
                }
            }
        }
		#endregion

  }
}
