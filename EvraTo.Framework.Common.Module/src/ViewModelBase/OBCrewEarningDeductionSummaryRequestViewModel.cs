/*
 * Wraps an earning and deduction summary request entity so its vessel, client, transaction month
 * and account status can be bound and edited. Each property reads from and writes to the wrapped
 * entity, flags the wrapper as dirty only on a real change, and raises a change notification.
 * Saving submits the wrapped entity to the vessel onboard crew service.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Codes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OBCrewEarningDeductionSummaryRequestViewModel : BaseEntityWrapper<OBCrewEarningDeductionSummaryRequest>
    {
        /// <summary>
        /// Like the other three properties, this reads null and ignores writes while no entity is
        /// wrapped.
        /// </summary>
        public string VesselId
        {
            get => this.Entity?.VesselId;
            set
            {
                if (this.Entity is object)
                {
                    // Object.Equals compares the values, so a write of the same value leaves the
                    // dirty state untouched.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, as long as an
                    // entity is wrapped.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string ClientId
        {
            get => this.Entity?.ClientId;
            set
            {
                if (this.Entity is object)
                {
                    if (!Object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }


        public DateTime? TransactionMonth
        {
            get => this.Entity?.TransactionMonth;
            set
            {
                if (this.Entity is object)
                {
                    // Both null counts as equal here, so writing null over a null month does not
                    // mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.TransactionMonth, value))
                    {
                        this.Entity.TransactionMonth = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TransactionMonth);
                }
            }
        }

        public OBAccountStatus? AccountStatus
        {
            get => this.Entity?.AccountStatus;
            set
            {
                if (this.Entity is object)
                {
                    if (!Object.Equals(this.Entity.AccountStatus, value))
                    {
                        this.Entity.AccountStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountStatus);
                }
            }
        }

        private bool _isSaved;

        /// <summary>
        /// Submits the wrapped Entity with false as the second argument, honouring the cancellation
        /// token.
        /// </summary>
        protected override async Task<UpdateResponse<OBCrewEarningDeductionSummaryRequest>> ExecuteSave(OBCrewEarningDeductionSummaryRequest entity, CancellationToken token)
        {
            await this.VMService.DataService.VesselOnboardCrewService.SubmitEarningDeductionDetail(this.Entity, false, token);
            // No update response is produced, so callers of the save always receive null.
            return await Task.FromResult<UpdateResponse<OBCrewEarningDeductionSummaryRequest>>(null);
        }
    }
}
