/*
 * Wraps one certificate preview for port-planning cards. It adds the port start date, a window
 * text, a warning-triangle flag, an overdue flag and a KPI colour, all derived from the
 * certificate's range type and entity. It also offers actions that hand the certificate's ids and
 * dates to module navigation: opening the vessel certificate module, viewing linked requisitions,
 * and the postpone-to-next-port-call dialog. Only the constructor that takes an entity computes
 * the triangle and window text.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    /// <summary>
    /// Viewmodel to show a ceritificate over PortPlanning.
    /// This will always be in VisitFilter with [IsFromPortPlanning == true]
    /// </summary>
    public class PortCertificateViewModel : Framework.Common.Module.ViewModelBase.CertificatePreviewViewModel
    {
        private bool _isOverDue;
        private bool _isErrorTriangleVisible;
        private DateTime? _portFromDate;
        private string _windowFormattedString;
        private string _state;

        #region Constructors
        /// <summary>
        /// Base construction must finish first, because OnInitialised reads RangeType and Entity.
        /// </summary>
        public PortCertificateViewModel(CertificatePreview entity, INavigationContext context)
                    : base(entity, context)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so the triangle flag, IsOverDue and WindowFormattedString keep
        /// their default values.
        /// </summary>
        public PortCertificateViewModel()
        {

        }
        #endregion
        #region Public Properties
        /// <summary>
        /// True when the certificate has a non-blank PpaId, which the postpone dialog also
        /// receives.
        /// </summary>
        public bool HasPortActivity => !string.IsNullOrWhiteSpace(PpaId);
        /// <summary>
        /// Recomputed from RangeType on every read, and no change notification is raised for it
        /// here.
        /// </summary>
        public KPI KPI => GetKPIForCertificate();
        public bool IsOverDue
        {
            get => _isOverDue;
            set => Set(() => IsOverDue, ref _isOverDue, value);
        }
        public string CertificateFullName
        {
            // Name "X" with Annotation "Y" gives "X - Y". A blank Annotation gives just "X".
            get => Name + (!string.IsNullOrWhiteSpace(Annotation) ? " - " + Annotation : "");
        }
        /// <summary>
        /// Has no setter, so SetTriangleVisibility writes the field and raises the change itself.
        /// </summary>
        public bool IsErrorTriangleVisible => _isErrorTriangleVisible;
        public DateTime? PortFromDate
        {
            get { return _portFromDate; }
            set { Set(() => PortFromDate, ref _portFromDate, value); }
        }

        public string WindowFormattedString
        {
            get { return _windowFormattedString; }
            set { Set(() => WindowFormattedString, ref _windowFormattedString, value); }
        }

        public string State
        {
            get { return _state; }
            set { Set(() => State, ref _state, value); }
        }
        #endregion
        #region Public Commands
        private RelayCommand _navigateCertificatesCommand;
        public RelayCommand NavigateCertificatesCommand
        {
            // Both commands are created lazily on first read and cached. Cleanup drops them.
            get { return _navigateCertificatesCommand ?? (_navigateCertificatesCommand = new RelayCommand(NavigateCertificates, CanNavigateCertificates)); }
        }
        private RelayCommand _viewLinkRequisition;
        public RelayCommand ViewLinkRequisitionCommand
        {
            get { return _viewLinkRequisition ?? (_viewLinkRequisition = new RelayCommand(ViewLinkRequisition)); }
        }

        private void ViewLinkRequisition()
        {
            // Key names are the contract with NavigateToViewLinkRequisition, so renaming one
            // changes what the target receives.
            var result = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "VesselName", Vessel},
                { "VesselCertificateLogId",VesselCertificateLogId},
                {"CertificateName",Name },
                { "DateFrom",DateFrom},
                { "DateTo",DateTo},
                {"Validity",Validity }

            };
            VMService.ModuleNavigationService.Certificates.NavigateToViewLinkRequisition(NavigationContext, result);
        }

        private bool CanNavigateCertificates()
        {
            return true;
        }
        /// <summary>
        /// 1. Fire Module Navigation and other Handlings.
        /// 2. Move to Vessel Certificate Module from Port-Planning
        /// </summary>
        public void NavigateCertificates()
        {
            var startParameter = new CertificatesStartParameter();
            startParameter.Filter.UserMenuItem = new UserMenuItem() { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            startParameter.IsFromPortPlanning = true;
            startParameter.PortParameters = new PortPlanningParamters
            {
                SelectedCertificateId = VesselCertificateId,
                StartDate = PortFromDate
            };
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(startParameter);
        }
        /// <summary>
        /// 1. Fire Module Navigation and other Handlings.
        /// 2. Move to Vessel Certificate Module from Port-Planning
        /// </summary>
        public void NavigateModule(DateTime startDate)
        {
            var startParameter = new CertificatesStartParameter();
            startParameter.Filter.UserMenuItem = new UserMenuItem() { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            startParameter.IsFromPortPlanning = true;
            startParameter.PortParameters = new PortPlanningParamters
            {
                StartDate = startDate
            };
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(startParameter);
        }
        /// <summary>
        /// 1. Fire Delay Navigation and other Handlings.
        /// </summary>
        public void OpenPostPoneActivityDialog()
        {

            // ID goes as the popup origin, and the dialog is tagged with the certificate-visit
            // module so that it knows where the request came from.
            VMService.ModuleNavigationService.Common.NavigateToCommonPostponeToNextPortCallDialog(NavigationContext,
                new CommonViewNavigationParameter
                {
                    VesselId = VesselId,
                    PopupOrigin = ID,
                    PpaId = PpaId,
                    FromDate = DateFrom,
                    ToDate = DateTo,
                    ModuleName = PortPlanningPosponeModules.CertificateVisit
                });
        }
        public void ShowCantMoveCertificateCardAlert()
        {
            VMService.DialogService.AlertOnUI(MessageType.Information, "Kindly renew the certificate from Certificate module.");
        }
        #endregion
        #region Private Methods

        private void OnInitialised()
        {
            SetTriangleVisibility();
            SetWindowFormattedString();
        }

        private void SetWindowFormattedString()
        {
            if (Entity != null)
            {
                // The before value is shown negative and the after value is shown positive, with a
                // dash for a zero side. Before 5 and after 0 give "-5 / -". Before 0 and after 3
                // give " - / +3". Both 0 give an empty string.
                WindowFormattedString = (Entity.WindowBeforeExpiry > 0 || Entity.WindowAfterExpiry > 0) ? ($"{(Entity.WindowBeforeExpiry > 0 ? "-" + Entity.WindowBeforeExpiry : " -")}{(Entity.WindowAfterExpiry > 0 ? " / +" + Entity.WindowAfterExpiry : " / -")}") : "";
            }
        }

        private void SetTriangleVisibility()
        {
            // The triangle shows for Due, Past and Upcoming, while IsOverDue is set only for Due.
            _isErrorTriangleVisible = RangeType == EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Due || RangeType == EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Past || RangeType == EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Upcoming;
            RaisePropertyChanged(() => IsErrorTriangleVisible);
            IsOverDue = RangeType == EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Due;
        }

        /// <summary>
        /// Past maps to White, Upcoming to Orange and Due to Green. Every other range type maps to
        /// Default.
        /// </summary>
        private KPI GetKPIForCertificate()
        {
            switch (RangeType)
            {
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Past:
                    return KPI.White;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Upcoming:
                    return KPI.Orange;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.CertificateRangeType.Due:
                    return KPI.Green;
                default:
                    return KPI.Default;
            }
        }
        #endregion

        public override void Cleanup()
        {
            _navigateCertificatesCommand = null;
            _viewLinkRequisition = null;
            base.Cleanup();
        }
    }
}
