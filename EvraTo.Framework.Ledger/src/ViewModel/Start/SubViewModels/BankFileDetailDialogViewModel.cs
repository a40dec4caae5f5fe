/*
 * A dialog that lists a company's generated bank files and turns a chosen file into a draft
 * journal entry. Refresh stores the passed ledger entity, builds LastSelected from it and creates
 * the list with PostToLedger as the row callback. PostToLedger records the file id and reference
 * and opens the post-to-ledger dialog, which calls PostAllotmentToDraftJV back with a bank file
 * and a journal reference. That method fetches the file's journal lines, renumbers them, sends
 * them compressed for validation and merges any lines the server returns. It then opens a draft
 * journal with the lines, the bank file link and per-line exchange rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Query;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.IO.Compression;
using System.IO;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Entity;
using EvraTo.Framework.Ledger.ViewModel.EntityWrapper;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class BankFileDetailDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Kept from the last Refresh that received a LedgerCustomEntity. Later refreshes with
        /// other parameters reuse it, and it is cloned as the base of each draft journal.
        /// </summary>
        private LedgerCustomEntity _parameterPassed;
        /// <summary>
        /// Written by PostToLedger and read when the draft entity is built, so both describe the
        /// row most recently chosen for posting.
        /// </summary>
        private string _selectedBankFileId;
        private string _selectedBankFileReference;

        private BankFileDetailCollectionViewModel _bankFileDetailList;
        public BankFileDetailCollectionViewModel BankFileDetailList
        {
            get { return _bankFileDetailList; }
            set { Set(() => BankFileDetailList, ref _bankFileDetailList, value); }
        }


        /// <summary>
        /// Built from the passed entity. Its accounting company id goes with the journal-detail
        /// request, and an empty string is sent while it is null.
        /// </summary>
        private LedgerViewModel _lastSelected;
        public LedgerViewModel LastSelected
        {
            get { return _lastSelected; }
            set { Set(ref _lastSelected, value, "LastSelected"); }
        }

        public BankFileDetailDialogViewModel() :
            base("Bank File", "Bank File", null)
        {
        }

        protected override void Refresh(object parameter)
        {
            // Only a LedgerCustomEntity replaces the stored entity; any other parameter refreshes
            // with the previous one.
            if (parameter is LedgerCustomEntity)
            {
                _parameterPassed = parameter as LedgerCustomEntity;
                ExtractParameter(_parameterPassed);
            }
            var coyId = _parameterPassed != null && _parameterPassed.AccoutingCompanyDetails != null ? _parameterPassed.AccoutingCompanyDetails.CoyId : null;
            // Without a company id no new list is created, and any earlier list stays in place.
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                // Each refresh builds a fresh list bound to PostToLedger and calls its Refresh.
                BankFileDetailList = new BankFileDetailCollectionViewModel(NavigationContext, coyId, PostToLedger);
                BankFileDetailList.Refresh();
            }
        }

        private void PostToLedger(string bankFileRefernce, string bankFileId)
        {
            _selectedBankFileId = bankFileId;
            _selectedBankFileReference = bankFileRefernce;
            // The fields are overwritten even for a blank reference, but only a non-blank one
            // opens the posting dialog.
            if (!string.IsNullOrWhiteSpace(bankFileRefernce))
            {
                // The posting dialog gets the reference and PostAllotmentToDraftJV as its
                // completion callback.
                VMService.ModuleNavigationService.Ledger.NavigatePostToLedgerDialogView(NavigationContext, bankFileRefernce, PostAllotmentToDraftJV);
            }
        }

        private async void PostAllotmentToDraftJV(string bankFile, string jvRef)
        {
            // Every exception below is swallowed by the outer catch, and finally always lowers the
            // busy count.
            AddIsBusy();
            try
            {
                //Note:list of validation errors
                List<EntityVoucherDetailLine> validationErrors = null;
                List<EntityVoucherDetailLineRequest> bankFileDetails = null;
                GetAPSBankFileJVDetailsResponse response = await VMService.DataService.SSFinanceAPI.GetAPSBankFileJVDetails(new GetAPSBankFileJVDetailsRequest() { BankFileReferance = bankFile, JVReference = jvRef, AccountingCompanyId = LastSelected != null ? LastSelected.AccountingCompanyID : "" }, GetCurrentCancellationToken());
                if (response != null)
                {
                    bankFileDetails = response.EntityVoucherDetailLines;
                    // Copies only the listed fields into fresh lines. Values such as the exchange
                    // rate stay on the fetched originals, which are read again when the draft
                    // entity is built.
                    List<EntityVoucherDetailLine> importRequest = new List<EntityVoucherDetailLine>(bankFileDetails.Select(x => new EntityVoucherDetailLine()
                    {
                        Aux7 = x.Aux7,
                        Aux8 = x.Aux8,
                        Aux9 = x.Aux9,
                        CR_Account = x.CR_Account,
                        Curr = x.Curr,
                        Department = x.Department,
                        DR_Account = x.DR_Account,
                        Employee = x.Employee,
                        Expense = x.Expense,
                        Func_Amount = x.Func_Amount,
                        Group = x.Group,
                        Hfmc1 = x.Hfmc1,
                        Hfmc3 = x.Hfmc3,
                        LineNumber = x.LineNumber,
                        Orig_Amount = x.Orig_Amount,
                        Project = x.Project,
                        Ref = x.Ref,
                        Text = x.Text,
                        Trans_Date = x.Trans_Date,
                        Vessel = x.Vessel,
                    }));
                    if (importRequest != null && importRequest.Any())
                    {
                        try
                        {
                            // Both lists get the same 1-based numbers by index, for example three
                            // lines become 1, 2 and 3 in each. Server replies and exchange rates
                            // can then be matched to import lines by LineNumber.
                            for (var i = 0; i < importRequest.Count; i++)
                            {
                                importRequest[i].LineNumber = i + 1;
                                bankFileDetails[i].LineNumber = i + 1;
                            }
                            // Null properties are left out of the JSON, which is then deflated and
                            // Base64-encoded before it is sent.
                            var serializeJSON = JsonConvert.SerializeObject(importRequest, Formatting.Indented, new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            });
                            // send the request 
                            var detailAccountRequest = CompressToMemoryStream(serializeJSON);
                            // Validation receives the company id and the permission flag of a
                            // second Ledger security key.
                            var res = await VMService.DataService.SSFinanceAPI.ValidateEntityVoucherDetails(detailAccountRequest, _parameterPassed.AccoutingCompanyDetails.CoyId, VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission, CreateCurrentCancelationToken());
                            // A failed call answers null; the lines are then not validated,
                            // so no draft journal opens.
                            if (res == null)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                                return;
                            }
                            // if we have any issues then err skip
                            if (res.IsError)
                            {
                                // On a validation error the errors are shown and nothing is posted
                                // to the draft journal.
                                validationErrors = res.DetailsList;
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Validation failed for line(s): " + (validationErrors != null ? string.Join(", ", validationErrors.Select(x => x.LineNumber)) : ""));
                                return;
                            }
                            else
                            {
                                if (res.DetailsList.Count > 0)
                                {
                                    //Note: update and Remove replaced import detail line
                                    var uniqueLineNum = res.DetailsList.Select(x => x.LineNumber).ToList();
                                    importRequest.RemoveAll(x => uniqueLineNum.Any(y => y == x.LineNumber));
                                    importRequest.AddRange(res.DetailsList);
                                    //Note: Resort the list based on linenumber
                                    importRequest = importRequest.OrderBy(x => x.LineNumber).ToList();
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }

                    if (importRequest != null && importRequest.Any())
                    {
                        // The clone leaves the passed entity untouched, and the copy carries no
                        // voucher number.
                        var newEntity = (LedgerCustomEntity)_parameterPassed.Clone();
                        newEntity.VoucherNo = null;
                        newEntity.ExcelRequest = importRequest;
                        newEntity.HasImportLines = true;
                        newEntity.APSBankFileReferenceDetails = new APSJournalVoucherBankFileDetails() { APSBankFileId = _selectedBankFileId, JVReference = jvRef, APSBankFileReference = _selectedBankFileReference };
                        // Exchange rates are read from the fetched lines and keyed by the
                        // LineNumber given to them in the renumbering loop.
                        newEntity.APSBankFileExchangeRate = bankFileDetails.Select(x => new APSBankFileAlternativeExchangeRate() { CurrencyName = x.Curr, LineNumber = x.LineNumber, ExchangeRate = x.XrateWCtoBC }).ToList();
                        newEntity.EntryType = JournalType.DraftJournals;
                        // Marks the copy as a draft journal opened through the
                        // create-journal-entry path before the ledger view is navigated to.
                        newEntity.CallingView = MainGridMenu.CreateJournalEntry;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity, null);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Excel file does not contain lines to import");
                    }


                    // Error messages returned with the fetched lines are shown one alert each,
                    // after the draft opens or the empty-lines alert appears, and blank messages
                    // are skipped.
                    if (response != null && response.ErrorMessages != null && response.ErrorMessages.Any())
                    {
                        foreach (var item in response.ErrorMessages)
                        {
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, item);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Encodes the string as UTF-8, deflates it at the fastest level and returns the result as
        /// Base64. The output stream is left open, so ToArray can read it after the deflate stream
        /// is disposed, and that disposal writes the final compressed block.
        /// </summary>
        private string CompressToMemoryStream(string uncompressedString)
        {
            byte[] compressBuffer;
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
            {
                using (var memoryStreamOutput = new MemoryStream())
                {
                    using (var deflateStream = new DeflateStream(memoryStreamOutput, CompressionLevel.Fastest, true))
                    {
                        memoryStream.CopyTo(deflateStream);
                    }
                    compressBuffer = memoryStreamOutput.ToArray();
                }
            }
            return Convert.ToBase64String(compressBuffer);
        }

        /// <summary>
        /// Refresh does not await this method, so LastSelected exists at once but its additional
        /// company info loads afterwards. The body reads the field, which is the same object
        /// Refresh passes.
        /// </summary>
        private async void ExtractParameter(LedgerCustomEntity parameter)
        {
            //Note: Get vouchertype
            LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);
            // A null EntryType leaves the voucher type null; otherwise the voucher type is the
            // enum value's description.
            LastSelected.VoucherType = _parameterPassed.EntryType != null ? _parameterPassed.EntryType.Value.GetDescription() : null;
            if(LastSelected != null)
            {
                await LastSelected.GetAccountCompanyAdditionalInfo(true);
            }
        }

        /// <summary>
        /// Cleans up the list, then LastSelected, then the stored entity, clearing each reference
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (BankFileDetailList != null)
            {
                BankFileDetailList.Cleanup();
                BankFileDetailList = null;
            }
            if (LastSelected != null)
            {
                LastSelected.Cleanup();
                LastSelected = null;
            }
            if (_parameterPassed != null)
            {
                _parameterPassed.Cleanup();
                _parameterPassed = null;
            }

            base.Cleanup();
        }
    }
}
