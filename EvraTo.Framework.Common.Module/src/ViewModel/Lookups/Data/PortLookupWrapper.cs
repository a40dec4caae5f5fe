/*
 * Wraps a port record for a lookup list. It provides a "country code - port name" label, a
 * selection flag that notifies on change, and a supplier KPI level derived from the port's
 * priority id. Reading PriorityKPI maps the priority id to an AlertPriority, stores that
 * priority's description in Priority, and picks the KPI level.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class PortLookupWrapper : BaseScrollItem<PortDetail>
    {
        public PortLookupWrapper()
        {
        }

        public PortLookupWrapper(PortDetail entity) : base(entity)
        {
        }

        /// <summary>
        /// Assigned by the host; RaiseSelectionChanged invokes it only when it is not null.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Gives "" unless PortIdentifier is non-blank, even when PortName is set. For example,
        /// CountryCode "GB" with PortName "Dover" gives "GB - Dover", and a blank CountryCode gives
        /// just "Dover".
        /// </summary>
        public string DisplayPortNameWithCountryCode
        {
            get
            {
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.PortIdentifier)
                    ? (!string.IsNullOrWhiteSpace(Entity.CountryCode) ? Entity.CountryCode + " - " : "") + Entity.PortName : "";
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged runs only when Set returns true.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        private KPI _priorityKPI;

        /// <summary>
        /// Recomputed on every read. As a side effect it may update Priority, which raises that
        /// property's change notification.
        /// </summary>
        public KPI PriorityKPI 
        {
            get { return _priorityKPI = GetKPIForPriority(); }
        }

        private string _priority;

        public string Priority
        {
            get { return _priority; }
            set { Set(() => Priority, ref _priority, value); }
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private bool _isSelected;


        /// <summary>
        /// A missing or blank PriorityId leaves alertPriority null, which takes the default branch
        /// and returns LowSupplier. Any priority not listed in a case also maps to LowSupplier.
        /// </summary>
        private KPI GetKPIForPriority()
        {
            AlertPriority? alertPriority = null;
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.PriorityId))
                alertPriority = Entity.PriorityId.GetEnumById<AlertPriority>();
            // Priority is updated only when an AlertPriority was found, so a port without one
            // keeps whatever Priority held before.
            if (alertPriority.HasValue) Priority = alertPriority.Value.GetDescription();
            switch (alertPriority)
            {
                case AlertPriority.HypercriticalImmediateAction:
                case AlertPriority.Critical:
                    return KPI.CriticalSupplier;
                case AlertPriority.HypercriticalOneCallAway:
                case AlertPriority.Medium:
                    return KPI.MediumSupplier;
                default:
                    return KPI.LowSupplier;
            }
        }
    }
}
