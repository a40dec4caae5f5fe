/*
 * Copies each entity volume into its nullable screen field, MaxVol or DischargeRejectedVol, when
 * the MaxVolume or DischargeRejectedVolume setter sees a real change.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for the <see cref="PortInadequacyRecords"/> class.
    /// </summary>
    public partial class PortInadequacyRecordsViewModel : BaseEntityWrapper<PortInadequacyRecords>
	{

        #region Methods

        private void OnMaxVolumeChanged()
        {
            // Unlike OnInitialised, a zero volume is copied here as 0 rather than shown blank.
            MaxVol = MaxVolume;
        }

        private void OnDischargeRejectedVolumeChanged()
        {
            DischargeRejectedVol = DischargeRejectedVolume;
        }
        #endregion
    }
}
