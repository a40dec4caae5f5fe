/*
 * Presents one vessel's certificate dashboard response as a bindable view model. Entity-backed
 * properties pass values through to the response, and plain properties hold results worked out
 * here. The constructor runs OnCreated and then OnInitialised, which turns the counts into tiles
 * that share one Parameters dictionary and send clicks through ActionMethod to the owner's
 * ActionCommandMethod. Relay commands load senior officer names and open the operational index
 * dialog or the voyage list. A mother vessel's craft header loads without being awaited and shares
 * one current cancellation token slot with the officer load. Cleanup releases tiles, commands and
 * child view models before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.CertificatesDashboard
{
    public partial class CertificateDashboardDetailResponseViewModel : BaseEntityWrapper<CertificateDashboardDetailResponse>
    {
        #region Fields

        /// <summary>
        /// Public handler that the owning view sets to receive tile clicks. All tiles reach it
        /// through ActionMethod.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        private bool _isChecked;
        /// <summary>
        /// Holds the age that OnInitialised computes from VesselBuiltDate. Apart from that call,
        /// only the VesselAge setter writes it.
        /// </summary>
        private int _vesselAge;
        /// <summary>
        /// Filled by GetVesselMaster and left null when no officer holds the master rank. Cleanup
        /// clears this field directly, so clearing it raises no change for VesselMasterName.
        /// </summary>
        private string _vesselMasterName;
        /// <summary>
        /// Filled together with the master name by GetVesselMaster. Unlike the master name, Cleanup
        /// clears it through its property, so a change is raised when it goes to null.
        /// </summary>
        private string _chiefEnggName;
        /// <summary>
        /// Backing store for Parameters. OnInitialised hands this same instance to every tile as
        /// ParametersData, so the tiles keep the dictionary alive after Cleanup nulls this field,
        /// until they are cleared too.
        /// </summary>
        private Dictionary<string, object> _parameters;

        private int _dueInMonths;
        private bool _showTotalActiveCertificatesArrowFlag;
        private bool _showOverdueArrowFlag;
        private bool _showExpiringIn30DaysArrowFlag;
        private bool _showWithinSurveyRangeArrowFlag;
        private bool _showAtachmentMissingArrowFlag;
        private bool _showDeactivatedCertificatesArrowFlag;
        private bool _showDeletedCertificatesArrowFlag;
        private bool _showUpdateCertificatesArrowFlag;
        private bool _showPMSCertificatesArrowFlag;
        private bool _showLinkOrderArrowFlag;
        private bool _showDaughterOverdueArrowFlag;
        private bool _isSelected=false;
        /// <summary>
        /// Child view model owned by this instance. Cleanup calls its Cleanup first and then drops
        /// the reference, so whatever it holds is released along with this view model.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        /// <summary>
        /// Backing field for HasOtherRatings. OnInitialised writes it once from GHGRating and
        /// CIIRatingValue, so a later change to either of those properties leaves it as it was.
        /// </summary>
        private bool _hasOtherRatings;
        /// <summary>
        /// Backing field for CraftDetails. A mother's value comes from the async header load and a
        /// daughter's value is built locally, and Cleanup cleans up whichever one is held here.
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;
        /// <summary>
        /// Cache for VesselMasterCommand. It is created on first read and nulled in Cleanup, and
        /// the command it holds runs the async void GetVesselMaster.
        /// </summary>
        private RelayCommand _vesselMasterCommand;
        /// <summary>
        /// Cache for ViewVOIDetailsCommand. It follows the same lazy create and Cleanup reset as
        /// the master command.
        /// </summary>
        private RelayCommand _viewVOIDetailsCommand;
        /// <summary>
        /// Cache for NavigateVoyageReportingCommand. It is nulled in Cleanup, so a read after
        /// Cleanup builds a new command around NavigateVoyageReport.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// This id drives every service call and navigation in this class. OnInitialised copies its
        /// value into Parameters once, so a later change to VesselId does not show up in the
        /// dictionary the tiles carry.
        /// </summary>
        public string VesselId
        {
            // Each setter below follows the same rules. Nothing happens when there is no entity.
            // The Changing hook may replace the value through ref. The entity is written, marked
            // dirty and sent to the Changed hook only when the value really differs.
            // PropertyChanged is raised even when the value is unchanged.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Copied into Parameters at initialisation and read again into the voyage list preview
        /// when that command runs. If the name changes in between, the two can hold different
        /// names.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselDescription
        {
            get { return Entity != null ? Entity.VesselDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised to compute VesselAge, and by NavigateVoyageReport for the preview.
        /// The setter body here does not recompute VesselAge, so the age reflects the date as it
        /// was at initialisation unless the Changed hook acts.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get { return Entity != null ? Entity.VesselBuiltDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// VesselPosition reads this value, but the setter raises a change only for
        /// IsNextPositionAvailable. A view bound to VesselPosition is not notified by this setter
        /// when the flag flips.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            // Reads as false when there is no entity.
            get { return Entity != null && Entity.IsNextPositionAvailable; }
            set
            {
                if (Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        /// <summary>
        /// From here on, each count feeds one tile in OnInitialised. The tile copies the value at
        /// that moment, so setting a count later changes the entity but this setter does not
        /// rebuild the tile's ValueData.
        /// </summary>
        public int? MandatoryOverdueCount
        {
            get { return Entity != null ? Entity.MandatoryOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnMandatoryOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.MandatoryOverdueCount, value))
                    {
                        Entity.MandatoryOverdueCount = value;
                        AddConditionalIsDirty();
                        OnMandatoryOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => MandatoryOverdueCount);
                }
            }
        }

        /// <summary>
        /// The property can still read null when the response had no value, even though its tile
        /// shows 0. Code that reads the property directly must handle null itself.
        /// </summary>
        public int? NonMandatoryOverdueCount
        {
            get { return Entity != null ? Entity.NonMandatoryOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnNonMandatoryOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.NonMandatoryOverdueCount, value))
                    {
                        Entity.NonMandatoryOverdueCount = value;
                        AddConditionalIsDirty();
                        OnNonMandatoryOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => NonMandatoryOverdueCount);
                }
            }
        }

        /// <summary>
        /// StopSailing and StopTrading counts are separate entity fields with separate tiles.
        /// Nothing in this class derives one from the other or adds them together.
        /// </summary>
        public int? StopSailingOverdueCount
        {
            get { return Entity != null ? Entity.StopSailingOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopSailingOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.StopSailingOverdueCount, value))
                    {
                        Entity.StopSailingOverdueCount = value;
                        AddConditionalIsDirty();
                        OnStopSailingOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => StopSailingOverdueCount);
                }
            }
        }

        /// <summary>
        /// This setter body makes no range check, so a negative or very large count is stored as
        /// given. OnInitialised passes it to the tile through Convert.ToInt32 unchanged.
        /// </summary>
        public int? MandatoryExpiringIn30DaysCount
        {
            get { return Entity != null ? Entity.MandatoryExpiringIn30DaysCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnMandatoryExpiringIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.MandatoryExpiringIn30DaysCount, value))
                    {
                        Entity.MandatoryExpiringIn30DaysCount = value;
                        AddConditionalIsDirty();
                        OnMandatoryExpiringIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => MandatoryExpiringIn30DaysCount);
                }
            }
        }

        public int? NonMandatoryExpiringIn30DaysCount
        {
            get { return Entity != null ? Entity.NonMandatoryExpiringIn30DaysCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnNonMandatoryExpiringIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.NonMandatoryExpiringIn30DaysCount, value))
                    {
                        Entity.NonMandatoryExpiringIn30DaysCount = value;
                        AddConditionalIsDirty();
                        OnNonMandatoryExpiringIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => NonMandatoryExpiringIn30DaysCount);
                }
            }
        }

        public int? StopSailingExpiringIn30DaysCount
        {
            get { return Entity != null ? Entity.StopSailingExpiringIn30DaysCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopSailingExpiringIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.StopSailingExpiringIn30DaysCount, value))
                    {
                        Entity.StopSailingExpiringIn30DaysCount = value;
                        AddConditionalIsDirty();
                        OnStopSailingExpiringIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => StopSailingExpiringIn30DaysCount);
                }
            }
        }

        /// <summary>
        /// Survey range counts follow the same path as the others. No count here is summed with or
        /// compared against another, so each tile stands on its own figure.
        /// </summary>
        public int? MandatoryWithinSurveyRangeCount
        {
            get { return Entity != null ? Entity.MandatoryWithinSurveyRangeCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnMandatoryWithinSurveyRangeCountChanging(ref value);
                    if (!object.Equals(Entity.MandatoryWithinSurveyRangeCount, value))
                    {
                        Entity.MandatoryWithinSurveyRangeCount = value;
                        AddConditionalIsDirty();
                        OnMandatoryWithinSurveyRangeCountChanged();
                    }
                    RaisePropertyChanged(() => MandatoryWithinSurveyRangeCount);
                }
            }
        }

        public int? NonMandatoryWithinSurveyRangeCount
        {
            get { return Entity != null ? Entity.NonMandatoryWithinSurveyRangeCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnNonMandatoryWithinSurveyRangeCountChanging(ref value);
                    if (!object.Equals(Entity.NonMandatoryWithinSurveyRangeCount, value))
                    {
                        Entity.NonMandatoryWithinSurveyRangeCount = value;
                        AddConditionalIsDirty();
                        OnNonMandatoryWithinSurveyRangeCountChanged();
                    }
                    RaisePropertyChanged(() => NonMandatoryWithinSurveyRangeCount);
                }
            }
        }

        public int? StopSailingWithinSurveyRangeCount
        {
            get { return Entity != null ? Entity.StopSailingWithinSurveyRangeCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopSailingWithinSurveyRangeCountChanging(ref value);
                    if (!object.Equals(Entity.StopSailingWithinSurveyRangeCount, value))
                    {
                        Entity.StopSailingWithinSurveyRangeCount = value;
                        AddConditionalIsDirty();
                        OnStopSailingWithinSurveyRangeCountChanged();
                    }
                    RaisePropertyChanged(() => StopSailingWithinSurveyRangeCount);
                }
            }
        }

        public int? AttachmentMissingCertificateCount
        {
            get { return Entity != null ? Entity.AttachmentMissingCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnAttachmentMissingCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.AttachmentMissingCertificateCount, value))
                    {
                        Entity.AttachmentMissingCertificateCount = value;
                        AddConditionalIsDirty();
                        OnAttachmentMissingCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => AttachmentMissingCertificateCount);
                }
            }
        }

        public int? DeactivatedCertificateCount
        {
            get { return Entity != null ? Entity.DeactivatedCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnDeactivatedCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.DeactivatedCertificateCount, value))
                    {
                        Entity.DeactivatedCertificateCount = value;
                        AddConditionalIsDirty();
                        OnDeactivatedCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => DeactivatedCertificateCount);
                }
            }
        }

        public int? PendingtoImportCertificateCount
        {
            get { return Entity != null ? Entity.PendingtoImportCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnPendingtoImportCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.PendingtoImportCertificateCount, value))
                    {
                        Entity.PendingtoImportCertificateCount = value;
                        AddConditionalIsDirty();
                        OnPendingtoImportCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => PendingtoImportCertificateCount);
                }
            }
        }

        public int? IncompleteCertificateCount
        {
            get { return Entity != null ? Entity.IncompleteCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnIncompleteCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.IncompleteCertificateCount, value))
                    {
                        Entity.IncompleteCertificateCount = value;
                        AddConditionalIsDirty();
                        OnIncompleteCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => IncompleteCertificateCount);
                }
            }
        }

        public int? PmsCertificateOverdueCount
        {
            get { return Entity != null ? Entity.PmsCertificateOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnPmsCertificateOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.PmsCertificateOverdueCount, value))
                    {
                        Entity.PmsCertificateOverdueCount = value;
                        AddConditionalIsDirty();
                        OnPmsCertificateOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => PmsCertificateOverdueCount);
                }
            }
        }

        public int? PmsCertificateDueInNext3MonthCount
        {
            get { return Entity != null ? Entity.PmsCertificateDueInNext3MonthCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnPmsCertificateDueInNext3MonthCountChanging(ref value);
                    if (!object.Equals(Entity.PmsCertificateDueInNext3MonthCount, value))
                    {
                        Entity.PmsCertificateDueInNext3MonthCount = value;
                        AddConditionalIsDirty();
                        OnPmsCertificateDueInNext3MonthCountChanged();
                    }
                    RaisePropertyChanged(() => PmsCertificateDueInNext3MonthCount);
                }
            }
        }

        /// <summary>
        /// The two linked order counts feed two tiles with different Type values and the same
        /// shared Parameters. The owner's handler tells the tiles apart by Type.
        /// </summary>
        public int? LinkedPendingOrderCount
        {
            get { return Entity != null ? Entity.LinkedPendingOrderCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnLinkedPendingOrderCountChanging(ref value);
                    if (!object.Equals(Entity.LinkedPendingOrderCount, value))
                    {
                        Entity.LinkedPendingOrderCount = value;
                        AddConditionalIsDirty();
                        OnLinkedPendingOrderCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedPendingOrderCount);
                }
            }
        }

        public int? LinkedOrderedCount
        {
            get { return Entity != null ? Entity.LinkedOrderedCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnLinkedOrderedCountChanging(ref value);
                    if (!object.Equals(Entity.LinkedOrderedCount, value))
                    {
                        Entity.LinkedOrderedCount = value;
                        AddConditionalIsDirty();
                        OnLinkedOrderedCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedOrderedCount);
                }
            }
        }

        /// <summary>
        /// This is the only count that two tiles read, StatusDeleted and DeletedCertificate. To
        /// keep both in step after a change, both tiles would have to be rebuilt.
        /// </summary>
        public int? DeletedCertificateCount
        {
            get { return Entity != null ? Entity.DeletedCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnDeletedCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.DeletedCertificateCount, value))
                    {
                        Entity.DeletedCertificateCount = value;
                        AddConditionalIsDirty();
                        OnDeletedCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => DeletedCertificateCount);
                }
            }
        }

        /// <summary>
        /// Read into the TotalActiveCertificate tile. Nothing here checks it against the other
        /// counts, so it need not equal any sum of them.
        /// </summary>
        public int? TotalActiveCertificateCount
        {
            get { return Entity != null ? Entity.TotalActiveCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnTotalActiveCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.TotalActiveCertificateCount, value))
                    {
                        Entity.TotalActiveCertificateCount = value;
                        AddConditionalIsDirty();
                        OnTotalActiveCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => TotalActiveCertificateCount);
                }
            }
        }

        /// <summary>
        /// The non-mandatory deactivated and deleted counts have their own tiles. They are kept
        /// apart from the DeactivatedCertificate and DeletedCertificate tiles, which read other
        /// fields.
        /// </summary>
        public int? NonMandatoryDeactivatedCertificateCount
        {
            get { return Entity != null ? Entity.NonMandatoryDeactivatedCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnNonMandatoryDeactivatedCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.NonMandatoryDeactivatedCertificateCount, value))
                    {
                        Entity.NonMandatoryDeactivatedCertificateCount = value;
                        AddConditionalIsDirty();
                        OnNonMandatoryDeactivatedCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => NonMandatoryDeactivatedCertificateCount);
                }
            }
        }

        public int? NonMandatoryDeletedCertificateCount
        {
            get { return Entity != null ? Entity.NonMandatoryDeletedCertificateCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnNonMandatoryDeletedCertificateCountChanging(ref value);
                    if (!object.Equals(Entity.NonMandatoryDeletedCertificateCount, value))
                    {
                        Entity.NonMandatoryDeletedCertificateCount = value;
                        AddConditionalIsDirty();
                        OnNonMandatoryDeletedCertificateCountChanged();
                    }
                    RaisePropertyChanged(() => NonMandatoryDeletedCertificateCount);
                }
            }
        }

        public int? StopTradingOverdueCount
        {
            get { return Entity != null ? Entity.StopTradingOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopTradingOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.StopTradingOverdueCount, value))
                    {
                        Entity.StopTradingOverdueCount = value;
                        AddConditionalIsDirty();
                        OnStopTradingOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => StopTradingOverdueCount);
                }
            }
        }

        public int? StopTradingExpiringIn30DaysCount
        {
            get { return Entity != null ? Entity.StopTradingExpiringIn30DaysCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopTradingExpiringIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.StopTradingExpiringIn30DaysCount, value))
                    {
                        Entity.StopTradingExpiringIn30DaysCount = value;
                        AddConditionalIsDirty();
                        OnStopTradingExpiringIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => StopTradingExpiringIn30DaysCount);
                }
            }
        }

        public int? StopTradingWithinSurveyRangeCount
        {
            get { return Entity != null ? Entity.StopTradingWithinSurveyRangeCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnStopTradingWithinSurveyRangeCountChanging(ref value);
                    if (!object.Equals(Entity.StopTradingWithinSurveyRangeCount, value))
                    {
                        Entity.StopTradingWithinSurveyRangeCount = value;
                        AddConditionalIsDirty();
                        OnStopTradingWithinSurveyRangeCountChanged();
                    }
                    RaisePropertyChanged(() => StopTradingWithinSurveyRangeCount);
                }
            }
        }

        /// <summary>
        /// Both daughter counts are turned into tiles for every vessel, whether or not IsMother,
        /// IsDaugher or IsDaughterCraftApplicable is set. Only the craft header depends on those
        /// flags.
        /// </summary>
        public int? DaughterVesselOverdueCount
        {
            get { return Entity != null ? Entity.DaughterVesselOverdueCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterVesselOverdueCount, value))
                    {
                        Entity.DaughterVesselOverdueCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselOverdueCount);
                }
            }
        }

        public int? DaughterVesselExpiringIn30DaysCount
        {
            get { return Entity != null ? Entity.DaughterVesselExpiringIn30DaysCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselExpiringIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterVesselExpiringIn30DaysCount, value))
                    {
                        Entity.DaughterVesselExpiringIn30DaysCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselExpiringIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselExpiringIn30DaysCount);
                }
            }
        }

        /// <summary>
        /// For a daughter vessel, OnInitialised uses this value and AssignedToId as the mother's
        /// name and id in the craft header. It is read once, so a later change does not update the
        /// header.
        /// </summary>
        public string AssignedToName
        {
            get { return Entity != null ? Entity.AssignedToName : null; }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToNameChanging(ref value);
                    if (!object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => AssignedToName);
                }
            }
        }

        /// <summary>
        /// Becomes the mother's VesselId in a daughter's header, and NavigateSelectedCraft passes
        /// it on as the menu item identifier when the mother is clicked. A blank value is not
        /// checked before it is used there.
        /// </summary>
        public string AssignedToId
        {
            get { return Entity != null ? Entity.AssignedToId : null; }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!object.Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        public int? DaughterCount
        {
            get { return Entity != null ? Entity.DaughterCount : null; }
            set
            {
                if (Entity != null)
                {
                    OnDaughterCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterCount, value))
                    {
                        Entity.DaughterCount = value;
                        AddConditionalIsDirty();
                        OnDaughterCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterCount);
                }
            }
        }

        /// <summary>
        /// OnInitialised checks this flag only after IsMother. When both flags are true, the vessel
        /// is handled as a mother and the daughter branch is skipped.
        /// </summary>
        public bool IsDaugher
        {
            get { return Entity != null && Entity.IsDaugher; }
            set
            {
                if (Entity != null)
                {
                    OnIsDaugherChanging(ref value);
                    if (!object.Equals(Entity.IsDaugher, value))
                    {
                        Entity.IsDaugher = value;
                        AddConditionalIsDirty();
                        OnIsDaugherChanged();
                    }
                    RaisePropertyChanged(() => IsDaugher);
                }
            }
        }

        /// <summary>
        /// Together with IsDaughterCraftApplicable, this decides whether a craft header is built.
        /// When IsDaughterCraftApplicable is false, neither mother nor daughter flag has any effect
        /// on CraftDetails.
        /// </summary>
        public bool IsMother
        {
            get { return Entity != null && Entity.IsMother; }
            set
            {
                if (Entity != null)
                {
                    OnIsMotherChanging(ref value);
                    if (!object.Equals(Entity.IsMother, value))
                    {
                        Entity.IsMother = value;
                        AddConditionalIsDirty();
                        OnIsMotherChanged();
                    }
                    RaisePropertyChanged(() => IsMother);
                }
            }
        }

        /// <summary>
        /// Derived from IsNextPositionAvailable: Green when a next position exists, and Grey
        /// otherwise, including when there is no entity.
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ? KPI.Green : KPI.Grey;

        /// <summary>
        /// The VOI rating fields pass straight through to the entity. The VOI dialog command sends
        /// only VesselId, not these values.
        /// </summary>
        public int? VoiRatingValue
        {
            get { return Entity != null ? Entity.VoiRatingValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        public string VoiRatingColor
        {
            get { return Entity != null ? Entity.VoiRatingColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }

        public string VoiRatingId
        {
            get { return Entity != null ? Entity.VoiRatingId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }

        public string VoiRatingImpact
        {
            get { return Entity != null ? Entity.VoiRatingImpact : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }

        /// <summary>
        /// Not part of the HasOtherRatings test, which looks only at GHGRating and CIIRatingValue.
        /// A RightShip value alone leaves that flag false.
        /// </summary>
        public decimal? RightShipValue
        {
            get { return Entity != null ? Entity.RightShipValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    }
                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }

        /// <summary>
        /// A whitespace-only rating counts as absent for HasOtherRatings. For example, a rating of
        /// two spaces with a null CIIRatingValue gives false, while a rating of "A" gives true.
        /// </summary>
        public string GHGRating
        {
            get { return Entity != null ? Entity.GHGRating : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    }
                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }

        public string GHGRatingBackgroundColor
        {
            get { return Entity != null ? Entity.GHGRatingBackgroundColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingBackgroundColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }

        public string GHGRatingFontColor
        {
            get { return Entity != null ? Entity.GHGRatingFontColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }

        /// <summary>
        /// HasOtherRatings looks only at HasValue here. CIIRatingGrade, CIIRatingColor and
        /// CIIAttainedValue are not checked, so a grade with no value does not set the flag.
        /// </summary>
        public decimal? CIIRatingValue
        {
            get { return Entity != null ? Entity.CIIRatingValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }

        public string CIIRatingGrade
        {
            get { return Entity != null ? Entity.CIIRatingGrade : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }

        public string CIIRatingColor
        {
            get { return Entity != null ? Entity.CIIRatingColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        OnCIIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }

        public decimal? CIIAttainedValue
        {
            get { return Entity != null ? Entity.CIIAttainedValue : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    }
                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }

        public string PLKIDRecordType
        {
            get { return Entity != null ? Entity.PLKIDRecordType : null; }
            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    }
                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// Commands are created lazily and cached in their fields. Cleanup clears the fields, so a
        /// later read creates a new command.
        /// </summary>
        public RelayCommand VesselMasterCommand => _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));

        /// <summary>
        /// The command is built without a CanExecute, so it can run even when VesselId is blank. In
        /// that case the dialog receives a null or blank id.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand => _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
        /// <summary>
        /// Each run reads VesselId, VesselName and VesselBuiltDate when it is clicked, not when the
        /// command was created. Values changed after construction are therefore used.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand => _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The base is handed a fresh, empty entity, so OnInitialised reads whatever OnCreated has
        /// left in it. Any count still null at that point becomes a tile showing 0.
        /// </summary>
        public CertificateDashboardDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new CertificateDashboardDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs before OnInitialised, so anything it places on the entity or in Parameters is
            // already there when the tiles and the craft header are built.
            OnCreated();
            // Starts the mother craft load without awaiting it, so the constructor can return
            // before CraftDetails is set. Code that reads CraftDetails straight after construction
            // may see null.
            OnInitialised();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Builds every dashboard tile from the current counts, and sets up the craft header and
        /// the ratings flag. This must run only once per instance, because the Parameters.Add calls
        /// below throw ArgumentException if a key is already in the dictionary.
        /// </summary>
        private void OnInitialised()
        {
            // The age is computed once at this point. A null built date is passed on as is, and
            // what it becomes is decided by CalculateVesselAge.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            // Parameters is created only if absent. If a dictionary was supplied earlier, it keeps
            // its entries, and the three keys below must not already be in it.
            if (Parameters == null)
            {
                // A dictionary created here starts empty, so the three Add calls below cannot
                // collide on this path. Only a dictionary supplied beforehand can already hold the
                // keys.
                Parameters = new Dictionary<string, object>();
            }

            // Each tile gets the same dictionary instance as ParametersData, not a copy. A change
            // to one tile's parameters is seen by every tile.
            Parameters.Add("VesselId", VesselId);
            // The values are stored at this moment. Changing VesselId or VesselName later does not
            // change what Parameters holds for these keys.
            Parameters.Add("VesselName", VesselName);
            // Marks navigation from these tiles as started from a vessel click, so the receiving
            // view can tell it apart from other entry points.
            Parameters.Add("IsVesselClickedKey", true);

            // Convert.ToInt32 on a null int? gives 0, so a count missing from the response shows
            // as a zero tile rather than failing. For example, MandatoryOverdueCount null gives
            // ValueData 0, and 4 gives 4.
            MandatoryOverdue = new LandingPageDetails() { ValueData = Convert.ToInt32(MandatoryOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.MandatoryOverdue, ParametersData = Parameters };
            // Every tile shares ActionMethod and the one Parameters instance. Only ValueData and
            // Type differ, and Type is what the owner's handler uses to tell a click on one tile
            // from a click on another.
            NonMandatoryOverdue = new LandingPageDetails() { ValueData = Convert.ToInt32(NonMandatoryOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.NonMandatoryOverdue, ParametersData = Parameters };
            StopSailingOverdue = new LandingPageDetails() { ValueData = Convert.ToInt32(StopSailingOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopSailingOverdue, ParametersData = Parameters };
            // The 30-day period is not applied here. The figure comes from the response as it is,
            // and this class only copies it into the tile.
            MandatoryExpiringIn30Days = new LandingPageDetails() { ValueData = Convert.ToInt32(MandatoryExpiringIn30DaysCount), CommandData = ActionMethod, Type = CertificateDashboardType.MandatoryExpiringIn30Days, ParametersData = Parameters };
            NonMandatoryExpiringIn30Days = new LandingPageDetails() { ValueData = Convert.ToInt32(NonMandatoryExpiringIn30DaysCount), CommandData = ActionMethod, Type = CertificateDashboardType.NonMandatoryExpiringIn30Days, ParametersData = Parameters };
            StopSailingExpiringIn30Days = new LandingPageDetails() { ValueData = Convert.ToInt32(StopSailingExpiringIn30DaysCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopSailingExpiringIn30Days, ParametersData = Parameters };
            MandatoryWithinSurveyRange = new LandingPageDetails() { ValueData = Convert.ToInt32(MandatoryWithinSurveyRangeCount), CommandData = ActionMethod, Type = CertificateDashboardType.MandatoryWithinSurveyRange, ParametersData = Parameters };
            NonMandatoryWithinSurveyRange = new LandingPageDetails() { ValueData = Convert.ToInt32(NonMandatoryWithinSurveyRangeCount), CommandData = ActionMethod, Type = CertificateDashboardType.NonMandatoryWithinSurveyRange, ParametersData = Parameters };
            StopSailingWithinSurveyRange = new LandingPageDetails() { ValueData = Convert.ToInt32(StopSailingWithinSurveyRangeCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopSailingWithinSurveyRange, ParametersData = Parameters };
            // Each assignment goes through a property that uses Set, so a change is raised when a
            // tile is first stored. A second OnInitialised run would fail earlier, at the
            // Parameters.Add calls.
            AttachmentMissingCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(AttachmentMissingCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.AttachmentMissingCertificate, ParametersData = Parameters };
            DeactivatedCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(DeactivatedCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.DeactivatedCertificate, ParametersData = Parameters };
            PendingtoImportCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(PendingtoImportCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.PendingtoImportCertificate, ParametersData = Parameters };
            IncompleteCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(IncompleteCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.IncompleteCertificate, ParametersData = Parameters };
            // Tile properties drop the Count suffix of the property they read. For example,
            // PmsCertificateOverdueCount feeds the PmsCertificateOverdue tile.
            PmsCertificateOverdue = new LandingPageDetails() { ValueData = Convert.ToInt32(PmsCertificateOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.PmsCertificateOverdue, ParametersData = Parameters };
            PmsCertificateDueInNext3Month = new LandingPageDetails() { ValueData = Convert.ToInt32(PmsCertificateDueInNext3MonthCount), CommandData = ActionMethod, Type = CertificateDashboardType.PmsCertificateDueInNext3Month, ParametersData = Parameters };
            LinkedPendingOrder = new LandingPageDetails() { ValueData = Convert.ToInt32(LinkedPendingOrderCount), CommandData = ActionMethod, Type = CertificateDashboardType.LinkedPendingOrder, ParametersData = Parameters };
            LinkedOrdered = new LandingPageDetails() { ValueData = Convert.ToInt32(LinkedOrderedCount), CommandData = ActionMethod, Type = CertificateDashboardType.LinkedOrdered, ParametersData = Parameters };
            // StatusDeleted and DeletedCertificate are both fed from DeletedCertificateCount. They
            // differ only in Type, so each opens its own filtered view with the same figure.
            StatusDeleted = new LandingPageDetails() { ValueData = Convert.ToInt32(DeletedCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.StatusDeleted, ParametersData = Parameters };
            DeletedCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(DeletedCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.DeletedCertificate, ParametersData = Parameters };
            // When TotalActiveCertificateCount is null, this tile shows 0 even if other tiles show
            // counts above zero, because nothing here checks the tiles against each other.
            TotalActiveCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(TotalActiveCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.TotalActiveCertificate, ParametersData = Parameters };
            NonMandatoryDeactivatedCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(NonMandatoryDeactivatedCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.NonMandatoryDeactivatedCertificate, ParametersData = Parameters };
            NonMandatoryDeletedCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(NonMandatoryDeletedCertificateCount), CommandData = ActionMethod, Type = CertificateDashboardType.NonMandatoryDeletedCertificate, ParametersData = Parameters };
            // The three StopTrading tiles come from their own counts and have no link to the
            // StopSailing tiles above. Each opens with its own Type.
            StopTradingOverdue = new LandingPageDetails() { ValueData = Convert.ToInt32(StopTradingOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopTradingOverdue, ParametersData = Parameters };
            StopTradingExpiringIn30Days = new LandingPageDetails() { ValueData = Convert.ToInt32(StopTradingExpiringIn30DaysCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopTradingExpiringIn30Days, ParametersData = Parameters };
            StopTradingWithinSurveyRange = new LandingPageDetails() { ValueData = Convert.ToInt32(StopTradingWithinSurveyRangeCount), CommandData = ActionMethod, Type = CertificateDashboardType.StopTradingWithinSurveyRange, ParametersData = Parameters };
            DaughterVesselOverdueCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(DaughterVesselOverdueCount), CommandData = ActionMethod, Type = CertificateDashboardType.DaughterVesselOverdueCertificate, ParametersData = Parameters };
            DaughterVesselExpiringIn30DaysCertificate = new LandingPageDetails() { ValueData = Convert.ToInt32(DaughterVesselExpiringIn30DaysCount), CommandData = ActionMethod, Type = CertificateDashboardType.DaughterVesselExpiringIn30DaysCertificate, ParametersData = Parameters };
            // Craft details are only built when the feature applies and the vessel is either a
            // mother or a daughter. Otherwise CraftDetails keeps whatever value it had.
            if(IsDaughterCraftApplicable && (IsMother || IsDaugher))
            {
                // A mother can have several daughters, so its header is fetched from the service.
                // A daughter only needs to point back at one mother, which is already in the
                // response.
                if(IsMother)
                {
                    // Started without awaiting, because this runs inside the constructor.
                    // CraftDetails is filled in later when the call completes. Any exception other
                    // than cancellation is not observed here.
                    _ = GetVesselHeaderCraftDetails();
                }
                else if(IsDaugher)
                {
                    // The mother is taken from AssignedToId and AssignedToName. The shown code
                    // makes no service call for a daughter.
                    VesselHeaderCraftDetailsResponse model = new VesselHeaderCraftDetailsResponse()
                    {
                        MotherVessel=new CraftHeaderDetailsResponse()
                        {
                            VesselId = AssignedToId,
                            VesselName = AssignedToName
                        }
                    };
                    // NavigateSelectedCraft is passed so that clicking a craft in the header opens
                    // that vessel's certificates.
                    CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(model, NavigationContext, NavigateSelectedCraft, true);
                }
            }
            // The backing field is written directly and the change is raised by hand afterwards.
            // The flag is true when there is a non-blank GHG rating or any CII value, including a
            // CII value of 0.
            _hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue.HasValue;
            // Raised by hand because the field was written directly above. Assigning through the
            // HasOtherRatings setter would raise the same single change.
            RaisePropertyChanged(() => HasOtherRatings);
        }

        /// <summary>
        /// Loads the master and chief engineer names for this vessel. It is async void because it
        /// is bound to a RelayCommand, so callers cannot await it or catch its errors.
        /// </summary>
        private async void GetVesselMaster()
        {
            // The busy indicator is added before the token work and removed in finally. This keeps
            // it balanced even when the request is cancelled.
            AddIsBusy();
            // This releases the previous current token before a new one is made.
            // GetVesselHeaderCraftDetails uses the same release-and-create pair, so the two calls
            // share one current-token slot.
            ReleaseCurrentCancelationToken();
            // This token stays the current one until the next release. A later
            // GetVesselHeaderCraftDetails or GetVesselMaster call can release it while this
            // request is still awaiting.
            var cancelToken = CreateCurrentCancelationToken();
            // A null here means there is no data to show. This happens when VesselId is blank,
            // when the request is cancelled, or when the service returns null.
            List<OnboardSeniorOfficer> seniorOfficer = null;
            
            // Only OperationCanceledException is caught. Any other error still runs the finally
            // block and then leaves this async void method on the captured context, so it never
            // returns to the command's caller.
            try
            {
                // When there is no vessel id, no request is made. seniorOfficer stays null and
                // both names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // Awaited without ConfigureAwait, so the code after it, including the name
                    // setters, resumes on the captured context.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs before the names are written, so the busy indicator clears just before the
                // names change on screen.
                RemoveIsBusy();
            }

            // An empty list is handled the same way as null: both names are set to null.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is compared with the key value of the enum member. FirstOrDefault gives
                // null when no officer holds that rank, and takes the first one if several do.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                // The chief engineer lookup works the same way. For example, a list with one
                // Master and no ChiefEngineer sets the master's FullName and a null chief engineer
                // name.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                // Reached for a blank VesselId, a cancelled request, a null result or an empty
                // list. Each of these clears any names left from an earlier run.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Opens the vessel operational index details dialog. The only thing passed to it is this
        /// vessel's id.
        /// </summary>
        private void ViewVOIDetails()
        {
            // A new parameter object is built on each click, so the dialog gets the VesselId held
            // at that moment, which may be null.
            EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter navParam = new ModuleNavigation.Common.CommonViewNavigationParameter
            {
                VesselId = this.VesselId
            };
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, navParam);
        }

        /// <summary>
        /// Opens the voyage list with a two-month window centred on the local time now: from one
        /// month before to one month after. For example, starting from the 15th of one month, the
        /// window runs from the 15th of the previous month to the 15th of the next.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // DateTime.Now is read separately for each end of the window, so the two ends can
            // differ by the time between the reads. AddMonths uses the month's last day when the
            // day does not exist: starting from 31 March, the window runs from the end of February
            // to 30 April.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1), //filter the dates  current date
                FilterEndDate=DateTime.Now.AddMonths(1),
                VesselDetail=new VesselPreview()
                {
                    Id=VesselId,
                    Name=VesselName,
                    VesselBuiltDate=VesselBuiltDate
                }
                
            });
        }

        /// <summary>
        /// Forwards a tile click to the owner's handler. It does nothing if ActionCommandMethod is
        /// unset or has already been cleared by Cleanup.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // The null-conditional call reads the delegate once. After Cleanup has cleared
            // ActionCommandMethod, a click on a tile still bound to the view does nothing.
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Fetches the mother and daughter header for a mother vessel. A cancelled or skipped
        /// request leaves the response null, and CraftDetails then ends up null.
        /// </summary>
        private async Task GetVesselHeaderCraftDetails()
        {
            // Releasing here takes over the current-token slot. A GetVesselMaster request that is
            // still awaiting loses the slot to this call, because the two loads cannot both hold a
            // current token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            // Stays null for a blank VesselId or a cancelled call, which leads to the else branch
            // and clears CraftDetails.
            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;
            // Other exceptions are not caught and fault the returned Task. Because OnInitialised
            // discards that Task, CraftDetails keeps its earlier value when that happens.
            try
            {
                // When the vessel id is blank, the service is not called and the header is
                // cleared.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // Awaited without ConfigureAwait, so CraftDetails is assigned on the context
                    // that started the load.
                    vesselCraftResponse = await VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(VesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A header is only built when there is something to show: a mother vessel, or at least
            // one daughter. An empty daughter list counts as nothing.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null || (vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any())))
            {
                // NavigateSelectedCraft is passed here too, so craft clicks in a mother's header
                // and in a daughter's header reach the same handler. For example, a response with
                // no mother but two daughters still builds a header.
                CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, NavigateSelectedCraft, true);
            }
            else
            {
                // For example, a response with a null mother and an empty daughter list ends here,
                // as do a blank id and a cancelled call.
                CraftDetails = null;
            }
        }
        /// <summary>
        /// Opens the certificates view filtered to the chosen craft, which is given as a vessel
        /// menu item. A null selection is ignored.
        /// </summary>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            if (selectedCraft != null)
            {
                // Filter is used without a null check, so this line relies on
                // CertificatesStartParameter providing a Filter once it is constructed.
                CertificatesStartParameter nav = new CertificatesStartParameter();
                nav.Filter.UserMenuItem=new UserMenuItem()
                {
                    Identifier = selectedCraft.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                // Tells the certificates view that it was opened from the vessel dashboard.
                nav.IsFromVesselDashboard = true;
                // Only the selected craft's id reaches the certificates view, through the menu
                // item. Its name and this dashboard's own vessel are not passed on.
                VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(nav);
            }
        }

        /// <summary>
        /// Drops the tiles, parameters and commands, and cleans up the child view models this
        /// instance owns. Clearing ActionCommandMethod stops any tile that is still bound from
        /// calling back into the owner. base.Cleanup runs last, after this class's own state is
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks in this method only skip writing a null over a null. The end state
            // is the same with or without them.
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }

            // The field is cleared directly, so no change is raised for VesselMasterName. A bound
            // view can keep showing the old name until it is itself cleaned up.
            if (_vesselMasterName != null)
            {
                _vesselMasterName = null;
            }

            // This goes through the property rather than the field, unlike the master name above,
            // so any change notification for it is raised as well.
            if (ChiefEnggName != null)
            {
                ChiefEnggName = null;
            }

            // Clearing the field directly raises no Parameters change. The tiles cleared next drop
            // their own references to the same dictionary.
            if (_parameters != null)
            {
                _parameters = null;
            }

            // Each tile is cleared through its property, which uses Set, so a change is raised as
            // the tile goes from an object to null.
            if (MandatoryOverdue != null)
            {
                MandatoryOverdue = null;
            }

            if (NonMandatoryOverdue != null)
            {
                NonMandatoryOverdue = null;
            }

            if (StopSailingOverdue != null)
            {
                StopSailingOverdue = null;
            }

            if (MandatoryExpiringIn30Days != null)
            {
                MandatoryExpiringIn30Days = null;
            }

            if (NonMandatoryExpiringIn30Days != null)
            {
                NonMandatoryExpiringIn30Days = null;
            }

            if (StopSailingExpiringIn30Days != null)
            {
                StopSailingExpiringIn30Days = null;
            }

            if (MandatoryWithinSurveyRange != null)
            {
                MandatoryWithinSurveyRange = null;
            }

            if (NonMandatoryWithinSurveyRange != null)
            {
                NonMandatoryWithinSurveyRange = null;
            }

            if (StopSailingWithinSurveyRange != null)
            {
                StopSailingWithinSurveyRange = null;
            }

            if (AttachmentMissingCertificate != null)
            {
                AttachmentMissingCertificate = null;
            }

            if (DeactivatedCertificate != null)
            {
                DeactivatedCertificate = null;
            }

            if (PendingtoImportCertificate != null)
            {
                PendingtoImportCertificate = null;
            }

            if (IncompleteCertificate != null)
            {
                IncompleteCertificate = null;
            }

            if (PmsCertificateOverdue != null)
            {
                PmsCertificateOverdue = null;
            }

            if (PmsCertificateDueInNext3Month != null)
            {
                PmsCertificateDueInNext3Month = null;
            }

            if (LinkedPendingOrder != null)
            {
                LinkedPendingOrder = null;
            }

            if (LinkedOrdered != null)
            {
                LinkedOrdered = null;
            }

            // Both tiles fed from DeletedCertificateCount are cleared separately. They are
            // distinct objects even though they show the same figure.
            if (StatusDeleted != null)
            {
                StatusDeleted = null;
            }

            if (DeletedCertificate != null)
            {
                DeletedCertificate = null;
            }

            if (TotalActiveCertificate != null)
            {
                TotalActiveCertificate = null;
            }

            if (NonMandatoryDeactivatedCertificate != null)
            {
                NonMandatoryDeactivatedCertificate = null;
            }

            if (NonMandatoryDeletedCertificate != null)
            {
                NonMandatoryDeletedCertificate = null;
            }

            if (StopTradingOverdue != null)
            {
                StopTradingOverdue = null;
            }

            if (StopTradingExpiringIn30Days != null)
            {
                StopTradingExpiringIn30Days = null;
            }

            if (StopTradingWithinSurveyRange != null)
            {
                StopTradingWithinSurveyRange = null;
            }

            if (DaughterVesselOverdueCertificate != null)
            {
                DaughterVesselOverdueCertificate = null;
            }

            // Every tile built in OnInitialised has a matching block above. A new tile needs both
            // a build line there and a clear block here.
            if (DaughterVesselExpiringIn30DaysCertificate != null)
            {
                DaughterVesselExpiringIn30DaysCertificate = null;
            }
            // The sentinel and craft view models are cleaned up before they are dropped, because
            // they hold their own resources and handlers.
            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            // CraftDetails may have been set by the async header load or by the daughter branch.
            // Either way it is cleaned up here.
            if (_craftDetails != null)
            {
                // Cleared through the field, so no CraftDetails change is raised when the header
                // view model goes away.
                _craftDetails.Cleanup();
                _craftDetails = null;
            }
            // These are cleared without null checks, which has the same effect as the guarded
            // clears above.
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            ActionCommandMethod = null;
            base.Cleanup();
        }

        #endregion Private Methods
        /// <summary>
        /// Each entity-backed property has a Changing and Changed pair. A partial method with no
        /// body does nothing, so the ref value then passes through unchanged and the Changed call
        /// has no effect.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        /// <summary>
        /// Count hooks take int? by ref. A Changing body can therefore turn null into a number, or
        /// a number into null, before the setter's equality check runs.
        /// </summary>
        partial void OnMandatoryOverdueCountChanging(ref int? value);
        partial void OnMandatoryOverdueCountChanged();
        partial void OnNonMandatoryOverdueCountChanging(ref int? value);
        partial void OnNonMandatoryOverdueCountChanged();
        partial void OnStopSailingOverdueCountChanging(ref int? value);
        partial void OnStopSailingOverdueCountChanged();
        partial void OnMandatoryExpiringIn30DaysCountChanging(ref int? value);
        partial void OnMandatoryExpiringIn30DaysCountChanged();
        partial void OnNonMandatoryExpiringIn30DaysCountChanging(ref int? value);
        partial void OnNonMandatoryExpiringIn30DaysCountChanged();
        partial void OnStopSailingExpiringIn30DaysCountChanging(ref int? value);
        partial void OnStopSailingExpiringIn30DaysCountChanged();
        partial void OnMandatoryWithinSurveyRangeCountChanging(ref int? value);
        partial void OnMandatoryWithinSurveyRangeCountChanged();
        partial void OnNonMandatoryWithinSurveyRangeCountChanging(ref int? value);
        partial void OnNonMandatoryWithinSurveyRangeCountChanged();
        partial void OnStopSailingWithinSurveyRangeCountChanging(ref int? value);
        partial void OnStopSailingWithinSurveyRangeCountChanged();
        partial void OnAttachmentMissingCertificateCountChanging(ref int? value);
        partial void OnAttachmentMissingCertificateCountChanged();
        partial void OnDeactivatedCertificateCountChanging(ref int? value);
        partial void OnDeactivatedCertificateCountChanged();
        partial void OnPendingtoImportCertificateCountChanging(ref int? value);
        partial void OnPendingtoImportCertificateCountChanged();
        partial void OnIncompleteCertificateCountChanging(ref int? value);
        partial void OnIncompleteCertificateCountChanged();
        partial void OnPmsCertificateOverdueCountChanging(ref int? value);
        partial void OnPmsCertificateOverdueCountChanged();
        partial void OnPmsCertificateDueInNext3MonthCountChanging(ref int? value);
        partial void OnPmsCertificateDueInNext3MonthCountChanged();
        partial void OnLinkedPendingOrderCountChanging(ref int? value);
        partial void OnLinkedPendingOrderCountChanged();
        partial void OnLinkedOrderedCountChanging(ref int? value);
        partial void OnLinkedOrderedCountChanged();
        partial void OnDeletedCertificateCountChanging(ref int? value);
        partial void OnDeletedCertificateCountChanged();
        partial void OnTotalActiveCertificateCountChanging(ref int? value);
        partial void OnTotalActiveCertificateCountChanged();
        partial void OnNonMandatoryDeactivatedCertificateCountChanging(ref int? value);
        partial void OnNonMandatoryDeactivatedCertificateCountChanged();
        partial void OnNonMandatoryDeletedCertificateCountChanging(ref int? value);
        partial void OnNonMandatoryDeletedCertificateCountChanged();
        partial void OnStopTradingOverdueCountChanging(ref int? value);
        partial void OnStopTradingOverdueCountChanged();
        partial void OnStopTradingExpiringIn30DaysCountChanging(ref int? value);
        partial void OnStopTradingExpiringIn30DaysCountChanged();
        partial void OnStopTradingWithinSurveyRangeCountChanging(ref int? value);
        partial void OnStopTradingWithinSurveyRangeCountChanged();
        partial void OnDaughterVesselOverdueCountChanging(ref int? value);
        partial void OnDaughterVesselOverdueCountChanged();
        partial void OnDaughterVesselExpiringIn30DaysCountChanging(ref int? value);
        partial void OnDaughterVesselExpiringIn30DaysCountChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnDaughterCountChanging(ref int? value);
        partial void OnDaughterCountChanged();
        partial void OnIsDaugherChanging(ref bool value);
        partial void OnIsDaugherChanged();
        partial void OnIsMotherChanging(ref bool value);
        partial void OnIsMotherChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();

        /// <summary>
        /// A plain property that is not backed by the entity, so setting it marks nothing dirty.
        /// The setter raises a change even when the value has not changed.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Written only by GetVesselMaster and by this class's Cleanup path. It is not stored on
        /// the entity, so the entity never carries it.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        /// <summary>
        /// Same plain pattern as VesselMasterName: no entity write, no dirty marking, and a change
        /// raised on every set.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Replacing the dictionary after OnInitialised does not reach the tiles, which keep the
        /// instance they were given as ParametersData.
        /// </summary>
        public Dictionary<string, object> Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
                RaisePropertyChanged(() => Parameters);
            }
        }

        /// <summary>
        /// OnInitialised writes the field and bypasses this setter. A value set here from outside
        /// stays until something else in this class writes it again.
        /// </summary>
        public bool HasOtherRatings
        {
            get { return _hasOtherRatings; }
            set
            {
                _hasOtherRatings = value;
                RaisePropertyChanged(() => HasOtherRatings);
            }
        }

        /// <summary>
        /// This setter only stores the value and raises a change. The held header view model is
        /// cleaned up only in this class's Cleanup.
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get { return _craftDetails; }
            set
            {
                _craftDetails = value;
                RaisePropertyChanged(() => CraftDetails);
            }
        }

        /// <summary>
        /// Tile properties use the library Set helper. It stores the value and raises a change only
        /// when the new value differs from the current one.
        /// </summary>
        private LandingPageDetails _attachmentMissingCertificate;
        public LandingPageDetails AttachmentMissingCertificate
        {
            get { return _attachmentMissingCertificate; }
            set { Set(() => AttachmentMissingCertificate, ref _attachmentMissingCertificate, value); }
        }

        private LandingPageDetails _daughterVesselExpiringIn30DaysCertificate;
        public LandingPageDetails DaughterVesselExpiringIn30DaysCertificate
        {
            get { return _daughterVesselExpiringIn30DaysCertificate; }
            set { Set(() => DaughterVesselExpiringIn30DaysCertificate, ref _daughterVesselExpiringIn30DaysCertificate, value); }
        }

        private LandingPageDetails _daughterVesselOverdueCertificate;
        public LandingPageDetails DaughterVesselOverdueCertificate
        {
            get { return _daughterVesselOverdueCertificate; }
            set { Set(() => DaughterVesselOverdueCertificate, ref _daughterVesselOverdueCertificate, value); }
        }

        private LandingPageDetails _deactivatedCertificate;
        public LandingPageDetails DeactivatedCertificate
        {
            get { return _deactivatedCertificate; }
            set { Set(() => DeactivatedCertificate, ref _deactivatedCertificate, value); }
        }

        /// <summary>
        /// Carries the same figure as StatusDeleted under a different Type, so the two tiles always
        /// start equal.
        /// </summary>
        private LandingPageDetails _deletedCertificate;
        public LandingPageDetails DeletedCertificate
        {
            get { return _deletedCertificate; }
            set { Set(() => DeletedCertificate, ref _deletedCertificate, value); }
        }

        private LandingPageDetails _incompleteCertificate;
        public LandingPageDetails IncompleteCertificate
        {
            get { return _incompleteCertificate; }
            set { Set(() => IncompleteCertificate, ref _incompleteCertificate, value); }
        }

        private LandingPageDetails _linkedOrdered;
        public LandingPageDetails LinkedOrdered
        {
            get { return _linkedOrdered; }
            set { Set(() => LinkedOrdered, ref _linkedOrdered, value); }
        }

        private LandingPageDetails _linkedPendingOrder;
        public LandingPageDetails LinkedPendingOrder
        {
            get { return _linkedPendingOrder; }
            set { Set(() => LinkedPendingOrder, ref _linkedPendingOrder, value); }
        }

        private LandingPageDetails _mandatoryExpiringIn30Days;
        public LandingPageDetails MandatoryExpiringIn30Days
        {
            get { return _mandatoryExpiringIn30Days; }
            set { Set(() => MandatoryExpiringIn30Days, ref _mandatoryExpiringIn30Days, value); }
        }

        private LandingPageDetails _mandatoryOverdue;
        public LandingPageDetails MandatoryOverdue
        {
            get { return _mandatoryOverdue; }
            set { Set(() => MandatoryOverdue, ref _mandatoryOverdue, value); }
        }

        private LandingPageDetails _mandatoryWithinSurveyRange;
        public LandingPageDetails MandatoryWithinSurveyRange
        {
            get { return _mandatoryWithinSurveyRange; }
            set { Set(() => MandatoryWithinSurveyRange, ref _mandatoryWithinSurveyRange, value); }
        }

        private LandingPageDetails _nonMandatoryDeactivatedCertificate;
        public LandingPageDetails NonMandatoryDeactivatedCertificate
        {
            get { return _nonMandatoryDeactivatedCertificate; }
            set { Set(() => NonMandatoryDeactivatedCertificate, ref _nonMandatoryDeactivatedCertificate, value); }
        }

        private LandingPageDetails _nonMandatoryDeletedCertificate;
        public LandingPageDetails NonMandatoryDeletedCertificate
        {
            get { return _nonMandatoryDeletedCertificate; }
            set { Set(() => NonMandatoryDeletedCertificate, ref _nonMandatoryDeletedCertificate, value); }
        }

        private LandingPageDetails _nonMandatoryExpiringIn30Days;
        public LandingPageDetails NonMandatoryExpiringIn30Days
        {
            get { return _nonMandatoryExpiringIn30Days; }
            set { Set(() => NonMandatoryExpiringIn30Days, ref _nonMandatoryExpiringIn30Days, value); }
        }

        private LandingPageDetails _nonMandatoryOverdue;
        public LandingPageDetails NonMandatoryOverdue
        {
            get { return _nonMandatoryOverdue; }
            set { Set(() => NonMandatoryOverdue, ref _nonMandatoryOverdue, value); }
        }

        private LandingPageDetails _nonMandatoryWithinSurveyRange;
        public LandingPageDetails NonMandatoryWithinSurveyRange
        {
            get { return _nonMandatoryWithinSurveyRange; }
            set { Set(() => NonMandatoryWithinSurveyRange, ref _nonMandatoryWithinSurveyRange, value); }
        }

        private LandingPageDetails _pendingtoImportCertificate;
        public LandingPageDetails PendingtoImportCertificate
        {
            get { return _pendingtoImportCertificate; }
            set { Set(() => PendingtoImportCertificate, ref _pendingtoImportCertificate, value); }
        }

        private LandingPageDetails _pmsCertificateDueInNext3Month;
        public LandingPageDetails PmsCertificateDueInNext3Month
        {
            get { return _pmsCertificateDueInNext3Month; }
            set { Set(() => PmsCertificateDueInNext3Month, ref _pmsCertificateDueInNext3Month, value); }
        }

        private LandingPageDetails _pmsCertificateOverdue;
        public LandingPageDetails PmsCertificateOverdue
        {
            get { return _pmsCertificateOverdue; }
            set { Set(() => PmsCertificateOverdue, ref _pmsCertificateOverdue, value); }
        }

        private LandingPageDetails _statusDeleted;
        public LandingPageDetails StatusDeleted
        {
            get { return _statusDeleted; }
            set { Set(() => StatusDeleted, ref _statusDeleted, value); }
        }

        private LandingPageDetails _stopSailingExpiringIn30Days;
        public LandingPageDetails StopSailingExpiringIn30Days
        {
            get { return _stopSailingExpiringIn30Days; }
            set { Set(() => StopSailingExpiringIn30Days, ref _stopSailingExpiringIn30Days, value); }
        }

        private LandingPageDetails _stopSailingOverdue;
        public LandingPageDetails StopSailingOverdue
        {
            get { return _stopSailingOverdue; }
            set { Set(() => StopSailingOverdue, ref _stopSailingOverdue, value); }
        }

        private LandingPageDetails _stopSailingWithinSurveyRange;
        public LandingPageDetails StopSailingWithinSurveyRange
        {
            get { return _stopSailingWithinSurveyRange; }
            set { Set(() => StopSailingWithinSurveyRange, ref _stopSailingWithinSurveyRange, value); }
        }

        private LandingPageDetails _stopTradingExpiringIn30Days;
        public LandingPageDetails StopTradingExpiringIn30Days
        {
            get { return _stopTradingExpiringIn30Days; }
            set { Set(() => StopTradingExpiringIn30Days, ref _stopTradingExpiringIn30Days, value); }
        }

        private LandingPageDetails _stopTradingOverdue;
        public LandingPageDetails StopTradingOverdue
        {
            get { return _stopTradingOverdue; }
            set { Set(() => StopTradingOverdue, ref _stopTradingOverdue, value); }
        }

        private LandingPageDetails _stopTradingWithinSurveyRange;
        public LandingPageDetails StopTradingWithinSurveyRange
        {
            get { return _stopTradingWithinSurveyRange; }
            set { Set(() => StopTradingWithinSurveyRange, ref _stopTradingWithinSurveyRange, value); }
        }

        /// <summary>
        /// Its ValueData comes straight from TotalActiveCertificateCount, with null shown as 0.
        /// </summary>
        private LandingPageDetails _totalActiveCertificate;
        public LandingPageDetails TotalActiveCertificate
        {
            get { return _totalActiveCertificate; }
            set { Set(() => TotalActiveCertificate, ref _totalActiveCertificate, value); }
        }
    }
}
