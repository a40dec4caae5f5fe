/*
 * Exposes the copy-option flags of a CopyComponentResponse as bindable Boolean properties that
 * read and write straight through to the wrapped Entity. Every setter follows the same steps. With
 * a null Entity the assignment is dropped and nothing is raised. Otherwise the entity field is
 * written and AddConditionalIsDirty is called only when the value differs, while
 * RaisePropertyChanged fires in both cases. Getters report false while no entity is wrapped.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CopyComponentResponseViewModel : BaseEntityWrapper<CopyComponentResponse>
    {
        /// <summary>
        /// Calls the parameterless base constructor, so whether Entity exists depends on the base;
        /// while it is null every flag reads false and every write is discarded.
        /// </summary>
        public CopyComponentResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps a caller-supplied response; all properties below forward to whatever the base
        /// exposes as Entity.
        /// </summary>
        public CopyComponentResponseViewModel(CopyComponentResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new, empty response.
        /// </summary>
        public CopyComponentResponseViewModel(INavigationContext context)
            : base(new CopyComponentResponse(), context, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// Each flag below repeats this write-through pattern, so a new flag should copy it
        /// exactly, including the null guard around both the write and the notification.
        /// </summary>
        public Boolean CanCopySpares
        {
            get
            {
                return Entity != null ? Entity.CanCopySpares : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed Booleans by value, so assigning true over
                    // true skips AddConditionalIsDirty; only a real change from false to true or
                    // back counts as an edit.
                    if (!Object.Equals(Entity.CanCopySpares, value))
                    {
                        Entity.CanCopySpares = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views refresh on every
                    // assignment made while an entity is present.
                    RaisePropertyChanged(() => CanCopySpares);
                }
            }
        }
        public Boolean CanCopyParameters
        {
            get
            {
                return Entity != null ? Entity.CanCopyParameters : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyParameters, value))
                    {
                        Entity.CanCopyParameters = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyParameters);
                }
            }
        }
        public Boolean CanCopyMaintenance
        {
            get
            {
                return Entity != null ? Entity.CanCopyMaintenance : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyMaintenance, value))
                    {
                        Entity.CanCopyMaintenance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyMaintenance);
                }
            }
        }
        public Boolean CanCopyPurchaseDetails
        {
            get
            {
                return Entity != null ? Entity.CanCopyPurchaseDetails : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyPurchaseDetails, value))
                    {
                        Entity.CanCopyPurchaseDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyPurchaseDetails);
                }
            }
        }
        /// <summary>
        /// The spelling CanCopyWarrentyDetails has to match the entity member it forwards to, and
        /// any binding path must use the same spelling.
        /// </summary>
        public Boolean CanCopyWarrentyDetails
        {
            get
            {
                return Entity != null ? Entity.CanCopyWarrentyDetails : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyWarrentyDetails, value))
                    {
                        Entity.CanCopyWarrentyDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyWarrentyDetails);
                }
            }
        }
        public Boolean CanCopyChildComponents
        {
            get
            {
                return Entity != null ? Entity.CanCopyChildComponents : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyChildComponents, value))
                    {
                        Entity.CanCopyChildComponents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyChildComponents);
                }
            }
        }
        /// <summary>
        /// Last flag, same pattern; the getter's default keeps the option off when there is no
        /// entity.
        /// </summary>
        public Boolean CanCopyOdsContainingDetails
        {
            get
            {
                return Entity != null ? Entity.CanCopyOdsContainingDetails : default(Boolean);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CanCopyOdsContainingDetails, value))
                    {
                        Entity.CanCopyOdsContainingDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanCopyOdsContainingDetails);
                }
            }
        }

        #endregion
    }
}
