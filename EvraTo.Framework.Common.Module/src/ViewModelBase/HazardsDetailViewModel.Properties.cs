/*
 * Exposes a hazard row's serial and hazard numbers, its initial-risk flag and its owning ids to
 * bindings. The entity-backed properties write straight through to the wrapped entity and mark it
 * dirty only on a real change. The two field-backed properties live only in the view model.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The hazard row's number, initial-risk visibility and the risk assessment and vessel it belongs to.
    /// </summary>
    public partial class HazardsDetailViewModel
    {
        /// <summary>
        /// Kept in the view model rather than the entity, so setting it never marks the row dirty.
        /// Its notification fires on every set, even for the same number.
        /// </summary>
        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            set
            {
                _isInitialRiskVisible = value;
                RaisePropertyChanged(() => IsInitialRiskVisible);
            }
        }

        public int HazardNo
        {
            // Reads 0 without an entity. The setter then ignores the value and raises no
            // notification.
            get { return Entity == null ? default(int) : Entity.HazardNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HazardNo, value))
                    {
                        Entity.HazardNo = value;
                        // Dirty is marked only when the number really changes, while the
                        // notification below fires for any set made while an entity is present.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HazardNo);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as HazardNo. With no entity this reads null.
        /// </summary>
        public string RiskAssessmentHazardId
        {
            get { return Entity == null ? default(string) : Entity.RiskAssessmentHazardId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentHazardId, value))
                    {
                        Entity.RiskAssessmentHazardId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentHazardId);
                }
            }
        }

        public string RiskAssessmentVesselId
        {
            get { return Entity == null ? default(string) : Entity.RiskAssessmentVesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
    }
}
