/*
 * Wraps a MedicalHistoryDetails entity so that each of its fields can be bound. Getters read
 * straight through to Entity and fall back to the type's default when Entity is null. Setters
 * write to Entity only when object.Equals finds a difference, call AddConditionalIsDirty on that
 * write, and raise PropertyChanged whenever an entity is present. The properties share no state
 * beyond Entity, so they can be set in any order, and none of them validates or converts its
 * value.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class declares no constructor, so only the implicit parameterless one exists and no
    /// entity is passed in. While Entity is null, every getter returns null, false or an empty
    /// DateTime?, and every setter silently drops its value.
    /// </summary>
    public class MedicalHistoryDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.MedicalHistoryDetails>
    {
        public string VesselId
        {
            get
            {
                // The null check keeps reads from throwing while no entity is attached, so a null
                // result can mean either no entity or an entity whose VesselId is null.
                if (Entity != null) return Entity.VesselId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares string content ordinally, so "V1" over "V1" counts as
                    // no change, while "v1" over "V1" counts as a change and reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was equal, so bound views refresh on
                    // every assignment to a live entity and not only on edits.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                if (Entity != null) return Entity.VesselName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // A null entity value and an empty string are treated as different, so setting
                    // "" over null writes to the entity and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string CrewId
        {
            get
            {
                if (Entity != null) return Entity.CrewId;
                return default(string);
            }
            set
            {
                // Without this guard the write would throw on a null Entity. Instead the
                // assignment is dropped and no notification goes out, so a caller cannot tell it
                // was ignored.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                if (Entity != null) return Entity.CrewFirstName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts because nothing trims the value before the comparison, so
                    // "Ann " over "Ann" is treated as a change.
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                // The getter returns whatever the entity holds, including null, and does not
                // substitute an empty string.
                if (Entity != null) return Entity.CrewMiddleName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                if (Entity != null) return Entity.CrewLastName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Comparing before writing keeps repeated identical assignments, such as a
                    // two-way binding echoing the same text back, from calling
                    // AddConditionalIsDirty again.
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string CrewPCN
        {
            get
            {
                if (Entity != null) return Entity.CrewPCN;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The value is stored as given, with no format or length rule enforced, so any
                    // string, including null, passes through.
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                if (Entity != null) return Entity.RankShortCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Changing the code does not touch RankDescription. The two are separate
                    // entity fields, and each is set on its own.
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                if (Entity != null) return Entity.RankDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires after the write, so a handler that reads
                    // RankDescription in response already sees the new value.
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string CompanyType
        {
            get
            {
                // The value is read from the entity on every access with no copy kept here, so a
                // change made directly on Entity shows up on the next get, although no
                // notification announces it.
                if (Entity != null) return Entity.CompanyType;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyType);
                }
            }
        }

        public string NationalityId
        {
            get
            {
                if (Entity != null) return Entity.NationalityId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // As with the rank fields, the id and NationalityDescription are independent,
                    // and setting one leaves the other as it was.
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public string NationalityDescription
        {
            get
            {
                if (Entity != null) return Entity.NationalityDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        AddConditionalIsDirty();
                    }
                    // With an entity present, this notification is raised for every assignment,
                    // even null over null, where object.Equals returns true and nothing is
                    // written.
                    RaisePropertyChanged(() => NationalityDescription);
                }
            }
        }

        public string MedicalHistoryId
        {
            get
            {
                if (Entity != null) return Entity.MedicalHistoryId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The identifier gets no special handling: it can be overwritten through this
                    // setter, and the change goes through the same dirty call as descriptive text.
                    if (!object.Equals(Entity.MedicalHistoryId, value))
                    {
                        Entity.MedicalHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalHistoryId);
                }
            }
        }

        public string MedicalHistoryEventDescription
        {
            get
            {
                if (Entity != null) return Entity.MedicalHistoryEventDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalHistoryEventDescription, value))
                    {
                        // The whole string is replaced. Nothing is appended to or merged with the
                        // previous description.
                        Entity.MedicalHistoryEventDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalHistoryEventDescription);
                }
            }
        }

        public string Country
        {
            get
            {
                if (Entity != null) return Entity.Country;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison ignores culture and case folding, so "France" and "FRANCE"
                    // differ and a case-only edit is written as a change.
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string Place
        {
            get
            {
                if (Entity != null) return Entity.Place;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Place, value))
                    {
                        // The entity is updated before AddConditionalIsDirty is called, so that
                        // call already sees the new Place.
                        Entity.Place = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Place);
                }
            }
        }

        public DateTime? MedicalHistoryDate
        {
            get
            {
                // The stored nullable is passed through unchanged. The getter produces a null date
                // on its own only when Entity itself is null.
                if (Entity != null) return Entity.MedicalHistoryDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // An empty DateTime? boxes to null, so null over null is no change, while null
                    // over a date, or a date over null, is a change.
                    if (!object.Equals(Entity.MedicalHistoryDate, value))
                    {
                        Entity.MedicalHistoryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalHistoryDate);
                }
            }
        }

        public DateTime? MedicalHistoryExpiryDate
        {
            get
            {
                if (Entity != null) return Entity.MedicalHistoryExpiryDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same clock value
                    // tagged Utc and Local counts as unchanged and is not written. Nothing here
                    // checks the expiry against MedicalHistoryDate, so an expiry earlier than the
                    // history date is accepted.
                    if (!object.Equals(Entity.MedicalHistoryExpiryDate, value))
                    {
                        Entity.MedicalHistoryExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalHistoryExpiryDate);
                }
            }
        }

        public DateTime? EstimatedFitnessOrValidDate
        {
            get
            {
                if (Entity != null) return Entity.EstimatedFitnessOrValidDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Time of day takes part in the comparison: 10:00 and 10:30 on the same day
                    // differ, so changing only the time still writes and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.EstimatedFitnessOrValidDate, value))
                    {
                        Entity.EstimatedFitnessOrValidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedFitnessOrValidDate);
                }
            }
        }

        public DateTime? MedicalUpdatedOn
        {
            get
            {
                if (Entity != null) return Entity.MedicalUpdatedOn;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // No setter in this class stamps this date. It changes only when a caller
                    // assigns it, and edits to other properties leave it untouched.
                    if (!object.Equals(Entity.MedicalUpdatedOn, value))
                    {
                        Entity.MedicalUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalUpdatedOn);
                }
            }
        }

        public string MedicalCaseReference
        {
            get
            {
                if (Entity != null) return Entity.MedicalCaseReference;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null clears the reference: null over an existing reference is
                    // unequal, so it is written and counted as a change.
                    if (!object.Equals(Entity.MedicalCaseReference, value))
                    {
                        Entity.MedicalCaseReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalCaseReference);
                }
            }
        }

        public string Disability
        {
            get
            {
                if (Entity != null) return Entity.Disability;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // This field is independent of MedicalDisabilityDesc, and setting one does not
                    // update the other.
                    if (!object.Equals(Entity.Disability, value))
                    {
                        Entity.Disability = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Disability);
                }
            }
        }

        public string ReferenceCaseStatus
        {
            get
            {
                if (Entity != null) return Entity.ReferenceCaseStatus;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceCaseStatus, value))
                    {
                        // The value is stored as free text, with no check against
                        // MedicalCaseStatus or against any list of allowed values.
                        Entity.ReferenceCaseStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceCaseStatus);
                }
            }
        }

        public bool IsForceMedicalDisplay
        {
            get
            {
                // Without an entity the getter returns false, so a binding cannot tell "no entity"
                // apart from an explicit false.
                if (Entity != null) return Entity.IsForceMedicalDisplay;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares by value: true
                    // over true is no change, and false over true is a change.
                    if (!object.Equals(Entity.IsForceMedicalDisplay, value))
                    {
                        Entity.IsForceMedicalDisplay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForceMedicalDisplay);
                }
            }
        }

        public string MedicalCaseStatus
        {
            get
            {
                if (Entity != null) return Entity.MedicalCaseStatus;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Changing the status leaves MedicalCaseStatusDescription and
                    // MedicalCaseStatusColorCode as they were, and each needs its own assignment.
                    if (!object.Equals(Entity.MedicalCaseStatus, value))
                    {
                        Entity.MedicalCaseStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalCaseStatus);
                }
            }
        }

        public string MedicalCaseStatusDescription
        {
            get
            {
                if (Entity != null) return Entity.MedicalCaseStatusDescription;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalCaseStatusDescription, value))
                    {
                        Entity.MedicalCaseStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property is announced, and no notification is raised for the
                    // related status or colour fields.
                    RaisePropertyChanged(() => MedicalCaseStatusDescription);
                }
            }
        }

        public string MedicalEventTypeDesc
        {
            get
            {
                if (Entity != null) return Entity.MedicalEventTypeDesc;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Two different values that render the same still compare unequal, for example
                    // the same text with a different trailing character, and are written.
                    if (!object.Equals(Entity.MedicalEventTypeDesc, value))
                    {
                        Entity.MedicalEventTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalEventTypeDesc);
                }
            }
        }

        public string MedicalCaseStatusColorCode
        {
            get
            {
                if (Entity != null) return Entity.MedicalCaseStatusColorCode;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalCaseStatusColorCode, value))
                    {
                        // The code string is stored exactly as given. Nothing here parses it or
                        // validates it as a colour.
                        Entity.MedicalCaseStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalCaseStatusColorCode);
                }
            }
        }

        public string IncidentReportId
        {
            get
            {
                if (Entity != null) return Entity.IncidentReportId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting an id here does not look up or load anything. Only the string on the
                    // entity changes.
                    if (!object.Equals(Entity.IncidentReportId, value))
                    {
                        Entity.IncidentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentReportId);
                }
            }
        }

        public string MedicalComment
        {
            get
            {
                if (Entity != null) return Entity.MedicalComment;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalComment, value))
                    {
                        // The full comment text replaces the old one, and a single changed
                        // character makes object.Equals false and triggers the write.
                        Entity.MedicalComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalComment);
                }
            }
        }

        public string MedicalClassificationDesc
        {
            get
            {
                if (Entity != null) return Entity.MedicalClassificationDesc;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedicalClassificationDesc, value))
                    {
                        // The value is stored as given, and nothing ties it to a classification
                        // list.
                        Entity.MedicalClassificationDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalClassificationDesc);
                }
            }
        }

        public string ClientId
        {
            get
            {
                if (Entity != null) return Entity.ClientId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // This field is independent of ClientName, and updating one leaves the other
                    // stale unless both are set.
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string ClientName
        {
            get
            {
                if (Entity != null) return Entity.ClientName;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised for equal values too, so rebinding the same name
                    // still makes views refresh.
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string MedicalDetailsUpdatedBy
        {
            get
            {
                if (Entity != null) return Entity.MedicalDetailsUpdatedBy;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // This field is not filled in automatically when other properties change. It
                    // only takes the value a caller assigns.
                    if (!object.Equals(Entity.MedicalDetailsUpdatedBy, value))
                    {
                        Entity.MedicalDetailsUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalDetailsUpdatedBy);
                }
            }
        }

        public string MedicalDisabilityDesc
        {
            get
            {
                if (Entity != null) return Entity.MedicalDisabilityDesc;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // As with Disability, only this field is written, and the paired field keeps
                    // its previous value.
                    if (!object.Equals(Entity.MedicalDisabilityDesc, value))
                    {
                        Entity.MedicalDisabilityDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalDisabilityDesc);
                }
            }
        }

        public string MedicalClaimAssessment
        {
            get
            {
                if (Entity != null) return Entity.MedicalClaimAssessment;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // With a null entity the comparison is never reached, so AddConditionalIsDirty
                    // cannot be called for a wrapper without an entity.
                    if (!object.Equals(Entity.MedicalClaimAssessment, value))
                    {
                        Entity.MedicalClaimAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalClaimAssessment);
                }
            }
        }

        public string MedicalClaimStatus
        {
            get
            {
                if (Entity != null) return Entity.MedicalClaimStatus;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting the same status twice in a row writes and calls
                    // AddConditionalIsDirty only on the first assignment.
                    if (!object.Equals(Entity.MedicalClaimStatus, value))
                    {
                        Entity.MedicalClaimStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalClaimStatus);
                }
            }
        }

        public string MedicalClaimMadeDesc
        {
            get
            {
                if (Entity != null) return Entity.MedicalClaimMadeDesc;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty text are distinct here, so clearing to "" from null is
                    // recorded as a change.
                    if (!object.Equals(Entity.MedicalClaimMadeDesc, value))
                    {
                        Entity.MedicalClaimMadeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalClaimMadeDesc);
                }
            }
        }

        public string MedicalStatusDesc
        {
            get
            {
                if (Entity != null) return Entity.MedicalStatusDesc;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // This follows the same order as every other setter: compare, write, dirty
                    // call, then notify. A new entity field needs that same getter fallback and
                    // setter order to behave like these properties.
                    if (!object.Equals(Entity.MedicalStatusDesc, value))
                    {
                        Entity.MedicalStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedicalStatusDesc);
                }
            }
        }

    }
}
