/*
 * Presents an EformHistoryRequest as editable properties backed by the base class's Entity. The
 * wrapped type comes from the shared data-service contracts imported above. Text getters return
 * null and flag getters return false when no entity is attached. Setters store the value, call
 * AddConditionalIsDirty only on a real change, and then raise a change notification for the
 * property.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each property passes straight through to one member of Entity; the wrapper keeps no state
    /// and applies no rules between the filter flags.
    /// </summary>
    public class EformHistoryRequestViewModel : BaseEntityWrapper<EformHistoryRequest>
    {
        /// <summary>
        /// Null when no entity is attached, as for TemplateId and TemplateDescription below.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                // Values set before an entity is attached are dropped with no notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string TemplateId
        {
            get
            {
                return Entity?.TemplateId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        /// <summary>
        /// TemplateDescription is stored separately from TemplateId; changing the identifier does
        /// not update the description.
        /// </summary>
        public string TemplateDescription
        {
            get
            {
                return Entity?.TemplateDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        public bool LatestRecordsOnly
        {
            get
            {
                // A missing entity reads as false, indistinguishable here from an entity with the
                // option off.
                return Entity?.LatestRecordsOnly ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so only a real flip between true and false
                    // marks dirty.
                    if (!object.Equals(Entity.LatestRecordsOnly, value))
                    {
                        Entity.LatestRecordsOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatestRecordsOnly);
                }
            }
        }

        /// <summary>
        /// ShowDue, ShowOverDue and ShowNeverDone are independent flags; setting one never clears
        /// or sets another.
        /// </summary>
        public bool ShowDue
        {
            get
            {
                return Entity?.ShowDue ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowDue, value))
                    {
                        Entity.ShowDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowDue);
                }
            }
        }

        /// <summary>
        /// Like the other setters, this one raises its notification even when the flag is
        /// unchanged.
        /// </summary>
        public bool ShowOverDue
        {
            get
            {
                return Entity?.ShowOverDue ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowOverDue, value))
                    {
                        Entity.ShowOverDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowOverDue);
                }
            }
        }

        /// <summary>
        /// All three show flags can be true or false together; the wrapper does not forbid any
        /// combination.
        /// </summary>
        public bool ShowNeverDone
        {
            get
            {
                return Entity?.ShowNeverDone ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShowNeverDone, value))
                    {
                        Entity.ShowNeverDone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowNeverDone);
                }
            }
        }
    }
}
