/*
 * Holds an appraiser comment definition (name, description, category, mandatory flag and deleted
 * flag) together with a fixed multi-select list of four roles that may fill the comment in. The
 * constructor builds the role list. Running FilledBySelectionCommand recounts the checked roles
 * and writes the result to FilledByCount and to the list's own SelectedItemCount. Cleanup unhooks
 * and releases every role item, then drops the list and the cached command before handing off to
 * the base class.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.ComponentModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class AppraiserCommentsViewModel : BaseViewModel
    {
        #region Private Property        

        private Lookup _selectedCategory;
        /// <summary>
        /// Each entry wraps a MultiSelectDropDownViewModel whose IsChecked flag marks that role as
        /// selected. Entries with a null Entity are skipped when counting.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _filledByList;
        private string _name;
        private string _description;
        private string _category;
        private bool _isDeleted;
        /// <summary>
        /// Number of checked roles. Only the selection command and FilledBy_PropertyChanged assign
        /// it, so it reflects the list only as of the last time one of them ran.
        /// </summary>
        private int _filledByCount;
        private bool _isCommentMandatory;
        private RelayCommand _filledBySelectionCommand;
        
        #endregion Private Property

        #region Public Property        

        public Lookup SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                Set(() => SelectedCategory, ref _selectedCategory, value);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> FilledByList
        {
            get { return _filledByList; }
            set { Set(() => FilledByList, ref _filledByList, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        public string Category
        {
            get { return _category; }
            set { Set(() => Category, ref _category, value); }
        }
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }
        public int FilledByCount
        {
            get { return _filledByCount; }
            set { Set(() => FilledByCount, ref _filledByCount, value); }
        }

        public bool IsCommentMandatory
        {
            get { return _isCommentMandatory; }
            set { Set(() => IsCommentMandatory, ref _isCommentMandatory, value); }
        }
        #endregion Public Property

        #region Command
        /// <summary>
        /// Gets the FilledBySelectionCommand
        /// </summary>
        public RelayCommand FilledBySelectionCommand
        {
            // The command is created on first read and then cached. Cleanup clears the cache, so a
            // read after Cleanup builds a new command.
            get { return _filledBySelectionCommand ?? (_filledBySelectionCommand = new RelayCommand(FilledBySelectionChanged)); }
        }

        #endregion
        #region Private Functions
        private void FilledBySelectionChanged()
        {
            if (FilledByList != null)
            {
                // The chained assignment stores the same count in both places. With two of the
                // four roles checked, FilledByCount and SelectedItemCount both become 2. Nothing
                // happens while the list is null.
                FilledByList.SelectedItemCount = FilledByCount = FilledByList.Count(x => x.Entity != null && x.Entity.IsChecked);
            }
        }
        /// <summary>
        /// Computes the same count as the command but updates only FilledByCount. It yields 0 once
        /// the list has been set to null, for example after Cleanup.
        /// </summary>
        private void FilledBy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FilledByCount = FilledByList != null ? FilledByList.Count(x => x.Entity != null && x.Entity.IsChecked) :  0;
        }
        #endregion

        public AppraiserCommentsViewModel()
        {
            // The four roles are added in this fixed order. Each is built from a TableAttribute
            // carrying its display name, the inherited NavigationContext and the same false flag.
            var modes = new List<MultiSelectDropDownViewModel>() {
                                    new MultiSelectDropDownViewModel(new TableAttribute(){AttributeName= "HOD"},NavigationContext, false){},
                                    new MultiSelectDropDownViewModel(new TableAttribute(){AttributeName ="Vessel Master"},NavigationContext, false){},
                                    new MultiSelectDropDownViewModel(new TableAttribute(){AttributeName = "Seafarer"},NavigationContext, false){},
                                    new MultiSelectDropDownViewModel(new TableAttribute(){AttributeName = "Superitendent"},NavigationContext, false){},
                                    };           

            // Each role becomes the Entity of a new item wrapper. The projection is materialised
            // with ToList before it is handed to the collection.
            FilledByList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(modes.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>() { Entity = x }).ToList());
        }
        #region Cleanup
        public override void Cleanup()
        {
            if (_selectedCategory != null)
            {
                _selectedCategory = null;
            }
            if (_filledByList != null)
            {
                if (_filledByList.Any())
                {
                    // Iterates a ToList snapshot rather than the live collection while each item
                    // is being torn down.
                    _filledByList.ToList().ForEach(x =>
                    {
                        if (x.Entity != null)
                        {
                            // The handler is removed first, so the released item no longer calls
                            // back into this view model. The role's inner Entity reference is then
                            // cleared before its own Cleanup runs.
                            x.Entity.PropertyChanged -= FilledBy_PropertyChanged;
                            x.Entity.Entity = null;
                            x.Entity.Cleanup();
                            x.Entity = null;
                        }
                        x.Cleanup();
                    });
                }

                _filledByList.Cleanup();
                _filledByList = null;
            }
            _filledBySelectionCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
