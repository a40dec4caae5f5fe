/*
 * Edits the entries of a grid-style form template control. The flat list of entries is split into
 * columns (no RowIndex) and rows (with a RowIndex), and each row belongs to the column that has
 * the same ItemIndex. Selecting a column filters the full row list into ColumnRows, and the add
 * and delete commands update both ColumnRows and the full list. Save rebuilds ControlContents as
 * the columns followed by every row, marks the edit as saved and closes. The close handler passes
 * that list to the caller's callback only if Save ran.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using EvraTo.Framework.Common.Model.Icons;

using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Action = System.Action;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    public class EditFormTemplateGridViewControlViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied by the caller through the parameters; it receives the rebuilt ControlContents
        /// when the view closes after a Save.
        /// </summary>
        private Action<SpecialisedObservableCollection<FormTemplateControlsContent>> _closeAction;
        private bool _saved;

        private string _newColumn;
        private string _newColumnRow;
        private SpecialisedObservableCollection<FormTemplateControlsContent> _controlContents;

        private SpecialisedObservableCollection<FormTemplateControlsContent> _gridColumns;
        private FormTemplateControlsContent _gridColumn;

        /// <summary>
        /// Holds the rows of every column, while ColumnRows holds only the selected column's rows,
        /// so row additions and removals must go to both collections.
        /// </summary>
        private SpecialisedObservableCollection<FormTemplateControlsContent> _allColumnRows;
        private SpecialisedObservableCollection<FormTemplateControlsContent> _columnRows;
        private FormTemplateControlsContent _columnRow;

        private RelayCommand _addCommand;
        private RelayCommand _addRowCommand;
        private RelayCommand _saveCommand;
        private RelayCommand<FormTemplateControlsContent> _deleteCommand;
        private RelayCommand<FormTemplateControlsContent> _deleteRowCommand;

        #endregion

        #region Public Properties

        public string NewColumn
        {
            get { return _newColumn; }
            set { Set(() => NewColumn, ref _newColumn, value); }
        }

        public string NewColumnRow
        {
            get { return _newColumnRow; }
            set { Set(() => NewColumnRow, ref _newColumnRow, value); }
        }

        public SpecialisedObservableCollection<FormTemplateControlsContent> ControlContents
        {
            get { return _controlContents; }
            set { Set(() => ControlContents, ref _controlContents, value); }
        }

        public SpecialisedObservableCollection<FormTemplateControlsContent> GridColumns
        {
            get { return _gridColumns; }
            set { Set(() => GridColumns, ref _gridColumns, value); }
        }

        public FormTemplateControlsContent GridColumn
        {
            get { return _gridColumn; }
            set { Set(() => GridColumn, ref _gridColumn, value); }
        }

        public SpecialisedObservableCollection<FormTemplateControlsContent> ColumnRows
        {
            get { return _columnRows; }
            set { Set(() => ColumnRows, ref _columnRows, value); }
        }

        public FormTemplateControlsContent ColumnRow
        {
            get { return _columnRow; }
            set { Set(() => ColumnRow, ref _columnRow, value); }
        }

        public RelayCommand AddCommand
        {
            // The command is created on first access and reused afterwards, so the
            // RaiseCanExecuteChanged calls reach the same instance the view is bound to.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        public RelayCommand AddRowCommand
        {
            get { return _addRowCommand ?? (_addRowCommand = new RelayCommand(AddRow, CanAddRow)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand<FormTemplateControlsContent> DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand<FormTemplateControlsContent>(Delete, CanDelete)); }
        }

        public RelayCommand<FormTemplateControlsContent> DeleteRowCommand
        {
            get { return _deleteRowCommand ?? (_deleteRowCommand = new RelayCommand<FormTemplateControlsContent>(DeleteRow, CanDeleteRow)); }
        }

        #endregion

        #region Constructors
        
        /// <summary>
        /// With null parameters, none of the collections are built and no close callback is set.
        /// </summary>
        public EditFormTemplateGridViewControlViewModel(EditFormTemplateControlViewModelParameters parameters, INavigationContext navigationContext) : base("Edit Template Control", "Add contents to template controls", new ResourceIcon("PurchasingGeometry"))
        {
            if (parameters != null)
            {
                _closeAction = parameters.CloseAction;
                _controlContents = parameters.ControlContents;

                // Entries without a RowIndex become columns, ordered by ItemIndex; the others
                // become rows, ordered by their column and then by their row position.
                _gridColumns = new SpecialisedObservableCollection<FormTemplateControlsContent>(_controlContents.Where(x => !x.RowIndex.HasValue).OrderBy(x => x.ItemIndex).ToList());
                _allColumnRows = new SpecialisedObservableCollection<FormTemplateControlsContent>(_controlContents.Where(x => x.RowIndex.HasValue).OrderBy(x => x.ItemIndex).ThenBy(x => x.RowIndex).ToList());
                _columnRows = new SpecialisedObservableCollection<FormTemplateControlsContent>();
            }

            // Both handlers are unsubscribed again in Cleanup.
            PropertyChanged += EditFormTemplateGridViewControlViewModel_PropertyChanged;
            Closed += EditFormTemplateGridViewControlViewModel_Closed;
        }
        
        #endregion

        #region Event Handlers

        private void EditFormTemplateGridViewControlViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Selecting a column replaces ColumnRows with a new filtered collection instead of
                // editing the old one, so any edits go through the shared row objects and
                // _allColumnRows.
                case nameof(GridColumn):
                    if (GridColumn != null)
                    {
                        ColumnRows = new SpecialisedObservableCollection<FormTemplateControlsContent>(_allColumnRows.Where(x => x.ItemIndex == GridColumn.ItemIndex).ToList());
                    }
                    else
                    {
                        ColumnRows = new SpecialisedObservableCollection<FormTemplateControlsContent>();
                    }
                    break;
            }

            // These run after every property change, so typing into NewColumn or NewColumnRow, or
            // changing the selected column, updates which buttons are enabled.
            AddCommand.RaiseCanExecuteChanged();
            AddRowCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        private void EditFormTemplateGridViewControlViewModel_Closed(object sender, EventArgs e)
        {
            // Closing without Save never calls the callback, so the caller keeps its own list
            // unchanged.
            if (_closeAction != null && _saved)
                _closeAction.Invoke(ControlContents);
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Keeps only letters, digits and whitespace, then removes space characters. For example,
        /// "Unit Price ($)" becomes "UnitPrice". Other whitespace, such as tabs, passes the filter
        /// and is not removed by the Replace.
        /// </summary>
        private string GetSanitisedName(string name)
        {
            char[] charArray = name.ToCharArray();
            charArray = Array.FindAll<char>(charArray, (c => (char.IsLetterOrDigit(c) || char.IsWhiteSpace(c))));
            return new string(charArray).Replace(" ", "");
        }

        private bool CanAdd()
        {
            return !string.IsNullOrWhiteSpace(NewColumn);
        }

        private void Add()
        {
            // A purely numeric name gets a "Column" prefix so it stays a valid identifier
            string baseName = GetSanitisedName(NewColumn);
            decimal parsed;
            // A purely numeric name such as "12" becomes "Column12".
            if (decimal.TryParse(baseName, out parsed))
            {
                baseName = string.Format("Column{0}", baseName);
            }

            string newName = baseName;
            var i = 0;
            // Only column names are checked. If "Qty" already exists, the loop tries "Qty0", then
            // "Qty1", and so on until it finds a free name.
            while (GridColumns.Where(x => x.Name == newName).Any())
            {
                newName = string.Format("{0}{1}", baseName, i++);
            }
            
            // Label keeps the text as typed, and Name gets the sanitised and unique form.
            // ItemIndex is one past the current maximum, not the count: with columns at 0 and 2,
            // the new column gets 3.
            GridColumns.Add(new FormTemplateControlsContent
            {
                Label = NewColumn,
                Name = newName,
                ItemIndex = GridColumns.Any() ? GridColumns.Max(x => x.ItemIndex) + 1 : 0,
                RowIndex = null
            });

            NewColumn = string.Empty;
        }

        private bool CanAddRow()
        {
            return !string.IsNullOrWhiteSpace(NewColumnRow) && GridColumn != null;
        }

        private void AddRow()
        {
            // RowIndex is the number of rows already under the selected column, so with rows 0 and
            // 1 present the new row gets 2. The name is only sanitised, with no numeric prefix and
            // no uniqueness suffix.
            FormTemplateControlsContent newControlContent = new FormTemplateControlsContent
            {
                Label = NewColumnRow,
                Name = GetSanitisedName(NewColumnRow),
                ItemIndex = GridColumn.ItemIndex,
                RowIndex = ColumnRows.Count()
            };

            // Added to the visible list and to the full list, so the row shows now and is also
            // included by Save.
            ColumnRows.Add(newControlContent);
            _allColumnRows.Add(newControlContent);

            NewColumnRow = string.Empty;
        }

        private bool CanSave()
        {
            return GridColumns != null && GridColumns.Any();
        }

        private void Save()
        {
            // Columns come first and then the rows of all columns, so the result holds every entry
            // whichever column is selected.
            ControlContents = new SpecialisedObservableCollection<FormTemplateControlsContent>(GridColumns);
            if (_allColumnRows != null && _allColumnRows.Any())
                ControlContents.AddRange(_allColumnRows);
            _saved = true;
            Close();
        }

        private bool CanDelete(FormTemplateControlsContent param)
        {
            return param != null;
        }

        private void Delete(FormTemplateControlsContent param)
        {
            // Deletion is refused when only one column is left, which keeps CanSave true.
            if (GridColumns != null && GridColumns.Count() == 1)
            {
                VMService.DialogService.Alert("Cannot delete all columns. Atleast one column required.");
            }
            else
            {
                GridColumns.Remove(param);

                if (_allColumnRows != null)
                    _allColumnRows.RemoveRange(_allColumnRows.Where(x => x.ItemIndex == param.ItemIndex));
            }
        }

        private bool CanDeleteRow(FormTemplateControlsContent param)
        {
            return param != null;
        }

        private void DeleteRow(FormTemplateControlsContent param)
        {
            // Removed from both lists so that Save does not write the row back.
            ColumnRows.Remove(param);
            _allColumnRows.Remove(param);
        }

        #endregion

        #region IDisposable Support

        public override void Cleanup()
        {
            // Only the cached add command is cleared here; the other commands stay cached.
            _addCommand = null;

            // Removes the handlers added in the constructor, so that later property changes and a
            // close no longer reach this instance's handlers.
            PropertyChanged -= EditFormTemplateGridViewControlViewModel_PropertyChanged;
            Closed -= EditFormTemplateGridViewControlViewModel_Closed;

            base.Cleanup();
        }
        
        #endregion
    }
}
