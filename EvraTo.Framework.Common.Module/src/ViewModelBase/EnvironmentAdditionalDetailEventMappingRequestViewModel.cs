/*
 * Wraps an EnvironmentAdditionalDetailEventMappingRequest for data binding. Its identifier and
 * name strings and two flags are exposed as properties backed directly by the entity. A setter
 * does nothing when no entity is attached. Otherwise it stores the value and calls
 * AddConditionalIsDirty only if the value differs, and then always raises a change notification.
 * The class declares no constructor of its own, so instances are built through the parameterless
 * default one.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EnvironmentAdditionalDetailEventMappingRequestViewModel : BaseEntityWrapper<EnvironmentAdditionalDetailEventMappingRequest>
    {

        public string SourceId
        {
            // Returns null both when no entity is attached and when SourceId itself is null.
            get { return Entity?.SourceId; }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value, so reassigning an equal string skips the write and
                    // the dirty call but still raises the notification.
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string SourceType
        {
            get { return Entity?.SourceType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceType, value))
                    {
                        Entity.SourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceType);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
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

        public string EntId
        {
            get { return Entity?.EntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntId);
                }
            }
        }

        public string AttributeName
        {
            get { return Entity?.AttributeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        public string EalIdAnswerType
        {
            get { return Entity?.EalIdAnswerType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EalIdAnswerType, value))
                    {
                        Entity.EalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdAnswerType);
                }
            }
        }

        /// <summary>
        /// The getter returns null when no entity is attached, which looks the same as an entity
        /// whose RequiredActiveOnly is unset.
        /// </summary>
        public bool? RequiredActiveOnly
        {
            get { return Entity?.RequiredActiveOnly; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on bool? treats two nulls as equal and treats null and false
                    // as different, so clearing a stored false to null is written and marks the
                    // change.
                    if (!Equals(Entity.RequiredActiveOnly, value))
                    {
                        Entity.RequiredActiveOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredActiveOnly);
                }
            }
        }

        public bool RequiredMappedEvent
        {
            // Unlike the nullable flag above, a missing entity reads as false here rather than
            // null.
            get { return Entity != null && Entity.RequiredMappedEvent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredMappedEvent, value))
                    {
                        Entity.RequiredMappedEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredMappedEvent);
                }
            }
        }
    }
}
