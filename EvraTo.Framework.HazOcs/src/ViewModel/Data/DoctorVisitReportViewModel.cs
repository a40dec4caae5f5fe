/*
 * Wraps one DoctorVisitReport entity as a bindable row whose seven string properties read from and
 * write straight to that entity, with no copy kept in the view model. Every getter returns null
 * while there is no entity, and every setter then does nothing at all. With an entity present,
 * each setter compares the new value with the stored one before writing and raises PropertyChanged
 * after any assignment, changed or not.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// One row of the doctor's visit grid: a medical limitation and the visit type chosen for it.
    /// Each setter writes straight to the wrapped entity and marks the row dirty only on a change.
    /// </summary>
    public class DoctorVisitReportViewModel : BaseEntityWrapper<DoctorVisitReport>
    {
        #region Constructor

        /// <summary>
        /// Passes the entity and context to the base wrapper together with the flags false and
        /// true; the constructor adds nothing of its own.
        /// </summary>
        public DoctorVisitReportViewModel(DoctorVisitReport entity, INavigationContext context)
            : base(entity, context, false, true)
        {
        }

        #endregion

        #region Properties

        public string ImrId
        {
            // A missing entity reads as null instead of throwing, so bindings evaluated before an
            // entity exists get null.
            get { return Entity != null ? Entity.ImrId : default(string); }
            set
            {
                // With no entity the assignment is dropped, with no dirty mark and no change
                // notification.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // writing "A" over "A", or null over null, leaves the dirty state untouched.
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after any assignment on a non-null entity, even an unchanged one, so
                    // bound controls re-read the value.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string MmrId
        {
            get { return Entity != null ? Entity.MmrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MmrId, value))
                    {
                        Entity.MmrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MmrId);
                }
            }
        }

        public string MmvId
        {
            get { return Entity != null ? Entity.MmvId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MmvId, value))
                    {
                        Entity.MmvId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MmvId);
                }
            }
        }

        public string LimitationId
        {
            get { return Entity != null ? Entity.LimitationId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LimitationId, value))
                    {
                        Entity.LimitationId = value;
                        // Setting LimitationId does not touch Limitation; a caller changing the
                        // choice must set both to keep the id and its text in step.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LimitationId);
                }
            }
        }

        public string Limitation
        {
            get { return Entity != null ? Entity.Limitation : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Limitation, value))
                    {
                        Entity.Limitation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Limitation);
                }
            }
        }

        public string TypeId
        {
            get { return Entity != null ? Entity.TypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        // TypeId and Type are likewise independent, so both must be set together
                        // when the visit type changes.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        public string Type
        {
            get { return Entity != null ? Entity.Type : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Type);
                }
            }
        }

        #endregion
    }
}
