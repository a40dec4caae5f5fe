/*
 * Wraps an EntityComponentSearchResponse so a view can bind to its fields and track edits. Each
 * getter reads the matching field of Entity. Each setter writes the field back, calls
 * AddConditionalIsDirty when the stored value differs, and then raises PropertyChanged under the
 * property's own name. Entity is the only state the properties share, and selection listeners are
 * held in the SelectionChanged delegate field and run through RaiseSelectionChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one component search result for binding. Properties read through to Entity with a
    /// default when Entity is null, and setters are ignored without an entity.
    /// </summary>
    public class EntityComponentSearchResponseViewModel : BaseEntityWrapper<EntityComponentSearchResponse>
    {
        /// <summary>
        /// The third base argument is false here. It is also false in the tree view model's
        /// constructor that takes an existing record, while the constructors that build a new empty
        /// record pass true. isStartMarkingDirty goes straight through to the base class. Unlike
        /// the other entity-taking constructors shown, this one does not call OnInitialised.
        /// </summary>
        public EntityComponentSearchResponseViewModel(EntityComponentSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Properties

        /// <summary>
        /// Every string property below has this shape. When a setter runs with no entity, the value
        /// is dropped and no PropertyChanged is raised, so the next read still returns null.
        /// </summary>
        public string EppId
        {
            get
            {
                // A missing entity and a record whose EppId is null both read as null here, and
                // the getter does not tell them apart.
                return Entity == null ? null : Entity.EppId;
            }
            set
            {
                if (Entity != null)
                {
                    // The record is marked dirty only on a real change; PropertyChanged below is
                    // raised on every assignment.
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        // This runs before the notification below, so whatever
                        // AddConditionalIsDirty records is already in place when listeners hear of
                        // the change.
                        AddConditionalIsDirty();
                    }

                    // The property name is taken from the lambda rather than from a string, so it
                    // follows a rename of the property.
                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals here takes two arguments and no qualifier and compares by value. Two
                    // nulls count as equal, a null never equals a string, and strings must match
                    // exactly. Setting "Pump" over "Pump" leaves the record clean, while "pump" or
                    // "Pump " over "Pump" marks it dirty.
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string ComponentNotes
        {
            get
            {
                return Entity == null ? null : Entity.ComponentNotes;
            }
            set
            {
                if (Entity != null)
                {
                    // Writing an empty string over a stored null counts as a change and marks the
                    // record dirty, although both look blank on screen.
                    if (!Equals(Entity.ComponentNotes, value))
                    {
                        Entity.ComponentNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentNotes);
                }
            }
        }
        public string ComponentType
        {
            get
            {
                return Entity == null ? null : Entity.ComponentType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }
        public string DesignType
        {
            get
            {
                return Entity == null ? null : Entity.DesignType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignType, value))
                    {
                        Entity.DesignType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DesignType);
                }
            }
        }
        public string Maker
        {
            get
            {
                return Entity == null ? null : Entity.Maker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        public string SerialNumber
        {
            get
            {
                return Entity == null ? null : Entity.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        /// <summary>
        /// With no entity this reads false, the same as a component that is not critical.
        /// </summary>
        public bool IsCriticalComponent
        {
            get
            {
                return Entity == null ? false : Entity.IsCriticalComponent;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for this comparison, which still compares by value.
                    // Writing true over true does not mark the record dirty, but the notification
                    // below is still raised.
                    if (!Equals(Entity.IsCriticalComponent, value))
                    {
                        Entity.IsCriticalComponent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCriticalComponent);
                }
            }
        }
        public string Position
        {
            get
            {
                return Entity == null ? null : Entity.Position;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }
        /// <summary>
        /// AccountingCompanyId and AccountingCompanyName are stored separately. Setting one leaves
        /// the other unchanged and raises no notification for it, so changing the company through
        /// only one of them leaves the other showing the old value.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string ClassCode
        {
            get
            {
                return Entity == null ? null : Entity.ClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }
        public string ParentEppId
        {
            get
            {
                return Entity == null ? null : Entity.ParentEppId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentEppId, value))
                    {
                        Entity.ParentEppId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentEppId);
                }
            }
        }
        public string Department
        {
            get
            {
                return Entity == null ? null : Entity.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }
        /// <summary>
        /// With no entity this reads false, so a missing entity shows as an inactive component.
        /// </summary>
        public bool IsActiveComponent
        {
            get
            {
                return Entity == null ? false : Entity.IsActiveComponent;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActiveComponent, value))
                    {
                        Entity.IsActiveComponent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActiveComponent);
                }
            }
        }
        public string Model
        {
            get
            {
                return Entity == null ? null : Entity.Model;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }

                    // The this. qualifier here makes no difference to the property name that is
                    // reported.
                    RaisePropertyChanged(() => this.Model);
                }
            }
        }
        /// <summary>
        /// As with the company pair, MakerId and Maker are independent fields, and a new MakerId
        /// does not refresh Maker.
        /// </summary>
        public string MakerId
        {
            get
            {
                return Entity == null ? null : Entity.MakerId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public string AccountingCompanyName
        {
            get
            {
                return Entity == null ? null : Entity.AccountingCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        #endregion

        #region Event Handers

        /// <summary>
        /// A public field rather than an event, so any holder can replace or clear all subscribers
        /// by assignment. It holds a single delegate chain and may be null.
        /// </summary>
        public Action SelectionChanged;
        #endregion


        #region Private Methods

        /// <summary>
        /// Invokes SelectionChanged only when a handler is attached, so calling it with no
        /// subscribers is harmless.
        /// </summary>
        private void RaiseSelectionChanged() {
            if (null != this.SelectionChanged)
            {
                // Handlers in the chain run in the order they were added. If one throws, the rest
                // do not run and the exception reaches the caller of RaiseSelectionChanged.
                this.SelectionChanged();
            }
        }
        private bool _isDeleted = false;
        #endregion

        private bool _isSelected = false;
    }
}
