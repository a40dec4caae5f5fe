/*
 * Wraps a VesselExtraInfo entity for editing its average complement and alternative vessel ID.
 * Both properties read through to the entity; when a changed value is written, they update it and
 * mark the model dirty. Whether the alternative ID is required comes from the module's global
 * settings, which are read on every access. Every constructor ends in OnInitialised, which
 * registers one validator per property.
 */
using System;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselExtraInfoViewModel : BaseEntityWrapper<VesselExtraInfo>
    {
        #region Public Properties

        public Nullable<int> AverageComplement
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AverageComplement;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AverageComplement, value))
                    {
                        this.Entity.AverageComplement = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<int>>(() => this.AverageComplement);
                }
            }
        }

        /// <summary>
        /// This is false while the global settings are not loaded, so the alternative ID is then
        /// optional.
        /// </summary>
        public bool IsVesselAlternateIdMandatory
        {
            get
            {
                return VMService.ModuleService.GlobalSettings != null &&
                       VMService.ModuleService.GlobalSettings.IsVesselAlternateIdMandatory;
            }
        }
        #endregion

        #region Private Methods

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // A null complement passes, because the lifted comparison null > 2000 is false. 2000
            // passes, 2001 fails, and negative values pass.
            AddPropertyValidation(() => AverageComplement,
                () =>
                    (AverageComplement > 2000) ? "Average Complement cannot be greater than 2000."
                        : String.Empty);

            // IsNullOrEmpty treats null and the empty string as blank, but a value of spaces only
            // passes. The mandatory flag is read each time the rule runs, so a change in the
            // global settings affects later checks.
            AddPropertyValidation(() => AlternativeVesselId,
                () =>
                    (IsVesselAlternateIdMandatory && string.IsNullOrEmpty(AlternativeVesselId)) ? "Alternative Vessel ID cannot be blank."
                        : String.Empty);
        }

        #endregion

        public string AlternativeVesselId
        {
            get { return Entity != null ? Entity.AlternativeVesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeVesselId, value))
                    {
                        Entity.AlternativeVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeVesselId);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the full entity constructor.
        /// </summary>
        public VesselExtraInfoViewModel(VesselExtraInfo entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselExtraInfoViewModel(VesselExtraInfo entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselExtraInfoViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VesselExtraInfo and passes true as the third base argument, where the entity
        /// overload passes false.
        /// </summary>
        public VesselExtraInfoViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselExtraInfo(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
