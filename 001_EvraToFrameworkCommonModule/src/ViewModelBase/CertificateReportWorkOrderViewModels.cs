using Contracts = EvraTo.DataServices.Shared.Contracts;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using Enums = EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading;
using System.Threading.Tasks;
using ContractsCustom = EvraTo.Contracts.Custom;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region CertificateReportWorkOrderViewModel

public partial class CertificateReportWorkOrderViewModel : BaseEntityWrapper<ContractsCustom.PlannedMaintenance.CertificateReportWorkOrder>
{
    #region Fields
    private bool _isRunningHrsRangeWorkOrder;
    private bool _isCalendarRangeWorkOrder; private bool _isInRangeWorkOrder;
    #endregion Fields

    #region Private Method

    private void CreateValidation()
    {
        // An empty message means valid.
        AddPropertyValidation(() => WorkDoneDate, () => WorkDoneDate.HasValue ? string.Empty : "Work done date cannot be blank.");
        // The length is counted after trimming, so "  ab  " fails and "abcd" passes.
        AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(Remarks) ? "Remarks and findings cannot be blank." : (Remarks.Trim().Length >= 4 ? string.Empty : "Remarks and findings should be of atleast 4 characters."));
    }

    #endregion Private Method

    #region PureVirtual Implementation

    /// <summary>
    /// Reports the work order to the vessel service with the second argument set to true. On
    /// failure or a null reply it returns null rather than throwing.
    /// </summary>
    protected override async Task<Contracts.UpdateResponse<ContractsCustom.PlannedMaintenance.CertificateReportWorkOrder>> ExecuteSave(ContractsCustom.PlannedMaintenance.CertificateReportWorkOrder entity, CancellationToken token)
    {
        var result = await VMService.DataService.VesselServiceCoreAPI.ReportCertificateWorkOrder(entity, true, token);

        if (result is not null && result.OperationSuccess)
        {
            // The new history id goes onto Entity, while the response carries the entity passed
            // in. The two are the same object only if the caller passed Entity.
            Entity.WorkOrderHistoryId = result.Result.WorkOrderHistoryId;
            return new Contracts.UpdateResponse<ContractsCustom.PlannedMaintenance.CertificateReportWorkOrder>()
            {
                Result = entity,
            };
        }
        else return null;
    }

    #endregion PureVirtual Implementation

    #region Properties

    public DateTime? DueDate
    {
        get => Entity?.DueDate;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.DueDate, value))
            {
                Entity.DueDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => DueDate);
        }
    }

    public DateTime? LastCompletedDate
    {
        get => Entity?.LastCompletedDate;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.LastCompletedDate, value))
            {
                Entity.LastCompletedDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => LastCompletedDate);
        }
    }

    public DateTime? WorkDoneDate
    {
        get => Entity?.WorkDoneDate;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.WorkDoneDate, value))
            {
                Entity.WorkDoneDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => WorkDoneDate);
        }
    }

    public DateTime? OriginalDueDate
    {
        get => Entity?.OriginalDueDate;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.OriginalDueDate, value))
            {
                Entity.OriginalDueDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => OriginalDueDate);
        }
    }

    public int? FromRangeIntervalValue
    {
        get => Entity?.FromRangeIntervalValue;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.FromRangeIntervalValue, value))
            {
                Entity.FromRangeIntervalValue = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FromRangeIntervalValue);
        }
    }

    public DateTime? FromDueDate
    {
        get => Entity?.FromDueDate;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.FromDueDate, value))
            {
                Entity.FromDueDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => FromDueDate);
        }
    }

    public bool? IsComponentActiveWhileRWD
    {
        get => Entity?.IsComponentActiveWhileRWD;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.IsComponentActiveWhileRWD, value))
            {
                Entity.IsComponentActiveWhileRWD = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => IsComponentActiveWhileRWD);
        }
    }
    #endregion Properties

    #region Init

    /// <summary>
    /// Works out the range flags from the interval type once and then adds validation. A blank type
    /// gives false for all three flags.
    /// </summary>
    private void OnInitialised()
    {
        _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == Enumerations.EnumsHelper.GetKeyValue(Enums.ScheduleJobIntervalType.RunningHrsRange);
        RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

        _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(JobIntervalTypeId) && JobIntervalTypeId == Enumerations.EnumsHelper.GetKeyValue(Enums.ScheduleJobIntervalType.CalenderHrsRange);
        RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

        // In range means either a running hours range or a calendar range.
        _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
        RaisePropertyChanged(() => IsInRangeWorkOrder);

        CreateValidation();
    }

    #endregion Init
}

#endregion CertificateReportWorkOrderViewModel
