/*
 * Presents one simultaneous-job record from a SimultaneousJobDetailResponse entity to the UI. Most
 * properties read and write straight through to the wrapped entity, while a few view-only fields
 * hold values derived from it. Both constructors end by running OnInitialised once, which turns
 * the entity's required/mapped/approved flags into KPI icons, maps the linked JSA status id to a
 * short code, wraps linked e-permit details in child view models, builds the performing
 * authority's display name and resolves the risk description and colours. These derived values are
 * a snapshot: the pass-through setters update the entity, mark it dirty and raise notification,
 * but nothing in them re-runs OnInitialised. NavigateViewLinksCommand sends VesselId and PpwId to
 * the planned-maintenance links view, and VesselId is not stored on the entity, so the creator of
 * the view model must set it before the command runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    #region ::System:: 

	using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    #region ::NuGet::

    using Newtonsoft.Json;

    using GalaSoft.MvvmLight.Command;

    #endregion

    #region ::DataServices::

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;

    #endregion

    #region ::EvraTo.Framework::

    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    public partial class SimultaneousJobDetailResponseViewModel : BaseEntityWrapper<SimultaneousJobDetailResponse>
    {
        #region Delegate Command

        /// <summary>
        /// Backing field for the lazily built command; it stays null until NavigateViewLinksCommand
        /// is first read.
        /// </summary>
        private RelayCommand _navigateViewLinksCommand;
        /// <summary>
        /// Gets the NavigateViewLinksCommand.
        /// </summary>
        public RelayCommand NavigateViewLinksCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding gets the same
                // RelayCommand instance. No CanExecute delegate is passed, so the command always
                // reports itself executable, even while VesselId or PpwId is null.
                return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand(NavigateViewLinks));
            }
        }
        #endregion

        /// <summary>
        /// VesselId lives only in this view model. It goes through Set rather than the
        /// entity-backed pattern below, so changing it does not write to the entity or call
        /// AddConditionalIsDirty. Set raises notification only when the new value differs from the
        /// stored one.
        /// </summary>
        public string VesselId {
            get { return _vesselId; }
            set {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Stays null until a caller assigns VesselId; NavigateViewLinks forwards whatever is here,
        /// null included.
        /// </summary>
        private string _vesselId;

        #region ::SimultaneousJobDetailResponse Class Members::

        /// <summary>
        /// Gets or sets the PpwId property.
        /// Default:  null
        /// </summary>		
        public string PpwId
        { 
            // With no entity wrapped, the getter returns null instead of throwing. Every
            // pass-through getter in this region uses the same guard, returning false for the bool
            // properties.
            get 
            {
                // PpwId is the value NavigateViewLinks sends as WorkPlanningId, so it identifies
                // the record on that navigation.
                return Entity == null ?  null : Entity.PpwId;
            }
            set 
            {
                // With no entity, the setter drops the value: no hook runs, nothing is marked
                // dirty and no notification is raised.
                if (Entity != null)
                {
                    // Runs before the comparison so a Changing hook can replace value through the
                    // ref parameter. The replaced value is the one compared and stored.
                    OnPpwIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning the same text again therefore neither dirties the entity nor calls
                    // OnPpwIdChanged.
                    if (!object.Equals(Entity.PpwId, value))
                    {
                        Entity.PpwId = value;
                        // Dirty tracking is handed to the base-class helper and is reached only on
                        // a real change of the stored value.
                        AddConditionalIsDirty();
                        OnPpwIdChanged();
                    }
                    // Raised on every set while an entity is wrapped, including sets that change
                    // nothing, so bound controls refresh either way.
                    RaisePropertyChanged(() => PpwId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobNumber property.
        /// Default:  null
        /// </summary>		
        public string JobNumber
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobNumber;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobNumberChanging(ref value);
                    // Same guard and order as PpwId: the Changing hook first, then the equality
                    // test, then store, dirty flag and the Changed hook, with notification last.
                    if (!object.Equals(Entity.JobNumber, value))
                    {
                        Entity.JobNumber = value;
                        AddConditionalIsDirty();
                        OnJobNumberChanged();
                    }
                    RaisePropertyChanged(() => JobNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobName property.
        /// Default:  null
        /// </summary>		
        public string JobName
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PlanDate property.
        /// Default:  null
        /// </summary>		
        public DateTime? PlanDate
        { 
            get 
            {
                return Entity == null ?  null : Entity.PlanDate;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPlanDateChanging(ref value);
                    // object.Equals boxes both DateTime? values. Two nulls count as equal, a null
                    // and a date do not, and two dates are equal when their ticks match.
                    if (!object.Equals(Entity.PlanDate, value))
                    {
                        Entity.PlanDate = value;
                        AddConditionalIsDirty();
                        OnPlanDateChanged();
                    }
                    RaisePropertyChanged(() => PlanDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompletionDate property.
        /// Default:  null
        /// </summary>		
        public DateTime? CompletionDate
        { 
            get 
            {
                return Entity == null ?  null : Entity.CompletionDate;
            }
            set 
            {
                if (Entity != null)
                {
                    OnCompletionDateChanging(ref value);
                    // The nullable comparison behaves as for PlanDate, so setting null over null
                    // is treated as no change.
                    if (!object.Equals(Entity.CompletionDate, value))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                        OnCompletionDateChanged();
                    }
                    RaisePropertyChanged(() => CompletionDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobDescription property.
        /// Default:  null
        /// </summary>		
        public string JobDescription
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobDescription;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobDescriptionChanging(ref value);
                    if (!object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                        OnJobDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusId property.
        /// Default:  null
        /// </summary>		
        public string StatusId
        { 
            get 
            {
                return Entity == null ?  null : Entity.StatusId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusName property.
        /// Default:  null
        /// </summary>		
        public string StatusName
        { 
            get 
            {
                return Entity == null ?  null : Entity.StatusName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!object.Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }
                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusColor property.
        /// Default:  null
        /// </summary>		
        public string StatusColor
        { 
            get 
            {
                // A plain string stored on the entity, separate from the KPI values and
                // RiskFactorColor that OnInitialised computes.
                return Entity == null ?  null : Entity.StatusColor;
            }
            set 
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!object.Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => StatusColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocationName property.
        /// Default:  null
        /// </summary>		
        public string LocationName
        { 
            get 
            {
                return Entity == null ?  null : Entity.LocationName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnLocationNameChanging(ref value);
                    if (!object.Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                        OnLocationNameChanged();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the MaxRiskFactor property.
        /// Default:  null
        /// </summary>		
        public int? MaxRiskFactor
        { 
            get 
            {
                // OnInitialised reads this value to produce RiskFactorDescription and RiskColor.
                // Setting it afterwards updates the entity but leaves those two derived values as
                // they were.
                return Entity == null ?  null : Entity.MaxRiskFactor;
            }
            set 
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);
                    // For int? values, object.Equals compares the boxed numbers, so 3 over 3 is no
                    // change while 3 over null is a change.
                    if (!object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewId property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewId
        { 
            get 
            {
                return Entity == null ?  null : Entity.PerformingCrewId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewIdChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewId, value))
                    {
                        Entity.PerformingCrewId = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewIdChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewIdTp property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewIdTp
        { 
            get 
            {
                return Entity == null ?  null : Entity.PerformingCrewIdTp;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewIdTp, value))
                    {
                        Entity.PerformingCrewIdTp = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewIdTp);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewForeName property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewForeName
        { 
            get 
            {
                // OnInitialised reads this to start PerformingAuthorityFullName. Later edits reach
                // the entity but do not rebuild that name.
                return Entity == null ?  null : Entity.PerformingCrewForeName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewForeNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewForeName, value))
                    {
                        Entity.PerformingCrewForeName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewForeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewMiddleName property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewMiddleName
        { 
            get 
            {
                // The middle name is never used when OnInitialised builds
                // PerformingAuthorityFullName.
                return Entity == null ?  null : Entity.PerformingCrewMiddleName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewMiddleName, value))
                    {
                        Entity.PerformingCrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewSurName property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewSurName
        { 
            get 
            {
                // A non-blank surname is appended after a comma in PerformingAuthorityFullName,
                // but only as read during OnInitialised.
                return Entity == null ?  null : Entity.PerformingCrewSurName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewSurNameChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewSurName, value))
                    {
                        Entity.PerformingCrewSurName = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewSurNameChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewSurName);
                }
            }
        }


        /// <summary>
        /// Gets or sets the PerformingCrewRankId property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewRankId
        { 
            get 
            {
                return Entity == null ?  null : Entity.PerformingCrewRankId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewRankIdChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewRankId, value))
                    {
                        Entity.PerformingCrewRankId = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewRankIdChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewRankId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewRankShortCode property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewRankShortCode
        { 
            get 
            {
                return Entity == null ?  null : Entity.PerformingCrewRankShortCode;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewRankShortCode, value))
                    {
                        Entity.PerformingCrewRankShortCode = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewRankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PerformingCrewRankDescription property.
        /// Default:  null
        /// </summary>		
        public string PerformingCrewRankDescription
        { 
            get 
            {
                return Entity == null ?  null : Entity.PerformingCrewRankDescription;
            }
            set 
            {
                if (Entity != null)
                {
                    OnPerformingCrewRankDescriptionChanging(ref value);
                    if (!object.Equals(Entity.PerformingCrewRankDescription, value))
                    {
                        Entity.PerformingCrewRankDescription = value;
                        AddConditionalIsDirty();
                        OnPerformingCrewRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PerformingCrewRankDescription);
                }
            }
        }
        /// <summary>
        /// Written directly, not through Set, and only in OnInitialised, which raises the
        /// notification for it by hand.
        /// </summary>
        private string _performingAuthorityFullName;
        /// <summary>
        /// Has no setter, so bindings can only read it. It changes only when OnInitialised runs.
        /// </summary>
        public string PerformingAuthorityFullName { get { return _performingAuthorityFullName; } }

        /// <summary>
        /// Gets or sets the IsJsaRequired property.
        /// Default:  false
        /// </summary>		
        public bool IsJsaRequired
        { 
            get 
            {
                // Returns false when no entity is wrapped, and in that case OnInitialised skips
                // both the JSA icon and the short-code mapping.
                return Entity == null ?  false : Entity.IsJsaRequired;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsJsaRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();
                        OnIsJsaRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsJsaMapped property.
        /// Default:  false
        /// </summary>		
        public bool IsJsaMapped
        { 
            get 
            {
                // Chooses between the red icon and a status-based icon in OnInitialised, and only
                // when IsJsaRequired is also true.
                return Entity == null ?  false : Entity.IsJsaMapped;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsJsaMappedChanging(ref value);
                    if (!object.Equals(Entity.IsJsaMapped, value))
                    {
                        Entity.IsJsaMapped = value;
                        AddConditionalIsDirty();
                        OnIsJsaMappedChanged();
                    }
                    RaisePropertyChanged(() => IsJsaMapped);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsJsaApproved property.
        /// Default:  false
        /// </summary>		
        public bool IsJsaApproved
        { 
            get 
            {
                // OnInitialised does not read this flag; the green JSA icon depends on IsJsaMapped
                // and a COMPLETED LinkedJsaStatusId.
                return Entity == null ?  false : Entity.IsJsaApproved;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsJsaApprovedChanging(ref value);
                    if (!object.Equals(Entity.IsJsaApproved, value))
                    {
                        Entity.IsJsaApproved = value;
                        AddConditionalIsDirty();
                        OnIsJsaApprovedChanged();
                    }
                    RaisePropertyChanged(() => IsJsaApproved);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsMocRequired property.
        /// Default:  false
        /// </summary>		
        public bool IsMocRequired
        { 
            get 
            {
                // When false at initialisation, MocLinkStatusKPI is left null.
                return Entity == null ?  false : Entity.IsMocRequired;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsMocRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsMocRequired, value))
                    {
                        Entity.IsMocRequired = value;
                        AddConditionalIsDirty();
                        OnIsMocRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsMocRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsMocMapped property.
        /// Default:  false
        /// </summary>		
        public bool IsMocMapped
        { 
            get 
            {
                return Entity == null ?  false : Entity.IsMocMapped;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsMocMappedChanging(ref value);
                    if (!object.Equals(Entity.IsMocMapped, value))
                    {
                        Entity.IsMocMapped = value;
                        AddConditionalIsDirty();
                        OnIsMocMappedChanged();
                    }
                    RaisePropertyChanged(() => IsMocMapped);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsMocApproved property.
        /// Default:  false
        /// </summary>		
        public bool IsMocApproved
        { 
            get 
            {
                // OnInitialised tests this before IsMocMapped, so an approved MOC shows the green
                // check even when IsMocMapped is false.
                return Entity == null ?  false : Entity.IsMocApproved;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsMocApprovedChanging(ref value);
                    if (!object.Equals(Entity.IsMocApproved, value))
                    {
                        Entity.IsMocApproved = value;
                        AddConditionalIsDirty();
                        OnIsMocApprovedChanged();
                    }
                    RaisePropertyChanged(() => IsMocApproved);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsHseRequired property.
        /// Default:  false
        /// </summary>		
        public bool IsHseRequired
        { 
            get 
            {
                return Entity == null ?  false : Entity.IsHseRequired;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsHseRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsHseRequired, value))
                    {
                        Entity.IsHseRequired = value;
                        AddConditionalIsDirty();
                        OnIsHseRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsHseRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsHseMapped property.
        /// Default:  false
        /// </summary>		
        public bool IsHseMapped
        { 
            get 
            {
                // The only input to the HSE icon besides IsHseRequired; no status value is
                // consulted.
                return Entity == null ?  false : Entity.IsHseMapped;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsHseMappedChanging(ref value);
                    if (!object.Equals(Entity.IsHseMapped, value))
                    {
                        Entity.IsHseMapped = value;
                        AddConditionalIsDirty();
                        OnIsHseMappedChanged();
                    }
                    RaisePropertyChanged(() => IsHseMapped);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsPermitRequired property.
        /// Default:  false
        /// </summary>		
        public bool IsPermitRequired
        { 
            get 
            {
                return Entity == null ?  false : Entity.IsPermitRequired;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsPermitRequiredChanging(ref value);
                    if (!object.Equals(Entity.IsPermitRequired, value))
                    {
                        Entity.IsPermitRequired = value;
                        AddConditionalIsDirty();
                        OnIsPermitRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsPermitRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsPermitMapped property.
        /// Default:  false
        /// </summary>		
        public bool IsPermitMapped
        { 
            get 
            {
                // Mapped permits get the yellow icon and unmapped ones the empty checkbox; no path
                // in OnInitialised gives the permit a green icon.
                return Entity == null ?  false : Entity.IsPermitMapped;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsPermitMappedChanging(ref value);
                    if (!object.Equals(Entity.IsPermitMapped, value))
                    {
                        Entity.IsPermitMapped = value;
                        AddConditionalIsDirty();
                        OnIsPermitMappedChanged();
                    }
                    RaisePropertyChanged(() => IsPermitMapped);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsPerformingAuthoritySame property.
        /// Default:  false
        /// </summary>		
        public bool IsPerformingAuthoritySame
        { 
            get 
            {
                return Entity == null ?  false : Entity.IsPerformingAuthoritySame;
            }
            set 
            {
                if (Entity != null)
                {
                    OnIsPerformingAuthoritySameChanging(ref value);
                    if (!object.Equals(Entity.IsPerformingAuthoritySame, value))
                    {
                        Entity.IsPerformingAuthoritySame = value;
                        AddConditionalIsDirty();
                        OnIsPerformingAuthoritySameChanged();
                    }
                    RaisePropertyChanged(() => IsPerformingAuthoritySame);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LocationId property.
        /// Default:  null
        /// </summary>		
        public string LocationId
        { 
            get 
            {
                return Entity == null ?  null : Entity.LocationId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnLocationIdChanging(ref value);
                    if (!object.Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                        OnLocationIdChanged();
                    }
                    RaisePropertyChanged(() => LocationId);
                }
            }
        }


        /// <summary>
        /// Stays null unless IsJsaRequired was true when OnInitialised ran, so jobs without a JSA
        /// requirement expose a null KPI.
        /// </summary>
        private KPI _jsaLinkStatusKPI;
        public KPI JsaLinkStatusKPI
        {
            get { return _jsaLinkStatusKPI; }
            set
            {
                // Set raises notification only when the KPI value differs, so assigning the same
                // icon again is silent.
                Set(() => JsaLinkStatusKPI, ref _jsaLinkStatusKPI, value);
            }
        }


        /// <summary>
        /// Stays null unless IsMocRequired was true at initialisation.
        /// </summary>
        private KPI _mocLinkStatusKPI;
        public KPI MocLinkStatusKPI
        {
            get { return _mocLinkStatusKPI; }
            set
            {
                Set(() => MocLinkStatusKPI, ref _mocLinkStatusKPI, value);
            }
        }

        /// <summary>
        /// Stays null unless IsHseRequired was true at initialisation. It is then either the green
        /// check or the red cross.
        /// </summary>
        private KPI _hseLinkStatusKPI;
        public KPI HseLinkStatusKPI
        {
            get { return _hseLinkStatusKPI; }
            set
            {
                Set(() => HseLinkStatusKPI, ref _hseLinkStatusKPI, value);
            }
        }

        /// <summary>
        /// Stays null unless IsPermitRequired was true at initialisation. It is then either the
        /// yellow question mark or the empty checkbox.
        /// </summary>
        private KPI _permitLinkStatusKPI;
        public KPI PermitLinkStatusKPI
        {
            get { return _permitLinkStatusKPI; }
            set
            {
                Set(() => PermitLinkStatusKPI, ref _permitLinkStatusKPI, value);
            }
        }


        /// <summary>
        /// Gets or sets the LinkedJsaStatusId property.
        /// Default:  null
        /// </summary>		
        public string LinkedJsaStatusId
        { 
            get 
            {
                // OnInitialised compares this id to JSAStatus key values with string ==, which is
                // an ordinal, case-sensitive match, so ids differing only in case match nothing.
                return Entity == null ?  null : Entity.LinkedJsaStatusId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnLinkedJsaStatusIdChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaStatusId, value))
                    {
                        Entity.LinkedJsaStatusId = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaStatusIdChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaStatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LinkedJsaStatusName property.
        /// Default:  null
        /// </summary>		
        public string LinkedJsaStatusName
        { 
            get 
            {
                return Entity == null ?  null : Entity.LinkedJsaStatusName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnLinkedJsaStatusNameChanging(ref value);
                    if (!object.Equals(Entity.LinkedJsaStatusName, value))
                    {
                        Entity.LinkedJsaStatusName = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaStatusNameChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaStatusName);
                }
            }
        }
        /// <summary>
        /// Left at null when the JSA is not required or the status id matches none of the statuses
        /// listed in OnInitialised. It is assigned through Set, not through the entity.
        /// </summary>
        private string _linkedJsaStatusShortCode;
        public string LinkedJsaStatusShortCode { get { return _linkedJsaStatusShortCode; } set { Set(() => LinkedJsaStatusShortCode, ref _linkedJsaStatusShortCode, value); } }

        /// <summary>
        /// Gets or sets the MlaIdRiskFactor property.
        /// Default:  null
        /// </summary>		
        public string MlaIdRiskFactor
        { 
            get 
            {
                return Entity == null ?  null : Entity.MlaIdRiskFactor;
            }
            set 
            {
                if (Entity != null)
                {
                    OnMlaIdRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.MlaIdRiskFactor, value))
                    {
                        Entity.MlaIdRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMlaIdRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => MlaIdRiskFactor);
                }
            }
        }


        /// <summary>
        /// Gets or sets the RiskFactorName property.
        /// Default:  null
        /// </summary>		
        public string RiskFactorName
        { 
            get 
            {
                return Entity == null ?  null : Entity.RiskFactorName;
            }
            set 
            {
                if (Entity != null)
                {
                    OnRiskFactorNameChanging(ref value);
                    if (!object.Equals(Entity.RiskFactorName, value))
                    {
                        Entity.RiskFactorName = value;
                        AddConditionalIsDirty();
                        OnRiskFactorNameChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RiskFactorDetails property.
        /// Default:  null
        /// </summary>		
        public string RiskFactorDetails
        { 
            get 
            {
                // Expected to hold JSON for a WorkPlanningRiskFactorDetails object. OnInitialised
                // parses it only when RiskFactor also has a value, and takes RiskFactorColor from
                // it.
                return Entity == null ?  null : Entity.RiskFactorDetails;
            }
            set 
            {
                if (Entity != null)
                {
                    OnRiskFactorDetailsChanging(ref value);
                    if (!object.Equals(Entity.RiskFactorDetails, value))
                    {
                        Entity.RiskFactorDetails = value;
                        AddConditionalIsDirty();
                        OnRiskFactorDetailsChanged();
                    }
                    RaisePropertyChanged(() => RiskFactorDetails);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RiskFactor property.
        /// Default:  null
        /// </summary>		
        public int? RiskFactor
        { 
            get 
            {
                // A null here stops OnInitialised from parsing RiskFactorDetails, even when the
                // details text is present.
                return Entity == null ?  null : Entity.RiskFactor;
            }
            set 
            {
                if (Entity != null)
                {
                    OnRiskFactorChanging(ref value);
                    if (!object.Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                        OnRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        /// <summary>
        /// Filled from the RiskFactor enum description when MaxRiskFactor is above zero; otherwise
        /// it stays null.
        /// </summary>
        private string _riskFactorDescription;
        public string RiskFactorDescription { get { return _riskFactorDescription; } }

        /// <summary>
        /// Stays null when MaxRiskFactor is null, zero or negative, because SetRiskColor is only
        /// reached for positive values.
        /// </summary>
        private KPI _riskColor;
        public KPI RiskColor
        {
            get { return _riskColor; }
        }

        /// <summary>
        /// Holds the colour string read from the RiskFactorDetails JSON. It is a separate value
        /// from the RiskColor KPI, which is chosen from MaxRiskFactor.
        /// </summary>
        private string _riskFactorColor;
        public string RiskFactorColor { get { return _riskFactorColor; } set { Set(() => RiskFactorColor, ref _riskFactorColor, value); } }
        /// <summary>
        /// Gets or sets the SourceTypeId property.
        /// Default:  null
        /// </summary>		
        public string SourceTypeId
        { 
            get 
            {
                return Entity == null ?  null : Entity.SourceTypeId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnSourceTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                        OnSourceTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobTypeId property.
        /// Default:  null
        /// </summary>		
        public string JobTypeId
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobTypeId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobType property.
        /// Default:  null
        /// </summary>		
        public string JobType
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobType;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobTypeChanging(ref value);
                    if (!object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                        OnJobTypeChanged();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobTypeDescription property.
        /// Default:  null
        /// </summary>		
        public string JobTypeDescription
        { 
            get 
            {
                return Entity == null ?  null : Entity.JobTypeDescription;
            }
            set 
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SourceId property.
        /// Default:  null
        /// </summary>		
        public string SourceId
        { 
            get 
            {
                return Entity == null ?  null : Entity.SourceId;
            }
            set 
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// Null, not empty, when the entity has no linked e-permit details, so readers must handle
        /// null.
        /// </summary>
        private List<LinkedWorkPlanningEPermitResponseViewModel> _linkedEPermitList;
        /// <summary>
        /// The setter replaces the whole list. Since it is a plain List, adding or removing items
        /// afterwards raises no change notification.
        /// </summary>
        public List<LinkedWorkPlanningEPermitResponseViewModel> LinkedEPermitList { get { return _linkedEPermitList; } set { Set(() => LinkedEPermitList, ref _linkedEPermitList, value); } }

        #endregion

        #region ::Constructor::

        /// <summary>
        /// Initializes a new instance of the <see cref="SimultaneousJobDetailResponseViewModel"/> class.
        /// </summary>
        public SimultaneousJobDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new SimultaneousJobDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it writes to the new entity is seen
            // by the derived-state pass.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and calls only OnInitialised. That method reads
        /// Entity.LinkedEPermitDetails directly, so the entity passed here must not be null.
        /// </summary>
        public SimultaneousJobDetailResponseViewModel(SimultaneousJobDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Computes all view-only state from the entity in a fixed order: JSA icon and code, MOC,
        /// HSE, permit, linked e-permits, performing authority name, risk description and colour,
        /// then risk colour string. Each block only assigns and never clears, so a flag that is
        /// false leaves its target at its previous value.
        /// </summary>
        private void OnInitialised()
        {
            if (IsJsaRequired)
            {
                if (IsJsaMapped)
                {
                    // If mapped with a COMPLETED status, the JSA icon is green. If mapped with any
                    // other status, null included, it is yellow. If not mapped, it is red.
                    if (LinkedJsaStatusId == JSAStatus.COMPLETED.GetKeyValue())
                    {
                        JsaLinkStatusKPI = KPI.CheckmarkGreen;
                    }
                    else
                    {
                        JsaLinkStatusKPI = KPI.QuestionMarkYellow;
                    }
                }
                else
                {
                    JsaLinkStatusKPI = KPI.RedCross;
                }
                // This chain runs whether or not the JSA is mapped, but only inside the
                // IsJsaRequired block. The first matching status wins. For example, a COMPLETED id
                // gives code A with a green icon, while COMPLETION_CLOSED gives code C with a
                // yellow icon if mapped.
                if (this.LinkedJsaStatusId == JSAStatus.PLANNED.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "PL";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.REUQEST_FOR_AMENDMENT.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "ZZ";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.COMPLETION_CLOSED.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "C";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.REJECTED.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "RJ";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.APPROVED.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "AP";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.PENDING_REVIEW.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "OP";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.RECOMMENDED_TO_OFFICE.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "RO";
                }
                else if (this.LinkedJsaStatusId == JSAStatus.COMPLETED.GetKeyValue())
                {
                    this.LinkedJsaStatusShortCode = "A";
                }
            }
            // MOC uses a three-way choice in priority order: approved gives green, otherwise
            // mapped gives yellow, otherwise the empty checkbox.
            if (IsMocRequired)
            {
                if (IsMocApproved)
                {
                    MocLinkStatusKPI = KPI.CheckmarkGreen;
                }
                else if (IsMocMapped)
                {
                    MocLinkStatusKPI = KPI.QuestionMarkYellow;
                }
                else
                {
                    MocLinkStatusKPI = KPI.CheckboxEmpty;
                }
            }
            // HSE has only two outcomes: mapped gives the green check and unmapped gives the red
            // cross.
            if (IsHseRequired)
            {
                if (IsHseMapped)
                {
                    HseLinkStatusKPI = KPI.CheckmarkGreen;
                }
                else
                {
                    HseLinkStatusKPI = KPI.RedCross;
                }
            }
            // The permit icon is at best a yellow question mark; IsPermitMapped alone decides
            // between that and the empty checkbox.
            if (IsPermitRequired)
            {
                if (IsPermitMapped)
                {
                    PermitLinkStatusKPI = KPI.QuestionMarkYellow;
                }
                else
                {
                    PermitLinkStatusKPI = KPI.CheckboxEmpty;
                }
            }
            // The null check comes before Any so a missing collection does not throw. An empty
            // collection also leaves LinkedEPermitList null.
            if (Entity.LinkedEPermitDetails != null && Entity.LinkedEPermitDetails.Any())
            {
                // Each detail is wrapped in its own child view model that shares this view model's
                // NavigationContext. Select keeps the source order.
                LinkedEPermitList = new List<LinkedWorkPlanningEPermitResponseViewModel>(Entity.LinkedEPermitDetails.Select(x =>new LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext)));
            }
            // Starts from the forename alone. For example, Ana with no surname gives Ana, and Ana
            // with Silva gives Ana, Silva. A null forename with Silva gives , Silva, because
            // string concatenation treats null as empty.
            _performingAuthorityFullName = PerformingCrewForeName;
            if (!string.IsNullOrWhiteSpace(PerformingCrewSurName))
            {
                _performingAuthorityFullName = PerformingCrewForeName + ", " + PerformingCrewSurName;
            }
            // Needed because the backing field was written directly; without it, bindings would
            // keep showing the old name.
            RaisePropertyChanged(() => PerformingAuthorityFullName);

            // A lifted comparison on int?, so a null MaxRiskFactor compares as false and skips the
            // risk description and colour.
            if (MaxRiskFactor > 0)
            {
                // The number's text, for example "3", is used as the key for the helper lookup,
                // and the returned name is parsed into a RiskFactor value. If that name is not a
                // RiskFactor member, Enum.Parse throws and the constructor fails.
                var riskFacot = (RiskFactor)Enum.Parse(
                    typeof(RiskFactor),
                    EnumsHelper.GetEnumItemFromKeyValue(typeof(RiskFactor), MaxRiskFactor.ToString()));
                // Written directly to the field, so the next line raises the notification by hand.
                _riskFactorDescription = riskFacot.GetDescription();
                RaisePropertyChanged(() => RiskFactorDescription);
                // Only reached for positive MaxRiskFactor values, which is why RiskColor stays
                // null otherwise.
                SetRiskColor();
            }

            // Both conditions are required: a value in RiskFactor and non-blank details text.
            // Whitespace-only text is skipped instead of being parsed.
            if (RiskFactor.HasValue && !string.IsNullOrWhiteSpace(RiskFactorDetails))
            {
                // Json.NET throws on malformed text, and the exception propagates out of the
                // constructor. The JSON literal null produces a null response.
                var response = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskFactorDetails);
                // Goes through the RiskFactorColor setter, so notification is raised only when the
                // colour differs from the current value.
                RiskFactorColor = response.RiskColor;
            }
        }

        /// <summary>
        /// Maps MaxRiskFactor to a KPI icon in bands of two, writes the read-only RiskColor field
        /// and raises its notification.
        /// </summary>
        private void SetRiskColor()
        {
            // Switching on int? matches only non-null values against the constant cases. Null
            // would reach default, but the caller's positive check already excludes it.
            switch (MaxRiskFactor)
            {
                case 1:
                case 2:
                    // Values 1 and 2 get the yellow question mark, the same icon as the default.
                    _riskColor = KPI.QuestionMarkYellow;
                    break;
                case 3:
                case 4:
                    // For example, a MaxRiskFactor of 4 lands here and shows the amber warning.
                    _riskColor = KPI.WarningAmber;
                    break;
                case 5:
                case 6:
                    // Values 5 and 6 map to the empty checkbox icon.
                    _riskColor = KPI.CheckboxEmpty;
                    break;
                default:
                    // Reached for 7 and above, since the caller only calls this method for
                    // positive values.
                    _riskColor = KPI.QuestionMarkYellow;
                    break;
            }
            // Raised by hand because _riskColor has no setter to do it.
            RaisePropertyChanged(() => RiskColor);
        }

        #endregion

        #region ::Command Methods::

        /// <summary>
        /// Backs NavigateViewLinksCommand. It needs no parameter and reads VesselId and PpwId at
        /// the moment it runs, not when the command was created.
        /// </summary>
        private void NavigateViewLinks()
        {
            // The parameter carries only the vessel id and the work-planning id, taken from PpwId.
            // Both can be null if they were never set, and they are passed on as they are.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, new PMSNavigationParameter()
            {
                VesselId = VesselId,
                WorkPlanningId = PpwId,
            });
        }
        #endregion

        /// <summary>
        /// Each property has a Changing/Changed pair of partial methods. By C# rules, a partial
        /// method with no implementing body makes its calls do nothing. The Changing variant takes
        /// the value by ref so an implementation can replace it before the equality check.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so an implementation may also clear the date by
        /// setting the value to null.
        /// </summary>
        partial void OnPlanDateChanging(ref DateTime? value);
        partial void OnPlanDateChanged();
        partial void OnCompletionDateChanging(ref DateTime? value);
        partial void OnCompletionDateChanged();
        partial void OnJobDescriptionChanging(ref string value);
        partial void OnJobDescriptionChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnLocationNameChanging(ref string value);
        partial void OnLocationNameChanged();
        /// <summary>
        /// The risk hooks receive int? by ref. A value replaced here is what gets stored, but it
        /// does not refresh the derived RiskColor or RiskFactorDescription.
        /// </summary>
        partial void OnMaxRiskFactorChanging(ref int? value);
        partial void OnMaxRiskFactorChanged();
        partial void OnPerformingCrewIdChanging(ref string value);
        partial void OnPerformingCrewIdChanged();
        partial void OnPerformingCrewIdTpChanging(ref string value);
        partial void OnPerformingCrewIdTpChanged();
        partial void OnPerformingCrewForeNameChanging(ref string value);
        partial void OnPerformingCrewForeNameChanged();
        partial void OnPerformingCrewMiddleNameChanging(ref string value);
        partial void OnPerformingCrewMiddleNameChanged();
        partial void OnPerformingCrewSurNameChanging(ref string value);
        partial void OnPerformingCrewSurNameChanged();
        partial void OnPerformingCrewRankIdChanging(ref string value);
        partial void OnPerformingCrewRankIdChanged();
        partial void OnPerformingCrewRankShortCodeChanging(ref string value);
        partial void OnPerformingCrewRankShortCodeChanged();
        partial void OnPerformingCrewRankDescriptionChanging(ref string value);
        partial void OnPerformingCrewRankDescriptionChanged();
        /// <summary>
        /// The flag hooks fire on real changes only. OnInitialised does not run again afterwards,
        /// so the KPI properties keep their initial icons.
        /// </summary>
        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        partial void OnIsJsaMappedChanging(ref bool value);
        partial void OnIsJsaMappedChanged();
        partial void OnIsJsaApprovedChanging(ref bool value);
        partial void OnIsJsaApprovedChanged();
        partial void OnIsMocRequiredChanging(ref bool value);
        partial void OnIsMocRequiredChanged();
        partial void OnIsMocMappedChanging(ref bool value);
        partial void OnIsMocMappedChanged();
        partial void OnIsMocApprovedChanging(ref bool value);
        partial void OnIsMocApprovedChanged();
        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
        partial void OnIsHseMappedChanging(ref bool value);
        partial void OnIsHseMappedChanged();
        partial void OnIsPermitRequiredChanging(ref bool value);
        partial void OnIsPermitRequiredChanged();
        partial void OnIsPermitMappedChanging(ref bool value);
        partial void OnIsPermitMappedChanged();
        partial void OnIsPerformingAuthoritySameChanging(ref bool value);
        partial void OnIsPerformingAuthoritySameChanged();
        partial void OnLocationIdChanging(ref string value);
        partial void OnLocationIdChanged();
        partial void OnLinkedJsaStatusIdChanging(ref string value);
        partial void OnLinkedJsaStatusIdChanged();
        partial void OnLinkedJsaStatusNameChanging(ref string value);
        partial void OnLinkedJsaStatusNameChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorNameChanging(ref string value);
        partial void OnRiskFactorNameChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        /// <summary>
        /// OnRiskFactorChanging can rewrite the stored value, but RiskFactorColor stays as
        /// OnInitialised set it.
        /// </summary>
        partial void OnRiskFactorChanging(ref int? value);
        partial void OnRiskFactorChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnJobTypeIdChanging(ref string value);
        partial void OnJobTypeIdChanged();
        partial void OnJobTypeChanging(ref string value);
        partial void OnJobTypeChanged();
        partial void OnJobTypeDescriptionChanging(ref string value);
        partial void OnJobTypeDescriptionChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
    }

}
