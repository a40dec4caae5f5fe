/*
 * Models one cell of a form layout row: a labelled column with a chosen control, a span and a
 * required flag. Grid and dropdown controls also carry a list of content items that is edited in a
 * dialog. Every property change and every add or remove on that list goes to the owner's callback
 * unless _blockOnChanged is set. The edit dialog returns its list to EditComplete, which merges
 * new items in and flags missing ones as deleted instead of removing them. Delete resets the
 * column to its defaults, and CleanUp detaches handlers and drops the owner's callback.
 */
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public partial class FormLayoutColumn : BaseViewModel
    {
        private Action _onChanged;
        /// <summary>
        /// Set only while IsColumnEnabled is being assigned, so turning a column on or off is not
        /// reported to the owner.
        /// </summary>
        private bool _blockOnChanged = false;

        private string _controlId;
        private bool _isDeleted;
        private string _columnLabel;
        private TemplateLookup _selectedControlColumn;
        private int _columnSpan = 1;
        private int _maxColumnSpan;
        private bool _isColumnEnabled = true;
        private bool _isControlContentVisible;
        private SpecialisedObservableCollection<FormTemplateControlsContent> _gridColumns;
        private bool _isRequired;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        /// <summary>
        /// Only these control types have editable content; CanEdit checks membership in this list.
        /// </summary>
        private List<ControlType> _controlTypes = new List<ControlType>
        {
            ControlType.VGridView,
            ControlType.Dropdown
        };

        public string ControlId
        {
            get { return _controlId; }
            set { Set(() => ControlId, ref _controlId, value); }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        public string ColumnLabel
        {
            get { return _columnLabel; }
            set
            {
                // IsControlTypeEnabled depends on the label, so its change is raised too, but only
                // when the label really changed.
                if (Set(() => ColumnLabel, ref _columnLabel, value))
                {
                    RaisePropertyChanged(() => IsControlTypeEnabled);
                }
            }
        }

        public string ColumnName
        {
            // The label with every space removed, for example "Due Date" becomes "DueDate".
            get
            {
                return _columnLabel.Replace(" ", "");
            }
        }

        public TemplateLookup SelectedControlColumn
        {
            get { return _selectedControlColumn; }
            set { Set(() => SelectedControlColumn, ref _selectedControlColumn, value); }
        }

        public int ColumnSpan
        {
            get { return _columnSpan; }
            set { Set(() => ColumnSpan, ref _columnSpan, value); }
        }

        public int MaxColumnSpan
        {
            get { return _maxColumnSpan; }
            set { Set(() => MaxColumnSpan, ref _maxColumnSpan, value); }
        }

        public bool IsColumnEnabled
        {
            get { return _isColumnEnabled; }
            set
            {
                // Set raises PropertyChanged synchronously, so while the flag is up OnChanged
                // skips the owner for this change and for IsControlTypeEnabled; the handler still
                // refreshes both commands.
                _blockOnChanged = true;
                if (Set(() => IsColumnEnabled, ref _isColumnEnabled, value))
                {
                    RaisePropertyChanged(() => IsControlTypeEnabled);
                }
                _blockOnChanged = false;
            }
        }

        public bool IsControlTypeEnabled
        {
            get { return !string.IsNullOrWhiteSpace(ColumnLabel) && IsColumnEnabled; }
        }

        public bool IsControlContentVisible
        {
            get { return _isControlContentVisible; }
            set { Set(() => IsControlContentVisible, ref _isControlContentVisible, value); }
        }

        public SpecialisedObservableCollection<FormTemplateControlsContent> GridColumns
        {
            get { return _gridColumns; }
            set { Set(() => GridColumns, ref _gridColumns, value); }
        }

        public bool IsRequired
        {
            get { return _isRequired; }
            set { Set(() => IsRequired, ref _isRequired, value); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        public FormLayoutColumn(Action onChanged, INavigationContext navigationContext) : base(navigationContext)
        {
            _gridColumns = new SpecialisedObservableCollection<FormTemplateControlsContent>();
            _gridColumns.CollectionChanged += _gridColumns_CollectionChanged;
            _onChanged = onChanged;
            PropertyChanged += FormLayoutColumn_PropertyChanged;
        }

        /// <summary>
        /// Design-time constructor: no content list, owner callback or property change handler is
        /// set up.
        /// </summary>
        public FormLayoutColumn() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        private void FormLayoutColumn_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            string name = eventArgs.PropertyName;
            switch (name)
            {
                default:
                    // Any change other than IsDeleted clears the deleted flag through the field,
                    // so no further event is raised; giving a deleted column a new label or
                    // control brings it back.
                    if (_isDeleted && name != "IsDeleted")
                    {
                        _isDeleted = false;
                    }
                    // Refreshed on every change because CanEdit and CanDelete read IsColumnEnabled
                    // and SelectedControlColumn.
                    _editCommand?.RaiseCanExecuteChanged();
                    _deleteCommand?.RaiseCanExecuteChanged();
                    OnChanged();
                    break;
            }
        }

        /// <summary>
        /// Adding or removing a grid column or dropdown item changes the layout, so the owner is told.
        /// </summary>
        private void _gridColumns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (!_blockOnChanged)
            {
                _onChanged?.Invoke();
            }
        }

        private bool CanEdit()
        {
            return IsColumnEnabled && SelectedControlColumn != null && _controlTypes.Contains(SelectedControlColumn.ControlType);
        }

        private void Edit()
        {
            // The dialog gets the live GridColumns collection and EditComplete, which takes the
            // edited list back.
            EditFormTemplateControlViewModelParameters parameters =
                new EditFormTemplateControlViewModelParameters(EditComplete, GridColumns);

            // Unity matches these overrides by name, so the names have to equal the constructor
            // parameter names of the view model it resolves.
            ParameterOverrides overrides =
                new ParameterOverrides
                {
                    {"parameters", parameters},
                    {"navigationContext", NavigationContext}
                };

            if (SelectedControlColumn.ControlType == ControlType.VGridView)
            {
                VMService.DialogService.ShowInContext("Common", "EditFormTemplateGridViewControlView", overrides, NavigationContext);
            }
            else if (SelectedControlColumn.ControlType == ControlType.Dropdown)
            {
                VMService.DialogService.ShowInContext("Common", "EditFormTemplateDropdownControlView", overrides, NavigationContext);
            }
        }

        private void EditComplete(SpecialisedObservableCollection<FormTemplateControlsContent> gridColumns)
        {
            // First pass: returned items with no RowIndex count as new. Each is appended unless
            // GridColumns already holds one with the same non-empty id, or an entry without id
            // that is not deleted, has no row and has the same ItemIndex. Each Add raises
            // CollectionChanged, which reaches the owner.
            if (gridColumns != null && gridColumns.Any())
            {
                if (GridColumns != null)
                {
                    foreach (FormTemplateControlsContent item in gridColumns.Where(x => x.RowIndex == null))
                    {
                        FormTemplateControlsContent exists = GridColumns.FirstOrDefault(x =>
                            (!string.IsNullOrEmpty(x.FormTemplateControlsContentId) && item.FormTemplateControlsContentId == x.FormTemplateControlsContentId)
                            || (string.IsNullOrWhiteSpace(x.FormTemplateControlsContentId) && !x.Isdeleted && x.RowIndex == null && x.ItemIndex == item.ItemIndex)
                            );
                        if (exists == null)
                        {
                            GridColumns.Add(item);
                        }
                    }
                }
            }

            // Second pass flags and never removes: an entry stays live only if the returned list
            // has one with the same non-empty id or, for entries without id, the same RowIndex and
            // ItemIndex. Example: existing A (id "a") and B (no id, no row, item 2); the dialog
            // returns A and a new C (no row, item 3). C is added, A and C stay live, and B is
            // flagged deleted.
            if (GridColumns != null && GridColumns.Any())
            {
                if (gridColumns != null && gridColumns.Any())
                {
                    GridColumns.ToList().ForEach(x => x.Isdeleted = !gridColumns.Any(y =>
                    (!string.IsNullOrEmpty(x.FormTemplateControlsContentId) && y.FormTemplateControlsContentId == x.FormTemplateControlsContentId)
                    || (string.IsNullOrEmpty(x.FormTemplateControlsContentId) && y.RowIndex == x.RowIndex && x.ItemIndex == y.ItemIndex)
                    ));
                }
                else
                {
                    // A null or empty result flags every existing entry as deleted.
                    GridColumns.ToList().ForEach(x => x.Isdeleted = true);
                }
            }
            // The owner is told once more after both passes, whether or not anything was added or
            // flagged.
            OnChanged();
        }

        private bool CanDelete()
        {
            return IsColumnEnabled;
        }

        private void Delete()
        {
            // Each setter below raises a change, and the handler clears _isDeleted on each one,
            // which is why the flag is set last.
            ColumnLabel = null;
            SelectedControlColumn = null;
            ColumnSpan = 1;
            IsRequired = false;
            // GridColumns is replaced with an empty collection here, so later edits start empty;
            // the old collection's CollectionChanged handler is detached.
            if (_gridColumns != null)
            {
                _gridColumns.CollectionChanged -= _gridColumns_CollectionChanged;
            }
            GridColumns = new SpecialisedObservableCollection<FormTemplateControlsContent>();
            GridColumns.CollectionChanged += _gridColumns_CollectionChanged;
            // Written to the field, so no IsDeleted event is raised; IsDeleted then stays true
            // until any other property changes.
            _isDeleted = true;
        }

        public void CleanUp()
        {
            // Detached first so that setting GridColumns to null below neither refreshes the
            // commands nor reports to the owner.
            PropertyChanged -= FormLayoutColumn_PropertyChanged;
            if (_gridColumns != null)
            {
                _gridColumns.CollectionChanged -= _gridColumns_CollectionChanged;
                _gridColumns.Cleanup();
                GridColumns = null;
            }
            _editCommand = null;
            _deleteCommand = null;
            // Without the callback, no later change in this column reaches its layout.
            _onChanged = null;
            if (_selectedControlColumn != null)
            {
                _selectedControlColumn = null;
            }
            Cleanup();
        }
    }
}
