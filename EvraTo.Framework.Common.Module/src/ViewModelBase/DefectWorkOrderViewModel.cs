/*
 * Wraps one DefectWorkOrder entity as a bindable view model for a defect work order. Each
 * entity-backed property reads through to the entity and writes back only when the value differs,
 * marking the record dirty. The constructors that take a navigation context run OnInitialised. It
 * defaults the priority, seeds the off-hire flag, and, when the entity has a vessel id, starts
 * InitialiseAsync in the background. InitialiseAsync builds the rank, project, account and claim
 * lookups and fetches the currency and the VOI rating. Lookup callbacks write choices back into
 * the entity. Commands open the VOI rating dialog, load reopen details, and link or show an
 * off-hire hazard occurrence report. Spare rows are validated before saving, and Cleanup tears
 * everything down.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.Framework.Common.Module.ViewModelBase.DefectManager;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectWorkOrderViewModel : BaseEntityWrapper<DefectWorkOrder>
    {
        #region Fields

        /// <summary>
        /// Vessel id used by every lookup and most service requests in this class. OnInitialised
        /// copies it from VesId, or the VesselId property writes it. It is never copied back to the
        /// entity, so it can differ from VesId. LinkHazOcc, CreateOffhireIncident,
        /// GetCreatedOffhireIncidentAsync, the VOI calls and all the lookups read this field, while
        /// ShowDefectReopenDetailsAsync reads VesId instead.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Incident report types. GetIncidentTypes rebuilds this list on each fetch that returns
        /// rows, and CreateOffhireIncident reads it. It stays null until the first fetch that
        /// returns rows.
        /// </summary>
        private List<HazOccReportViewModel> _incidentTypes;
        /// <summary>
        /// View-only copy of the vessel company's currency id, set in GetCurrencyCode at the same
        /// time as CurId. It is not part of the entity and is not saved.
        /// </summary>
        private string _currencyCode;
        /// <summary>
        /// The chosen site type object, kept for the view. It is not linked to SiteTypeId or
        /// SiteType, which callers set on their own.
        /// </summary>
        private DefectWorkOrderAttribute _selectedSiteType;
        /// <summary>
        /// SetAssingedTo writes this together with StaffTypeId and StaffType. Setting this field
        /// through its property alone leaves the entity untouched.
        /// </summary>
        private DefectWorkOrderAttribute _selectedStaffType;
        /// <summary>
        /// Starts as true, so the survey report may be opened until a caller sets it to false.
        /// </summary>
        private bool _canOpenSurveyReport = true;
        /// <summary>
        /// Not linked to PriorityId. Choosing a priority object here changes neither PriorityId nor
        /// PriorityColor.
        /// </summary>
        private DefectWorkOrderAttribute _selectedPriority;
        /// <summary>
        /// Account lookup, created in GetCurrencyCode only once company info arrives. It stays null
        /// when that call fails, is cancelled, or is never made because there is no vessel id.
        /// </summary>
        private AccountCodeLookupControlViewModel _accountLookupControl;
        /// <summary>
        /// Rank and project lookups are created again on every InitialiseAsync run. Their
        /// callbacks, SelectedRank and SelectedProject, write into RnkId, RankDescription,
        /// DepartmentId, ProjectId and ProjectName.
        /// </summary>
        private RankLookupControlViewModel _rankLookupControl;
        private MarineProjectLookupControlViewModel _projectLookupControl;
        /// <summary>
        /// The child collections from here to the part list are assigned by callers. Cleanup calls
        /// Cleanup on each one before dropping it.
        /// </summary>
        private SpecialisedObservableCollection<DefectAccessoryWorkViewModel> _accessoryWorkList;
        private SpecificationDetailCollectionViewModel _specificationDetails;
        private DefectAdditionalJobCollectionViewModel _additionalJobList;
        /// <summary>
        /// Spare rows checked by CanSavePartList and ValidatePartList and saved through
        /// SaveRequiredSparesDetail.
        /// </summary>
        private WorkOrderSpareCollectionViewModel _partList;
        private string _damageFormLabel;
        /// <summary>
        /// Seeded once from IsOffHire in OnInitialised. Later changes to this flag are not written
        /// back to the entity's IsOffHire.
        /// </summary>
        private bool _isOffHireRequired;
        private bool _isViewMode;
        private string _specificAttributeValue;
        private string _ownerSpecificId;
        /// <summary>
        /// Set directly by InitialiseAsync for an existing work order. SelectedRank does not update
        /// it, so after a new rank is chosen it can still hold the earlier rank.
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibilityRank;
        private string _componentName;
        private string _systemAreaName;
        /// <summary>
        /// Used only by SetCocRequired. Changing it does not recompute IsCocRequired until
        /// SetCocRequired is called again.
        /// </summary>
        private bool _isCocApplicableForDefect;
        /// <summary>
        /// Filled by GetVOIRatingForDefectAsync, which also resets it to null when a fetch returns
        /// nothing.
        /// </summary>
        private VoiRatingDetailResponse _defectCurrentVoiRating;
        /// <summary>
        /// Claim lookup, created at the end of every InitialiseAsync run, even without a vessel id.
        /// InitialiseLookup needs it to exist.
        /// </summary>
        private InsuranceClaimLookupControlViewModel _insuranceClaimLookupControl;
        private string _claimTypeId;
        /// <summary>
        /// Stays null until the first reopen fetch that returns data. Once set, ShowReopenDetails
        /// no longer fetches.
        /// </summary>
        private ReportWorkDoneReopenDetailViewModel _defectReopenDetails;
        private bool _isFromBreakInPassage;
        private bool _isFromPortCallEvent;
        /// <summary>
        /// The corrective action collections from here down are only stored, exposed and released
        /// in this class. Cleanup clears them through these fields.
        /// </summary>
        private MarineCorrectiveActionDetailCollection _marineCorrectiveActionDetails;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel> _correctiveActionLinkedRequisition;
        private SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> _correctiveActionLinkedFinding;
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _correctiveActionLinkedWorkOrder;
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> _correctiveActionLinkedDrillsAndCampaigns;
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> _correctiveActionLinkedTechnicalCircular;
        private bool _isCreateIncidentReport;
        private bool _isLinkIncidentReport;
        /// <summary>
        /// The single linked off-hire report. AddLinkedOffhireIncident sets it, and LinkHazOcc and
        /// NavigateToHazocc read it.
        /// </summary>
        private HazoccLinkResponseViewModel _linkedOffhireIncident;
        private HazoccLinkResponseViewModel _offhireIncidentForDelete;
        /// <summary>
        /// Each command field is created on first read of its property and then reused. Cleanup
        /// resets only the VOI rating and reopen command fields.
        /// </summary>
        private RelayCommand _viewVOIRatingDetailsCommand;
        private RelayCommand _ShowReopenDetailsCommand;
        private RelayCommand _navigateToHazoccCommand;
        private RelayCommand _editOffhireIncidentCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property in this class has this shape. The getter returns null, or
        /// false for a plain bool, when no entity is wrapped, and the setter does nothing at all
        /// without an entity. With an entity, a value that object.Equals finds different is written
        /// and AddConditionalIsDirty is called. PropertyChanged is raised either way. DwoId is
        /// blank for an unsaved work order, and the VOI fetch, VOI dialog, reopen fetch and link
        /// request all key on it.
        /// </summary>
        public string DwoId
        {
            get
            {
                return this.Entity != null ? this.Entity.DwoId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For strings, object.Equals compares ordinally and treats null and empty as
                    // different. Writing an empty string over null, or "ABC" over "abc", therefore
                    // counts as a change and marks the record dirty.
                    if (!object.Equals(this.Entity.DwoId, value))
                    {
                        this.Entity.DwoId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DwoId);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once to decide whether to start InitialiseAsync, and
        /// ShowDefectReopenDetailsAsync reads it for the reopen request. Changing it later neither
        /// updates _vesselId nor rebuilds the lookups.
        /// </summary>
        public string VesId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return this.Entity != null ? this.Entity.PgrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PgrId, value))
                    {
                        this.Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return this.Entity != null ? this.Entity.PtrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string NtyId
        {
            get
            {
                return this.Entity != null ? this.Entity.NtyId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NtyId, value))
                    {
                        this.Entity.NtyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NtyId);
                }
            }
        }

        public string DefectSystemArea
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectSystemArea : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectSystemArea, value))
                    {
                        this.Entity.DefectSystemArea = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectSystemArea);
                }
            }
        }

        public string VsaId
        {
            get
            {
                return this.Entity != null ? this.Entity.VsaId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VsaId, value))
                    {
                        this.Entity.VsaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VsaId);
                }
            }
        }

        public string DefectSubSystemArea
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectSubSystemArea : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectSubSystemArea, value))
                    {
                        this.Entity.DefectSubSystemArea = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectSubSystemArea);
                }
            }
        }

        public string CategoryId
        {
            get
            {
                return this.Entity != null ? this.Entity.CategoryId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }

        public string Category
        {
            get
            {
                return this.Entity != null ? this.Entity.Category : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Category);
                }
            }
        }

        /// <summary>
        /// Only a real change here calls the site type hook. Setting SiteType alone, or setting the
        /// same id again, never triggers it.
        /// </summary>
        public string SiteTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.SiteTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SiteTypeId, value))
                    {
                        this.Entity.SiteTypeId = value;
                        this.AddConditionalIsDirty();
                        // OnPlannedForTypeChange fires only on a real change of site type id, not
                        // when the same id is set again.
                        this.OnSiteTypeIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.SiteTypeId);
                }
            }
        }

        /// <summary>
        /// The display name for the site type. It is kept apart from SiteTypeId, so callers set
        /// both to keep them matching.
        /// </summary>
        public string SiteType
        {
            get
            {
                return this.Entity != null ? this.Entity.SiteType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SiteType, value))
                    {
                        this.Entity.SiteType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SiteType);
                }
            }
        }

        /// <summary>
        /// SetAssingedTo sets this from the attribute's DalId and StaffType from its AttributeName,
        /// so both come from one attribute.
        /// </summary>
        public string StaffTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.StaffTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StaffTypeId, value))
                    {
                        this.Entity.StaffTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StaffTypeId);
                }
            }
        }

        public string StaffType
        {
            get
            {
                return this.Entity != null ? this.Entity.StaffType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StaffType, value))
                    {
                        this.Entity.StaffType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StaffType);
                }
            }
        }

        /// <summary>
        /// SelectedProject writes this and ProjectName. InitialiseAsync reads both to preselect the
        /// project lookup for an existing work order.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return this.Entity != null ? this.Entity.ProjectId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectId, value))
                    {
                        this.Entity.ProjectId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProjectId);
                }
            }
        }

        public string ProjectName
        {
            get
            {
                return this.Entity != null ? this.Entity.ProjectName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectName, value))
                    {
                        this.Entity.ProjectName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProjectName);
                }
            }
        }

        /// <summary>
        /// SelectedAccount writes this together with AccountCodeDescription. GetCurrencyCode
        /// preselects the account lookup from both only when neither is blank.
        /// </summary>
        public string AccountId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public string AccountCodeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountCodeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised fills this when it is blank, and PriorityColor reads it. This setter
        /// raises a change for PriorityId only, so a view bound to PriorityColor sees a new colour
        /// only when it reads that property again.
        /// </summary>
        public string PriorityId
        {
            get
            {
                return this.Entity != null ? this.Entity.PriorityId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PriorityId, value))
                    {
                        this.Entity.PriorityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PriorityId);
                }
            }
        }

        public string Priority
        {
            get
            {
                return this.Entity != null ? this.Entity.Priority : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Priority, value))
                    {
                        this.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Priority);
                }
            }
        }

        public string ImpactId
        {
            get
            {
                return this.Entity != null ? this.Entity.ImpactId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImpactId, value))
                    {
                        this.Entity.ImpactId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImpactId);
                }
            }
        }

        public string Impact
        {
            get
            {
                return this.Entity != null ? this.Entity.Impact : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Impact, value))
                    {
                        this.Entity.Impact = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Impact);
                }
            }
        }

        public string OffHirePeriodId
        {
            get
            {
                return this.Entity != null ? this.Entity.OffHirePeriodId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHirePeriodId, value))
                    {
                        this.Entity.OffHirePeriodId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OffHirePeriodId);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised to seed IsOffHireRequired, and only when it has a value. A
        /// later change here does not update IsOffHireRequired.
        /// </summary>
        public bool? IsOffHire
        {
            get
            {
                return this.Entity != null ? this.Entity.IsOffHire : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOffHire, value))
                    {
                        this.Entity.IsOffHire = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOffHire);
                }
            }
        }

        public string Comment
        {
            get
            {
                return this.Entity != null ? this.Entity.Comment : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public int? EstimatedPeriod
        {
            get
            {
                return this.Entity != null ? this.Entity.EstimatedPeriod : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EstimatedPeriod, value))
                    {
                        this.Entity.EstimatedPeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EstimatedPeriod);
                }
            }
        }

        /// <summary>
        /// SelectedRank writes this, RankDescription and DepartmentId together. InitialiseAsync
        /// reads this and RankDescription to rebuild the selected rank for an existing work order.
        /// </summary>
        public string RnkId
        {
            get
            {
                return this.Entity != null ? this.Entity.RnkId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RnkId, value))
                    {
                        this.Entity.RnkId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.RankShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.RankDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        /// <summary>
        /// GetCurrencyCode overwrites this through the setter with the vessel company's currency
        /// each time company info arrives, so loading alone can mark the record dirty.
        /// </summary>
        public string CurId
        {
            get
            {
                return this.Entity != null ? this.Entity.CurId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string Status
        {
            get
            {
                return this.Entity != null ? this.Entity.Status : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public string DefectNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectNumber, value))
                    {
                        this.Entity.DefectNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }

        public string DefectName
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectName, value))
                    {
                        this.Entity.DefectName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectName);
                }
            }
        }

        public DateTime? ProposedStartDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ProposedStartDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProposedStartDate, value))
                    {
                        this.Entity.ProposedStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProposedStartDate);
                }
            }
        }

        public DateTime? EstimatedCompletionDate
        {
            get
            {
                return this.Entity != null ? this.Entity.EstimatedCompletionDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EstimatedCompletionDate, value))
                    {
                        this.Entity.EstimatedCompletionDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EstimatedCompletionDate);
                }
            }
        }

        public DateTime? LastCompleteDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastCompleteDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastCompleteDate, value))
                    {
                        this.Entity.LastCompleteDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LastCompleteDate);
                }
            }
        }

        public DateTime? FoundDate
        {
            get
            {
                return this.Entity != null ? this.Entity.FoundDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FoundDate, value))
                    {
                        this.Entity.FoundDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FoundDate);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by numeric value. Writing 1.00 over a stored 1.0 is therefore not
        /// a change, does not mark the record dirty, and only raises PropertyChanged.
        /// </summary>
        public decimal? EstimatedCost
        {
            get
            {
                return this.Entity != null ? this.Entity.EstimatedCost : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EstimatedCost, value))
                    {
                        this.Entity.EstimatedCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EstimatedCost);
                }
            }
        }

        public bool? IsCritical
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCritical : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// Three-state. AddValidations fails the record only while this is null, so an explicit
        /// false is accepted.
        /// </summary>
        public bool? IncludeInDamageForm
        {
            get
            {
                return this.Entity != null ? this.Entity.IncludeInDamageForm : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncludeInDamageForm, value))
                    {
                        this.Entity.IncludeInDamageForm = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncludeInDamageForm);
                }
            }
        }

        public string DamageFormNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.DamageFormNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DamageFormNumber, value))
                    {
                        this.Entity.DamageFormNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DamageFormNumber);
                }
            }
        }

        /// <summary>
        /// SetCocRequired reads this. When DwcId is blank, a true value here makes IsCocRequired
        /// false whatever IsCocApplicableForDefect says.
        /// </summary>
        public bool GuaranteeClaimRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.GuaranteeClaimRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GuaranteeClaimRequired, value))
                    {
                        this.Entity.GuaranteeClaimRequired = value;
                        this.AddConditionalIsDirty();
                        // The change hook runs only when the value really changes, after the
                        // entity is updated and marked dirty.
                        OnGuaranteeClaimRequiredChanged();
                    }

                    this.RaisePropertyChanged(() => this.GuaranteeClaimRequired);
                }
            }
        }

        public string GuaranteeClaimNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.GuaranteeClaimNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GuaranteeClaimNumber, value))
                    {
                        this.Entity.GuaranteeClaimNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GuaranteeClaimNumber);
                }
            }
        }

        public string DefectDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectDescription, value))
                    {
                        this.Entity.DefectDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectDescription);
                }
            }
        }

        public string RepairSpecification
        {
            get
            {
                return this.Entity != null ? this.Entity.RepairSpecification : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RepairSpecification, value))
                    {
                        this.Entity.RepairSpecification = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RepairSpecification);
                }
            }
        }

        public bool? ApprovalRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.ApprovalRequired : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovalRequired, value))
                    {
                        this.Entity.ApprovalRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApprovalRequired);
                }
            }
        }

        public string YardGuaranteeClaimNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.YardGuaranteeClaimNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.YardGuaranteeClaimNumber, value))
                    {
                        this.Entity.YardGuaranteeClaimNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.YardGuaranteeClaimNumber);
                }
            }
        }

        public DateTime? OriginalDueDate
        {
            get
            {
                return this.Entity != null ? this.Entity.OriginalDueDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OriginalDueDate, value))
                    {
                        this.Entity.OriginalDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// A real change runs OnIsRegulatoryAuthorityChanged. That method can reset
        /// DispensationInPlace and then calls the COC and reschedule callbacks.
        /// </summary>
        public bool IsRegulatoryAuthority
        {
            get
            {
                return this.Entity != null ? this.Entity.IsRegulatoryAuthority : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRegulatoryAuthority, value))
                    {
                        this.Entity.IsRegulatoryAuthority = value;
                        this.AddConditionalIsDirty();
                        // The hook fires before this property's PropertyChanged is raised, so
                        // listeners notified through the hook see the new entity value.
                        OnIsRegulatoryAuthorityChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsRegulatoryAuthority);
                }
            }
        }

        /// <summary>
        /// Forced to false each time IsRegulatoryAuthority really changes to false. Setting it to
        /// true while IsRegulatoryAuthority is false is not stopped by this setter.
        /// </summary>
        public bool DispensationInPlace
        {
            get
            {
                return this.Entity != null ? this.Entity.DispensationInPlace : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DispensationInPlace, value))
                    {
                        this.Entity.DispensationInPlace = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DispensationInPlace);
                }
            }
        }

        public bool IsJSARequired
        {
            get
            {
                return this.Entity != null ? this.Entity.IsJSARequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsJSARequired, value))
                    {
                        this.Entity.IsJSARequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsJSARequired);
                }
            }
        }

        public bool IsMOCRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.IsMOCRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMOCRequired, value))
                    {
                        this.Entity.IsMOCRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsMOCRequired);
                }
            }
        }

        public bool IsGasFree
        {
            get
            {
                return this.Entity != null ? this.Entity.IsGasFree : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsGasFree, value))
                    {
                        this.Entity.IsGasFree = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsGasFree);
                }
            }
        }

        public string DepartmentId
        {
            get
            {
                return this.Entity != null ? this.Entity.DepartmentId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentId, value))
                    {
                        this.Entity.DepartmentId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        public string WorkOrderId
        {
            get
            {
                return this.Entity != null ? this.Entity.WorkOrderId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WorkOrderId, value))
                    {
                        this.Entity.WorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WorkOrderId);
                }
            }
        }

        public string InspectionFindingId
        {
            get
            {
                return this.Entity != null ? this.Entity.InspectionFindingId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionFindingId, value))
                    {
                        this.Entity.InspectionFindingId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InspectionFindingId);
                }
            }
        }

        public string HazzocId
        {
            get
            {
                return this.Entity != null ? this.Entity.HazzocId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HazzocId, value))
                    {
                        this.Entity.HazzocId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HazzocId);
                }
            }
        }

        public string OffHirePeriod
        {
            get
            {
                return this.Entity != null ? this.Entity.OffHirePeriod : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHirePeriod, value))
                    {
                        this.Entity.OffHirePeriod = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OffHirePeriod);
                }
            }
        }

        /// <summary>
        /// object.Equals is used on a reference type here. A different instance with the same
        /// content counts as a change unless VesModuleAssociationDetail defines its own equality.
        /// </summary>
        public VesModuleAssociationDetail DefectMapping
        {
            get
            {
                return this.Entity != null ? this.Entity.DefectMapping : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectMapping, value))
                    {
                        this.Entity.DefectMapping = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectMapping);
                }
            }
        }

        public bool IsBlocked
        {
            get
            {
                return this.Entity != null ? this.Entity.IsBlocked : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsBlocked, value))
                    {
                        this.Entity.IsBlocked = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsBlocked);
                }
            }
        }

        public string PlkIdOffHireType
        {
            get
            {
                return this.Entity != null ? this.Entity.PlkIdOffHireType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlkIdOffHireType, value))
                    {
                        this.Entity.PlkIdOffHireType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlkIdOffHireType);
                }
            }
        }

        public string OffHireType
        {
            get
            {
                return this.Entity != null ? this.Entity.OffHireType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireType, value))
                    {
                        this.Entity.OffHireType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OffHireType);
                }
            }
        }

        public int? OffHireHours
        {
            get
            {
                return this.Entity != null ? this.Entity.OffHireHours : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireHours, value))
                    {
                        this.Entity.OffHireHours = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OffHireHours);
                }
            }
        }

        public int? OffHireMins
        {
            get
            {
                return this.Entity != null ? this.Entity.OffHireMins : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OffHireMins, value))
                    {
                        this.Entity.OffHireMins = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OffHireMins);
                }
            }
        }

        /// <summary>
        /// SetCocRequired writes the entity field directly instead of using this setter. Writes
        /// through this setter mark the record dirty, while writes made by SetCocRequired do not.
        /// </summary>
        public bool IsCocRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCocRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCocRequired, value))
                    {
                        this.Entity.IsCocRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCocRequired);
                }
            }
        }

        /// <summary>
        /// SetCocRequired chooses its branch on whether this is blank.
        /// </summary>
        public string DwcId
        {
            get
            {
                return this.Entity != null ? this.Entity.DwcId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DwcId, value))
                    {
                        this.Entity.DwcId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DwcId);
                }
            }
        }

        /// <summary>
        /// SetCocRequired compares this with the Approved status key. Only an exact match ends the
        /// COC requirement while a DwcId exists.
        /// </summary>
        public string DalIdCOCStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.DalIdCOCStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DalIdCOCStatus, value))
                    {
                        this.Entity.DalIdCOCStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DalIdCOCStatus);
                }
            }
        }

        public string HotelDefectWorkOrderId
        {
            get
            {
                return this.Entity != null ? this.Entity.HotelDefectWorkOrderId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HotelDefectWorkOrderId, value))
                    {
                        this.Entity.HotelDefectWorkOrderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HotelDefectWorkOrderId);
                }
            }
        }

        /// <summary>
        /// SelectedClaim and InitialiseLookup always set ClaimId first and ClaimNumber second.
        /// InitialiseAsync preselects a claim only when both are non-blank.
        /// </summary>
        public string ClaimId
        {
            get
            {
                return this.Entity != null ? this.Entity.ClaimId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClaimId, value))
                    {
                        this.Entity.ClaimId = value;
                        // The claim number is set separately. Callers update ClaimId and
                        // ClaimNumber together to keep them in step.
                        this.AddConditionalIsDirty();
                        
                    }
                    this.RaisePropertyChanged(() => this.ClaimId);
                }
            }
        }

        public string ClaimNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.ClaimNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClaimNumber, value))
                    {
                        this.Entity.ClaimNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClaimNumber);
                }
            }
        }

        public string DalIdFlagStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.DalIdFlagStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DalIdFlagStatus, value))
                    {
                        this.Entity.DalIdFlagStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DalIdFlagStatus);
                }
            }
        }

        public int? RescheduleCount
        {
            get
            {
                return this.Entity != null ? this.Entity.RescheduleCount : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RescheduleCount, value))
                    {
                        this.Entity.RescheduleCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RescheduleCount);
                }
            }
        }

        public string InvestigationAnalysis
        {
            get
            {
                return this.Entity != null ? this.Entity.InvestigationAnalysis : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvestigationAnalysis, value))
                    {
                        this.Entity.InvestigationAnalysis = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvestigationAnalysis);
                }
            }
        }

        public string InvestigationConclusion
        {
            get
            {
                return this.Entity != null ? this.Entity.InvestigationConclusion : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvestigationConclusion, value))
                    {
                        this.Entity.InvestigationConclusion = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvestigationConclusion);
                }
            }
        }

        /// <summary>
        /// SelectedClaim calls this after ClaimId and ClaimNumber are updated, passing the raw
        /// selection, which may be null. Cleanup sets it to null.
        /// </summary>
        public System.Action<LinkedInsuranceClaimResponseViewModel> OnInsuranceClaimChanged;

        #endregion

        /// <summary>
        /// Only the constructors that take a navigation context call this, after the base has
        /// wrapped the entity. An instance from the parameterless constructor gets no default
        /// priority and no background loading.
        /// </summary>
        private void OnInitialised()
        {
            // Lookups and vessel data load only when the entity already carries a vessel id.
            // Without one, _vesselId stays unset and the rank, project, account and claim lookups
            // are not created here.
            if (!string.IsNullOrWhiteSpace(this.VesId))
            {
                _vesselId = this.VesId;
                // The task is not awaited, so the loading runs in the background. OnInitialised
                // returns before the lookups exist.
                Task task = InitialiseAsync();
            }
            // This step runs whether or not a vessel id was found, so every new work order from
            // the context-only constructors gets the default priority.
            if (string.IsNullOrWhiteSpace(this.PriorityId))
            {
                // A blank priority is defaulted to the value that PriorityColor maps to
                // DefectHighColor. This goes through the setter, so the new record becomes dirty.
                this.PriorityId = "GLAS00000005";
            }
            // This runs last. The IsOffHireRequired setter raises PropertyChanged even when the
            // flag already holds the same value.
            if (this.IsOffHire != null)
            {
                // IsOffHireRequired is seeded from the stored flag only when it has a value. A
                // null IsOffHire leaves the field at its default.
                this.IsOffHireRequired = this.IsOffHire.Value;
            }
        }

        /// <summary>
        /// OnSiteTypeIdChanged calls this with no arguments after SiteTypeId really changes, so
        /// subscribers read the new SiteTypeId themselves. Cleanup sets it to null.
        /// </summary>
        public System.Action OnPlannedForTypeChange;
        /// <summary>
        /// Does nothing when nobody is subscribed. Otherwise it calls the subscriber once for each
        /// real change of SiteTypeId.
        /// </summary>
        private void OnSiteTypeIdChanged()
        {
            if (this.OnPlannedForTypeChange != null)
            {
                this.OnPlannedForTypeChange();
            }
        }

        #region DefectRescheduling
        /// <summary>
        /// Both callbacks get the new IsRegulatoryAuthority value from
        /// OnIsRegulatoryAuthorityChanged, with the COC callback first and the reschedule callback
        /// second. Cleanup clears both.
        /// </summary>
        public System.Action<bool> OnCocApprovalRequiredChanged;
        public System.Action<bool> IsApplyRescheduleRules;
        /// <summary>
        /// Runs only from the IsRegulatoryAuthority setter on a real change. OnInitialised does not
        /// run it, so an entity loaded with a dispensation but no regulatory authority keeps both
        /// values as loaded.
        /// </summary>
        private void OnIsRegulatoryAuthorityChanged()
        {
            // Clearing the regulatory authority flag also clears DispensationInPlace, so a
            // dispensation is never left set without a regulatory authority.
            if (!this.IsRegulatoryAuthority)
            {
                // This goes through the DispensationInPlace setter, so turning a true value to
                // false marks the record dirty. If it is already false, only PropertyChanged is
                // raised.
                this.DispensationInPlace = false;
            }

            // Subscribers get the new value after the dispensation reset, so they see a consistent
            // pair.
            if (this.OnCocApprovalRequiredChanged != null)
            {
                this.OnCocApprovalRequiredChanged(this.IsRegulatoryAuthority);
            }

            if (this.IsApplyRescheduleRules != null)
            {
                this.IsApplyRescheduleRules(this.IsRegulatoryAuthority);
            }
        }
        #endregion

        #region Reopen Defect
        /// <summary>
        /// The reopen fields from here down pass straight through to the entity. Only
        /// ReopenedComments and IsFromReopenDefect take part in validation, through AddValidations.
        /// </summary>
        public string ReopenedByUserId
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedByUserId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedByUserId, value))
                    {
                        this.Entity.ReopenedByUserId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedByUserId);
                }
            }
        }

        public string ReopenedByName
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedByName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedByName, value))
                    {
                        this.Entity.ReopenedByName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedByName);
                }
            }
        }

        public string ReopenedByRoleId
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedByRoleId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedByRoleId, value))
                    {
                        this.Entity.ReopenedByRoleId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedByRoleId);
                }
            }
        }

        public string ReopenedByRole
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedByRole : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedByRole, value))
                    {
                        this.Entity.ReopenedByRole = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedByRole);
                }
            }
        }

        public DateTime? ReopenedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedDate, value))
                    {
                        this.Entity.ReopenedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedDate);
                }
            }
        }

        public string ReopenedComments
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedComments : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenedComments, value))
                    {
                        this.Entity.ReopenedComments = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenedComments);
                }
            }
        }

        /// <summary>
        /// While this is true, the rule added by AddValidations requires ReopenedComments to be
        /// non-blank. When it is false, blank comments pass.
        /// </summary>
        public bool IsFromReopenDefect
        {
            get
            {
                return this.Entity != null ? this.Entity.IsFromReopenDefect : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsFromReopenDefect, value))
                    {
                        this.Entity.IsFromReopenDefect = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsFromReopenDefect);
                }
            }
        }
        #endregion

        #region Commands & Properties
        /// <summary>
        /// Worked out on every read, with no backing field. For example, a PriorityId equal to
        /// "GLAS00000004" gives DefectNormalColor, and any other non-null id that is not the
        /// high-priority id gives DefectLowColor.
        /// </summary>
        public KPI PriorityColor
        {
            get
            {
                // This throws when PriorityId is null. OnInitialised fills a blank priority, so
                // callers rely on that running first. Any value other than the two listed maps to
                // DefectLowColor.
                if (this.PriorityId.Equals("GLAS00000005"))
                    return KPI.DefectHighColor;
                else if (this.PriorityId.Equals("GLAS00000004"))
                    return KPI.DefectNormalColor;

                return KPI.DefectLowColor;
            }

        }
        /// <summary>
        /// Created on first read and then reused. It has no can-execute check, so it stays enabled
        /// even for an unsaved work order whose DwoId is blank.
        /// </summary>
        public RelayCommand ViewVOIRatingDetailsCommand
        {
            get
            {

                return _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails));
            }
        }
        /// <summary>
        /// Runs ShowReopenDetails, which only loads when no reopen details are held yet.
        /// </summary>
        public RelayCommand ShowReopenDetailsCommand
        {
            get
            {
                return _ShowReopenDetailsCommand ?? (_ShowReopenDetailsCommand = new RelayCommand(ShowReopenDetails));
            }
        }
        /// <summary>
        /// Runs NavigateToHazocc, which does nothing when no off-hire report is linked.
        /// </summary>
        public RelayCommand NavigateToHazoccCommand
        {
            get
            {
                return _navigateToHazoccCommand ?? (_navigateToHazoccCommand = new RelayCommand(NavigateToHazocc));
            }
        }
        public RelayCommand EditOffhireIncidentCommand
        {
            get
            {
                // The edit command reopens the link dialog with the current incident preselected.
                return _editOffhireIncidentCommand ?? (_editOffhireIncidentCommand = new RelayCommand(LinkHazOcc));
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Saving always asks the service to send notifications.
        /// </summary>
        protected override Task<UpdateResponse<DefectWorkOrder>> ExecuteSave(DefectWorkOrder entity, CancellationToken token)
        {
            // Saves the entity handed in by the base save flow, with the base's cancellation
            // token. The service task is returned as it is and is not awaited here.
            return base.VMService.DataService.VesselServiceCoreAPI.AddEditDefectWorkOrder(entity, sendNotification: true, token);
        }
        #region Link HazOcc
        #region Link Offhire Incident
        /// <summary>
        /// AddLinkedOffhireIncident calls this after replacing LinkedOffhireIncident. That covers
        /// both a pick made in the link dialog and a report linked after it is created.
        /// </summary>
        public System.Action<IEnumerable<HazoccLinkResponseViewModel>> OnOffhireLinkedRefreshLinks;
        /// <summary>
        /// Opens the link dialog to choose one off-hire report. Nothing in this view model changes
        /// until the dialog calls AddLinkedOffhireIncident.
        /// </summary>
        private void LinkHazOcc()
        {
            // LinkHazoccIds holds the current link's id so the dialog can start from it, and it is
            // null rather than an empty list when nothing is linked. SourceId is DwoId, which is
            // blank for an unsaved work order, and VesselId is _vesselId.
            LinkHazoccParameter param = new LinkHazoccParameter()
            {
                ParentId = this.ID,
                LinkHazoccIds = this.LinkedOffhireIncident == null ? null : new List<string>()
                {
                    this.LinkedOffhireIncident.Identifier
                },
                Request = new LinkHazzocRequest()
                {
                    AssociationType = VesselModuleAssociationType.SourceBased,
                    RelatedEntity = VesselModuleAssociationTable.Hazzocs,
                    SourceEntity = VesselModuleAssociationTable.DefectWorkOrder,
                    SourceId = this.DwoId,
                    VesselId = _vesselId
                },
                IsFinalSave = false,
                IsSingleSelect = true,
                SelectedHazoccsToLink = AddLinkedOffhireIncident,
                IsOffhireType = true
            };
            // The dialog opens in this view model's navigation context.
            base.VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(this.NavigationContext, param);
        }
        /// <summary>
        /// The link dialog callback and GetCreatedOffhireIncidentAsync share this method. A new
        /// pick replaces the previous link outright instead of adding a second one.
        /// </summary>
        private void AddLinkedOffhireIncident(IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident)
        {
            // A null or empty selection leaves the current linked incident as it was. Cancelling
            // the dialog never unlinks anything.
            if (selectedOffhireIncident != null && selectedOffhireIncident.Any())
            {
                // Only the first selection is used, because the dialog opens in single-select
                // mode. It is flagged as an off-hire incident before it is stored.
                selectedOffhireIncident.FirstOrDefault().IsOffhireIncident = true;
                this.LinkedOffhireIncident = selectedOffhireIncident.FirstOrDefault();
                if (this.OnOffhireLinkedRefreshLinks != null)
                {
                    // The full selection is passed on unchanged, so the refresh sees the same
                    // single item that was stored.
                    this.OnOffhireLinkedRefreshLinks(selectedOffhireIncident);
                }
            }
        }
        /// <summary>
        /// Opens the vessel's hazard occurrence list, filtered so that it shows the linked off-hire
        /// report.
        /// </summary>
        private void NavigateToHazocc()
        {
            if (this.LinkedOffhireIncident != null)
            {
                // A new parameter object is built on every call, so no filter carries over from an
                // earlier navigation.
                HazOcsParameter navigationParameter = new HazOcsParameter();
                // The vessel menu entry is set to the linked report's vessel rather than this work
                // order's vessel, so the list opens in the incident's vessel context.
                navigationParameter.IncidentFilter.UserMenuItem = new UserMenuItem()
                {
                    Identifier = this.LinkedOffhireIncident.VesselId,
                    UserMenuItemType = UserMenuItemType.AccessibleVessel
                };
                navigationParameter.IncidentFilter.VesselIds = new List<string>() { this.LinkedOffhireIncident.VesselId };
                // The filter is narrowed to the single linked report, so the list opens on that
                // one incident.
                navigationParameter.IncidentFilter.IncidentIds = new List<string>() { this.LinkedOffhireIncident.Identifier };
                // The filter window starts at the incident date when the linked report has one,
                // else at its start date, else at the DateTime default. For example, an incident
                // dated 10 March searches from 10 March.
                navigationParameter.IncidentFilter.StartDateTime = ((this.LinkedOffhireIncident.IncidentDate != null) ? ((DateTime)this.LinkedOffhireIncident.IncidentDate) : ((this.LinkedOffhireIncident.StartDate != default(DateTime)) ? (this.LinkedOffhireIncident.StartDate) : (default(DateTime))));
                // The end of the window is one month after the incident date when there is one,
                // else the end date, else the DateTime default. For example, an incident dated 10
                // March searches up to 10 April.
                navigationParameter.IncidentFilter.EndDateTime = ((this.LinkedOffhireIncident.IncidentDate != null) ? (((DateTime)this.LinkedOffhireIncident.IncidentDate).AddMonths(1)) : ((this.LinkedOffhireIncident.EndDate != default(DateTime)) ? (this.LinkedOffhireIncident.EndDate) : (default(DateTime))));
                // The ship reference number is also passed as search text, which narrows the list
                // to the linked report.
                navigationParameter.HazOccSearchText = this.LinkedOffhireIncident.ShipReferenceNumber;
                base.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navigationParameter);
            }
        }
        /// <summary>
        /// Opens the add-report dialog preset to the off-hire incident type for this vessel, with
        /// this work order as parent.
        /// </summary>
        private async Task CreateOffhireIncident()
        {
            // The incident types are fetched on every call. When none come back, no dialog opens
            // and the method ends silently.
            await GetIncidentTypes();
            if (this._incidentTypes != null && this._incidentTypes.Any())
            {
                // The type list must contain the VesselHazard type. Without it, FirstOrDefault
                // returns null and reading EnableLinkChildReport throws inside this task.
                // OnSaveRefreshOffhireLink hands LinkCreatedOffhireIncident to the dialog, so a
                // report id passed back is fetched and linked.
                HazOcsParameter navigationParameter = new HazOcsParameter()
                {
                    VesselId = _vesselId,
                    ParentId = this.ID,
                    CanLinkChildHazoccReports = _incidentTypes.Where(x => x.Identifier == HazOccReportType.VesselHazard.GetKeyValue()).FirstOrDefault().EnableLinkChildReport,
                    IncidentTypeId = HazOccReportCodes.OFFHIRE.GetKeyValue(),
                    OnSaveRefreshOffhireLink = LinkCreatedOffhireIncident,
                    IsFromVoyage = true
                };
                base.VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(this.NavigationContext, navigationParameter);
            }
        }
        /// <summary>
        /// Looks up one hazard occurrence report by its id, turns it into a link response and links
        /// it as the off-hire incident. LinkCreatedOffhireIncident calls it.
        /// </summary>
        private async Task GetCreatedOffhireIncidentAsync(string imrId)
        {

            // The date range is taken from DateTime.Now at call time and runs from twelve months
            // back to one month ahead. Only the single given id is asked for.
            HazOccPreviewRequest requestParameter = new HazOccPreviewRequest
            {
                IncidentIds = new List<string> { imrId },
                VesselId = this._vesselId,
                StartDate = DateTime.Now.AddYears(-1),
                EndDate = DateTime.Now.AddMonths(1)
            };
            PagedRequest request = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 0,
                TotalRecords = null
            };
            // The current token is used without being released, so this call does not cancel work
            // started by another method. A cancellation only leaves response null.
            CancellationToken token = this.GetCurrentCancellationToken();
            PagedResponse<List<HazOccPreviewResponse>> response = null;
            try
            {
                // No request is sent without a vessel id, so the created report is then never
                // linked.
                if (requestParameter != null && !string.IsNullOrWhiteSpace(requestParameter.VesselId))
                {
                    response = await base.VMService.DataService.VesselHazoccService.GetHazOccPreviewPaged(requestParameter, request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {

            }
            // A null or empty result leaves the current link as it was.
            if (response != null && response.Result != null && response.Result.Any())
            {
                // Only the first result is used, since the request names a single incident id. Its
                // fields are copied into a link response.
                HazoccLinkResponse res = new HazoccLinkResponse
                {
                    Identifier = response.Result.FirstOrDefault().Identifier,
                    Type = response.Result.FirstOrDefault().Type,
                    TypeId = response.Result.FirstOrDefault().TypeId,
                    ShipReferenceNumber = response.Result.FirstOrDefault().ShipReferenceNumber,
                    VesselId = response.Result.FirstOrDefault().VesselId,
                    VesselName = response.Result.FirstOrDefault().VesselName,
                    CategoryId = response.Result.FirstOrDefault().CategoryId,
                    Category = response.Result.FirstOrDefault().Category,
                    Class = response.Result.FirstOrDefault().Class,
                    ClassId = response.Result.FirstOrDefault().ClassId,
                    Status = response.Result.FirstOrDefault().Status,
                    StatusId = response.Result.FirstOrDefault().StatusId,
                    IncidentDate = response.Result.FirstOrDefault().IncidentDate,
                    ActualSeverity = response.Result.FirstOrDefault().ActualSeverity,
                    ActualSeverityId = response.Result.FirstOrDefault().ActualSeverityId,
                    ParentCategory = response.Result.FirstOrDefault().ParentCategory,
                    ParentReportId = response.Result.FirstOrDefault().ParentReportId,
                    ParentShipReferenceNumber = response.Result.FirstOrDefault().ParentShipReferenceNumber
                };

                List<HazoccLinkResponseViewModel> selectedItem = new List<HazoccLinkResponseViewModel>();
                selectedItem.Add(new HazoccLinkResponseViewModel(res, this.NavigationContext));
                IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident = selectedItem;
                // Goes through the same path as a dialog selection, so the created report is
                // flagged as off-hire and the refresh callback fires.
                AddLinkedOffhireIncident(selectedOffhireIncident);
            }
        }

        /// <summary>
        /// Fetches all incident report types and rebuilds _incidentTypes from them.
        /// CreateOffhireIncident awaits it before opening its dialog.
        /// </summary>
        private async Task GetIncidentTypes()
        {
            // The busy count goes up before any await, so the busy state covers the whole request.
            base.AddIsBusy();
            // Any request still running from an earlier call is released before a new token is
            // made, so only the latest request's results are used.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            List<HazOccReport> incidentTypes = null;
            try
            {
                incidentTypes = await base.VMService.DataService.VesselHazoccService.GetHazoccReportTypes(token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is always released, even on cancel or error, to keep AddIsBusy
                // and RemoveIsBusy paired.
                base.RemoveIsBusy();
            }
            // An empty or cancelled result keeps the earlier _incidentTypes list rather than
            // clearing it.
            if (incidentTypes != null && incidentTypes.Any())
            {
                // The list is rebuilt from scratch on each successful fetch, so types never pile
                // up twice.
                this._incidentTypes = new List<HazOccReportViewModel>();
                foreach (var type in incidentTypes)
                {
                    if (this._incidentTypes != null)
                    {
                        this._incidentTypes.Add(new HazOccReportViewModel(type, this.NavigationContext));
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Public, so callers can run it again once VesselId is known. The constructor that takes a
        /// vessel id builds a blank entity and so never starts this itself. Steps run in order:
        /// rank and project lookups, the selection preload, currency and VOI rating in parallel,
        /// and then the claim lookup.
        /// </summary>
        public async Task InitialiseAsync()
        {
            // The lookups are recreated on each call, and the callbacks write the chosen rank or
            // project back into the entity.
            this.RankLookupControl = new RankLookupControlViewModel(NavigationContext, SelectedRank);
            this.ProjectLookupControl = new MarineProjectLookupControlViewModel(NavigationContext, SelectedProject, _vesselId);
            // Only an existing work order (with a DwoId) preloads the chosen rank and project from
            // the entity. A new one starts with empty lookups.
            if (!string.IsNullOrWhiteSpace(this.DwoId))
            {
                // The field is set directly to avoid the setter's side effects, and the change is
                // then raised by hand.
                this._selectedResponsibilityRank = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = this.RnkId, RankDescription = this.RankDescription }, this.NavigationContext);
                this.RaisePropertyChanged(() => this.SelectedResponsibilityRank);
                // The rank preload is set on this view model, while the project preload is set on
                // the lookup's SelectedItem.
                this.ProjectLookupControl.SelectedItem = new ProjectLookupSearchResponseViewModel(new ProjectLookupSearchResponse { ProjectId = this.ProjectId, Description = this.ProjectName }, NavigationContext);
            }
            // Uses the current token instead of creating one, so the two parallel fetches share
            // it.
            var token = GetCurrentCancellationToken();
            // With no vessel id, neither fetch runs. AccountLookupControl stays as it was and
            // DefectCurrentVoiRating is not reset.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The currency lookup and the VOI rating lookup run in parallel with the same
                // token. Both must finish before the claim lookup is built.
                await Task.WhenAll(GetCurrencyCode(token, _vesselId), GetVOIRatingForDefectAsync(token));
            }
            // The claim lookup is always created, even when the vessel id is empty.
            this.InsuranceClaimLookupControl = new InsuranceClaimLookupControlViewModel(this.NavigationContext,this._vesselId,SelectedClaim);
            // A claim is preselected only when both the id and the number exist. A half-filled
            // pair shows an empty lookup.
            if(!string.IsNullOrWhiteSpace(this.ClaimId) && !string.IsNullOrWhiteSpace(this.ClaimNumber))
            {
                this.InsuranceClaimLookupControl.SelectedItem = new LinkedInsuranceClaimResponseViewModel(new LinkedInsuranceClaimResponse
                {
                    ClaimId = this.ClaimId,
                    ClaimNumber = this.ClaimNumber,
                }, this.NavigationContext);
            }
        }

        /* Rank */
        #region Rank
        private void SelectedRank(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            // A null selection or a null entity is ignored, so clearing the rank lookup keeps the
            // stored rank.
            if (selectedRank != null && selectedRank.Entity != null)
            {
                // All three writes go through their setters, so a new rank marks the record dirty.
                // SelectedResponsibilityRank is left as it was.
                this.RnkId = selectedRank.Entity.RankId;
                this.RankDescription = selectedRank.Entity.RankDescription;
                // The department follows the chosen rank, so the two always change together.
                this.DepartmentId = selectedRank.Entity.DepartmentId;
            }
        }
        #endregion

        /* Project */
        #region Project
        private void SelectedProject(ProjectLookupSearchResponseViewModel selectedProject)
        {
            // A null selection is ignored, so clearing the project lookup keeps the stored
            // project.
            if (selectedProject != null && selectedProject.Entity != null)
            {
                // The lookup's Description is stored as ProjectName. Both writes go through
                // setters and mark the record dirty when they differ.
                this.ProjectId = selectedProject.Entity.ProjectId;
                this.ProjectName = selectedProject.Entity.Description;
            }
        }
        #endregion

        /* Claim */
        #region Claim
        private void SelectedClaim(LinkedInsuranceClaimResponseViewModel selectedClaim)
        {
            // There are three cases. A claim with an entity copies its id and number. A null
            // selection clears both, but only when a claim id is stored. A wrapper with a null
            // entity changes nothing. For example, clearing the lookup on a work order that has a
            // ClaimId sets both ClaimId and ClaimNumber to null and marks the record dirty.
            if (selectedClaim != null && selectedClaim.Entity !=null)
            {
                this.ClaimId = selectedClaim.Entity.ClaimId;
                this.ClaimNumber = selectedClaim.Entity.ClaimNumber;
            }
            else if(selectedClaim == null && !string.IsNullOrWhiteSpace(this.ClaimId))
            {
                this.ClaimId = null;
                this.ClaimNumber = null;
            }
            // Listeners are told about every selection, including null, after the id and number
            // are updated.
            if (this.OnInsuranceClaimChanged != null)
            {
                this.OnInsuranceClaimChanged(selectedClaim);
            }
        }

        /// <summary>
        /// This seeds the claim from outside. The lookup must already exist (InitialiseAsync has
        /// run), or setting SelectedItem throws. A null claim or null entity changes nothing.
        /// </summary>
        public void InitialiseLookup(LinkedInsuranceClaimResponseViewModel selectedClaim)
        {
            // The entity fields are written before the lookup's SelectedItem is set, so they hold
            // the claim by the time the lookup changes.
            if (selectedClaim != null && selectedClaim.Entity != null)
            {
                this.ClaimId = selectedClaim.Entity.ClaimId;
                this.ClaimNumber = selectedClaim.Entity.ClaimNumber;
                this.InsuranceClaimLookupControl.SelectedItem = selectedClaim;
            }
        }
        #endregion

        /* Account */
        #region Account
        private void SelectedAccount(BaseScrollItem<AccountLookupWrapper> selectedAccount)
        {
            // A null selection is ignored, so clearing the account lookup keeps the stored
            // account.
            if (selectedAccount != null && selectedAccount.Entity != null)
            {
                // The lookup's Identifier is stored as AccountId and its Description as
                // AccountCodeDescription.
                this.AccountId = selectedAccount.Entity.Identifier;
                this.AccountCodeDescription = selectedAccount.Entity.Description;
            }
        }
        #endregion

        #region Currency Code
        /// <summary>
        /// Fetches the vessel's account company info, which gives both the company id the account
        /// lookup needs and the currency. It runs in parallel with the VOI rating fetch, and both
        /// are awaited together.
        /// </summary>
        private async Task GetCurrencyCode(CancellationToken token, string vesselId)
        {
            AccountCompanyInfo currencyCode = null;
            // This method does not release the current token. It runs under the token that
            // InitialiseAsync passes in.
            base.AddIsBusy();
            try
            {
                currencyCode = await base.VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(vesselId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }

            // The account lookup is created only after company info arrives, because it needs the
            // company id. If the call fails or is cancelled, there is no account lookup.
            if (currencyCode != null)
            {
                // Each successful call replaces the account lookup with a new one built for this
                // vessel and company.
                this.AccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext, SelectedAccount, vesselId, currencyCode.COY_ID);
                this.CurrencyCode = currencyCode.CUR_ID;
                // CurId is written through its setter, so loading company info can mark the work
                // order dirty when the currency differs.
                this.CurId = currencyCode.CUR_ID;

                // An existing account is preselected only when both the id and the description
                // exist.
                if (!string.IsNullOrWhiteSpace(AccountCodeDescription) && !string.IsNullOrWhiteSpace(AccountId))
                {
                    this.AccountLookupControl.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Description = this.AccountCodeDescription, Identifier = this.AccountId }), base.NavigationContext);
                }
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns false for a null list. For example, a list of three untouched rows gives false,
        /// and adding one new row gives true.
        /// </summary>
        private bool CanSavePartList()
        {
            // Validation and saving apply only when at least one spare row is new or edited.
            // Untouched lists always pass.
            return this.PartList != null && this.PartList.Any(x => x.IsDirty || x.IsNewRecord);
        }

        /// <summary>
        /// Validates the spare rows and, if they pass, starts saving them. With no new or edited
        /// row it does nothing and shows no warning.
        /// </summary>
        private void SaveNonCBMSummary()
        {
            if (this.CanSavePartList())
            {
                bool valid = true;
                string message = string.Empty;

                // Each failing rule replaces the message, so the warning shows only the last
                // failing rule's text.
                if (this.PartList != null)
                {
                    // Rule checked: every spare row needs a quantity required greater than zero.
                    if (this.PartList.Any(x => x.QuantityRequired == null))
                    {
                        valid = false;
                        message = "Quantity required cannot be blank.";
                    }

                    if (this.PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired <= 0))
                    {
                        valid = false;
                        message = "Quantity Required should be greater than zero.";
                    }

                    // Rule checked: a row marked for reorder needs a positive order quantity and,
                    // when that holds, non-blank remarks.
                    if (this.PartList.Any(x => x.IsMarkedForReorder && (x.ReorderQuantity == null || x.ReorderQuantity <= 0)))
                    {
                        if (!string.IsNullOrWhiteSpace(message))
                        {
                            message += "\n";
                        }

                        valid = false;
                        message = "Order quantity cannot be blank and should be greater than zero.";
                    }
                    else if (this.PartList.Any(x => x.IsMarkedForReorder && string.IsNullOrWhiteSpace(x.Remarks)))
                    {
                        valid = false;
                        message = "Remarks cannot be blank";
                    }
                }

                if (valid)
                {
                    // The save is started without awaiting it, so this method returns before the
                    // spares are saved.
                    Task saveTask = SaveSpareParts();
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Warning, message);
                }
            }
        }

        /// <summary>
        /// Saving is handed to the spare collection's SaveRequiredSparesDetail. PartList must be
        /// non-null here, which SaveNonCBMSummary has already checked.
        /// </summary>
        private async Task SaveSpareParts()
        {
            bool result = await this.PartList.SaveRequiredSparesDetail();
            if (result)
            {
            }
        }
        /// <summary>
        /// check validation
        /// </summary>
        public bool ValidatePartList()
        {
            // Returns true when there is nothing to check. When invalid, it shows a warning and
            // returns false, so callers can stop the save.
            bool valid = true;
            // Each failing rule replaces the message, so only the last one is shown. For example,
            // one row with a blank quantity and another row marked for reorder with order quantity
            // 0 give only the order quantity warning.
            string message = string.Empty;

            if (this.CanSavePartList())
            {
                // Rule checked: every spare row needs a quantity required greater than zero.
                if (this.PartList.Any(x => x.QuantityRequired == null))
                {
                    valid = false;
                    message = "Quantity required cannot be blank.";
                }

                if (this.PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired <= 0))
                {
                    valid = false;
                    message = "Quantity Required should be greater than zero.";
                }

                // Rule checked: a row marked for reorder needs a positive order quantity and, when
                // that holds, non-blank remarks.
                if (this.PartList.Any(x => x.IsMarkedForReorder && (x.ReorderQuantity == null || x.ReorderQuantity <= 0)))
                {
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        message += "\n";
                    }

                    valid = false;
                    message = "Order quantity cannot be blank and should be greater than zero.";
                }
                else if (this.PartList.Any(x => x.IsMarkedForReorder && string.IsNullOrWhiteSpace(x.Remarks)))
                {
                    valid = false;
                    message = "Remarks cannot be blank";
                }
            }
            if (!valid)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Warning, message);
            }

            return valid;
        }

        /// <summary>
        /// Needs a wrapped entity, because it writes Entity directly. Worked cases: DwcId blank,
        /// applicable true and guarantee false give true. DwcId blank with guarantee true gives
        /// false. DwcId set with any status other than the Approved key gives true, and once the
        /// status equals that key it gives false.
        /// </summary>
        public void SetCocRequired()
        {
            if (string.IsNullOrWhiteSpace(this.DwcId))
            {
                // When the defect has no DwcId, a COC is needed only if the defect is
                // COC-applicable and no guarantee claim is required. A guarantee claim always
                // clears the flag.
                this.Entity.IsCocRequired = !this.GuaranteeClaimRequired && this.IsCocApplicableForDefect;
            }
            else
            {
                // When a DwcId exists, a COC stays required until its status equals the Approved
                // key. The guarantee claim flag has no effect in this branch.
                this.Entity.IsCocRequired = !string.IsNullOrWhiteSpace(this.DwcId) && this.DalIdCOCStatus != DefectCocStatus.Approved.GetKeyValue();
            }
            // The entity field is written directly and skips the IsCocRequired setter, so this
            // change does not mark the model dirty. The notification has to be raised by hand.
            this.RaisePropertyChanged(() => this.IsCocRequired);
        }
        #endregion

        #region VOI Rating For Defect Handling
        /// <summary>
        /// Gets the stored VOI rating for this defect. InitialiseAsync awaits it together with
        /// GetCurrencyCode under the same token.
        /// </summary>
        private async Task GetVOIRatingForDefectAsync(CancellationToken token)
        {
            VoiRatingDetailResponse response = null;
            try
            {
                // Both the vessel and the work order id are needed. A new, unsaved defect gets a
                // null rating.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(this.DwoId))
                {
                    VoiRatingDetailRequest request = new VoiRatingDetailRequest
                    {
                        SourceId = this.DwoId,
                        VesselId = this._vesselId,
                        VlkModuleId = VOISource.DefectManager.GetKeyValue()
                    };
                    response = await base.VMService.DataService.SSMarineAPI.GetVoiRatingBySourceId(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A failed or cancelled fetch clears any earlier rating instead of keeping an old one.
            if (response != null)
            {
                this.DefectCurrentVoiRating = response;
            }
            else
            {
                this.DefectCurrentVoiRating = null;
            }
        }
        /// <summary>
        /// The command handler is async void so that RelayCommand can call it, and all the work is
        /// in the awaited task.
        /// </summary>
        private async void ViewVOIRatingDetails()
        {
            await ViewVOIRatingDetailsAsync();
        }

        /// <summary>
        /// Loads the saved work order again and opens the VOI rating dialog with a view model built
        /// from it. If the fetch returns nothing or is cancelled, no dialog opens.
        /// </summary>
        private async Task ViewVOIRatingDetailsAsync()
        {
            DefectWorkOrder defectDetails = null;
            // The earlier token is released first, so a repeated click cancels the request still
            // running.
            base.ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            base.AddIsBusy();
            try
            {
                // The detail is fetched again fresh, so the rating dialog shows the saved state
                // rather than unsaved edits in this view model.
                defectDetails = await base.VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(this.DwoId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }
            if (defectDetails != null)
            {
                // The template view model is built with isStartMarkingDirty false. Its constructor
                // still runs OnInitialised, so it defaults a blank priority and starts its own
                // background loading when the fetched detail has a vessel id.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter
                {
                    VesselId = this._vesselId,
                    SourcePrimaryKeyId = this.DwoId,
                    ModuleId = VOISource.DefectManager.GetKeyValue(),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, this.NavigationContext, false)
                };
                base.VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(this.NavigationContext, param);
            }
        }
        #endregion

        #region Show Reopen details

        /// <summary>
        /// The reopen history is loaded once; the callout shows it from then on.
        /// </summary>
        private void ShowReopenDetails()
        {
            if (this.DefectReopenDetails == null)
            {
                // The discard starts the load without waiting for it. A second click before the
                // load ends starts another load, and that load releases the first one's token.
                _ = ShowDefectReopenDetailsAsync();
            }
        }

        /// <summary>
        /// An off-hire incident created from the defect is linked to it once it is saved.
        /// </summary>
        private async void LinkCreatedOffhireIncident(string incidentId)
        {
            // CreateOffhireIncident hands this method to the add-report dialog as
            // OnSaveRefreshOffhireLink. The id it receives is looked up and linked.
            await GetCreatedOffhireIncidentAsync(incidentId);
        }

        /// <summary>
        /// Fetches the last reopen record for this vessel and work order and wraps it for the
        /// callout. It releases any earlier token before creating its own.
        /// </summary>
        private async Task ShowDefectReopenDetailsAsync()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            ReportWorkDoneReopenDetail response = null;
            try
            {
                // The request is sent only when both ids exist. Otherwise the earlier reopen
                // details stay as they were.
                if (!string.IsNullOrWhiteSpace(this.VesId) && !string.IsNullOrWhiteSpace(this.DwoId))
                {

                    response = await base.VMService.DataService.SSDefectManagerAPI.GetReportWorkDoneLastReopenDetail(this.VesId, this.DwoId, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null)
            {
                // Only a fetch that returns data sets the details, which stops ShowReopenDetails
                // from fetching again.
                this.DefectReopenDetails = new ReportWorkDoneReopenDetailViewModel(response, this.NavigationContext, false);
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Adds two rules through AddPropertyValidation. Each rule returns an empty string to pass
        /// or a message to fail.
        /// </summary>
        public void AddValidations()
        {
            // IncludeInDamageForm is three-state. Only null fails, and both true and false pass.
            this.AddPropertyValidation(() => IncludeInDamageForm, () => this.IncludeInDamageForm == null ? "External Contractor required." : string.Empty);

            // A reopen comment is required only while the defect is being reopened.
            this.AddPropertyValidation(() => ReopenedComments, () => this.IsFromReopenDefect && string.IsNullOrWhiteSpace(this.ReopenedComments) ? "Reopen comment cannot be blank." : string.Empty);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleanup method
        /// </summary>
        public override void Cleanup()
        {
            // Each child view model is cleaned up before its reference is dropped, so its own
            // handlers are released.
            if (this.AdditionalJobList != null)
            {
                this.AdditionalJobList.Cleanup();
                this.AdditionalJobList = null;
            }

            if (this.AccessoryWorkList != null)
            {
                this.AccessoryWorkList.Cleanup();
                this.AccessoryWorkList = null;
            }

            if (this.SpecificationDetails != null)
            {
                this.SpecificationDetails.Cleanup();
                this.SpecificationDetails = null;
            }

            // The attribute selections are only dropped. They have no Cleanup of their own.
            if (this.SelectedSiteType != null)
            {
                this.SelectedSiteType = null;
            }

            if (this.SelectedStaffType != null)
            {
                this.SelectedStaffType = null;
            }

            if (this.SelectedPriority != null)
            {
                this.SelectedPriority = null;
            }

            if (this.AccountLookupControl != null)
            {
                this.AccountLookupControl.Cleanup();
                this.AccountLookupControl = null;
            }

            if (this.RankLookupControl != null)
            {
                this.RankLookupControl.Cleanup();
                this.RankLookupControl = null;
            }

            if (this.ProjectLookupControl != null)
            {
                this.ProjectLookupControl.Cleanup();
                this.ProjectLookupControl = null;
            }

            // The selected rank item is cleaned up like the lookups, because InitialiseAsync
            // creates it with the navigation context.
            if (this.SelectedResponsibilityRank != null)
            {
                this.SelectedResponsibilityRank.Cleanup();
                this.SelectedResponsibilityRank = null;
            }

            if (this.PartList != null)
            {
                this.PartList.Cleanup();
                this.PartList = null;
            }

            // Cleared through the field, so no change notification is raised for
            // DefectCurrentVoiRating during teardown.
            if (this._defectCurrentVoiRating != null)
            {
                this._defectCurrentVoiRating = null;
            }
            if (this.InsuranceClaimLookupControl != null)
            {
                this.InsuranceClaimLookupControl.Cleanup();
                this.InsuranceClaimLookupControl = null;
            }
            // The callback delegates are set to null so outside subscribers are no longer kept
            // alive by this instance.
            if(this.OnInsuranceClaimChanged != null)
            {
                this.OnInsuranceClaimChanged = null;
            }
            if (this.DefectReopenDetails != null)
            {
                this.DefectReopenDetails.Cleanup();
                this.DefectReopenDetails = null;
            }
            if(this.OnCocApprovalRequiredChanged != null)
            {
                this.OnCocApprovalRequiredChanged = null;
            }
            if(this.IsApplyRescheduleRules != null)
            {
                this.IsApplyRescheduleRules = null;
            }
            if(this.OnPlannedForTypeChange != null)
            {
                this.OnPlannedForTypeChange = null;
            }
            // The corrective action collections are cleared through their fields, so their
            // property setters do not fire during teardown.
            if(this._marineCorrectiveActionDetails != null)
            {
                this._marineCorrectiveActionDetails.Cleanup();
                this._marineCorrectiveActionDetails = null;
            }
            if(this._correctiveActionLinkedFinding != null)
            {
                this._correctiveActionLinkedFinding.Cleanup();
                this._correctiveActionLinkedFinding = null;
            }
            if(this._correctiveActionLinkedRequisition != null)
            {
                this._correctiveActionLinkedRequisition.Cleanup();
                this._correctiveActionLinkedRequisition = null;
            }
            if(this._correctiveActionLinkedWorkOrder != null)
            {
                this._correctiveActionLinkedWorkOrder.Cleanup();
                this._correctiveActionLinkedWorkOrder = null;
            }
            if(this._correctiveActionLinkedDrillsAndCampaigns != null)
            {
                this._correctiveActionLinkedDrillsAndCampaigns.Cleanup();
                this._correctiveActionLinkedDrillsAndCampaigns = null;
            }
            if(this._correctiveActionLinkedTechnicalCircular != null)
            {
                this._correctiveActionLinkedTechnicalCircular.Cleanup();
                this._correctiveActionLinkedTechnicalCircular = null;
            }
            // Only these two command fields are reset. Reading their properties again would create
            // new commands.
            this._ShowReopenDetailsCommand = null;
            this._viewVOIRatingDetailsCommand = null;
            // The base cleanup runs last, after all child view models are gone.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Declared without a body here. The GuaranteeClaimRequired setter calls it after a real
        /// change.
        /// </summary>
        partial void OnGuaranteeClaimRequiredChanged();

        /// <summary>
        /// Writes only the private vessel id and never the entity's VesId. Lookups already built
        /// keep the vessel they were created with, so InitialiseAsync has to run again for a new
        /// vessel to take effect.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Always raises PropertyChanged, even when the value is unchanged, unlike the Set-based
        /// properties further down.
        /// </summary>
        public string CurrencyCode
        {
            get { return _currencyCode; }
            set
            {
                _currencyCode = value;
                RaisePropertyChanged(() => CurrencyCode);
            }
        }

        public DefectWorkOrderAttribute SelectedSiteType
        {
            get { return _selectedSiteType; }
            set
            {
                _selectedSiteType = value;
                RaisePropertyChanged(() => SelectedSiteType);
            }
        }

        public DefectWorkOrderAttribute SelectedStaffType
        {
            get { return _selectedStaffType; }
            set
            {
                _selectedStaffType = value;
                RaisePropertyChanged(() => SelectedStaffType);
            }
        }

        /// <summary>
        /// Whether the survey report of the work order may be opened.
        /// </summary>
        public bool CanOpenSurveyReport
        {
            get { return _canOpenSurveyReport; }
            set
            {
                _canOpenSurveyReport = value;
                RaisePropertyChanged(() => CanOpenSurveyReport);
            }
        }

        /// <summary>
        /// Assigns the work order to the staff type <paramref name="staffType"/>; null clears it.
        /// </summary>
        public void SetAssingedTo(DefectWorkOrderAttribute staffType)
        {
            // The selection is set first, then DalId goes to StaffTypeId and AttributeName to
            // StaffType. Those two setters need a wrapped entity, so without one only
            // SelectedStaffType changes. A null attribute clears all three.
            SelectedStaffType = staffType;
            StaffTypeId = staffType != null ? staffType.DalId : null;
            StaffType = staffType != null ? staffType.AttributeName : null;
        }

        public DefectWorkOrderAttribute SelectedPriority
        {
            get { return _selectedPriority; }
            set
            {
                _selectedPriority = value;
                RaisePropertyChanged(() => SelectedPriority);
            }
        }

        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set
            {
                _accountLookupControl = value;
                RaisePropertyChanged(() => AccountLookupControl);
            }
        }

        public RankLookupControlViewModel RankLookupControl
        {
            get { return _rankLookupControl; }
            set
            {
                _rankLookupControl = value;
                RaisePropertyChanged(() => RankLookupControl);
            }
        }

        public MarineProjectLookupControlViewModel ProjectLookupControl
        {
            get { return _projectLookupControl; }
            set
            {
                _projectLookupControl = value;
                RaisePropertyChanged(() => ProjectLookupControl);
            }
        }

        public SpecialisedObservableCollection<DefectAccessoryWorkViewModel> AccessoryWorkList
        {
            get { return _accessoryWorkList; }
            set
            {
                _accessoryWorkList = value;
                RaisePropertyChanged(() => AccessoryWorkList);
            }
        }

        public SpecificationDetailCollectionViewModel SpecificationDetails
        {
            get { return _specificationDetails; }
            set
            {
                _specificationDetails = value;
                RaisePropertyChanged(() => SpecificationDetails);
            }
        }

        public DefectAdditionalJobCollectionViewModel AdditionalJobList
        {
            get { return _additionalJobList; }
            set
            {
                _additionalJobList = value;
                RaisePropertyChanged(() => AdditionalJobList);
            }
        }

        public WorkOrderSpareCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                _partList = value;
                RaisePropertyChanged(() => PartList);
            }
        }

        /// <summary>
        /// Only a view flag. Setting it does not write the entity's IsOffHire.
        /// </summary>
        public bool IsOffHireRequired
        {
            get { return _isOffHireRequired; }
            set
            {
                _isOffHireRequired = value;
                RaisePropertyChanged(() => IsOffHireRequired);
            }
        }

        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibilityRank
        {
            get { return _selectedResponsibilityRank; }
            set
            {
                _selectedResponsibilityRank = value;
                RaisePropertyChanged(() => SelectedResponsibilityRank);
            }
        }

        /// <summary>
        /// Set by callers before SetCocRequired runs. The new value takes effect only at the next
        /// call to SetCocRequired.
        /// </summary>
        public bool IsCocApplicableForDefect
        {
            get { return _isCocApplicableForDefect; }
            set
            {
                _isCocApplicableForDefect = value;
                RaisePropertyChanged(() => IsCocApplicableForDefect);
            }
        }

        /// <summary>
        /// A null value means no rating was found, the work order is unsaved, or the fetch was
        /// cancelled.
        /// </summary>
        public VoiRatingDetailResponse DefectCurrentVoiRating
        {
            get { return _defectCurrentVoiRating; }
            set
            {
                _defectCurrentVoiRating = value;
                RaisePropertyChanged(() => DefectCurrentVoiRating);
            }
        }

        public InsuranceClaimLookupControlViewModel InsuranceClaimLookupControl
        {
            get { return _insuranceClaimLookupControl; }
            set
            {
                _insuranceClaimLookupControl = value;
                RaisePropertyChanged(() => InsuranceClaimLookupControl);
            }
        }

        public ReportWorkDoneReopenDetailViewModel DefectReopenDetails
        {
            get { return _defectReopenDetails; }
            set
            {
                _defectReopenDetails = value;
                RaisePropertyChanged(() => DefectReopenDetails);
            }
        }

        /// <summary>
        /// Replaced on each new pick through AddLinkedOffhireIncident. A null value stops
        /// NavigateToHazocc and makes LinkHazOcc open with no preselection.
        /// </summary>
        public HazoccLinkResponseViewModel LinkedOffhireIncident
        {
            get { return _linkedOffhireIncident; }
            set
            {
                _linkedOffhireIncident = value;
                RaisePropertyChanged(() => LinkedOffhireIncident);
            }
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty and wraps the given entity.
        /// </summary>
        public DefectWorkOrderViewModel(DefectWorkOrder entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised runs after the base has wrapped the entity, so the defaults and the
        /// background loading see that entity's values.
        /// </summary>
        public DefectWorkOrderViewModel(DefectWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DefectWorkOrderViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new, empty DefectWorkOrder. Its VesId is blank, so OnInitialised starts no
        /// loading, but PriorityId still gets its default.
        /// </summary>
        public DefectWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefectWorkOrder(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new work order of the vessel <paramref name="vesselId"/>.
        /// </summary>
        public DefectWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty, string vesselId)
            : this(context, isStartMarkingDirty)
        {
            // This is set after OnInitialised has already run, so no lookups are built from it.
            // The caller has to run InitialiseAsync to build them for this vessel.
            VesselId = vesselId;
        }

        /// <summary>
        /// Runs neither the base wrapping of a given entity nor OnInitialised here, so the priority
        /// default and background loading do not happen.
        /// </summary>
        public DefectWorkOrderViewModel()
        {
        }

        /// <summary>
        /// Set, from MVVM Light, raises PropertyChanged only when the value really changes. The
        /// Set-based properties from here down never touch the entity or the dirty state.
        /// </summary>
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        public SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> CorrectiveActionLinkedDrillsAndCampaigns
        {
            get { return _correctiveActionLinkedDrillsAndCampaigns; }
            set { Set(() => CorrectiveActionLinkedDrillsAndCampaigns, ref _correctiveActionLinkedDrillsAndCampaigns, value); }
        }

        public SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> CorrectiveActionLinkedFinding
        {
            get { return _correctiveActionLinkedFinding; }
            set { Set(() => CorrectiveActionLinkedFinding, ref _correctiveActionLinkedFinding, value); }
        }

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel> CorrectiveActionLinkedRequisition
        {
            get { return _correctiveActionLinkedRequisition; }
            set { Set(() => CorrectiveActionLinkedRequisition, ref _correctiveActionLinkedRequisition, value); }
        }

        public SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> CorrectiveActionLinkedTechnicalCircular
        {
            get { return _correctiveActionLinkedTechnicalCircular; }
            set { Set(() => CorrectiveActionLinkedTechnicalCircular, ref _correctiveActionLinkedTechnicalCircular, value); }
        }

        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> CorrectiveActionLinkedWorkOrder
        {
            get { return _correctiveActionLinkedWorkOrder; }
            set { Set(() => CorrectiveActionLinkedWorkOrder, ref _correctiveActionLinkedWorkOrder, value); }
        }

        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { Set(() => DamageFormLabel, ref _damageFormLabel, value); }
        }

        public bool IsCreateIncidentReport
        {
            get { return _isCreateIncidentReport; }
            set { Set(() => IsCreateIncidentReport, ref _isCreateIncidentReport, value); }
        }

        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassage; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value); }
        }

        public bool IsFromPortCallEvent
        {
            get { return _isFromPortCallEvent; }
            set { Set(() => IsFromPortCallEvent, ref _isFromPortCallEvent, value); }
        }

        public bool IsLinkIncidentReport
        {
            get { return _isLinkIncidentReport; }
            set { Set(() => IsLinkIncidentReport, ref _isLinkIncidentReport, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Cleanup releases this collection through its field, so no change is raised for it during
        /// teardown.
        /// </summary>
        public MarineCorrectiveActionDetailCollection MarineCorrectiveActionDetails
        {
            get { return _marineCorrectiveActionDetails; }
            set { Set(() => MarineCorrectiveActionDetails, ref _marineCorrectiveActionDetails, value); }
        }

        public HazoccLinkResponseViewModel OffhireIncidentForDelete
        {
            get { return _offhireIncidentForDelete; }
            set { Set(() => OffhireIncidentForDelete, ref _offhireIncidentForDelete, value); }
        }

        public string OwnerSpecificId
        {
            get { return _ownerSpecificId; }
            set { Set(() => OwnerSpecificId, ref _ownerSpecificId, value); }
        }

        public string SpecificAttributeValue
        {
            get { return _specificAttributeValue; }
            set { Set(() => SpecificAttributeValue, ref _specificAttributeValue, value); }
        }

        public string SystemAreaName
        {
            get { return _systemAreaName; }
            set { Set(() => SystemAreaName, ref _systemAreaName, value); }
        }
    }
}
