/*
 * Wraps a vessel office service detail. Its date setters use the conditional dirty marker, and it
 * exposes commands that are built lazily. The company details are fetched asynchronously with a
 * fresh cancellation token and cached after the first call. The stakeholder dialog is opened for
 * the service company. Cleanup releases the cached company wrapper and the command instances, then
 * defers to the base.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOfficeServiceDetailViewModel : BaseEntityWrapper<VesselOfficeServiceDetail>
    {
        /// <summary>
        /// Cached company details, filled by GetCompanyDetailById. Cleanup cleans it and sets it to
        /// null, so a later call fetches again.
        /// </summary>
        private CompanyEntityDetailsViewModel _companyDetail;

        // Property ValidFromDate of type Nullable<DateTime>.
        public Nullable<DateTime> ValidFromDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.ValidFromDate); }
            set
            {
                if (Entity != null)
                {
                    OnValidFromDateChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ValidFromDate, value))
                    {
                        Entity.ValidFromDate = value;
                        AddConditionalIsDirty();
                        OnValidFromDateChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }

        // Property ValidToDate of type Nullable<DateTime>.
        public Nullable<DateTime> ValidToDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.ValidToDate); }
            set
            {
                if (Entity != null)
                {
                    OnValidToDateChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;
                        AddConditionalIsDirty();
                        OnValidToDateChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }


        private RelayCommand<string> _getCompanyDetailCommand;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            // Built on first access and reused after that. Cleanup clears the backing field, so
            // the next access builds a new command.
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }


        private RelayCommand _navigateToAssignedStakeholderDialogCommand;
        public RelayCommand NavigateToAssignedStakeholderDialogCommand
        {
            get { return _navigateToAssignedStakeholderDialogCommand ?? (_navigateToAssignedStakeholderDialogCommand = new RelayCommand(NavigateToAssignedStakeholderDialog)); }
        }

        /// <summary>
        /// Returns at once when CompanyDetail is already set, so repeated calls do not fetch again.
        /// </summary>
        private async Task GetCompanyDetailById(string companyId)
        {
            if (CompanyDetail == null)
            {
                // The busy count goes up before the try and comes down in finally, so it stays
                // balanced on success, cancellation or error.
                AddIsBusy();
                EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails company = null;
                try
                {
                    // Release last cancel token
                    ReleaseCurrentCancelationToken();

                    // Get cancel token
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    // Any exception other than cancellation propagates after RemoveIsBusy, and
                    // CompanyDetail stays null.
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // After a cancellation, company is still null, yet a wrapper is built around it.
                // CompanyDetail then becomes non-null and later calls skip the fetch.
                CompanyDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }
        }
        /// <summary>
        /// Does nothing when ServiceCompanyId is blank. Otherwise it passes ServiceCompanyId to the
        /// dialog as AccountingCompanyId.
        /// </summary>
        private void NavigateToAssignedStakeholderDialog()
        {
            if (!string.IsNullOrWhiteSpace(ServiceCompanyId))
            {
                CommonViewNavigationParameter parameter = new CommonViewNavigationParameter()
                {
                    AccountingCompanyId = ServiceCompanyId,
                };
                VMService.ModuleNavigationService.Common.NavigateCommonAssignedStakeholderDialog(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Cleans the child wrapper first, then clears the command fields so they can be rebuilt,
        /// and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                CompanyDetail = null;
            }
            _navigateToAssignedStakeholderDialogCommand = null;
            _getCompanyDetailCommand = null;
            base.Cleanup();
        }

    }

}
