/*
 * Carries the client data for payroll setup: an identifier and name, an active flag with a
 * separate description text, a multi flag, and the list of vessel mappings. Every property raises
 * change notification through Set, but MappingVesselList is a plain List, so adding or removing
 * items is not seen by bindings; only assigning a new list is. Cleanup empties and drops that list
 * before the base cleans up.
 */
using System.Linq.Expressions;
using System.Windows;
using Telerik.Windows.Controls;
using System.Collections.Generic;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Unity;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayrollBaseViewModel : BaseNavigationViewModel
    {
        private string _clientId;
        private string _clientName;
        private bool _status;
        private string _statusDescription;
        private bool _isMulti;
        private List<VesselMappingViewModel> _mappingVesselList;

       public string ClientId
        {
            get { return _clientId; }
            set
            {
                Set(() => ClientId, ref _clientId, value);
            }
        }

        public string ClientName
        {
            get { return _clientName; }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        /// <summary>
        /// Status and StatusDesription are stored separately; setting one does not update the
        /// other.
        /// </summary>
        public bool Status
        {
            get { return _status; }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        public string StatusDesription
        {
            get { return _statusDescription; }
            set
            {
                Set(() => StatusDesription, ref _statusDescription, value);
            }
        }

        public bool IsMulti
        {
            get { return _isMulti; }
            set
            {
                Set(() => IsMulti, ref _isMulti, value);
            }
        }
        public List<VesselMappingViewModel> MappingVesselList
        {
            get { return _mappingVesselList; }
            set
            {
                Set(() => MappingVesselList, ref _mappingVesselList, value);
            }
        }
        /// <summary>
        /// No mapping list is created here, so MappingVesselList is null until a caller assigns
        /// one.
        /// </summary>
        public PayrollBaseViewModel() : base("title", null, null)
        {

        }

        public override void Cleanup()
        {
            if(MappingVesselList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference
                // also sees it emptied; the null assignment then goes through the setter and
                // notifies bindings.
                MappingVesselList.Clear();
                MappingVesselList = null;
            }
            
            base.Cleanup();
        }
        
    }
}
