/*
 * Exposes each field of a CrewPersonalEducationDetails record as a bindable property by forwarding
 * reads and writes to the wrapped Entity that BaseEntityWrapper holds. Every property follows one
 * pattern. The getter returns the field, or the type's default when no entity is attached. The
 * setter writes through only when an entity exists, marks the wrapper dirty only on an actual
 * change, and then raises a change notification. The class keeps no state of its own, and all
 * values live on Entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.CrewDataContracts;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource;
using System.Windows;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one CrewPersonalEducationDetails entity. A new field should repeat the same get/set
    /// pattern so that dirty tracking and change notification stay consistent with the other
    /// properties.
    /// </summary>
    public class CrewPersonalEducationDetailsViewModel : BaseEntityWrapper<CrewPersonalEducationDetails>
    {
        public bool CedCancelled
        {
            get
            {
                // With no entity attached this yields false, because default here is the bool
                // default.
                return Entity?.CedCancelled ?? default;
            }
            set
            {
                // Assignments made before an entity is attached are dropped silently and raise no
                // notification.
                if(Entity != null)
                {
                    // This Equals is the static object.Equals, so two nulls compare equal and a
                    // null against a value compares unequal without throwing.
                    if(!(Equals(Entity.CedCancelled, value)))
                    {
                        Entity.CedCancelled = value;
                        // Only a real change reaches the dirty marker; assigning the current value
                        // again leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // Raised inside the entity check but outside the change check, so bindings are
                    // notified even when the value did not change.
                    RaisePropertyChanged(() => CedCancelled);
                }
            }
        }


        public string CedCity
        {
            get
            {
                // For string fields default is null, so the coalesce returns null both when the
                // entity is missing and when the field itself is null.
                return Entity?.CedCity ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedCity, value)))
                    {
                        Entity.CedCity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedCity);
                }
            }
        }


        public DateTime? CedGraduationDate
        {
            get
            {
                // Nullable dates need no coalesce, because a missing entity and an unset date both
                // read as null.
                return Entity?.CedGraduationDate;
            }
            set
            {
                if(Entity != null)
                {
                    // Equal dates, or both sides null, skip the dirty marker but still fall
                    // through to the notification below.
                    if(!(Equals(Entity.CedGraduationDate, value)))
                    {
                        Entity.CedGraduationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedGraduationDate);
                }
            }
        }


        public string CedGraduationScore
        {
            get
            {
                return Entity?.CedGraduationScore ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedGraduationScore, value)))
                    {
                        Entity.CedGraduationScore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedGraduationScore);
                }
            }
        }


        public string CedId
        {
            get
            {
                return Entity?.CedId ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedId, value)))
                    {
                        Entity.CedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedId);
                }
            }
        }


        public string CedLevel
        {
            get
            {
                return Entity?.CedLevel ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedLevel, value)))
                    {
                        Entity.CedLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedLevel);
                }
            }
        }


        public string CedName
        {
            get
            {
                return Entity?.CedName ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedName, value)))
                    {
                        Entity.CedName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedName);
                }
            }
        }


        public string CedPartnerInstituteId
        {
            get
            {
                return Entity?.CedPartnerInstituteId ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedPartnerInstituteId, value)))
                    {
                        Entity.CedPartnerInstituteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedPartnerInstituteId);
                }
            }
        }


        public string CedSpecialty
        {
            get
            {
                return Entity?.CedSpecialty ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedSpecialty, value)))
                    {
                        Entity.CedSpecialty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedSpecialty);
                }
            }
        }


        /// <summary>
        /// Set independently of CedGraduationDate; this property enforces no ordering between the
        /// two dates.
        /// </summary>
        public DateTime? CedStartDate
        {
            get
            {
                return Entity?.CedStartDate;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CedStartDate, value)))
                    {
                        Entity.CedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CedStartDate);
                }
            }
        }


        /// <summary>
        /// A plain string passed straight to the entity; no lookup or validation is applied to it
        /// here.
        /// </summary>
        public string CntId
        {
            get
            {
                return Entity?.CntId ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CntId, value)))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }


        /// <summary>
        /// Like the other properties, assigning it changes only the entity and the dirty state and
        /// has no side effects on other properties.
        /// </summary>
        public string CrwId
        {
            get
            {
                return Entity?.CrwId ?? default;
            }
            set
            {
                if(Entity != null)
                {
                    if(!(Equals(Entity.CrwId, value)))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }


    }
}
