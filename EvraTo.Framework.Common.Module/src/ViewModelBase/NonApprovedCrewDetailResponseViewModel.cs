/*
 * Wraps one NonApprovedCrewDetailResponse record as a bindable view model, exposing each of its
 * twelve fields as a property that reads and writes straight through to the entity. Every setter
 * follows one rule: with no entity it does nothing, otherwise it marks the wrapper dirty only when
 * object.Equals reports a change and raises change notification on every assignment. There is no
 * derived state or command logic; the two constructors differ only in whether the entity and
 * navigation context come from the caller.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own, so every property shown reads from or writes to Entity.
    /// </summary>
    public class NonApprovedCrewDetailResponseViewModel : BaseEntityWrapper<NonApprovedCrewDetailResponse>
    {
        /// <summary>
        /// The getter falls back to null when Entity is null; the setter then discards the value
        /// and raises no notification, so bindings keep showing null.
        /// </summary>
        public string SetId
        {
            get
            {
                return Entity != null ? Entity.SetId : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value, so assigning "A" and then "A" again leaves the
                    // dirty state as it was, while "A" followed by null counts as a change.
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for equal values too, so a binding refreshes even when nothing
                    // changed.
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string StsId
        {
            get
            {
                return Entity != null ? Entity.StsId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        public string MovementType
        {
            get
            {
                return Entity != null ? Entity.MovementType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementType, value))
                    {
                        Entity.MovementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementType);
                }
            }
        }

        public string PayId
        {
            get
            {
                return Entity != null ? Entity.PayId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        public string PPCId
        {
            get
            {
                return Entity != null ? Entity.PPCId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PPCId, value))
                    {
                        Entity.PPCId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPCId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default;
            }
            set
            {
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

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Named CrewForeName and CrewLastName here, unlike the FirstName and LastName pair of the
        /// mismatched-crew wrapper, so code copying between the two must map the names.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return Entity != null ? Entity.CrewForeName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// A plain string passed through as stored; nothing here maps it to a label or colour.
        /// </summary>
        public string CrewStatus
        {
            get
            {
                return Entity != null ? Entity.CrewStatus : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default;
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
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Creates its own empty entity, so the setters always have something to write to, and
        /// passes no navigation context along with true in the base's third argument, the position
        /// the other constructor fills with isNew.
        /// </summary>
        public NonApprovedCrewDetailResponseViewModel()
            : base(new NonApprovedCrewDetailResponse(), null, true)
        {
        }

        /// <summary>
        /// Hands the caller's entity, context and isNew flag straight to the base with no extra
        /// setup.
        /// </summary>
        public NonApprovedCrewDetailResponseViewModel(NonApprovedCrewDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
