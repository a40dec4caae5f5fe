/*
 * Wraps an AdvancedNotificationsRequest entity for data binding. Each property reads from and
 * writes through to the entity, calls AddConditionalIsDirty only when the stored value really
 * changes, and raises a change notification. A port lookup child view model, built by InitLookup,
 * pushes the chosen port's identifier into Port. The start and end date setters shift the opposite
 * date so the range stays ordered. Cleanup releases the lookup before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AdvancedNotificationsRequestViewModel : BaseEntityWrapper<AdvancedNotificationsRequest>
    {
        private PortLookupControlViewModel _portLookupControl;

        /// <summary>
        /// Seeds the lookup with a PortDetail built from the given values and replaces whatever
        /// PortLookupControl held before. Port is only fed from the lookup once this has been
        /// called.
        /// </summary>
        public void InitLookup(string portId, string portName, string countryCode, string countryName)
        {
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, new PortLookupWrapper(new PortDetail
            {
                PortIdentifier = portId, PortName = portName, CountryCode = countryCode, CountryName = countryName
            }), null, PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// A selection whose identifier is blank or whitespace leaves Port as it was. A null
        /// wrapper or a wrapper with a null entity clears Port.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    Port = port.Entity.PortIdentifier;
                }
            }
            else
            {
                Port = null;
            }
        }

        public string Port
        {
            get { return Entity?.Port; }
            set
            {
                // While Entity is null the value is dropped and no notification is raised.
                if (Entity != null)
                {
                    if (!Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound controls re-read it.
                    RaisePropertyChanged(() => Port);
                }
            }
        }

        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check and may rewrite EndDate while
                    // Entity.StartDate still holds the old start.
                    OnStartDateChanging(ref value);

                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    OnEndDateChanging(ref value);

                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Cleans up the lookup and nulls it, so a second Cleanup call skips it.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Normalises input before the equality check: "  A " becomes "A", and empty or
        /// whitespace-only text becomes null.
        /// </summary>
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

        private void OnStartDateChanging(ref DateTime? value)
        {
            // Example: if the end is the 1st and the start is set to the 10th of the same month,
            // the end moves to the 10th of the next month. The nested EndDate set then sees the
            // old, earlier start and makes no further change.
            if (value.HasValue && EndDate.HasValue && value.Value > EndDate.Value)
            {
                EndDate = value.Value.AddMonths(1);
            }
        }

        private void OnEndDateChanging(ref DateTime? value)
        {
            // Mirrors the start rule: an end set before the current start pulls the start back to
            // one month before the new end. The value being assigned is never altered.
            if (value.HasValue && StartDate.HasValue && value.Value < StartDate.Value)
            {
                StartDate = value.Value.AddMonths(-1);
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        public string Location
        {
            get { return Entity == null ? default(string) : Entity.Location; }
            set
            {
                if (Entity != null)
                {
                    OnLocationChanging(ref value);
                    if (!Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public bool ShowDeleted
        {
            get { return Entity == null ? default(bool) : Entity.ShowDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShowDeleted, value))
                    {
                        Entity.ShowDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShowDeleted);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Always starts from a new, empty AdvancedNotificationsRequest. isStartMarkingDirty is
        /// passed through to the base class unchanged.
        /// </summary>
        public AdvancedNotificationsRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new AdvancedNotificationsRequest(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
