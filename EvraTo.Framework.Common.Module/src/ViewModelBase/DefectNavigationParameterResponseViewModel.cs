/*
 * Mirrors two optional dates of a DefectNavigationParameterResponse onto its wrapped Entity. Each
 * setter uses the same steps: guard the write, check for a change, call AddConditionalIsDirty,
 * then raise the notification.
 */
#region Using Directives

using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DefectNavigationParameterResponse. Both dates read as null with no entity attached,
    /// and writes are ignored until one is set.
    /// </summary>
    public partial class DefectNavigationParameterResponseViewModel : BaseEntityWrapper<DefectNavigationParameterResponse>
    {
        #region Properties

        public DateTime? OriginalDueDate
        {
            get
            {
                // The null default leaves the result null, so a binding cannot tell a missing
                // entity from an unset due date.
                return Entity?.OriginalDueDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        // Clearing a set date to null counts as a change and reaches this call,
                        // but setting null over null does not.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        public DateTime? EstimatedCompletionDate
        {
            get
            {
                return Entity?.EstimatedCompletionDate ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedCompletionDate, value))
                    {
                        Entity.EstimatedCompletionDate = value;
                        AddConditionalIsDirty();
                    }
                    // An equal value still raises this, but nothing is raised while no entity is
                    // attached.
                    RaisePropertyChanged(() => EstimatedCompletionDate);
                }
            }
        }

        #endregion
    }
}
