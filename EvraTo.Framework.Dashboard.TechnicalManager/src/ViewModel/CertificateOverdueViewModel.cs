/*
 * Backs a dashboard tile that lists the certificates currently overdue for an office and user, and
 * opens one of them in the certificates module when clicked. Refresh clears the collection and
 * fetches details from VesselServiceCoreAPI under the current cancellation token. It then fills
 * the collection and writes a header from the item count and the vessel count. It reads
 * _navigationParameters, so the tile must be built with the parameterised constructor before
 * Refresh runs. A click goes through OnVesselClick, which sets SelectedCertificate so that
 * NavigateToOverdueCertificate can read it. Cleanup releases the collection, the selection and the
 * commands.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    using GalaSoft.MvvmLight.Command;
    using System.Linq;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
    using EvraTo.Framework.Common.Model.Marine.VesselDetails;
    using EvraTo.Framework.Common.ModuleNavigation.Certificates;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
    using EvraTo.Framework.Dashboard.TechnicalManager.Model;
    using System;
    using System.Collections.Generic;
    using CertificateDetails = Sdcontracts.DtoClasses.CertificateDetails;

    public class CertificateOverdueViewModel : BaseTileViewModel
    {
        #region Relay Commands

        private RelayCommand _navigateOverdueCertificatesCommand;

        private RelayCommand<object> _onVesselClickCommand;
        #endregion

        #region Fields

        private string _header;

        private SpecialisedObservableCollection<CertificateDetails> _certificateDetailsDataList;

        private CertificateDetails _selectedCertificate;

        /// <summary>
        /// Supplies OfficeId and UserId for the request and VesselCount for the header.
        /// </summary>
        TechnicalManagerNavigationParameter _navigationParameters;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the navigate overdue Certificates command.
        /// </summary>
        /// <value>
        /// The navigate overdue Certificates command.
        /// </value>
        public RelayCommand NavigateOverdueCertificatesCommand => _navigateOverdueCertificatesCommand ?? (_navigateOverdueCertificatesCommand = new RelayCommand(NavigateToOverdueCertificate));

        /// <summary>
        /// Gets the on vessel tile click command
        /// </summary>
        public RelayCommand<object> OnVesselClickCommand => _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));

        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// Gets or sets the overdue certificates data details list
        /// </summary>
        public SpecialisedObservableCollection<CertificateDetails> CertificateDetailsDataList
        {
            get
            {
                return _certificateDetailsDataList;
            }
            set
            {
                Set(() => CertificateDetailsDataList, ref _certificateDetailsDataList, value);
            }
        }

        /// <summary>
        /// Gets or sets the overdue certificates data
        /// </summary>
        public CertificateDetails SelectedCertificate
        {
            get
            {
                return _selectedCertificate;
            }
            set
            {
                Set(() => SelectedCertificate, ref _selectedCertificate, value);
            }
        }

        #endregion
        #region Construction

        /// <summary>
        /// Starts with an empty collection, so Refresh can set IsResetGroup and AddRange on it.
        /// </summary>
        public CertificateOverdueViewModel() : base()
        {
            CertificateDetailsDataList = new SpecialisedObservableCollection<CertificateDetails>();
        }

        /// <summary>
        /// Chains to the default constructor first, then stores the parameters and assigns another
        /// empty collection.
        /// </summary>
        public CertificateOverdueViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
        {
            _navigationParameters = navigationParameters;
            CertificateDetailsDataList = new SpecialisedObservableCollection<CertificateDetails>();

        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refreshes the overdue certificates.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            AddIsBusy();

            try
            {
                // Existing items are cleaned up only when there are any, so an empty list skips
                // the call.
                if (CertificateDetailsDataList != null && CertificateDetailsDataList.Any())
                {
                    CertificateDetailsDataList.CleanupItems();
                }
                // Set before loading. It is switched back to false below when the service returns
                // nothing.
                CertificateDetailsDataList.IsResetGroup = true;

                var certificateDetails = await VMService.DataService.VesselServiceCoreAPI.GetTMDBOverdueCertificateDetails(new TMDBOverdueCertificateDetailsRequest
                {
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId,
                }, GetCurrentCancellationToken());

                // A null or empty result leaves Header unchanged from its previous value.
                if (certificateDetails != null && certificateDetails.Any())
                {
                    CertificateDetailsDataList.AddRange(certificateDetails);
                    // For example, 12 returned certificates with a VesselCount of 5 give "12
                    // Certificate(s) are currently overdue on 5 vessel(s)".
                    Header = CertificateDetailsDataList.Count().ToString() + " Certificate(s) are currently overdue on " + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                }
                else
                {
                    CertificateDetailsDataList.IsResetGroup = false;
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy marker is removed, whatever the outcome of the load.
            base.Refresh(parameter);
        }
        #endregion

        private void NavigateToOverdueCertificate()
        {
            var certificates = SelectedCertificate;
            var certificatesStartParameter = new CertificatesStartParameter();
            // SelectedCertificate must be set first. Its CertificateId and VesselId determine
            // which certificate and vessel the module opens.
            certificatesStartParameter.VesselCertificateId = certificates.CertificateId;
            certificatesStartParameter.IsFromVesselDashboard = true;
            certificatesStartParameter.Filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = certificates.VesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesStartParameter);
        }
        private void OnVesselClick(object item)
        {
            // Null clicks are ignored. A non-null item is cast with as, so only a
            // CertificateDetails gives the navigation a certificate to read.
            if(item != null)
            {
                SelectedCertificate = item as CertificateDetails;
                NavigateToOverdueCertificate();
            }
        }
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up before the reference is dropped, and the selected
            // certificate gets the same treatment. The base cleanup runs last, after this class
            // has released its own state.
            if (_certificateDetailsDataList != null)
            {
                _certificateDetailsDataList.Cleanup();
                _certificateDetailsDataList = null;
            }

            if (_selectedCertificate != null)
            {
                _selectedCertificate.Cleanup();
                _selectedCertificate = null;
            }

            _navigateOverdueCertificatesCommand = null;

            _onVesselClickCommand = null;

            _navigationParameters = null;
            base.Cleanup();
        }
    }


}
