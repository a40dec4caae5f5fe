/*
 * Wraps a crew checklist summary record, supplied by the caller, so a view can bind to it. Almost
 * every property passes straight through to the entity. The getter returns the type's default when
 * no entity is present, and the setter ignores writes without one. A setter marks the wrapper
 * dirty only on a real change and raises a change notification either way. Two read-only display
 * strings, CrewFullName and LOCWithUnit, are rebuilt from other properties on each read. Only the
 * first-name and last-name setters tell bindings that one of them, CrewFullName, has changed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wrapper receives its entity from the caller, whereas the CMS summary wrapper creates
    /// its own.
    /// </summary>
    public class CrewChecklistSummaryDetailViewModel : BaseEntityWrapper<Contracts.Custom.Crew.CrewChecklistSummaryDetail>
    {
        /// <summary>
        /// Formats as last name, comma, space, first name, with nulls treated as empty. Last "X"
        /// and first "Y" give "X, Y", a null first name gives "X, ", and both null give ", ". It is
        /// rebuilt on every read, so it always matches the current names.
        /// </summary>
        public string CrewFullName => $"{(CrewLastName ?? string.Empty)}, {(CrewFirstName ?? string.Empty)}";
        /// <summary>
        /// A null LOC shows as 0 and a null unit as empty. LOC 6 with unit "M" gives "6 M", and
        /// both null give "0 " with a trailing space. The LOC and LocUnit setters raise no
        /// notification for this property.
        /// </summary>
        public string LOCWithUnit => $"{(LOC ?? 0).ToString()} {(LocUnit ?? string.Empty)}";

        public string HeaderStatusId
        {
            // Returns null without an entity; the setter below drops the write in that case.
            get => Entity is not null ? Entity.HeaderStatusId : default;
            set
            {
                if (Entity is not null)
                {
                    // Compared by value, so reassigning an equal string does not mark the wrapper
                    // dirty, though the notification after it still fires.
                    if (!object.Equals(Entity.HeaderStatusId, value))
                    {
                        Entity.HeaderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern. Nothing else in this class reads SetId, so changing it
        /// notifies only its own bindings.
        /// </summary>
        public string SetId
        {
            get => Entity is not null ? Entity.SetId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string CrewId
        {
            get => Entity is not null ? Entity.CrewId : default;
            set
            {
                if (Entity is not null)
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
            get => Entity is not null ? Entity.CrewFirstName : default;
            set
            {
                if (Entity is not null)
                {
                    // OnCrewFirstNameChanged runs only inside this branch. CrewFullName is
                    // therefore announced only on a real change, while CrewFirstName itself is
                    // announced on every assignment.
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so a binding that re-reads
                        // CrewFullName sees the new first name.
                        OnCrewFirstNameChanged();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity is not null ? Entity.CrewLastName : default;
            set
            {
                if (Entity is not null)
                {
                    // Mirrors the first-name setter: the composite name is announced only when the
                    // stored last name actually differs.
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        // The entity already holds the new last name at this point, which
                        // CrewFullName needs when it is re-read.
                        OnCrewLastNameChanged();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// VesId and VesselName are independent pass-throughs; setting one neither changes nor
        /// announces the other.
        /// </summary>
        public string VesId
        {
            get => Entity is not null ? Entity.VesId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VesselName
        {
            get => Entity is not null ? Entity.VesselName : default;
            set
            {
                if (Entity is not null)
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

        public string RankId
        {
            get => Entity is not null ? Entity.RankId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity is not null ? Entity.RankShortCode : default;
            set
            {
                if (Entity is not null)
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
        /// RankId, RankShortCode and RankDescription are stored separately, and nothing here keeps
        /// them consistent with one another.
        /// </summary>
        public string RankDescription
        {
            get => Entity is not null ? Entity.RankDescription : default;
            set
            {
                if (Entity is not null)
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

        public DateTime? PlanToJoin
        {
            // Nullable date: with no entity the getter returns null, the same as an entity with no
            // date set, so a binding cannot tell the two apart.
            get => Entity is not null ? Entity.PlanToJoin : default;
            set
            {
                if (Entity is not null)
                {
                    // object.Equals treats two nulls as equal and compares set dates by value, so
                    // clearing an already empty date leaves the dirty state unchanged.
                    if (!object.Equals(Entity.PlanToJoin, value))
                    {
                        Entity.PlanToJoin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanToJoin);
                }
            }
        }

        public DateTime? DueRelief
        {
            get => Entity is not null ? Entity.DueRelief : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.DueRelief, value))
                    {
                        Entity.DueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueRelief);
                }
            }
        }

        public string CsaId
        {
            get => Entity is not null ? Entity.CsaId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.CsaId, value))
                    {
                        Entity.CsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CsaId);
                }
            }
        }

        public int? LOC
        {
            // Returns null without an entity, and LOCWithUnit shows that null as 0.
            get => Entity is not null ? Entity.LOC : default;
            set
            {
                if (Entity is not null)
                {
                    // A change here updates the entity and LOC's own notification, but LOCWithUnit
                    // gets no notification.
                    if (!object.Equals(Entity.LOC, value))
                    {
                        Entity.LOC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LOC);
                }
            }
        }

        public string LocUnit
        {
            // Second half of LOCWithUnit. Like LOC, its setter does not announce that composite.
            get => Entity is not null ? Entity.LocUnit : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.LocUnit, value))
                    {
                        Entity.LocUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocUnit);
                }
            }
        }

        public string StsId
        {
            get => Entity is not null ? Entity.StsId : default;
            set
            {
                if (Entity is not null)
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

        public int? SasId
        {
            // Unlike the other Id properties, which are strings, this is a nullable int, so an
            // unset value and a missing entity both read as null.
            get => Entity is not null ? Entity.SasId : default;
            set
            {
                if (Entity is not null)
                {
                    // The boxed values are compared by value and null never equals 0, so switching
                    // between null and 0 marks the wrapper dirty.
                    if (!object.Equals(Entity.SasId, value))
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        public string ExtId
        {
            get => Entity is not null ? Entity.ExtId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.ExtId, value))
                    {
                        Entity.ExtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExtId);
                }
            }
        }

        public DateTime? EstReadiness
        {
            // Same nullable-date rules as PlanToJoin: null and equal dates do not mark the wrapper
            // dirty.
            get => Entity is not null ? Entity.EstReadiness : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.EstReadiness, value))
                    {
                        Entity.EstReadiness = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstReadiness);
                }
            }
        }
        /// <summary>
        /// The planning cell's id and description are separate properties; setting one does not
        /// change or announce the other.
        /// </summary>
        public string PlanningCellId
        {
            get => Entity is not null ? Entity.PlanningCellId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }

        public string PlanningCellDesc
        {
            get => Entity is not null ? Entity.PlanningCellDesc : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.PlanningCellDesc, value))
                    {
                        Entity.PlanningCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDesc);
                }
            }
        }

        /// <summary>
        /// Stored as given; this class does no lookup or check against PlanningCellId.
        /// </summary>
        public string PlanningManagerUsrName
        {
            get => Entity is not null ? Entity.PlanningManagerUsrName : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.PlanningManagerUsrName, value))
                    {
                        Entity.PlanningManagerUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningManagerUsrName);
                }
            }
        }

        /// <summary>
        /// Same split as the planning cell: id, description and manager name are each set and
        /// announced independently.
        /// </summary>
        public string MobilisationCellId
        {
            get => Entity is not null ? Entity.MobilisationCellId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MobilisationCellId, value))
                    {
                        Entity.MobilisationCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellId);
                }
            }
        }

        public string MobilisationCellDesc
        {
            get => Entity is not null ? Entity.MobilisationCellDesc : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MobilisationCellDesc, value))
                    {
                        Entity.MobilisationCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellDesc);
                }
            }
        }

        public string MobilisationManagerUsrName
        {
            get => Entity is not null ? Entity.MobilisationManagerUsrName : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MobilisationManagerUsrName, value))
                    {
                        Entity.MobilisationManagerUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationManagerUsrName);
                }
            }
        }

        public string MobilisedByUsrName
        {
            // Independent of MobilisationAcceptedByUsrName and AcceptedOn; nothing here requires
            // them to be set together.
            get => Entity is not null ? Entity.MobilisedByUsrName : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MobilisedByUsrName, value))
                    {
                        Entity.MobilisedByUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisedByUsrName);
                }
            }
        }

        public string MobilisationAcceptedByUsrName
        {
            get => Entity is not null ? Entity.MobilisationAcceptedByUsrName : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MobilisationAcceptedByUsrName, value))
                    {
                        Entity.MobilisationAcceptedByUsrName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationAcceptedByUsrName);
                }
            }
        }

        public DateTime? AcceptedOn
        {
            // Nullable like the other dates, so clearing it when already null is a no-op for dirty
            // tracking.
            get => Entity is not null ? Entity.AcceptedOn : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.AcceptedOn, value))
                    {
                        Entity.AcceptedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AcceptedOn);
                }
            }
        }

        public string ApprovedBy
        {
            // ApprovedBy and ApprovedOn are set separately, so a caller that records an approval
            // must assign both.
            get => Entity is not null ? Entity.ApprovedBy : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        public DateTime? ApprovedOn
        {
            get => Entity is not null ? Entity.ApprovedOn : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.ApprovedOn, value))
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public string PCN
        {
            // A plain pass-through string with the same rules as the other ids.
            get => Entity is not null ? Entity.PCN : default;
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        /// <summary>
        /// Both name handlers only re-announce CrewFullName; the string itself is rebuilt on the
        /// next read.
        /// </summary>
        private void OnCrewFirstNameChanged()
        {
            RaisePropertyChanged(() => CrewFullName);
        }

        private void OnCrewLastNameChanged()
        {
            RaisePropertyChanged(() => CrewFullName);
        }

        /// <summary>
        /// Wraps the entity passed in rather than a new one. The third base argument is false here,
        /// and isStartMarkingDirty is forwarded unchanged. No derived state is computed, because
        /// CrewFullName and LOCWithUnit are evaluated on each read.
        /// </summary>
        public CrewChecklistSummaryDetailViewModel(Contracts.Custom.Crew.CrewChecklistSummaryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
