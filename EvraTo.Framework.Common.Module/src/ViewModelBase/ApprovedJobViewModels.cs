using Contracts = EvraTo.Contracts;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using Enums = EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region ApprovedJobDetailsButtonsViewModel

public partial class ApprovedJobDetailsButtonsViewModel : BaseViewModel
{

    #region Fields
    #endregion Fields
    #region Methods

    #endregion Methods
}

#endregion ApprovedJobDetailsButtonsViewModel

#region AssociatedJobViewModel

public partial class AssociatedJobViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.AssociatedJob>
{

    #region Fields
    #endregion Fields
    #region Properties
    #endregion Properties
}

#endregion AssociatedJobViewModel
