/*
 * Exposes the fields of an EntityProjectDetailsResponse (identifiers, description, status,
 * customer, manager, type, stage, active flag and per-document counts) as bindable properties that
 * write through to the wrapped entity. Every setter follows the same sequence: check for an
 * entity, compare with Equals, store and call AddConditionalIsDirty only on a difference, then
 * raise the change notice. The constructors either wrap a supplied entity or create an empty one,
 * and pass a flag saying which case applies. Cleanup drops the cached
 * NavigateToMappedEntityCommand before handing over to the base class, so the command can be
 * rebuilt later.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Binds the project summary to an EntityProjectDetailsResponse. Every property reads from and
    /// writes to Entity. When Entity is null, getters return null, 0 or false, and setters do
    /// nothing, not even raise a change notification.
    /// </summary>
    public partial class EntityProjectDetailsResponseViewModel : BaseEntityWrapper<EntityProjectDetailsResponse>
    {

        #region View Model Binding Properties

        /// <summary>
        /// NavigateMappedEntity reads this value and sends it to the mapped-entity dialog under the
        /// "ProjectId" key, so whatever is stored here is passed on as is, including null.
        /// </summary>
        public string ProjectId
        {
            get
            {
                // The null-conditional operator yields null in two cases: when there is no entity,
                // and when the entity's own ProjectId is null. A caller cannot tell these apart
                // from the getter alone.
                return Entity?.ProjectId;
            }
            set
            {
                // This guard runs before any access to Entity.ProjectId. Without it, the
                // comparison below would throw whenever the wrapper was built with the
                // parameterless constructor.
                if (Entity != null)
                {
                    // Equals on strings is ordinal and case-sensitive, and null is not equal to an
                    // empty string. A value that was null and is cleared to "" still counts as a
                    // change. Typing "abc" over "ABC" is also a change.
                    if (!Equals(Entity.ProjectId, value))
                    {
                        // The entity already holds the new value by the time AddConditionalIsDirty
                        // is called.
                        Entity.ProjectId = value;
                        // Only a real change reaches AddConditionalIsDirty. The notification below
                        // goes out even when the value was the same, so bindings refresh either
                        // way.
                        AddConditionalIsDirty();
                    }
                    // The lambda form takes the property name from an expression rather than a
                    // string literal, so renaming the property keeps the notice in step with it.
                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        /// <summary>
        /// The value is stored exactly as given, with no trimming or case folding, so " A1" and
        /// "A1" are different values and switching between them marks the wrapper dirty.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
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
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// This setter does no length or content check, like every string setter in this class. An
        /// empty description is stored as an empty string and not turned into null.
        /// </summary>
        public string ProjectDesc
        {
            get
            {
                return Entity?.ProjectDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectDesc, value))
                    {
                        Entity.ProjectDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectDesc);
                }
            }
        }

        public string ProjectCode
        {
            get
            {
                return Entity?.ProjectCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectCode, value))
                    {
                        Entity.ProjectCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        /// <summary>
        /// StatusId and StatusDesc are independent properties. Setting one does not update or clear
        /// the other, so the two can disagree until both are assigned.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusDesc
        {
            get
            {
                return Entity?.StatusDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDesc, value))
                    {
                        Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }

        /// <summary>
        /// The document counts are settable and use the same dirty tracking as the editable fields,
        /// so assigning a different count also reaches AddConditionalIsDirty. Without an entity the
        /// count reads 0, the same as a project with no mapped entities.
        /// </summary>
        public int MappedEntityCount
        {
            // default(int) is 0, so a wrapper with no entity shows a count of zero.
            get
            {
                return Entity != null ? Entity.MappedEntityCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values. Setting 3 over 3 skips
                    // AddConditionalIsDirty but still raises the notice, while setting 4 over 3
                    // stores the value and calls AddConditionalIsDirty.
                    if (!Equals(Entity.MappedEntityCount, value))
                    {
                        Entity.MappedEntityCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedEntityCount);
                }
            }
        }

        /// <summary>
        /// Each count is stored exactly as given. None is summed, checked against another count or
        /// limited to non-negative values, so -1 is accepted and marks the wrapper dirty like any
        /// other change.
        /// </summary>
        public int SalesQuoteCount
        {
            get
            {
                return Entity != null ? Entity.SalesQuoteCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SalesQuoteCount, value))
                    {
                        Entity.SalesQuoteCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesQuoteCount);
                }
            }
        }

        public int SalesOrderCount
        {
            get
            {
                return Entity != null ? Entity.SalesOrderCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SalesOrderCount, value))
                    {
                        Entity.SalesOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SalesOrderCount);
                }
            }
        }

        public int POCount
        {
            get
            {
                return Entity != null ? Entity.POCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.POCount, value))
                    {
                        Entity.POCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => POCount);
                }
            }
        }

        /// <summary>
        /// InvoiceCount is its own field and is not worked out from NonPoInvoiceCount or
        /// PurchInvoiceheaderCount. Changing one of them leaves the others as they were.
        /// </summary>
        public int InvoiceCount
        {
            get
            {
                return Entity != null ? Entity.InvoiceCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through and dirty-marking sequence as ProjectId, and the same
        /// string comparison rules apply.
        /// </summary>
        public string ProjectContractId
        {
            get
            {
                return Entity?.ProjectContractId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectContractId, value))
                    {
                        Entity.ProjectContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectContractId);
                }
            }
        }

        /// <summary>
        /// The name is stored as given. Nothing here looks it up from or checks it against CoyId or
        /// any other identifier.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return Entity?.CustomerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerName);
                }
            }
        }

        public string ProjectManager
        {
            get
            {
                return Entity?.ProjectManager;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectManager, value))
                    {
                        Entity.ProjectManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectManager);
                }
            }
        }

        public string ProjectType
        {
            get
            {
                return Entity?.ProjectType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectType, value))
                    {
                        Entity.ProjectType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectType);
                }
            }
        }

        public string ProjectStage
        {
            get
            {
                return Entity?.ProjectStage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectStage, value))
                    {
                        Entity.ProjectStage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProjectStage);
                }
            }
        }

        /// <summary>
        /// On an entity built with new EntityProjectDetailsResponse(), IsActive starts at the bool
        /// default unless the entity type sets it otherwise.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // Reads false when there is no entity, so a missing entity cannot be told apart
                // from an inactive project here.
                return Entity != null ? Entity.IsActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning false over false skips AddConditionalIsDirty. Only a flip, for
                    // example false to true, stores the value and calls it.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string CreatedByName
        {
            get
            {
                return Entity?.CreatedByName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        /// <summary>
        /// Same pattern as the other counts: 0 without an entity, and a different value stored and
        /// passed to AddConditionalIsDirty.
        /// </summary>
        public int PurchInvoiceComparatorCount
        {
            get
            {
                return Entity != null ? Entity.PurchInvoiceComparatorCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchInvoiceComparatorCount, value))
                    {
                        Entity.PurchInvoiceComparatorCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchInvoiceComparatorCount);
                }
            }
        }

        public int PurchInvoiceheaderCount
        {
            get
            {
                return Entity != null ? Entity.PurchInvoiceheaderCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchInvoiceheaderCount, value))
                    {
                        Entity.PurchInvoiceheaderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchInvoiceheaderCount);
                }
            }
        }

        /// <summary>
        /// Like the other counts, this setter raises the change notice even when the new value
        /// equals the stored one.
        /// </summary>
        public int NonPoInvoiceCount
        {
            get
            {
                return Entity != null ? Entity.NonPoInvoiceCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NonPoInvoiceCount, value))
                    {
                        Entity.NonPoInvoiceCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonPoInvoiceCount);
                }
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public EntityProjectDetailsResponseViewModel(EntityProjectDetailsResponse entity, INavigationContext context) :
          this(entity, context, true)
        {

        }

        /// <summary>
        /// An existing entity goes to the base with false as the third argument. The context-only
        /// overload below creates a fresh EntityProjectDetailsResponse and passes true there
        /// instead.
        /// </summary>
        public EntityProjectDetailsResponseViewModel(EntityProjectDetailsResponse entity, INavigationContext context,
          bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Chains to the two-argument overload with isStartMarkingDirty set to true, so a wrapper
        /// built from a context alone gets a new empty entity and starts marking dirty right away.
        /// </summary>
        public EntityProjectDetailsResponseViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Starts from a new EntityProjectDetailsResponse rather than a loaded one.
        /// </summary>
        public EntityProjectDetailsResponseViewModel(INavigationContext context,
          bool isStartMarkingDirty) : base(new EntityProjectDetailsResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Supplies neither entity nor context. While Entity stays null, every setter on this class
        /// is a no-op.
        /// </summary>
        public EntityProjectDetailsResponseViewModel()
        {

        }

        #endregion
        #region Private Methods

        #endregion

        #region Override Methods        

        public override void Cleanup()
        {
            // Cleared before base.Cleanup, so the cached command and its delegate back to this
            // instance are released. A later read of NavigateToMappedEntityCommand builds a new
            // command instead of failing.
            _navigateToMappedEntityCommand = null;
            // The base cleanup runs last, after the command field has been cleared.
            base.Cleanup();
        }
        #endregion
    }
}
