/*
 * Builds the voucher header for the data-entry tab from one ledger transaction line and the tab's
 * parameter entity. It wraps that header in a header view model and stores it in _voucher. If the
 * line, the parameter, its entity or the company details is null, the method does nothing and
 * _voucher keeps its earlier value.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using Telerik.Windows.Controls.Spreadsheet.Documents.Model;
using System.Windows;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        private void SetVoucherHeaderDetails(GeneralLedgerTransactionLine voucher)
        {
            if (voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                // This writes back to the passed line: a missing status becomes the Open key, so
                // the status parse below always has a key to convert.
                voucher.GltStatus = (voucher.GltStatus != null) ? voucher.GltStatus : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus.Open);

                var headerEntity = new GeneralLedgerVoucher()
                {
                    AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId,
                    IsOpen = ((voucher.GltOpen.HasValue) ? ((voucher.GltOpen.Value == 1) ? true : false) : false),
                    PayrunNumber = voucher.GltPayrunno,
                    Status = (EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus), voucher.GltStatus)),
                    VoucherNumber = Parameter.Entity.VoucherNo,
                    VoucherType = (EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), (voucher.JrnType.ToUpper())))
                };

                // This replaces any earlier header view model in _voucher.
                _voucher = new GeneralLedgerVoucherHeaderViewModel(headerEntity, NavigationContext)
                {
                    ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId
                };
            }
        }
    }
}
