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


    #endregion PureVirtual Implementation
    #region Properties
    #endregion Properties
    #region Init

    #endregion Init
}

#endregion CertificateReportWorkOrderViewModel
