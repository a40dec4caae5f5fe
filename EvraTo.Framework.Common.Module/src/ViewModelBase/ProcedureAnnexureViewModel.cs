/*
 * Presents one ProcedureAnnexure entry as a bindable object, forwarding each property to the
 * wrapped Entity. Setters share one order. They skip entirely when Entity is null and compare old
 * and new with Equals. On a difference they store the value and call AddConditionalIsDirty. They
 * then call RaisePropertyChanged whether or not the value changed. GroupHeaderName and IsEditable
 * are read from and written to the entity like the record's data fields. The two constructors
 * differ only in whether an isNew flag is handed to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ProcedureAnnexureViewModel : BaseEntityWrapper<ProcedureAnnexure>
    {
        string _groupHeaderName;
        bool _isEditable;
        public string EpaId
        {
            get
            {
                // This is null when no entity is wrapped, so a binding sees an empty field rather
                // than an error.
                return Entity != null ? Entity.EpaId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpaId, value))
                    {
                        Entity.EpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpaId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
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
        public string ProcedureName
        {
            get
            {
                return Entity != null ? Entity.ProcedureName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcedureName, value))
                    {
                        Entity.ProcedureName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcedureName);
                }
            }
        }
        public string ProcedureTitleId
        {
            get
            {
                return Entity != null ? Entity.ProcedureTitleId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcedureTitleId, value))
                    {
                        Entity.ProcedureTitleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcedureTitleId);
                }
            }
        }
        /// <summary>
        /// ProcedureTitleId and ProceureTitle are separate entity fields, and setting one does not
        /// update the other. A new id leaves the old title text in place until the title is set as
        /// well.
        /// </summary>
        public string ProceureTitle
        {
            get
            {
                return Entity != null ? Entity.ProceureTitle : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProceureTitle, value))
                    {
                        Entity.ProceureTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProceureTitle);
                }
            }
        }
        public string ProcedureValue
        {
            get
            {
                return Entity != null ? Entity.ProcedureValue : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcedureValue, value))
                    {
                        Entity.ProcedureValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcedureValue);
                }
            }
        }
        /// <summary>
        /// Setting IsDeleted only changes this flag on the entity. The entry itself stays wrapped
        /// and keeps answering every property.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string GroupHeaderName
        {
            // This returns null without an entity, matching the other string getters.
            get { return Entity == null ? default(string) : Entity.GroupHeaderName; }
            set
            {
                if (Entity != null)
                {
                    // Setting a header to the same string, such as "Fuel" over "Fuel", writes
                    // nothing and skips AddConditionalIsDirty, yet the notification below still
                    // fires.
                    if (!Equals(Entity.GroupHeaderName, value))
                    {
                        Entity.GroupHeaderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupHeaderName);
                }
            }
        }

        public bool IsEditable
        {
            get { return Entity == null ? default(bool) : Entity.IsEditable; }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed and matched by value, so false over a stored false is no
                    // change.
                    if (!Equals(Entity.IsEditable, value))
                    {
                        Entity.IsEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEditable);
                }
            }
        }

        public ProcedureAnnexureViewModel(ProcedureAnnexure entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Passes isNew straight through, whereas the two-argument form calls a base constructor
        /// that takes no such flag.
        /// </summary>
        public ProcedureAnnexureViewModel(ProcedureAnnexure entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
