/*
 * Wraps an InspectionSummary entity so that each of its fields is read and written through a view
 * model property of the same name. Every getter falls back to null or 0 when no entity is held,
 * and every setter then does nothing at all. With an entity present, a setter stores the value and
 * calls AddConditionalIsDirty only when the value differs from the stored one. It raises the
 * property's change notification on every call, whether or not the value changed. Constructors
 * either wrap a given entity or build a new InspectionSummary, and pass isStartMarkingDirty to the
 * base, true unless given.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionSummaryViewModel : BaseEntityWrapper<InspectionSummary>
    {
        #region Properties

            public System.String Company
            {
                // Reading before an entity is attached yields null rather than throwing, so
                // bindings can query the property at any time.
                get { return (this.Entity != null ? this.Entity.Company : null); }
                set
                {
                    // Without an entity the assigned value is dropped and no notification is
                    // raised, so a binding keeps showing the null from the getter.
                    if (this.Entity != null)
                    {
                        // object.Equals treats two nulls as equal and accepts null on either side,
                        // so assigning null over null is not a change; strings compare by content,
                        // not by reference.
                        if (!object.Equals(this.Entity.Company, value))
                        {
                            this.Entity.Company = value;
                            // Reached only on a real change, so assigning the same value again
                            // never calls AddConditionalIsDirty.
                            this.AddConditionalIsDirty();
                        }
                        // Sits outside the change check: assigning the current value still
                        // notifies listeners, though the entity and AddConditionalIsDirty are left
                        // alone.
                        this.RaisePropertyChanged(() => this.Company);
                    }
                }
            }


            public System.String CompanyId
            {
                get { return (this.Entity != null ? this.Entity.CompanyId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.CompanyId, value))
                        {
                            this.Entity.CompanyId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.CompanyId);
                    }
                }
            }


            /// <summary>
            /// Equals below compares view models by this value alone, so changing it changes which
            /// instances count as equal.
            /// </summary>
            public System.String InspectionId
            {
                get { return (this.Entity != null ? this.Entity.InspectionId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.InspectionId, value))
                        {
                            this.Entity.InspectionId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.InspectionId);
                    }
                }
            }


            public System.String InspectionType
            {
                get { return (this.Entity != null ? this.Entity.InspectionType : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.InspectionType, value))
                        {
                            this.Entity.InspectionType = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.InspectionType);
                    }
                }
            }


            public System.String InspectionTypeId
            {
                get { return (this.Entity != null ? this.Entity.InspectionTypeId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.InspectionTypeId, value))
                        {
                            this.Entity.InspectionTypeId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.InspectionTypeId);
                    }
                }
            }


            public System.String Location
            {
                get { return (this.Entity != null ? this.Entity.Location : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.Location, value))
                        {
                            this.Entity.Location = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.Location);
                    }
                }
            }


            public System.String VesselId
            {
                get { return (this.Entity != null ? this.Entity.VesselId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VesselId, value))
                        {
                            this.Entity.VesselId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VesselId);
                    }
                }
            }


            public System.Int32 Totalfindings
            {
                // With no entity this returns 0, which cannot be told apart from an entity that
                // really holds 0.
                get { return (this.Entity != null ? this.Entity.Totalfindings : default(System.Int32)); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Both ints are boxed and compared by value: with Entity.Totalfindings at
                        // 3, setting 3 only notifies, while setting 5 stores 5, calls
                        // AddConditionalIsDirty and notifies.
                        if (!object.Equals(this.Entity.Totalfindings, value))
                        {
                            this.Entity.Totalfindings = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.Totalfindings);
                    }
                }
            }


            public System.Int32 TotalOutstanding
            {
                get { return (this.Entity != null ? this.Entity.TotalOutstanding : default(System.Int32)); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.TotalOutstanding, value))
                        {
                            this.Entity.TotalOutstanding = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.TotalOutstanding);
                    }
                }
            }


            public System.Int32 TotalOverdue
            {
                get { return (this.Entity != null ? this.Entity.TotalOverdue : default(System.Int32)); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.TotalOverdue, value))
                        {
                            this.Entity.TotalOverdue = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.TotalOverdue);
                    }
                }
            }
        #endregion Properties

        #region Constructors

            /// <summary>
            /// Wraps an existing entity with isStartMarkingDirty set to true.
            /// </summary>
            public InspectionSummaryViewModel(InspectionSummary entity, INavigationContext context) : this(entity, context, true)
            {
            }

            /// <summary>
            /// The third base argument is false here for a supplied entity, and true in the
            /// constructors that create a new InspectionSummary.
            /// </summary>
            public InspectionSummaryViewModel(InspectionSummary entity, INavigationContext context,
                bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
            }

            public InspectionSummaryViewModel(INavigationContext context) : this(context, true)
            {
            }

            /// <summary>
            /// Starts from a freshly constructed InspectionSummary, so properties return that DTO's
            /// initial values rather than the null-entity fallbacks.
            /// </summary>
            public InspectionSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new InspectionSummary(), context, true, isStartMarkingDirty, true)
            {
            }

            /// <summary>
            /// Runs only the base default constructor; whether an entity is then present depends on
            /// the base, and the null checks keep property access working either way.
            /// </summary>
            public InspectionSummaryViewModel()
            {
            }
        #endregion Constructors

        #region Custom Methods

            /// <summary>
            /// This overload takes the view model type and does not override Equals(object), so
            /// callers going through object get the inherited Equals(object) instead. vm must not
            /// be null, since vm.InspectionId is read directly and would throw
            /// NullReferenceException. Two view models without entities compare equal because both
            /// InspectionIds read as null.
            /// </summary>
            public bool Equals(InspectionSummaryViewModel vm) {
                return Object.Equals(vm.InspectionId, this.InspectionId);
            }
        #endregion Custom Methods
    }
}
