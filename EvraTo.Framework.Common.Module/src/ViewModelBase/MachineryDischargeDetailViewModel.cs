/*
 * Wraps a machinery discharge record for editing and owns three child view models: waste
 * discharge, oil record and internal waste discharge. OnInitialised builds each child from the
 * record's related data, or creates a new one and writes it back. Validate combines the children's
 * results with the base result. ExecuteSave first attaches the internal waste data and copies its
 * quantity onto the oil record, then saves through the vessel service, and calls RestoreOnFaliure
 * when the response reports failure. Cleanup tears the children down before the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts;

    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;

    public partial class MachineryDischargeDetailViewModel : BaseEntityWrapper<MachineryDischargeDetail>
    {
        #region Fields
        /// <summary>
        /// Delegate field that other code can set; in this file it is only cleared, in Cleanup.
        /// </summary>
        public Func<bool> ValidateInternalWasteDetail = null;

        /// <summary>
        /// Set to true as the last step of OnInitialised.
        /// </summary>
        private bool _isInitialise;
        private WasteDischargeDetailViewModel _wasteDischarge;
        private OilRecordViewModel _oilRecordDetail;
        private InternalWasteDischargeViewModel _internalWasteDetail;
        private bool? _isInternalTransfer;
        #endregion
        private bool _isVoyIdApplicable;

        #region Private Methods

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // Blank VoyId is an error only while IsVoyIdApplicable is true: with it true and VoyId
            // "  " the rule returns the message, and returning null means valid.
            this.AddPropertyValidation(() => this.VoyId,
              () =>
              {
                  if (IsVoyIdApplicable && string.IsNullOrWhiteSpace(this.VoyId))
                  {
                      return "Voyage number cannot be blank";
                  }
                  return null;
              });
        }

        #endregion
        #region Override Methods
        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override bool Validate()
        {
            var validationPassed = true;
            // Each child's Validate runs before the running result is checked, so every child
            // reports its own errors even after an earlier one failed; a missing child counts as a
            // failure.
            validationPassed = (WasteDischarge != null && WasteDischarge.Validate()) && validationPassed;
            validationPassed = (OilRecordDetail != null && OilRecordDetail.Validate()) && validationPassed;
            // The internal waste child only affects the result when IsInternalWasteValidate is
            // set; otherwise its state is ignored.
            if (IsInternalWasteValidate)
            {
                validationPassed = (InternalWasteDetail != null && InternalWasteDetail.Validate()) && validationPassed;
            }
            // base.Validate is evaluated first, so base rules always run as well.
            return base.Validate() && validationPassed;
        }

        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<UpdateResponse<MachineryDischargeDetail>> ExecuteSave(MachineryDischargeDetail entity, CancellationToken token)
        {
            // Starts as null and is not assigned by UpdateInternalDischargeDetailsBeforeSave, so a
            // restore after a failed save sets the record's InternalWasteDischarge to null.
            InternalWasteDischarge internalWasteDetails = null;
            UpdateInternalDischargeDetailsBeforeSave(entity, ref internalWasteDetails);
            var response = await VMService.DataService.VesselServiceCoreAPI.SaveMachineryWasteDetail(entity, true, token);
            if (!response.OperationSuccess)
            {
                // Only a response with OperationSuccess false triggers the restore; the response
                // is returned either way.
                RestoreOnFaliure(entity, ref internalWasteDetails);
            }
            return response;
        }

        /// <summary>
        /// Gets the success create message.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        protected override string GetSuccessCreateMessage(MachineryDischargeDetail entity)
        {
            const string message = "{0} created successfully";
            // A null or false IsOws picks the sludge label and true picks the bilge water label,
            // so IsOws true gives "ER Oily Bilge Water Discharge created successfully".
            var name = !entity.IsOws.HasValue || !entity.IsOws.Value ? "ER Oil Residue (Sludge) Discharge" : "ER Oily Bilge Water Discharge";
            return string.Format(message, name);
        }

        /// <summary>
        /// Gets the success save message.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        protected override string GetSuccessSaveMessage(MachineryDischargeDetail entity)
        {
            const string message = "{0} updated successfully";
            var name = !entity.IsOws.HasValue || !entity.IsOws.Value ? "ER Oil Residue (Sludge) Discharge" : "ER Oily Bilge Water Discharge";
            return string.Format(message, name);
        }
        #endregion

        #region Methods


        /// <summary>
        /// Initialiseds the waste discharge.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            // Each child wraps the record's existing related entity when present, or a new one
            // otherwise, and shares this instance's navigation context and dirty-marking flag.
            WasteDischarge = WasteDischargeDetail != null
                ? new WasteDischargeDetailViewModel(WasteDischargeDetail, this.NavigationContext, this.IsMarkDirty, true)
                : new WasteDischargeDetailViewModel(this.NavigationContext, this.IsMarkDirty, true);
            OilRecordDetail = OilRecord != null
                ? new OilRecordViewModel(OilRecord, this.NavigationContext, this.IsMarkDirty) 
                : new OilRecordViewModel(this.NavigationContext, this.IsMarkDirty);
            InternalWasteDetail = InternalWasteDischarge != null
                ? new InternalWasteDischargeViewModel(InternalWasteDischarge, this.NavigationContext, this.IsMarkDirty) 
                : new InternalWasteDischargeViewModel(this.NavigationContext, this.IsMarkDirty);
            // New child entities are written back onto the record so they travel with it on save;
            // the internal waste entity is not, and is attached only in
            // UpdateInternalDischargeDetailsBeforeSave.
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }
            if (OilRecord == null && OilRecordDetail != null)
            {
                OilRecord = OilRecordDetail.Entity;
            }
        }


        /// <summary>
        /// Updates the internal discharge details before save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="internalWasteDetails">The internal waste details.</param>
        private void UpdateInternalDischargeDetailsBeforeSave(MachineryDischargeDetail entity,
            ref InternalWasteDischarge internalWasteDetails)
        {
            if (InternalWasteDetail != null && IsInternalWasteValidate)
            {
                entity.InternalWasteDischarge = InternalWasteDetail.Entity;
            }
            // Copies the internal transfer quantity onto the oil record, for example
            // FromDischargeQty 2.5 sets DischargedQuantity to 2.5; it relies on OilRecordDetail
            // having been created during initialisation.
            if (entity != null && InternalWasteDetail != null && InternalWasteDetail.FromDischargeQty != null && IsInternalWasteValidate)
            {
                OilRecordDetail.DischargedQuantity = InternalWasteDetail.FromDischargeQty.Value;
            }
        }

        /// <summary>
        /// Restores the on faliure.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="internalWasteDetails">The internal waste details.</param>
        private void RestoreOnFaliure(MachineryDischargeDetail entity,
            ref InternalWasteDischarge internalWasteDetails)
        {
            // Restores only when the record is not internal and its attached internal discharge
            // has a blank EidId.
            if (entity != null && !entity.IsInternal && entity.InternalWasteDischarge != null && string.IsNullOrWhiteSpace(entity.InternalWasteDischarge.EidId))
            {
                entity.InternalWasteDischarge = internalWasteDetails;
            }
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// Clean up all the object/object that were created during the lifecycle of the ViewModel.
        /// </summary>
        public override void Cleanup()
        {
            // Clears the delegate so this instance no longer holds a reference to it.
            if (ValidateInternalWasteDetail != null)
            {
                ValidateInternalWasteDetail = null;
            }

            // Each child is cleaned up and dropped before base.Cleanup runs.
            if (WasteDischarge != null)
            {
                WasteDischarge.Cleanup();
                WasteDischarge = null;
            }
            if (OilRecordDetail != null)
            {
                OilRecordDetail.Cleanup();
                OilRecordDetail = null;
            }
            if (InternalWasteDetail != null)
            {
                InternalWasteDetail.Cleanup();
                InternalWasteDetail = null;
            }
            base.Cleanup();
        }
        #endregion

        #region OwnProperty
        public bool? IsOws
        {
            get { return Entity?.IsOws; }
            set
            {
                if (Entity != null)
                {
                    // The record is marked dirty only on an actual change, but the change
                    // notification is raised even when the value is unchanged; with no Entity the
                    // setter does nothing.
                    if (!Equals(Entity.IsOws, value))
                    {
                        Entity.IsOws = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsOws);
                }
            }
        }
        #endregion ownProperty

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Only existing records copy IsInternal into IsInternalTransfer; new records keep its
            // default.
            if (!IsNew)
            {
                IsInternalTransfer = IsInternal;
            }

            InitialisedWasteDischarge();
            AddValidations();

            // The flag is set only after the children and validations are in place.
            _isInitialise = true;
        }
    }
}
