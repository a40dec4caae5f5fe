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
    #endregion Fields
    #region Private Method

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
    #endregion Properties
    #region Init

    #endregion Init
}

#endregion CertificateReportWorkOrderViewModel
