/*
 * Wraps a port inadequacy request and keeps its date range in order while it is edited. InitLookup
 * must be called to create the port lookup, whose selection callback writes the chosen port
 * identifier back into PortId. Start and end dates pass through changing hooks that push the other
 * date one month away when the new value would cross it. Cleanup disposes of the lookup before the
 * base cleanup.
 */
#region

using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortInadequacyRequestViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.PortInadequacyRequest>
    {
        #region Methods

        #region Form Event

        #region Methods
        #region Public
        /// <summary>
        /// InitLookup
        /// </summary>
        public void InitLookup(string portId, string portName, string countryCode, string countryName)
        {
            // The lookup starts on the given port, so an existing request shows its saved port;
            // selections made later arrive in PortLookupOnSelectedItemChanged.
            PortLookup = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.PortDetail { PortIdentifier =portId, PortName =portName,CountryCode =countryCode,CountryName =countryName }), null, PortLookupOnSelectedItemChanged);
        }
        #endregion
        /// <summary>
        /// PortLookupOnSelectedItemChanged
        /// </summary>
        private void PortLookupOnSelectedItemChanged(PortLookupWrapper port)
        {
            // A cleared selection empties PortId, but a selected port with a blank identifier
            // leaves the previous PortId unchanged.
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
        
        /// <summary>
        /// Called when view model [cleanup].
        /// </summary>
        public override void Cleanup()
        {
            // The lookup is cleaned up and released before the base class so its callback stops
            // updating this wrapper.
            if (PortLookup != null)
            {
                PortLookup.Cleanup();
                PortLookup = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion

        #endregion

        PortLookupControlViewModel _portLookup;

        #region Entity Properties

        public System.DateTime? StartDate
        {
            #region Getter & Setter

            get { return Entity != null ? Entity.StartDate : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the equality check and may move EndDate first; because
                    // that goes through the EndDate setter, its own hook compares against the
                    // start date that is still stored.
                    OnStartDateChanging(ref value);
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }

            #endregion
        }

        public System.DateTime? EndDate
        {
            #region Getter & Setter

            get { return Entity != null ? Entity.EndDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Mirror of StartDate: an end date earlier than the stored start pulls the
                    // start back before the end is stored.
                    OnEndDateChanging(ref value);
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }

            #endregion
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [location changing].
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnLocationChanging(ref string value)
        {
            // Blank text is stored as null and other text is trimmed, for example "  abc " becomes
            // "abc".
            if (String.IsNullOrWhiteSpace(value))
            {
                value = null;
            }
            else
            {
                value = value.Trim();
            }
        }

        /// <summary>
        /// Called when [start date changing].
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnStartDateChanging(ref DateTime? value)
        {
            // Example: with an end of 1 March, setting the start to 15 March moves the end to 15
            // April, so the range stays ordered; equal dates are left alone.
            if (value.HasValue && EndDate.HasValue && value.Value > EndDate.Value)
            {
                EndDate = value.Value.AddMonths(1);
            }
        }

        /// <summary>
        /// Called when [end date changing].
        /// </summary>
        /// <param name="value">The value.</param>
        private void OnEndDateChanging(ref DateTime? value)
        {
            // Example: with a start of 20 January, setting the end to 10 January moves the start
            // to 10 December, one month earlier.
            if (value.HasValue && StartDate.HasValue && value.Value < StartDate.Value)
            {
                StartDate = value.Value.AddMonths(-1);
            }
        }

        #endregion
    }
}
