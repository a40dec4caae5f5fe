/*
 * Exposes the ModId of an OfficeMOCRiskAssessmentMapping entity for binding. The setter does
 * nothing without an entity, marks dirty only on an actual change, and raises the change
 * notification on every set.
 */
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCRiskAssessmentMappingViewModel : BaseEntityWrapper<OfficeMOCRiskAssessmentMapping>
    {
        public string ModId
        {
            get
            {
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ModId);
                }
            }
        }
    }
}
