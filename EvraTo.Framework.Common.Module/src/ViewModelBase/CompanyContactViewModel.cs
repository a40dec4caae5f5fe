/*
 * Wraps a CompanyContact for binding, offering one constructor pair for an existing contact and
 * one for a new, freshly created contact. Each pair has a short form that passes true for
 * isStartMarkingDirty, plus a parameterless constructor for WCF. Each contact field is exposed
 * through a pass-through property: reads give a default when no entity is attached, and writes are
 * ignored in that case. Otherwise a write marks the wrapper dirty only on a real change and always
 * raises a notification. Identity between two wrappers is decided by CompanyContactId alone, and
 * Cleanup drops the selection callback before the base cleanup.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanyContactViewModel : BaseEntityWrapper<CompanyContact>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyContactViewModel(CompanyContact entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyContactViewModel(CompanyContact entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyContactViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyContactViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyContact(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CompanyContactViewModel()
        {
        }

        /// <summary>
        /// Public delegate field that callers can assign to hear about selection changes; as a
        /// plain field it can be replaced or cleared by any holder of this wrapper.
        /// </summary>
        public Action OnIsSelectedChanged;
        private bool _isSelected;

        /// <summary>
        /// Clears the selection callback so this wrapper stops holding the target of that delegate,
        /// then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (OnIsSelectedChanged != null)
            {
                // Setting the field to null drops the delegate and whatever object it was bound
                // to, so this wrapper no longer keeps that object reachable.
                OnIsSelectedChanged = null;
            }
            // Called after the local state is cleared, matching the order used for the wrapper's
            // own members.
            base.Cleanup();
        }

        /// <summary>
        /// Reads give null without an entity; every string property in this class follows the same
        /// read and write rules as this one.
        /// </summary>
        public string CcoSkype1
        {
            get { return Entity != null ? Entity.CcoSkype1 : null; }
            set
            {
                // When no entity is attached the value is discarded and nothing is raised, so the
                // getter keeps returning null.
                if (Entity != null)
                {
                    // Strings are compared by value, so writing the same text again is not treated
                    // as an edit and leaves the dirty state unchanged.
                    if (!Equals(Entity.CcoSkype1, value))
                    {
                        Entity.CcoSkype1 = value;
                        // Only a changed value reaches this call, so dirty tracking follows real
                        // edits rather than every binding update.
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, as long as an entity is attached.
                    RaisePropertyChanged(() => CcoSkype1);
                }
            }
        }

        public string CctId
        {
            get { return Entity != null ? Entity.CctId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CctId, value))
                    {
                        Entity.CctId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CctId);
                }
            }
        }

        /// <summary>
        /// This id is the only field the Equals overload compares, so two wrappers with the same id
        /// match even if every other field differs.
        /// </summary>
        public string CompanyContactId
        {
            get { return Entity != null ? Entity.CompanyContactId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyContactId, value))
                    {
                        Entity.CompanyContactId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyContactId);
                }
            }
        }

        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public byte Default
        {
            // A byte, so with no entity the getter returns 0, the same value an entity can hold
            // itself.
            get { return Entity != null ? Entity.Default : (byte)0; }
            set
            {
                if (Entity != null)
                {
                    // The two bytes are boxed and compared by value: 1 over 1 is no change, while
                    // 0 to 1 marks the wrapper dirty.
                    if (!Equals(Entity.Default, value))
                    {
                        Entity.Default = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Default);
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
                    if (!Equals(Entity.DepartmentId, value))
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
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string Email
        {
            get { return Entity != null ? Entity.Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public string Extension
        {
            get { return Entity != null ? Entity.Extension : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Extension, value))
                    {
                        Entity.Extension = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Extension);
                }
            }
        }

        public string FaxNumber
        {
            get { return Entity != null ? Entity.FaxNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FaxNumber, value))
                    {
                        Entity.FaxNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FaxNumber);
                }
            }
        }

        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public bool? IsDeleted
        {
            // Tri-state: null, true or false; a missing entity also reads as null, so null here
            // does not mean the contact is not deleted.
            get { return Entity != null ? Entity.IsDeleted : null; }
            set
            {
                if (Entity != null)
                {
                    // Nullable booleans compare by value, and null against null counts as equal,
                    // so only a move between null, true and false marks the wrapper dirty.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string JobTitle
        {
            get { return Entity != null ? Entity.JobTitle : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobTitle, value))
                    {
                        Entity.JobTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTitle);
                }
            }
        }

        public string LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string MobileNumber
        {
            get { return Entity != null ? Entity.MobileNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobileNumber, value))
                    {
                        Entity.MobileNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobileNumber);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string ResidenceContactNumber
        {
            get { return Entity != null ? Entity.ResidenceContactNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResidenceContactNumber, value))
                    {
                        Entity.ResidenceContactNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResidenceContactNumber);
                }
            }
        }

        public string TelexNumber
        {
            get { return Entity != null ? Entity.TelexNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TelexNumber, value))
                    {
                        Entity.TelexNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TelexNumber);
                }
            }
        }

        /// <summary>
        /// An overload taking the wrapper type, so it is chosen only when the argument's static
        /// type is CompanyContactViewModel; object.Equals(object) and GetHashCode are not affected
        /// by it.
        /// </summary>
        public bool Equals(CompanyContactViewModel vm)
        {
            // vm is dereferenced directly, so it must not be null. Ids "C1" and "C1" give true;
            // two wrappers with no entity both have null ids and also give true.
            return object.Equals(vm.CompanyContactId, this.CompanyContactId);
        }
    }
}
