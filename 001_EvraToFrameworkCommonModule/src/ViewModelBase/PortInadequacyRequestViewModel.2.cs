using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for the <see cref="PortInadequacyRequest"/> class.
    /// </summary>
    public partial class PortInadequacyRequestViewModel : BaseEntityWrapper<PortInadequacyRequest>
	{
        #region Methods

        /// <summary>
        /// The port passed in becomes the lookup's initial item. PortId itself is written only by
        /// the selection callback.
        /// </summary>
        public void InitLookup(string portId, string portName, string countryCode, string countryName)
        {
            PortLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail { PortIdentifier = portId, PortName = portName, CountryCode = countryCode, CountryName = countryName }), null, PortLookupOnSelectedItemChanged);

        }

        private void PortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            // A selection with a blank identifier leaves PortId unchanged, while a missing
            // selection clears it.
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortId = port.Entity.PortIdentifier;

                }
            }
            else
            {
                PortId = null;
            }
        }
        #region Override Methods

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned up before base.Cleanup runs.
            if (PortLookup != null)
            {
                PortLookup.Cleanup();
                PortLookup = null;
            }

            base.Cleanup();
        }

        private void OnLocationChanging(ref string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                value = null;
            }
            else
            {
                value = value.Trim();
            }
        }

        /// <summary>
        /// A value later than EndDate pushes EndDate out by one month from the new start. Neither
        /// date is moved when either one is null.
        /// </summary>
        private void OnStartDateChanging(ref DateTime? value)
        {
            if (value.HasValue && EndDate.HasValue && value.Value > EndDate.Value)
            {
                EndDate = value.Value.AddMonths(1);
            }
        }

        /// <summary>
        /// A value earlier than StartDate pulls StartDate back by one month from the new end.
        /// </summary>
        private void OnEndDateChanging(ref DateTime? value)
        {
            if (value.HasValue && StartDate.HasValue && value.Value < StartDate.Value)
            {
                StartDate = value.Value.AddMonths(-1);
            }
        }  

        #endregion

        #endregion
    }
}
