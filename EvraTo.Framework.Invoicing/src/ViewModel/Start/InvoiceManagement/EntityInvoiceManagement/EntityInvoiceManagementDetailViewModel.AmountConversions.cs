/*
 * Provides helpers for the invoice detail view model: currency conversion of invoice amounts,
 * auxiliary-account flags, error text building and spreadsheet import. Both conversion methods
 * build a lookup from currency id to rate out of a currency history list. They use USD as the
 * pivot: an amount is divided by its own currency's rate to get USD, then multiplied by the target
 * currency's rate. The results are written into the passed header or detail view model instead of
 * being returned. The import method turns a Telerik worksheet into a DataTable and reports
 * failures through an out string rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Spreadsheet.Formatting.FormatStrings;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
  public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
  {

    /// <summary>
    /// Used in EntityInvoiceManagementDetailViewModel to validate whether the invoice currency is valid for this specific company
    /// </summary>
    /// <param name="invoiceHeaderCurrency"></param>
    /// <returns></returns>
    private bool IsValidForKid(string invoiceHeaderCurrency)
    {
      // True only for the exact, case-sensitive code "NOK"; null or any other currency gives
      // false.
      return invoiceHeaderCurrency == "NOK";
    }

    /// <summary>
    /// The builder is passed by ref so the first call can create it; later calls prefix ", ", so
    /// appending "A" and then "B" yields "A, B". A caller can test the builder for null to see
    /// whether any error was recorded.
    /// </summary>
    private void AppendError(ref StringBuilder errors, string message)
    {
      if (errors == null)
        errors = new StringBuilder(message);
      else
        errors.Append(", " + message);
    }

    /// <summary>
    /// Merges the specified values of Detail line items and Recovery line items into a single list.
    /// </summary>
    /// <typeparam name="TDetail">The type of the InvDetails</typeparam>
    /// <typeparam name="TRecovery">The type of the recovery line items</typeparam>
    /// <param name="detailLineData">The InvDetails items.</param>
    /// <param name="recoveryLineData">The V_Inv_Rec_Recharge Items.</param>
    /// <param name="detailSelector">The property of Invoice line items</param>
    /// <param name="recoverySelector">The property of Recovery line items</param>
    /// <returns>The merged Aux values</returns>
    private List<string> MergeAuxValues<TDetail, TRecovery>(IEnumerable<TDetail> detailLineData, IEnumerable<TRecovery> recoveryLineData, Func<TDetail, string> detailSelector, Func<TRecovery, string> recoverySelector)
    {
      // Null sources are treated as empty so the LINQ chain below never receives null.
      if (detailLineData == null) detailLineData = Enumerable.Empty<TDetail>();
      if (recoveryLineData == null) recoveryLineData = Enumerable.Empty<TRecovery>();
      // Null items and blank selector results are dropped. Union keeps detail values first, in the
      // order first seen, then adds recovery values not already present, so a value found in both
      // lists appears once.
      return detailLineData.Where(d => d != null).Select(detailSelector)
                           .Where(s => !string.IsNullOrWhiteSpace(s))
                           .Distinct()
                           .Union(recoveryLineData.Where(r => r != null).Select(recoverySelector)
                           .Where(s => !string.IsNullOrWhiteSpace(s))
                           .Distinct()).ToList();
    }


    /// <summary>
    /// Gets the applicable aux vs current invoice aux details.
    /// </summary>
    /// <param name="entityAux">The entity aux.</param>
    /// <returns>Response of type "ApplicableAccountAuxiliaries".</returns>
    private ApplicableAccountAuxiliaries GetApplicableAuxFromAux(AcccompanyAuxMain entityAux)
    {

      // A null entity gives a default-constructed result rather than null, so callers can read its
      // flags without a null check.
      if (entityAux is null)
        return new ApplicableAccountAuxiliaries();

      // Each flag is true only when the stored value is greater than zero; null, zero or negative
      // give false. The crew service fields are copied as they are, and the trailing Aux* flags
      // are always false here.
      ApplicableAccountAuxiliaries invoiceAux = new ApplicableAccountAuxiliaries()
      {
        Aux7 = (entityAux.Aux7 ?? 0) > 0,
        Aux8 = (entityAux.Aux8 ?? 0) > 0,
        Aux9 = (entityAux.Aux9 ?? 0) > 0,
        Vessel = (entityAux.VesselAux ?? 0) > 0,
        Department = (entityAux.DepartmentAux ?? 0) > 0,
        Employee = (entityAux.EmployeeAux ?? 0) > 0,
        Project = (entityAux.ProjectAux ?? 0) > 0,
        Group = (entityAux.GroupCoyAux ?? 0) > 0,
        Expense = (entityAux.ExpenseAux ?? 0) > 0,
        Hfmc1 = (entityAux.AcaHfmc1 ?? 0) > 0,
        Hfmc3 = (entityAux.AcaHfmc3 ?? 0) > 0,
        CrewServiceTypeId = entityAux.FcsId,
        CrewServiceTypeDesc = entityAux.CrewServiceTypeDesc,

        AuxClaims = false,
        AuxSeasonal = false,
        AuxNationality = false,
        AuxRank = false,
        AuxVessel = false,
        AuxGeneral1 = false,
        AuxGeneral3 = false
      };

      return invoiceAux;

    }



    /// <summary>
    /// Gets the company type from key value.
    /// </summary>
    /// <param name="keyValue">The key value.</param>
    /// <returns>System.String.</returns>
    private string CompanyTypeFromKeyValue(string keyValue)
    {
      // Compares the key value against three company types in turn and returns the TypeCode held
      // in that enum member's metadata.
      if (EnumsHelper.GetKeyValue(CompanyTypeEnum.OP) == keyValue)
        return EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.OP).TypeCode;
      else if (EnumsHelper.GetKeyValue(CompanyTypeEnum.RI) == keyValue)
        return EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.RI).TypeCode;
      else if (EnumsHelper.GetKeyValue(CompanyTypeEnum.CM) == keyValue)
        return EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.CM).TypeCode;
      // Any other key value, including null, gives null.
      return null;
    }

    /// <summary>
    /// Does the invoice header advance currency conversion.
    /// </summary>
    /// <param name="header">The header.</param>
    private void HeaderAmountConversion(List<CurrencyHistoryDetail> currencyDetails, InvoiceHeaderEditEntityResponseViewModel header)
    {
      // Key values of the USD and EUR currency constants, compared below with currency ids from
      // the header and the rate table.
      var currencyConstant1 = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
      var currencyConstant2 = EnumsHelper.GetKeyValue(CurrencyConstants.EUR);
      // ToDictionary throws if two history rows share a CurId, so the list must hold at most one
      // rate per currency.
      var historyCurrency = currencyDetails.ToDictionary(c => c.CurId, r => r.CrhRate);

      if (historyCurrency != null)
      {
        // The indexer throws if the header currency has no rate row, so currencyDetails must
        // contain header.CurId.
        var rate = historyCurrency[header.CurId];
        // The currency total is rounded to two decimals first, so every derived total starts from
        // the rounded value.
        header.InhTotalCurr = decimal.Round(Convert.ToDecimal(header.InhTotalCurr), 2);

        if (currencyConstant1 == header.CurId)
        {
          header.InhTotalUsd = header.InhTotalCurr;
        }
        else if (rate != null)
        {
          // Rates are units per USD, so dividing converts to USD; e.g. a total of 110.00 at a rate
          // of 1.1 gives 100.00 USD.
          header.InhTotalUsd = header.InhTotalCurr / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float);
          header.InhTotalUsd = decimal.Round(header.InhTotalUsd.Value, 2);
        }

        // Unlike the detail lines, the header USD total is computed and rounded before this null
        // check, and a null rate skips the division step above.
        if (rate != null)
        {

          // The EUR total is derived from the already rounded USD total; continuing the example,
          // 100.00 USD at a EUR rate of 0.9 gives 90.00.
          if (currencyConstant2 == header.CurId)
          {
            header.InhTotalEuro = header.InhTotalCurr;
          }
          else
          {
            // The EUR rate is looked up without a check, so the table must contain EUR whenever
            // the header currency is not EUR.
            header.InhTotalEuro = header.InhTotalUsd * decimal.Parse(historyCurrency[currencyConstant2].ToString(), System.Globalization.NumberStyles.Float);
            header.InhTotalEuro = decimal.Round(header.InhTotalEuro.Value, 2);
          }

          // With no local currency set, InhTotalLocal is left as it was.
          if (header.CoyLocalCurr != null)
          {
            if (header.CoyLocalCurr == currencyConstant1)
            {
              header.InhTotalLocal = header.InhTotalUsd;
            }
            else if (header.CoyLocalCurr == currencyConstant2)
            {
              header.InhTotalLocal = header.InhTotalEuro;
            }
            else if (header.CoyLocalCurr == header.CurId)
            {
              header.InhTotalLocal = decimal.Round(header.InhTotalCurr.Value, 2);
            }
            else
            {
              // A local currency without a rate row also leaves InhTotalLocal unchanged.
              if (historyCurrency.Keys != null && historyCurrency.ContainsKey(header.CoyLocalCurr))
              {
                header.InhTotalLocal = header.InhTotalUsd * decimal.Parse(historyCurrency[header.CoyLocalCurr].ToString(), System.Globalization.NumberStyles.Float);
                header.InhTotalLocal = decimal.Round(header.InhTotalLocal.Value, 2);
              }
            }
          }

          // Base currency picks the same way as local currency, but the final branch has no
          // ContainsKey check, so the rate for CoyCurr must exist.
          if (header.CoyCurr == currencyConstant1)
          {
            header.InhTotalBase = header.InhTotalUsd;
          }
          else if (header.CoyCurr == currencyConstant2)
          {
            header.InhTotalBase = header.InhTotalEuro;
          }
          else if (header.CoyCurr == header.CurId)
          {
            header.InhTotalBase = decimal.Round(header.InhTotalCurr.Value, 2);
          }
          else
          {
            header.InhTotalBase = header.InhTotalUsd * decimal.Parse(historyCurrency[header.CoyCurr].ToString(), System.Globalization.NumberStyles.Float);
            header.InhTotalBase = decimal.Round(header.InhTotalBase.Value, 2);
          }
        }
      }
    }



    /// <summary>
    /// Does the invoice detail item conversation on header currency change event.
    /// </summary>
    /// <param name="currencyDetails">The currency details.</param>
    /// <param name="detailLine">The detail line.</param>
    /// <param name="accountingCompanyBaseCurrency">The accounting company base currency.</param>
    /// <param name="accountingCompanyLocalCurrency">The accounting company local currency.</param>
    private void DetailLineAmountConversions(List<CurrencyHistoryDetail> currencyDetails,
                               InvoiceDetailEditEntityResponseViewModel detailLine,
                               string accountingCompanyBaseCurrency,
                               string accountingCompanyLocalCurrency)
    {
      // Same lookup rules as in the header conversion: duplicate currency ids throw.
      var historyCurrency = currencyDetails.ToDictionary(c => c.CurId, r => r.CrhRate);
      if (historyCurrency != null)
      {
        // A missing amount is stored as 0.00, which then sends the line to the reset branch below.
        if (detailLine.IndAmountCurr == null)
        {
          detailLine.IndAmountCurr = decimal.Parse("0.00", System.Globalization.NumberStyles.Float);
        }

        // Conversion needs a non-zero amount, a line currency and a base currency. Failing any of
        // these zeroes all four derived amounts.
        if (detailLine.IndAmountCurr != default(decimal) && !string.IsNullOrWhiteSpace(detailLine.CurId) && !string.IsNullOrWhiteSpace(accountingCompanyBaseCurrency))
        {
          var currencyConstant1 = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
          var currencyConstant2 = EnumsHelper.GetKeyValue(CurrencyConstants.EUR);
          // The line currency must have a rate row or the indexer throws. A row with a null rate
          // leaves the derived amounts untouched.
          var rate = historyCurrency[detailLine.CurId];
          if (rate != null)
          {
            // USD and EUR are kept unrounded here, so EUR is computed from the full-precision USD.
            // The header method rounds USD before deriving EUR, so the two can differ by a cent.
            detailLine.IndAmountUsd = detailLine.IndAmountCurr / decimal.Parse(rate.ToString(), System.Globalization.NumberStyles.Float);
            detailLine.IndAmountEuro = detailLine.IndAmountUsd * decimal.Parse(historyCurrency[currencyConstant2].ToString(), System.Globalization.NumberStyles.Float);
            // Local amount: copied from USD or EUR when the local currency is one of those, taken
            // from the line amount when it matches the line currency, otherwise derived from USD
            // times that currency's rate, which must be present.
            if (accountingCompanyLocalCurrency == currencyConstant1)
            {
              detailLine.IndAmountLocal = detailLine.IndAmountUsd;
            }
            else if (accountingCompanyLocalCurrency == currencyConstant2)
            {
              detailLine.IndAmountLocal = detailLine.IndAmountEuro;
            }
            else if (accountingCompanyLocalCurrency == detailLine.CurId)
            {
              detailLine.IndAmountLocal = decimal.Round(detailLine.IndAmountCurr.Value, 2);
            }
            else
            {
              detailLine.IndAmountLocal = detailLine.IndAmountUsd *
                                         decimal.Parse(historyCurrency[accountingCompanyLocalCurrency].ToString(), System.Globalization.NumberStyles.Float);
              detailLine.IndAmountLocal = decimal.Round(detailLine.IndAmountLocal.Value, 2);
            }
            // Base amount follows the same choice of cases, driven by the accounting company's
            // base currency.
            if (accountingCompanyBaseCurrency == currencyConstant1)
            {
              detailLine.IndAmountBase = detailLine.IndAmountUsd;
            }
            else if (accountingCompanyBaseCurrency == currencyConstant2)
            {
              detailLine.IndAmountBase = detailLine.IndAmountEuro;
            }
            else if (accountingCompanyBaseCurrency == detailLine.CurId)
            {
              detailLine.IndAmountBase = decimal.Round(detailLine.IndAmountCurr.Value, 2);
            }
            else
            {
              detailLine.IndAmountBase = detailLine.IndAmountUsd *
                                        decimal.Parse(historyCurrency[accountingCompanyBaseCurrency].ToString(), System.Globalization.NumberStyles.Float);
              detailLine.IndAmountBase = decimal.Round(detailLine.IndAmountBase.Value, 2);
            }

            // All four amounts are rounded to two decimals only now, after every derivation has
            // used the unrounded USD and EUR values.
            detailLine.IndAmountUsd = decimal.Round(detailLine.IndAmountUsd.Value, 2);
            detailLine.IndAmountEuro = decimal.Round(detailLine.IndAmountEuro.Value, 2);
            detailLine.IndAmountBase = decimal.Round(detailLine.IndAmountBase.Value, 2);
            detailLine.IndAmountLocal = decimal.Round(detailLine.IndAmountLocal.Value, 2);

          }
        }
        else
        {
          // Clearing the derived amounts keeps them from carrying stale values after the line
          // amount is set to zero or a currency is cleared.
          detailLine.IndAmountUsd = default(decimal);
          detailLine.IndAmountEuro = default(decimal);
          detailLine.IndAmountLocal = default(decimal);
          detailLine.IndAmountBase = default(decimal);
        }
      }
    }


    /// <summary>
    /// Performs the upload,validation and conversion of uploaded invoice line items (detail & recovery) excel file to a valid dataTable.
    /// </summary>
    /// <param name="worksheet">The worksheet.</param>
    /// <param name="errorsInImport">The errors in import.</param>
    /// <returns>Datatable from worksheet.</returns>
    private DataTable ConvertExcelToDataTable(Worksheet worksheet, out string errorsInImport)
    {

      // The table is always returned, even after an error, so callers must check errorsInImport
      // (non-null on failure) before using the rows.
      DataTable dataTable = new DataTable();
      string cantImportInUsed = "Can not import file \r\nbecause it is being used by another process.";
      string importFailed = "Import failed";
      errorsInImport = null;

      try
      {
        // Row 0 of the used range becomes the column names and every later row becomes a data row;
        // an empty sheet goes to the throw below.
        if (worksheet != null && worksheet.Rows != null && worksheet.Rows.Count > 0)
        {

          int columnCount = worksheet.UsedCellRange.ColumnCount;
          //Add columns from first row
          for (int i = 0; i < worksheet.UsedCellRange.ColumnCount; i++)
          {
            CellSelection cell = worksheet.Cells[0, i];
            // Header names come from raw cell values. A repeated header name makes Columns.Add
            // throw, which ends up as the generic failure message.
            string headerData = cell.GetValue().Value.RawValue.ToString();
            dataTable.Columns.Add(headerData);
          }

          // Get data from excel
          for (int k = 1; k < worksheet.UsedCellRange.RowCount; k++)
          {
            object[] row = new object[worksheet.UsedCellRange.ColumnCount];
            for (int a = 0; a < worksheet.UsedCellRange.ColumnCount; a++)
            {
              //Get cell
              CellSelection cell = worksheet.Cells[k, a];

              // Data cells are stored as the text produced by each cell's number format, so dates
              // and numbers arrive as displayed strings, not typed values.
              ICellValue cellValue = cell.GetValue().Value;

              var cellMetaData = cell.GetFormat().Value;
              CellValueFormatResult formatedValue = cellMetaData.GetFormatResult(cellValue);
              string cellText = formatedValue.InfosText;

              //Add cell value in dataTable
              row[a] = cellText;
            }
            // Each row has exactly the used range's column count, matching the columns added from
            // the header row.
            dataTable.Rows.Add(row);
          }
        }
        else
        {
          // The thrown exception is caught below, where errorsInImport is overwritten by one of
          // the two messages there.
          errorsInImport = "Can not read file";
          throw new FileNotFoundException(errorsInImport);
        }
      }
      catch (Exception e)
      {
        // Only this HResult produces the in-use message; every other exception, including the one
        // thrown above, yields "Import failed".
        if (e != null && e.HResult == -2147024864)
        {
          errorsInImport = cantImportInUsed;

        }
        else
        {
          errorsInImport = importFailed;
        }
      }

      // Rows added before a failure stay in the returned table.
      return dataTable;
    }


  }
}
