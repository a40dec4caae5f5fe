using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editable wrapper over VesselManagementCompanyDetail. Properties use the same write-through
    /// pattern as the machinery model: assignments are dropped when Entity is null, the record is
    /// marked dirty only on a real change, and PropertyChanged is raised on every assignment.
    /// </summary>
    public class VesselManagementCompanyDetailViewModel : BaseEntityWrapper<VesselManagementCompanyDetail>
    {
        #region fields
        /// <summary>
        /// Holds the result of the last completed server check for AuxiliaryCode. The AuxiliaryCode
        /// validation rule reads it.
        /// </summary>
        bool _isVccShortCodeDuplicate;
        #endregion

        #region Properties 
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string ManagementCompanyId
        {
            get { return this.Entity?.ManagementCompanyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ManagementCompanyId, value))
                    {
                        this.Entity.ManagementCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ManagementCompanyId);
                }
            }
        }

        public string CompanyName
        {
            get { return this.Entity?.CompanyName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        public string AlternateCode
        {
            get { return this.Entity?.AlternateCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AlternateCode, value))
                    {
                        this.Entity.AlternateCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AlternateCode);
                }
            }
        }

        public string AuxiliaryCode
        {
            get { return this.Entity?.AuxiliaryCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AuxiliaryCode, value))
                    {
                        this.Entity.AuxiliaryCode = value;
                        this.AddConditionalIsDirty();
                        // The server check starts only on a real change. It runs after the record
                        // is marked dirty and before PropertyChanged is raised, so entering the
                        // same code again does not query the server.
                        OnAuxiliaryCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.AuxiliaryCode);
                }
            }
        }

        public string CompanyAddress
        {
            get { return this.Entity?.CompanyAddress; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyAddress, value))
                    {
                        this.Entity.CompanyAddress = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyAddress);
                }
            }
        }

        public string CompanyTown
        {
            get { return this.Entity?.CompanyTown; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyTown, value))
                    {
                        this.Entity.CompanyTown = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyTown);
                }
            }
        }

        public string CompanyState
        {
            get { return this.Entity?.CompanyState; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyState, value))
                    {
                        this.Entity.CompanyState = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyState);
                }
            }
        }

        public string CompanyPostCode
        {
            get { return this.Entity?.CompanyPostCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompanyPostCode, value))
                    {
                        this.Entity.CompanyPostCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompanyPostCode);
                }
            }
        }

        public string CountryID
        {
            get { return this.Entity?.CountryID; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryID, value))
                    {
                        this.Entity.CountryID = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryID);
                }
            }
        }

        public string CurrencyId
        {
            get { return this.Entity?.CurrencyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        public string CountryDescription
        {
            get { return this.Entity?.CountryDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CountryDescription, value))
                    {
                        this.Entity.CountryDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CountryDescription);
                }
            }
        }

        public string CurrencyDescription
        {
            get { return this.Entity?.CurrencyDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CurrencyDescription, value))
                    {
                        this.Entity.CurrencyDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyDescription);
                }
            }
        }
        #endregion

        #region Constructors
        public VesselManagementCompanyDetailViewModel(VesselManagementCompanyDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselManagementCompanyDetailViewModel(VesselManagementCompanyDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselManagementCompanyDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VesselManagementCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselManagementCompanyDetail(), context, true, isStartMarkingDirty)
        {
        }
        
        public VesselManagementCompanyDetailViewModel()
        {
        }
        #endregion

        #region SharedProperties
        private void OnAuxiliaryCodeChanged()
        {
            // The task is not awaited. The setter returns at once, and the duplicate flag, alert
            // and re-validation follow when the server answers.
            var taskHandle = CheckShortCodeExist();
        }

        public bool IsVccShortCodeDuplicate
        {
            get { return _isVccShortCodeDuplicate; }
            // Set raises PropertyChanged only when the flag actually changes.
            set { this.Set(() => this.IsVccShortCodeDuplicate, ref _isVccShortCodeDuplicate, value); }
        }

        private async Task CheckShortCodeExist()
        {
            // A null or empty code skips the server call and leaves the flag as it was. The
            // blank-code rule reports first in that case. Whitespace-only codes pass this test and
            // are sent to the server.
            if(string.IsNullOrEmpty(AuxiliaryCode))
            {
                return;
            }
            this.AddIsBusy();
            // A fresh token is created for each request, after the current one is released.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                // A cancelled request leaves the flag unchanged. The alert and re-validation below
                // still run on that earlier value.
                IsVccShortCodeDuplicate = await VMService.DataService.AccountsServiceCoreAPI.CheckVesselShortNameExist(AuxiliaryCode, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is released in finally, so the busy state ends on cancellation or
                // any other exception.
                this.RemoveIsBusy();
            }

            if (IsVccShortCodeDuplicate)
            {
                VMService.DialogService.Alert("AUX code already exists.");
            }

            // Re-validates only when IsValidated is set, so the AuxiliaryCode message picks up the
            // new flag.
            if (IsValidated)
                Validate();
        }

        /// <summary>
        /// No constructor here calls this, so the rules exist only after the owner calls it. Each
        /// rule returns string.Empty to mean no error.
        /// </summary>
        public void CreateValidations()
        {
            this.AddPropertyValidation(() => this.CompanyName,
                () => string.IsNullOrWhiteSpace(this.CompanyName) ? "Company name cannot be blank" : string.Empty);
           
            this.AddPropertyValidation(() => this.CountryID,
               () => string.IsNullOrWhiteSpace(this.CountryID) ? "Country cannot be blank." : string.Empty);

            // Checks run in order and the first match wins: blank, then duplicate, then length.
            // For example, "AB" not flagged as duplicate gives the minimum-length message. "  "
            // gives the blank message. " AB" passes the length check because spaces count.
            this.AddPropertyValidation(() => this.AuxiliaryCode,
                () => string.IsNullOrWhiteSpace(this.AuxiliaryCode) ? "AUX code cannot be blank." :
                this.IsVccShortCodeDuplicate ? "AUX code already exists." :
                this.AuxiliaryCode?.Length < 3 ? "AUX code should be of minimum 3 characters." : string.Empty);


            this.AddPropertyValidation(() => this.CurrencyId,
               () => string.IsNullOrWhiteSpace(this.CurrencyId) ? "Currency cannot be blank." : string.Empty);
        }
        #endregion
    }
}
