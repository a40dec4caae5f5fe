/*
 * Wraps a LinkedWorkPlanningDetailResponse entity and exposes its fields as notifying properties.
 * Each property reads from and writes to Entity, and each write goes through a pair of partial
 * Changing/Changed hooks, a dirty mark and a PropertyChanged notification. Two values,
 * RiskFactorDescription and RiskColor, are stored on the view model instead of the entity. The
 * constructor that creates a fresh entity works these two out once, from RiskFactor,
 * RiskFactorName and the RiskFactorDetails JSON. A command created on first use copies the source
 * ids into a PMSNavigationParameter and opens one of two planned-maintenance screens, chosen by
 * SourceTypeId.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class LinkedWorkPlanningDetailResponseViewModel : BaseEntityWrapper<LinkedWorkPlanningDetailResponse>
    {
        #region Properficies

        #region Common Properities With DFN

        /// <summary>
        /// Every entity-backed property below follows the same pattern. With no Entity, the getter
        /// returns null and the setter does nothing and raises no notification. The partial
        /// Changing hook may rewrite the incoming value by ref before it is compared.
        /// </summary>
        public string VesselId
        {
            // Returns null both when Entity is null and when the entity's VesselId is null, so a
            // caller cannot tell those two cases apart from this value alone.
            get => Entity?.VesselId;
            set
            {
                // With no entity the Changing hook does not run either, so a value assigned before
                // an entity exists is dropped and not kept for later.
                if (Entity != null)
                {
                    // If no other part of the class implements this partial hook, the call does
                    // nothing and value reaches the comparison as given. A hook that trims " V1 "
                    // to "V1" would turn a repeated write of the same id into no change.
                    OnVesselIdChanging(ref value);

                    // An equal value leaves the entity untouched, is not marked dirty and skips
                    // the Changed hook. PropertyChanged is still raised after this check in both
                    // cases.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // object.Equals compares strings ordinally and case-sensitively. Going
                        // from "v1" to "V1" counts as a change, and so does going from null to an
                        // empty string, and each of these marks the entity dirty.
                        Entity.VesselId = value;
                        // The dirty mark is recorded before the Changed hook runs, so the hook
                        // sees the entity already flagged.
                        AddConditionalIsDirty();

                        // When this hook runs, the new value is already on Entity, so reading
                        // VesselId inside the hook returns the new value, not the old one.
                        OnVesselIdChanged();
                    }

                    // This fires even when the value is unchanged, so bindings re-read the
                    // property on every assignment.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }


        /// <summary>
        /// Copied as is into PMSNavigationParameter.WorkPlanningId when the navigate command runs.
        /// A null here reaches the target screen as null, with no check on the way.
        /// </summary>
        public string WorkPlanningId
        {
            get => Entity?.WorkPlanningId;
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningIdChanging(ref value);

                    if (!object.Equals(Entity.WorkPlanningId, value))
                    {
                        Entity.WorkPlanningId = value;
                        AddConditionalIsDirty();

                        OnWorkPlanningIdChanged();
                    }

                    RaisePropertyChanged(() => this.WorkPlanningId);
                }
            }
        }


        /// <summary>
        /// Only its own getter and setter in this file touch it. A change updates the entity, its
        /// dirty state and PropertyChanged listeners, and nothing else.
        /// </summary>
        public string WorkPlanningTitle
        {
            get => Entity?.WorkPlanningTitle;
            set
            {
                if (Entity != null)
                {
                    OnWorkPlanningTitleChanging(ref value);

                    if (!object.Equals(Entity.WorkPlanningTitle, value))
                    {
                        Entity.WorkPlanningTitle = value;
                        AddConditionalIsDirty();

                        OnWorkPlanningTitleChanged();
                    }

                    RaisePropertyChanged(() => this.WorkPlanningTitle);
                }
            }
        }


        /// <summary>
        /// object.Equals on two DateTime? values compares ticks and ignores DateTimeKind. A new
        /// value that differs from the stored one only in Kind counts as unchanged and is not
        /// written to the entity.
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);

                    // A date replacing null, or null replacing a date, counts as a change. Two
                    // nulls are equal, so clearing an already empty date does not mark anything
                    // dirty.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();

                        OnFromDateChanged();
                    }

                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }


        /// <summary>
        /// Set on its own, apart from FromDate. The setter does not compare the two dates, so a
        /// ToDate that falls before FromDate is stored as given.
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);

                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();

                        OnToDateChanged();
                    }

                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }


        /// <summary>
        /// Passed to the navigation target as StatusId. StatusName and StatusColor are separate
        /// entity fields, and this setter leaves them alone.
        /// </summary>
        public string MlaIdStatus
        {
            get => Entity?.MlaIdStatus;
            set
            {
                if (Entity != null)
                {
                    OnMlaIdStatusChanging(ref value);

                    if (!object.Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();

                        OnMlaIdStatusChanged();
                    }

                    RaisePropertyChanged(() => this.MlaIdStatus);
                }
            }
        }


        /// <summary>
        /// Kept apart from MlaIdStatus. Changing either one does not update the other here, so any
        /// code that changes the status id must also set the name if the two are to match.
        /// </summary>
        public string StatusName
        {
            get => Entity?.StatusName;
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

                    RaisePropertyChanged(() => this.StatusName);
                }
            }
        }

        /// <summary>
        /// Held on the entity as a raw string. RiskColor is stored on the view model instead, but
        /// changes to this one do mark the entity dirty.
        /// </summary>
        public string StatusColor
        {
            get => Entity?.StatusColor;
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

                    RaisePropertyChanged(() => this.StatusColor);
                }
            }
        }

        /// <summary>
        /// Read and written only through this property in this file. It is not included in the
        /// navigation parameter.
        /// </summary>
        public string LocationName
        {
            get => Entity?.LocationName;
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

                    RaisePropertyChanged(() => this.LocationName);
                }
            }
        }

        /// <summary>
        /// Stored apart from PerformingAuthorityRankDescription. Setting the id does not refresh
        /// the description, and setting the description does not change the id.
        /// </summary>
        public string PerformingAuthorityRnkId
        {
            get => Entity?.PerformingAuthorityRnkId;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRnkIdChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthorityRnkId, value))
                    {
                        Entity.PerformingAuthorityRnkId = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityRnkIdChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthorityRnkId);
                }
            }
        }



        public string PerformingAuthorityRankDescription
        {
            get => Entity?.PerformingAuthorityRankDescription;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityRankDescriptionChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthorityRankDescription, value))
                    {
                        Entity.PerformingAuthorityRankDescription = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityRankDescriptionChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthorityRankDescription);
                }
            }
        }



        /// <summary>
        /// NavigateWorkPlanningDetails reads none of the performing-authority fields, so these
        /// values never reach the screen it opens.
        /// </summary>
        public string PerformingAuthorityCrwId
        {
            get => Entity?.PerformingAuthorityCrwId;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthorityCrwId, value))
                    {
                        Entity.PerformingAuthorityCrwId = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityCrwIdChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthorityCrwId);
                }
            }
        }

        public string PerformingAuthorityCrwIdTp
        {
            get => Entity?.PerformingAuthorityCrwIdTp;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityCrwIdTpChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthorityCrwIdTp, value))
                    {
                        Entity.PerformingAuthorityCrwIdTp = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityCrwIdTpChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthorityCrwIdTp);
                }
            }
        }

        /// <summary>
        /// Surname and forename are two separate entity fields, and nothing in this file joins them
        /// into a single name.
        /// </summary>
        public string PerformingAuthoritySurname
        {
            get => Entity?.PerformingAuthoritySurname;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthoritySurnameChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthoritySurname, value))
                    {
                        Entity.PerformingAuthoritySurname = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthoritySurnameChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthoritySurname);
                }
            }
        }


        public string PerformingAuthorityForename
        {
            get => Entity?.PerformingAuthorityForename;
            set
            {
                if (Entity != null)
                {
                    OnPerformingAuthorityForenameChanging(ref value);

                    if (!object.Equals(Entity.PerformingAuthorityForename, value))
                    {
                        Entity.PerformingAuthorityForename = value;
                        AddConditionalIsDirty();

                        OnPerformingAuthorityForenameChanged();
                    }

                    RaisePropertyChanged(() => this.PerformingAuthorityForename);
                }
            }
        }


        /// <summary>
        /// Kept apart from the int? RiskFactor. OnInitialised builds its label from RiskFactor, not
        /// from this string.
        /// </summary>
        public string MlaIdRiskFactor
        {
            get => Entity?.MlaIdRiskFactor;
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

                    RaisePropertyChanged(() => this.MlaIdRiskFactor);
                }
            }
        }


        /// <summary>
        /// The name is put into the label as is, with no trimming. A name of " Low" with factor 1
        /// gives "1.  Low Risk", with two spaces.
        /// </summary>
        public string RiskFactorName
        {
            get => Entity?.RiskFactorName;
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

                    RaisePropertyChanged(() => this.RiskFactorName);
                }
            }
        }


        /// <summary>
        /// From the parsed details object, only RiskColor is used in this file. Nothing else from
        /// the parsed object is stored.
        /// </summary>
        public string RiskFactorDetails
        {
            get => Entity?.RiskFactorDetails;
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorDetailsChanging(ref value);

                    // The comparison is on the raw JSON text. The same data written with different
                    // spacing or key order counts as a change and marks the entity dirty.
                    if (!object.Equals(Entity.RiskFactorDetails, value))
                    {
                        Entity.RiskFactorDetails = value;
                        AddConditionalIsDirty();

                        OnRiskFactorDetailsChanged();
                    }

                    RaisePropertyChanged(() => this.RiskFactorDetails);
                }
            }
        }


        /// <summary>
        /// object.Equals compares nullable ints by value, so setting the same number again, or null
        /// over null, is treated as no change.
        /// </summary>
        public int? RiskFactor
        {
            get => Entity?.RiskFactor;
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

                    RaisePropertyChanged(() => this.RiskFactor);
                }
            }
        }


        /// <summary>
        /// Passed to whichever screen opens as SourceId, unchanged.
        /// </summary>
        public string SourceId
        {
            get => Entity?.SourceId;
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

                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }


        /// <summary>
        /// Compared each time the command runs, not once at construction. Changing it later changes
        /// which screen the next run of the command opens.
        /// </summary>
        public string SourceTypeId
        {
            get => Entity?.SourceTypeId;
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

                    RaisePropertyChanged(() => this.SourceTypeId);
                }
            }
        }


        /// <summary>
        /// Sent to the target as WorkOrderHistoryId, even when the ad-hoc branch is taken.
        /// </summary>
        public string SourceHistoryId
        {
            get => Entity?.SourceHistoryId;
            set
            {
                if (Entity != null)
                {
                    OnSourceHistoryIdChanging(ref value);

                    if (!object.Equals(Entity.SourceHistoryId, value))
                    {
                        Entity.SourceHistoryId = value;
                        AddConditionalIsDirty();

                        OnSourceHistoryIdChanged();
                    }

                    RaisePropertyChanged(() => this.SourceHistoryId);
                }
            }
        }

        /// <summary>
        /// All of these ids are read when the command runs, so the target screen gets their values
        /// at that moment, not the values at construction.
        /// </summary>
        public string PstId
        {
            get => Entity?.PstId;
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);

                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();

                        OnPstIdChanged();
                    }

                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }

        public string PjbId
        {
            get => Entity?.PjbId;
            set
            {
                if (Entity != null)
                {
                    OnPjbIdChanging(ref value);

                    if (!object.Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();

                        OnPjbIdChanged();
                    }

                    RaisePropertyChanged(() => this.PjbId);
                }
            }
        }

        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);

                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();

                        OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }
        #endregion Common Properities With DFN

        /// <summary>
        /// RiskColor is held in the view model, not the entity. Changing it does not mark the
        /// entity dirty.
        /// </summary>
        private string _riskColor;
        /// <summary>
        /// Stays null for a view model built with the entity-taking constructor unless something
        /// sets it directly, because that constructor never runs OnInitialised.
        /// </summary>
        public string RiskColor
        {
            get => _riskColor;
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        /// <summary>
        /// This label is held here and not on the entity. It is written only by OnInitialised or a
        /// direct set.
        /// </summary>
        private string _riskFactorDescription;
        /// <summary>
        /// When OnInitialised's text check fails, this also stays null, so a view must be able to
        /// show a missing label.
        /// </summary>
        public string RiskFactorDescription
        {
            get => _riskFactorDescription;
            set { Set(() => RiskFactorDescription, ref _riskFactorDescription, value); }
        }


        #endregion Properficies

        #region Commands
        /// <summary>
        /// Backing field for the command. It stays null until NavigateWorkPlanningDetailsCommand is
        /// first read.
        /// </summary>
        private RelayCommand _navigateWorkPlanningDetailsCommand;

        /// <summary>
        /// The command is created on first read and the same instance is reused afterwards. It has
        /// no CanExecute, so it is always enabled.
        /// </summary>
        public RelayCommand NavigateWorkPlanningDetailsCommand => _navigateWorkPlanningDetailsCommand ?? (_navigateWorkPlanningDetailsCommand = new RelayCommand(NavigateWorkPlanningDetails));

        #endregion Commands


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LinkedWorkPlanningDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedWorkPlanningDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it does is in place before the risk
            // label and colour are built.
            OnCreated();


            // Runs after the base constructor has been given the new entity and after OnCreated.
            // Its getters therefore read that entity and not a null one, and it sees any values
            // OnCreated set on it.
            this.OnInitialised();
        }
        #endregion Constructor


        #region Procedures

        /// <summary>
        /// Builds the risk label and colour once, at construction. The properties are read from
        /// Entity as it stands then, so later setter changes to RiskFactor, RiskFactorName or
        /// RiskFactorDetails do not refresh RiskFactorDescription or RiskColor.
        /// </summary>
        private void OnInitialised()
        {
            // Both strings must hold text. If either is null, empty or whitespace, the label and
            // colour stay null rather than showing a partial label.
            if (!string.IsNullOrWhiteSpace(this.RiskFactorDetails) && !string.IsNullOrWhiteSpace(this.RiskFactorName))
            {
                // RiskFactorDetails holds JSON for a WorkPlanningRiskFactorDetails object. Text
                // that is not valid JSON for that type makes JsonConvert throw, and the
                // constructor throws with it.
                WorkPlanningRiskFactorDetails riskFactorDetails = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(this.RiskFactorDetails);
                // A null RiskFactor becomes 0. For example, RiskFactor 3 with RiskFactorName
                // "High" gives "3. High Risk", and a null factor with the same name gives "0. High
                // Risk".
                this.RiskFactorDescription = this.RiskFactor.GetValueOrDefault().ToString() + ". " + this.RiskFactorName + " Risk";
                // The colour is taken straight from the JSON. It is not checked or mapped.
                this.RiskColor = riskFactorDetails.RiskColor;
            }
        }


        /// <summary>
        /// Opens the linked source record read-only. The screen is chosen from SourceTypeId, and
        /// the same parameter object is passed to either screen.
        /// </summary>
        private void NavigateWorkPlanningDetails()
        {
            // Ids are mapped across to navigation names. SourceHistoryId goes to
            // WorkOrderHistoryId, PstId to ScheduleTaskId, PtrId to ComponentId and PjbId to
            // JobId. ParentId is this view model's ID.
            PMSNavigationParameter navigateParameter = new PMSNavigationParameter
            {
                VesselId = this.VesselId,
                ParentId = this.ID,
                UserAuthorityDetail = null,
                WorkPlanningId = this.WorkPlanningId,
                StatusId = this.MlaIdStatus,
                IsInViewMode = true,
                SourceId = this.SourceId,
                SourceTypeId = this.SourceTypeId,
                WorkOrderHistoryId = this.SourceHistoryId,
                ScheduleTaskId = this.PstId,
                ComponentId = this.PtrId,
                JobId = this.PjbId
            };

            // Only an exact string match with the WorkOrder key opens the work-order dialog. Every
            // other value, including null or empty, opens the ad-hoc job view.
            if (this.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder))
            {
                // Both branches pass this view model's NavigationContext, so the target screen
                // opens in the same context as the caller, with IsInViewMode set and a null
                // UserAuthorityDetail.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(this.NavigationContext, navigateParameter);
            }
            else
            {
                // This fallback branch also catches a source type with different case or spelling.
                // Such values open the ad-hoc job view and do not fail.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(this.NavigationContext, navigateParameter);
            }
        }

        #endregion Procedures
        /// <summary>
        /// Each entity-backed property has a Changing and a Changed pair. Changing gets the value
        /// by ref and may replace it. Changed runs only after a real change has been written and
        /// marked dirty. A partial void method with no implementing part does nothing, and its
        /// arguments are not evaluated.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnWorkPlanningIdChanging(ref string value);
        partial void OnWorkPlanningIdChanged();
        partial void OnWorkPlanningTitleChanging(ref string value);
        partial void OnWorkPlanningTitleChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a hook can also clear the incoming date by
        /// setting value to null before the comparison.
        /// </summary>
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnLocationNameChanging(ref string value);
        partial void OnLocationNameChanged();
        partial void OnPerformingAuthorityRnkIdChanging(ref string value);
        partial void OnPerformingAuthorityRnkIdChanged();
        partial void OnPerformingAuthorityRankDescriptionChanging(ref string value);
        partial void OnPerformingAuthorityRankDescriptionChanged();
        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        partial void OnPerformingAuthoritySurnameChanging(ref string value);
        partial void OnPerformingAuthoritySurnameChanged();
        partial void OnPerformingAuthorityForenameChanging(ref string value);
        partial void OnPerformingAuthorityForenameChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnRiskFactorNameChanging(ref string value);
        partial void OnRiskFactorNameChanged();
        partial void OnRiskFactorDetailsChanging(ref string value);
        partial void OnRiskFactorDetailsChanged();
        /// <summary>
        /// This hook works on int?, so it can replace the number or set it to null before the
        /// equality check. It does not refresh the label built at construction.
        /// </summary>
        partial void OnRiskFactorChanging(ref int? value);
        partial void OnRiskFactorChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnSourceTypeIdChanging(ref string value);
        partial void OnSourceTypeIdChanged();
        partial void OnSourceHistoryIdChanging(ref string value);
        partial void OnSourceHistoryIdChanged();
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanged();
        partial void OnPjbIdChanging(ref string value);
        partial void OnPjbIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();

        /// <summary>
        /// Wraps an existing entity instead of creating one, and passes false as the third base
        /// argument where the other constructor passes true. It calls neither OnCreated nor
        /// OnInitialised, so RiskFactorDescription and RiskColor start null even when the entity
        /// holds risk data.
        /// </summary>
        public LinkedWorkPlanningDetailResponseViewModel(LinkedWorkPlanningDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
