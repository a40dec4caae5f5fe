/*
 * Exposes the string fields of one AuxiliaryDetail record as bindable properties and builds "id -
 * name" display texts from pairs of them. Each editable property reads and writes the Entity held
 * by BaseEntityWrapper. A write that changes the stored value calls AddConditionalIsDirty, and the
 * property then notifies for its own name only. The derived display properties read the editable
 * ones through their getters, so they share the null-Entity handling. A bound display text shows
 * new values only when a binding reads it again.
 */
#region Usings

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Linq.Expressions;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an AuxiliaryDetail entity for binding. Every property depends on Entity: while it is
    /// null, getters return null and setters do nothing at all, so the value is not stored, not
    /// marked dirty and raises no notification.
    /// </summary>
    public class AuxiliaryDetailViewModel : BaseEntityWrapper<AuxiliaryDetail>
    {
        /// <summary>
        /// Wraps a newly created AuxiliaryDetail, so Entity is non-null from the start and every
        /// setter stores its value. The third base argument is true here and false in the
        /// entity-taking constructors, while the last argument is true in all four.
        /// </summary>
        public AuxiliaryDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new AuxiliaryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes isStartMarkingDirty as true, so calling this with a context alone behaves exactly
        /// like the two-argument form with true.
        /// </summary>
        public AuxiliaryDetailViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps the entity supplied by the caller instead of a new one, and passes false as the
        /// third base argument where the entity-less pair passes true; isStartMarkingDirty is
        /// forwarded unchanged.
        /// </summary>
        public AuxiliaryDetailViewModel(AuxiliaryDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true, matching the entity-less shorthand constructor
        /// above.
        /// </summary>
        public AuxiliaryDetailViewModel(AuxiliaryDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties

        /// <summary>
        /// Leading part of ClaimsAuxShortCodeDescription, which reads it through this getter and so
        /// also gets null when Entity is null.
        /// </summary>
        public string ClaimsId
        {
            get
            {
                // The same null test guards every read in the class: a missing Entity and a stored
                // null both come back as null, so a caller cannot tell the two cases apart from
                // the returned value.
                return Entity != null ? Entity.ClaimsId : null;
            }
            // This setter pattern is shared by every editable property below. The value is
            // compared with object.Equals, which for strings is an ordinal, case-sensitive match.
            // AddConditionalIsDirty runs only when the value actually changes, so re-assigning
            // "ABC" over "ABC" leaves the dirty state alone. PropertyChanged is raised whenever
            // Entity exists, even if nothing changed.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimsId, value))
                    {
                        // The value is written before AddConditionalIsDirty is called, so the
                        // entity already holds the new text when that call runs; assigning null
                        // over "C01" counts as a change and is stored.
                        Entity.ClaimsId = value;
                        // AddConditionalIsDirty takes no argument, so it is not told which
                        // property changed; every setter makes the identical call.
                        AddConditionalIsDirty();
                    }
                    // Only ClaimsId is notified here. ClaimsAuxShortCodeDescription reads this
                    // value but gets no notification from this setter.
                    RaisePropertyChanged(() => this.ClaimsId);
                }
            }
        }

        /// <summary>
        /// Moving this between null and "" calls AddConditionalIsDirty, since Equals treats them as
        /// different, yet ClaimsAuxShortCodeDescription stays the bare ClaimsId in both cases.
        /// </summary>
        public string ClaimsDescription
        {
            get
            {
                return Entity != null ? Entity.ClaimsDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimsDescription, value))
                    {
                        Entity.ClaimsDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Only ClaimsDescription is notified. Bindings on
                    // ClaimsAuxShortCodeDescription are not refreshed by this setter.
                    RaisePropertyChanged(() => this.ClaimsDescription);
                }
            }
        }

        /// <summary>
        /// Stored and dirty-tracked like the other fields, but no display text reads it, so editing
        /// it leaves ClaimsAuxShortCodeDescription as it was.
        /// </summary>
        public string ClaimsShortCode
        {
            get
            {
                return Entity != null ? Entity.ClaimsShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClaimsShortCode, value))
                    {
                        Entity.ClaimsShortCode = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property in code rather than as a string literal, so
                    // renaming the property either updates this reference or fails to compile.
                    RaisePropertyChanged(() => this.ClaimsShortCode);
                }
            }
        }

        /// <summary>
        /// Feeds RankAuxShortCodeDescription, whose name drops the Crew prefix; search for that
        /// name when tracing which bindings show this value.
        /// </summary>
        public string CrewRankId
        {
            get
            {
                return Entity != null ? Entity.CrewRankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankId, value))
                    {
                        Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRankId);
                }
            }
        }

        /// <summary>
        /// Whitespace-only text counts as non-empty for RankAuxShortCodeDescription, so "  " here
        /// still produces the two-part form instead of the bare CrewRankId.
        /// </summary>
        public string CrewRankDescription
        {
            get
            {
                return Entity != null ? Entity.CrewRankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankDescription, value))
                    {
                        Entity.CrewRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRankDescription);
                }
            }
        }

        /// <summary>
        /// Leading part of General1AuxShortCodeDescription; while General1Description is null or
        /// "", that text is exactly this value, including null.
        /// </summary>
        public string General1Id
        {
            get
            {
                return Entity != null ? Entity.General1Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.General1Id, value))
                    {
                        Entity.General1Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.General1Id);
                }
            }
        }

        /// <summary>
        /// Only this field decides whether General1AuxShortCodeDescription adds its second part;
        /// the id being null does not switch it back to the one-part form.
        /// </summary>
        public string General1Description
        {
            get
            {
                return Entity != null ? Entity.General1Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.General1Description, value))
                    {
                        Entity.General1Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.General1Description);
                }
            }
        }

        /// <summary>
        /// General3Id and General3Description form their own pair; General3AuxShortCodeDescription
        /// reads only these two and never the General1 fields.
        /// </summary>
        public string General3Id
        {
            get
            {
                return Entity != null ? Entity.General3Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.General3Id, value))
                    {
                        Entity.General3Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.General3Id);
                }
            }
        }

        /// <summary>
        /// A description with no id still shows: a null General3Id with "Port fees" gives " - Port
        /// fees", because concatenating null yields an empty string.
        /// </summary>
        public string General3Description
        {
            get
            {
                return Entity != null ? Entity.General3Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.General3Description, value))
                    {
                        Entity.General3Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.General3Description);
                }
            }
        }

        /// <summary>
        /// Leading part of NationalityAuxShortCodeDescription; that text is rebuilt from the
        /// current value on every read, so nothing cached needs updating when this changes.
        /// </summary>
        public string NationalityId
        {
            get
            {
                return Entity != null ? Entity.NationalityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityId);
                }
            }
        }

        /// <summary>
        /// Clearing this back to null or "" makes NationalityAuxShortCodeDescription return the
        /// bare NationalityId again, with no separator.
        /// </summary>
        public string NationalityDescription
        {
            get
            {
                return Entity != null ? Entity.NationalityDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityDescription);
                }
            }
        }

        /// <summary>
        /// An id of "" with no description gives "" in SeasonalAuxShortCodeDescription, not null,
        /// because the bare id is returned exactly as stored.
        /// </summary>
        public string SeasonalId
        {
            get
            {
                return Entity != null ? Entity.SeasonalId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeasonalId, value))
                    {
                        Entity.SeasonalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeasonalId);
                }
            }
        }

        /// <summary>
        /// Decides the form of SeasonalAuxShortCodeDescription; the separator added there is always
        /// a space, a hyphen and a space, whatever this text contains.
        /// </summary>
        public string SeasonalDescription
        {
            get
            {
                return Entity != null ? Entity.SeasonalDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeasonalDescription, value))
                    {
                        Entity.SeasonalDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeasonalDescription);
                }
            }
        }

        /// <summary>
        /// With VesselManagementId "V10" and VesselName "Aurora", VesselAuxShortCodeDescription
        /// reads "V10 - Aurora"; with VesselName empty it reads "V10".
        /// </summary>
        public string VesselManagementId
        {
            get
            {
                return Entity != null ? Entity.VesselManagementId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }

        /// <summary>
        /// VesselName is the description half of VesselAuxShortCodeDescription, not of
        /// EntityVesselAuxShortCodeDescription.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// With EntityVesselId "EV3" and EntityVesselName "Aurora",
        /// EntityVesselAuxShortCodeDescription reads "EV3 - Aurora".
        /// </summary>
        public string EntityVesselId
        {
            get
            {
                return Entity != null ? Entity.EntityVesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityVesselId, value))
                    {
                        Entity.EntityVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityVesselId);
                }
            }
        }

        /// <summary>
        /// EntityVesselName is the description half of EntityVesselAuxShortCodeDescription.
        /// </summary>
        public string EntityVesselName
        {
            get
            {
                return Entity != null ? Entity.EntityVesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityVesselName, value))
                    {
                        Entity.EntityVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityVesselName);
                }
            }
        }

        /// <summary>
        /// No display text reads this field, so a change shows up only through this getter; the
        /// setter still calls AddConditionalIsDirty when the value really differs.
        /// </summary>
        public string EntityVesselShortCode
        {
            get
            {
                return Entity != null ? Entity.EntityVesselShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityVesselShortCode, value))
                    {
                        Entity.EntityVesselShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntityVesselShortCode);
                }
            }
        }

        /// <summary>
        /// First of the Id, Name and ShortCode triples that repeat for Employee, Project, Group,
        /// Expense and Aux7 to Aux9; each triple is independent of the others.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return Entity != null ? Entity.DepartmentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        /// <summary>
        /// For these later triples the Name field, not a Description field, decides whether the
        /// display text has one part or two.
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return Entity != null ? Entity.DepartmentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        /// <summary>
        /// Each setter compares and writes only its own field, so changing DepartmentShortCode
        /// never touches DepartmentId or DepartmentName.
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// An id of "" with a non-empty EmployeeName gives " - " plus the name in
        /// EmployeeAuxShortCodeDescription, the same result as a null id.
        /// </summary>
        public string EmployeeId
        {
            get
            {
                return Entity != null ? Entity.EmployeeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmployeeId, value))
                    {
                        Entity.EmployeeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployeeId);
                }
            }
        }

        /// <summary>
        /// Whitespace-only names count as text: EmployeeId "E7" with "  " gives "E7 - " followed by
        /// those two spaces, not the bare "E7".
        /// </summary>
        public string EmployeeName
        {
            get
            {
                return Entity != null ? Entity.EmployeeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmployeeName, value))
                    {
                        Entity.EmployeeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployeeName);
                }
            }
        }

        /// <summary>
        /// Kept only on the entity here; EmployeeAuxShortCodeDescription builds from EmployeeId and
        /// EmployeeName alone.
        /// </summary>
        public string EmployeeShortCode
        {
            get
            {
                return Entity != null ? Entity.EmployeeShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EmployeeShortCode, value))
                    {
                        Entity.EmployeeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployeeShortCode);
                }
            }
        }


        /// <summary>
        /// Leading part of ProjectAuxShortCodeDescription; when both ProjectId and ProjectName are
        /// null, that text is null.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return Entity != null ? Entity.ProjectId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }

        /// <summary>
        /// ProjectName alone chooses between the one-part and two-part forms of
        /// ProjectAuxShortCodeDescription.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return Entity != null ? Entity.ProjectName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectName, value))
                    {
                        Entity.ProjectName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectName);
                }
            }
        }

        public string ProjectShortCode
        {
            get
            {
                return Entity != null ? Entity.ProjectShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectShortCode, value))
                    {
                        Entity.ProjectShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProjectShortCode);
                }
            }
        }

        /// <summary>
        /// GroupId leads GroupAuxShortCodeDescription; when both GroupId and GroupName are null the
        /// display text is null, not an empty string.
        /// </summary>
        public string GroupId
        {
            get
            {
                return Entity != null ? Entity.GroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupId, value))
                    {
                        Entity.GroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupId);
                }
            }
        }

        /// <summary>
        /// GroupName "" behaves like null in GroupAuxShortCodeDescription, giving just the GroupId,
        /// though switching between the two still calls AddConditionalIsDirty.
        /// </summary>
        public string GroupName
        {
            get
            {
                return Entity != null ? Entity.GroupName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupName);
                }
            }
        }

        public string GroupShortCode
        {
            get
            {
                return Entity != null ? Entity.GroupShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupShortCode, value))
                    {
                        Entity.GroupShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupShortCode);
                }
            }
        }

        /// <summary>
        /// Leading part of ExpenseAuxShortCodeDescription, read fresh on each access of that
        /// property.
        /// </summary>
        public string ExpenseId
        {
            get
            {
                return Entity != null ? Entity.ExpenseId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpenseId, value))
                    {
                        Entity.ExpenseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpenseId);
                }
            }
        }

        /// <summary>
        /// Clearing ExpenseName to null after it held text stores null, calls
        /// AddConditionalIsDirty, and shrinks the display text back to the bare ExpenseId.
        /// </summary>
        public string ExpenseName
        {
            get
            {
                return Entity != null ? Entity.ExpenseName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpenseName, value))
                    {
                        Entity.ExpenseName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpenseName);
                }
            }
        }

        public string ExpenseShortCode
        {
            get
            {
                return Entity != null ? Entity.ExpenseShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpenseShortCode, value))
                    {
                        Entity.ExpenseShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpenseShortCode);
                }
            }
        }

        /// <summary>
        /// Aux7, Aux8 and Aux9 each form a separate triple; their display texts follow the same Id
        /// then Name pattern as Department.
        /// </summary>
        public string Aux7Id
        {
            get
            {
                return Entity != null ? Entity.Aux7Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux7Id, value))
                    {
                        Entity.Aux7Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux7Id);
                }
            }
        }

        public string Aux7Name
        {
            get
            {
                return Entity != null ? Entity.Aux7Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux7Name, value))
                    {
                        Entity.Aux7Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux7Name);
                }
            }
        }

        public string Aux7ShortCode
        {
            get
            {
                return Entity != null ? Entity.Aux7ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux7ShortCode, value))
                    {
                        Entity.Aux7ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux7ShortCode);
                }
            }
        }

        /// <summary>
        /// Aux8 fields feed only Aux8AuxShortCodeDescription; nothing in this class copies values
        /// between the Aux7, Aux8 and Aux9 triples.
        /// </summary>
        public string Aux8Id
        {
            get
            {
                return Entity != null ? Entity.Aux8Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux8Id, value))
                    {
                        Entity.Aux8Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux8Id);
                }
            }
        }

        public string Aux8Name
        {
            get
            {
                return Entity != null ? Entity.Aux8Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux8Name, value))
                    {
                        Entity.Aux8Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux8Name);
                }
            }
        }

        public string Aux8ShortCode
        {
            get
            {
                return Entity != null ? Entity.Aux8ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux8ShortCode, value))
                    {
                        Entity.Aux8ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux8ShortCode);
                }
            }
        }

        /// <summary>
        /// Aux9AuxShortCodeDescription returns this id unchanged, even when it is null, whenever
        /// Aux9Name is null or "".
        /// </summary>
        public string Aux9Id
        {
            get
            {
                return Entity != null ? Entity.Aux9Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux9Id, value))
                    {
                        Entity.Aux9Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux9Id);
                }
            }
        }

        public string Aux9Name
        {
            get
            {
                return Entity != null ? Entity.Aux9Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux9Name, value))
                    {
                        Entity.Aux9Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux9Name);
                }
            }
        }

        public string Aux9ShortCode
        {
            get
            {
                return Entity != null ? Entity.Aux9ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Aux9ShortCode, value))
                    {
                        Entity.Aux9ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Aux9ShortCode);
                }
            }
        }

        public string Hfmc1Id
        {
            get
            {
                return Entity != null ? Entity.Hfmc1Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc1Id, value))
                    {
                        Entity.Hfmc1Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc1Id);
                }
            }
        }

        /// <summary>
        /// Hfmc1Name is paired with Hfmc1ShortCode, not with Hfmc1Id, in
        /// Hfmc1AuxShortCodeDescription.
        /// </summary>
        public string Hfmc1Name
        {
            get
            {
                return Entity != null ? Entity.Hfmc1Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc1Name, value))
                    {
                        Entity.Hfmc1Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc1Name);
                }
            }
        }

        /// <summary>
        /// Leading part of Hfmc1AuxShortCodeDescription; with short code "H1" and no Hfmc1Name that
        /// text is just "H1".
        /// </summary>
        public string Hfmc1ShortCode
        {
            get
            {
                return Entity != null ? Entity.Hfmc1ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc1ShortCode, value))
                    {
                        Entity.Hfmc1ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc1ShortCode);
                }
            }
        }

        public string Hfmc3Id
        {
            get
            {
                return Entity != null ? Entity.Hfmc3Id : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc3Id, value))
                    {
                        Entity.Hfmc3Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc3Id);
                }
            }
        }

        /// <summary>
        /// Hfmc3Name is paired with Hfmc3ShortCode, not with Hfmc3Id, in
        /// Hfmc3AuxShortCodeDescription.
        /// </summary>
        public string Hfmc3Name
        {
            get
            {
                return Entity != null ? Entity.Hfmc3Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc3Name, value))
                    {
                        Entity.Hfmc3Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc3Name);
                }
            }
        }

        /// <summary>
        /// Leading part of Hfmc3AuxShortCodeDescription; a null value here with a non-empty
        /// Hfmc3Name gives " - " plus the name.
        /// </summary>
        public string Hfmc3ShortCode
        {
            get
            {
                return Entity != null ? Entity.Hfmc3ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Hfmc3ShortCode, value))
                    {
                        Entity.Hfmc3ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Hfmc3ShortCode);
                }
            }
        }

        /// <summary>
        /// CoyId has no matching display text. It follows the same null-Entity and dirty-on-change
        /// rules as the other properties.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Changing RecordIdentifier marks the wrapper dirty like any edited field, because
        /// AddConditionalIsDirty is called here as in every other setter.
        /// </summary>
        public string RecordIdentifier
        {
            get
            {
                return Entity != null ? Entity.RecordIdentifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordIdentifier, value))
                    {
                        Entity.RecordIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    // Only RecordIdentifier is notified, and no display text reads it, so no
                    // derived value depends on this change.
                    RaisePropertyChanged(() => this.RecordIdentifier);
                }
            }
        }

        /// <summary>
        /// These are derived, read-only display texts in the form "id - description". They have no
        /// setters and raise no notification of their own; each is recomputed only when read. None
        /// of them reads a ShortCode property except the Hfmc ones at the end.
        /// </summary>
        public string ClaimsAuxShortCodeDescription
        {
            get
            {
                // IsNullOrEmpty treats null and "" alike, but whitespace counts as text. For
                // example, with ClaimsId "C01", "Travel" gives "C01 - Travel". A null or ""
                // description gives "C01". A description of " " gives "C01 -  ".
                if (!string.IsNullOrEmpty(this.ClaimsDescription))
                {
                    // A null ClaimsId concatenates as empty, so a null id with description
                    // "Travel" yields " - Travel", not null.
                    return this.ClaimsId + " - " + this.ClaimsDescription;
                }
                // If both the id and the description are null, or Entity is null, the result is
                // null.
                return this.ClaimsId;
            }
        }
        public string SeasonalAuxShortCodeDescription
        {
            // Returns the bare SeasonalId when SeasonalDescription is null or "", so the result is
            // null only when that id is null or Entity is null.
            get
            {
                if (!string.IsNullOrEmpty(this.SeasonalDescription))
                {
                    // SeasonalId "S1" with SeasonalDescription "Winter" gives "S1 - Winter".
                    return this.SeasonalId + " - " + this.SeasonalDescription;
                }
                return this.SeasonalId;
            }
        }
        public string NationalityAuxShortCodeDescription
        {
            // A null NationalityId with NationalityDescription "Greek" gives " - Greek"; with the
            // description empty the result is null.
            get
            {
                if (!string.IsNullOrEmpty(this.NationalityDescription))
                {
                    // NationalityId "GR" with "Greek" gives "GR - Greek".
                    return this.NationalityId + " - " + this.NationalityDescription;
                }
                return this.NationalityId;
            }
        }
        public string RankAuxShortCodeDescription
        {
            // Reads CrewRankId and CrewRankDescription; CrewRankId "R2" with "Chief Officer" gives
            // "R2 - Chief Officer".
            get
            {
                if (!string.IsNullOrEmpty(this.CrewRankDescription))
                {
                    return this.CrewRankId + " - " + this.CrewRankDescription;
                }
                return this.CrewRankId;
            }
        }
        /// <summary>
        /// This pairs VesselManagementId with VesselName. It does not use EntityVesselId, which has
        /// its own display text below.
        /// </summary>
        public string VesselAuxShortCodeDescription
        {
            get
            {
                // The test is on VesselName, the name part, not on the id. An id with no name
                // returns the bare id.
                if (!string.IsNullOrEmpty(this.VesselName))
                {
                    // VesselManagementId null with VesselName "Aurora" gives " - Aurora", since
                    // the name alone decides the two-part form.
                    return this.VesselManagementId + " - " + this.VesselName;
                }
                return this.VesselManagementId;
            }
        }

        public string General1AuxShortCodeDescription
        {
            // Computed separately from General3; General1Id "G1" with General1Description "" gives
            // "G1".
            get
            {
                if (!string.IsNullOrEmpty(this.General1Description))
                {
                    // General1Id "G1" with "Overhead" gives "G1 - Overhead".
                    return this.General1Id + " - " + this.General1Description;
                }
                return this.General1Id;
            }
        }
        public string General3AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.General3Description))
                {
                    // General3Id "G3" with "Port fees" gives "G3 - Port fees".
                    return this.General3Id + " - " + this.General3Description;
                }
                return this.General3Id;
            }
        }
        /// <summary>
        /// This uses EntityVesselId, not EntityVesselShortCode, as the leading part.
        /// </summary>
        public string EntityVesselAuxShortCodeDescription
        {
            get
            {
                // EntityVesselId "EV3" with a null EntityVesselName skips this branch and returns
                // "EV3".
                if (!string.IsNullOrEmpty(this.EntityVesselName))
                {
                    return this.EntityVesselId + " - " + this.EntityVesselName;
                }
                return this.EntityVesselId;
            }
        }
        /// <summary>
        /// Department, Employee, Project, Group, Expense and Aux7 to Aux9 all lead with the Id
        /// property. Their ShortCode properties are not shown in these texts.
        /// </summary>
        public string DepartmentAuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.DepartmentName))
                {
                    // DepartmentId "D4" with DepartmentName "Engine" gives "D4 - Engine";
                    // DepartmentShortCode is not read.
                    return this.DepartmentId + " - " + this.DepartmentName;
                }
                return this.DepartmentId;
            }
        }
        public string EmployeeAuxShortCodeDescription
        {
            get
            {
                // EmployeeId "E7" with EmployeeName "Bosun" gives "E7 - Bosun"; with both null the
                // method falls through and returns null.
                if (!string.IsNullOrEmpty(this.EmployeeName))
                {
                    return this.EmployeeId + " - " + this.EmployeeName;
                }
                return this.EmployeeId;
            }
        }
        public string ProjectAuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ProjectName))
                {
                    // ProjectId "P12" with ProjectName "Dry dock" gives "P12 - Dry dock".
                    return this.ProjectId + " - " + this.ProjectName;
                }
                return this.ProjectId;
            }
        }
        public string GroupAuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.GroupName))
                {
                    // GroupId "G2" with GroupName "Crew costs" gives "G2 - Crew costs".
                    return this.GroupId + " - " + this.GroupName;
                }
                return this.GroupId;
            }
        }
        public string ExpenseAuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ExpenseName))
                {
                    // ExpenseId "X5" with ExpenseName "Stores" gives "X5 - Stores".
                    return this.ExpenseId + " - " + this.ExpenseName;
                }
                return this.ExpenseId;
            }
        }
        public string Aux7AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Aux7Name))
                {
                    // Aux7Id "A7" with Aux7Name "Misc" gives "A7 - Misc".
                    return this.Aux7Id + " - " + this.Aux7Name;
                }
                return this.Aux7Id;
            }
        }
        public string Aux8AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Aux8Name))
                {
                    // Aux8Id "A8" with Aux8Name "Spare" gives "A8 - Spare".
                    return this.Aux8Id + " - " + this.Aux8Name;
                }
                return this.Aux8Id;
            }
        }
        public string Aux9AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Aux9Name))
                {
                    // Aux9Id "A9" with Aux9Name "Other" gives "A9 - Other".
                    return this.Aux9Id + " - " + this.Aux9Name;
                }
                return this.Aux9Id;
            }
        }
        /// <summary>
        /// Unlike the other display texts, the Hfmc texts lead with the ShortCode property, not
        /// Hfmc1Id. For example, with short code "H1" and name "Fuel", the result is "H1 - Fuel".
        /// Changing Hfmc1Id does not alter this text.
        /// </summary>
        public string Hfmc1AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Hfmc1Name))
                {
                    // A null Hfmc1ShortCode with a non-empty name yields " - " followed by the
                    // name.
                    return this.Hfmc1ShortCode + " - " + this.Hfmc1Name;
                }
                // Returns the short code alone when Hfmc1Name is null or "", so a null short code
                // with no name gives null.
                return this.Hfmc1ShortCode;
            }
        }
        /// <summary>
        /// Like Hfmc1, this leads with Hfmc3ShortCode, not Hfmc3Id.
        /// </summary>
        public string Hfmc3AuxShortCodeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Hfmc3Name))
                {
                    // Hfmc3ShortCode "H3" with Hfmc3Name "Lubes" gives "H3 - Lubes"; Hfmc3Id is
                    // not read.
                    return this.Hfmc3ShortCode + " - " + this.Hfmc3Name;
                }
                // An empty Hfmc3ShortCode with no name yields "" here rather than null, because
                // the stored value is returned as is.
                return this.Hfmc3ShortCode;
            }
        }
        #endregion
    }
}
