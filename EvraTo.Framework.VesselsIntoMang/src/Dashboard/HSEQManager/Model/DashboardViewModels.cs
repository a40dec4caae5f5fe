/*
 * Holds the data shown by an HSEQ dashboard: counts per label for replication lag, certificates,
 * JSA states, inspections and hazardous occurrences, along with date options and parameters for
 * dashboard content. Most types are plain property bags with no logic, filled and read by other
 * code. HazardousOccurence computes its total from its open and closed counts each time it is
 * read. VesselStatusInfo is the one type with behavior: it keeps a vessel's position, course, port
 * dates, weather and charter figures, and offers a command that opens voyage reporting for that
 * vessel. Location pairs a latitude with a longitude.
 */
using System;
using System.Collections.Generic;
using Sdcontracts.Enums.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    /// <summary>
    /// Vessel Replication Status Report
    /// </summary>
    public class VesselReplicationStatus
    {
        public string Label { get; set; }
        /// <summary>
        /// These three counters share one Label and nothing here checks whether they overlap or
        /// nest, so their meaning depends on the code that fills them.
        /// </summary>
        public int OverFiveDays { get; set; }
        public int OverTwoDays { get; set; }
        public int OverOneDay { get; set; }
    }

    /// <summary>
    /// Dashboard Content Parameters
    /// </summary>
    public class DashboardContentParameters
    {
        public string FltId { get; set; }

        /// <summary>
        /// TabIndex and FilterIndex are nullable, so a caller can leave them unset; TypeId is a
        /// plain int and defaults to 0.
        /// </summary>
        public int? TabIndex { get; set; }

        public int? FilterIndex { get; set; }

        public string ViewKey { get; set; }

        public string AdditionalProperty { get; set; }

        public QueryParameterType ParameterType { get; set; }

        public string SelectedIdenetifier { get; set; }

        public int TypeId { get; set; }

        public string CoyId { get; set; }

        /// <summary>
        /// Unlike the members above, these three flags are public fields that start as false; WPF
        /// bindings resolve only properties, so code can set them but XAML cannot bind to them.
        /// </summary>
        public bool IsEnteringMgmt = false;

        public bool IsLeftMgmt = false;

        public bool IsLeavingMgmt = false;
    }

    /// <summary>
    /// Analytics Date Option class
    /// </summary>
    public class DateOption
    {
        /// <summary>
        /// Range holds a single DateTime rather than a span, and this is the only constructor, so
        /// every DateOption needs both a label and a date when it is created.
        /// </summary>
        public DateOption(string label, DateTime range)
        {
            Label = label;
            Range = range;
        }

        public string Label { get; set; }
        public DateTime Range { get; set; }
    }

    /// <summary>
    /// Hazardous Occurence
    /// </summary>
    public class HazardousOccurence
    {
        public DateTime Date { get; set; }
        public string Category { get; set; }
        public int Open { get; set; }
        public int Closed { get; set; }
        /// <summary>
        /// Total has no setter and is worked out on each read, so Open 3 and Closed 5 give 8;
        /// Percentage is set separately and is not derived from these counts.
        /// </summary>
        public int Total => Open + Closed;
        public int Percentage { get; set; }
    }

    /// <summary>
    /// Certificates Category
    /// </summary>
    public class CertificatesCategory
    {
        public string Label { get; set; }
        public int Overdue { get; set; }
        public int Due { get; set; }
    }

    /// <summary>
    /// JSA Details
    /// </summary>
    public class JSAOverviewDetails
    {
        public string Label { get; set; }
        public int ApprovalPending { get; set; }
        public int OfficeApprovalPending { get; set; }
        public int Completed { get; set; }
        public int Approved { get; set; }
        public int Planned { get; set; }
        public int Reopened { get; set; }
        public int PartialApproved { get; set; }
        public int Rejected { get; set; }
    }

    /// <summary>
    /// Inspections Category
    /// </summary>
    public class InspectionsCategory
    {
        public string Label { get; set; }
        public int InternalAudits { get; set; }
        public int ExternalAudits { get; set; }
        public int Flag { get; set; }
        public int EnvironmentalCompliance { get; set; }
        public int NavigationAudit { get; set; }
        public int PortStateControl { get; set; }
        public int OilMajorVetting { get; set; }
        public int CDI { get; set; }
    }

    /// <summary>
    /// Hazardous Occurrences Category Details
    /// </summary>
    public class HazOcsCategoryDetail
    {
        public string Label { get; set; }
        public int UnsafeActOpen { get; set; }
        public int UnsafeActClosed { get; set; }
        public int NearMissOpen { get; set; }
        public int NearMissClosed { get; set; }
        public int AccidentOpen { get; set; }
        public int AccidentClosed { get; set; }
        public int IncidentOpen { get; set; }
        public int IncidentClosed { get; set; }
    }

    /// <summary>
    /// Vessel Statuse Info
    /// </summary>
    public class VesselStatusInfo : BaseViewModel
    {
        /// <summary>
        /// These are plain auto-properties and none of them raises a change notification, so a
        /// value set after a view has bound to it does not reach that view.
        /// </summary>
        public string ShipName { get; set; }
        public string ShipId { get; set; }
        public string Imo { get; set; }
        public Location Origin { get; set; }
        public Location CurrentLocation { get; set; }
        /// <summary>
        /// PastCourse and FutureCourse hold lists of System.Windows.Point lists, while
        /// PastLocations and the single positions use Location.
        /// </summary>
        public List<List<Point>> PastCourse { get; set; }
        public List<Location> PastLocations { get; set; }
        public List<List<Point>> FutureCourse { get; set; }
        public Location Destination { get; set; }
        public bool IsOffHire { get; set; }
        public string FromPortName { get; set; }
        public string ToPortName { get; set; }
        public DateTime? EospDate { get; set; }
        public DateTime? BerthDate { get; set; }
        public DateTime? UnBerthDate { get; set; }
        public DateTime? FaopDate { get; set; }
        public int WindDirection { get; set; }
        public int WaveDirection { get; set; }
        public int WaveHeight { get; set; }
        public double AirPressure { get; set; }
        public double WindSpeed { get; set; }
        public DateTime ForecastTime { get; set; }
        public double? SpeedReported { get; set; }
        public double? CharterSpeed { get; set; }
        public double? CharterFuel { get; set; }
        public double Angle { get; set; }
        public DateTime? LastReported { get; set; }
        public bool IsPositionValid { get; set; }
        public DateTime? LastNoonReportDate { get; set; }
        public DateTime? LastReplicated { get; set; }
        public bool IsSevereWeather { get; set; }
        public bool IsOutwithCharter { get; set; }
        public bool HasReplicationIssue { get; set; }
        public bool IsJourneyComplete { get; set; }
        public double? AverageSpeed { get; set; }
        public double? AverageFuel { get; set; }

        private RelayCommand _navigateVoyageReportingCommand;
        public RelayCommand NavigateVoyageReportingCommand
        {
            // The command is created on first read and cached, so every binding gets the same
            // instance; it has no CanExecute delegate, so it can always run.
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport)); }
        }
        private void NavigateVoyageReport()
        {
            // The voyage list opens with a filter from 30 days before to 30 days after the current
            // local time, and keeps the time of day. ShipId goes in twice, as VesselId and inside
            // the VesselPreview together with ShipName.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter { FilterStartDate = DateTime.Now.AddDays(-30), FilterEndDate = DateTime.Now.AddDays(30), VesselDetail = new VesselPreview { Id = ShipId, Name = ShipName }, VesselId = ShipId });
        }
    }

    /// <summary>
    /// Location
    /// </summary>
    public class Location
    {
        /// <summary>
        /// Leaves Latitude and Longitude at 0.0 until they are set afterwards, for example through
        /// an object initializer.
        /// </summary>
        public Location()
        { }

        /// <summary>
        /// Latitude comes first, so new Location(51.5, -0.1) sets Latitude to 51.5 and Longitude to
        /// -0.1.
        /// </summary>
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
