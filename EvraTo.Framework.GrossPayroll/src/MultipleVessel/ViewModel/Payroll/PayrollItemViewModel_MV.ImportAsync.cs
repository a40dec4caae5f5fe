/*
 * Imports a payroll Excel workbook for the selected vessel pay period into an
 * ImportPayrollTemplate and hands it to ImportSave. ImportAsync reads the workbook and fetches two
 * things at once through the two helpers: the client's cell-position configuration and the current
 * template version. It then checks the template id, version and pay period in fixed cells of the
 * first sheet. It builds a pay-scale column map from the second sheet and one CrewPayrollDetail
 * per crew row. Before saving it compares crew against the pay period's include/exclude list and
 * may ask the user to confirm, while all three methods share one busy count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Spire.Xls;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
	public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
	{
		private async Task ImportAsync(ImportPayrollTemplate importFile)
		{
			// Any token left from an earlier call is released before a new one is created; the new
			// token is handed to both fetch helpers below.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			// This busy count is balanced by RemoveIsBusy at the end, in the catch around the crew
			// loop, and before the off-signer early return.
			AddIsBusy();

			EarningDeductionTemplate templateConfig = null;
			PayrollExportTemplateDetail payrollExportTemplateDetail = null;
			Workbook importedWorkbook = new Workbook();
			string importErrors = string.Empty;

			// The Workbook created above is replaced by the result of ImportExcelFile; any
			// non-empty error text stops the import with an alert and nothing is read.
			importedWorkbook = ImportExcelFile(out importErrors, false);
			if (!string.IsNullOrEmpty(importErrors))
			{
				base.VMService.DialogService.Alert(importErrors);
			}
			else
			{
				if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
				{
					// Both fetches run concurrently and store their results in the locals through
					// callbacks; either may still be null afterwards, for example after
					// cancellation or a blank client id.
					await Task.WhenAll(
						FetchPayrollExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, (result) =>
						{
							templateConfig = result;
						}),
						FetchPayrollExportTemplateDetailsAsync(token, (result) =>
						{
							payrollExportTemplateDetail = result;
						})
					);

					if (templateConfig != null)
					{
						// templateId is read from the cell the configuration names VesselId, and
						// must equal the Payroll export template key for the file to be accepted.
						var templateId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
						decimal templateVersion = decimal.MinusOne;
						// decimal.TryParse always assigns its out value, 0 when the cell does not
						// parse, so MinusOne is set only by the mismatch check below; a blank
						// version cell gives 0, which passes when no template detail was fetched.
						decimal.TryParse(importedWorkbook.Worksheets[0][templateConfig.Version.row, templateConfig.Version.column].Value, out templateVersion);

						// Setting MinusOne marks the version as rejected: it blocks the import
						// branch and also suppresses the later "Invalid template file." alert, so
						// the user sees one warning.
						if (payrollExportTemplateDetail != null && payrollExportTemplateDetail.TemplateVersion != templateVersion)
						{
							base.VMService.DialogService.AlertOnUI(MessageType.Warning, "The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file");
							templateVersion = decimal.MinusOne;
						}

						if (!string.IsNullOrWhiteSpace(templateId) && templateId == ExportTemplateTypes.Payroll.GetKeyValue() && templateVersion != decimal.MinusOne)
						{
							// The file's period id must equal the selected pay period's PayId;
							// otherwise the file is reported as belonging to another period.
							importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;
							if (PayPeriodListSelectedItem != null &&
								(!string.IsNullOrWhiteSpace(importFile.PayrollPeriodId) && importFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId))
							{
								List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
								try
								{
									// A cancelled request leaves includeExcludePayroll null, which
									// skips both crew-list checks below while the import goes on.
									includeExcludePayroll = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken()); //fetching excluded crew data for vessel pay-periods as per PPC ID
								}
								catch (OperationCanceledException)
								{

								}
								_importPayPeriodId = PayPeriodListSelectedItem.PayId;
								importFile.ClientId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
								importFile.VesselId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;

								// The second sheet maps pay scales to columns of the first sheet
								// through its PSN_ID, PSN_Name and ColumnNumber columns.
								Worksheet workSheetListOfPayScale = importedWorkbook.Worksheets[1];

								// Get crew transactions detail
								var crewTransactionsDetail = new List<CrewTransactionDetail>();
								System.Data.DataTable data = new System.Data.DataTable();
								// Blank rows and columns are deleted from last to first so a
								// deletion never shifts indices still to be visited; the +1 turns
								// the zero-based collection index into the one-based index
								// DeleteRow and DeleteColumn take.
								for (var i = workSheetListOfPayScale.Rows.Count() - 1; i >= 0; i--)
								{
									if (workSheetListOfPayScale.Rows[i].IsBlank)
										workSheetListOfPayScale.DeleteRow(i + 1);
								}
								for (var j = workSheetListOfPayScale.Columns.Count() - 1; j >= 0; j--)
								{
									if (workSheetListOfPayScale.Columns[j].IsBlank)
										workSheetListOfPayScale.DeleteColumn(j + 1);
								}
								data = workSheetListOfPayScale.ExportDataTable();

								// Columns are looked up by name in the exported table; a null
								// ColumnNumber becomes 0.
								crewTransactionsDetail = data.Rows.Cast<System.Data.DataRow>().Select(dr => new CrewTransactionDetail()
								{
									PayScaleId = dr["PSN_ID"].ToString(),
									PayScaleName = dr["PSN_Name"].ToString(),
									ColumnPosition = dr["ColumnNumber"] != System.DBNull.Value ? Convert.ToInt32(dr["ColumnNumber"]) : 0
								}).ToList();

								importFile.CrewsDetail = new List<CrewPayrollDetail>();
								var count = 0;
								try
								{
								// Crew rows start just below the configured header row; the loop
								// stops at the first row with a blank PPC id in column 1, so rows
								// after a gap are ignored. Columns 2, 3, 7 and 9 hold service id,
								// name, sign-on date and leaver mark.
								for (var i = (templateConfig.ColumnHeader.row + 1); i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
								{
									CrewPayrollDetail crewDetail = new CrewPayrollDetail();
									crewDetail.PpcId = importedWorkbook.Worksheets[0][i, 1].Value;
									if (string.IsNullOrWhiteSpace(crewDetail.PpcId))
									{
										break;
									}

									crewDetail.ServiceId = importedWorkbook.Worksheets[0][i, 2].Value;
									crewDetail.CrewName = importedWorkbook.Worksheets[0][i, 3].Value;
									// A blank or unparsable sign-on date throws FormatException,
									// which aborts the whole import once the catch below has
									// released the busy count and the workbook.
									crewDetail.SignOnDate = DateTime.Parse(Convert.ToString(importedWorkbook.Worksheets[0][i, 7].Value));
									// Only "X" or "x" in column 9 marks a leaver; any other text
									// leaves IsLeaver false.
									crewDetail.IsLeaver = object.Equals(importedWorkbook.Worksheets[0][i, 9].Value, "X") || object.Equals(importedWorkbook.Worksheets[0][i, 9].Value, "x");
									count++;
									crewDetail.CrewTransactionsDetail = new List<CrewTransactionDetail>();
									foreach (var item in crewTransactionsDetail)
									{
										// Each mapped pay scale becomes one of three things for
										// the row: the item whose id equals the CrewName
										// initial-balance key fills RollOverBalance, ids that are
										// not summation fields become numeric transactions, and
										// the sign-on and sign-off comment fields become text
										// comments. Other summation fields are dropped.
										if (item.PayScaleId != PayrollExcelInitialBalanceHeaders.CrewName.GetKeyValue())
										{
											if (EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollExcelSummationFields), item.PayScaleId) == null)
											{
												// A blank cell gives a null value; non-numeric text
												// makes Convert.ToDecimal throw, ending the import
												// through the catch below.
												crewDetail.CrewTransactionsDetail
													.Add(new CrewTransactionDetail
													{
														PayScaleId = item.PayScaleId,
														PayScaleValue = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value)
													});
											}
											else if (item.PayScaleId == PayrollExcelSummationFields.SignOnDateComment.GetKeyValue() || item.PayScaleId == PayrollExcelSummationFields.SignOffDateComment.GetKeyValue())
											{
												crewDetail.CrewTransactionsDetail
													.Add(new CrewTransactionDetail
													{
														PayScaleId = item.PayScaleId,
														PayScaleName = item.PayScaleName,
														PayCommentValue = !string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value)
																? Convert.ToString(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value) : null
													});
											}
										}
										else
										{
											crewDetail.RollOverBalance = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0][i, item.ColumnPosition].Value);
											crewDetail.IsRollOverBalance = true;
										}

									}
									importFile.CrewsDetail.Add(crewDetail);
								}
								}
								catch
								{
									// The normal cleanup at the end of the method is not reached
									// on failure, so the workbook and busy count are released here
									// before rethrowing.
									importedWorkbook.Dispose();
									RemoveIsBusy();
									throw;
								}

								// The OB days pay scale id, found by its static code, locates each
								// crew member's OB days value for the leaver check below.
								var OBDaysPayscaleId = _staticPayScaleItem.FirstOrDefault(z => z.Code == StaticPayscale.OBDAYS.GetKeyValue()).PayScaleId;

								bool isProperMarkLeaver = true;
								List<string> listOfCrew = importFile.CrewsDetail.Select(x => x.PpcId).ToList();
								int numberOfCrew = 1;
								string crewNotInExcel = null;
								_excludedCrewForImportMessage = null;

								// For an off-signer import only crew marked as leavers are
								// compared with the include/exclude list.
								if (importFile.IsOffSigner)
								{
									listOfCrew = importFile.CrewsDetail.Where(x => x.IsLeaver).Select(x => x.PpcId).ToList();
								}

								// Lists the excluded crew found in the file, each line like "1.
								// Doe, Jan K"; with no first name only the middle name follows the
								// comma. The text is kept in _excludedCrewForImportMessage, reset
								// to null above for each import.
								if (importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
								{
									string excludedCrewList = null;
									foreach (var item in includeExcludePayroll.Where(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
									{
										excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") +
										 (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName)) + "\n";
									}
									_excludedCrewForImportMessage = String.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
								}
								// The outer test ignores crew status while the loop keeps only
								// active crew, so crewNotInExcel can stay null even when this
								// branch runs, and then no confirmation is asked for it.
								if (!importFile.IsOffSigner && importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId)))
								{
									numberOfCrew = 1;
									foreach (var item in includeExcludePayroll.Where(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId) && x.CrewStatus == PayrollStatus.Active.GetKeyValue()))
									{
										crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") +
										 (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName));
									}
								}

								if (importFile.IsOffSigner && importFile.CrewsDetail != null && !importFile.CrewsDetail.Any(x => x.IsLeaver))
								{
									// The busy count is released here because this return skips
									// the RemoveIsBusy at the end.
									base.VMService.DialogService.AlertOnUI(MessageType.Warning, "No crew is marked as leaver in excel sheet, cannot process for import transactions for offsigners.");
									RemoveIsBusy();
									return;
								}
								// A crew member is flagged when their OB days value is below
								// PayDays, they signed on before the period start and are not
								// marked leaver. Example: PayDays 30, OB days 12, sign-on before
								// the start, column 9 blank, so the crew member is listed.
								if (!importFile.IsOffSigner && importFile.CrewsDetail != null && importFile.CrewsDetail.Any(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) && x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < PayPeriodListSelectedItem.PayDays && DateTime.Compare(x.SignOnDate.GetValueOrDefault(), PayPeriodListSelectedItem.PayPeriodStartDate) < 0 && !x.IsLeaver))
								{
									isProperMarkLeaver = false;
									numberOfCrew = 1;
									var offSignersMessage = "";
									foreach (var item in importFile.CrewsDetail.Where(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) && x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < PayPeriodListSelectedItem.PayDays && DateTime.Compare(x.SignOnDate.GetValueOrDefault(), PayPeriodListSelectedItem.PayPeriodStartDate) < 0 && !x.IsLeaver))
									{
										offSignersMessage += "\n" + numberOfCrew++ + ". " + item.CrewName;
									}
									DialogParameters dialogParameters = new DialogParameters()
									{
										OkButtonContent = "Yes",
										CancelButtonContent = "No",
										Content = String.Format("OB days for the below listed crew(s) is less than full month and not marked as leaver:\n{0}\n\nAre you sure you want to continue?", offSignersMessage + (!string.IsNullOrWhiteSpace(crewNotInExcel) ? "\n\n" + String.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel) : "")),
										Closed = async response =>
										{
											// Only a true response saves; No or a null response
											// leaves the import unsaved.
											if (response == true)
											{
												await ImportSave(importFile);
											}
											else
											{
												// ImportAsync releases its busy count itself.
												return;
											}
										}

									};
									base.VMService.DialogService.Confirm(dialogParameters);
								}

								// Shown only when no leaver problem was found, so at most one
								// confirmation is raised per import.
								if (string.IsNullOrWhiteSpace(crewNotInExcel) == false && isProperMarkLeaver == true)
								{
									DialogParameters dialogParameters = new DialogParameters()
									{
										OkButtonContent = "Yes",
										CancelButtonContent = "No",
										Content = String.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
										Closed = async response =>
										{
											if (response == true)
											{
												await ImportSave(importFile);
											}
											else
											{
												// ImportAsync releases its busy count itself.
												return;
											}
										}
									};
									base.VMService.DialogService.Confirm(dialogParameters);
								}
								if (isProperMarkLeaver == true && string.IsNullOrWhiteSpace(crewNotInExcel) == true)
								{
									// With no leaver problem and no missing active crew, the
									// import is saved without asking.
									await ImportSave(importFile);
								}

							}
							else
							{
								// PayPeriodListSelectedItem is read with ?. because this branch is
								// also reached when no pay period is selected.
								base.VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Invalid file format for pay period '{0}' of vessel '{1}'.", PayPeriodListSelectedItem?.PayName, _tempobj.VesselName));
							}
						}
						else if (templateVersion != decimal.MinusOne)
						{
							// Reached when the template id does not match; skipped after a version
							// rejection, which already warned the user.
							base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid template file.");
						}
					}
					else
					{
						base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Configuration for excel not found.");
					}
					if (importedWorkbook != null)
					{
						importedWorkbook.Dispose();
					}
				}

			}
			// Balances the AddIsBusy at the start of ImportAsync.
			RemoveIsBusy();
		}

		/// <summary>
		/// A blank client id passes null to the callback without any request or busy count; a
		/// cancelled request also yields null, while other exceptions propagate through
		/// Task.WhenAll and the callback is not run.
		/// </summary>
		private async Task FetchPayrollExcelConfigurationAsync(string clientId, CancellationToken token, Action<EarningDeductionTemplate> onCompleted)
		{
			EarningDeductionTemplate templateConfig = null;
			if (!string.IsNullOrWhiteSpace(clientId))
			{
				AddIsBusy();
				try
				{
					templateConfig = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExcelConfiguration(clientId, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
			}
			onCompleted?.Invoke(templateConfig);
		}

		private async Task FetchPayrollExportTemplateDetailsAsync(CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
		{
			List<PayrollExportTemplateDetail> payrollExportTemplateDetail = null;
			AddIsBusy();
			try
			{
				payrollExportTemplateDetail = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(ExportTemplateTypes.Payroll, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// Only the first entry of the Payroll template list is used; an empty, missing or
			// cancelled result gives null, which skips the version check in ImportAsync.
			onCompleted?.Invoke((payrollExportTemplateDetail != null && payrollExportTemplateDetail.Any()) ? payrollExportTemplateDetail.First() : null);
		}
	}

}
