/*
 * Wraps one MOEmbarkDisEmbarkSummary entity so a bound view can read and edit its eight nullable
 * counts. Every property reads and writes the wrapped Entity directly and keeps no copy of its
 * own. Each setter follows the same order: it checks that an entity exists, compares the new value
 * with the stored one, writes the value and calls AddConditionalIsDirty only when they differ, and
 * then raises change notification. The constructor only forwards the entity and navigation context
 * to BaseEntityWrapper, so nothing is derived or cached here.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields, so the wrapped Entity is the only state these properties use.
    /// </summary>
    public class MOEmbarkDisEmbarkSummaryViewModel : BaseEntityWrapper<MOEmbarkDisEmbarkSummary>
    {
       


        #region Properties

        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.ContractSignedCount" property
        /// </summary>
        public int? ContractSignedCount
        {
            // With no entity the getter returns null, the same result as an entity whose count is
            // unset, so a caller cannot tell the two cases apart from this value.
            get { return Entity != null ? Entity.ContractSignedCount : null; }
            set
            {
                // With no entity, an assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // Object.Equals on boxed int? values treats null and null as equal but null
                    // and 0 as different, so going from empty to zero counts as a change.
                    if (!Object.Equals(Entity.ContractSignedCount, value))
                    {
                        Entity.ContractSignedCount = value;
                        // This is reached only on a real change, so assigning the value already
                        // stored never calls AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    // Notification sits outside the equality check, so bindings refresh on every
                    // assignment while an entity exists, even when the value is unchanged.
                    RaisePropertyChanged(() => ContractSignedCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.ContractPendingCount" property
        /// </summary>
        public int? ContractPendingCount
        {
            get { return Entity != null ? Entity.ContractPendingCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractPendingCount, value))
                    {
                        Entity.ContractPendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractPendingCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.NewHireCount" property
        /// </summary>
        public int? NewHireCount
        {
            get { return Entity != null ? Entity.NewHireCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewHireCount, value))
                    {
                        Entity.NewHireCount = value;
                        AddConditionalIsDirty();
                    }
                    // Same pattern as ContractSignedCount: skipped without an entity, marked only
                    // on change, notified on every assignment.
                    RaisePropertyChanged(() => NewHireCount);
                }
            }

        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.PromotionCount" property
        /// </summary>
        public int? PromotionCount
        {
            get { return Entity != null ? Entity.PromotionCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PromotionCount, value))
                    {
                        Entity.PromotionCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.SignedOnCount" property
        /// </summary>
        public int? SignedOnCount
        {
            get { return Entity != null ? Entity.SignedOnCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedOnCount, value))
                    {
                        Entity.SignedOnCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedOnCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.SignedOffCount" property
        /// </summary>
        public int? SignedOffCount
        {
            get { return Entity != null ? Entity.SignedOffCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignedOffCount, value))
                    {
                        Entity.SignedOffCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignedOffCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.MissingTravelCount" property
        /// </summary>
        public int? MissingTravelCount
        {
            get { return Entity != null ? Entity.MissingTravelCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MissingTravelCount, value))
                    {
                        Entity.MissingTravelCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MissingTravelCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.EmbarkDisEmbarkSummary.AvailabilityCount" property
        /// </summary>
        public int? AvailabilityCount
        {
            get { return Entity != null ? Entity.AvailabilityCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AvailabilityCount, value))
                    {
                        Entity.AvailabilityCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailabilityCount);
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the entity straight to the base without any initialisation, unlike the other
        /// summary view models that have a constructor creating their own entity.
        /// </summary>
        public MOEmbarkDisEmbarkSummaryViewModel(MOEmbarkDisEmbarkSummary entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
