/*
 * Tallies a list of port alert acknowledgement details into pending and acknowledged counts for
 * the office side and the vessel side, and picks KPI colours for the display. The port call date
 * Eta is fixed by the constructor and drives every date test. ProcessALertCounts sets the total,
 * checks each item's office and vessel acknowledgement windows against a reference date, adds to
 * one counter per side for each item, then calls SetCountColors. The counters and colours are
 * bound properties that raise change notifications through Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortAlertAcknowledgementCountDetails : BaseViewModel
    {
        /// <summary>
        /// Filled by ProcessALertCounts; it sets this one directly and adds to the four counters
        /// below, none of which it resets first.
        /// </summary>
        private int _totalAlertCount;
        private int _vesselPendingCount;
        private int _officePendingCount;
        private int _vesselAcknowledgementCount;
        private int _officeAcknowledgementCount;
        private DateTime? _eta;
        /// <summary>
        /// Pending-count colours start White and ProcessALertCounts can only move them to Green.
        /// </summary>
        private KPI _vesselCountColor = KPI.White;
        private KPI _officeCountColor = KPI.White;
        /// <summary>
        /// Acknowledged-count colours start Green and SetCountColors can only move them to Red.
        /// </summary>
        private KPI _acknowledgedVesselColor = KPI.Green;
        private KPI _acknowledgedOfficeColor = KPI.Green;
        public int TotalAlertCount
        {
            get => _totalAlertCount;
            set => Set(() => TotalAlertCount, ref _totalAlertCount, value);
        }
        public int VesselPendingCount
        {
            get => _vesselPendingCount;
            set => Set(() => VesselPendingCount, ref _vesselPendingCount, value);
        }
        public int OfficePendingCount
        {
            get => _officePendingCount;
            set => Set(() => OfficePendingCount, ref _officePendingCount, value);
        }
        public int VesselAcknowledgementCount
        {
            get => _vesselAcknowledgementCount;
            set => Set(() => VesselAcknowledgementCount, ref _vesselAcknowledgementCount, value);
        }
        public int OfficeAcknowledgementCount
        {
            get => _officeAcknowledgementCount;
            set => Set(() => OfficeAcknowledgementCount, ref _officeAcknowledgementCount, value);
        }
        public KPI VesselCountColor
        {
            get => _vesselCountColor;
            set => Set(() => VesselCountColor, ref _vesselCountColor, value);
        }
        public KPI OfficeCountColor
        {
            get => _officeCountColor;
            set => Set(() => OfficeCountColor, ref _officeCountColor, value);
        }
        public DateTime? Eta
        {
            get => _eta;
            set => Set(() => Eta, ref _eta, value);
        }
        public KPI AcknowledgedVesselColor
        {
            get => _acknowledgedVesselColor;
            set => Set(() => AcknowledgedVesselColor, ref _acknowledgedVesselColor, value);
        }
        public KPI AcknowledgedOfficeColor
        {
            get => _acknowledgedOfficeColor;
            set => Set(() => AcknowledgedOfficeColor, ref _acknowledgedOfficeColor, value);
        }
        /// <summary>
        /// ProcessALertCounts reads Eta.Value, so Eta must be non-null before a non-empty list is
        /// passed in.
        /// </summary>
        public PortAlertAcknowledgementCountDetails(INavigationContext context, DateTime? eta) : base(context)
        {
            Eta = eta;
        }
        public void ProcessALertCounts(List<PortAlertPositionAcknowledgementDetail> result)
        {
            if (result != null && result.Any())
            {
                // First set count values based on eta and validity
                TotalAlertCount = result.Count;
                var today = DateTime.Now.Date;
                // Days between today and the Eta date, signed. Abs is taken when it is used, so an
                // Eta 3 days ahead and one 3 days past both count as 3.
                var dayDifference = today - Eta.Value.Date;
                // Reference date is the earlier of the Eta date and today. An Eta tomorrow tests
                // against today, while an Eta last week tests against that Eta date.
                var currentDate = Eta.Value.Date < today ? Eta.Value.Date : today;
                foreach (var item in result)
                {
                    // An item counts as acknowledged only when both dates are present and the
                    // reference date lies inclusively between the last acknowledgement date and
                    // the validity date. Only the date parts are compared.
                    if ((item.OfficeLastAknowledgementDate != null && item.OfficeValidityDate != null) &&
                        (currentDate >= item.OfficeLastAknowledgementDate.Value.Date && currentDate <= item.OfficeValidityDate.Value.Date))
                    {
                        OfficeAcknowledgementCount++;
                    }
                    else
                    {
                        OfficePendingCount++;
                        // Green once any pending item has ValidDays of at least the day distance.
                        // For example, with ValidDays 5, a distance of 3 turns it Green and a
                        // distance of 7 leaves it as it was.
                        if (!(Math.Abs(dayDifference.Days) > item.ValidDays))
                        {
                            OfficeCountColor = KPI.Green;
                        }
                    }
                    // Vessel side follows the same rule as the office side, with its own dates and
                    // counters.
                    if ((item.VesselLastAknowledgementDate != null && item.VesselValidityDate != null) &&
                        (currentDate >= item.VesselLastAknowledgementDate.Value.Date && currentDate <= item.VesselValidityDate.Value.Date))
                    {
                        VesselAcknowledgementCount++;
                    }
                    else
                    {
                        VesselPendingCount++;
                        if (!(Math.Abs(dayDifference.Days) > item.ValidDays))
                        {
                            VesselCountColor = KPI.Green;
                        }
                    }
                }
            }
            // Runs even for a null or empty list, so the acknowledged colours still reflect the
            // current counters.
            SetCountColors();
        }
        public void SetCountColors()
        {
            if (OfficeAcknowledgementCount > 0)
            {
                AcknowledgedOfficeColor = KPI.Red;
            }
            if (VesselAcknowledgementCount > 0)
            {
                AcknowledgedVesselColor = KPI.Red;
            }
        }
    }
}
