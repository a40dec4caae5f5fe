/*
 * Holds the parameters for mapping components on a vessel, namely the selected vessel, a parent
 * id, the component ids and a set of independent boolean flags, as bindable properties. Each
 * setter goes through MvvmLight's Set, which raises a property change notification only when the
 * new value differs from the old one. Cleanup empties and drops the component id list and the
 * vessel reference before base cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.DataServices.ShipSure;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class MapComponentParameters : BaseViewModel
    {
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        private string _parentId;
        public string ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                Set(() => ParentId, ref _parentId, value);
            }
        }

        /// <summary>
        /// The list is stored by reference. Replacing it raises a change notification, but adding
        /// to or removing from the same list does not.
        /// </summary>
        private List<string> _componentIds;
        public List<string> ComponentIds
        {
            get
            {
                return _componentIds;
            }
            set
            {
                Set(() => ComponentIds, ref _componentIds, value);
            }
        }

        /// <summary>
        /// These flags are independent booleans, and nothing in this class keeps more than one of
        /// them from being true at the same time.
        /// </summary>
        private bool _isCalendar;
        public bool IsCalendar
        {
            get
            {
                return _isCalendar;
            }
            set
            {
                Set(() => IsCalendar, ref _isCalendar, value);
            }
        }

        private bool _isRunningHours;
        public bool IsRunningHours
        {
            get
            {
                return _isRunningHours;
            }
            set
            {
                Set(() => IsRunningHours, ref _isRunningHours, value);
            }
        }

        private bool _isRevolutions;
        public bool IsRevolutions
        {
            get
            {
                return _isRevolutions;
            }
            set
            {
                Set(() => IsRevolutions, ref _isRevolutions, value);
            }
        }

        private bool _isEvents;
        public bool IsEvents
        {
            get
            {
                return _isEvents;
            }
            set
            {
                Set(() => IsEvents, ref _isEvents, value);
            }
        }

        private bool _isStandingWO;
        public bool IsStandingWO
        {
            get
            {
                return _isStandingWO;
            }
            set
            {
                Set(() => IsStandingWO, ref _isStandingWO, value);
            }
        }

        public override void Cleanup()
        {
            
            if (_componentIds != null)
            {
                // Clear empties the list in place, so any other holder of the same list reference
                // also sees it empty, not just this object.
                _componentIds.Clear();
                _componentIds = null;
            }

            // The fields are reset directly rather than through the setters, so no property change
            // notifications are raised during cleanup.
            _selectedVessel = null;
            base.Cleanup();
        }
    }
}
