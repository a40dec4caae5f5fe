/*
 * Wraps one account payable group entity for binding and drag-and-drop. Each entity-backed
 * property reads through to Entity and returns null, 0 or false when there is none. On set, a
 * property writes and calls AddConditionalIsDirty only when the value differs, then raises a
 * change notice anyway. A set with a null Entity is ignored. Constructors for an existing entity
 * pass false as the third base argument; those for a new one build a fresh entity and pass true,
 * and isStartMarkingDirty defaults to true. IsAccountPayableSelected is view state not stored on
 * the entity, and it runs a callback when it changes.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementMaintenance.ViewModel.Start.CompanyMaintainer
{
    public class AccountPayableGroupDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.AccountPayableGroupDetails>, IDragData
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AccountPayableGroupDetailsViewModel(EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.AccountPayableGroupDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AccountPayableGroupDetailsViewModel(EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.AccountPayableGroupDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccountPayableGroupDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccountPayableGroupDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.AccountPayableGroupDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public AccountPayableGroupDetailsViewModel()
        {
        }

        /// <summary>
        /// Callback run after IsAccountPayableSelected changes value; null means nothing runs.
        /// </summary>
        private Action _selectedChangedAction;
        private bool _isAccountPayableSelected;

        public string SubPayGroupId
        {
            get { return Entity != null ? Entity.SubPayGroupId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares strings by value. Setting the same text
                    // again therefore neither writes nor marks dirty, but still raises the notice
                    // below.
                    if (!Equals(Entity.SubPayGroupId, value))
                    {
                        Entity.SubPayGroupId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bound views refresh even when the value
                    // is unchanged.
                    RaisePropertyChanged(() => SubPayGroupId);
                }
            }
        }

        public string SubPayGroupDescription
        {
            get { return Entity != null ? Entity.SubPayGroupDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubPayGroupDescription, value))
                    {
                        Entity.SubPayGroupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubPayGroupDescription);
                }
            }
        }

        public string PayGroupDescription
        {
            get { return Entity != null ? Entity.PayGroupDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayGroupDescription, value))
                    {
                        Entity.PayGroupDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayGroupDescription);
                }
            }
        }

        public int Priority
        {
            // Reads 0 when there is no entity, so a 0 shown in the view doesn't prove an entity
            // exists.
            get { return Entity != null ? Entity.Priority : 0; }
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed and compared by value. Example: changing Priority from 3
                    // to 3 skips the write and the dirty mark, while changing it from 3 to 4 does
                    // both.
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public string ApplicableToDescription
        {
            get { return Entity != null ? Entity.ApplicableToDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApplicableToDescription, value))
                    {
                        Entity.ApplicableToDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableToDescription);
                }
            }
        }

        public bool IsAssignedToCompany
        {
            // Reads false when there is no entity.
            get { return Entity != null && Entity.IsAssignedToCompany; }
            set
            {
                if (Entity != null)
                {
                    // Same rule as the other setters: only a real change from true to false, or
                    // back, marks the wrapper dirty.
                    if (!Equals(Entity.IsAssignedToCompany, value))
                    {
                        Entity.IsAssignedToCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAssignedToCompany);
                }
            }
        }

        public string CompanyAccountPayableGroupMapId
        {
            get { return Entity != null ? Entity.CompanyAccountPayableGroupMapId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyAccountPayableGroupMapId, value))
                    {
                        Entity.CompanyAccountPayableGroupMapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountPayableGroupMapId);
                }
            }
        }

        public bool IsAccountPayableSelected
        {
            get { return _isAccountPayableSelected; }
            set
            {
                // The callback runs only when Set reports a change, so assigning the current value
                // again does not trigger it.
                if (Set(() => IsAccountPayableSelected, ref _isAccountPayableSelected, value))
                {
                    if (_selectedChangedAction != null)
                    {
                        _selectedChangedAction();
                    }
                }
            }
        }

        public string DragTitle
        {
            // Title used for drag-and-drop; it is null when there is no entity or no description.
            get { return SubPayGroupDescription; }
        }
    }
}
