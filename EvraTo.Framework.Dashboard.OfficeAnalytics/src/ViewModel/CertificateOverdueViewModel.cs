/*
 * Loads the overdue certificates for one office and user into an observable collection, sums them
 * up in a header line and opens the vessel certificates module for a chosen certificate. Refresh
 * clears the list, awaits the vessel service call with the current cancellation token, appends the
 * results and writes the header. The office, user and vessel count all come from the navigation
 * parameter passed to the second constructor. A clicked item becomes SelectedCertificate and then
 * drives the same navigation as the overdue-certificates command. Cleanup releases the list and
 * the selected item and drops the cached commands and the parameter.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using System;
using CertificateDetails = Sdcontracts.DtoClasses.CertificateDetails;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class CertificateOverdueViewModel : BaseTileViewModel
    {

        /// <summary>
        /// Each command is created lazily on first read and cached in its field; Cleanup nulls
        /// these fields, so a later read builds new commands.
        /// </summary>
        private RelayCommand _navigateOverdueCertificatesCommand;
        private RelayCommand<object> _onVesselClickCommand;
        private string _header;
        private SpecialisedObservableCollection<CertificateDetails> _certificateDetailsDataList;
        private CertificateDetails _selectedCertificate;

        /// <summary>
        /// Only the parameterised constructor sets this field; Refresh reads OfficeId, UserId and
        /// VesselCount from it.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;

        public RelayCommand NavigateOverdueCertificatesCommand
        {
            get { return _navigateOverdueCertificatesCommand ?? (_navigateOverdueCertificatesCommand = new RelayCommand(NavigateToOverdueCertificate)); }
        }

        public RelayCommand<object> OnVesselClickCommand
        {
            get
            {
                return _onVesselClickCommand ?? (_onVesselClickCommand = new RelayCommand<object>(OnVesselClick));
            }
        }

        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        public SpecialisedObservableCollection<CertificateDetails> CertificateDetailsDataList
        {
            get
            {
                return _certificateDetailsDataList;
            }
            set { Set(() => CertificateDetailsDataList, ref _certificateDetailsDataList, value); }
        }

        public CertificateDetails SelectedCertificate { get => _selectedCertificate; set { Set(() => SelectedCertificate, ref _selectedCertificate, value); } }

        public CertificateOverdueViewModel()
        {
            CertificateDetailsDataList = new SpecialisedObservableCollection<CertificateDetails>();
        }

        public CertificateOverdueViewModel(TechnicalManagerNavigationParameter navigationParameters) : this()
        {
            _navigationParameters = navigationParameters;
            CertificateDetailsDataList = new SpecialisedObservableCollection<CertificateDetails>();
        }

        public async override void Refresh(object parameter)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released even
            // when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                if (CertificateDetailsDataList != null && CertificateDetailsDataList.Any())
                {
                    CertificateDetailsDataList.CleanupItems();
                }

                // Set to true before loading and set back to false below when the service returns
                // nothing.
                CertificateDetailsDataList.IsResetGroup = true;

                var certificateDetails = await VMService.DataService.VesselServiceCoreAPI.GetTMDBOverdueCertificateDetails(new TMDBOverdueCertificateDetailsRequest()
                {
                    OfficeId = _navigationParameters.OfficeId,
                    UserId = _navigationParameters.UserId
                }, GetCurrentCancellationToken());

                // The header changes only when results arrive. For 3 certificates and a
                // VesselCount of 2 it reads "3 Certificate(s) are currently overdue on 2
                // vessel(s)". On an empty result the previous header text remains.
                if (certificateDetails != null && certificateDetails.Any())
                {
                    CertificateDetailsDataList.AddRange(certificateDetails);
                     
                    Header = CertificateDetailsDataList.Count().ToString() + " Certificate(s) are currently overdue on "
                        + _navigationParameters.VesselCount.ToString() + " vessel(s)";
                }
                else
                {
                   CertificateDetailsDataList.IsResetGroup = false;
                }             
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the finally block. It is reached after a successful or cancelled load,
            // but not when any other exception escapes.
            base.Refresh(parameter);
        }

        private void NavigateToOverdueCertificate()
        {
            var selectedCertificateDetail = SelectedCertificate;
            if (selectedCertificateDetail == null)
            {
                return;
            }
            // The Filter initializer has no new, so it sets UserMenuItem on the Filter object the
            // parameter already holds instead of replacing that object.
            var navigationParameters = new CertificatesStartParameter()
            {
                VesselCertificateId = selectedCertificateDetail.CertificateId,
                IsFromVesselDashboard = true,
                Filter =
                {
                    UserMenuItem = new UserMenuItem()
                    {
                        Identifier = selectedCertificateDetail.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel,
                    }
                }
            };

            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(navigationParameters);
        }

        private void OnVesselClick(object item)
        {
            // An item that is not a CertificateDetails makes SelectedCertificate null, and the
            // navigation then returns without doing anything.
            if (item != null)
            {
                SelectedCertificate = item as CertificateDetails;
                NavigateToOverdueCertificate();
            }
        }

        /// <summary>
        /// Each held object is cleaned up before its field is nulled, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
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
