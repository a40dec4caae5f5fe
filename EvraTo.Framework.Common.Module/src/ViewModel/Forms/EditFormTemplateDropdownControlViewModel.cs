/*
 * Lets the user build the item list of a dropdown form-template control. The constructor takes the
 * caller's close callback and current contents, and copies the contents, sorted by ItemIndex, into
 * Items, which the add and delete commands edit. Save builds a fresh sorted ControlContents from
 * Items, marks the edit as saved and closes. The Closed handler passes ControlContents back
 * through the callback only when saved, so closing without saving leaves the caller's data as it
 * was.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Forms.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Forms
{
    public partial class EditFormTemplateDropdownControlViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Callback that receives the saved contents; it is called only from the Closed handler.
        /// </summary>
        private Action<SpecialisedObservableCollection<FormTemplateControlsContent>> _closeAction;

        /// <summary>
        /// Set only by Save; without it the Closed handler skips the callback.
        /// </summary>
        private bool _saved;

        private string _newItem;

        private SpecialisedObservableCollection<FormTemplateControlsContent> _controlContents;
        private SpecialisedObservableCollection<FormTemplateControlsContent> _items;

        #endregion

        #region Public Properties

        public string NewItem
        {
            get { return _newItem; }
            set { Set(() => NewItem, ref _newItem, value); }
        }

        public SpecialisedObservableCollection<FormTemplateControlsContent> ControlContents
        {
            get { return _controlContents; }
            set { Set(() => ControlContents, ref _controlContents, value); }
        }
        
        public SpecialisedObservableCollection<FormTemplateControlsContent> Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        #endregion

        #region Command Properties

        private RelayCommand _addCommand;

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        private RelayCommand<FormTemplateControlsContent> _deleteCommand;

        public RelayCommand<FormTemplateControlsContent> DeleteCommand
        {
            get
            {
                return _deleteCommand ??
                       (_deleteCommand = new RelayCommand<FormTemplateControlsContent>(Delete, CanDelete));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        public EditFormTemplateDropdownControlViewModel(EditFormTemplateControlViewModelParameters parameters,
            INavigationContext navigationContext)
            : base("Edit Template Control", "Add contents to template controls",
                new ResourceIcon("PurchasingGeometry"))
        {
            if (parameters != null)
            {
                _closeAction = parameters.CloseAction;
                _controlContents = parameters.ControlContents;
            }
            // Items is a new collection, so adding or removing entries does not change the
            // caller's collection until Save replaces ControlContents.
            if (_controlContents != null)
                _items = new SpecialisedObservableCollection<FormTemplateControlsContent>(_controlContents.OrderBy(x => x.ItemIndex));
            else
                _items = new SpecialisedObservableCollection<FormTemplateControlsContent>();
            // Any property change, such as typing in NewItem, makes the Add and Save buttons
            // re-check whether they can run.
            PropertyChanged += EditFormTemplateDropdownControlViewModel_PropertyChanged;
            Closed += EditFormTemplateDropdownControlViewModel_Closed;
        }

        private void EditFormTemplateDropdownControlViewModel_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            AddCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        private void EditFormTemplateDropdownControlViewModel_Closed(object sender, EventArgs e)
        {
            if (_closeAction != null && _saved) _closeAction(ControlContents);
        }

        private bool CanAdd()
        {
            return !string.IsNullOrWhiteSpace(NewItem);
        }

        private void Add()
        {
            var item = new FormTemplateControlsContent();
            item.Label = NewItem;
            // The name is the label with its spaces removed, e.g. "Day Rate" becomes "DayRate".
            item.Name = NewItem.Replace(" ", "");
            // The new item goes last: with 3 items it gets ItemIndex 3.
            item.ItemIndex = Items.Count;
            Items.Add(item);
            // Clearing the text raises PropertyChanged, which disables Add until new text is
            // typed.
            NewItem = "";
        }

        private bool CanDelete(FormTemplateControlsContent param)
        {
            return param != null;
        }

        private void Delete(FormTemplateControlsContent param)
        {
            Items.Remove(param);
        }

        /// <summary>
        /// A dropdown needs at least one item to save.
        /// </summary>
        private bool CanSave()
        {
            return Items != null && Items.Any();
        }

        private void Save()
        {
            // A new collection ordered by ItemIndex; it is the one handed to the close callback.
            ControlContents = new SpecialisedObservableCollection<FormTemplateControlsContent>(Items.OrderBy(x => x.ItemIndex).ToList());
            _saved = true;
            // _saved is set before Close, so the Closed handler passes the new contents to the
            // callback.
            Close();
        }

        /// <summary>
        /// Releases the commands, the edited items and the callback so the view model keeps no
        /// references after it is closed.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;
            _saveCommand = null;
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            _closeAction = null;
            _newItem = null;
            base.Cleanup();
        }
    }
}
