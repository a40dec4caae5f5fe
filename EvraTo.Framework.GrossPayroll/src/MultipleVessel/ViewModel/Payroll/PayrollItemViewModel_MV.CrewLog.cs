using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : EvraTo.Framework.Common.Module.Patterns.ListDetailView.DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// The item is cast to the column wrapper, so a null or different object leaves
        /// selecteditem null and the method does nothing. Otherwise it refreshes the
        /// selected-column count of the grid now shown and copies the item's IsSelected into the
        /// matching visibility flag.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            GrossPayrollAdditionalColumnsWrapper selecteditem = null;
            if (item != null)
            {
                selecteditem = item as GrossPayrollAdditionalColumnsWrapper;
            }

            // Regular crew and extra crew each keep their own wrapper collection and visibility
            // flags, and only the visible grid's set is updated.
            if (!IsExtraCrewGridVisible)
            {
                if (EarningDeductionList != null && AdditionalColumnsWrapper != null && selecteditem != null)
                {
                    // The count is recomputed from every wrapper rather than adjusted by one. A
                    // repeated toggle event therefore cannot drift it. For example, four wrappers
                    // with two selected give 2.
                    AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                    // The nullable cast yields null when the column value is not this enum, so the
                    // comparison is false rather than an exception. Columns not matched by any
                    // branch leave all visibility flags unchanged.
                    if (selecteditem.AdditionalColumn as CrewOnboardAdditionalColumn? == CrewOnboardAdditionalColumn.RankCategory)
                    {
                        IsRankCategoryVisible = selecteditem.IsSelected;
                    }
                    else if (selecteditem.AdditionalColumn as CrewOnboardAdditionalColumn? == CrewOnboardAdditionalColumn.StartDate)
                    {
                        IsStartDateColumnVisible = selecteditem.IsSelected;
                    }
                    else if (selecteditem.AdditionalColumn as CrewOnboardAdditionalColumn? == CrewOnboardAdditionalColumn.EndDate)
                    {
                        IsEndDateColumnVisible = selecteditem.IsSelected;
                    }
                    else if (selecteditem.AdditionalColumn as CrewOnboardAdditionalColumn? == CrewOnboardAdditionalColumn.Department)
                    {
                        IsDepartmentVisible = selecteditem.IsSelected;
                    }
                }
            }
            else
            {
                if (ExtraCrewTransactionSummaryResponseList != null && ExtraCrewAdditionalColumnsWrapper != null && selecteditem != null)
                {
                    ExtraCrewAdditionalColumnsWrapper.SelectedItemCount = ExtraCrewAdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                    // Only rank category and department have visibility flags for extra crew.
                    if (selecteditem.AdditionalColumn as ExtraCrewAdditionalColumn? == ExtraCrewAdditionalColumn.RankCategory)
                    {
                        IsExtraCrewRankCategoryVisible = selecteditem.IsSelected;
                    }
                    else if (selecteditem.AdditionalColumn as ExtraCrewAdditionalColumn? == ExtraCrewAdditionalColumn.Department)
                    {
                        IsExtraCrewDepartmentVisible = selecteditem.IsSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Regular crew opens the gross payroll audit log with crew and contract ids. Extra crew
        /// opens the extra-crew logs dialog with PecId and PayrollPeriodHeaderId instead. If no
        /// matching row is selected, nothing is navigated.
        /// </summary>
        private void CrewLog()
        {
            // PayPeriodListSelectedItem is dereferenced unguarded, so this depends on CanCrewLog
            // having confirmed a pay period is selected. IsVessel false marks a crew-level log,
            // and VesselLog sends true for the same view.
            Dictionary<string, object> param = new Dictionary<string, object>
                     {
                          {"PayId",PayPeriodListSelectedItem.PayId},
                          {"PayName",PayPeriodListSelectedItem.PayName},
                          {"IsVessel",false}
                     };
            if (!IsExtraCrewGridVisible)
            {
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    // In the crew details view the row comes from CrewViewModel's crew grid. In
                    // the other view it comes from the earning/deduction list.
                    if (CrewGridListSelectedItemNullCheck())
                    {
                        PayrollCrewSummaryResponseViewModel vm = CrewViewModel.GetCrewGridListSelectedItem();
                        param.Add("CrweId", vm.CrewId);
                        param.Add("PpcId", vm.PpcId);
                        param.Add("CrewFirstName", vm.FirstName);
                        param.Add("CrewSurName", vm.LastName);
                        param.Add("CrewMiddleName", vm.MiddleName);
                        param.Add("RankDescription", vm.RankDescription);
                        param.Add("Department", vm.DepartmentName);

                        base.VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView_MV(NavigationContext, param);
                    }
                }
                else
                {
                    // This check only passes when exactly one earning/deduction row is selected,
                    // because GetEarningDeductionListSelectedItem returns null otherwise.
                    if (EarningDeductionListSelectedItemNullCheck())
                    {
                        CrewTransactionContracViewModel vm = GetEarningDeductionListSelectedItem();
                        param.Add("CrweId", vm.CrewId);
                        param.Add("PpcId", vm.PPCId);
                        param.Add("CrewFirstName", vm.CrewFirstName);
                        param.Add("CrewSurName", vm.CrewLastName);
                        param.Add("CrewMiddleName", vm.CrewMiddleName);
                        param.Add("RankDescription", vm.RankDescription);
                        param.Add("Department", vm.DepartmentName);

                        base.VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView_MV(NavigationContext, param);
                    }
                }
            }
            else
            {
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    // Extra crew rows carry no CrewId or PpcId, so PecId and PPHId identify the
                    // record for the logs dialog.
                    if (GetExtraCrewAfterProcessSelectedItem() != null)
                    {
                        PayrollExtraCrewSummaryResponseViewModel vm = CrewViewModel.ExtraCrewPayrollSummaryResponseList.SelectedItem;
                        param.Add("PecId", vm.PecId);
                        param.Add("PayrollPeriodHeaderId", vm.PPHId);
                        param.Add("CrewFirstName", vm.FirstName);
                        param.Add("CrewSurName", vm.LastName);
                        param.Add("CrewMiddleName", vm.MiddleName);
                        param.Add("RankDescription", vm.RankDescription);
                        param.Add("Department", vm.DepartmentName);

                        VMService.ModuleNavigationService.GrossPayroll.NavigateToExtraCrewLogsDialogView_MV(NavigationContext, param);
                    }
                }
                else
                {
                    if (GetExtraCrewBeforeProcessSelectedItem() != null)
                    {
                        ExtraCrewTransactionSummaryResponseViewModelWrapper vm = ExtraCrewTransactionSummaryResponseList.SelectedItem;
                        param.Add("PecId", vm.PECId);
                        param.Add("PayrollPeriodHeaderId", vm.PPHId);
                        param.Add("CrewFirstName", vm.CrewFirstName);
                        param.Add("CrewSurName", vm.CrewLastName);
                        param.Add("CrewMiddleName", vm.CrewMiddleName);
                        param.Add("RankDescription", vm.RankDescription);
                        param.Add("Department", vm.DepartmentName);

                        VMService.ModuleNavigationService.GrossPayroll.NavigateToExtraCrewLogsDialogView_MV(NavigationContext, param);
                    }
                }

            }
        }

        /// <summary>
        /// Besides a selected row and pay period, the allowance dialog needs
        /// _isTimesheetApplicable. With a crew and period selected but timesheets not applicable,
        /// the command stays disabled. IsExtraCrewGridVisible is not consulted here.
        /// </summary>
        private bool CanNavigateToCrewAllowanceDialog()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return (CrewGridListSelectedItemNullCheck() && PayPeriodListSelectedItem != null && _isTimesheetApplicable);
            }
            else
            {
                return (EarningDeductionListSelectedItemNullCheck() && PayPeriodListSelectedItem != null && _isTimesheetApplicable);
            }
        }

        /// <summary>
        /// Unlike the crew log, the parameters add vessel currency, the selected crew status and
        /// the crew-list access flag, and send no PpcId.
        /// </summary>
        private void NavigateToCrewAllowanceDialog()
        {
            Dictionary<string, object> param = new Dictionary<string, object>
                     {
                          {"PayId",PayPeriodListSelectedItem.PayId},
                          {"PayName",PayPeriodListSelectedItem.PayName},
                           {"Currency",_vesselCurrency},
                           { "Status",GetSelectedCrewStatus()},
                           { "HasCrewListAccess",HasCrewListAccess}
                     };
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemNullCheck())
                {
                    PayrollCrewSummaryResponseViewModel vm = CrewViewModel.GetCrewGridListSelectedItem();
                    param.Add("CrweId", vm.CrewId);
                    param.Add("CrewFirstName", vm.FirstName);
                    param.Add("CrewSurName", vm.LastName);
                    param.Add("CrewMiddleName", vm.MiddleName);

                    base.VMService.ModuleNavigationService.GrossPayroll.CrewAllowanceDetailsView_MV(NavigationContext, param);
                }
            }
            else
            {
                if (EarningDeductionListSelectedItemNullCheck())
                {
                    CrewTransactionContracViewModel vm = GetEarningDeductionListSelectedItem();
                    param.Add("CrweId", vm.CrewId);
                    param.Add("CrewFirstName", vm.CrewFirstName);
                    param.Add("CrewSurName", vm.CrewLastName);
                    param.Add("CrewMiddleName", vm.CrewMiddleName);

                    base.VMService.ModuleNavigationService.GrossPayroll.CrewAllowanceDetailsView_MV(NavigationContext, param);
                }
            }
        }

        /// <summary>
        /// Unlike the null checks, this treats an excluded crew row as not selected, so actions
        /// guarded by it are disabled for excluded crew.
        /// </summary>
        private bool CheckCrewSelected()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null;
            }
            else
            {
                return EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null;
            }
        }

        /// <summary>
        /// Extra crew variant of the selection check. The view flag picks the after-process helper
        /// for the details view and the before-process helper otherwise.
        /// </summary>
        private bool CheckExtraCrewSelected()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return GetExtraCrewAfterProcessSelectedItem() != null && PayPeriodListSelectedItem != null;
            }
            else
            {
                return GetExtraCrewBeforeProcessSelectedItem() != null && PayPeriodListSelectedItem != null;
            }
        }


        /// <summary>
        /// Mirrors CrewLog's four branches exactly, so the command is enabled only when the row
        /// CrewLog will read exists. For example, the details view with the extra crew grid shown
        /// requires GetExtraCrewAfterProcessSelectedItem to be non-null.
        /// </summary>
        private bool CanCrewLog()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return (IsExtraCrewGridVisible ? (GetExtraCrewAfterProcessSelectedItem() != null) : CrewGridListSelectedItemNullCheck()) && PayPeriodListSelectedItem != null;
            }
            else
            {
                return (IsExtraCrewGridVisible ? (GetExtraCrewBeforeProcessSelectedItem() != null) : EarningDeductionListSelectedItemNullCheck()) && PayPeriodListSelectedItem != null;
            }
        }

        private bool CrewGridListSelectedItemExcludeCheck()
        {
            // CrewViewModel is checked first, so a missing crew view model yields false instead of
            // throwing.
            return CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null && (!CrewViewModel.GetCrewGridListSelectedItem().IsExcluded);
        }

        /// <summary>
        /// An earning/deduction selection counts only when it is a single row that is not excluded.
        /// </summary>
        private bool EarningDeductionListSelectedItemExcludeCheck()
        {
            return GetEarningDeductionListSelectedItem() != null && (!GetEarningDeductionListSelectedItem().IsExcluded);
        }

        private bool CrewGridListSelectedItemNullCheck()
        {
            return CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null;
        }

        /// <summary>
        /// The list null check also appears inside GetEarningDeductionListSelectedItem, so the
        /// result is the same either way.
        /// </summary>
        private bool EarningDeductionListSelectedItemNullCheck()
        {
            return EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null;
        }

        /// <summary>
        /// Returns SelectedItem only when SelectedItems holds exactly one row. With two rows
        /// selected, or none, it returns null, and every check built on it reports no selection.
        /// </summary>
        private CrewTransactionContracViewModel GetEarningDeductionListSelectedItem()
        {
            return EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Count == 1 ? EarningDeductionList.SelectedItem : null;
        }

        /// <summary>
        /// Counts list rows sharing the selected row's CrewId. A crew with two contract rows gives
        /// 2, so the result is true. It requires EarningDeductionList and its SelectedItem to be
        /// non-null, since both are dereferenced.
        /// </summary>
        public bool CheckIfSelectedCrewMultipleServiceRecordPresent()
        {
            return EarningDeductionList.Count(x => x.CrewId == EarningDeductionList.SelectedItem.CrewId) > 1;
        }

        /// <summary>
        /// Vessel-level log: the vessel name comes from _tempobj.ClientName. If either _tempobj or
        /// the pay period is null, the method returns without navigating.
        /// </summary>
        private void VesselLog()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>
            {
                 {"PayId",PayPeriodListSelectedItem.PayId},
                 {"VesselName",_tempobj.ClientName},
                 {"PayName",PayPeriodListSelectedItem.PayName},
                 {"IsVessel",true}
            };
                base.VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView_MV(NavigationContext, param);
            }
        }

        /// <summary>
        /// Only the pay period is checked, so the command can be enabled while _tempobj is null,
        /// and VesselLog then does nothing.
        /// </summary>
        private bool CanVesselLog()
        {
            return PayPeriodListSelectedItem != null;
        }
    }
}
