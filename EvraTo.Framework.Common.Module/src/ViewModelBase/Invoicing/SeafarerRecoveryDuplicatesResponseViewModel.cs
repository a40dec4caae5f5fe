/*
 * Wraps one duplicate seafarer recovery row for display. Plain properties pass through to the
 * entity, and computed ones turn the stored recovery type and intercompany flag into text. Two
 * lazily built commands act on the row: one loads auxiliary details asynchronously into
 * AuxiliaryList while the view shows busy, and the other opens the invoice dialog for a given row.
 * Cleanup releases the loaded list and the cached commands before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    public partial class SeafarerRecoveryDuplicatesResponseViewModel : BaseEntityWrapper<SeafarerRecoveryDuplicatesResponse>
    {
        /// <summary>
        /// Holds the auxiliary detail rows loaded by ShowAuxDetails; Cleanup empties this list and
        /// then drops it.
        /// </summary>
        List<Lookup> _auxiliaryList;
        /// <summary>
        /// Cache for the command; it is created on first read of its property and set back to null
        /// in Cleanup.
        /// </summary>
        RelayCommand<string> _showAuxDetailCommand;
        RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel> _showInvoiceDetailsCommand;
        public int? InvStatus
        {
            get { return Entity?.InvStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvStatus, value))
                    {
                        Entity.InvStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvStatus);
                }
            }
        }

        public int? AuxCount
        {
            get { return Entity?.AuxCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxCount, value))
                    {
                        Entity.AuxCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCount);
                }
            }
        }

        public decimal? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public bool? Intercompany
        {
            get { return Entity?.Intercompany; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Intercompany, value))
                    {
                        Entity.Intercompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Intercompany);
                }
            }
        }

        public string CompanyRecoveryType
        {
            get
            {
                // Compares the stored recovery type against the type codes registered for Manager,
                // Charterer and Owner, in that order. The first match returns that member's enum
                // name, and a code matching none of the three returns null.
                if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Manager).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Manager));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Charterer).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Charterer));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Owner).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Owner));
                }
                else
                {
                    return null;
                }
            }
        }

        public string IntercompanyFilter
        {
            get {
                // Only true gives "Yes"; false and null both give "No", so rows with an unknown
                // flag are grouped with the non-intercompany rows.
                if(Entity.Intercompany == true)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        public RelayCommand<string> ShowAuxDetailCommand
        {
            get
            {
                // Built on first access and reused afterwards; if this property is read again
                // after Cleanup, a new command is created.
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
            }
        }
        public RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<SeafarerRecoveryDuplicatesResponseViewModel>(ShowInvoiceDetails));
            }
        }

        async void ShowAuxDetails(string seafarerRecoveryId)
        {
            // Swaps the current cancellation token for a new one before the request and passes the
            // new token to the API call. A cancelled request leaves AuxiliaryList as it was. The
            // finally block removes the busy mark added by AddIsBusy whether the call succeeds, is
            // cancelled or throws.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                AuxiliaryList = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryAuxDetailsByFcrId(seafarerRecoveryId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// selectedInvoice is the command argument and can be a different row from this one. Its
        /// accounting company and voucher number identify the invoice, no header id is passed, and
        /// ShowVchat is set to true.
        /// </summary>
        public void ShowInvoiceDetails(SeafarerRecoveryDuplicatesResponseViewModel selectedInvoice)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "AccountingCompanyId", selectedInvoice.InvCoyId },
                { "VoucherNo", selectedInvoice.InvVoucher },
                { "InvoiceHeaderId", null },
                { "ShowVchat", true }
            };

            VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext,
            parameters);
        }
        public override void Cleanup()
        {
            // The list is cleared before it is dropped, so any other holder of the same list sees
            // it empty. The commands are then nulled and the base cleanup runs last.
            if(_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }
            _showAuxDetailCommand = null;
            _showInvoiceDetailsCommand = null;
            base.Cleanup();
        }
    }
}
