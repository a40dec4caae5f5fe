/*
 * Shows a vessel's port certificates in a dialog, filtered by three toggles (all, due now,
 * overdue), and changing any toggle clears the other two. Refresh reads the navigation parameter
 * dictionary, builds the header once, and creates the certificate loader and the bound list once.
 * It then asks the loader to reload for the vessel and start date. The load finishes through a
 * callback that copies the loaded items into a private snapshot, and each later toggle change
 * refills the bound list from that snapshot without reloading. The toggles clear each other by
 * writing the backing fields directly, so the other setters' handlers don't run in a chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    public class CertificatesDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Snapshot of the items from the last completed load. Each filter change picks from this
        /// list, so switching a toggle never starts a new load.
        /// </summary>
        private List<PortCertificateViewModel> _bothCertificates;

        private string _parentId;
        private string _vesselId;
        private string _portId;
        private string _posId;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private string _activityId;
        private string _portFullName;
        private string _activityName;
        private string _countryName;
        private string _countryId;
        private bool? _hasPortAgent;

        /// <summary>
        /// Loader for the certificates, created on the first refresh. Its completion callback
        /// rebuilds the snapshot.
        /// </summary>
        private PortCertificateCollectionViewModel _certificates;

        /// <summary>
        /// The list the dialog binds to. It is emptied and refilled from the snapshot on each
        /// filter change.
        /// </summary>
        private SpecialisedObservableCollection<PortCertificateViewModel> _certificatesList;

        private bool _isOverDue;
        private bool _isDueNow;
        private bool _isBoth;

        private PortDialogHeaderDetails _headerDetails;

        private RelayCommand _navigateVesselCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<PortCertificateViewModel> CertificatesList
        {
            get => _certificatesList;
            set => Set(() => CertificatesList, ref _certificatesList, value);
        }

        public bool IsOverDue
        {
            get => _isOverDue;
            set
            {
                // Set returns true only when the value really changes, so assigning the same value
                // again neither clears the other flags nor rebuilds the list.
                if (Set(() => IsOverDue, ref _isOverDue, value))
                    OnIsOverDueChanged();
            }
        }

        public bool IsDueNow
        {
            get => _isDueNow;
            set
            {
                if (Set(() => IsDueNow, ref _isDueNow, value))
                    OnIsDueNowChanged();
            }
        }

        public bool IsBoth
        {
            get => _isBoth;
            set
            {
                if (Set(() => IsBoth, ref _isBoth, value))
                    OnIsBothChanged();
            }
        }

        public PortDialogHeaderDetails HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        public RelayCommand NavigateVesselCommand =>
            _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        #endregion

        #region Constructors

        public CertificatesDialogViewModel() : base("Certificates", "Certificates", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Order matters: parameters are read before the header and the load use them, and the
        /// bound list must exist before RefreshList starts a load, because the completion callback
        /// skips filling when the list is null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseHeaderDetails();
            GetHeaders();
            InitialiseCertificates();
            InitialiseCertificatesList();
            RefreshList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turning Both on or off clears the other two flags. So switching Both off leaves all
        /// three false, and AddCertificates then resets the list and no branch matches, leaving it
        /// empty.
        /// </summary>
        private void OnIsBothChanged()
        {
            _isDueNow = false;
            _isOverDue = false;

            RaisePropertyChanged(() => IsDueNow);
            RaisePropertyChanged(() => IsOverDue);

            AddCertificates();
        }

        private void OnIsDueNowChanged()
        {
            _isBoth = false;
            _isOverDue = false;

            RaisePropertyChanged(() => IsBoth);
            RaisePropertyChanged(() => IsOverDue);

            AddCertificates();
        }

        private void OnIsOverDueChanged()
        {
            _isDueNow = false;
            _isBoth = false;

            RaisePropertyChanged(() => IsDueNow);
            RaisePropertyChanged(() => IsBoth);

            AddCertificates();
        }

        private void InitialiseCertificates()
        {
            if (_certificates == null)
                _certificates = new PortCertificateCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
        }

        /// <summary>
        /// Runs when the loader finishes: the snapshot is rebuilt first, so the current filter is
        /// applied to the fresh items.
        /// </summary>
        private void OnRefreshComplete()
        {
            InitialiseBothCertificates();
            AddCertificates();
        }

        /// <summary>
        /// A new list on each load, so items from an earlier load don't stay. If the loader is null
        /// or holds nothing, the snapshot stays empty.
        /// </summary>
        private void InitialiseBothCertificates()
        {
            _bothCertificates = new List<PortCertificateViewModel>();

            if (_certificates is not null && _certificates.Any())
                _bothCertificates.AddRange(_certificates.ToList());
        }

        private void AddCertificates()
        {
            // With nothing loaded yet, or no bound list, the displayed list is left as it is
            // rather than cleared.
            if (_bothCertificates is not null && _bothCertificates.Any() && _certificatesList is not null)
            {
                _certificatesList.Reset();

                // Both is checked first, so it wins if another flag is also set. Due now keeps
                // every range type other than OutOfRange, and Overdue keeps only OutOfRange, so
                // together the two filters place each item in exactly one of them.
                if (_isBoth)
                    CertificatesList.AddRange(_bothCertificates.ToList());
                else if (_isDueNow)
                    CertificatesList.AddRange(_bothCertificates.Where(certificate =>
                        certificate.RangeType != DataServices.Shared.Enumerations.Vessel.CertificateRangeType.OutOfRange).ToList());
                else if (_isOverDue)
                    CertificatesList.AddRange(_bothCertificates.Where(certificate =>
                        certificate.RangeType == DataServices.Shared.Enumerations.Vessel.CertificateRangeType.OutOfRange).ToList());
            }
        }

        private void InitialiseCertificatesList()
        {
            if (_certificatesList is null)
                CertificatesList = new SpecialisedObservableCollection<PortCertificateViewModel>(NavigationContext);
        }

        public void RefreshList()
        {

            // Only the vessel id and start date are passed to the load.
            _certificates?.SetParameters(_vesselId, _startDate);
            _certificates?.Refresh();
        }

        private void NavigateVessel()
        {
            // With a blank or missing vessel id, the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }

        private void InitialiseHeaderDetails()
        {
            // The header is created only on the first refresh, with the values read just before by
            // ExtractParameters.
            if (_headerDetails is null)
                HeaderDetails = new PortDialogHeaderDetails(NavigationContext)
                {
                    ActivityId = _activityId,
                    ActivityName = _activityName,
                    CountryId = _countryId,
                    CountryName = _countryName,
                    HasPortAgent = _hasPortAgent,
                    PortFullName = _portFullName,
                    VesselId = _vesselId,
                    PortId = _portId,
                    PosId = _posId
                };
        }

        private void GetHeaders()
        {
            // Asks the header to fetch the vessel details for the ids it was given.
            if (_headerDetails is not null) HeaderDetails.GetVesselDetails();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, and the fields keep their earlier values. With
            // a dictionary, every key read below must be present, or the indexer throws
            // KeyNotFoundException.
            if (parameter is Dictionary<string, object>)
            {
                var dictionary = parameter as Dictionary<string, object>;

                if (dictionary is not null)
                {
                    _vesselId = Convert.ToString(dictionary["VesselId"]);
                    _parentId = Convert.ToString(dictionary["ParentId"]);
                    _portId = Convert.ToString(dictionary["PortId"]);
                    _posId = Convert.ToString(dictionary["PosId"]);
                    // A null date value stays null.
                    _startDate = dictionary["StartDate"] is null ? null : Convert.ToDateTime(dictionary["StartDate"]);
                    _endDate = dictionary["EndDate"] is null ? null : Convert.ToDateTime(dictionary["EndDate"]);
                    _countryId = Convert.ToString(dictionary["CountryId"]);
                    _countryName = Convert.ToString(dictionary["CountryName"]);
                    _activityId = Convert.ToString(dictionary["ActivityId"]);
                    _activityName = Convert.ToString(dictionary["ActivityName"]);
                    _portFullName = Convert.ToString(dictionary["PortName"]);
                    // Convert.ToBoolean turns a null value into false.
                    _hasPortAgent = Convert.ToBoolean(dictionary["HasPortAgent"]);
                    // Written through the fields, so the change handlers don't run here; the
                    // completion callback applies the filter once data arrives. IsOverdue true
                    // gives Overdue on and Due now off, while false or null gives the reverse.
                    // IsBoth is left as it was.
                    _isOverDue = Convert.ToBoolean(dictionary["IsOverdue"]);
                    _isDueNow = !_isOverDue;

                    RaisePropertyChanged(() => IsOverDue);
                    RaisePropertyChanged(() => IsDueNow);
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the loader, the bound list and each snapshot item, then nulls the fields. After
        /// that, RefreshList's null checks and AddCertificates' guard find nothing to work on.
        /// </summary>
        public override void Cleanup()
        {
            if (_certificates is not null)
            {
                _certificates.Cleanup();
                _certificates = null;
            }

            if (_certificatesList is not null)
            {
                _certificatesList.Cleanup();
                _certificatesList = null;
            }

            if (_bothCertificates is not null)
            {
                if (_bothCertificates.Any())
                    _bothCertificates.ForEach(certificate => certificate.Cleanup());

                _bothCertificates = null;
            }

            _navigateVesselCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
