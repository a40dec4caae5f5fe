/*
 * Wraps a VesselCertificateSummaryStatResponse entity for data binding, exposing its Statistic and
 * CertificateCount as change-notifying properties and mapping the statistic to a KPI value for
 * colouring. The constructor creates a new entity and then builds five LandingPageDetails tiles,
 * one per CertificateRangeType. Each tile holds description text from EnumsHelper.GetDescription,
 * and its command points at ActionMethod. ActionMethod relays the activated tile to whatever
 * ActionCommandMethod the owner has assigned, so the owner can wire that delegate at any time
 * after construction. Cleanup detaches the delegate and cleans up and releases every tile.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using Telerik.Windows.Controls.Docking;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using FrameworkModel = EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// This is Entity Wrapper class for the entity 'VesselCertificateSummaryStatResponse'.<br/>
    /// </summary>
    public partial class VesselCertificateSummaryStatResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselCertificateSummaryStatResponse>
    {
        /// <summary>
        /// Callback the owner assigns to receive the activated tile; while it is null, activation
        /// does nothing, and Cleanup sets it back to null.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #region Prism Wrapper Properties
		/// <summary>
		/// With no Entity, the getter returns the enum default and the setter does nothing, not
		/// even raising a notification. Otherwise OnStatisticChanging may rewrite the value by ref.
		/// Only a value that differs under object.Equals is stored, marked through
		/// AddConditionalIsDirty and reported to OnStatisticChanged.
		/// </summary>
		public EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCertificateStatistic Statistic
		{
            get { return Entity != null ? Entity.Statistic : default(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCertificateStatistic); }
			set
			{
            if (Entity != null)
            {
					OnStatisticChanging(ref value);
					if (!object.Equals(Entity.Statistic, value))
					{
						Entity.Statistic = value;
						AddConditionalIsDirty();
						OnStatisticChanged();
					}
					// Raised even when the value was equal and nothing was stored, so a binding
					// re-reads the property, including when OnStatisticChanging has replaced the
					// value it sent.
					RaisePropertyChanged(() => Statistic);
            }
			}
		}
		/// <summary>
		/// Uses the same guarded pattern as Statistic: setting 5 when the entity already holds 5
		/// skips storing and dirty marking but still raises the notification.
		/// </summary>
		public int CertificateCount
		{
            get { return Entity != null ? Entity.CertificateCount : default(int); }
			set
			{
            if (Entity != null)
            {
					OnCertificateCountChanging(ref value);
					if (!object.Equals(Entity.CertificateCount, value))
					{
						Entity.CertificateCount = value;
						AddConditionalIsDirty();
						OnCertificateCountChanged();
					}
					RaisePropertyChanged(() => CertificateCount);
            }
			}
		}
		#endregion
        /// <summary>
        /// Maps three alert statistics to the KPI of the same name, and any other statistic falls
        /// to KPI.VALIDITY. For example, OVERDUECERTIFICATE yields KPI.OVERDUECERTIFICATE. This
        /// getter reads Entity directly.
        /// </summary>
        public FrameworkModel.KPI StatisticsForegroundColor
        {
            get
            {
                switch (Entity.Statistic)
                {
                    case VesselCertificateStatistic.APPROACHINGSURVEYWITHINSURVEYRANGE:
                        return EvraTo.Framework.Common.Model.KPI.APPROACHINGSURVEYWITHINSURVEYRANGE;
                    case VesselCertificateStatistic.OVERDUECERTIFICATE:
                        return EvraTo.Framework.Common.Model.KPI.OVERDUECERTIFICATE;
                    case VesselCertificateStatistic.EXPIRINGCERTIFICATE:
                        return EvraTo.Framework.Common.Model.KPI.EXPIRINGCERTIFICATE;
                    default:
                        return EvraTo.Framework.Common.Model.KPI.VALIDITY;
                }
            }
        }
        #region Constructor & the Init method
        /// <summary>
        /// Always wraps a newly created entity and passes isStartMarkingDirty through to the base
        /// wrapper. OnCreated runs before the tiles are built.
        /// </summary>
        public VesselCertificateSummaryStatResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VesselCertificateSummaryStatResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// The five tiles carry only a description and a range type, never CertificateCount, so
        /// they do not depend on the entity's values.
        /// </summary>
        private void OnInitialised()
        {
            OverDueCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(CertificateRangeType.OVERDUE),
                Type = CertificateRangeType.OVERDUE
            };

            ExpiringInThirtyDaysCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(CertificateRangeType.EXPIRINGIN30DAYS),
                Type = CertificateRangeType.EXPIRINGIN30DAYS
            };

            WithinSurveyRangeCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(CertificateRangeType.EXPIREDWITHINSURVEYRANGE),
                Type = CertificateRangeType.EXPIREDWITHINSURVEYRANGE
            };

            UnSyncedCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(CertificateRangeType.UNSYNCED),
                Type = CertificateRangeType.UNSYNCED
            };
            TotalCertificate = new LandingPageDetails()
            {
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(CertificateRangeType.TOTALCERTIFICATES),
                Type = CertificateRangeType.TOTALCERTIFICATES
            };
        }
        /// <summary>
        /// Tiles hold this method rather than ActionCommandMethod itself because they are built in
        /// the constructor, while the delegate is still null. Routing through here means the
        /// delegate assigned later, or a replacement, is the one called.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion
        #region Cleanup Method
        /// <summary>
        /// Drops the callback, then cleans up each tile and nulls it through its setter, which
        /// raises a property change for each. The null checks make a repeated call skip every step.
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
        #endregion
        /// <summary>
        /// Optional hooks around the wrapper setters; the Changing hooks may replace the incoming
        /// value by ref. Under C# rules, a partial method with no implementing part is removed
        /// along with every call to it.
        /// </summary>
        partial void OnStatisticChanging(ref EvraTo.DataServices.Shared.Enumerations.Vessel.VesselCertificateStatistic value);
        partial void OnStatisticChanged();
        partial void OnCertificateCountChanging(ref int value);
        partial void OnCertificateCountChanged();

        /// <summary>
        /// Backing field for the overdue tile. Each tile property below raises PropertyChanged on
        /// every assignment without comparing values.
        /// </summary>
        private LandingPageDetails _overDueCertificate;

        public LandingPageDetails OverDueCertificate
        {
            get { return _overDueCertificate; }
            set
            {
                _overDueCertificate = value;
                RaisePropertyChanged(() => OverDueCertificate);
            }
        }

        private LandingPageDetails _expiringInThirtyDaysCertificate;

        public LandingPageDetails ExpiringInThirtyDaysCertificate
        {
            get { return _expiringInThirtyDaysCertificate; }
            set
            {
                _expiringInThirtyDaysCertificate = value;
                RaisePropertyChanged(() => ExpiringInThirtyDaysCertificate);
            }
        }

        private LandingPageDetails _withinSurveyRangeCertificate;

        public LandingPageDetails WithinSurveyRangeCertificate
        {
            get { return _withinSurveyRangeCertificate; }
            set
            {
                _withinSurveyRangeCertificate = value;
                RaisePropertyChanged(() => WithinSurveyRangeCertificate);
            }
        }

        private LandingPageDetails _unSyncedCertificate;

        public LandingPageDetails UnSyncedCertificate
        {
            get { return _unSyncedCertificate; }
            set
            {
                _unSyncedCertificate = value;
                RaisePropertyChanged(() => UnSyncedCertificate);
            }
        }

        private LandingPageDetails _totalCertificate;

        public LandingPageDetails TotalCertificate
        {
            get { return _totalCertificate; }
            set
            {
                _totalCertificate = value;
                RaisePropertyChanged(() => TotalCertificate);
            }
        }

    }
}
