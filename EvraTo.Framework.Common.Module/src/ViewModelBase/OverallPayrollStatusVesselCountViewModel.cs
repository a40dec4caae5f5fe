/*
 * Presents an OverallPayrollStatusVesselCount entity to bindings as ten integer counts: eight tied
 * to payroll stages, plus a vessel total and an off-signer crew total. All ten properties share
 * one shape. Each reads through to the entity with 0 as the fallback and writes back only when an
 * entity is attached. A write of a differing value stores it and calls AddConditionalIsDirty, and
 * property-changed is raised afterwards whether the value differed or not. Nothing in the class
 * links one count to another, and the constructor only passes its three arguments to the base
 * wrapper.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// Vessel counts for each payroll stage, along with total vessel and off-signer crew counts.
    /// Every value reads 0 when no entity is attached.
    /// </summary>
    public class OverallPayrollStatusVesselCountViewModel : BaseEntityWrapper<OverallPayrollStatusVesselCount>
    {
        #region Public Properties

        /// <summary>
        /// Each count stands alone; the wrapper does not recompute totals or check that the stage
        /// counts sum to TotalVesselCount.
        /// </summary>
        public int OnBoardTransPendingFromVesselCount
        {
            // With no entity the getter returns 0 rather than throwing, so bindings can be made
            // before an entity is present.
            get { return Entity != null ? Entity.OnBoardTransPendingFromVesselCount : 0; }
            set
            {
                // The null check guards the whole setter, so even the change event is skipped when
                // no entity is attached.
                if (Entity != null)
                {
                    // Compares boxed ints by value, so a repeated value such as 3 over 3 leaves
                    // the dirty state as it was.
                    if (!object.Equals(Entity.OnBoardTransPendingFromVesselCount, value))
                    {
                        Entity.OnBoardTransPendingFromVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    // This line sits outside the inequality test, so rewriting the same count
                    // still refreshes every binding on this property.
                    RaisePropertyChanged(() => OnBoardTransPendingFromVesselCount);
                }
            }
        }

        public int AwaitingReviewInOfficeCount
        {
            // Each stage count raises change notification only for itself, so a view that shows a
            // sum must listen to every stage property.
            get { return Entity != null ? Entity.AwaitingReviewInOfficeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwaitingReviewInOfficeCount, value))
                    {
                        Entity.AwaitingReviewInOfficeCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AwaitingReviewInOfficeCount);
                }
            }
        }

        public int PayrollProcessingInProgressCount
        {
            // Counts are plain ints with no lower bound, so a negative in-progress count is stored
            // and shown as given.
            get { return Entity != null ? Entity.PayrollProcessingInProgressCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrollProcessingInProgressCount, value))
                    {
                        Entity.PayrollProcessingInProgressCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollProcessingInProgressCount);
                }
            }
        }

        public int PartialProcessedCount
        {
            // This wrapper never moves a count from one stage to another; the partial count
            // changes only when this setter is called.
            get { return Entity != null ? Entity.PartialProcessedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartialProcessedCount, value))
                    {
                        Entity.PartialProcessedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartialProcessedCount);
                }
            }
        }

        /// <summary>
        /// The spelling of this property name must match the entity member and any binding paths
        /// that use it.
        /// </summary>
        public int PayrollProcesssedReviewPendingCount
        {
            get { return Entity != null ? Entity.PayrollProcesssedReviewPendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrollProcesssedReviewPendingCount, value))
                    {
                        Entity.PayrollProcesssedReviewPendingCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollProcesssedReviewPendingCount);
                }
            }
        }

        public int ReadyToGeneratePaySlipCount
        {
            // Loading a fresh set of counts takes one setter call per property, and each call can
            // mark the wrapper dirty on its own.
            get { return Entity != null ? Entity.ReadyToGeneratePaySlipCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadyToGeneratePaySlipCount, value))
                    {
                        Entity.ReadyToGeneratePaySlipCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReadyToGeneratePaySlipCount);
                }
            }
        }

        public int PaySlipGeneratedCount
        {
            get { return Entity != null ? Entity.PaySlipGeneratedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaySlipGeneratedCount, value))
                    {
                        Entity.PaySlipGeneratedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PaySlipGeneratedCount);
                }
            }
        }

        public int PayrollPeriodClosedCount
        {
            // The closed-period count is read from the entity on every access; the wrapper caches
            // no value.
            get { return Entity != null ? Entity.PayrollPeriodClosedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrollPeriodClosedCount, value))
                    {
                        Entity.PayrollPeriodClosedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayrollPeriodClosedCount);
                }
            }
        }

        /// <summary>
        /// Stored as supplied. If it is not updated together with the stage counts, the dashboard
        /// can show a total that differs from their sum.
        /// </summary>
        public int TotalVesselCount
        {
            get { return Entity != null ? Entity.TotalVesselCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalVesselCount, value))
                    {
                        // Storing a total here raises no change events for the stage counts, and
                        // setting a stage count raises none for the total.
                        Entity.TotalVesselCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalVesselCount);
                }
            }
        }

        /// <summary>
        /// Off-signer crew are counted apart from vessels and are not part of the per-stage counts.
        /// </summary>
        public int TotalOffsignerCrewCount
        {
            get { return Entity != null ? Entity.TotalOffsignerCrewCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalOffsignerCrewCount, value))
                    {
                        // Written separately from TotalVesselCount; a zero here says nothing about
                        // the vessel total.
                        Entity.TotalOffsignerCrewCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalOffsignerCrewCount);
                }
            }
        }
        #endregion

        /// <summary>
        /// The only constructor takes the entity from the caller and adds no validation, so every
        /// setter accepts any int, negative ones included.
        /// </summary>
        public OverallPayrollStatusVesselCountViewModel(OverallPayrollStatusVesselCount entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
