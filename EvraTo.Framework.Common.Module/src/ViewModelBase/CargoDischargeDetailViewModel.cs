/*
 * Wraps a cargo discharge detail entity together with three child view models: a waste discharge,
 * an oil record and an internal waste discharge. InitialisedWasteDischarge builds each child from
 * the matching part of the entity, or builds a fresh one and writes its entity back, so the parent
 * and child edit the same objects. Validate checks the children and the base entity together.
 * Before saving, the internal discharge is attached to or detached from the entity, and the save
 * goes through the vessel service API. Cleanup releases the children before the base wrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{    
    using EvraTo.DataServices.Shared.Enumerations;    
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using static Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

    public partial class CargoDischargeDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.CargoDischargeDetail>
    {
        #region Variables Declaration

        private WasteDischargeDetailViewModel _wasteDischarge;        
        private OilRecordViewModel _oilRecordDetail;
        private InternalWasteDischargeViewModel _internalWasteDetail;

        #endregion

        #region Validation

        /// <summary>
        /// A null child counts as invalid. The internal waste child is checked only when IsInternal
        /// is set, and the base validation runs after all the children.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            // Each child's Validate is called before `&& isValid` is evaluated, so every child
            // still validates after an earlier one fails. For example, a failing WasteDischarge
            // makes isValid false, yet OilRecordDetail.Validate still runs.
            isValid = (this.WasteDischarge != null && WasteDischarge.Validate()) && isValid;
            isValid = (this.OilRecordDetail != null && OilRecordDetail.Validate()) && isValid;

            // Validate Internall Discharge only if Is Internal is Checked           
            if (IsInternal)
            {
                isValid = (this.InternalWasteDetail != null && InternalWasteDetail.Validate()) && isValid;                
            }

            return base.Validate() && isValid;
        }

        #endregion

        #region Add/Update

        /// <summary>
        /// The internal discharge data is first copied onto the entity, and the entity is then
        /// passed to SaveCargoWasteDetail with the flag set to true.
        /// </summary>
        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Contracts.Custom.EnvironmentalManagement.CargoDischargeDetail>> ExecuteSave(EvraTo.Contracts.Custom.EnvironmentalManagement.CargoDischargeDetail entity, CancellationToken token)
        {
            EvraTo.Contracts.Custom.EnvironmentalManagement.InternalWasteDischarge internalWasteDischargeDetail = null;

            // Update Internal Waste Dischage Details Before Add/Update
            UpdateInternalDischargeDetailsBeforeSave(entity, ref internalWasteDischargeDetail);

            // Save CargoWasteDetail
            return base.VMService.DataService.VesselServiceCoreAPI.SaveCargoWasteDetail(entity, true, token);            
        }

        /// <summary>
        /// When IsInternal is set, the entity takes the internal child's entity object, and the oil
        /// record's discharged quantity is copied from FromDischargeQty; a FromDischargeQty of 12.5
        /// sets DischargedQuantity to 12.5. Otherwise the entity's internal discharge is cleared,
        /// so unchecking IsInternal leaves no internal data in the save. The quantity step expects
        /// OilRecordDetail to have been created.
        /// </summary>
        private void UpdateInternalDischargeDetailsBeforeSave(EvraTo.Contracts.Custom.EnvironmentalManagement.CargoDischargeDetail entity, ref EvraTo.Contracts.Custom.EnvironmentalManagement.InternalWasteDischarge internalWasteDetails)
        {
            // Internal Waste Details are put into the Cargo Entity only when Is Internal is Checked
            if (this.InternalWasteDetail != null && IsInternal)
            {
                entity.InternalWasteDischarge = this.InternalWasteDetail.Entity;
            }

            // else set null
            else
            {
                entity.InternalWasteDischarge = null;
            }

            // Is Inernal then Put Waste Qty
            if (entity != null && IsInternal && this.InternalWasteDetail != null && this.InternalWasteDetail.FromDischargeQty.HasValue)
            {
                this.OilRecordDetail.DischargedQuantity = this.InternalWasteDetail.FromDischargeQty.Value;
            }
        }

        #endregion

        #region Helper Method
       
        private void InitialisedWasteDischarge()
        {
            // Each child wraps the existing part of the entity when there is one and otherwise
            // starts empty. The AddDischargeQty delegate given to the oil record reads
            // this.OilRecord each time it is called, not when it is created.
            this.WasteDischarge = this.WasteDischargeDetail != null
                                                         ? new WasteDischargeDetailViewModel(this.WasteDischargeDetail, this.NavigationContext, this.IsMarkDirty, true)
                                                         : new WasteDischargeDetailViewModel(this.NavigationContext, this.IsMarkDirty, true);


            // Both branches get the AddDischargeQty delegate.
            this.OilRecordDetail = this.OilRecord == null ? new OilRecordViewModel(this.NavigationContext, this.IsMarkDirty)
                                                {
                                                    AddDischargeQty = () => this.OilRecord != null && (this.OilRecord.WasteTypeCode == "E" || this.OilRecord.WasteTypeCode == "F")
                                                } :
                                                new OilRecordViewModel(this.OilRecord, this.NavigationContext, this.IsMarkDirty)
                                                {
                                                    AddDischargeQty = () => this.OilRecord != null && (this.OilRecord.WasteTypeCode == "E" || this.OilRecord.WasteTypeCode == "F")
                                                };

            this.InternalWasteDetail = this.InternalWasteDischarge != null
                                                            ? new InternalWasteDischargeViewModel(this.InternalWasteDischarge, this.NavigationContext, this.IsMarkDirty)
                                                            : new InternalWasteDischargeViewModel(this.NavigationContext, this.IsMarkDirty);

            // These write-backs fill only the parts that were null, so the entity now refers to
            // the objects its child view models edit, and existing parts stay unchanged.
            if (this.WasteDischargeDetail == null && this.WasteDischarge != null)
            {
                this.WasteDischargeDetail = this.WasteDischarge.Entity;
            }

            // After this line OilRecord is the new child's entity, so the AddDischargeQty delegate
            // checks the waste type code on that entity.
            if (OilRecord == null)
            {
                this.OilRecord = this.OilRecordDetail.Entity;
            }

            if (this.InternalWasteDischarge == null && this.InternalWasteDetail != null)
            {
                this.InternalWasteDischarge = this.InternalWasteDetail.Entity;
            }           
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Each child is cleaned up and then set to null, so a second call skips it. Base cleanup
        /// runs last, after the children are released.
        /// </summary>
        public override void Cleanup()
        {
            if (this.WasteDischarge != null)
            {
                this.WasteDischarge.Cleanup();
                this.WasteDischarge = null;
            }

            if (this.OilRecordDetail != null)
            {
                this.OilRecordDetail.Cleanup();
                this.OilRecordDetail = null;
            }

            if (this.InternalWasteDetail != null)
            {
                this.InternalWasteDetail.Cleanup();
                this.InternalWasteDetail = null;
            }

            base.Cleanup();
        }

        #endregion

    }
}
