/*
 * Holds the editable rank rows that record man hours for a reported job. Constructors seed rows
 * from a work order or a rank list and store a callback that the owner uses to learn of changes;
 * updates and new rows invoke it. Validation marks rows whose rank repeats another row's, and
 * refreshing loads nothing, so rows come only from seeding and Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Input;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources.Culture;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

public class JobHoursDetailCollectionViewModel : BaseEditableCollection<WorkOrderRankViewModel>
{
    public JobHoursDetailCollectionViewModel(INavigationContext context, Action onValueChanged, ReportWorkOrder? workOrder) : base(context)
    {
        if (workOrder != null)
        {
            var workRanks = false;
            if (workOrder.WorkOrderRanks != null && workOrder.WorkOrderRanks.Any())
            {
                this.AddRange(workOrder.WorkOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)
                {
                    IsFromRwd = true
                }));
                // True when some existing rank carries the work order's responsibility rank ID; a
                // blank responsibility ID keeps it false.
                workRanks = workOrder.WorkOrderRanks.Any(x => !string.IsNullOrWhiteSpace(workOrder.ResponsibilityRankId) && x.RnkId == workOrder.ResponsibilityRankId);
            }

            // Adds the responsibility rank with 0 hours when no row has it: ranks A and B with
            // responsibility C give rows A, B and C, while responsibility A adds nothing. With no
            // ranks at all it becomes the only row.
            if (!string.IsNullOrWhiteSpace(workOrder.ResponsibilityRankId) && !workRanks)
            {
                Add(new WorkOrderRankViewModel(new WorkOrderRank
                {
                    RankDescription = workOrder.ResponsibilityRank,
                    RnkId = workOrder.ResponsibilityRankId,
                    ManHours = 0
                }, context)
                {
                    IsFromRwd = true
                });
            }
        }

        OnValueChanged = onValueChanged;
    }

    public JobHoursDetailCollectionViewModel(INavigationContext context, Action onValueChanged, List<WorkOrderRank>? workOrderRanks) : base(context)
    {
        if (workOrderRanks != null && workOrderRanks.Any())
        {
            this.AddRange(workOrderRanks.Select(x => new WorkOrderRankViewModel(x, NavigationContext)
            {
                IsFromRwd = true
            }));

        }

        OnValueChanged = onValueChanged;
    }

    /// <summary>
    /// Parameterless constructor for designers; outside design mode it stays empty, and
    /// OnValueChanged remains null so RaiseValueChanged does nothing.
    /// </summary>
    public JobHoursDetailCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
    {
        if (IsInDesignMode)
        {
            Add(new WorkOrderRankViewModel(new WorkOrderRank
            {
                RankDescription = "1st Engineer",
                ManHours = 10
            }, NavigationContext));
        }
    }

    public Action? OnValueChanged;

    private void RaiseValueChanged()
    {
        if (OnValueChanged != null)
        {
            OnValueChanged();
        }
    }

    protected override void UpdateItem(WorkOrderRankViewModel item)
    {
        base.UpdateItem(item);
        RaiseValueChanged();
    }

    protected override bool ValidateItem(WorkOrderRankViewModel item, IDictionary<string, object?> oldValues)
    {
        if (Items != null && Items.Any())
        {
            // Another row with the same non-blank RnkId marks the item as a duplicate; two rows
            // with rank A give true, while blank IDs are never duplicates.
            item.IsDuplicate = Items.Any(x => !x.Equals(item) && !string.IsNullOrWhiteSpace(item.RnkId) &&  x.RnkId == item.RnkId);
        }

        return item.Validate();
    }

    public override Task RefreshItems(CancellationToken token)
    {
        // Completes at once without touching the rows.
        return Task.FromResult<WorkOrderRankViewModel?>(null);
    }

    public override object Create()
    {
        // The callback fires before the new, empty rank row is returned.
        RaiseValueChanged();
        return new WorkOrderRankViewModel(new WorkOrderRank(), NavigationContext)
        {
            IsFromRwd = true
        };
    }

    public override void Cleanup()
    {
        // Dropping the callback stops the collection from reaching its owner after release.
        if (OnValueChanged != null)
        {
            OnValueChanged = null;
        }

        base.Cleanup();
    }
}
