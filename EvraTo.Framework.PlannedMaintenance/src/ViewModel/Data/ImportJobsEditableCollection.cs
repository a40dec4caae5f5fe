/*
 * An editable collection of import job detail rows that loads nothing on refresh and accepts every
 * item on validation; its only added behaviour is clearing an item's dirty flag when an edit is
 * cancelled.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#pragma warning disable 1591

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ImportJobsEditableCollection : BaseEditableCollection<ImportJobDetailViewModel>
    {

        public ImportJobsEditableCollection(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {
        }

        public ImportJobsEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Returns a task that has already completed, so a refresh leaves the current rows as
            // they are.
            return Task.FromResult<ImportJobDetailViewModel>(null);
        }

        public override object Create()
        {
            return base.Create();
        }

        protected override void UpdateItem(ImportJobDetailViewModel item)
        {
            base.UpdateItem(item);
        }

        protected override void Cancel(ImportJobDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The dirty state is cleared before the base cancel runs, so a cancelled row no longer
            // reports changes.
            if (item != null)
                item.ClearIsDirty();

            base.Cancel(item, oldValues);
        }

        protected override bool ValidateItem(ImportJobDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Every item passes validation, whatever its values.
            return true;
        }
    }
}

#pragma warning restore 1591
