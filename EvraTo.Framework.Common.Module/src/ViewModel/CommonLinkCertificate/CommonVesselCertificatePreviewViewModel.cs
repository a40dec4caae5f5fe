/*
 * View model for one certificate row shown in a certificate list, built around a
 * CertificatePreview entity. The constructor derives display values from the entity: a permanence
 * flag, a dotted section number, and an expiry window whose text and edge-marker flags depend on
 * how far the window reaches from now. Commands open port planning or the certificate screen, load
 * a text summary of pending updates, and mark the row as unlinked. The owning list learns about
 * selection, navigation and unlinking through the public Action callbacks it sets, and Cleanup
 * releases child view models and drops those callbacks.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate
{
    public partial class CommonVesselCertificatePreviewViewModel : CertificatePreviewViewModel
    {
        #region Properties
        /// <summary>
        /// Set by the owning dialog; in single-select mode it is false for every row except the one
        /// already ticked.
        /// </summary>
        private bool _isCheckEnable;
        private int _sortIndex;
        private string _changedDetailsMessage;
        private bool _isPermanentCertificate;
        private PortLookupWrapper _selectedPort;
        private string _selectedPortName;
        private string _certCombinedNumber;
        private PortLookupControlViewModel _portLookupLocation;
        private bool _isFromIncompleteCertificate;
        private bool _isNotesOpen;
        private bool _isSelected;
        private CommonPortCallHeaderCallout _portCallout;
        private string _windowFormattedString;
        private bool _isVerticalLineVisible;
        private bool _isRightLineVisible;
        private bool _isLeftLineVisible;
        /// <summary>
        /// A row counts as a parent when it has no parent certificate id.
        /// </summary>
        public bool IsParent { get { return string.IsNullOrWhiteSpace(ParentVesselCertificateId); } }
        public string CertificateFullName
        {
            get
            {
                // For example, name "Safety" with annotation "Radio" gives "Safety - Radio"; a
                // blank annotation gives just the name.
                return Name + (!string.IsNullOrWhiteSpace(Annotation) ? " - " + Annotation : "");
            }
        }
        /// <summary>
        /// True when either validity date is missing, which is independent of
        /// IsPermanentCertificate set in the constructor.
        /// </summary>
        public bool IsPermanent { get { return !DateFrom.HasValue || !DateTo.HasValue; } }
        public bool HasPosId { get { return !string.IsNullOrWhiteSpace(PosId); } }
        #endregion
        #region Commands
        private RelayCommand<string> _changedDetailsCommand;
        private RelayCommand _openPortPlanningCommand;
        private RelayCommand _viewCertificateCommand;
        private RelayCommand _unlinkCommand;
        /// <summary>
        /// Hooks filled in by the owner; each is checked for null before it is invoked, so leaving
        /// one unset is allowed.
        /// </summary>
        public Action OnSelectionChanged;
        public Action OnNavigate;
        public Action OnDeletedChanged;

        public RelayCommand<string> ChangedDetailsCommand
        {
            get
            {
                // The async lambda makes the command fire and forget; the message is filled in
                // once the service call returns.
                return _changedDetailsCommand ?? (_changedDetailsCommand = new RelayCommand<string>(async id => await GetCertificatedChangedDetails(id)));
            }
        }

        public RelayCommand OpenPortPlanningCommand
        {
            get
            {
                return _openPortPlanningCommand ?? (_openPortPlanningCommand = new RelayCommand(OpenPortPlanning, CanOpenPortPlanning));
            }
        }
        public RelayCommand ViewCertificateCommand
        {
            get
            {
                return _viewCertificateCommand ?? (_viewCertificateCommand = new RelayCommand(ViewCertificate));
            }
        }
        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(UnlinkCertificate));
            }
        }
        public CommonVesselCertificatePreviewViewModel(INavigationContext context, CertificatePreview entity, bool isfromIncompleteCertificate = false) : base(entity, context)
        {
            // The callout is created before the entity check, so it exists even when the entity is
            // null.
            InitialisePortCallout();
            IsFromIncompleteCertificate = isfromIncompleteCertificate;
            if (entity != null)
            {
                // Every certificate type other than "Renewal" is treated as permanent here.
                IsPermanentCertificate = CertificateType != "Renewal";
                // Sections are joined with dots and missing later sections are skipped: sections
                // 2, 1 and 4 give "2.1.4", and sections 2 and 1 alone give "2.1".
                _certCombinedNumber = (CertificateSection1?.ToString() ?? "");
                if (CertificateSection2 != null)
                {
                    _certCombinedNumber += "." + CertificateSection2.ToString();
                }
                if (CertificateSection3 != null)
                {
                    _certCombinedNumber += "." + CertificateSection3.ToString();
                }
                RaisePropertyChanged(() => CertCombinedNumber);

                DateTime? calDateFrom;
                DateTime? calDateTo;
                // With an expiry date, the window runs from expiry minus WindowBeforeExpiry months
                // to expiry plus WindowAfterExpiry months, with a missing value counted as zero;
                // for example, a window of 3 before and 6 after spans from three months before
                // expiry to six months after it.
                if (entity.DateTo != null)
                {
                    calDateFrom = entity.DateTo.Value.AddMonths(entity.WindowBeforeExpiry == null ? 0 : -entity.WindowBeforeExpiry.Value);
                    calDateTo = entity.DateTo.Value.AddMonths((entity.WindowAfterExpiry ?? 0));
                    // Both sides being zero or missing gives identical ends, so they are pushed
                    // apart to two days before and two days after expiry.
                    if (calDateFrom == calDateTo)
                    {
                        calDateFrom = calDateFrom.Value.AddDays(-2);
                        calDateTo = calDateTo.Value.AddDays(2);
                    }
                }
                else
                {
                    // Without an expiry date only a start is known, and the open end makes the
                    // right-line test below pass.
                    calDateFrom = entity.DateFrom;
                    calDateTo = null;
                }

                // Missing sides become dashes: before 0 and after 6 gives " - / +6", before 3 and
                // after 0 gives "-3 / -", and both at 0 or null gives an empty string.
                WindowFormattedString = entity.WindowBeforeExpiry > 0 || entity.WindowAfterExpiry > 0 ? (entity.WindowBeforeExpiry > 0 ? "-" + entity.WindowBeforeExpiry.ToString() : " -") + (entity.WindowAfterExpiry > 0 ? " / +" + entity.WindowAfterExpiry.ToString() : " / -") : "";
                IsVerticalLineVisible = entity.WindowBeforeExpiry > 0 || entity.WindowAfterExpiry > 0 ? true : false;
                // The right marker shows for a positive after-window whose end is no more than
                // three months ahead; a null end compares as false, so the negation lets it
                // through.
                IsRightLineVisible = entity.WindowAfterExpiry > 0 && !(calDateTo > DateTime.Now.AddMonths(3)) ? true : false;
                // The left marker shows for a positive before-window whose start is no earlier
                // than one month ago.
                IsLeftLineVisible = entity.WindowBeforeExpiry > 0 && !(calDateFrom < DateTime.Now.AddMonths(-1)) ? true : false;

                if (IsFromIncompleteCertificate)
                {
                    // A port picker is created only for rows opened from an incomplete
                    // certificate; its choice is reported through OnLocationChanged.
                    PortLookupLocation = new PortLookupControlViewModel(NavigationContext, null, null, OnLocationChanged);
                }

            }
        }
        #endregion
        #region Methods
        private void OpenPortPlanning()
        {
            // Port planning gets the vessel, the port stay and a date range built by GetStartDate
            // and GetEndDate.
            var parameters = new Dictionary<string, object>()
            {
                { "VesselId", VesselId },
                {"VesselName", Vessel },
                { "PosId", PosId },
                { "StartDate", GetStartDate() },
                { "EndDate", GetEndDate() }
            };
            VMService.ModuleNavigationService.PortPlanning.NavigatePortPlanning(parameters);
        }

        /// <summary>
        /// Port planning opens only for a certificate tied to a port stay.
        /// </summary>
        private bool CanOpenPortPlanning()
        {
            // Port planning needs a port stay id, so the command is disabled for rows without one.
            return HasPosId;
        }

        private DateTime GetStartDate()
        {
            // The time of day is dropped; with no stay start, today is used instead.
            if (PosStartDate.HasValue)
            {
                return PosStartDate.Value.Date;
            }
            return DateTime.Now.Date;
        }

        private DateTime GetEndDate()
        {
            // The fallbacks run in order: the stay's own end, then 30 days after its start, then
            // 30 days from today.
            if (PosEndDate.HasValue)
            {
                return PosEndDate.Value.Date;
            }
            else if (PosStartDate.HasValue)
            {
                return PosStartDate.Value.Date.AddDays(30);
            }
            return DateTime.Now.Date.AddDays(30);
        }
        private void InitialisePortCallout()
        {
            if (_portCallout == null)
            {
                // Created once, using whatever vessel and port stay ids the base class holds when
                // the constructor runs.
                PortCallout = new CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);

            }
        }

        private void OnLocationChanged(PortLookupWrapper selectedPort)
        {
            SelectedPort = selectedPort;
            // The chosen port's identifier is written into IssuedIn; clearing the picker also
            // clears the name and IssuedIn.
            if (selectedPort != null && selectedPort.Entity != null)
            {
                SelectedPortName = selectedPort.Entity.PortName;
                IssuedIn = selectedPort.Entity.PortIdentifier;
            }
            else
            {
                SelectedPortName = null;
                IssuedIn = null;
            }
        }
       
        private async Task GetCertificatedChangedDetails(string vesselCertificateId)
        {
            // The busy indicator is removed in finally, so it is not left on after a cancellation
            // or an error; a cancelled call is swallowed and leaves changeList null.
            List<UnsyncedCertificateCategories> changeList = null;
            AddIsBusy();
            try
            {
                changeList = await VMService.DataService.VesselServiceCoreAPI.GetUnsyncedCertificateDetail(vesselCertificateId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The message is emptied before building, so a cancelled or empty result shows no
            // text.
            ChangedDetailsMessage = "";
            if (changeList != null && changeList.Any())
            {
                var count = 1;
                var totalCount = changeList.Count();
                // Items are joined as a sentence: three items give "first, second and third
                // updates are available for this certificate.", two give "first and second updates
                // ...", and one gives "first update is available for this certificate."
                foreach (var item in changeList)
                {
                    if (count == totalCount)
                    {
                        if (totalCount == 1)
                        {
                            ChangedDetailsMessage += EnumsHelper.GetDescription(item);
                        }
                        else
                        {
                            ChangedDetailsMessage += " and " + EnumsHelper.GetDescription(item);
                        }

                        ChangedDetailsMessage += (totalCount == 1 ? " update is available for this certificate." : " updates are available for this certificate.");
                    }
                    else
                    {
                        ChangedDetailsMessage += EnumsHelper.GetDescription(item) + (count == (totalCount - 1) ? "" : ", ");
                    }
                    count++;
                }
            }
        }
        
        private KPI GetKPIForCertificate()
        {
            // Only the overdue range and the two needs-attention ranges have a KPI; every other
            // range maps to KPI.None.
            switch (RangeType)
            {
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Overdue:
                    return KPI.CertificatesOverDueTotal;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.StatutoryNeedsAttention:
                    return KPI.CertificatesStatutoryNeedsAttention;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.ClassNeedsAttention:
                    return KPI.CertificatesClassNeedsAttention;
                default:
                    return KPI.None;
            }
        }

        private void RaiseOnSelectionChanged()
        {
            // Tells the owner that this row's selection changed, if it registered a callback.
            if(OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

        private string GetPortFullName()
        {
            // Joins port and country code with a comma: "Port, CC", "Port" or "CC", and an empty
            // string when both are blank.
            var fullName = string.Empty;
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                fullName = PortName;
                if (!string.IsNullOrWhiteSpace(CountryCode))
                {
                    fullName += ", ";
                }
            }
            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                fullName += CountryCode;
            }
            return fullName;
        }

        private void ViewCertificate()
        {
            var parameter = new CertificatesStartParameter();
            parameter.VesselCertificateId = VesselCertificateId;
            parameter.IsFromVesselDashboard = true;
            // The start filter is scoped to a vessel menu item whose identifier is taken from
            // Vessel.
            parameter.Filter.UserMenuItem = new UserMenuItem() { Identifier = Vessel, UserMenuItemType = UserMenuItemType.Vessel };
            // Clearing the callbacks drops this item's references to the owner that set them.
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
            // The owner is notified only after navigation has been requested.
            if(OnNavigate != null)
            {
                OnNavigate();
            }
        }

        private void UnlinkCertificate()
        {
            // Only flags the row as deleted and tells the owner; no service call is made here.
            IsDeleted = true;
            if(OnDeletedChanged != null)
            {
                OnDeletedChanged();
            }
        }

        #endregion
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are cleared.
            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                SelectedPort = null;
            }
            if (PortLookupLocation != null)
            {
                PortLookupLocation.Cleanup();
                PortLookupLocation = null;
            }
            if(_portCallout != null)
            {
                _portCallout.Cleanup();
                _portCallout = null;
            }
            OnSelectionChanged = null;
            OnNavigate = null;
            OnDeletedChanged = null;
            _openPortPlanningCommand = null;
            _viewCertificateCommand = null;
            _unlinkCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The expiry window in months, e.g. "-3 / +6"; empty when neither side is set.
        /// </summary>
        public string WindowFormattedString
        {
            get { return _windowFormattedString; }
            set
            {
                _windowFormattedString = value;
                RaisePropertyChanged(() => WindowFormattedString);
            }
        }

        public bool IsVerticalLineVisible
        {
            get { return _isVerticalLineVisible; }
            set
            {
                _isVerticalLineVisible = value;
                RaisePropertyChanged(() => IsVerticalLineVisible);
            }
        }

        public bool IsRightLineVisible
        {
            get { return _isRightLineVisible; }
            set
            {
                _isRightLineVisible = value;
                RaisePropertyChanged(() => IsRightLineVisible);
            }
        }

        public bool IsLeftLineVisible
        {
            get { return _isLeftLineVisible; }
            set
            {
                _isLeftLineVisible = value;
                RaisePropertyChanged(() => IsLeftLineVisible);
            }
        }

        public string ChangedDetailsMessage
        {
            get { return _changedDetailsMessage; }
            set
            {
                _changedDetailsMessage = value;
                RaisePropertyChanged(() => ChangedDetailsMessage);
            }
        }

        public bool IsPermanentCertificate
        {
            get { return _isPermanentCertificate; }
            set
            {
                _isPermanentCertificate = value;
                RaisePropertyChanged(() => IsPermanentCertificate);
            }
        }

        public PortLookupWrapper SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                _selectedPort = value;
                RaisePropertyChanged(() => SelectedPort);
            }
        }

        public string SelectedPortName
        {
            get { return _selectedPortName; }
            set
            {
                _selectedPortName = value;
                RaisePropertyChanged(() => SelectedPortName);
            }
        }

        public string CertCombinedNumber
        {
            get { return _certCombinedNumber; }
            set
            {
                _certCombinedNumber = value;
                RaisePropertyChanged(() => CertCombinedNumber);
            }
        }

        public PortLookupControlViewModel PortLookupLocation
        {
            get { return _portLookupLocation; }
            set
            {
                _portLookupLocation = value;
                RaisePropertyChanged(() => PortLookupLocation);
            }
        }

        public bool IsFromIncompleteCertificate
        {
            get { return _isFromIncompleteCertificate; }
            set
            {
                _isFromIncompleteCertificate = value;
                RaisePropertyChanged(() => IsFromIncompleteCertificate);
            }
        }

        public CommonPortCallHeaderCallout PortCallout
        {
            get { return _portCallout; }
            set
            {
                _portCallout = value;
                RaisePropertyChanged(() => PortCallout);
            }
        }

        public bool IsCheckEnable
        {
            get { return _isCheckEnable; }
            set
            {
                _isCheckEnable = value;
                RaisePropertyChanged(() => IsCheckEnable);
            }
        }

        public string VmaId
        {
            // Reads and writes go straight to the entity; without an entity the getter returns
            // null and a set is ignored.
            get { return Entity != null ? Entity.VmaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The entity is marked dirty only when the value actually changes, although
                    // the change notification is raised either way.
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VmaId);
                }
            }
        }
    }
}
