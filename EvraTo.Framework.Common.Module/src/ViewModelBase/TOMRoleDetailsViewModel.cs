/*
 * Wraps a TOMRoleDetails entity so a role and its category and parent category can be bound to the
 * UI. Every property follows one pattern: the getter reads through to the entity and yields null
 * or false when none is wrapped, and the setter writes to the entity only when one is present. A
 * real change calls AddConditionalIsDirty, while PropertyChanged is raised for any assignment to a
 * wrapped entity, even an equal one. No state is kept here beyond the wrapped entity itself.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entities that link the response returned from Sync to the UI
    /// </summary>
    public class TOMRoleDetailsViewModel : BaseEntityWrapper<TOMRoleDetails>
    {
        /// <summary>
        /// The entity and navigation context go straight to the base wrapper together with three
        /// fixed flags; no other setup is done.
        /// </summary>
        public TOMRoleDetailsViewModel(TOMRoleDetails entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the CategoryId
        /// </summary>
        public string CategoryId
        {
            get
            {
                return Entity?.CategoryId;
            }
            set
            {


                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning the same content again
                    // leaves the dirty state untouched; two nulls also count as equal.
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the CategoryName
        /// </summary>
        public string CategoryName
        {
            get
            {
                return Entity?.CategoryName;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);

                }
            }
        }


        /// <summary>
        /// Gets or sets the ParentCategoryId
        /// </summary>
        public string ParentCategoryId
        {
            get
            {
                return Entity?.ParentCategoryId;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentCategoryId, value))
                    {
                        Entity.ParentCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentCategoryId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the ParentCategoryName
        /// </summary>
        public string ParentCategoryName
        {
            get
            {
                return Entity?.ParentCategoryName;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentCategoryName, value))
                    {
                        Entity.ParentCategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentCategoryName);

                }
            }
        }


        /// <summary>
        /// Gets or sets the IsRoleActive
        /// </summary>
        public bool IsRoleActive
        {
            get
            {
                // Without an entity this reads as false, the same as an inactive role, so callers
                // cannot tell the two apart from this property alone.
                return Entity != null ? Entity.IsRoleActive : default(bool);
            }
            set
            {


                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares the values, so
                    // setting true over true is not a change.
                    if (!object.Equals(Entity.IsRoleActive, value))
                    {
                        Entity.IsRoleActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRoleActive);

                }
            }
        }


        /// <summary>
        /// Gets or sets the RoleName
        /// </summary>
        public string RoleName
        {
            get
            {
                return Entity?.RoleName;
            }
            set
            {


                if (Entity != null)
                {
                    // The comparison is case-sensitive: changing only the letter case of a role
                    // name counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);

                }
            }
        }


        /// <summary>
        /// Gets or sets the RoleId
        /// </summary>
        public string RoleId
        {
            get
            {
                return Entity?.RoleId;
            }
            set
            {


                if (Entity != null)
                {
                    // RoleId is compared and stored like the other strings; the wrapper adds no
                    // check of its format or uniqueness.
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleId);

                }
            }
        }


        #endregion
    }
}
