/*
 * Holds the job-to-component mappings chosen by the user as an editable list that never loads data
 * of its own. Every edit is accepted without checks. Cancelling an edit clears the item's dirty
 * flag before the base class handles the cancel with the saved old values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SelectedJobsEditableCollection : BaseEditableCollection<JobComponentMappingDetailViewModel>
    {
        public SelectedJobsEditableCollection(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Parameterless form built on the design-time navigation context.
        /// </summary>
        public SelectedJobsEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                
            }
        }

        /// <summary>
        /// Nothing to load, so the task completes at once.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<JobComponentMappingDetailViewModel>(null);
        }

        public override object Create()
        {
            return base.Create();
        }

        protected override void UpdateItem(JobComponentMappingDetailViewModel item)
        {
            base.UpdateItem(item);
        }

        protected override void Cancel(JobComponentMappingDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The null-conditional lets a null item skip the clearing and still reach the base
            // cancel; for a real item the dirty flag is cleared before the old values are handed
            // on.
            item?.ClearIsDirty();
            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(JobComponentMappingDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Always true, so this collection never rejects an edit.
            return true;
        }
    }
}
