/*
 * Wraps an EntityOrderDeliveryDetails entity so views can bind to it. Each entity property reads
 * through to the wrapped Entity, and on set it writes the value back, marks the wrapper dirty only
 * when the value really differs, and raises a change notification. GetCompanyDetailCommand starts
 * an asynchronous fetch of the supplier company keyed by CompanyInfo.CompanyId, tracks busy state
 * and a cancellation token around it, and stores the result in Company. Cleanup releases Company
 * and the cached command before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderDeliveryDetailsViewModel : BaseEntityWrapper<EntityOrderDeliveryDetails>
    {
        #region Private Varibales

        /// <summary>
        /// Backing field for Company. It is filled either by the fetch or with an empty view model,
        /// and it is cleaned up by this class in Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _company;
        private RelayCommand _getCompanyDetailCommand;

        #endregion

        #region Public EntityOrderDeliveryDetails

        /// <summary>
        /// All the entity properties below follow one pattern. The getter yields null when there is
        /// no Entity, and the setter silently drops the value in that case.
        /// </summary>
        public DateTime? ExpectedDate
        {
            get
            {
                return this.Entity?.ExpectedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Nullable Equals treats null against null as equal, so setting null over null
                    // is not counted as a change.
                    if (!this.Entity.ExpectedDate.Equals(value))
                    {
                        this.Entity.ExpectedDate = value;

                        // Only a value that really differs reaches the dirty marking. Rewriting
                        // the same value leaves the dirty state alone.
                        this.AddConditionalIsDirty();
                    }

                    // This is raised whenever an Entity exists, even if nothing changed, so
                    // bindings are refreshed on every set.
                    this.RaisePropertyChanged(() => this.ExpectedDate);
                }
            }
        }

        public DateTime? ReceivedDate
        {
            get
            {
                return this.Entity?.ReceivedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!this.Entity.ReceivedDate.Equals(value))
                    {
                        this.Entity.ReceivedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReceivedDate);
                }
            }
        }

        public string PsoId
        {
            get
            {
                return this.Entity?.PsoId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals accepts null on either side, so clearing or first setting a
                    // string does not throw.
                    if (!object.Equals(this.Entity.PsoId, value))
                    {
                        this.Entity.PsoId = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PsoId);
                }
            }
        }

        public string OrderPreviousStatus
        {
            get
            {
                return this.Entity?.OrderPreviousStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderPreviousStatus, value))
                    {
                        this.Entity.OrderPreviousStatus = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderPreviousStatus);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return this.Entity?.StatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string PreviouStatusDescription
        {
            get
            {
                return this.Entity?.PreviouStatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PreviouStatusDescription, value))
                    {
                        this.Entity.PreviouStatusDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PreviouStatusDescription);
                }
            }
        }

        public EntitySupplierDeliveryDetails CompanyInfo
        {
            get
            {
                return this.Entity?.CompanyInfo;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This uses whatever equality EntitySupplierDeliveryDetails defines, so a
                    // different instance with equal contents may not count as a change.
                    if (!object.Equals(this.Entity.CompanyInfo, value))
                    {
                        this.Entity.CompanyInfo = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyInfo);
                }
            }
        }

        public RelayCommand GetCompanyDetailCommand
        {
            get
            {
                // The command is created lazily and cached. Cleanup nulls it, so the next access
                // after cleanup builds a fresh one.
                return this._getCompanyDetailCommand ?? (this._getCompanyDetailCommand = new RelayCommand(this.GetCompanyDetail));
            }
        }

        #endregion


        /// <summary>
        /// Starts loading the supplier company for CompanyId.
        /// </summary>
        private void GetCompanyDetail()
        {
            // The task is kept but not awaited, so the command returns at once while the fetch
            // continues.
            var task = GetCompanyDetailId();
        }

        private async System.Threading.Tasks.Task GetCompanyDetailId()
        {
            // The company is fetched only when there is a non-blank CompanyId and no Company is
            // loaded yet. A Company already loaded is kept; otherwise an empty one is set.
            if (this.CompanyInfo != null && !string.IsNullOrWhiteSpace(this.CompanyInfo.CompanyId) && this.Company == null)
            {
                CompanyEntityDetails companyEntity = null;
                this.AddIsBusy();
                // Any current token is released before a new one is created for this fetch.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                try
                {
                    // If the fetch is cancelled, the exception is swallowed and companyEntity
                    // stays null. That case falls through to the empty Company below.
                    companyEntity = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(this.CompanyInfo.CompanyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // This is paired with AddIsBusy, and running it in finally keeps the busy
                    // count balanced even when the call throws.
                    this.RemoveIsBusy();
                }

                // For example, a CompanyId of "ABC" that returns nothing still ends with an empty
                // Company rather than null. A blank CompanyId such as "  " skips the fetch
                // entirely.
                if (companyEntity != null)
                {
                    this.Company = new CompanyEntityDetailsViewModel(companyEntity, this.NavigationContext);
                }
                else
                {
                    this.Company = new CompanyEntityDetailsViewModel(this.NavigationContext);
                }
            }
            else if (this.Company == null)
            {
                // Reached when CompanyInfo is missing or its id is blank. This guarantees that
                // Company is non-null after the call, while an existing Company is never replaced.
                this.Company = new CompanyEntityDetailsViewModel(this.NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // The owned Company view model is cleaned up before the reference is dropped, and
            // base.Cleanup runs last.
            if (this._company != null)
            {
                _company.Cleanup();
                this._company = null;
            }

            this._getCompanyDetailCommand = null;

            base.Cleanup();
        }

        public CompanyEntityDetailsViewModel Company
        {
            get { return _company; }
            // The setter always raises a change and never marks the wrapper dirty, because Company
            // is not stored in the wrapped entity.
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }
    }
}
