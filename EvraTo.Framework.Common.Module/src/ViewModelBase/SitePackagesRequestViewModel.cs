/*
 * Wraps a SitePackagesRequest for binding, exposing its site and package fields as properties that
 * read and write the entity directly. The entity-backed setters skip the write when there is no
 * entity. They call AddConditionalIsDirty only when the value really changes, and they raise
 * PropertyChanged on every assignment. ArrowFlag is the exception: it lives in the view model,
 * never touches the entity and never affects dirty state. There is only one constructor, so an
 * entity and a context must always be supplied, and dirty tracking always starts at once.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SitePackagesRequestViewModel : BaseEntityWrapper<SitePackagesRequest>
    {
        /// <summary>
        /// This is the backing store for ArrowFlag. It is public, and assigning it directly skips
        /// the change notification that the property raises.
        /// </summary>
        public bool _arrowFlag = false;

        /// <summary>
        /// Passes true for isStartMarkingDirty unconditionally, with false and true for the other
        /// two base flags. These are the same values that the entity-wrapping constructors in the
        /// other view models pass.
        /// </summary>
        public SitePackagesRequestViewModel(SitePackagesRequest entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Marks the tile whose package list is open.
        /// </summary>
        public bool ArrowFlag
        {
            get { return _arrowFlag; }
            set
            {
                // The value is stored and announced without a comparison, so setting it to the
                // same value again still raises PropertyChanged. No dirty marking follows, since
                // the flag is not part of the entity.
                _arrowFlag = value;
                RaisePropertyChanged(() => ArrowFlag);
            }
        }

        public int SiteId
        {
            get { return Entity != null ? Entity.SiteId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        public int? DisplayPackageNumber
        {
            // The package number is nullable, and null is returned both when there is no entity
            // and when the entity holds no number.
            get { return Entity != null ? Entity.DisplayPackageNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayPackageNumber, value))
                    {
                        Entity.DisplayPackageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayPackageNumber);
                }
            }
        }
        public bool IsLogPackage
        {
            // The boolean flags read as false when there is no entity, so a missing entity looks
            // the same as one with the flag cleared.
            get { return Entity != null ? Entity.IsLogPackage : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting true over true skips
                    // the write and the dirty call but still notifies.
                    if (!object.Equals(Entity.IsLogPackage, value))
                    {
                        Entity.IsLogPackage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogPackage);
                }
            }
        }
        public bool IsOutPackage
        {
            get { return Entity != null ? Entity.IsOutPackage : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOutPackage, value))
                    {
                        Entity.IsOutPackage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOutPackage);
                }
            }
        }
        public bool IsHub
        {
            get { return Entity != null ? Entity.IsHub : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHub, value))
                    {
                        Entity.IsHub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHub);
                }
            }
        }
        public bool IsPackageNotProcessed
        {
            get { return Entity != null ? Entity.IsPackageNotProcessed : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPackageNotProcessed, value))
                    {
                        Entity.IsPackageNotProcessed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPackageNotProcessed);
                }
            }
        }
        public bool IsMissingPackage
        {
            get { return Entity != null ? Entity.IsMissingPackage : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMissingPackage, value))
                    {
                        Entity.IsMissingPackage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMissingPackage);
                }
            }
        }
        public int PackageTypeId
        {
            get { return Entity != null ? Entity.PackageTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PackageTypeId, value))
                    {
                        Entity.PackageTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageTypeId);
                }
            }
        }
    }
}
