/*
 * Exposes a VesselCrewTabDetail entity as bindable properties that write through to the entity,
 * mark it dirty only on real changes and raise change notifications. Child view models for the
 * vessel characteristic and extra info, plus a list of accommodation view models, are validated
 * together with this one. Before saving, accommodation rows and the alcohol flag are copied back
 * into Entity, and then the service call SaveVesselCrewTabDetail runs. InitialiseDetails creates
 * missing sections and the child view models, and Cleanup tears them down before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCrewTabDetailViewModel : BaseEntityWrapper<VesselCrewTabDetail>
    {

        #region Properties

        /// <summary>
        /// Child view model over the vessel characteristic, created in InitialiseDetails and
        /// released in Cleanup.
        /// </summary>
        private VesselCharacteristicViewModel _vesselCharacteristicDetail;
        private VesselExtraInfoViewModel _vesselExtraDetail;
        /// <summary>
        /// Accommodation rows whose values are copied into Entity.VesAccommodations by
        /// UpdateAccommodationDetails on save.
        /// </summary>
        private List<VesselAccomodationAndCategoryViewModel> _accommodationList;
        public DateTime? VesselCheifEngineerReliefDueDate
        {
            get
            {
                return Entity?.VesselCheifEngineerReliefDueDate;
            }
            // Writes are ignored when no Entity is loaded. Otherwise PropertyChanged is raised on
            // every write, but the entity changes and is marked dirty only when the value differs.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCheifEngineerReliefDueDate, value))
                    {
                        Entity.VesselCheifEngineerReliefDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCheifEngineerReliefDueDate);
                }
            }
        }

        public DateTime? VesselMasterReliefDueDate
        {
            get
            {
                return Entity?.VesselMasterReliefDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselMasterReliefDueDate, value))
                    {
                        Entity.VesselMasterReliefDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMasterReliefDueDate);
                }
            }
        }
        /// <summary>
        /// Only the first VesSafetyInfos element is read and written.
        /// </summary>
        public int? LsaCapacity
        {
            get
            {
                // Returns 0 rather than null when Entity is missing or VesSafetyInfos is null or
                // empty.
                return Entity != null && Entity.VesSafetyInfos != null && Entity.VesSafetyInfos.Any() ? Entity.VesSafetyInfos.FirstOrDefault().LsaCapacity : 0;
            }
            set
            {
                // With no safety info element the written value is dropped.
                if (Entity != null && Entity.VesSafetyInfos != null && Entity.VesSafetyInfos.Any())
                {
                    if (!Equals(this.LsaCapacity, value))
                    {
                        // A null value is stored as 0. For example, if the stored value is 5 and
                        // null is written, Equals(5, null) is false, so 0 is stored and the entity
                        // is marked dirty.
                        Entity.VesSafetyInfos.FirstOrDefault().LsaCapacity = value != null && value.HasValue ? value.Value : 0;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LsaCapacity);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Update the entity
        /// </summary>
        /// <param name="entity">vessel</param>
        /// <param name="token">CancellationToken</param>
        /// <returns>UpdateResponse of VesselCrewTabDetail to return as result</returns>
        protected override Task<UpdateResponse<VesselCrewTabDetail>> ExecuteSave(VesselCrewTabDetail entity, CancellationToken token)
        {
            // Both updates write into Entity before the service call.
            UpdateAccommodationDetails();
            UpdateAlcoholProhibited();
            return VMService.DataService.VesselServiceCoreAPI.SaveVesselCrewTabDetail(entity, true, token);
        }

        public override bool Validate()
        {
            bool isValid = true;
            // Each child's Validate is evaluated before the accumulated flag, so every child still
            // validates after an earlier failure. A null child makes the result false.
            isValid = (VesselCharacteristicDetail != null && VesselCharacteristicDetail.Validate()) && isValid;
            isValid = VesselExtraDetail != null && VesselExtraDetail.Validate() && isValid;
            // Accommodation rows are validated only if at least one is dirty, and then all of them
            // are validated.
            if (AccommodationList != null && AccommodationList.Any(x => x.IsDirty))
            {
                foreach (VesselAccomodationAndCategoryViewModel accommofdation in AccommodationList)
                {
                    isValid = accommofdation.Validate() && isValid;
                }
            }
            // base.Validate is called first, so its own rules always run.
            bool result = base.Validate() && isValid;
            return result;
        }
        private void CreateValidations()
        {
            // An empty message means valid. 15000 passes and 15001 fails. A null LsaCapacity
            // passes because the lifted comparison yields false.
            AddPropertyValidation(() => LsaCapacity, () => LsaCapacity > 15000 ? "LSA capacity cannot be greater than 15000." : string.Empty);
        }

        private void UpdateAccommodationDetails()
        {
            // A null or empty list leaves the entity's existing accommodations unchanged.
            if (Entity != null && AccommodationList != null && AccommodationList.Any())
            {
                // Replaces the whole collection with new objects that carry only berths, cabins,
                // VacId and VamId. Null counts become 0.
                Entity.VesAccommodations = new List<VesAccommodation>();
                foreach (VesselAccomodationAndCategoryViewModel item in AccommodationList)
                {
                    VesAccommodation vesAccommodation = new VesAccommodation();
                    vesAccommodation.NumberofBerths = item.NumberofBerths.GetValueOrDefault();
                    vesAccommodation.NumberofCabins = item.NumberofCabins.GetValueOrDefault();
                    vesAccommodation.VacId = item.VacId;
                    vesAccommodation.VamId = item.VamId;
                    Entity.VesAccommodations.Add(vesAccommodation);
                }
            }
        }
        private void UpdateAlcoholProhibited()
        {
            if (Entity != null && Entity.VesselCharacteristic != null && VesselCharacteristicDetail != null)
            {
                // Only an AlcoholProhibited value of true maps to 1. Both false and null map to 0.
                Entity.VesselCharacteristic.IsAlcoholProhibited = (VesselCharacteristicDetail.AlcoholProhibited == true) ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Entity must be non-null here because it is dereferenced without a check. The missing
        /// sections are created first so the child view models always wrap an object.
        /// </summary>
        private void InitialiseDetails()
        {
            if (Entity.VesSafetyInfos == null)
            {
                Entity.VesSafetyInfos = new List<VesSafetyInfo>();
            }
            if (VesselCharacteristic == null)
            {
                VesselCharacteristic = new VesselCharacteristic();
            }
            if (VesselExtraInfo == null)
            {
                VesselExtraInfo = new VesselExtraInfo();
            }
            // The child view models share this view model's NavigationContext and IsMarkDirty
            // setting.
            VesselCharacteristicDetail = VesselCharacteristic != null ? new VesselCharacteristicViewModel(VesselCharacteristic, NavigationContext, this.IsMarkDirty) : new VesselCharacteristicViewModel(new VesselCharacteristic(), NavigationContext, this.IsMarkDirty);
            VesselExtraDetail = VesselExtraInfo != null ? new VesselExtraInfoViewModel(VesselExtraInfo, NavigationContext, this.IsMarkDirty) : new VesselExtraInfoViewModel(new VesselExtraInfo(), NavigationContext, this.IsMarkDirty);
        }
        public override void Cleanup()
        {
            //Cleaning up for vesselcharacteristic and VesselExtra tab
            if (VesselCharacteristicDetail != null)
            {
                VesselCharacteristicDetail.Cleanup();
                VesselCharacteristicDetail = null;
            }
            if (VesselExtraDetail != null)
            {
                VesselExtraDetail.Cleanup();
                VesselExtraDetail = null;
            }

            // Clears the dirty state on each accommodation view model before the list is emptied
            // and dropped.
            if (AccommodationList != null)
            {
                if (AccommodationList.Any())
                {
                    AccommodationList.ForEach(x => x.ClearIsDirty());
                }
                AccommodationList.ForEach(x => x.ClearIsDirty());
                AccommodationList.Clear();
                AccommodationList = null;
            }
            // Base cleanup runs last, after the child view models and the list have been released.
            base.Cleanup();

        }
        #endregion
    }

}
