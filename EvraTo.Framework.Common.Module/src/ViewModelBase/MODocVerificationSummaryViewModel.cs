/*
 * Wraps a MODocVerificationSummary entity for binding and exposes its AwaitingValidationCount. A
 * change is written through to the entity, the wrapper is marked dirty only when the value
 * actually differs, and a notification is raised on each assignment while an entity exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MODocVerificationSummaryViewModel : BaseEntityWrapper<MODocVerificationSummary>
    {
        #region Properties
        public int AwaitingValidationCount
        {
            get
            {
                // Returns 0 instead of null when no entity is wrapped, which keeps the property a
                // plain int.
                return this.Entity?.AwaitingValidationCount ?? 0;
            }
            set
            {
                // Without an entity, the assignment is discarded and no notification is raised.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AwaitingValidationCount, value))
                    {
                        this.Entity.AwaitingValidationCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AwaitingValidationCount);
                }
            }
        }
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Starts from a newly created summary and passes four arguments to the base, one fewer
        /// than the detail view model's equivalent constructor.
        /// </summary>
        public MODocVerificationSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MODocVerificationSummary(), context, true, isStartMarkingDirty)
        {
        }

        public MODocVerificationSummaryViewModel(MODocVerificationSummary entity, INavigationContext context)
            : base(entity, context)
        {
        }
        #endregion
    }
}
