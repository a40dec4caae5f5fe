/*
 * A view model for one vessel: position, course and destination, port and berth times, weather
 * readings, speed and fuel figures, status flags, and a command that opens voyage reporting for
 * the ship. Every data member is a plain auto-property, so assigning one raises no change
 * notification by itself. The command is created on first read and passes the ship's id and name
 * with a date window of 30 days either side of now.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class VesselStatusInfo : BaseViewModel
    {
        /// <summary>
        /// The backing field for the command, which stays null until NavigateVoyageReportingCommand
        /// is first read.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;

        public string ShipName { get; set; }

        public string ShipId { get; set; }

        public string Imo { get; set; }

        public Location Origin { get; set; }

        public Location CurrentLocation { get; set; }

        /// <summary>
        /// A list of point lists, so the course can be held as several separate point sequences
        /// rather than one line.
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

        //FOA Planned
        public DateTime? FaopDate { get; set; }

        public int WindDirection { get; set; }

        public int WaveDirection { get; set; }

        public int WaveHeight { get; set; }

        public double AirPressure { get; set; }

        public double WindSpeed { get; set; }

        //GPS reported time in local port time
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

        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // The ?? assignment builds the RelayCommand once and returns that same instance
                // afterwards. No CanExecute delegate is given, so the command is always enabled.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }

        private void NavigateVoyageReport()
        {
            // For example, if called at noon, the start is noon 30 days earlier and the end is
            // noon 30 days later. DateTime.Now is read twice, so the span can differ from exactly
            // 60 days by a few ticks. ShipId is sent both as VesselId and inside VesselDetail.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                                                                        {
                                                                            FilterStartDate = DateTime.Now.AddDays(-30),
                                                                            FilterEndDate = DateTime.Now.AddDays(30),
                                                                            VesselDetail = new VesselPreview { Id = ShipId, Name = ShipName },
                                                                            VesselId = ShipId,
                                                                        });
        }
    }
}
