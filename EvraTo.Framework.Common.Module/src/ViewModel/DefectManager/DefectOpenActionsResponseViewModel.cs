/*
 * Wraps one open corrective action row of a defect, a DefectOpenActionsResponse, as a bindable
 * view model. Most properties read and write straight through to Entity, while a smaller set of
 * display-only properties keeps values derived from it in fields of the view model. Every
 * constructor path ends in OnInitialised, which reads the CoC, flag, risk, vessel and
 * responsibility fields once to set the KPIs and tooltips, the risk colour, the port callout and
 * the responsibility name. Lazily built commands then use the same row values to open the vessel,
 * the defect, the hotel defect, the VOI rating dialog or the links view. Cleanup drops the
 * commands and cleans up the port callout before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel.Data;
using ResponsibilitySource = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ResponsibilitySource;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectOpenActionsResponseViewModel : BaseEntityWrapper<DefectOpenActionsResponse>
    {
        #region Variables

        /// <summary>
        /// Returns the damage form number only when IncludeInDamageForm is exactly true. Null and
        /// false both give null, so an unflagged action never shows a form number even if one is
        /// stored.
        /// </summary>
        public string DefectDamageFormNumber => IncludeInDamageForm == true ? DamageFormNumber : null;
        /// <summary>
        /// Plain backing field. Nothing in this class writes it except the TechnicalOffice setter,
        /// so it stays null until a caller assigns it.
        /// </summary>
        private string _technicalOffice;
        /// <summary>
        /// Null until InitialisePortCallout runs, and set back to null by Cleanup.
        /// InitialisePortCallout tests this field, not the property, to decide whether to build a
        /// new callout.
        /// </summary>
        private CommonPortCallHeaderCallout _portCallout;
        private string _responsibility;
        /// <summary>
        /// Starts false and can only change to true, and only inside OnInitialised. No code in this
        /// class sets it back to false.
        /// </summary>
        private bool _isCocRequired = false;
        private KPI _cocStatusKPI;
        /// <summary>
        /// Written directly in OnInitialised rather than through a setter, so its change
        /// notification has to be raised by hand there.
        /// </summary>
        private string _cocStatusTooltip;
        private string _flagStatusTooltip;
        private KPI _flagStatusKPI;
        /// <summary>
        /// Stays null when the row lacks a risk rating id or a numeric risk factor. Otherwise it
        /// holds the KPI that GetRiskColor returns for that factor.
        /// </summary>
        private KPI _maxRiskColor;

        #region Commands
        /// <summary>
        /// Each command field below stays null until its property getter is first read, and Cleanup
        /// resets it to null.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateDefectDetailsCommand;
        private RelayCommand _viewVOIRatingDetailsCommand;
        private RelayCommand _hdmComponentDefectDetailsCommand;
        /// <summary>
        /// The generic form of RelayCommand. Unlike the other four commands, its handler receives
        /// the row as a parameter instead of using this instance.
        /// </summary>
        private RelayCommand<DefectOpenActionsResponseViewModel> _linksCountCommand;
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// This property and the others in this region keep their values in fields of the view
        /// model. They are not written to Entity and do not call AddConditionalIsDirty, so changing
        /// them does not affect the wrapped response.
        /// </summary>
        public string TechnicalOffice
        {
            get => _technicalOffice;
            set => Set(() => TechnicalOffice, ref _technicalOffice, value);
        }
        /// <summary>
        /// A PosId that is whitespace only counts as absent.
        /// </summary>
        public bool HasPosId => !string.IsNullOrWhiteSpace(PosId);
        /// <summary>
        /// InitialisePortCallout assigns this through the setter, so a binding sees the callout as
        /// soon as it is built.
        /// </summary>
        public CommonPortCallHeaderCallout PortCallout
        {
            get => _portCallout;
            set => Set(() => PortCallout, ref _portCallout, value);
        }
        /// <summary>
        /// Filled by SetResponsibilityName. LinksCountView copies it unchanged into the links view
        /// parameter, so the responsibility shown there is whatever was decided here.
        /// </summary>
        public string Responsibility
        {
            get => _responsibility;
            set => Set(() => Responsibility, ref _responsibility, value);
        }
        /// <summary>
        /// This has no setter because it is decided once in OnInitialised and never changes
        /// afterwards.
        /// </summary>
        public bool IsCocRequired => _isCocRequired;
        /// <summary>
        /// Set only for the two recognised CoC keys and left unset for any other status. It is
        /// assigned through its setter, so it raises its own notification, unlike CocStatusTooltip.
        /// </summary>
        public KPI CocStatusKPI
        {
            get => _cocStatusKPI;
            set => Set(() => CocStatusKPI, ref _cocStatusKPI, value);
        }
        /// <summary>
        /// This is read-only for the same reason: it is fixed once in OnInitialised.
        /// </summary>
        public string CocStatusTooltip => _cocStatusTooltip;
        /// <summary>
        /// Unlike CocStatusTooltip, this has a public setter. OnInitialised assigns it through that
        /// setter, so no manual notification is needed for it.
        /// </summary>
        public string FlagStatusTooltip
        {
            get => _flagStatusTooltip;
            set => Set(() => FlagStatusTooltip, ref _flagStatusTooltip, value);
        }
        public KPI FlagStatusKPI
        {
            get => _flagStatusKPI;
            set => Set(() => FlagStatusKPI, ref _flagStatusKPI, value);
        }
        /// <summary>
        /// Holds the traffic-light KPI that GetRiskColor gives for MaxRiskFactor. It is computed
        /// once, in OnInitialised.
        /// </summary>
        public KPI MaxRiskColor
        {
            get => _maxRiskColor;
            set => Set(() => MaxRiskColor, ref _maxRiskColor, value);
        }

        #endregion

        #region REST Proeprties

        /// <summary>
        /// Every entity-backed property follows one pattern. When Entity is null, the getter
        /// returns null or the default and the setter ignores the value. The Changing hook may
        /// rewrite the value before the comparison. The entity is written, marked dirty and the
        /// Changed hook called only on a real change. PropertyChanged is raised even when the value
        /// is equal.
        /// </summary>
        public string VesselId
        {
            // VesselId is the vessel key for nearly every flow here: NavigateVessel, both defect
            // navigations, the VOI dialog parameter and the port callout. It also reaches the
            // links view parameter, where it is passed as VesId.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // object.Equals compares by value, so nullable dates, numbers and bools count
                    // as equal when both are null or hold the same value, and no dirty mark is
                    // raised.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged((() => VesselId));
                }
            }
        }
        /// <summary>
        /// Read only by NavigateDefectDetails. The other navigations in this class send the vessel
        /// id alone.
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
                    RaisePropertyChanged((() => VesselName));
                }
            }
        }
        public string DwoId
        {
            // DwoId serves as a key in three flows. The detail navigation passes it, the VOI load
            // fetches the work order by it and reuses it as SourcePrimaryKeyId, and the links view
            // receives it as SourceId.
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged((() => DwoId));
                }
            }
        }
        public string DefectName
        {
            get { return Entity != null ? Entity.DefectName : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectNameChanging(ref value);
                    if (!object.Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                        OnDefectNameChanged();
                    }
                    RaisePropertyChanged((() => DefectName));
                }
            }
        }
        public string DefectNumber
        {
            get { return Entity != null ? Entity.DefectNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectNumberChanging(ref value);
                    if (!object.Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                        OnDefectNumberChanged();
                    }
                    RaisePropertyChanged((() => DefectNumber));
                }
            }
        }
        public string DefectStatusId
        {
            get { return Entity != null ? Entity.DefectStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusIdChanging(ref value);
                    if (!object.Equals(Entity.DefectStatusId, value))
                    {
                        Entity.DefectStatusId = value;
                        AddConditionalIsDirty();
                        OnDefectStatusIdChanged();
                    }
                    RaisePropertyChanged((() => DefectStatusId));
                }
            }
        }
        public string DefectStatus
        {
            get { return Entity != null ? Entity.DefectStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusChanging(ref value);
                    if (!object.Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value;
                        AddConditionalIsDirty();
                        OnDefectStatusChanged();
                    }
                    RaisePropertyChanged((() => DefectStatus));
                }
            }
        }
        public string DefectStatusShortCode
        {
            get { return Entity != null ? Entity.DefectStatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusShortCodeChanging(ref value);
                    if (!object.Equals(Entity.DefectStatusShortCode, value))
                    {
                        Entity.DefectStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnDefectStatusShortCodeChanged();
                    }
                    RaisePropertyChanged((() => DefectStatusShortCode));
                }
            }
        }
        public DateTime? ReportedDate
        {
            get { return Entity != null ? Entity.ReportedDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnReportedDateChanging(ref value);
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                        OnReportedDateChanged();
                    }
                    RaisePropertyChanged((() => ReportedDate));
                }
            }
        }
        public DateTime? EstimatedCompleteDate
        {
            get { return Entity != null ? Entity.EstimatedCompleteDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompleteDateChanging(ref value);
                    if (!object.Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompleteDateChanged();
                    }
                    RaisePropertyChanged((() => EstimatedCompleteDate));
                }
            }
        }
        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged((() => Category));
                }
            }
        }
        /// <summary>
        /// In this class MacId is read only by LinksCountView, which copies it into the corrective
        /// action detail.
        /// </summary>
        public string MacId
        {
            get { return Entity != null ? Entity.MacId : null; }
            set
            {
                if (Entity != null)
                {
                    OnMacIdChanging(ref value);
                    if (!object.Equals(Entity.MacId, value))
                    {
                        Entity.MacId = value;
                        AddConditionalIsDirty();
                        OnMacIdChanged();
                    }
                    RaisePropertyChanged((() => MacId));
                }
            }
        }
        /// <summary>
        /// This key decides whether SetResponsibilityName does anything. In LinksCountView it also
        /// selects which of the ShipStaff, Office and ThirdParty sources is marked. Setting it
        /// after construction does not rerun SetResponsibilityName; a caller must call that public
        /// method again.
        /// </summary>
        public string VlkIdResponsibility
        {
            get { return Entity != null ? Entity.VlkIdResponsibility : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged((() => VlkIdResponsibility));
                }
            }
        }
        /// <summary>
        /// LinksCountView passes RankId and RankName on only when VlkIdResponsibility is the
        /// ShipStaff key. For any other key both are sent as null.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged((() => RankId));
                }
            }
        }
        public string RankName
        {
            get { return Entity != null ? Entity.RankName : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged((() => RankName));
                }
            }
        }
        /// <summary>
        /// Passed on by LinksCountView, together with RoleName, only when VlkIdResponsibility is
        /// the Office key.
        /// </summary>
        public string RoleId
        {
            get { return Entity != null ? Entity.RoleId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged((() => RoleId));
                }
            }
        }
        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged((() => RoleName));
                }
            }
        }
        /// <summary>
        /// SetResponsibilityName uses this both as the test and as the value shown. LinksCountView
        /// passes it on only when VlkIdResponsibility is the ThirdParty key.
        /// </summary>
        public string ThirdPartyPosition
        {
            get { return Entity != null ? Entity.ThirdPartyPosition : null; }
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged((() => ThirdPartyPosition));
                }
            }
        }
        /// <summary>
        /// In this class, ActionTitle, Description, DueDate and CreatedDate are read only by
        /// LinksCountView, which copies them into the corrective action detail.
        /// </summary>
        public string ActionTitle
        {
            get { return Entity != null ? Entity.ActionTitle : null; }
            set
            {
                if (Entity != null)
                {
                    OnActionTitleChanging(ref value);
                    if (!object.Equals(Entity.ActionTitle, value))
                    {
                        Entity.ActionTitle = value;
                        AddConditionalIsDirty();
                        OnActionTitleChanged();
                    }
                    RaisePropertyChanged((() => ActionTitle));
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged((() => Description));
                }
            }
        }
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged((() => DueDate));
                }
            }
        }
        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnCreatedDateChanging(ref value);
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        OnCreatedDateChanged();
                    }
                    RaisePropertyChanged((() => CreatedDate));
                }
            }
        }
        /// <summary>
        /// Copied as it is into the corrective action detail. LinksCountView sets that detail's
        /// Status to Open no matter what this key holds.
        /// </summary>
        public string VlkIdStatus
        {
            get { return Entity != null ? Entity.VlkIdStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged((() => VlkIdStatus));
                }
            }
        }
        /// <summary>
        /// LinksCountView copies this count into the links view parameter. The view therefore gets
        /// the count this row held when the command ran.
        /// </summary>
        public int LinksCount
        {
            // Without an entity this reads 0, which cannot be told apart from a row that has no
            // links.
            get { return Entity != null ? Entity.LinksCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    OnLinksCountChanging(ref value);
                    if (!object.Equals(Entity.LinksCount, value))
                    {
                        Entity.LinksCount = value;
                        AddConditionalIsDirty();
                        OnLinksCountChanged();
                    }
                    RaisePropertyChanged((() => LinksCount));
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
                    RaisePropertyChanged((() => VoiRatingId));
                }
            }
        }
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
                    RaisePropertyChanged((() => VoiRatingValue));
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
                    RaisePropertyChanged((() => VoiRatingColor));
                }
            }
        }
        /// <summary>
        /// Nullable: DefectDamageFormNumber treats null the same as false. The setters in this
        /// class raise notification only for their own names, so a binding on
        /// DefectDamageFormNumber or HasPosId gets no change notice from the IncludeInDamageForm,
        /// DamageFormNumber or PosId setters.
        /// </summary>
        public bool? IncludeInDamageForm
        {
            get { return Entity != null ? Entity.IncludeInDamageForm : null; }
            set
            {
                if (Entity != null)
                {
                    OnIncludeInDamageFormChanging(ref value);
                    if (!object.Equals(Entity.IncludeInDamageForm, value))
                    {
                        Entity.IncludeInDamageForm = value;
                        AddConditionalIsDirty();
                        OnIncludeInDamageFormChanged();
                    }
                    RaisePropertyChanged((() => IncludeInDamageForm));
                }
            }
        }
        public string DamageFormNumber
        {
            get { return Entity != null ? Entity.DamageFormNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnDamageFormNumberChanging(ref value);
                    if (!object.Equals(Entity.DamageFormNumber, value))
                    {
                        Entity.DamageFormNumber = value;
                        AddConditionalIsDirty();
                        OnDamageFormNumberChanged();
                    }
                    RaisePropertyChanged((() => DamageFormNumber));
                }
            }
        }
        public bool? GuaranteeClaimRequired
        {
            get { return Entity != null ? Entity.GuaranteeClaimRequired : null; }
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimRequiredChanging(ref value);
                    if (!object.Equals(Entity.GuaranteeClaimRequired, value))
                    {
                        Entity.GuaranteeClaimRequired = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimRequiredChanged();
                    }
                    RaisePropertyChanged((() => GuaranteeClaimRequired));
                }
            }
        }
        public string GuaranteeClaimCode
        {
            get { return Entity != null ? Entity.GuaranteeClaimCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimCodeChanging(ref value);
                    if (!object.Equals(Entity.GuaranteeClaimCode, value))
                    {
                        Entity.GuaranteeClaimCode = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimCodeChanged();
                    }
                    RaisePropertyChanged((() => GuaranteeClaimCode));
                }
            }
        }
        /// <summary>
        /// Non-nullable flags such as this one read false when Entity is null, which looks the same
        /// as a stored false.
        /// </summary>
        public bool IsJSARequired
        {
            get { return Entity != null ? Entity.IsJSARequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsJSARequiredChanging(ref value);
                    if (!object.Equals(Entity.IsJSARequired, value))
                    {
                        Entity.IsJSARequired = value;
                        AddConditionalIsDirty();
                        OnIsJSARequiredChanged();
                    }
                    RaisePropertyChanged((() => IsJSARequired));
                }
            }
        }
        public bool IsMOCRequired
        {
            get { return Entity != null ? Entity.IsMOCRequired : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsMOCRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsMOCRequired, value))
                    {
                        Entity.IsMOCRequired = value;
                        AddConditionalIsDirty();
                        OnIsMOCRequiredChanged();
                    }
                    RaisePropertyChanged((() => IsMOCRequired));
                }
            }
        }
        public bool HasAllocatedSpare
        {
            get { return Entity != null ? Entity.HasAllocatedSpare : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnHasAllocatedSpareChanging(ref value);
                    if (!object.Equals(Entity.HasAllocatedSpare, value))
                    {
                        Entity.HasAllocatedSpare = value;
                        AddConditionalIsDirty();
                        OnHasAllocatedSpareChanged();
                    }
                    RaisePropertyChanged((() => HasAllocatedSpare));
                }
            }
        }
        public bool IsROBLessThanAllocatedQty
        {
            get { return Entity != null ? Entity.IsROBLessThanAllocatedQty : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsROBLessThanAllocatedQtyChanging(ref value);
                    if (!object.Equals(Entity.IsROBLessThanAllocatedQty, value))
                    {
                        Entity.IsROBLessThanAllocatedQty = value;
                        AddConditionalIsDirty();
                        OnIsROBLessThanAllocatedQtyChanged();
                    }
                    RaisePropertyChanged((() => IsROBLessThanAllocatedQty));
                }
            }
        }
        public bool IsRobLessThanReq
        {
            get { return Entity != null ? Entity.IsRobLessThanReq : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsRobLessThanReqChanging(ref value);
                    if (!object.Equals(Entity.IsRobLessThanReq, value))
                    {
                        Entity.IsRobLessThanReq = value;
                        AddConditionalIsDirty();
                        OnIsRobLessThanReqChanged();
                    }
                    RaisePropertyChanged((() => IsRobLessThanReq));
                }
            }
        }
        public bool IsDefectOnCriticalComponent
        {
            get { return Entity != null ? Entity.IsDefectOnCriticalComponent : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDefectOnCriticalComponentChanging(ref value);
                    if (!object.Equals(Entity.IsDefectOnCriticalComponent, value))
                    {
                        Entity.IsDefectOnCriticalComponent = value;
                        AddConditionalIsDirty();
                        OnIsDefectOnCriticalComponentChanged();
                    }
                    RaisePropertyChanged((() => IsDefectOnCriticalComponent));
                }
            }
        }
        /// <summary>
        /// InitialisePortCallout reads this once, when it builds the callout. A later change is
        /// seen by HasPosId but not by a callout that already exists.
        /// </summary>
        public string PosId
        {
            get { return Entity != null ? Entity.PosId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged((() => PosId));
                }
            }
        }
        /// <summary>
        /// Read only during OnInitialised. Setting it afterwards changes the stored key but leaves
        /// IsCocRequired, CocStatusKPI and CocStatusTooltip as they were.
        /// </summary>
        public string DalIdCocStatus
        {
            get { return Entity != null ? Entity.DalIdCocStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnDalIdCocStatusChanging(ref value);
                    if (!object.Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value;
                        AddConditionalIsDirty();
                        OnDalIdCocStatusChanged();
                    }
                    RaisePropertyChanged((() => DalIdCocStatus));
                }
            }
        }
        /// <summary>
        /// Also read only in OnInitialised. It is compared against the DefectCocStatus keys, the
        /// same set used for the CoC status.
        /// </summary>
        public string DalIdFlagStatus
        {
            get { return Entity != null ? Entity.DalIdFlagStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnDalIdFlagStatusChanging(ref value);
                    if (!object.Equals(Entity.DalIdFlagStatus, value))
                    {
                        Entity.DalIdFlagStatus = value;
                        AddConditionalIsDirty();
                        OnDalIdFlagStatusChanged();
                    }
                    RaisePropertyChanged((() => DalIdFlagStatus));
                }
            }
        }
        public bool IsDispensationInPlace
        {
            get { return Entity != null ? Entity.IsDispensationInPlace : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDispensationInPlaceChanging(ref value);
                    if (!object.Equals(Entity.IsDispensationInPlace, value))
                    {
                        Entity.IsDispensationInPlace = value;
                        AddConditionalIsDirty();
                        OnIsDispensationInPlaceChanged();
                    }
                    RaisePropertyChanged((() => IsDispensationInPlace));
                }
            }
        }
        /// <summary>
        /// HdmComponentDefectDetails passes this, along with HotelDefectStatus as StatusId, into
        /// the hotel defect start parameter. Neither value is checked for blanks before that
        /// navigation.
        /// </summary>
        public string HdwId
        {
            get { return Entity != null ? Entity.HdwId : null; }
            set
            {
                if (Entity != null)
                {
                    OnHdwIdChanging(ref value);
                    if (!object.Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                        OnHdwIdChanged();
                    }
                    RaisePropertyChanged((() => HdwId));
                }
            }
        }
        public string HotelDefectNumber
        {
            get { return Entity != null ? Entity.HotelDefectNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectNumberChanging(ref value);
                    if (!object.Equals(Entity.HotelDefectNumber, value))
                    {
                        Entity.HotelDefectNumber = value;
                        AddConditionalIsDirty();
                        OnHotelDefectNumberChanged();
                    }
                    RaisePropertyChanged((() => HotelDefectNumber));
                }
            }
        }
        public string HotelDefectStatus
        {
            get { return Entity != null ? Entity.HotelDefectStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectStatusChanging(ref value);
                    if (!object.Equals(Entity.HotelDefectStatus, value))
                    {
                        Entity.HotelDefectStatus = value;
                        AddConditionalIsDirty();
                        OnHotelDefectStatusChanged();
                    }
                    RaisePropertyChanged((() => HotelDefectStatus));
                }
            }
        }
        /// <summary>
        /// For the colour, this acts only as a presence check. Its value is never passed to
        /// GetRiskColor.
        /// </summary>
        public string MaxRiskFactorRatId
        {
            get { return Entity != null ? Entity.MaxRiskFactorRatId : null; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorRatIdChanging(ref value);
                    if (!object.Equals(Entity.MaxRiskFactorRatId, value))
                    {
                        Entity.MaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorRatIdChanged();
                    }
                    RaisePropertyChanged((() => MaxRiskFactorRatId));
                }
            }
        }
        /// <summary>
        /// Example: a row with a rating id and a MaxRiskFactor of 4 gets a MaxRiskColor of
        /// Progressing. A row with a factor of 9 falls to the default case and gets Achieved.
        /// </summary>
        public int? MaxRiskFactor
        {
            get { return Entity != null ? Entity.MaxRiskFactor : null; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged((() => MaxRiskFactor));
                }
            }
        }
        public string MaxRiskFactorDesc
        {
            get { return Entity != null ? Entity.MaxRiskFactorDesc : null; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorDescChanging(ref value);
                    if (!object.Equals(Entity.MaxRiskFactorDesc, value))
                    {
                        Entity.MaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorDescChanged();
                    }
                    RaisePropertyChanged((() => MaxRiskFactorDesc));
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first read and reused after that. Cleanup clears it, so the
        /// next read builds it again.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            // No CanExecute delegate is given, so the command reports that it can always run. The
            // guard against a blank id sits inside NavigateVessel instead.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }
        public RelayCommand NavigateDefectDetailsCommand
        {
            get { return _navigateDefectDetailsCommand ?? (_navigateDefectDetailsCommand = new RelayCommand(NavigateDefectDetails)); }
        }
        public RelayCommand ViewVOIRatingDetailsCommand
        {
            // Bound to the async void wrapper ViewVOIRatingDetails, because RelayCommand takes a
            // plain Action. Execute returns at the first await, before the load finishes, so the
            // command cannot signal when the dialog opens.
            get => _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails));
        }
        public RelayCommand HdmComponentDefectDetailsCommand
        {
            get => _hdmComponentDefectDetailsCommand ?? (_hdmComponentDefectDetailsCommand = new RelayCommand(HdmComponentDefectDetails));
        }
        /// <summary>
        /// This command takes the row as its parameter. The binding has to pass the row, because a
        /// null parameter makes the command do nothing.
        /// </summary>
        public RelayCommand<DefectOpenActionsResponseViewModel> LinksCountCommand
        {
            // The parameter and this instance are separate objects. A binding that passes a
            // different row opens the links for that row, not for the row that owns the command.
            get => _linksCountCommand ?? (_linksCountCommand = new RelayCommand<DefectOpenActionsResponseViewModel>(LinksCountView));
        }

        #endregion

        /// <summary>
        /// A fresh empty DefectOpenActionsResponse is wrapped here, and OnCreated runs before
        /// OnInitialised. The derived CoC, flag, risk, port callout and responsibility values are
        /// therefore built from whatever Entity holds once OnCreated returns.
        /// </summary>
        public DefectOpenActionsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectOpenActionsResponse(), context, true, isStartMarkingDirty)
        {
            // Only this constructor calls OnCreated. The constructor that wraps an existing entity
            // skips it and goes straight to OnInitialised.
            OnCreated();
            OnInitialised();
        }

        #region Methods

        /// <summary>
        /// Computes the display-only state once, at construction. Nothing in this method reruns
        /// when the underlying status, risk or responsibility fields are set later.
        /// </summary>
        private void OnInitialised()
        {
            // CoC is treated as required only for the two recognised status keys. A blank or any
            // other key leaves IsCocRequired false, CocStatusKPI unset and the tooltip null.
            if (!string.IsNullOrWhiteSpace(DalIdCocStatus)  && (DalIdCocStatus == DefectCocStatus.AwaitingClassCoC.GetKeyValue() || DalIdCocStatus == DefectCocStatus.CoCIssued.GetKeyValue()))
            {
                _isCocRequired = true;
                // IsCocRequired has no setter, so the change has to be announced by hand after
                // writing the backing field.
                RaisePropertyChanged(() => IsCocRequired);

                // Only two keys can reach this point, so anything that is not AwaitingClassCoC
                // here is CoCIssued.
                if (DalIdCocStatus == DefectCocStatus.AwaitingClassCoC.GetKeyValue())
                {
                    // Progressing marks the pending state and Achieved the issued one. The flag
                    // status below uses the same pair.
                    CocStatusKPI = KPI.Progressing;
                    _cocStatusTooltip = "Awaiting Class Notification/Update";
                }
                else
                {
                    CocStatusKPI = KPI.Achieved;
                    _cocStatusTooltip = "CoC Issued";
                }
                // The tooltip is also a get-only property over a field, so it needs its own
                // explicit notification, the same as IsCocRequired.
                RaisePropertyChanged(() => CocStatusTooltip);
            }

            // The flag status is compared against the same DefectCocStatus keys as the CoC status.
            // Any other value, including blank, leaves FlagStatusKPI and FlagStatusTooltip
            // untouched.
            if (!string.IsNullOrWhiteSpace(DalIdFlagStatus) && (DalIdFlagStatus == DefectCocStatus.AwaitingClassCoC.GetKeyValue() || DalIdFlagStatus == DefectCocStatus.CoCIssued.GetKeyValue()))
            {
                // Within this branch, a value that is not AwaitingClassCoC can only be CoCIssued,
                // and it is shown as dispensation or equivalence issued.
                if (DalIdFlagStatus == DefectCocStatus.AwaitingClassCoC.GetKeyValue())
                {
                    // Assigned through the public setters, so each raises its own notification and
                    // no manual RaisePropertyChanged follows.
                    FlagStatusKPI = KPI.Progressing;
                    FlagStatusTooltip = "Awaiting Flag Notification/Update";
                }
                else
                {
                    FlagStatusKPI = KPI.Achieved;
                    FlagStatusTooltip = "Dispensation / Equivalence Issued";
                }
            }

            // A colour is set only when both the rating id and the numeric factor are present. A
            // factor with no rating id, or the reverse, leaves MaxRiskColor null.
            if (!string.IsNullOrWhiteSpace(MaxRiskFactorRatId) && MaxRiskFactor != null)
            {
                // Reading Value cannot throw here, because the condition just above ruled out
                // null.
                MaxRiskColor = GetRiskColor(MaxRiskFactor.Value);
            }

            // The port callout has to be built after OnCreated, because it takes VesselId and
            // PosId from the entity as they stand at this moment.
            InitialisePortCallout();
            // Runs last, so Responsibility is set before any command can copy it. It is public so
            // that callers can run it again after changing the rank, role, position or
            // responsibility key.
            SetResponsibilityName();
        }

        /// <summary>
        /// The display name is chosen by priority: rank first, then role, then third-party
        /// position. For example, a row with both RankId and RoleId shows RankName. The method does
        /// nothing unless VlkIdResponsibility is set. If none of the three sources is filled,
        /// Responsibility keeps its previous value rather than being cleared.
        /// </summary>
        public void SetResponsibilityName()
        {
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(RankId))
                {
                    // The test is on RankId but the value shown is RankName, so a row with an id
                    // and no name sets Responsibility to null.
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleId))
                {
                    // Reached only when RankId is blank. As with the rank, the id decides and the
                    // name is shown, so a role id with no RoleName sets Responsibility to null.
                    Responsibility = RoleName;
                }
                else if(!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    Responsibility = ThirdPartyPosition;
                }
            }
        }

        /// <summary>
        /// A blank vessel id makes the command a silent no-op instead of navigating with an empty
        /// key.
        /// </summary>
        private void NavigateVessel()
        {
            if(!string.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselId);
            }
        }

        /// <summary>
        /// Opens the add/edit defect view for this row. ID and DwoId are passed as they are, with
        /// no blank check.
        /// </summary>
        private void NavigateDefectDetails()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, null, null, VesselId, VesselName, DwoId);
        }

        /// <summary>
        /// Loads the full defect work order, then opens the VOI rating dialog with it wrapped as
        /// the template view model.
        /// </summary>
        private async Task ViewVOIRatingDetailsAsync()
        {
            // Starts null so that the check after the try block can tell a finished load from a
            // cancelled one.
            DefectWorkOrder defectDetails = null;

            // Any earlier request still in flight is cancelled first, so repeated clicks do not
            // run several loads at once.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // AddIsBusy and RemoveIsBusy must stay paired. The finally block ensures the busy
            // count falls again on success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {
                // DwoId is passed without a blank check. Whether a dialog opens for a blank key
                // depends on whether the service returns a non-null work order.
                Task<DefectWorkOrder> defectDetailsTask = VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(DwoId, token);
                // A cancelled load is swallowed and leaves defectDetails null, so no dialog opens.
                // Any other exception still propagates after the busy state is removed.
                defectDetails = await defectDetailsTask;
            }
            catch (OperationCanceledException)
            {
                //Do Nothing...
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, from cancellation or from the service, opens no dialog.
            if (defectDetails != null)
            {
                // Pairs the vessel and DwoId with the DefectManager module key. The loaded work
                // order is wrapped as the template view model, so the dialog works from data that
                // has already been fetched.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter
                {
                    VesselId = VesselId,
                    SourcePrimaryKeyId = DwoId,
                    ModuleId = VOISource.DefectManager.GetKeyValue(),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext, false)
                };
                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Opens the linked hotel defect using this row's ID together with HdwId and
        /// HotelDefectStatus. IsFromCrewTask is always false from this row.
        /// </summary>
        private void HdmComponentDefectDetails()
        {
            // No blank check on VesselId, ID or HdwId comes before this call, unlike
            // NavigateVessel. The null argument and the trailing true are passed as they are.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, VesselId, null, ID, new HotelDefectManagerStartParameter
            {
                HdwId = HdwId,
                StatusId = HotelDefectStatus,
                IsFromCrewTask = false
            }, true);
        }

        /// <summary>
        /// Maps a risk factor to a traffic-light KPI: 1 or 2 gives Achieved, 3 or 4 gives
        /// Progressing, 5 or 6 gives UnAchieved. Any other value, such as 0, a negative number or
        /// 7, falls to the default and also shows Achieved.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Achieved;
                case 3:
                case 4:
                    return KPI.Progressing;
                case 5:
                case 6:
                    return KPI.UnAchieved;
                default:
                    return KPI.Achieved;
            }
        }

        /// <summary>
        /// The callout is created at most once. Later changes to VesselId or PosId do not rebuild
        /// it, because the backing field is already set. After Cleanup sets it to null, calling
        /// this again creates a new one.
        /// </summary>
        public void InitialisePortCallout()
        {
            if (_portCallout == null)
            {
                // Assigned through the property, so bindings are notified. VesselId and PosId are
                // handed over as they stand now, and a later edit to either property does not
                // reach this callout.
                PortCallout = new CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);
            }
        }

        /// <summary>
        /// The row comes in as the command parameter, not as this instance, so every value is read
        /// from detail. A null parameter does nothing.
        /// </summary>
        private void LinksCountView(DefectOpenActionsResponseViewModel detail)
        {
            if(detail != null)
            {
                // Builds a corrective action detail from the row so the links view can open
                // without loading it again. The status is always set to Open, since every row of
                // this type is an open action.
                DefectManagerStartParameter parameter = new DefectManagerStartParameter
                {
                    MarineCorrectiveAction = new MarineCorrectiveActionDetailViewModel(new MarineCorrectiveActionDetail
                    {
                        MacId = detail.MacId,
                        VesId = detail.VesselId,
                        SourceId = detail.DwoId,
                        ActionTitle = detail.ActionTitle,
                        Description = detail.Description,
                        DueDate = detail.DueDate,
                        CreatedDate = detail.CreatedDate,
                        VlkIdResponsibility = detail.VlkIdResponsibility,
                        VlkIdStatus = detail.VlkIdStatus,
                        Status = CorrectiveActionStatus.Open.GetDescription(),
                        LinksCount = detail.LinksCount
                    }, NavigationContext, false)
                    {
                        // Exactly one responsibility source is selected, matching
                        // VlkIdResponsibility. The rank, role and position fields of the other two
                        // sources are passed as null, so stale values cannot leak into the view.
                        // An unrecognised key selects none and passes all three as null.
                        IsRankSelected = ResponsibilitySource.ShipStaff.GetKeyValue() == detail.VlkIdResponsibility,
                        IsRoleSelected = ResponsibilitySource.Office.GetKeyValue() == detail.VlkIdResponsibility,
                        IsPositionSelected = ResponsibilitySource.ThirdParty.GetKeyValue() == detail.VlkIdResponsibility,
                        RankId = ResponsibilitySource.ShipStaff.GetKeyValue() == detail.VlkIdResponsibility ? detail.RankId : null,
                        RankName = ResponsibilitySource.ShipStaff.GetKeyValue() == detail.VlkIdResponsibility ? detail.RankName : null,
                        RoleId = ResponsibilitySource.Office.GetKeyValue() == detail.VlkIdResponsibility ? detail.RoleId : null,
                        RoleName = ResponsibilitySource.Office.GetKeyValue() == detail.VlkIdResponsibility ? detail.RoleName : null,
                        ThirdPartyPosition = ResponsibilitySource.ThirdParty.GetKeyValue() == detail.VlkIdResponsibility ? detail.ThirdPartyPosition : null,
                        Responsibility = detail.Responsibility
                    }
                };

                // The view receives only the parameter built above, which wraps a new
                // MarineCorrectiveActionDetail and not this row's entity. Edits made through that
                // detail therefore do not write to this row's entity.
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectCorrectiveActionViewLiksView(NavigationContext, parameter);
            }
        }

        #endregion

        /// <summary>
        /// The commands are only dropped here. Their getters create them lazily again if they are
        /// bound after Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Each command field is only set to null. No other call is made on the command objects
            // themselves.
            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }
            if (_navigateDefectDetailsCommand != null)
            {
                _navigateDefectDetailsCommand = null;
            }
            if (_viewVOIRatingDetailsCommand != null)
            {
                _viewVOIRatingDetailsCommand = null;
            }
            if (_hdmComponentDefectDetailsCommand != null)
            {
                _hdmComponentDefectDetailsCommand = null;
            }
            // The port callout owns its own resources, so it is cleaned up before the reference is
            // released and before base cleanup runs.
            if (_portCallout != null)
            {
                _portCallout.Cleanup();
                _portCallout = null;
            }
            // The CoC, flag, risk and responsibility values stay as they are. Only the commands
            // and the callout are released here.
            if(_linksCountCommand != null)
            {
                _linksCountCommand = null;
            }
            // Base cleanup runs last, so that this class's references are released first.
            base.Cleanup();
        }
        /// <summary>
        /// Each entity-backed property has a Changing hook that takes its own type by ref, and a
        /// Changed hook with no arguments. A hook that has no implementing declaration does
        /// nothing, and its call is dropped.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnDefectNameChanging(ref string value);
        partial void OnDefectNameChanged();
        partial void OnDefectNumberChanging(ref string value);
        partial void OnDefectNumberChanged();
        partial void OnDefectStatusIdChanging(ref string value);
        partial void OnDefectStatusIdChanged();
        partial void OnDefectStatusChanging(ref string value);
        partial void OnDefectStatusChanged();
        partial void OnDefectStatusShortCodeChanging(ref string value);
        partial void OnDefectStatusShortCodeChanged();
        partial void OnReportedDateChanging(ref DateTime? value);
        partial void OnReportedDateChanged();
        partial void OnEstimatedCompleteDateChanging(ref DateTime? value);
        partial void OnEstimatedCompleteDateChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnMacIdChanging(ref string value);
        partial void OnMacIdChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        partial void OnActionTitleChanging(ref string value);
        partial void OnActionTitleChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnLinksCountChanging(ref int value);
        partial void OnLinksCountChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        /// <summary>
        /// The bool? hooks for IncludeInDamageForm and GuaranteeClaimRequired, and the nullable
        /// date and number hooks, can receive null, which the entity then stores as it is.
        /// </summary>
        partial void OnIncludeInDamageFormChanging(ref bool? value);
        partial void OnIncludeInDamageFormChanged();
        partial void OnDamageFormNumberChanging(ref string value);
        partial void OnDamageFormNumberChanged();
        partial void OnGuaranteeClaimRequiredChanging(ref bool? value);
        partial void OnGuaranteeClaimRequiredChanged();
        partial void OnGuaranteeClaimCodeChanging(ref string value);
        partial void OnGuaranteeClaimCodeChanged();
        partial void OnIsJSARequiredChanging(ref bool value);
        partial void OnIsJSARequiredChanged();
        partial void OnIsMOCRequiredChanging(ref bool value);
        partial void OnIsMOCRequiredChanged();
        partial void OnHasAllocatedSpareChanging(ref bool value);
        partial void OnHasAllocatedSpareChanged();
        partial void OnIsROBLessThanAllocatedQtyChanging(ref bool value);
        partial void OnIsROBLessThanAllocatedQtyChanged();
        partial void OnIsRobLessThanReqChanging(ref bool value);
        partial void OnIsRobLessThanReqChanged();
        partial void OnIsDefectOnCriticalComponentChanging(ref bool value);
        partial void OnIsDefectOnCriticalComponentChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnDalIdCocStatusChanging(ref string value);
        partial void OnDalIdCocStatusChanged();
        partial void OnDalIdFlagStatusChanging(ref string value);
        partial void OnDalIdFlagStatusChanged();
        partial void OnIsDispensationInPlaceChanging(ref bool value);
        partial void OnIsDispensationInPlaceChanged();
        partial void OnHdwIdChanging(ref string value);
        partial void OnHdwIdChanged();
        partial void OnHotelDefectNumberChanging(ref string value);
        partial void OnHotelDefectNumberChanged();
        partial void OnHotelDefectStatusChanging(ref string value);
        partial void OnHotelDefectStatusChanged();
        partial void OnMaxRiskFactorRatIdChanging(ref string value);
        partial void OnMaxRiskFactorRatIdChanged();
        partial void OnMaxRiskFactorChanging(ref int? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnMaxRiskFactorDescChanging(ref string value);
        partial void OnMaxRiskFactorDescChanged();

        /// <summary>
        /// This async void handler lets the command start the asynchronous load. A cancellation is
        /// caught inside, but any other exception from the load escapes from this handler and is
        /// not returned to the command.
        /// </summary>
        private async void ViewVOIRatingDetails()
        {
            await ViewVOIRatingDetailsAsync();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so a new empty entity is wrapped and
        /// both OnCreated and OnInitialised run.
        /// </summary>
        public DefectOpenActionsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, also with isStartMarkingDirty set to true.
        /// </summary>
        public DefectOpenActionsResponseViewModel(DefectOpenActionsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Differs from the new-entity constructor in the third and fifth base arguments, and in
        /// that it does not call OnCreated. OnInitialised still runs, so the derived values come
        /// from the entity passed in.
        /// </summary>
        public DefectOpenActionsResponseViewModel(DefectOpenActionsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // If Entity is null at this point, every getter returns null or its default.
            // OnInitialised then leaves the CoC, flag and risk values unset, SetResponsibilityName
            // does nothing, and the port callout is built with null vessel and position ids.
            OnInitialised();
        }
    }
}
