/*
 * Presents one dry-dock detail record as bindable properties that read from, and write through to,
 * the Entity held by BaseEntityWrapper. Each setter compares the old and new values, stores the
 * new one and calls AddConditionalIsDirty only when they differ, then raises a property-changed
 * notice. The constructors either take an existing DrydockDetailResponse or build a new one, and
 * pass it with the navigation context to the base class. The class keeps no fields of its own, so
 * every value lives in Entity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one dry-dock detail row for display and editing; every field reads from and writes to
    /// Entity.
    /// </summary>
    public class DrydockDetailResponseViewModel : BaseEntityWrapper<DrydockDetailResponse>
    {

        public string VesselId
        {
            // With no Entity the getter returns null instead of throwing, so bindings made before
            // an Entity is attached show an empty value.
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                // Setting a value before an Entity is attached is silently lost, so the Entity
                // must be in place first.
                if (Entity != null)
                {
                    // Comparing before writing keeps an unchanged assignment from marking the row
                    // dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // This runs only on the changed path. For example, assigning "V1" over
                        // "V1" leaves the dirty state as it was, while "V1" over null stores the
                        // value and calls this.
                        AddConditionalIsDirty();
                    }
                    // The notice is raised whether or not the value changed, as long as an Entity
                    // exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        /// <summary>
        /// The static Equals treats two nulls as equal, so assigning null over null neither writes
        /// nor marks the row dirty.
        /// </summary>
        public string VdiId
        {
            get => Entity == null ? null : Entity.VdiId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdiId);
                }
            }
        }


        /// <summary>
        /// CntId and CountryName are separate fields, and each setter touches only its own field.
        /// Nothing here keeps the id and the name in step.
        /// </summary>
        public string CntId
        {
            get => Entity == null ? null : Entity.CntId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }


        public string CountryName
        {
            get => Entity == null ? null : Entity.CountryName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }


        /// <summary>
        /// PortId and PortName are set independently, like the country pair, so changing one leaves
        /// the other as it was.
        /// </summary>
        public string PortId
        {
            get => Entity == null ? null : Entity.PortId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }


        public string PortName
        {
            get => Entity == null ? null : Entity.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }


        /// <summary>
        /// YardId and Yard are likewise independent; each setter writes only its own field.
        /// </summary>
        public string YardId
        {
            get => Entity == null ? null : Entity.YardId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.YardId, value))
                    {
                        Entity.YardId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => YardId);
                }
            }
        }


        public string Yard
        {
            get => Entity == null ? null : Entity.Yard;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Yard, value))
                    {
                        Entity.Yard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Yard);
                }
            }
        }


        /// <summary>
        /// Nullable dates are boxed before Equals, and a null value boxes to null. Clearing a date
        /// that is already null does nothing, while null to a date compares null with a boxed
        /// DateTime, gets false, and marks the row dirty.
        /// </summary>
        public DateTime? EstimatedStartDate
        {
            get => Entity == null ? null : Entity.EstimatedStartDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so the same instant
                    // re-assigned with a different Kind counts as unchanged.
                    if (!Equals(Entity.EstimatedStartDate, value))
                    {
                        Entity.EstimatedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedStartDate);
                }
            }
        }


        /// <summary>
        /// Nothing checks that EstimatedEndDate falls after EstimatedStartDate, so the dates are
        /// stored in whatever order they are given.
        /// </summary>
        public DateTime? EstimatedEndDate
        {
            get => Entity == null ? null : Entity.EstimatedEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }


        public DateTime? ActualStartDate
        {
            get => Entity == null ? null : Entity.ActualStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualStartDate, value))
                    {
                        Entity.ActualStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualStartDate);
                }
            }
        }


        /// <summary>
        /// The actual dates are not checked against each other or against the estimates either.
        /// </summary>
        public DateTime? ActualEndDate
        {
            get => Entity == null ? null : Entity.ActualEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualEndDate, value))
                    {
                        Entity.ActualEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualEndDate);
                }
            }
        }


        /// <summary>
        /// Equals treats an empty string and null as different, so replacing null with "" stores
        /// the value and marks the row dirty.
        /// </summary>
        public string Remarks
        {
            get => Entity == null ? null : Entity.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }


        public bool IsDeleted
        {
            // Reads false when there is no Entity, so a missing record never looks deleted.
            get => Entity == null ? false : Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for Equals, which still compares by value.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }


        public bool? IsActive
        {
            // Nullable, so with no Entity it reads null rather than false.
            get => Entity == null ? null : Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        // Null, true and false are three distinct values, so changing null to
                        // false counts as a change and marks the row dirty.
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public DrydockDetailResponseViewModel(DrydockDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the given entity with false as the third base argument, where the new-entity
        /// overload passes true; the fifth argument is true in both.
        /// </summary>
        public DrydockDetailResponseViewModel(DrydockDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true, like the
        /// entity-taking overload does.
        /// </summary>
        public DrydockDetailResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh DrydockDetailResponse for the wrapper and passes true as the third base
        /// argument, which is the only difference from the supplied-entity path.
        /// </summary>
        public DrydockDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DrydockDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
