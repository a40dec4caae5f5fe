/*
 * Shows one text value chosen by the caller, together with the vessel header and the incident
 * record it belongs to. Title, header, comment, reference number and type are all copied straight
 * from a HazOcsParameter. RefreshAsync first fills these properties, then loads the vessel header,
 * and only afterwards the incident. Cleanup releases both loaded view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Summary
{
    public class ViewDescriptionAndCommentViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// This field keeps the last parameter accepted by RefreshAsync; a parameter of another
        /// type does not replace it.
        /// </summary>
        private HazOcsParameter _refreshParameter;
        private string _vesselId;
        private string _reportId;
        private string _headerValue;
        private string _comment;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _referenceNumber;
        private string _type;
        private IncidentViewModel _incident;
        #endregion

        #region Properties

        public string HeaderValue
        {
            get { return _headerValue; }
            set { Set(() => HeaderValue, ref _headerValue, value); }
        }

        public string Comment
        {
            get { return _comment; }
            set { Set(() => Comment, ref _comment, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { Set(() => ReferenceNumber, ref _referenceNumber, value); }
        }

        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public IncidentViewModel Incident
        {
            get { return _incident; }
            set { Set(() => Incident, ref _incident, value); }
        }

        #endregion

        #region Constructors
        public ViewDescriptionAndCommentViewModel()
            : base("View Comment", "View Comment", null)
        {
        }
        #endregion

        #region Refresh

        public async override Task RefreshAsync(object parameter)
        {

            // A parameter that is not a HazOcsParameter leaves every property unchanged and starts
            // no load.
            _refreshParameter = parameter as HazOcsParameter;
            if (_refreshParameter != null)
            {
                // PopupTitle feeds both the window title, with a "View " prefix, and the header.
                // For example, "Description" gives the title "View Description" and the header
                // "Description".
                Title = "View " + _refreshParameter.PopupTitle;
                HeaderValue = _refreshParameter.PopupTitle;
                Comment = _refreshParameter.Value;
                _vesselId = _refreshParameter.VesselId;
                ReferenceNumber = _refreshParameter.ReferenceNumber;
                Type = _refreshParameter.Type;
                _reportId = _refreshParameter.ReportId;


                // The loads run one after the other, so the incident request starts only when the
                // vessel header refresh has finished.
                await GetVesselHeaderDetail();
                await GetReportDetails(_reportId);
            }
        }

        /// <summary>
        /// The header view model is created once and reused; each refresh points it at the vessel
        /// id from the latest parameter.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// A blank or whitespace report id skips the service call and gives an empty
        /// IncidentViewModel, and so does a cancelled call. Either way Incident is replaced rather
        /// than kept from the last report.
        /// </summary>
        private async Task GetReportDetails(string reportId)
        {
            AddIsBusy();

            EvraTo.Contracts.DtoClasses.Incident incidentEntity = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(reportId))
                {
                    // The token already current on the base class is used; this class does not
                    // create a new one before loading.
                    incidentEntity = await VMService.DataService.VesselHazoccService.GetIncidentById(reportId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (incidentEntity != null)
            {
                Incident = new IncidentViewModel(incidentEntity, NavigationContext, false);
            }
            else
            {
                Incident = new IncidentViewModel(NavigationContext, false);
            }

        }

        #endregion

        public override void Cleanup()
        {
            // Both loaded view models are cleaned up and cleared before the base cleanup runs.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_incident != null)
            {
                _incident.Cleanup();
                _incident = null;
            }
            base.Cleanup();
        }
    }
}
