/*
 * Wraps an inspection record and turns it, once, into display flags and labels. The constructors
 * that take a context call SetProperties, which chooses one of four visibility groups from the
 * type id or name. It also sets port or sea, builds the rating label from a fixed 0–9 table, and
 * copies the risk, closure, detention, inspector and screening fields. ReportRequired and the
 * category checks are computed from Entity on every read and raise no notifications of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class InspectionLiteViewModel : BaseEntityWrapper<Contracts.DtoClasses.Inspection>
    {
        #region Fields

        #region Private

        /// <summary>
        /// Fixed lookup from rating number to label. It is built in SetProperties, so it stays null
        /// after the parameterless constructor.
        /// </summary>
        private List<KeyValuePair<int, string>> _ratings;

        private bool _isPortChecked;

        private bool _isAtSeaChecked;

        private bool _isInternalInspectionChecked;

        private bool _isExternalInspectionChecked;

        /// <summary>
        /// These visibility flags start with the general inspection section shown and the
        /// specialised sections hidden. The parameterless constructor keeps these defaults.
        /// </summary>
        private bool _isPSCVisible = false;

        private bool _isOMVVisible = false;

        private bool _isOMSVisible = false;

        private bool _isOVMType = false;

        private bool _isInspectionVisible = true;

        private string _ratingLabel;

        private bool _isClosed;

        private string _actualRisk;

        private string _actionRequired;

        private bool _isVesselDetained;

        private bool _isVesselRatingVisible;

        private bool _isInspectedByShipStaff;

        private bool _isInspectedByOffice;

        private bool _isInspectedByThirdParty;

        private string _screeningCurrentStatus;

        private System.Nullable<System.DateTime> _screeningStartDate;

        private System.Nullable<System.DateTime> _screeningAcceptedDate;

        private string _screeningCompanyName;

        #endregion

        #endregion

        #region Properties

        #region Public

        public bool IsPortChecked
        {
            get { return _isPortChecked; }
            set { Set(() => IsPortChecked, ref _isPortChecked, value); }
        }

        public bool IsAtSeaChecked
        {
            get { return _isAtSeaChecked; }
            set { Set(() => IsAtSeaChecked, ref _isAtSeaChecked, value); }
        }

        public bool IsInternalInspectionChecked
        {
            get { return _isInternalInspectionChecked; }
            set { Set(() => IsInternalInspectionChecked, ref _isInternalInspectionChecked, value); }
        }

        public bool IsExternalInspectionChecked
        {
            get { return _isExternalInspectionChecked; }
            set { Set(() => IsExternalInspectionChecked, ref _isExternalInspectionChecked, value); }
        }

        /// <summary>
        /// Returns "Yes" only when ReportRequired is exactly 1. Any other value, or a missing
        /// Entity, returns "No".
        /// </summary>
        public string ReportRequired
        {
            get
            {
                return Entity != null && Entity.ReportRequired == 1 ? "Yes" : "No";
            }
        }

        /// <summary>
        /// The three category checks compare exact, case-sensitive codes and return false when
        /// Entity is null.
        /// </summary>
        public bool IsInitialInspection
        {
            get
            {
                return Entity != null ? Entity.InspectionCategory == "INI" : false;
            }
        }

        public bool IsDetailedInspection
        {
            get
            {
                return Entity != null ? Entity.InspectionCategory == "DET" : false;
            }
        }

        public bool IsExpandedInspection
        {
            get
            {
                return Entity != null ? Entity.InspectionCategory == "EXP" : false;
            }
        }

        public bool IsInspectionVisible
        {
            get { return _isInspectionVisible; }
            set { Set(() => IsInspectionVisible, ref _isInspectionVisible, value); }
        }

        public bool IsPSCVisible
        {
            get { return _isPSCVisible; }
            set { Set(() => IsPSCVisible, ref _isPSCVisible, value); }
        }

        public bool IsOMVVisible
        {
            get { return _isOMVVisible; }
            set { Set(() => IsOMVVisible, ref _isOMVVisible, value); }
        }

        public bool IsOMSVisible
        {
            get { return _isOMSVisible; }
            set { Set(() => IsOMSVisible, ref _isOMSVisible, value); }
        }

        public bool IsOVMType
        {
            get { return _isOVMType; }
            set { Set(() => IsOVMType, ref _isOVMType, value); }
        }

        public string RatingLabel
        {
            get { return _ratingLabel; }
            set { Set(() => RatingLabel, ref _ratingLabel, value); }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            set { Set(() => IsClosed, ref _isClosed, value); }
        }

        public string ActualRisk
        {
            get { return _actualRisk; }
            set { Set(() => ActualRisk, ref _actualRisk, value); }
        }

        public string ActionRequired
        {
            get { return _actionRequired; }
            set { Set(() => ActionRequired, ref _actionRequired, value); }
        }

        public bool IsVesselDetained
        {
            get { return _isVesselDetained; }
            set { Set(() => IsVesselDetained, ref _isVesselDetained, value); }
        }

        public bool IsVesselRatingVisible
        {
            get { return _isVesselRatingVisible; }
            set { Set(() => IsVesselRatingVisible, ref _isVesselRatingVisible, value); }
        }

        public bool IsInspectedByShipStaff
        {
            get { return _isInspectedByShipStaff; }
            set { Set(() => IsInspectedByShipStaff, ref _isInspectedByShipStaff, value); }
        }

        public bool IsInspectedByOffice
        {
            get { return _isInspectedByOffice; }
            set { Set(() => IsInspectedByOffice, ref _isInspectedByOffice, value); }
        }

        public bool IsInspectedByThirdParty
        {
            get { return _isInspectedByThirdParty; }
            set { Set(() => IsInspectedByThirdParty, ref _isInspectedByThirdParty, value); }
        }

        public string ScreeningCurrentStatus
        {
            get { return _screeningCurrentStatus; }
            set { Set(() => ScreeningCurrentStatus, ref _screeningCurrentStatus, value); }
        }

        public System.Nullable<System.DateTime> ScreeningStartDate
        {
            get { return _screeningStartDate; }
            set { Set(() => ScreeningStartDate, ref _screeningStartDate, value); }
        }

        public System.Nullable<System.DateTime> ScreeningAcceptedDate
        {
            get { return _screeningAcceptedDate; }
            set { Set(() => ScreeningAcceptedDate, ref _screeningAcceptedDate, value); }
        }

        public string ScreeningCompanyName
        {
            get { return _screeningCompanyName; }
            set { Set(() => ScreeningCompanyName, ref _screeningCompanyName, value); }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// SetProperties runs after the base constructor, so Entity is already available to it.
        /// </summary>
        public InspectionLiteViewModel(Contracts.DtoClasses.Inspection inspection, INavigationContext context, bool isStartMarkingDirty)
            : base(inspection, context, false, isStartMarkingDirty)
        {
            SetProperties();
        }

        /// <summary>
        /// Defaults to start marking dirty.
        /// </summary>
        public InspectionLiteViewModel(Contracts.DtoClasses.Inspection inspection, INavigationContext context)
            : this(inspection, context, true)
        {
        }

        /// <summary>
        /// Builds around a new, empty Inspection. It goes through the first constructor, so the
        /// base receives false for its third argument.
        /// </summary>
        public InspectionLiteViewModel(INavigationContext context)
            : this(new Contracts.DtoClasses.Inspection(), context, true)
        {
        }

        /// <summary>
        /// Unlike the context-only constructor, this one passes true as the base's third argument
        /// with a new Inspection.
        /// </summary>
        public InspectionLiteViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.DtoClasses.Inspection(), context, true, isStartMarkingDirty)
        {
            SetProperties();
        }

        /// <summary>
        /// Calls neither SetProperties nor the entity-taking base constructor, so every derived
        /// flag, label and screening field keeps its default.
        /// </summary>
        public InspectionLiteViewModel()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Meant to run once, from a constructor. The branches only set flags to true, and nothing
        /// resets IsInternalInspectionChecked or IsExternalInspectionChecked, so a second call
        /// could leave both true.
        /// </summary>
        private void SetProperties()
        {
            _ratings = new List<KeyValuePair<int, string>>();
            _ratings.Add(new KeyValuePair<int, string>(0, "Unexamined"));
            _ratings.Add(new KeyValuePair<int, string>(1, "Unsatisfactory"));
            _ratings.Add(new KeyValuePair<int, string>(2, "Very Poor"));
            _ratings.Add(new KeyValuePair<int, string>(3, "Poor"));
            _ratings.Add(new KeyValuePair<int, string>(4, "Below Average"));
            _ratings.Add(new KeyValuePair<int, string>(5, "Satisfactory"));
            _ratings.Add(new KeyValuePair<int, string>(6, "Fair"));
            _ratings.Add(new KeyValuePair<int, string>(7, "Good"));
            _ratings.Add(new KeyValuePair<int, string>(8, "Very Good"));
            _ratings.Add(new KeyValuePair<int, string>(9, "Excellent"));

            if (Entity != null)
            {
                // Type ids are compared as exact strings, and the first matching branch wins. Id
                // "10" shows only the PSC section.
                if (Entity.InspectionTypeId == "10")
                {
                    IsExternalInspectionChecked = true;
                    IsPSCVisible = true;
                    IsInspectionVisible = false;
                    IsOMVVisible = false;
                    IsOMSVisible = false;
                }
                else if (Entity.InspectionTypeId == "17" || Entity.InspectionTypeId == "62")
                {
                    IsExternalInspectionChecked = true;
                    IsOMVVisible = true;
                    IsOVMType = Entity.InspectionTypeId == "17";
                    IsInspectionVisible = false;
                    IsPSCVisible = false;
                    IsOMSVisible = false;
                }
                else if ((!string.IsNullOrWhiteSpace(Entity.InspectionType) && Entity.InspectionType.ToLower() == "oil major screening") ||
                         (!string.IsNullOrWhiteSpace(Entity.InspectionTypeId) && Entity.InspectionTypeId == "9A"))
                {
                    IsExternalInspectionChecked = true;
                    IsInspectionVisible = true;
                    IsOMSVisible = true;
                    IsOMVVisible = false;
                    IsPSCVisible = false;
                }
                else
                {
                    // Any other type, including a null id and name, counts as an internal
                    // inspection with the general section shown.
                    IsInternalInspectionChecked = true;
                    IsInspectionVisible = true;
                    IsPSCVisible = false;
                    IsOMVVisible = false;
                    IsOMSVisible = false;
                }

                // Exactly one of IsPortChecked and IsAtSeaChecked is true: a null ToPortId means
                // port, and any value means at sea.
                IsPortChecked = Entity.ToPortId == null;

                IsAtSeaChecked = Entity.ToPortId != null;

                //Rating
                if (Entity.Rating != null)
                {
                    // Finds the label whose key equals the rating as an int. For example, 7 gives
                    // "Good". A value outside 0–9 matches nothing, so FirstOrDefault returns a
                    // default pair and RatingLabel becomes null.
                    RatingLabel = _ratings.Where(x => x.Key == Convert.ToInt32(Entity.Rating.Value)).FirstOrDefault().Value;
                }

                //Actual / Risk Rating
                if (Entity.VesselRating != null)
                {
                    // Formats as "<vessel rating> - <risk rating>". A null RiskRating leaves the
                    // text ending in "- ", and a null VesselRating leaves ActualRisk null.
                    ActualRisk = $"{Entity.VesselRating.ToString()} - {Entity.RiskRating}";
                }

                //Action Required
                ActionRequired = Entity.RiskRatingAction;

                //Closed
                IsClosed = Entity.DateClosed == null ? false : true;

                // These flags are true only for exactly 1. Zero, null or any other number gives
                // false.
                IsVesselDetained = Entity.VesselDetained == 1 ? true : false;

                IsVesselRatingVisible = Entity.VrpOther1 == 1 ? true : false;

                IsInspectedByShipStaff = Entity.IsInspectedByShipStaff;

                IsInspectedByOffice = Entity.IsInspectedByOffice;

                IsInspectedByThirdParty = Entity.IsInspectedByThirdParty;

                // The screening values are copied as they are, so a null date or status is kept as
                // null.
                ScreeningAcceptedDate = Entity.ScreeningAcceptedDate;

                ScreeningStartDate = Entity.ScreeningDate;

                ScreeningCurrentStatus = Entity.ScreeningStatus;

                ScreeningCompanyName = Entity.ScreeningCompanyName;
            }
        }
        #endregion
    }
}
