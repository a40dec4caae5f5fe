/*
 * Wraps a VesselPerformanceTrialDetail entity, held in the inherited Entity, as bindable
 * properties for a trial's date, drafts, sea and air conditions, temperatures and viscosities.
 * Each getter reads straight from Entity and each setter writes back to it. A setter calls
 * AddConditionalIsDirty only when the stored value changes, then raises a change notification.
 * When Entity is null, reads return a default (DateTime.MinValue, zero or null, depending on the
 * property type) and writes are dropped without any notification. No property depends on another,
 * so they can be set in any order.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the preview wrapper, four properties here are non-nullable, so a missing Entity and a
    /// stored zero or minimum date look the same to a binding.
    /// </summary>
    public class VesselPerformanceTrialDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialDetail>
    {
        /// <summary>
        /// default(DateTime) is DateTime.MinValue, so with no Entity a binding here receives that
        /// date rather than an empty value.
        /// </summary>
        public DateTime TrialDate
        {
            get { return Entity == null ? default(DateTime) : Entity.TrialDate; }
            set
            {
                // Without an Entity the assignment is discarded and no notification is raised.
                if (Entity != null)
                {
                    // Equals boxes both DateTime values and compares their ticks, so two values
                    // that differ only in Kind count as equal and do not mark the record dirty.
                    if (!Equals(Entity.TrialDate, value))
                    {
                        Entity.TrialDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after every accepted write, including one that left the value
                    // unchanged.
                    RaisePropertyChanged(() => TrialDate);
                }
            }
        }

        public decimal ForwardDraft
        {
            // Reads 0 with no Entity, the same as a stored zero draft.
            get { return Entity == null ? 0 : Entity.ForwardDraft; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is by value, so writing 5.0 over a stored 5.00 counts as no
                    // change, and the stored value keeps its 5.00 scale.
                    if (!Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }

        public decimal MidShiftDraft
        {
            get { return Entity == null ? 0 : Entity.MidShiftDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MidShiftDraft, value))
                    {
                        Entity.MidShiftDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MidShiftDraft);
                }
            }
        }

        public decimal AfterShiftDraft
        {
            get { return Entity == null ? 0 : Entity.AfterShiftDraft; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AfterShiftDraft, value))
                    {
                        Entity.AfterShiftDraft = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AfterShiftDraft);
                }
            }
        }

        public decimal? SeaWaterTemperature
        {
            // Nullable from here on: a missing Entity reads as null, the same as a value that was
            // never entered.
            get { return Entity == null ? null : Entity.SeaWaterTemperature; }
            set
            {
                if (Entity != null)
                {
                    // Null against null is equal, so clearing an already empty field does not mark
                    // the record dirty, while 0 against null is a change.
                    if (!Equals(Entity.SeaWaterTemperature, value))
                    {
                        Entity.SeaWaterTemperature = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeaWaterTemperature);
                }
            }
        }

        public decimal? SeaWaterDepth
        {
            get { return Entity == null ? null : Entity.SeaWaterDepth; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeaWaterDepth, value))
                    {
                        Entity.SeaWaterDepth = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeaWaterDepth);
                }
            }
        }

        public decimal? SeaWaterSpecificGravity
        {
            get { return Entity == null ? null : Entity.SeaWaterSpecificGravity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeaWaterSpecificGravity, value))
                    {
                        Entity.SeaWaterSpecificGravity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeaWaterSpecificGravity);
                }
            }
        }

        /// <summary>
        /// Stored as entered; nothing in this class derives it from the drafts or specific gravity
        /// above.
        /// </summary>
        public decimal? Displacement
        {
            get { return Entity == null ? null : Entity.Displacement; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Displacement, value))
                    {
                        Entity.Displacement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Displacement);
                }
            }
        }

        public decimal? PropellerImmersion
        {
            get { return Entity == null ? null : Entity.PropellerImmersion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PropellerImmersion, value))
                    {
                        Entity.PropellerImmersion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PropellerImmersion);
                }
            }
        }

        public decimal? AirTemperature
        {
            get { return Entity == null ? null : Entity.AirTemperature; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AirTemperature, value))
                    {
                        Entity.AirTemperature = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AirTemperature);
                }
            }
        }

        public decimal? EngineRoomTemperature
        {
            get { return Entity == null ? null : Entity.EngineRoomTemperature; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EngineRoomTemperature, value))
                    {
                        Entity.EngineRoomTemperature = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EngineRoomTemperature);
                }
            }
        }

        public decimal? FOTemperature
        {
            get { return Entity == null ? null : Entity.FOTemperature; }
            set
            {
                if (Entity != null)
                {
                    // Because each setter compares before assigning, a run of identical writes
                    // marks the record dirty at most once per real change.
                    if (!Equals(Entity.FOTemperature, value))
                    {
                        Entity.FOTemperature = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FOTemperature);
                }
            }
        }

        public decimal? COTemperature
        {
            get { return Entity == null ? null : Entity.COTemperature; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.COTemperature, value))
                    {
                        Entity.COTemperature = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => COTemperature);
                }
            }
        }

        public decimal? FOViscosity
        {
            get { return Entity == null ? null : Entity.FOViscosity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FOViscosity, value))
                    {
                        Entity.FOViscosity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FOViscosity);
                }
            }
        }

        /// <summary>
        /// Like the others, this property touches only its own field on Entity. A new property
        /// needs the same get, compare, store, dirty and notify steps.
        /// </summary>
        public decimal? COViscosity
        {
            get { return Entity == null ? null : Entity.COViscosity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.COViscosity, value))
                    {
                        Entity.COViscosity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => COViscosity);
                }
            }
        }
    }
}
