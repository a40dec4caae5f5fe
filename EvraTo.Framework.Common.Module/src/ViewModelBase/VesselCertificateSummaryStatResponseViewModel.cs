/*
 * Wraps one vessel certificate summary statistic for a dashboard. OnInitialised builds five
 * landing-page tiles: overdue, expiring in thirty days, within survey range, unsynced and total.
 * Each tile takes its caption from the description of its CertificateRangeType value, and each has
 * CommandData set to ActionMethod. Invoking a tile therefore reaches whatever callback the owner
 * has put in ActionCommandMethod. StatisticsForegroundColor maps the entity's statistic to a KPI
 * colour. Cleanup drops the callback and tears down the tiles.
 */
using System;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using VesselCertificateSummaryStatResponse = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselCertificateSummaryStatResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCertificateSummaryStatResponseViewModel : BaseEntityWrapper<VesselCertificateSummaryStatResponse>
    {
        /// <summary>
        /// Set by the owner to receive the tile that was invoked. While it is null, tile
        /// invocations do nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// The tiles hold ActionMethod, not ActionCommandMethod. ActionMethod reads the field at
        /// call time, so a callback assigned or replaced after the tiles exist still receives their
        /// invocations.
        /// </summary>
        private void OnInitialised()
        {
            OverDueCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CertificateRangeType.Overdue),
                Type = CertificateRangeType.Overdue
            };
            ExpiringInThirtyDaysCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CertificateRangeType.ExpiringInThirtyDays),
                Type = CertificateRangeType.ExpiringInThirtyDays
            };
            WithinSurveyRangeCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CertificateRangeType.WithinSurveyRange),
                Type = CertificateRangeType.WithinSurveyRange
            };
            UnSyncedCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CertificateRangeType.UnSynced),
                Type = CertificateRangeType.UnSynced
            };
            TotalCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(CertificateRangeType.Total),
                Type = CertificateRangeType.Total
            };
        }

        public KPI StatisticsForegroundColor
        {
            get
            {
                // Only three statistic values get a distinct colour. Every other value of
                // Entity.Statistic, including ones added to the enum later, falls to ON_TRACK.
                switch (Entity.Statistic) 
                {
                    case VesselCertificateStatistic.ExpiringInNextThirtyDays:
                        return KPI.Warning;
                    case VesselCertificateStatistic.Overdue:
                        return KPI.OVERDUE;
                    case VesselCertificateStatistic.WithinSurveyRange:
                        return KPI.ATTENTION;
                    default:
                        return KPI.ON_TRACK;
                }
            }
        }

        /// <summary>
        /// The null check makes an invocation harmless before the owner assigns a callback and
        /// after Cleanup has cleared it.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        /// <summary>
        /// The callback is cleared, then each tile is cleaned up and nulled through its property
        /// setter. Because every step checks for null first, calling Cleanup a second time does
        /// nothing and does not throw.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (OverDueCertificate != null)
            {
                OverDueCertificate.Cleanup();
                OverDueCertificate = null;
            }
            if (ExpiringInThirtyDaysCertificate != null)
            {
                ExpiringInThirtyDaysCertificate.Cleanup();
                ExpiringInThirtyDaysCertificate = null;
            }
            if (WithinSurveyRangeCertificate != null)
            {
                WithinSurveyRangeCertificate.Cleanup();
                WithinSurveyRangeCertificate = null;
            }
            if (UnSyncedCertificate != null)
            {
                UnSyncedCertificate.Cleanup();
                UnSyncedCertificate = null;
            }
            if (TotalCertificate != null)
            {
                TotalCertificate.Cleanup();
                TotalCertificate = null;
            }
        }

        /// <summary>
        /// All five tile properties follow the same pattern. A backing field is assigned through
        /// Set with the property expression, so a binding that reads the property picks up the
        /// replacement tile.
        /// </summary>
        private LandingPageDetails _expiringInThirtyDaysCertificate;
        public LandingPageDetails ExpiringInThirtyDaysCertificate
        {
            get { return _expiringInThirtyDaysCertificate; }
            set { Set(() => ExpiringInThirtyDaysCertificate, ref _expiringInThirtyDaysCertificate, value); }
        }

        private LandingPageDetails _overDueCertificate;
        public LandingPageDetails OverDueCertificate
        {
            get { return _overDueCertificate; }
            set { Set(() => OverDueCertificate, ref _overDueCertificate, value); }
        }

        private LandingPageDetails _totalCertificate;
        public LandingPageDetails TotalCertificate
        {
            get { return _totalCertificate; }
            set { Set(() => TotalCertificate, ref _totalCertificate, value); }
        }

        private LandingPageDetails _unSyncedCertificate;
        public LandingPageDetails UnSyncedCertificate
        {
            get { return _unSyncedCertificate; }
            set { Set(() => UnSyncedCertificate, ref _unSyncedCertificate, value); }
        }

        private LandingPageDetails _withinSurveyRangeCertificate;
        public LandingPageDetails WithinSurveyRangeCertificate
        {
            get { return _withinSurveyRangeCertificate; }
            set { Set(() => WithinSurveyRangeCertificate, ref _withinSurveyRangeCertificate, value); }
        }
    }
}
