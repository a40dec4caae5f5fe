/*
 * Side panel for a payroll contract that holds a child attachment list. Each refresh with a
 * non-null contract builds a new `ContractAttachementCollectionViewModel` bound to that contract's
 * id and starts its load. `Cleanup` tears down the child before the base class.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class ContractSideDetailsViewModel : BaseDetailsViewModel<PayrollContractMain>
    {
        private ContractAttachementCollectionViewModel _attachementDetail;
        public ContractAttachementCollectionViewModel AttachementDetail
        {
            get
            {
                return _attachementDetail;
            }
            set
            {
                Set(() => AttachementDetail, ref _attachementDetail, value);
            }
        }

        public ContractSideDetailsViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        protected override async Task Refresh(PayrollContractMain entity, CancellationToken token)
        {
            if (entity != null)
            {
                // A new child replaces the previous one on every refresh, so the attachment list
                // always matches the contract passed in.
                this.AttachementDetail = new ContractAttachementCollectionViewModel(NavigationContext, entity.ContractId);
                AttachementDetail.Refresh();
            }
        }

        protected override void Reset()
        {
            
        }


        /// <summary>
        /// Lets an outside caller push a contract into the panel. The task returned by `Refresh` is
        /// not awaited here.
        /// </summary>
        public void RefreshSideList(PayrollContractMain payrollContract, CancellationToken token)
        {
            this.Refresh(payrollContract, token);
        }

        public override void Cleanup()
        {
            // The child is cleaned up first and then set to null through the property, so bindings
            // see that it has gone.
            if (AttachementDetail != null)
            {
                AttachementDetail.Cleanup();
                AttachementDetail = null;
            }

            base.Cleanup();
        }
    }
}
