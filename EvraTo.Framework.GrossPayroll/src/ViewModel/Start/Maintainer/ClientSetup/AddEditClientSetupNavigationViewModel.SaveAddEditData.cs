/*
 * Validates the client form, then copies the user's choices of payscale items, movement types,
 * accumulators and configurable statuses from the view's lists onto ClientDetails.Entity before
 * starting SaveAsync. New choices become new rows, while rows that already carry a stored id are
 * kept and only flagged through IsCancelled. The method reads shared view model state
 * (PermitAdjustmentsList, _selectedPayscaleItems, AllowMovementTypeList, _selectedMovementList,
 * SelectedAccumulators, AccumulatorSourceList, _originalSourceAccumulatorList,
 * ConfigurableStatusList). Changes to the entity stay in place even when a later check blocks the
 * save, so the next attempt starts by dropping the unsaved payscale and movement rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        #region FUNCTIONS

        /// <summary>
        /// Save/Update Client
        /// </summary>
        private void SaveAddEditData()
        {
            // The single & is not short-circuiting, so the view model's own Validate() runs even
            // when ClientDetails fails its checks. Its validation results therefore appear
            // together with the client's in one attempt.
            if ((ClientDetails != null && ClientDetails.Entity != null && ClientDetails.Validate()) & Validate())
            {
                // Starts true and is cleared by each failed check below. A failed check does not
                // stop the later sections, so every section is still written to the entity and
                // every warning is shown.
                bool isValid = true;

                // Trim the Client name while saving the data
                ClientDetails.Entity.ClientName = ClientDetails.Entity.ClientName.Trim();

                // When PermitAdjustmentsList is null this condition is false, so the else branch
                // runs and only the saved rows from _selectedPayscaleItems are updated.
                if (PermitAdjustmentsList != null && !PermitAdjustmentsList.Any(x => x.IsPayscaleItemSelected))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select atleast one payscale item.");
                }
                else
                {
                    if (ClientDetails.Entity.ClientPayScaleItems == null)
                        ClientDetails.Entity.ClientPayScaleItems = new List<ClientPayScaleItemDetail>();
                    // Rows added by an earlier attempt that did not save are rebuilt from the current selection.
                    ClientDetails.Entity.ClientPayScaleItems.RemoveAll(x => string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId));

                    // New Payscale items
                    if (PermitAdjustmentsList != null && PermitAdjustmentsList.Any(x => x.IsPayscaleItemSelected && string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId)))
                    {
                        // Only selected items with no mapping id become new rows. For example,
                        // three selected items, one already mapped as "M1", give two new
                        // ClientPayScaleItemDetail rows, and "M1" is handled by the update loop
                        // below.
                        ClientDetails.Entity.ClientPayScaleItems.AddRange(PermitAdjustmentsList.Where(x => x.IsPayscaleItemSelected && string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId)).Select(y => new ClientPayScaleItemDetail()
                        {
                            IsOfficeApprovalRequired = y.IsOfficeApprovalRequired,
                            PayScaleItemId = y.PsnId,
                            PayScaleItemName = y.Name,
                            ClientIdentifier = ClientDetails.ClientIdentifier,
                            IsRequiredOnBoard = y.IsRequiredOnBoard
                        }));
                    }

                    // Updated Payscale items
                    // Mark IsCancelled true/false as per selection in edit
                    if (_selectedPayscaleItems.Any(x => !string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId)))
                    {
                        // A saved item that the user unticked is not removed. Its row gets
                        // IsCancelled = true, and the office-approval and on-board flags are
                        // refreshed from the current item.
                        foreach (var payscale in _selectedPayscaleItems.Where(x => !string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId)))
                        {
                            // This match check makes sure a row with this mapping id exists, so
                            // each FirstOrDefault below finds it instead of returning null.
                            if (ClientDetails.Entity.ClientPayScaleItems.Any(x => !string.IsNullOrWhiteSpace(x.ClientPayScaleMappingId) && x.ClientPayScaleMappingId.Equals(payscale.ClientPayScaleMappingId)))
                            {
                                ClientDetails.Entity.ClientPayScaleItems.FirstOrDefault(x => x.ClientPayScaleMappingId.Equals(payscale.ClientPayScaleMappingId)).IsCancelled = !payscale.IsPayscaleItemSelected;
                                ClientDetails.Entity.ClientPayScaleItems.FirstOrDefault(x => x.ClientPayScaleMappingId.Equals(payscale.ClientPayScaleMappingId)).IsOfficeApprovalRequired = payscale.IsOfficeApprovalRequired;
                                ClientDetails.Entity.ClientPayScaleItems.FirstOrDefault(x => x.ClientPayScaleMappingId.Equals(payscale.ClientPayScaleMappingId)).IsRequiredOnBoard = payscale.IsRequiredOnBoard;
                            }
                        }
                    }
                }

                // Same pattern as the payscale section: warn when nothing is selected, otherwise
                // rebuild new rows and flag saved ones.
                if (AllowMovementTypeList != null && !AllowMovementTypeList.Any(x => x.IsSelected))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select atleast one movement type.");
                }
                else
                {
                    if (ClientDetails.Entity.ClientMovementsDetail == null)
                        ClientDetails.Entity.ClientMovementsDetail = new List<ClientMovementDetail>();
                    // Rows added by an earlier attempt that did not save are rebuilt from the current selection.
                    ClientDetails.Entity.ClientMovementsDetail.RemoveAll(x => string.IsNullOrWhiteSpace(x.ClientMovementId));

                    // New Movement type items
                    if (AllowMovementTypeList != null && AllowMovementTypeList.Any(x => x.IsSelected && string.IsNullOrWhiteSpace(x.ClientMovementId)))
                    {
                        // A movement type with no PayRatio is stored with 0, because
                        // GetValueOrDefault returns the default of the nullable value.
                        ClientDetails.Entity.ClientMovementsDetail.AddRange(AllowMovementTypeList.Where(x => x.IsSelected && string.IsNullOrWhiteSpace(x.ClientMovementId)).Select(y => new ClientMovementDetail()
                        {
                            ClientId = ClientDetails.ClientIdentifier,
                            MovementTypeId = y.MovementTypeId,
                            MovementTypeDescription=y.MovementTypeDescription,
                            PayRatio = y.PayRatio.GetValueOrDefault(),
                        }));
                    }

                    // IN case of rare, means if IncludeOBandTransit, only onboard/transit type of movement must be selected. 
                    // Rest of movement type, is, made false. 

                    if (ClientDetails != null && ClientDetails.IncludeOBandTransit.GetValueOrDefault() && _selectedMovementList != null && _selectedMovementList.Any())
                    {
                        // The allowed set holds the key values of the Onboard and Transit crew
                        // movement types, as returned by EnumsHelper.GetKeyValue.
                        List<string> selMovementList = new List<string>();
                        selMovementList.Add(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Data.Enumerations.CrewMovementTypes.Onboard));
                        selMovementList.Add(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Data.Enumerations.CrewMovementTypes.Transit));
                        // This loop changes IsSelected on the view items themselves, so the UI
                        // selection changes even if the save is later blocked. It must run before
                        // the IsCancelled loop below, which reads IsSelected.
                        foreach (var item in _selectedMovementList)
                        {
                            if (!selMovementList.Contains(item.MovementTypeId))
                            {
                                // New rows of this type added above are removed below; rows
                                // already saved are cancelled by the IsCancelled step that follows.
                                item.IsSelected = false;
                            }
                        }
                        // Example: with Onboard and Transit picked as new and another saved type
                        // "C7" also picked, the new Onboard and Transit rows stay. "C7" is
                        // unticked above and later gets IsCancelled = true.
                        ClientDetails.Entity.ClientMovementsDetail.RemoveAll(x => string.IsNullOrWhiteSpace(x.ClientMovementId) && !selMovementList.Contains(x.MovementTypeId));
                    }

                    // Mark IsCancelled true/false as per selection in edit
                    if (_selectedMovementList.Any(x => !string.IsNullOrWhiteSpace(x.ClientMovementId)))
                    {
                        // PayRatio is refreshed on saved rows as well as IsCancelled. A null ratio
                        // again becomes 0.
                        foreach (var movementType in _selectedMovementList.Where(x => !string.IsNullOrWhiteSpace(x.ClientMovementId)))
                        {
                            if (ClientDetails.Entity.ClientMovementsDetail.Any(x => !string.IsNullOrWhiteSpace(x.ClientMovementId) && x.ClientMovementId.Equals(movementType.ClientMovementId)))
                            {
                                ClientDetails.Entity.ClientMovementsDetail.FirstOrDefault(x => x.ClientMovementId.Equals(movementType.ClientMovementId)).IsCancelled = !movementType.IsSelected;
                                ClientDetails.Entity.ClientMovementsDetail.FirstOrDefault(x => x.ClientMovementId.Equals(movementType.ClientMovementId)).PayRatio = movementType.PayRatio.GetValueOrDefault();
                            }
                        }
                    }
                }

                // Add New Item & Remove (Make Cancel ) items from Grid
                if (ClientDetails.Entity.AccumulatorList == null)
                {
                    ClientDetails.Entity.AccumulatorList = new List<ClientAccumulatorMappingDetail>();
                }

                if (SelectedAccumulators != null && SelectedAccumulators.Any())
                {
                    List<ClientAccumulatorMappingDetailViewModel> newItemList = null;
                    List<ClientAccumulatorMappingDetail> editItemList = null;

                    // New accumulators are the selected ones whose PsnId is absent from the
                    // original list. Example: originals {A, B} and selection {B, C} give {C}. With
                    // no originals, every selected accumulator counts as new.
                    newItemList = _originalSourceAccumulatorList != null && _originalSourceAccumulatorList.Any() ? SelectedAccumulators.Where(item => !_originalSourceAccumulatorList.Any(x => x.PsnId == item.PsnId)).ToList() : SelectedAccumulators.ToList();

                    foreach (ClientAccumulatorMappingDetailViewModel item in newItemList)
                    {
                        // The accumulator list has no cleanup of unsaved rows, so this PsnId check
                        // keeps a repeated save attempt from adding the same accumulator twice.
                        if (ClientDetails.Entity.AccumulatorList.Any(x => x.PsnId == item.PsnId))
                            continue;
                        ClientDetails.Entity.AccumulatorList.Add(new ClientAccumulatorMappingDetail()
                        {
                            CliId = ClientDetails.ClientIdentifier,
                            PsnId = item.PsnId,
                            IsCancelled = false
                        });
                    }

                    if (_originalSourceAccumulatorList != null && _originalSourceAccumulatorList.Any())
                    {
                        // Every source row that was in the original list gets IsCancelled =
                        // !IsSelected. With originals {A, B} and selection {B, C}, A becomes
                        // cancelled and B stays active. The result is copied onto the entity row
                        // that has the same PsnId.
                        editItemList = AccumulatorSourceList.Where(item => _originalSourceAccumulatorList.Any(x => x.PsnId == item.Entity.PsnId))
                            .Select(y => new ClientAccumulatorMappingDetail()
                            {
                                PsnId = y.Entity.PsnId,
                                CliId = ClientDetails.ClientIdentifier,
                                IsCancelled = !y.IsSelected
                            }).ToList();

                        if (editItemList != null && editItemList.Any())
                        {
                            foreach (ClientAccumulatorMappingDetail item in editItemList)
                            {
                                ClientDetails.Entity.AccumulatorList.FirstOrDefault(x => x.PsnId == item.PsnId).IsCancelled = item.IsCancelled;
                            }
                        }
                    }

                }
                else
                {
                    // With nothing selected, only the originals not already cancelled are checked,
                    // and each of them now has IsSelected false. An entity row is updated only
                    // when one with that PsnId exists, so every such active original ends up
                    // cancelled.
                    if (_originalSourceAccumulatorList != null && _originalSourceAccumulatorList.Any())
                    {
                        List<ClientAccumulatorMappingDetail> editItemList = AccumulatorSourceList.Where(item => _originalSourceAccumulatorList.Any(x => x.PsnId == item.Entity.PsnId && !x.IsCancelled))
                        .Select(y => new ClientAccumulatorMappingDetail()
                        {
                            PsnId = y.Entity.PsnId,
                            CliId = ClientDetails.ClientIdentifier,
                            IsCancelled = !y.IsSelected
                        }).ToList();

                        foreach (ClientAccumulatorMappingDetail item in editItemList)
                        {
                            if (ClientDetails.Entity.AccumulatorList.Any(x => x.PsnId.Equals(item.PsnId)))
                            {
                                ClientDetails.Entity.AccumulatorList.FirstOrDefault(x => x.PsnId.Equals(item.PsnId)).IsCancelled = item.IsCancelled;
                            }
                        }
                    }
                }

                // The mapping is inverted. An unticked status is stored as an active exclusion,
                // and ticking a status cancels its existing exclusion.
                if (ClientDetails != null && ClientDetails.Entity != null && ConfigurableStatusList != null && ConfigurableStatusList.Any())
                {
                    if (ClientDetails.Entity.ClientConfigurableStatuses == null)
                    {
                        ClientDetails.Entity.ClientConfigurableStatuses = new List<ClientExcludedStatusMappings>();
                    }
                    foreach (LookupViewModel item in ConfigurableStatusList)
                    {
                        if (!item.IsSelected)
                        {
                            // Prevents duplicate exclusions for a PAL_ID. An existing mapping that
                            // was cancelled is reactivated instead of adding a new one.
                            if (ClientDetails.Entity.ClientConfigurableStatuses.All(x => x.PAL_ID != item.Identifier))
                            {
                                ClientDetails.Entity.ClientConfigurableStatuses.Add(new ClientExcludedStatusMappings()
                                {
                                    PAL_ID = item.Identifier,
                                    CLI_ID = ClientDetails.ClientIdentifier,
                                    IsCancelled = false
                                });
                            }
                            else
                            {
                                ClientDetails.Entity.ClientConfigurableStatuses.First(x => x.PAL_ID == item.Identifier).IsCancelled = false;
                            }
                        }
                        else
                        {
                            // A ticked status that has no mapping needs no row, so nothing is
                            // added for it.
                            if (ClientDetails.Entity.ClientConfigurableStatuses.Any(x => x.PAL_ID == item.Identifier))
                            {
                                ClientDetails.Entity.ClientConfigurableStatuses.FirstOrDefault(x => x.PAL_ID == item.Identifier).IsCancelled = true;
                            }
                        }
                    }
                }
                string validationMessage=null;
                // A company id without a chart header id blocks the save. This check also runs
                // after the entity has already been updated above.
                if (!string.IsNullOrWhiteSpace(ClientDetails.AccountingCompanyId) && string.IsNullOrWhiteSpace(ClientDetails.ChartHeaderId))
                {
                    validationMessage = string.IsNullOrWhiteSpace(validationMessage) ? "Selected vessel has incomplete account information." : (validationMessage += "/nSelected vessel has incomplete account information.");
                }

                if (!string.IsNullOrWhiteSpace(validationMessage) )
                {
                    isValid = false;
                    VMService.DialogService.Alert(validationMessage);
                }
                // The returned task is discarded, so this method returns without waiting for the
                // save to finish.
                if(isValid)
                    _= SaveAsync();
            }
            else
            {
                // On a failed form validation the entity is left untouched, but the selection
                // warnings are still shown alongside the validation errors.
                if (PermitAdjustmentsList != null && !PermitAdjustmentsList.Any(x => x.IsPayscaleItemSelected))
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select atleast one payscale item.");

                if (AllowMovementTypeList != null && !AllowMovementTypeList.Any(x => x.IsSelected))
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select atleast one movement type.");
            }
        }

        #endregion
    }
}
