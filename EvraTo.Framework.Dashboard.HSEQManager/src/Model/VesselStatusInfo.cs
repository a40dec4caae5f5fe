using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation;

namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    /// <summary>
    /// Derives from BaseViewModel to expose a navigation command. Its auto-properties raise no
    /// change notification of their own, so set them before binding.
    /// </summary>
    public class VesselStatusInfo : BaseViewModel
    {
        public string ShipName { get; set; }

        public string ShipId { get; set; }

        public string Imo { get; set; }

        public Location Origin { get; set; }

        public Location CurrentLocation { get; set; }

        /// <summary>
        /// A list of point lists, so a course can be held as several separate segments.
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

        /// <summary>
        /// Get the navigate command.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every binding gets the same
                // command instance.
                return _navigateVoyageReportingCommand ??
                  (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }

        /// <summary>
        /// Opens voyage reporting for this vessel. The period runs from 30 days before to 30 days
        /// after the local time.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // ShipId is passed both as VesselId and inside VesselDetail, so the two always match.
            // The two DateTime.Now calls may differ by a few ticks.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
            {
                FilterStartDate = DateTime.Now.AddDays(-30), // We set at 30 in the past and +30 in the future for the period. This way we are sure to have at least one or two voyage report in the fetched content. Sadly we do not have the parameters here to use "lastReportetalteFenDate" or  "nextReportetalteFenDate". The trade-off here is to improve the user experience (they have a value displayed) but we load slightly more data than required. This is why we put the values at 30 days.
                FilterEndDate = DateTime.Now.AddDays(30),
                VesselDetail = new VesselPreview()
                {
                    Id = ShipId,
                    Name = ShipName
                },
                VesselId = ShipId
            });
        }
    }
}
