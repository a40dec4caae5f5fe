/*
 * Drives a dialog that adds a replication mapping for an unmapped table or edits an existing one.
 * The mapping covers the table, its sync type, unique identifier, primary key columns, vessel
 * identifier and optional media path, blob and sync-flag columns. RefreshAsync reads the
 * navigation parameter, sets edit or add mode and calls GetData, which loads either the one saved
 * mapping or the list of available tables and wraps the result in UnMappedTableFieldsDetails.
 * Choosing a table starts GetSelectedTableAllFields, which fetches the table's fields, fills the
 * dropdown lists and, in edit mode, restores the saved choices. The selection setters copy each
 * choice into UnMappedTableFieldsDetails, as field ids in edit mode and as field names in add
 * mode. Save checks its rules and the query text before SaveTablesFieldsMapping sends the entity
 * to the replication API and closes the view.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Ioc;
    using CommonServiceLocator;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.DatabaseReplication.Data;

    /// <summary>
    /// Add Edit Tables
    /// </summary>
    public class AddEditTableFieldMappingViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Refresh Parent
        /// </summary>
        private Action _refreshParent;

        /// <summary>
        /// Is Media file path filed is available
        /// </summary>
        private bool _isMediaFilePath;

        /// <summary>
        /// Is Blob file field is available
        /// </summary>
        private bool _isBlobFile;

        /// <summary>
        /// Is Media sync flag field is available
        /// </summary>
        private bool _isMediaSyncFlag;

        /// <summary>
        /// Is send to specific vessel sync type selected
        /// </summary>
        private bool _isSendToSpecificVessel;

        /// <summary>
        /// Is Vessel Identifier Value is not exist the section is dispalyed
        /// </summary>
        private bool _isVesselIdentifierValueNotExist;

        /// <summary>
        /// Represents is mode is edit or add
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// List of UnMapped tables
        /// </summary>
        private List<TableDetail> _unMappedTableList;

        /// <summary>
        /// Selected unMapped table
        /// </summary>
        private TableDetail _selectedUnMappedTable;

        /// <summary>
        /// Unique Identifiers list
        /// </summary>
        private List<FieldDetails> _uniqueIdentifiers;

        /// <summary>
        /// Selected Unique Identifiers list
        /// </summary>
        private FieldDetails _selectedUniqueIdentifiers;

        /// <summary>
        /// TableTypeSyncQuery
        /// </summary>
        private string _tableTypeSyncQuery;

        /// <summary>
        /// List of primary keys
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<FieldDetails>> _primaryKeys;

        /// <summary>
        /// List of Vessel Identifier
        /// </summary>
        private List<FieldDetails> _vesselIdentifier;

        /// <summary>
        /// Selected Vessel Identifier
        /// </summary>
        private FieldDetails _selectedVesselIdentifier;

        /// <summary>
        /// List of Media File path
        /// </summary>
        private List<FieldDetails> _mediaFilePath;

        /// <summary>
        /// Selected Media File path
        /// </summary>
        private FieldDetails _selectedMediaFilePath;

        /// <summary>
        /// List of Blob File
        /// </summary>
        private List<FieldDetails> _blobFile;

        /// <summary>
        /// Selected Blob file
        /// </summary>
        private FieldDetails _selectedBlobFile;

        /// <summary>
        /// List of Media Sync flag
        /// </summary>
        private List<FieldDetails> _mediaSyncFlag;

        /// <summary>
        /// Selected Media Sync flag
        /// </summary>
        private FieldDetails _selectedMediaSyncFlag;

        /// <summary>
        /// List of types
        /// </summary>
        private List<TablesyncType> _tableTypeSync;

        /// <summary>
        /// Selected table type sync
        /// </summary>
        private TablesyncType? _selectedTableTypeSync;

        /// <summary>
        /// Selected table and fields details
        /// </summary>
        private TableFieldDetailViewModel _unMappedTableFieldsDetails;

        /// <summary>
        /// Save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Additional Column CheckUncheck Command
        /// </summary>
        private RelayCommand _additionalColumnCheckUncheckCommand;

        /// <summary>
        /// Initial Load
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditTableFieldMappingViewModel" /> class.
        /// </summary>
        public AddEditTableFieldMappingViewModel()
           : base(string.Empty, string.Empty, null)
        { }

        /// <summary>
        /// Is Media file path filed is available
        /// </summary>
        public bool IsMediaFilePath
        {
            get
            {
                return _isMediaFilePath;
            }

            set
            {
                // Whether the media file path choice is offered; GetSelectedTableAllFields sets it
                // true only when the table has at least one varchar or nvarchar field.
                Set(() => IsMediaFilePath, ref _isMediaFilePath, value);
            }
        }

        /// <summary>
        /// Is Blob file field is available
        /// </summary>
        public bool IsBlobFile
        {
            get
            {
                return _isBlobFile;
            }

            set
            {
                // True only when the selected table has at least one field whose data type name is
                // image.
                Set(() => IsBlobFile, ref _isBlobFile, value);
            }
        }

        /// <summary>
        /// Is Media sync flag field is available
        /// </summary>
        public bool IsMediaSyncFlag
        {
            get
            {
                return _isMediaSyncFlag;
            }

            set
            {
                // True only when the selected table has at least one field whose data type name is
                // bit.
                Set(() => IsMediaSyncFlag, ref _isMediaSyncFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is sedn to specific vessel
        /// </summary>
        public bool IsSendToSpecificVessel
        {
            get
            {
                return _isSendToSpecificVessel;
            }

            set
            {
                // Written only by the SelectedTableTypeSync setter: true for SendToSpecificVessel,
                // false for any other type or none. The SelectedVesselIdentifier setter reads it
                // to decide whether a chosen identifier replaces the custom query.
                Set(() => IsSendToSpecificVessel, ref _isSendToSpecificVessel, value);
            }
        }

        /// <summary>
        /// Is Vessel Identifier Value is not exist the section is dispalyed
        /// </summary>
        public bool IsVesselIdentifierValueNotExist
        {
            get
            {
                return _isVesselIdentifierValueNotExist;
            }

            set
            {
                // True while a vessel identifier is still wanted; the SelectedVesselIdentifier and
                // SelectedTableTypeSync setters and the edit-mode load in
                // GetSelectedTableAllFields turn it on and off.
                Set(() => IsVesselIdentifierValueNotExist, ref _isVesselIdentifierValueNotExist, value);
            }
        }

        /// <summary>
        /// Represents is mode is edit or add
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }

            set
            {
                // Set once by RefreshAsync from whether a table id was passed. It decides whether
                // choices are stored as field ids (edit) or field names (add), which field status
                // is requested and which API call saves.
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        /// <summary>
        /// Gets or sets list of unmapped tables
        /// </summary>
        public List<TableDetail> UnMappedTableList
        {
            get
            {
                return _unMappedTableList;
            }

            set
            {
                // In edit mode this holds only the mapping's own table; in add mode it is the list
                // returned by GetAvailableTableList.
                Set(() => UnMappedTableList, ref _unMappedTableList, value);
            }
        }

        /// <summary>
        /// Gets or sets selected unmapped table
        /// </summary>
        public TableDetail SelectedUnMappedTable
        {
            get
            {
                return _selectedUnMappedTable;
            }

            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // table does not reload its fields.
                if (Set(() => SelectedUnMappedTable, ref _selectedUnMappedTable, value))
                {
                    // The discard starts OnUnMappedTableChanged without awaiting it, because a
                    // property setter cannot await; the setter returns while the field request is
                    // still pending.
                    var _ = OnUnMappedTableChanged(_selectedUnMappedTable);
                }
            }
        }

        /// <summary>
        /// Gets or sets unique Identifiers list
        /// </summary>
        public List<FieldDetails> UniqueIdentifiers
        {
            get
            {
                return _uniqueIdentifiers;
            }

            set
            {
                Set(() => UniqueIdentifiers, ref _uniqueIdentifiers, value);
            }
        }

        /// <summary>
        /// Gets or sets selected Unique Identifiers list
        /// </summary>
        public FieldDetails SelectedUniqueIdentifiers
        {
            get
            {
                return _selectedUniqueIdentifiers;
            }

            set
            {
                if (Set(() => SelectedUniqueIdentifiers, ref _selectedUniqueIdentifiers, value))
                {
                    // Writes reach the mapping only once GetData has created
                    // UnMappedTableFieldsDetails with an entity; before that only this property
                    // changes.
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        if (_selectedUniqueIdentifiers != null)
                        {
                            // Edit mode stores the field's id and add mode the field's name; the
                            // other member is left as it was.
                            if (IsEditMode)
                            {
                                UnMappedTableFieldsDetails.UniqueIdentifierId = _selectedUniqueIdentifiers.FieldId;
                            }
                            else
                            {
                                UnMappedTableFieldsDetails.UniqueIdentifier = _selectedUniqueIdentifiers.FieldName;
                            }
                        }
                        else
                        {
                            // Clearing the selection resets both forms, so neither a stale id nor
                            // a stale name is saved.
                            UnMappedTableFieldsDetails.UniqueIdentifierId = null;
                            UnMappedTableFieldsDetails.UniqueIdentifier = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the default sync query
        /// </summary>
        public string TableTypeSyncQuery
        {
            get
            {
                return _tableTypeSyncQuery;
            }

            set
            {
                // Holds the template text from GetSyncQuery, assigned at the end of GetData.
                Set(() => TableTypeSyncQuery, ref _tableTypeSyncQuery, value);
            }
        }

        /// <summary>
        /// Gets or sets primary Keys
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<FieldDetails>> PrimaryKeys
        {
            get
            {
                return _primaryKeys;
            }

            set
            {
                // Every field of the selected table wrapped as a multi-select item.
                // GetSelectedTableAllFields rebuilds it for each table, and
                // SetSelectedColumnsNumber reads the checked items back into the mapping.
                Set(() => PrimaryKeys, ref _primaryKeys, value);
            }
        }

        /// <summary>
        /// Gets or sets Vessel Identifier
        /// </summary>
        public List<FieldDetails> VesselIdentifier
        {
            get
            {
                return _vesselIdentifier;
            }

            set
            {
                // Assigned the same list instance as UniqueIdentifiers: every field of the table,
                // unfiltered.
                Set(() => VesselIdentifier, ref _vesselIdentifier, value);
            }
        }

        /// <summary>
        /// Gets or sets selected Vessel Identifier
        /// </summary>
        public FieldDetails SelectedVesselIdentifier
        {
            get
            {
                return _selectedVesselIdentifier;
            }

            set
            {
                if (Set(() => SelectedVesselIdentifier, ref _selectedVesselIdentifier, value))
                {
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        // In edit mode the entity keeps a list of column ids, and this setter
                        // keeps it to at most one entry, the chosen field's id. It creates the
                        // list if absent and empties it first otherwise. Example: saved list [7],
                        // user picks field 12, list becomes [12].
                        if (IsEditMode)
                        {
                            if (_selectedVesselIdentifier != null && _selectedVesselIdentifier.FieldId.HasValue)
                            {
                                if (UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier == null)
                                {
                                    UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier = new List<int>();
                                }
                                else if (UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Any())
                                {
                                    UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Clear();
                                }

                                UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Add(_selectedVesselIdentifier.FieldId.Value);
                            }
                            else
                            {
                                // A null selection, or a field without an id, empties an existing
                                // list; a null list stays null.
                                if (UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier != null)
                                {
                                    UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Clear();
                                }
                            }

                            // Restoring the saved identifier during the edit-mode load must not
                            // mark the mapping as changed. _isInitialLoad stays true until
                            // GetSelectedTableAllFields finishes in edit mode, so only later
                            // choices enable Save.
                            if (!_isInitialLoad)
                            {
                                UnMappedTableFieldsDetails.AddIsDirty();
                            }
                        }
                        else
                        {
                            // Add mode stores the field name, or null when nothing is chosen or
                            // the name is blank, and always marks the mapping dirty.
                            UnMappedTableFieldsDetails.Entity.VesselIdentifierColumns = _selectedVesselIdentifier != null && !string.IsNullOrWhiteSpace(_selectedVesselIdentifier.FieldName) ? _selectedVesselIdentifier.FieldName : null;
                            UnMappedTableFieldsDetails.AddIsDirty();
                        }
                    }

                    // Under SendToSpecificVessel a chosen identifier field replaces the custom
                    // query, so UpdateQuery is cleared; Save accepts either an identifier or a
                    // query for this type.
                    if (_selectedVesselIdentifier != null && IsSendToSpecificVessel)
                    {
                        IsVesselIdentifierValueNotExist = false;
                        if (UnMappedTableFieldsDetails != null)
                        {
                            UnMappedTableFieldsDetails.UpdateQuery = null;
                        }
                    }
                    else
                    {
                        // Any other case, including clearing the field or having a different sync
                        // type, flags the identifier as still missing.
                        IsVesselIdentifierValueNotExist = true;
                    }

                    // Re-evaluates SaveCommand because the dirty state may have changed above.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets Media File Path
        /// </summary>
        public List<FieldDetails> MediaFilePath
        {
            get
            {
                return _mediaFilePath;
            }

            set
            {
                Set(() => MediaFilePath, ref _mediaFilePath, value);
            }
        }

        /// <summary>
        /// Gets or sets selected Media File Path
        /// </summary>
        public FieldDetails SelectedMediaFilePath
        {
            get
            {
                return _selectedMediaFilePath;
            }

            set
            {
                if (Set(() => SelectedMediaFilePath, ref _selectedMediaFilePath, value))
                {
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        // Same split as the other column choices: id in edit mode, name in add
                        // mode, null when cleared.
                        if (IsEditMode)
                        {
                            UnMappedTableFieldsDetails.MediaFilePathId = _selectedMediaFilePath != null ? _selectedMediaFilePath.FieldId : null;
                        }
                        else
                        {
                            UnMappedTableFieldsDetails.MediaFilePath = _selectedMediaFilePath != null ? _selectedMediaFilePath.FieldName : null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Blob File
        /// </summary>
        public List<FieldDetails> BlobFile
        {
            get
            {
                return _blobFile;
            }

            set
            {
                Set(() => BlobFile, ref _blobFile, value);
            }
        }

        /// <summary>
        /// Gets or sets selected Blob File
        /// </summary>
        public FieldDetails SelectedBlobFile
        {
            get
            {
                return _selectedBlobFile;
            }

            set
            {
                if (Set(() => SelectedBlobFile, ref _selectedBlobFile, value))
                {
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        // Edit mode keeps the blob field's id, add mode its name; null clears
                        // whichever form the mode uses.
                        if (IsEditMode)
                        {
                            UnMappedTableFieldsDetails.BlobFileId = _selectedBlobFile != null ? _selectedBlobFile.FieldId : null;
                        }
                        else
                        {
                            UnMappedTableFieldsDetails.BlobFile = _selectedBlobFile != null ? _selectedBlobFile.FieldName : null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Media Sync flag
        /// </summary>
        public List<FieldDetails> MediaSyncFlag
        {
            get
            {
                return _mediaSyncFlag;
            }

            set
            {
                Set(() => MediaSyncFlag, ref _mediaSyncFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets selected Media Sync flag
        /// </summary>
        public FieldDetails SelectedMediaSyncFlag
        {
            get
            {
                return _selectedMediaSyncFlag;
            }

            set
            {
                if (Set(() => SelectedMediaSyncFlag, ref _selectedMediaSyncFlag, value))
                {
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        // Edit mode keeps the sync flag field's id, add mode its name; null clears
                        // whichever form the mode uses.
                        if (IsEditMode)
                        {
                            UnMappedTableFieldsDetails.MediaSyncFlagId = _selectedMediaSyncFlag != null ? _selectedMediaSyncFlag.FieldId : null;
                        }
                        else
                        {
                            UnMappedTableFieldsDetails.MediaSyncFlag = _selectedMediaSyncFlag != null ? _selectedMediaSyncFlag.FieldName : null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets type sync
        /// </summary>
        public List<TablesyncType> TableTypeSync
        {
            get
            {
                return _tableTypeSync;
            }

            set
            {
                Set(() => TableTypeSync, ref _tableTypeSync, value);
            }
        }

        /// <summary>
        /// Gets or sets selected type sync
        /// </summary>
        public TablesyncType? SelectedTableTypeSync
        {
            get
            {
                return _selectedTableTypeSync;
            }

            set
            {
                if (Set(() => SelectedTableTypeSync, ref _selectedTableTypeSync, value))
                {
                    if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                    {
                        // Stores the enum's key, which EnumsHelper.GetKeyValue returns as text and
                        // int.Parse converts, so the key must be numeric. No selection stores 0,
                        // which GetSelectedTableAllFields treats as nothing saved.
                        UnMappedTableFieldsDetails.TableSyncTypeId = value.HasValue ? int.Parse(EnumsHelper.GetKeyValue(value.Value)) : 0;
                    }

                    // Choosing SendToSpecificVessel shows the identifier section and flags the
                    // identifier as still needed until a field is picked.
                    if (_selectedTableTypeSync.HasValue && _selectedTableTypeSync == TablesyncType.SendToSpecificVessel)
                    {
                        IsSendToSpecificVessel = true;
                        IsVesselIdentifierValueNotExist = true;
                    }
                    else
                    {
                        // Every other type, or none, drops the vessel identifier. Clearing the
                        // selection first runs its setter, which raises
                        // IsVesselIdentifierValueNotExist; the two flags are then reset to false.
                        SelectedVesselIdentifier = null;
                        IsSendToSpecificVessel = false;
                        IsVesselIdentifierValueNotExist = false;

                        if (UnMappedTableFieldsDetails != null)
                        {
                            // The custom query survives only for SendToGroupVessel and
                            // SendToSpecificVesselWithQuery; for the common-table types, or no
                            // type, it is cleared.
                            if (_selectedTableTypeSync != TablesyncType.SendToGroupVessel && _selectedTableTypeSync != TablesyncType.SendToSpecificVesselWithQuery)
                            {
                                UnMappedTableFieldsDetails.UpdateQuery = null;
                            }

                            // Both the edit-mode id list and the add-mode column name are cleared,
                            // so neither form carries a vessel column into the save.
                            if (UnMappedTableFieldsDetails.Entity != null)
                            {
                                if (UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier != null)
                                {
                                    UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Clear();
                                }

                                UnMappedTableFieldsDetails.Entity.VesselIdentifierColumns = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets selected table for mapping
        /// </summary>
        public TableFieldDetailViewModel UnMappedTableFieldsDetails
        {
            get
            {
                return _unMappedTableFieldsDetails;
            }

            set
            {
                // GetData assigns a new instance on each load and subscribes
                // OnUnMappedTablesPropertyChanged to it; Cleanup unsubscribes it.
                Set(() => UnMappedTableFieldsDetails, ref _unMappedTableFieldsDetails, value);
            }
        }

        /// <summary>
        /// Gets Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave keeps it disabled until UnMappedTableFieldsDetails
            // reports unsaved changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// CheckUncheck Id 
        /// </summary>
        public RelayCommand AdditionalColumnCheckUncheckCommand
        {
            // Each execution runs SetSelectedColumnsNumber, which rebuilds the primary-key columns
            // from the checked PrimaryKeys items.
            get { return _additionalColumnCheckUncheckCommand ?? (_additionalColumnCheckUncheckCommand = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        /// <summary>
        /// Add Validation rules
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule is keyed by the property's name and returns a message when the value is
            // missing, or null when it is set. The primary key and vessel identifier checks are
            // done in Save instead.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedTableTypeSync), () =>
            {
                return SelectedTableTypeSync == null ? "Type For Sync is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedUniqueIdentifiers), () =>
            {
                return SelectedUniqueIdentifiers == null ? "Unique Identifier Field is mandatory." : null;
            });
        }

        /// <summary>
        /// Get selected Table details
        /// </summary>
        /// <param name="tableId">table identifier</param>
        /// <param name="TableName">table name</param>
        private async Task GetSelectedTableAllFields(int tableId, string TableName)
        {
            // Swaps the view model's current cancellation token for a fresh one that this request
            // uses.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            List<FieldDetails> _allTableFields = new List<FieldDetails>();
            this.AddIsBusy();
            try
            {
                // Edit mode asks for field status 1 and add mode for 2; the request carries both
                // the table id and its name.
                TableFieldRequest request = new TableFieldRequest
                {
                    tableName = TableName,
                    tableId = tableId,
                    fieldStatus = _isEditMode ? 1 : 2
                };

                _allTableFields = await this.VMService.DataService.ReplicationCoreAPI.GetAllFieldsByStatus(request, token);
            }
            catch (OperationCanceledException)
            { }

            // After a cancellation _allTableFields stays empty, so the field block below is
            // skipped, but busy state is still released.
            this.RemoveIsBusy();

            // The sync type choices are rebuilt on every table change, always with the same five
            // values.
            TableTypeSync = new List<TablesyncType>
            {
                TablesyncType.SendToSpecificVessel,
                TablesyncType.SendToGroupVessel,
                TablesyncType.CommonTable,
                TablesyncType.CommonTableAllowFromVessel,
                TablesyncType.SendToSpecificVesselWithQuery
            };

            // On the first load the field is already null, so Set reports no change and the stored
            // TableSyncTypeId survives for the check below. When a type was already chosen, the
            // setter runs and, with an entity present, writes 0 and clears the vessel columns.
            SelectedTableTypeSync = null;

            if (TableTypeSync != null && TableTypeSync.Any())
            {
                if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.TableSyncTypeId.HasValue && UnMappedTableFieldsDetails.TableSyncTypeId.Value != 0)
                {
                    // Maps the stored number back to the enum: EnumsHelper finds the item name for
                    // the key text and Enum.Parse converts it. Assigning through the setter
                    // applies its side effects, so for any type other than SendToSpecificVessel
                    // the saved vessel columns are cleared before they are read below.
                    SelectedTableTypeSync = (TablesyncType)Enum.Parse(typeof(TablesyncType), EnumsHelper.GetEnumItemFromKeyValue(typeof(TablesyncType), UnMappedTableFieldsDetails.TableSyncTypeId.ToString()));
                }
            }

            // Everything below is skipped when the table returned no fields, leaving the previous
            // dropdowns and selections in place.
            if (_allTableFields != null && _allTableFields.Any())
            {
                VesselIdentifier = _allTableFields;
                UniqueIdentifiers = _allTableFields;
                // Other choices are filtered by data type name. Example: fields of types int,
                // nvarchar and bit give one media path choice, no blob choice and one sync flag
                // choice.
                MediaFilePath = _allTableFields.Where(x => x.DataTypeName == "varchar" || x.DataTypeName == "nvarchar").ToList();
                BlobFile = _allTableFields.Where(x => x.DataTypeName == "image").ToList();
                MediaSyncFlag = _allTableFields.Where(x => x.DataTypeName == "bit").ToList();
                IsMediaFilePath = MediaFilePath != null && MediaFilePath.Any() ? true : false;
                IsBlobFile = BlobFile != null && BlobFile.Any() ? true : false;
                IsMediaSyncFlag = MediaSyncFlag != null && MediaSyncFlag.Any() ? true : false;

                // Clears earlier choices before restoring saved ones, so a previous table's fields
                // never stay selected; each setter writes into the mapping only when its value
                // actually changes.
                SelectedMediaFilePath = null;
                SelectedBlobFile = null;
                SelectedMediaSyncFlag = null;
                SelectedUniqueIdentifiers = null;
                SelectedVesselIdentifier = null;

                if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.UpdateQuery != null)
                {
                    // With Multiline, ^ matches at each line start, so leading whitespace is
                    // stripped from every line: '    SELECT a' over '   FROM b' becomes 'SELECT a'
                    // over 'FROM b'.
                    UnMappedTableFieldsDetails.UpdateQuery = Regex.Replace(UnMappedTableFieldsDetails.UpdateQuery, @"^\s+", "", RegexOptions.Multiline);
                }

                if (IsEditMode && UnMappedTableFieldsDetails != null)
                {
                    if (VesselIdentifier != null && VesselIdentifier.Any())
                    {
                        if (UnMappedTableFieldsDetails.Entity != null && UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier != null && UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Any())
                        {
                            // Only the first saved vessel column id is restored, matching the
                            // single-entry list the SelectedVesselIdentifier setter keeps.
                            var _vesIdentifier = UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.FirstOrDefault();
                            SelectedVesselIdentifier = VesselIdentifier.Where(x => x.FieldId == _vesIdentifier).FirstOrDefault();
                        }
                        else
                        {
                            // SelectedVesselIdentifier was set to null above, so this flags the
                            // section for SendToSpecificVesselWithQuery and SendToGroupVessel when
                            // no vessel column was saved.
                            if (SelectedVesselIdentifier == null && SelectedTableTypeSync == TablesyncType.SendToSpecificVesselWithQuery || SelectedTableTypeSync == TablesyncType.SendToGroupVessel)
                            {
                                IsVesselIdentifierValueNotExist = true;
                            }
                        }
                    }

                    if (MediaFilePath != null && MediaFilePath.Any())
                    {
                        // Each saved id is matched against its filtered list; no match gives null,
                        // which leaves that choice empty.
                        SelectedMediaFilePath = MediaFilePath.Where(x => x.FieldId == UnMappedTableFieldsDetails.MediaFilePathId).FirstOrDefault();
                    }

                    if (BlobFile != null && BlobFile.Any())
                    {
                        SelectedBlobFile = BlobFile.Where(x => x.FieldId == UnMappedTableFieldsDetails.BlobFileId).FirstOrDefault();
                    }

                    if (MediaSyncFlag != null && MediaSyncFlag.Any())
                    {
                        SelectedMediaSyncFlag = MediaSyncFlag.Where(x => x.FieldId == UnMappedTableFieldsDetails.MediaSyncFlagId).FirstOrDefault();
                    }

                    if (UniqueIdentifiers != null && UniqueIdentifiers.Any())
                    {
                        SelectedUniqueIdentifiers = UniqueIdentifiers.Where(x => x.FieldId == UnMappedTableFieldsDetails.UniqueIdentifierId).FirstOrDefault();
                    }
                }

                // Primary keys are offered from every field and rebuilt for each table, so no old
                // checks carry over.
                PrimaryKeys = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<FieldDetails>>(_allTableFields.Select(x => new MultiSelectDropdownItemViewModel<FieldDetails> { Entity = x }).ToList());

                if (PrimaryKeys != null && PrimaryKeys.Any())
                {
                    if (UnMappedTableFieldsDetails.Entity != null)
                    {
                        if (UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier != null && UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier.Any())
                        PrimaryKeys.Where(x => x != null && UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier.Contains(x.Entity.FieldId.Value)).ToList().ForEach(z => z.IsSelected = true);
                    }

                    // The count is recomputed after restoring the checks, so it matches the
                    // restored selection.
                    PrimaryKeys.SelectedItemCount = PrimaryKeys.Where(x => x.IsSelected).Count();
                }
            }

            if (IsEditMode)
            {
                // From here on, edit-mode changes to the vessel identifier and primary keys mark
                // the mapping dirty; add mode never reads this flag.
                _isInitialLoad = false;
            }
        }

        /// <summary>
        /// Get data
        /// </summary>
        /// <param name="_selectedTableIdentifier">selected table identifier</param>
        private async Task GetData(int? _selectedTableIdentifier)
        {
            this.ReleaseCurrentCancelationToken();
            // Gives this load its own token, used for whichever request the mode calls for below.
            CancellationToken token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            TableFieldDetail result = null;

            // IsEditMode comes from this same id in RefreshAsync, so the else branch is add mode.
            if (IsEditMode && _selectedTableIdentifier != null)
            {
                try
                {
                    result = await this.VMService.DataService.ReplicationCoreAPI.GetTableAndFieldDetail(_selectedTableIdentifier.Value, token);
                }
                catch (OperationCanceledException)
                { }

                if (result != null)
                {
                    // The edit list holds only the mapping's own table. Selecting it starts the
                    // field load without awaiting it, so GetData continues below while the field
                    // request is pending.
                    UnMappedTableList = new List<TableDetail>() { new TableDetail { TableId = result.TableId, TableName = result.TableName } };
                    SelectedUnMappedTable = UnMappedTableList.FirstOrDefault();
                }
                else
                {
                    // A null result, including after cancellation, leaves an empty list and no
                    // selection.
                    UnMappedTableList = new List<TableDetail>();
                }
            }
            else
            {
                try
                {
                    UnMappedTableList = await this.VMService.DataService.ReplicationCoreAPI.GetAvailableTableList(token);
                }
                catch (OperationCanceledException)
                { }
            }

            this.RemoveIsBusy();

            // A null result and every add-mode load get a wrapper around a new empty
            // TableFieldDetail, so UnMappedTableFieldsDetails is never null after GetData.
            UnMappedTableFieldsDetails = result != null ? new TableFieldDetailViewModel(result, this.NavigationContext, true) : new TableFieldDetailViewModel(new TableFieldDetail(), this.NavigationContext, true);
            // Any property change on the mapping re-evaluates SaveCommand through
            // OnUnMappedTablesPropertyChanged.
            UnMappedTableFieldsDetails.PropertyChanged += this.OnUnMappedTablesPropertyChanged;

            // The template is assigned after the mapping exists and does not depend on the
            // selected table.
            TableTypeSyncQuery = GetSyncQuery();
        }

        /// <summary>
        /// Returns default query to set while sync for typed sync
        /// </summary>
        /// <returns>returns default query</returns>
        private string GetSyncQuery()
        {
            // Returns a fixed SQL template of comment lines, a sample query and a self-contained
            // test script for the user to adapt; nothing in it is built from the current table.
            var buildQuery = @"
                    -- This dynamic query help us to identify vessel id for respective table record.
                    -- We need to write manual query because this auto identifier doesn't consider any extra validation or complex queries or it didn't check more than one parent. i.e., One parent, consider is SupOrder check with PurchOrder(Contains VesselId) only, but SupOrderLine checks with SupOrder(Not Contains VesselId) only.
                    -- Temporary table #tblChangeLogPKs contains all respective primary keys for configuring table whose logs are supposed to mark for their respective site.
                    -- You can modify this query as your requirement but two things should be considered.
                    --	1. Temporary table #tblChangeLogPKs should always in joining to get specific records only.
                    --  2. Output columns should always be RowIdentifierValue and VesselId.
                    -- You can find the test query to check whether its working or not.
                    -- While writing query consider the maximum optimization because this will run every time your table changes are transferred to the respective vessel

                    -------------------------------------------- Sample Query - Start--------------------------------------------
                    SELECT tbl.PrimaryKey,  pTbl1.VES_ID AS VesselId
                    FROM #tblCurrentRecords tbl
                    INNER JOIN SupOrderLine cTbl ON tbl.PrimaryKey = cTbl.SOL_ID
                    INNER JOIN SupOrder pTbl on pTbl.RSP_ID = cTbl.RSP_ID
                    INNER JOIN PurchOrder pTbl1 on pTbl1.COY_ID = pTbl.COY_ID AND pTbl1.ORD_OrderNo = pTbl.ORD_OrderNo
                    -------------------------------------------- Sample Query - End--------------------------------------------

                    -------------------------------------------- Test Query - Start--------------------------------------------

                    CREATE TABLE #tblCurrentRecords(PrimaryKey VARCHAR(MAX))
                    INSERT INTO #tblCurrentRecords(PrimaryKey) VALUES ('CISM00748008')--Your 1st Testing Value
                    INSERT INTO #tblCurrentRecords(PrimaryKey) VALUES ('CISM00748048')--Your 2nd Testing Value

                    --Place Your query here to test working
                    SELECT tbl.PrimaryKey,  pTbl1.VES_ID AS VesselId
                    FROM #tblCurrentRecords tbl
                    INNER JOIN SupOrderLine cTbl ON tbl.PrimaryKey = cTbl.SOL_ID
                    INNER JOIN SupOrder pTbl on pTbl.RSP_ID = cTbl.RSP_ID
                    INNER JOIN PurchOrder pTbl1 on pTbl1.COY_ID = pTbl.COY_ID AND pTbl1.ORD_OrderNo = pTbl.ORD_OrderNo

                    DROP TABLE #tblCurrentRecords
                    -------------------------------------------- Test Query - End--------------------------------------------

                ";

            return buildQuery;
        }

        /// <summary>
        /// On UnMapped tables property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnUnMappedTablesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Re-queries CanSave whenever any property of the mapping changes, including its dirty
            // state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// On Can Save
        /// </summary>
        /// <returns>Returns can save or not</returns>
        private bool CanSave()
        {
            // Save stays disabled until the mapping reports unsaved changes; the content rules are
            // checked only when Save runs.
            return UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.IsDirty;
        }

        /// <summary>
        /// Save table and mapping done
        /// </summary>
        private void Save()
        {
            // The single & makes both the mapping's Validate and this view model's Validate run,
            // so both produce their validation results even when the first fails.
            if (this.UnMappedTableFieldsDetails != null && this.UnMappedTableFieldsDetails.Entity != null && UnMappedTableFieldsDetails.Validate() & this.Validate())
            {
                bool _isRequestForValidation = true;

                bool _isVesselIdValidation = true;

                bool _isQueryTypeValidation = true;

                // A primary key is required in both modes: edit mode checks the id list, add mode
                // the comma-separated name string that SetSelectedColumnsNumber builds.
                if (IsEditMode && (this.UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier == null || (this.UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier != null && !this.UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier.Any())))
                {
                    this.VMService.DialogService.Alert("Primary Key is mandatory.");
                    _isRequestForValidation = false;
                }
                else if (!IsEditMode && string.IsNullOrWhiteSpace(this.UnMappedTableFieldsDetails.Entity.PrimaryKeyColumns))
                {
                    this.VMService.DialogService.Alert("Primary Key is mandatory.");
                    _isRequestForValidation = false;
                }

                if (_isRequestForValidation)
                {
                    // Only SendToSpecificVessel needs a vessel identifier field or a custom query,
                    // and either one satisfies the check.
                    if (UnMappedTableFieldsDetails.TableSyncTypeId != null && UnMappedTableFieldsDetails.TableSyncTypeId == int.Parse(EnumsHelper.GetKeyValue(TablesyncType.SendToSpecificVessel)))
                    {
                        if (IsEditMode)
                        {
                            if ((this.UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier == null || (this.UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier != null && !this.UnMappedTableFieldsDetails.Entity.VesselIdentifierColumnsIdentifier.Any())) && string.IsNullOrWhiteSpace(this.UnMappedTableFieldsDetails.UpdateQuery))
                            {
                                this.VMService.DialogService.Alert("Vessel Identifier Field OR Query is mandatory.");
                                _isVesselIdValidation = false;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(this.UnMappedTableFieldsDetails.Entity.VesselIdentifierColumns) && string.IsNullOrWhiteSpace(this.UnMappedTableFieldsDetails.UpdateQuery))
                            {
                                this.VMService.DialogService.Alert("Vessel Identifier Field OR Query is mandatory.");
                                _isVesselIdValidation = false;
                            }
                        }
                    }

                    if (_isVesselIdValidation)
                    {
                        // A non-blank custom query is screened for keywords; a blank one goes
                        // straight to saving.
                        if (!string.IsNullOrWhiteSpace(this.UnMappedTableFieldsDetails.UpdateQuery))
                        {
                            #region GetSelectQuery From DataSourceQuery

                            // Lowercasing first means a match's text equals the lowercase keyword
                            // being tested.
                            string query = UnMappedTableFieldsDetails.UpdateQuery.ToLower();
                            string[] dmlKeywords = new string[] { "insert", "update", "delete", "create", "drop", "alter", "truncate", "rename", "merge", "commit", "rollback", "table", "column", "database" };
                            bool containsDmlKeyword = false;
                            foreach (string keyword in dmlKeywords)
                            {
                                // The lookarounds forbid a letter, digit or underscore on either
                                // side, so only whole words match: 'drop' in 'drop table t'
                                // matches, 'updated_on' and 'tablename' do not. Words such as
                                // 'table' and 'column' are rejected anywhere in the text, SQL
                                // comments included.
                                Regex regex = new Regex(@"(?<![\w])" + keyword + "(?![\\w])", RegexOptions.IgnoreCase);
                                Match match = regex.Match(query ?? "");
                                // Because the query is lowercased, comparing the matched text with
                                // the keyword confirms the keyword was found; the loop stops at
                                // the first keyword found.
                                if (match.Value == keyword)
                                {
                                    containsDmlKeyword = true;
                                    break;
                                }
                            }

                            if (containsDmlKeyword)
                            {
                                this.VMService.DialogService.Alert("Only select queries are allowed");
                                _isQueryTypeValidation = false;
                            }

                            #endregion
                        }

                        if (_isQueryTypeValidation)
                        {
                            // Saving starts without awaiting; Save returns at once and
                            // SaveTablesFieldsMapping reports the outcome itself.
                            var _ = this.SaveTablesFieldsMapping();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save all tables and fiuled mapping
        /// </summary>
        private async Task SaveTablesFieldsMapping()
        {
            // result stays false if the request is cancelled, and that is reported as a failure.
            bool result = false;
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // Edit mode updates the existing mapping and add mode creates one; both send the
                // same entity object.
                result = IsEditMode ? await this.VMService.DataService.ReplicationCoreAPI.UpdateTableFieldMapping(UnMappedTableFieldsDetails.Entity, cancelToken) : await this.VMService.DataService.ReplicationCoreAPI.SaveTableFieldMapping(UnMappedTableFieldsDetails.Entity, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            this.RemoveIsBusy();

            // Dirty state is cleared and the view closed whether the call succeeded or not; only
            // success shows the success message and calls the refresh callback passed in by
            // RefreshAsync.
            this.ClearIsDirty();
            if (result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Table and fields mapped successfully.");

                if (_refreshParent != null)
                {
                    _refreshParent();
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Failed, "Table and fields mapping failed!");
            }

            this.CloseAfterSave();
        }

        /// <summary>
        /// On UnMapped Table Changed
        /// </summary>
        /// <param name="_selectedUnMappedTableList">selected UnMapped Table List</param>
        private async Task OnUnMappedTableChanged(TableDetail _selectedUnMappedTableList)
        {
            // Loads fields only for a real selection; a null selection, as from Cleanup, skips the
            // load.
            if (_selectedUnMappedTable != null)
            {
                await this.GetSelectedTableAllFields(_selectedUnMappedTable.TableId, _selectedUnMappedTable.TableName);
            }

            // After the fields are loaded the chosen table is copied into the mapping: by id in
            // edit mode, by name in add mode.
            if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
            {
                if (IsEditMode)
                {
                    UnMappedTableFieldsDetails.TableId = _selectedUnMappedTable.TableId;
                }
                else
                {
                    UnMappedTableFieldsDetails.TableName = _selectedUnMappedTable.TableName;
                }
            }

            // Re-evaluates SaveCommand once the load and the table assignment are done.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Selected Columns Number
        /// </summary>        
        public void SetSelectedColumnsNumber()
        {
            // Rebuilds the key columns from all checked items on every call, so the saved keys
            // mirror the checked items rather than tracking single changes.
            if (PrimaryKeys != null)
            {
                if (UnMappedTableFieldsDetails != null && UnMappedTableFieldsDetails.Entity != null)
                {
                    if (IsEditMode)
                    {
                        // In edit mode the id list is emptied, or created if absent, so the
                        // AddRange below starts clean.
                        if (UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier != null)
                        {
                            UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier.Clear();
                        }
                        else
                        {
                            UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier = new List<int>();
                        }
                    }

                    if (PrimaryKeys.Where(x => x.IsSelected).Count() > 0)
                    {
                        if (IsEditMode)
                        {
                            // Example: checked fields with ids 3 and 9 give [3, 9]; each checked
                            // field's FieldId must have a value here.
                            UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier.AddRange(PrimaryKeys.Where(x => x.IsSelected).Select(x => x.Entity.FieldId.Value).ToList());

                            if (!_isInitialLoad)
                            {
                                UnMappedTableFieldsDetails.AddIsDirty();
                            }
                        }
                        else
                        {
                            // Add mode stores the names joined by commas, for example two checked
                            // fields named Id and Code give 'Id,Code'; Save checks this string for
                            // the add-mode key rule.
                            UnMappedTableFieldsDetails.Entity.PrimaryKeyColumns = string.Join(",", PrimaryKeys.Where(x => x.IsSelected).Select(x => x.Entity.FieldName.ToString()).ToArray());
                            UnMappedTableFieldsDetails.AddIsDirty();
                        }
                    }
                    else
                    {
                        // With nothing checked both forms become null, which Save rejects with the
                        // primary-key message.
                        UnMappedTableFieldsDetails.Entity.PrimaryKeyColumnsIdentifier = null;
                        UnMappedTableFieldsDetails.Entity.PrimaryKeyColumns = null;
                        UnMappedTableFieldsDetails.AddIsDirty();
                    }
                }

                // The count is refreshed after each rebuild so it matches the checked items.
                PrimaryKeys.SelectedItemCount = PrimaryKeys.Where(x => x.IsSelected).Count();

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Initialises the view model
        /// </summary>
        protected override void Initialise()
        {
            // Registers the sync type and unique identifier rules for this view model.
            this.AddValidationRules();
        }

        /// <summary>
        /// When selection changed in navigation list, it will call refresh method to load data and show if there
        /// are unsaved changes of parent.
        /// </summary>
        /// <param name="parameter">item parameter</param>
        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter does nothing. Otherwise it must be a dictionary holding
            // 'SelectedId', an int for edit or null for add, and 'Action', the callback run after
            // a successful save.
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                int? selectedTableIdentifier = input["SelectedId"] as int?;
                this._refreshParent = (Action)input["Action"];
                // Mode must be set before GetData, which branches on it, and before the field
                // request, whose status depends on it.
                IsEditMode = selectedTableIdentifier.HasValue;
                this.Title = IsEditMode ? "Edit Tables" : "Add Tables";
                this.Description = IsEditMode ? "Edit Tables" : "Add Tables";
                await GetData(selectedTableIdentifier);
                // Re-evaluates commands once the load has finished.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Raises all commands on the view model that may need re-validating as their
        /// Can Execute parameters may have changed
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the backing field so raising changes never creates SaveCommand early; before
            // first use there is nothing to refresh.
            if (this._saveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // With the command fields nulled first, RaiseCommandChanges calls made by the setters
            // below skip SaveCommand.
            this._refreshParent = null;
            this._saveCommand = null;
            this._additionalColumnCheckUncheckCommand = null;

            if (UnMappedTableFieldsDetails != null)
            {
                // The handler is removed before the mapping is cleaned up and dropped, so its
                // later changes no longer reach this view model.
                UnMappedTableFieldsDetails.PropertyChanged -= this.OnUnMappedTablesPropertyChanged;
                UnMappedTableFieldsDetails.Cleanup();
                UnMappedTableFieldsDetails = null;
            }

            if (UnMappedTableList != null)
            {
                UnMappedTableList.Clear();
                UnMappedTableList = null;
            }

            if (TableTypeSync != null)
            {
                TableTypeSync.Clear();
                TableTypeSync = null;
            }

            if (UniqueIdentifiers != null)
            {
                // UniqueIdentifiers and VesselIdentifier refer to the same list, so clearing it
                // here already empties VesselIdentifier.
                UniqueIdentifiers.Clear();
                UniqueIdentifiers = null;
            }

            if (PrimaryKeys != null)
            {
                PrimaryKeys.Clear();
                PrimaryKeys = null;
            }

            if (VesselIdentifier != null)
            {
                VesselIdentifier.Clear();
                VesselIdentifier = null;
            }

            if (MediaFilePath != null)
            {
                MediaFilePath.Clear();
                MediaFilePath = null;
            }

            if (BlobFile != null)
            {
                BlobFile.Clear();
                BlobFile = null;
            }

            if (MediaSyncFlag != null)
            {
                MediaSyncFlag.Clear();
                MediaSyncFlag = null;
            }

            // UnMappedTableFieldsDetails is already null here, so these setters skip their writes
            // into the mapping; clearing SelectedUnMappedTable still runs OnUnMappedTableChanged,
            // which then loads nothing.
            SelectedUnMappedTable = null;
            SelectedMediaFilePath = null;
            SelectedBlobFile = null;
            SelectedMediaSyncFlag = null;
            SelectedUniqueIdentifiers = null;

            // The base class cleanup runs last, after this view model has released its own state.
            base.Cleanup();
        }
    }
}
