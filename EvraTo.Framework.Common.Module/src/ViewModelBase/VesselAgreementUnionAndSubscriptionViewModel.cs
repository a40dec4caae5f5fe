/*
 * Wraps a vessel agreement entity for editing and saving. The two date properties read through to
 * the entity and write back to it, marking the wrapper dirty only when the value really changes;
 * with no entity, reads give null and writes are dropped. ExecuteSave sends the entity to the
 * vessel service API. AddValidations registers per-property rules for the type, the number and the
 * two dates, and the end date rule also checks the end against the start.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAgreementUnionAndSubscriptionViewModel : BaseEntityWrapper<VesselAgreementUnionAndSubscription>
    {
        public DateTime? AgreementStartDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.AgreementStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable dates compare by value, so setting the same date again leaves
                    // the dirty state alone, while the change notice below is still raised.
                    if (!object.Equals(this.Entity.AgreementStartDate, value))
                    {
                        this.Entity.AgreementStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgreementStartDate);
                }
            }
        }

        public DateTime? AgreementEndDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.AgreementEndDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AgreementEndDate, value))
                    {
                        this.Entity.AgreementEndDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AgreementEndDate);
                }
            }
        }
        protected override Task<UpdateResponse<VesselAgreementUnionAndSubscription>> ExecuteSave(VesselAgreementUnionAndSubscription entity, CancellationToken token)
        {
            // The service task is returned as is, so its result, failures and cancellation reach
            // the caller unchanged.
            return VMService.DataService.VesselServiceCoreAPI.SaveVesselAgreement(entity, false, token);

        }

        private void AddValidations()
        {
            this.AddPropertyValidation(() => AgreementTypeDescription, () => string.IsNullOrWhiteSpace(AgreementTypeDescription) ? "Type cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => AgreementNumber, () => string.IsNullOrWhiteSpace(AgreementNumber) ? "Card number cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => AgreementStartDate, () => !AgreementStartDate.HasValue ? "Issue date cannot be blank." : string.Empty);
            // Checks run in order: a null end date fails first; then a start later than the end
            // fails, e.g. start day 10 and end day 9; equal dates pass, and a null start skips the
            // order check.
            this.AddPropertyValidation(() => AgreementEndDate, () => !AgreementEndDate.HasValue ? "End date cannot be blank." : AgreementStartDate.HasValue && AgreementStartDate > AgreementEndDate ? "End date cannot be less than start date." : string.Empty);
        }

    }
}
