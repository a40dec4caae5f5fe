/*
 * Exposes a CrewObjectivesPreview entity to bindings, along with a display-only label saying
 * whether the objective's source is the vessel or the office. Every entity-backed property uses
 * the same pattern. Reads fall back to the type's default when there is no entity. Writes update
 * the entity, mark it dirty only on a real change, then raise change notification. The label is
 * derived once during construction from SourceTypeId and the Vessel entry of ApparisalSourceType,
 * and is held in its own field rather than on the entity.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewObjectivesPreviewViewModel : BaseEntityWrapper<CrewObjectivesPreview>
    {
        public string CojId
        {
            // With no entity the getter yields null, so a bound field shows empty rather than
            // throwing.
            get => Entity != null ? Entity.CojId : default;
            // The setter does nothing when Entity is null: the value is dropped and no
            // notification is raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so reassigning the same text, or
                    // null over null, leaves the dirty state untouched. Null and an empty string
                    // count as different and do mark the entity dirty.
                    if (!object.Equals(Entity.CojId, value))
                    {
                        Entity.CojId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, so bound views
                    // refresh on every assignment.
                    RaisePropertyChanged(() => CojId);
                }
            }
        }

        public string Description
        {
            get => Entity != null ? Entity.Description : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Notes
        {
            get => Entity != null ? Entity.Notes : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string StatusId
        {
            get => Entity != null ? Entity.StatusId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusDesc
        {
            get => Entity != null ? Entity.StatusDesc : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDesc, value))
                    {
                        Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }

        public string ServiceId
        {
            get => Entity != null ? Entity.ServiceId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public DateTime? NextReviewDate
        {
            // Nullable date: without an entity this reads null, and clearing a set date to null
            // counts as a change.
            get => Entity != null ? Entity.NextReviewDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextReviewDate, value))
                    {
                        Entity.NextReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextReviewDate);
                }
            }
        }

        public DateTime? CreatedDate
        {
            get => Entity != null ? Entity.CreatedDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public int? SourceTypeId
        {
            // Besides being bindable, this value drives ObjectiveSourceType, which reads it only
            // in OnInitialised.
            get => Entity != null ? Entity.SourceTypeId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        public bool HasHistory
        {
            // Unlike the nullable members, this reads false when there is no entity, so "no
            // entity" cannot be told apart from "no history".
            get => Entity != null ? Entity.HasHistory : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasHistory, value))
                    {
                        Entity.HasHistory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasHistory);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        /// <summary>
        /// Backing field for ObjectiveSourceType. It lives on the view model, not the entity, and
        /// assigning it never calls AddConditionalIsDirty.
        /// </summary>
        private string _objectiveSourceType;


        /// <summary>
        /// A new CrewObjectivesPreview is handed to the base wrapper. OnInitialised runs after the
        /// base constructor has finished, so it sees the wrapper's initial Entity.
        /// </summary>
        public CrewObjectivesPreviewViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewObjectivesPreview(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The Vessel entry's key is fetched as text and parsed. int.Parse throws
            // FormatException if that key is not an integer, which fails construction.
            var VesselSourceId = int.Parse( EnumsHelper.GetKeyValue(ApparisalSourceType.Vessel));
            
            // A missing SourceTypeId falls back to the Vessel key, so null counts as Vessel. With
            // a Vessel key of, say, 3: null gives "Vessel", 3 gives "Vessel", and 7 gives
            // "Office". Any non-vessel value yields "Office".
            ObjectiveSourceType = SourceTypeId.GetValueOrDefault(VesselSourceId) == VesselSourceId? "Vessel" : "Office";
        }


        public string ObjectiveSourceType
        {
            get { return _objectiveSourceType; }
            // Always raises notification, with no equality check and without touching the dirty
            // state.
            set
            {
                _objectiveSourceType = value;
                RaisePropertyChanged(() => ObjectiveSourceType);
            }
        }
    }
}
