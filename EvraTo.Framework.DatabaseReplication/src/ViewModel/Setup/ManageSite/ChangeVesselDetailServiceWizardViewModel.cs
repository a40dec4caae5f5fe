/*
 * Drives the replication-configuration step of the site wizard, writing the transport type and the
 * vessel's stored settings into the shared ManageSiteDetailViewModel. Construction starts an
 * unawaited load of connectivity profiles and fills the transport type list. Each time the step
 * gets focus, the site's saved details are fetched and copied into SharedData. Picking a transport
 * type writes its numeric key into SharedData. Picking Satcom also sets the vessel profile from
 * the connectivity list. Both fetches use the base class's single current cancellation token slot,
 * so starting one releases the token the other may still hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    /// <summary>
    /// Logic and data used by the replication configuration step view
    /// </summary> 
    public class ChangeVesselDetailServiceWizardViewModel : WizardStepViewModel<ManageSiteDetailViewModel>
    {

        #region Member Variables        
        List<TransportType> _transportTypeList;
        List<VesselProfilerDetail> _connectivityList;
        TransportType? _selectedTransportType;

        #endregion

        #region Public Properties


        public List<TransportType> TransportTypeList
        {
            get
            {
                return _transportTypeList;
            }
            set
            {
                Set(() => TransportTypeList, ref _transportTypeList, value);
            }
        }

        public List<VesselProfilerDetail> ConnectivityList
        {
            get
            {
                return _connectivityList;
            }
            set
            {
                Set(() => ConnectivityList, ref _connectivityList, value);
            }
        }

        public TransportType? SelectedTransportType
        {
            get
            {
                return _selectedTransportType;
            }
            set
            {
                // Set returns true only when the value actually changes, so choosing the same
                // transport type again does not rewrite SharedData.
                if (Set(() => SelectedTransportType, ref _selectedTransportType, value))
                {
                    if (SharedData != null)
                    {
                        // The enum's key value is a string parsed as an int. Clearing the
                        // selection to null stores 0.
                        SharedData.TransportTypeId = value.HasValue && value.HasValue ? int.Parse(EnumsHelper.GetKeyValue(value.Value)) : 0;
                        // The Satcom case needs the connectivity profiles. Until the unawaited
                        // load from Initialised finishes, ConnectivityList is null and no profile
                        // is chosen.
                        if (ConnectivityList != null && ConnectivityList.Any() && SelectedTransportType == TransportType.Satcom)
                        {
                            // Ties on the largest limit keep the first entry in list order. With
                            // limits 256, 512 and 512, the first 512 entry's VesselProfileId is
                            // used.
                            var maxSpeed = ConnectivityList.Max(x => x.UpperLimitSizeInKB);
                            SharedData.VesselProfileId = ConnectivityList.Where(x => x.UpperLimitSizeInKB == maxSpeed).FirstOrDefault().VesselProfileId.Value;


                        }
                    }
                }
            }
        }
        #endregion

        #region Constructors

        public ChangeVesselDetailServiceWizardViewModel(INavigationContext context, Action raiseCommandChangesAction, ManageSiteDetailViewModel vesselDetails, uint stepNumber)
            : base(context, "Replication Configuration", raiseCommandChangesAction, vesselDetails, (int)stepNumber)
        {

            // Both constructors start the connectivity load here, so the list is requested as soon
            // as the step exists.
            Initialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeVesselDetailServiceWizardViewModel"/> class.
        /// </summary>
        public ChangeVesselDetailServiceWizardViewModel()
        {
            Initialised();
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// Shows the busy state around the request. A cancelled request is swallowed and leaves
        /// ConnectivityList as it was. This call passes true to GetVesselProfilerDetail, where the
        /// edit dialog passes null.
        /// </summary>
        private async Task GetConnectivityList()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                ConnectivityList = await VMService.DataService.ReplicationCoreAPI.GetVesselProfilerDetail(true, token);
               
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Nothing is fetched when SharedData, its Entity or the VesselId is missing or blank. In
        /// that case, and on cancellation, vesselDetails stays null and SharedData is left
        /// untouched.
        /// </summary>
        private async Task GetSelectedVesselDetails()
        {
            ManageSiteDetail vesselDetails = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (SharedData != null && SharedData.Entity != null && !string.IsNullOrWhiteSpace(SharedData.Entity.VesselId))
                {
                    vesselDetails = await VMService.DataService.ReplicationCoreAPI.GetSiteDetailById(SharedData.Entity.VesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            if (vesselDetails != null && SharedData != null && SharedData.Entity != null)
            {
                
                SharedData.SiteEmailAddress = vesselDetails.SiteEmailAddress;
                // A transport type the user has already picked wins over the stored one. Otherwise
                // the saved TransportTypeId is taken.
                if (!SelectedTransportType.HasValue)
                    SharedData.TransportTypeId = vesselDetails.TransportTypeId;
                SharedData.ConnectivityLimit = vesselDetails.ConnectivityLimit;
                // This runs on every focus, so a profile chosen earlier by picking Satcom is
                // replaced by the stored profile when the step is selected again.
                SharedData.VesselProfileId = vesselDetails.VesselProfileId;
                SharedData.PurchasingStartDate = vesselDetails.PurchasingStartDate;
                SharedData.ManagementStartDate = vesselDetails.ManagementStartDate;
                SharedData.VesselManagementType = vesselDetails.VesselManagementType;
                SharedData.AccountingCompanyId = vesselDetails.AccountingCompanyId;
                SharedData.TechnicalOffice = vesselDetails.TechnicalOffice;
                SharedData.VesselName = vesselDetails.VesselName;
                SharedData.VesselId = vesselDetails.VesselId;
                SharedData.ShortName = vesselDetails.ShortName;
                SharedData.SiteId = vesselDetails.SiteId;
                SharedData.SiteEmailAddress = vesselDetails.SiteEmailAddress;
                // The site is always marked inactive here, whatever the fetched details say.
                SharedData.IsSiteActive = false;
                SharedData.IsShortNameAvailableInGlobalSite = vesselDetails.IsShortNameAvailableInGlobalSite;
                

            }
        }
        #endregion

        #region Protected Methods

        void Initialised()
        {
            // The task is not awaited, so TransportTypeList is filled before the profiles arrive.
            var task1 = GetConnectivityList();
            TransportTypeList = new List<TransportType>();
            foreach (TransportType item in Enum.GetValues(typeof(TransportType)))
            {
                TransportTypeList.Add(item);
            }
           
        }
       
     
        #endregion

        #region Validate And Validation Rules 

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override bool Validate()
        {
            // & binds tighter than &&. A null SharedData returns false without running either
            // check. Otherwise both SharedData.Validate and base.Validate run, so each reports its
            // own errors.
            return SharedData != null && SharedData.Validate() & base.Validate();
        }

        /// <summary>
        /// Support to step validations.
        /// </summary>
        public override void AddStepValidations()
        {
            base.AddStepValidations();            
            
            // The rule returns an error message, or null when a transport type is chosen.
            ValidationRules.Add(() => SelectedTransportType, () =>
            {
                return !SelectedTransportType.HasValue ? "Transport type is mandatory." : null;
            });
        }
               
        #endregion

        #region Wizard Methods 

        /// <summary>
        /// Support while Step got focused.
        /// </summary>
        protected override void OnSelected()
        {
            // Not awaited. The step refetches the vessel's details every time it is selected.
            var task = GetSelectedVesselDetails();
        }
                
        #endregion

        #region IDispose

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            if (TransportTypeList != null)
            {
                TransportTypeList.Clear();
                TransportTypeList = null;
            }
            if (ConnectivityList != null)
            {
                ConnectivityList.Clear();
                ConnectivityList = null;
            }
            // This goes through the setter. If a type was selected and SharedData is still set,
            // SharedData.TransportTypeId becomes 0.
            SelectedTransportType = null;
            base.Cleanup();
        }

        #endregion



    }
}
