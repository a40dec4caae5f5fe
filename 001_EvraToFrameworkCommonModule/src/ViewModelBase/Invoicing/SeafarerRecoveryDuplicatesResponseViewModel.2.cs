using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Models;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// One row of a duplicate recovery result. Besides the wrapped fields it holds the auxiliary
    /// lookups loaded on demand and the command that opens the linked invoice.
    /// </summary>
    public class SeafarerRecoveryDuplicatesResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse>
    {
       private List<Lookup> _auxiliaryList;
       /// <summary>
       /// Filled only by ShowAuxDetails, which replaces the whole list. Set raises PropertyChanged
       /// only when the reference changes, and List gives no change notifications, so adding items
       /// to the existing list would not reach the view.
       /// </summary>
       public List<Lookup> AuxiliaryList
       {
           get
           {
               return _auxiliaryList;
           }
           set
           {
               Set(() => AuxiliaryList, ref _auxiliaryList, value);
           }
       }

       public string DuplicateRecoveryId
        {
            get
            {
                return Entity?.DuplicateRecoveryId;
            }
            set
            {
                // Same pattern in every wrapped property here: with no Entity the value is dropped
                // silently; dirty is marked only when the value differs, yet PropertyChanged is
                // raised on each assignment.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DuplicateRecoveryId, value))
                    {
                        Entity.DuplicateRecoveryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DuplicateRecoveryId);
                }
            }
        }

       public string InvoiceNumber
        {
            get
            {
                return Entity?.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

       public string InvCoyId
        {
            get
            {
                return Entity?.InvCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvCoyId, value))
                    {
                        Entity.InvCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvCoyId);
                }
            }
        }

       public string InvVoucher
        {
            get
            {
                return Entity?.InvVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvVoucher, value))
                    {
                        Entity.InvVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvVoucher);
                }
            }
        }

       public Nullable<Int32> InvStatus
        {
            get
            {
                return Entity?.InvStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvStatus, value))
                    {
                        Entity.InvStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvStatus);
                }
            }
        }

       public string RecoveryType
        {
            get
            {
                return Entity?.RecoveryType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryType, value))
                    {
                        Entity.RecoveryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryType);
                }
            }
        }

       public string RecoveryCompanyId
        {
            get
            {
                return Entity?.RecoveryCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryCompanyId, value))
                    {
                        Entity.RecoveryCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompanyId);
                }
            }
        }

       public string RecoveryCompany
        {
            get
            {
                return Entity?.RecoveryCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryCompany, value))
                    {
                        Entity.RecoveryCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompany);
                }
            }
        }

       public string SeafarerName
        {
            get
            {
                return Entity?.SeafarerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeafarerName, value))
                    {
                        Entity.SeafarerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeafarerName);
                }
            }
        }

       public string PCN
        {
            get
            {
                return Entity?.PCN;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

       public string RecoveryAccount
        {
            get
            {
                return Entity?.RecoveryAccount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAccount, value))
                    {
                        Entity.RecoveryAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAccount);
                }
            }
        }

       public string RecoveryAccDesc
        {
            get
            {
                return Entity?.RecoveryAccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAccDesc, value))
                    {
                        Entity.RecoveryAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAccDesc);
                }
            }
        }

       public string RecoveryAction
        {
            get
            {
                return Entity?.RecoveryAction;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAction, value))
                    {
                        Entity.RecoveryAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAction);
                }
            }
        }

       public string ActionDescription
        {
            get
            {
                return Entity?.ActionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActionDescription, value))
                    {
                        Entity.ActionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionDescription);
                }
            }
        }

       public Nullable<Int32> AuxCount
        {
            get
            {
                return Entity?.AuxCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxCount, value))
                    {
                        Entity.AuxCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCount);
                }
            }
        }

       public Nullable<decimal> Amount
        {
            get
            {
                return Entity?.Amount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

       public string Currency
        {
            get
            {
                return Entity?.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

       public string CrewTypeId
        {
            get
            {
                return Entity?.CrewTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewTypeId, value))
                    {
                        Entity.CrewTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTypeId);
                }
            }
        }

       public string CrewTypeDescription
        {
            get
            {
                return Entity?.CrewTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewTypeDescription, value))
                    {
                        Entity.CrewTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTypeDescription);
                }
            }
        }

       public string ServiceTypeId
        {
            get
            {
                return Entity?.ServiceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceTypeId, value))
                    {
                        Entity.ServiceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceTypeId);
                }
            }
        }

       public string ServiceTypeDescription
        {
            get
            {
                return Entity?.ServiceTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceTypeDescription, value))
                    {
                        Entity.ServiceTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceTypeDescription);
                }
            }
        }

       public Nullable<Boolean> Intercompany
        {
            get
            {
                return Entity?.Intercompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Intercompany, value))
                    {
                        Entity.Intercompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Intercompany);
                }
            }
        }

        /// <summary>
        /// Maps the stored recovery type code to a CompanyTypeEnum name for three recovery kinds;
        /// any other code, including null, gives null. Unlike the wrapped properties it reads
        /// Entity without a null check, so an entity is required.
        /// </summary>
        public string CompanyRecoveryType
        {
            get
            {
                // Each branch compares against the TypeCode in the RechargeRecoveryType metadata
                // of one member, looked up again on every read. Branches are tried in order, so if
                // two members shared a TypeCode the earlier one would win. String == is ordinal,
                // so a difference in case or padding gives no match.
                if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumMetadata<EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum, EvraTo.DataServices.Shared.DataAttributes.RechargeRecoveryType>(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SeafarerToBeReimbursed).TypeCode == this.Entity.RecoveryType)
                {
                    // Returns the enum member name obtained through its key value, not a display
                    // description.
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.SeafarerToBeReimbursed));
                }
                else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumMetadata<EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum, EvraTo.DataServices.Shared.DataAttributes.RechargeRecoveryType>(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum.CrewAccidentInsurance).TypeCode == this.Entity.RecoveryType)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.CrewAccidentInsurance));
                }else if (EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumMetadata<EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum, EvraTo.DataServices.Shared.DataAttributes.RechargeRecoveryType>(EvraTo.DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SeafarerCompensationInsurance).TypeCode == this.Entity.RecoveryType)
                {
                    return EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.SeafarerCompensationInsurance));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Null and false both show No; only true shows Yes. Reads Entity without a null check.
        /// </summary>
        public string IntercompanyFilter
        {
            get {
                return this.Entity.Intercompany == true ? "Yes" : "No";  }
        }
        #region [ Constructor ]

        /// <summary>
        /// Existing entities pass false as the third base argument, while the context-only chain
        /// builds a new entity and passes true. No validation rules are added in this class.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
            { }

        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
            {  }

        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse(), context, true, isStartMarkingDirty, true)
        { }

        public SeafarerRecoveryDuplicatesResponseViewModel()
            : base()
        { }

        #endregion

       #region [ RelayCommands ]

        /// <summary>
        /// Created lazily and kept for the life of the instance; Cleanup nulls it, so a later read
        /// builds a new command.
        /// </summary>
        RelayCommand<string> _showAuxDetailCommand;
        /// <summary>
        /// Loads the auxiliary details of a recovery
        /// </summary>
        public RelayCommand<string> ShowAuxDetailCommand
        {
            get
            {
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
            }
        }

        /// <summary>
        /// The command parameter is the row to open, which need not be this instance.
        /// </summary>
        RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel> _showInvoiceDetailsCommand;
        /// <summary>
        /// Opens the invoice of the selected recovery
        /// </summary>
        public RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel>(ShowInvoiceDetails));
            }
        }

        #endregion

        #region [ Private Methods ]
        /// <summary>
        /// Being async void, the caller cannot await it, and an exception other than cancellation
        /// escapes to the synchronization context instead of being caught here. The earlier token
        /// is released before a new one is created, so only the latest lookup's token is current.
        /// </summary>
        private async void ShowAuxDetails(string seafarerRecoveryId)
        {
            this.ReleaseCurrentCancelationToken();

            var token = this.CreateCurrentCancelationToken();

            // The busy counter is raised before the try and lowered in finally, so it stays
            // balanced on success, cancellation and failure.
            this.AddIsBusy();

            try
            {
                // On cancellation the assignment never happens, so AuxiliaryList keeps what it
                // held before; the exception is swallowed below.
                this.AuxiliaryList = await this.VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryAuxDetailsByFcrId(seafarerRecoveryId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Uses the row passed in, which must not be null. The dialog receives only company id and
        /// voucher number, with the header id passed as null. The keys are plain strings, so they
        /// must match the names the dialog reads; a typo is not caught at compile time.
        /// </summary>
        public void ShowInvoiceDetails(SeafarerRecoveryDuplicatesResponseViewModel selectedInvoice)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", selectedInvoice.InvCoyId },
                { "VoucherNo", selectedInvoice.InvVoucher},
                { "InvoiceHeaderId", null },
                { "ShowVchat", true }
            };
            // Opens the dialog with this instance's navigation context, even when the selected row
            // is a different instance.
            this.VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(this.NavigationContext, parameters);
        }
        #endregion

        #region [ Cleanup ]

        /// <summary>
        /// Clears the list instance before dropping it, so anything still holding that reference
        /// sees it empty. Commands are nulled so their getters would rebuild them; base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            _showAuxDetailCommand = null;
            _showInvoiceDetailsCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
