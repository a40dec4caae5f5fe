/*
 * Adds selection state and a formatted vessel age to the vessel details view model. Selection can
 * be set internally with only a binding notification, while IsSelectedChanged subscribers are
 * notified through RaiseIsSelectedChanged. Cleanup detaches every subscriber before the base
 * teardown.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignMaintainerVesselDetailsViewModel
    {
        private bool? _isSelected;

        public event EventHandler IsSelectedChanged;

        private double? _vesselAge;
        /// <summary>
        /// Formats with N0 and adds "s" only above 1: 10 gives "10 years", 1 gives "1 year", 0
        /// gives "0 year", and null gives an empty string.
        /// </summary>
        public string VesselAgeStringFormatted => VesselAge == null ? string.Empty : $"{VesselAge.Value.ToString("N0")} year{((VesselAge > 1) ? "s" : string.Empty)}";

        /// <summary>
        /// Notifies bindings without calling RaiseIsSelectedChanged, so IsSelectedChanged
        /// subscribers are not told.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                // Each delegate in the invocation list is removed before the event field is set to
                // null.
                foreach (EventHandler item in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= item;
                }

                IsSelectedChanged = null;
            }
            base.Cleanup();
        }

        public double? VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }
    }
}
