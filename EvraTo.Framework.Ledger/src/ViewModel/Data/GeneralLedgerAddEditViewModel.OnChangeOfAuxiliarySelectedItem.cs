/*
 * Copies the item picked in one auxiliary lookup of a general ledger voucher line into that line's
 * account, or clears it. A single switch on the auxiliary kind picks the matching lookup and its
 * "required" flag. When the flag is set and the lookup has a selection, the selected entity's code
 * and description go into the account's auxiliary record. The same code is then mirrored into the
 * lookups view model's own entity. In every other case all three fields are set to null, so the
 * account and the lookup entity always end up holding the same value.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.General;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
	public partial class GeneralLedgerAddEditViewModel : GeneralLedgerVoucherDetailViewModel
	{
		/// <summary>
		/// Called with the auxiliary kind that changed, the lookup set for the voucher line and the
		/// account row to update. Both account.Auxiliary and auxiliaryLookups.Entity.Auxiliary are
		/// dereferenced without a null check, so callers must supply both, or the matched case
		/// throws.
		/// </summary>
		private void OnChangeOfAuxiliarySelectedItem( Auxiliary auxType, AuxiliaryLookupsViewModel auxiliaryLookups, GeneralLedgerVoucherAccountViewModel account )
		{
			// Only the kinds listed below have a case; any other Auxiliary value falls out of the
			// switch and leaves both the account and the lookup entity unchanged.
			switch ( auxType )
			{
				case Auxiliary.ClaimsId:
					// All three conditions must hold, and they are checked left to right, so the
					// lookup is never touched while the flag is false. A selection that remains
					// while the kind is not required is not copied; it drops to the else branch
					// and is cleared.
					if ( auxiliaryLookups.IsAuxiliaryInsuranceClaimRequired && auxiliaryLookups.InsuranceClaimsLookup != null && auxiliaryLookups.InsuranceClaimsLookup.SelectedItem != null )
					{
						// ShortCode is the key written for this kind; the Description goes into a
						// separate display field beside it.
						account.Auxiliary.ClaimsId = auxiliaryLookups.InsuranceClaimsLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.ClaimsDescription = auxiliaryLookups.InsuranceClaimsLookup.SelectedItem.Entity.Description;
						// The account is set first and the entity copies from it, so both always
						// carry the same code. Reversing these steps would copy the old value.
						auxiliaryLookups.Entity.Auxiliary.ClaimsId = account.Auxiliary.ClaimsId;
					}
					else
					{
						// Clearing the code, the description and the mirrored entity code together
						// keeps them consistent. For example, an empty lookup gives null for all
						// three rather than an old description next to a null code.
						account.Auxiliary.ClaimsId = null;
						account.Auxiliary.ClaimsDescription = null;
						auxiliaryLookups.Entity.Auxiliary.ClaimsId = null;
					}

					break;
				case Auxiliary.SeasonalId:
					// Example: if IsAuxiliarySeasonalRequired is false but the user has a seasonal
					// item selected, SeasonalId, SeasonalDescription and the entity's SeasonalId
					// all become null.
					if ( auxiliaryLookups.IsAuxiliarySeasonalRequired && auxiliaryLookups.SeasonalLookup != null && auxiliaryLookups.SeasonalLookup.SelectedItem != null )
					{
						account.Auxiliary.SeasonalId = auxiliaryLookups.SeasonalLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.SeasonalDescription = auxiliaryLookups.SeasonalLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.SeasonalId = account.Auxiliary.SeasonalId;
					}
					else
					{
						account.Auxiliary.SeasonalId = null;
						account.Auxiliary.SeasonalDescription = null;
						auxiliaryLookups.Entity.Auxiliary.SeasonalId = null;
					}

					break;
				case Auxiliary.NationalityId:
					if ( auxiliaryLookups.IsAuxiliaryNationalityRequired && auxiliaryLookups.NationalityLookup != null && auxiliaryLookups.NationalityLookup.SelectedItem != null )
					{
						// Unlike most kinds, nationality stores the selected entity's Identifier
						// rather than its ShortCode, and the entity mirror receives that same
						// Identifier.
						account.Auxiliary.NationalityId = auxiliaryLookups.NationalityLookup.SelectedItem.Entity.Identifier;
						account.Auxiliary.NationalityDescription = auxiliaryLookups.NationalityLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.NationalityId = account.Auxiliary.NationalityId;
					}
					else
					{
						account.Auxiliary.NationalityId = null;
						account.Auxiliary.NationalityDescription = null;
						auxiliaryLookups.Entity.Auxiliary.NationalityId = null;
					}

					break;
				case Auxiliary.CrewRankId:
					if ( auxiliaryLookups.IsAuxiliaryRankRequired && auxiliaryLookups.RankLookup != null && auxiliaryLookups.RankLookup.SelectedItem != null )
					{
						// Crew rank also takes Identifier instead of ShortCode, so a change to the
						// ShortCode/Identifier choice must be made here and for nationality
						// separately.
						account.Auxiliary.CrewRankId = auxiliaryLookups.RankLookup.SelectedItem.Entity.Identifier;
						account.Auxiliary.CrewRankDescription = auxiliaryLookups.RankLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.CrewRankId = account.Auxiliary.CrewRankId;
					}
					else
					{
						account.Auxiliary.CrewRankId = null;
						account.Auxiliary.CrewRankDescription = null;
						auxiliaryLookups.Entity.Auxiliary.CrewRankId = null;
					}

					break;
				case Auxiliary.VesselManagementId:
					if ( auxiliaryLookups.IsAuxiliaryVesselRequired && auxiliaryLookups.VesselLookup != null && auxiliaryLookups.VesselLookup.SelectedItem != null )
					{
						account.Auxiliary.VesselManagementId = auxiliaryLookups.VesselLookup.SelectedItem.Entity.ShortCode;
						// The description for this kind is written to VesselName, not to a field
						// ending in Description.
						account.Auxiliary.VesselName = auxiliaryLookups.VesselLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.VesselManagementId = account.Auxiliary.VesselManagementId;
					}
					else
					{
						account.Auxiliary.VesselManagementId = null;
						account.Auxiliary.VesselName = null;
						auxiliaryLookups.Entity.Auxiliary.VesselManagementId = null;
					}

					break;
				case Auxiliary.General1Id:
					// General1 follows the ShortCode pattern. Its required flag and lookup are
					// separate from the General3 ones below.
					if ( auxiliaryLookups.IsAuxiliaryGeneral1Required && auxiliaryLookups.General1Lookup != null && auxiliaryLookups.General1Lookup.SelectedItem != null )
					{
						account.Auxiliary.General1Id = auxiliaryLookups.General1Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.General1Description = auxiliaryLookups.General1Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.General1Id = account.Auxiliary.General1Id;
					}
					else
					{
						account.Auxiliary.General1Id = null;
						account.Auxiliary.General1Description = null;
						auxiliaryLookups.Entity.Auxiliary.General1Id = null;
					}

					break;
				case Auxiliary.General3Id:
					// Same rule as above, using the General3 flag, lookup and fields.
					if ( auxiliaryLookups.IsAuxiliaryGeneral3Required && auxiliaryLookups.General3Lookup != null && auxiliaryLookups.General3Lookup.SelectedItem != null )
					{
						account.Auxiliary.General3Id = auxiliaryLookups.General3Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.General3Description = auxiliaryLookups.General3Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.General3Id = account.Auxiliary.General3Id;
					}
					else
					{
						account.Auxiliary.General3Id = null;
						account.Auxiliary.General3Description = null;
						auxiliaryLookups.Entity.Auxiliary.General3Id = null;
					}

					break;
				case Auxiliary.EntityVesselId:
					if ( auxiliaryLookups.IsAuxiliaryEntityVesselRequired && auxiliaryLookups.EntityVesselLookup != null && auxiliaryLookups.EntityVesselLookup.SelectedItem != null )
					{
						// The entity-vessel code and its name are separate fields from
						// VesselManagementId and VesselName, so selecting one vessel lookup does
						// not affect the other.
						account.Auxiliary.EntityVesselId = auxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.EntityVesselName = auxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.EntityVesselId = account.Auxiliary.EntityVesselId;
					}
					else
					{
						account.Auxiliary.EntityVesselId = null;
						account.Auxiliary.EntityVesselName = null;
						auxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
					}

					break;
				case Auxiliary.DepartmentId:
					if ( auxiliaryLookups.IsAuxiliaryDepartmentRequired && auxiliaryLookups.DepartmentLookup != null && auxiliaryLookups.DepartmentLookup.SelectedItem != null )
					{
						// From here on, descriptions land in fields named ...Name (DepartmentName,
						// EmployeeName and so on), but the value copied is still the selected
						// entity's Description.
						account.Auxiliary.DepartmentId = auxiliaryLookups.DepartmentLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.DepartmentName = auxiliaryLookups.DepartmentLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.DepartmentId = account.Auxiliary.DepartmentId;
					}
					else
					{
						account.Auxiliary.DepartmentId = null;
						account.Auxiliary.DepartmentName = null;
						auxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
					}

					break;
				case Auxiliary.EmployeeId:
					// Employee selection follows the same three-condition test. Clearing it also
					// nulls EmployeeName, so no stale name stays on the row.
					if ( auxiliaryLookups.IsAuxiliaryEmployeeRequired && auxiliaryLookups.EmployeeLookup != null && auxiliaryLookups.EmployeeLookup.SelectedItem != null )
					{
						account.Auxiliary.EmployeeId = auxiliaryLookups.EmployeeLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.EmployeeName = auxiliaryLookups.EmployeeLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.EmployeeId = account.Auxiliary.EmployeeId;
					}
					else
					{
						account.Auxiliary.EmployeeId = null;
						account.Auxiliary.EmployeeName = null;
						auxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
					}

					break;
				case Auxiliary.ProjectId:
					// Project code and name come from ProjectLookup only while
					// IsAuxiliaryProjectRequired is true.
					if ( auxiliaryLookups.IsAuxiliaryProjectRequired && auxiliaryLookups.ProjectLookup != null && auxiliaryLookups.ProjectLookup.SelectedItem != null )
					{
						account.Auxiliary.ProjectId = auxiliaryLookups.ProjectLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.ProjectName = auxiliaryLookups.ProjectLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.ProjectId = account.Auxiliary.ProjectId;
					}
					else
					{
						account.Auxiliary.ProjectId = null;
						account.Auxiliary.ProjectName = null;
						auxiliaryLookups.Entity.Auxiliary.ProjectId = null;
					}

					break;
				case Auxiliary.GroupId:
					// Group uses GroupLookup with the same copy-then-mirror order as the other
					// cases.
					if ( auxiliaryLookups.IsAuxiliaryGroupRequired && auxiliaryLookups.GroupLookup != null && auxiliaryLookups.GroupLookup.SelectedItem != null )
					{
						account.Auxiliary.GroupId = auxiliaryLookups.GroupLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.GroupName = auxiliaryLookups.GroupLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.GroupId = account.Auxiliary.GroupId;
					}
					else
					{
						account.Auxiliary.GroupId = null;
						account.Auxiliary.GroupName = null;
						auxiliaryLookups.Entity.Auxiliary.GroupId = null;
					}

					break;
				case Auxiliary.ExpenseId:
					// Expense follows the same pattern. With no selection, ExpenseId, ExpenseName
					// and the entity's ExpenseId all become null.
					if ( auxiliaryLookups.IsAuxiliaryExpenseRequired && auxiliaryLookups.ExpenseLookup != null && auxiliaryLookups.ExpenseLookup.SelectedItem != null )
					{
						account.Auxiliary.ExpenseId = auxiliaryLookups.ExpenseLookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.ExpenseName = auxiliaryLookups.ExpenseLookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.ExpenseId = account.Auxiliary.ExpenseId;
					}
					else
					{
						account.Auxiliary.ExpenseId = null;
						account.Auxiliary.ExpenseName = null;
						auxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
					}

					break;
				case Auxiliary.Aux7Id:
					// Aux7, Aux8 and Aux9 each have their own flag and lookup. A change to one of
					// them never touches the other two.
					if ( auxiliaryLookups.IsAuxiliaryAux7Required && auxiliaryLookups.Aux7Lookup != null && auxiliaryLookups.Aux7Lookup.SelectedItem != null )
					{
						account.Auxiliary.Aux7Id = auxiliaryLookups.Aux7Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.Aux7Name = auxiliaryLookups.Aux7Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.Aux7Id = account.Auxiliary.Aux7Id;
					}
					else
					{
						account.Auxiliary.Aux7Id = null;
						account.Auxiliary.Aux7Name = null;
						auxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
					}

					break;
				case Auxiliary.Aux8Id:
					// Same rule for Aux8: the code comes from ShortCode, the name from
					// Description, and the entity is mirrored from the account.
					if ( auxiliaryLookups.IsAuxiliaryAux8Required && auxiliaryLookups.Aux8Lookup != null && auxiliaryLookups.Aux8Lookup.SelectedItem != null )
					{
						account.Auxiliary.Aux8Id = auxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.Aux8Name = auxiliaryLookups.Aux8Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.Aux8Id = account.Auxiliary.Aux8Id;
					}
					else
					{
						account.Auxiliary.Aux8Id = null;
						account.Auxiliary.Aux8Name = null;
						auxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
					}

					break;
				case Auxiliary.Aux9Id:
					// Same rule for Aux9, using its own flag, lookup and fields.
					if ( auxiliaryLookups.IsAuxiliaryAux9Required && auxiliaryLookups.Aux9Lookup != null && auxiliaryLookups.Aux9Lookup.SelectedItem != null )
					{
						account.Auxiliary.Aux9Id = auxiliaryLookups.Aux9Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.Aux9Name = auxiliaryLookups.Aux9Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.Aux9Id = account.Auxiliary.Aux9Id;
					}
					else
					{
						account.Auxiliary.Aux9Id = null;
						account.Auxiliary.Aux9Name = null;
						auxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
					}

					break;
				case Auxiliary.Hfmc1ShortCode:
					// For the Hfmc kinds the key field is itself named ShortCode, and it receives
					// the selected entity's ShortCode directly.
					if ( auxiliaryLookups.IsAuxiliaryHfmc1Required && auxiliaryLookups.Hfmc1Lookup != null && auxiliaryLookups.Hfmc1Lookup.SelectedItem != null )
					{
						account.Auxiliary.Hfmc1ShortCode = auxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.Hfmc1Name = auxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = account.Auxiliary.Hfmc1ShortCode;
					}
					else
					{
						account.Auxiliary.Hfmc1ShortCode = null;
						account.Auxiliary.Hfmc1Name = null;
						auxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = null;
					}

					break;
				case Auxiliary.Hfmc3ShortCode:
					// Last handled kind. It is cleared to null on the same conditions as all the
					// others: flag off, no lookup, or no selection.
					if ( auxiliaryLookups.IsAuxiliaryHfmc3Required && auxiliaryLookups.Hfmc3Lookup != null && auxiliaryLookups.Hfmc3Lookup.SelectedItem != null )
					{
						account.Auxiliary.Hfmc3ShortCode = auxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.ShortCode;
						account.Auxiliary.Hfmc3Name = auxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.Description;
						auxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = account.Auxiliary.Hfmc3ShortCode;
					}
					else
					{
						account.Auxiliary.Hfmc3ShortCode = null;
						account.Auxiliary.Hfmc3Name = null;
						auxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = null;
					}

					// Every case ends with break, so exactly one auxiliary kind is updated per
					// call. Changing several kinds needs one call each.
					break;
			}
		}

	}
}
