/*
 * Wraps an inspection report validation request and exposes its vessel, inspection and template
 * ids for binding. Each setter writes through to the entity and marks it dirty only when the value
 * really changes. It raises the change notification whenever an entity is present, even for an
 * unchanged value, and does nothing when the entity is null.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.ViewModel;

public class ValidateInspectionReportRequestViewModel : BaseEntityWrapper<ValidateInspectionReportRequest>
{
    public string VesselId
    {
        get { return Entity?.VesselId; }
        set
        {
            // When there is no entity, the assignment is silently ignored and no notification is
            // raised.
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

    public string InspectionId
    {
        get { return Entity?.InspectionId; }
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.InspectionId, value))
                {
                    Entity.InspectionId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InspectionId);
            }
        }
    }

    public string TemplateId
    {
        get { return Entity?.TemplateId; }
        set
        {
            if (Entity != null)
            {
                if (!Equals(Entity.TemplateId, value))
                {
                    Entity.TemplateId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TemplateId);
            }
        }
    }
}
