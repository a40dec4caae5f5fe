/*
 * Wraps a ResponsibleRankDetail entity so that its crew rank, department and crew fields can be
 * read and edited through change-notifying string properties. Each property reads straight from
 * the wrapped Entity and writes back into it, so the view model holds no copies of these values. A
 * write that changes the stored value calls AddConditionalIsDirty before the property change is
 * raised. Writes made while Entity is null are dropped. The constructors either wrap an existing
 * entity or create a new one, and pass the dirty-tracking choice on to the base class.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All ten properties below share one getter and setter pattern. To expose another field of the
    /// entity, copy one of them and change the member it reads and writes, including the name in
    /// RaisePropertyChanged.
    /// </summary>
    public class ResponsibleRankDetailViewModel : BaseEntityWrapper<ResponsibleRankDetail>
    {
        public string CrewRankId
        {
            // Returns null instead of dereferencing a missing entity, so reads on a view model
            // with no Entity give blank values rather than an exception.
            get { return Entity != null ? Entity.CrewRankId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value. For
                    // example, assigning "A" over "A", or null over null, skips
                    // AddConditionalIsDirty and leaves the dirty state as it was.
                    if (!object.Equals(Entity.CrewRankId, value))
                    {

                        Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, as long as an entity is wrapped,
                    // so listeners hear about every assignment. Nothing is raised when Entity is
                    // null.
                    RaisePropertyChanged(() => CrewRankId);
                }

            }
        }
        public string CrewRankShortCode
        {
            get { return Entity != null ? Entity.CrewRankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankShortCode, value))
                    {

                        Entity.CrewRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankShortCode);
                }

            }
        }
        public string CrewRankDescription
        {
            get { return Entity != null ? Entity.CrewRankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankDescription, value))
                    {

                        Entity.CrewRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankDescription);
                }

            }
        }
        public string DepartmentId
        {
            get { return Entity != null ? Entity.DepartmentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {

                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }

            }
        }
        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {

                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }

            }
        }
        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {

                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }

            }
        }
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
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
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {

                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }

            }
        }
        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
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
        public string CrewIdTp
        {
            get { return Entity != null ? Entity.CrewIdTp : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {

                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }

            }
        }
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true, and leaves the work to
        /// the constructor below.
        /// </summary>
        public ResponsibleRankDetailViewModel(ResponsibleRankDetail entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the third base argument, while the constructor that builds its own
        /// entity passes true. That flag is the only difference between the two paths into the base
        /// class.
        /// </summary>
        public ResponsibleRankDetailViewModel(ResponsibleRankDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Same as the next constructor, with isStartMarkingDirty set to true.
        /// </summary>
        public ResponsibleRankDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh ResponsibleRankDetail for the base to wrap, so callers that have no
        /// entity yet still get one the setters can write into.
        /// </summary>
        public ResponsibleRankDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ResponsibleRankDetail(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Passes no entity to the base. While Entity stays null, the getters return null and the
        /// setters neither store values nor raise notifications.
        /// </summary>
        public ResponsibleRankDetailViewModel()
        {

        }
    }
}
