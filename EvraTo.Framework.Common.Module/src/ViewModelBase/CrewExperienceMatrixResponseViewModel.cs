/*
 * Wraps one CrewExperienceMatrixResponse record as a bindable row for a crew experience matrix.
 * Each property backed by the entity reads straight from Entity and writes back to it. A write
 * marks the wrapper dirty only when the value really changes, and it raises a change notification
 * on every write made while an entity is present. OnInitialised runs after construction and again
 * whenever the entity is replaced: it rounds seven experience figures to two places and picks the
 * re-hire icon from NTBRStatusId. UpdateSelectedItems keeps a private copy of a comparison list
 * and its count, and Cleanup drops that copy before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewExperienceMatrixResponseViewModel : BaseEntityWrapper<CrewExperienceMatrixResponse>
    {
        #region Private Members
        private bool _isSelected;
        /// <summary>
        /// A copy of the list handed in by the screen that compares crews. Each row holds its own
        /// copy, so the caller's list is not shared through this field.
        /// </summary>
        private List<CrewExperienceMatrixResponseViewModel> _selectedCrewExperienceItems;
        private bool _isInRankMinimum;
        private bool _isVmsMinimum;
        /// <summary>
        /// Count of the comparison list taken when UpdateSelectedItems copied it. It is a snapshot,
        /// so later changes to the caller's list do not change it.
        /// </summary>
        private int _numberOfSelectedItems;
        /// <summary>
        /// Name of the geometry resource shown as the re-hire icon. It is set in OnInitialised from
        /// NTBRStatusId, when the row is built and whenever its entity is replaced.
        /// </summary>
        private string _notToBeReEmployedIcon;
        #endregion

        #region Public Properties        
        /// <summary>
        /// Every entity-backed property in this class has this shape. The getter yields null (or a
        /// default) when there is no entity. The setter ignores writes while Entity is null, goes
        /// through AddConditionalIsDirty only for a different value, and then notifies.
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                // Returning here also skips RaisePropertyChanged, so a binding gets no
                // notification while the row has no record.
                if (Entity == null) { return; }

                // The static object.Equals treats two nulls as equal and calls the value's own
                // Equals otherwise. Writing null over null, or the same string again, leaves the
                // dirty state alone.
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                // This is raised even when the value is unchanged, so every setter call made by
                // OnInitialised still refreshes the bound views.
                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewName
        {
            get => Entity?.CrewName;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.CrewName, value))
                {
                    Entity.CrewName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewName);
            }
        }

        /// <summary>
        /// For DateTime values, Equals compares ticks only, so the same instant with a different
        /// DateTimeKind counts as unchanged and does not mark the row dirty.
        /// </summary>
        public DateTime? CrewDateOfBirth
        {
            get => Entity?.CrewDateOfBirth;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.CrewDateOfBirth, value))
                {
                    Entity.CrewDateOfBirth = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewDateOfBirth);
            }
        }

        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ServiceId, value))
                {
                    Entity.ServiceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceId);
            }
        }

        public string BerthId
        {
            get => Entity?.BerthId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.BerthId, value))
                {
                    Entity.BerthId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BerthId);
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselTypeId
        {
            get => Entity?.VesselTypeId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VesselTypeId, value))
                {
                    Entity.VesselTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselTypeId);
            }
        }

        public string CurrentRankId
        {
            get => Entity?.CurrentRankId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.CurrentRankId, value))
                {
                    Entity.CurrentRankId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CurrentRankId);
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        public DateTime? ServiceStartDate
        {
            get => Entity?.ServiceStartDate;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ServiceStartDate, value))
                {
                    Entity.ServiceStartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceStartDate);
            }
        }

        public DateTime? ServiceEndDate
        {
            get => Entity?.ServiceEndDate;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ServiceEndDate, value))
                {
                    Entity.ServiceEndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceEndDate);
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusId);
            }
        }

        public string CrewAssignedStatusId
        {
            get => Entity?.CrewAssignedStatusId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.CrewAssignedStatusId, value))
                {
                    Entity.CrewAssignedStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewAssignedStatusId);
            }
        }

        /// <summary>
        /// This is null both when the record has no value and when there is no entity, so a binding
        /// cannot tell those two cases apart.
        /// </summary>
        public int? ServiceActiveStatusId
        {
            get => Entity?.ServiceActiveStatusId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ServiceActiveStatusId, value))
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceActiveStatusId);
            }
        }

        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankId);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }

        public string VesselType
        {
            get => Entity?.VesselType;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VesselType, value))
                {
                    Entity.VesselType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselType);
            }
        }

        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.DepartmentId, value))
                {
                    Entity.DepartmentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string OfficerType
        {
            get => Entity?.OfficerType;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OfficerType, value))
                {
                    Entity.OfficerType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OfficerType);
            }
        }

        /// <summary>
        /// With no entity this reads false, which looks the same as a stored false to anything
        /// bound to it.
        /// </summary>
        public bool IsSeniorOfficer
        {
            get => Entity?.IsSeniorOfficer ?? false;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.IsSeniorOfficer, value))
                {
                    Entity.IsSeniorOfficer = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsSeniorOfficer);
            }
        }

        public bool IsCrewFromSearch
        {
            get => Entity?.IsCrewFromSearch ?? false;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.IsCrewFromSearch, value))
                {
                    Entity.IsCrewFromSearch = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCrewFromSearch);
            }
        }

        public string PreviousRankId
        {
            get => Entity?.PreviousRankId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.PreviousRankId, value))
                {
                    Entity.PreviousRankId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PreviousRankId);
            }
        }

        /// <summary>
        /// Nullable, so a record without a trip count shows null rather than 0.
        /// </summary>
        public int? Trips
        {
            get => Entity?.Trips;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.Trips, value))
                {
                    Entity.Trips = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Trips);
            }
        }

        /// <summary>
        /// This reads 0 when there is no entity. The comparison uses decimal equality, which
        /// ignores scale: 1.5m equals 1.50m, so storing a rounded value with extra trailing zeros
        /// does not mark the row dirty.
        /// </summary>
        public decimal InRankExperience
        {
            get => Entity?.InRankExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.InRankExperience, value))
                {
                    Entity.InRankExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => InRankExperience);
            }
        }

        public decimal OilExperience
        {
            get => Entity?.OilExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OilExperience, value))
                {
                    Entity.OilExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OilExperience);
            }
        }

        public decimal GasExperience
        {
            get => Entity?.GasExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.GasExperience, value))
                {
                    Entity.GasExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => GasExperience);
            }
        }

        public decimal ChemicalExperience
        {
            get => Entity?.ChemicalExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ChemicalExperience, value))
                {
                    Entity.ChemicalExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChemicalExperience);
            }
        }

        public decimal VMSExperience
        {
            get => Entity?.VMSExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VMSExperience, value))
                {
                    Entity.VMSExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VMSExperience);
            }
        }

        public decimal VesselTypeExperience
        {
            get => Entity?.VesselTypeExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.VesselTypeExperience, value))
                {
                    Entity.VesselTypeExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselTypeExperience);
            }
        }

        public decimal PreviousRankExperience
        {
            get => Entity?.PreviousRankExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.PreviousRankExperience, value))
                {
                    Entity.PreviousRankExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PreviousRankExperience);
            }
        }

        /// <summary>
        /// OnInitialised does not round this value or AllTankerExperience, so both show the
        /// precision the record carries.
        /// </summary>
        public decimal DryCargoExperience
        {
            get => Entity?.DryCargoExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.DryCargoExperience, value))
                {
                    Entity.DryCargoExperience = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DryCargoExperience);
            }
        }

        public decimal AllTankerExperience
        {
            get => Entity?.AllTankerExperience ?? 0;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.AllTankerExperience, value))
                {
                    Entity.AllTankerExperience = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AllTankerExperience);
            }
        }

        /// <summary>
        /// Three states: true, false, or null, where null means either no value in the record or no
        /// entity at all.
        /// </summary>
        public bool? IsPlanningApplicable
        {
            get => Entity?.IsPlanningApplicable;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.IsPlanningApplicable, value))
                {
                    Entity.IsPlanningApplicable = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsPlanningApplicable);
            }
        }

        /// <summary>
        /// Writing a new status here does not update NotToBeReEmployedIcon. The icon is worked out
        /// again only when OnInitialised runs, at construction or when the entity is replaced.
        /// </summary>
        public string NTBRStatusId
        {
            get => Entity?.NTBRStatusId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.NTBRStatusId, value))
                {
                    Entity.NTBRStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NTBRStatusId);
            }
        }

        public string NTBRShortCode
        {
            get => Entity?.NTBRShortCode;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.NTBRShortCode, value))
                {
                    Entity.NTBRShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NTBRShortCode);
            }
        }

        public string NTBRStatusDesc
        {
            get => Entity?.NTBRStatusDesc;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.NTBRStatusDesc, value))
                {
                    Entity.NTBRStatusDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NTBRStatusDesc);
            }
        }

        /// <summary>
        /// The colour code is passed through as the record stores it. Nothing here parses or checks
        /// it.
        /// </summary>
        public string NTBRColorCode
        {
            get => Entity?.NTBRColorCode;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.NTBRColorCode, value))
                {
                    Entity.NTBRColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NTBRColorCode);
            }
        }

        public string RecruitmentCellId
        {
            get => Entity?.RecruitmentCellId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RecruitmentCellId, value))
                {
                    Entity.RecruitmentCellId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RecruitmentCellId);
            }
        }

        public string MobilisationCellId
        {
            get => Entity?.MobilisationCellId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.MobilisationCellId, value))
                {
                    Entity.MobilisationCellId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisationCellId);
            }
        }
        #endregion

        /// <summary>
        /// The row starts with a new, empty record, and isStartMarkingDirty is forwarded to the
        /// base wrapper along with fixed flags.
        /// </summary>
        public CrewExperienceMatrixResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewExperienceMatrixResponse(), context, true, isStartMarkingDirty, true)
        {
            // This must run after the base constructor so that Entity exists. On the empty record
            // the decimals read 0 and round to 0, so those writes mark nothing dirty.
            OnInitialised();
        }

        /// <summary>
        /// A row loaded for a crew gets its record after construction, so the rounding and the
        /// re-hire icon are worked out again from that record.
        /// </summary>
        protected override void OnEntityChanged()
        {
            OnInitialised();
        }

        /// <summary>
        /// Writes the rounded values back through the public setters. Any value that rounding
        /// actually changes is stored in the entity and passes through AddConditionalIsDirty, so
        /// loading a record with extra decimals can mark the row dirty.
        /// </summary>
        private void OnInitialised()
        {
            // Math.Round on a decimal with a digit count rounds midpoints to even. For example,
            // 12.3456 becomes 12.35, 2.345 becomes 2.34 and 2.355 becomes 2.36.
            InRankExperience = Math.Round(InRankExperience, 2);
            OilExperience = Math.Round(OilExperience, 2);
            GasExperience = Math.Round(GasExperience, 2);
            ChemicalExperience = Math.Round(ChemicalExperience, 2);
            VMSExperience = Math.Round(VMSExperience, 2);
            VesselTypeExperience = Math.Round(VesselTypeExperience, 2);
            PreviousRankExperience = Math.Round(PreviousRankExperience, 2);
            // Only a status equal to the key of CrewNTBRStatus.MustNotLose gets
            // "AuthorisedGeometry". Any other value gets "MarkAsIgnoredGeometry".
            NotToBeReEmployedIcon = NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
        }

        /// <summary>
        /// Replaces any earlier copy, so the row holds only the latest comparison list and its
        /// count.
        /// </summary>
        public void UpdateSelectedItems(List<CrewExperienceMatrixResponseViewModel> _selectedCrewsForComparision)
        {
            _selectedCrewExperienceItems = new List<CrewExperienceMatrixResponseViewModel>();
            // This is a shallow copy: the new list holds the same row objects as the caller's
            // list. A null argument makes the List constructor throw ArgumentNullException.
            _selectedCrewExperienceItems = new List<CrewExperienceMatrixResponseViewModel>(_selectedCrewsForComparision);
            // For example, a list of three rows stores 3 here. The number does not follow later
            // changes to either list.
            _numberOfSelectedItems = _selectedCrewExperienceItems.Count;
        }

        /// <summary>
        /// The null check lets Cleanup run before UpdateSelectedItems has ever been called, or run
        /// twice, without touching a list that is not there.
        /// </summary>
        public override void Cleanup()
        {
            if(_selectedCrewExperienceItems != null)
            {
                // Clear acts on this row's own copy. The caller of UpdateSelectedItems and other
                // rows keep their lists.
                _selectedCrewExperienceItems.Clear();
                _selectedCrewExperienceItems = null;
            }

            // Base cleanup runs last, after this row has released its own list.
            base.Cleanup();
        }

        /// <summary>
        /// The icon name lives only on the wrapper, not in the entity. Setting it never marks the
        /// row dirty, and there is no equality check, so every assignment raises a notification.
        /// </summary>
        public string NotToBeReEmployedIcon
        {
            get { return _notToBeReEmployedIcon; }
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }
    }
}
