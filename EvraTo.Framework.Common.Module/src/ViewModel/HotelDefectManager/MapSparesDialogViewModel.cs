/*
 * Lets the user pick spare parts for a component in a dialog and hands the picked parts back to
 * whoever opened it. Refresh reads the vessel, component, parent key and already added parts from
 * the opening parameter. It then builds the part list, and each selection change in that list
 * re-evaluates the Select command. Select sends the chosen parts over the default messenger,
 * addressed with the parent key as token, and closes the dialog.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    public class MapSparesDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        string _vesselId;
        /// <summary>
        /// Used as the messenger token in Select, so only recipients registered with this key
        /// receive the selection.
        /// </summary>
        string _parentId;
        string _componentId;
        /// <summary>
        /// The parts already mapped, handed to the part list when it is built.
        /// </summary>
        List<object> _addedParts;
        MapSparesCollectionViewModel _partList;
        RelayCommand _selectCommand;
        #endregion

        #region Constructors

        public MapSparesDialogViewModel() : base("Map Spares", "Map Spares dialog.", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Properties

        public MapSparesCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        public RelayCommand SelectCommand
        {
            // Created on first access; CanSelect keeps it disabled until at least one part is
            // selected.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }
        }
        #endregion

        #region Methods

        public override void RaiseCommandChanges()
        {
            // The field is checked so that raising command changes never creates the command just
            // to notify it.
            if (_selectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        bool CanSelect()
        {
            return PartList != null && PartList.Any(part => part.IsSelected);
        }

        void Select()
        {
            var selectedParts = new List<SearchPartResponseViewModel>();
            if (PartList != null)
                selectedParts.AddRange(PartList.Where(x => x.IsSelected).ToList());

            // The selection is always sent, also when empty, so that the defect keeps its spares in step with the dialog.
            Messenger.Default.Send(new EntityChangedMessage<List<SearchPartResponseViewModel>>(selectedParts, ChangeTypes.Invalidate, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId);

            // Closing comes after the synchronous send, so recipients have handled the parts
            // before the dialog goes away.
            CloseAfterSave();
        }

        /// <summary>
        /// The part list is built from what the parameter the dialog is opened with supplies.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The list is built anew on each refresh, so any earlier selection is discarded.
            PartList = new MapSparesCollectionViewModel(NavigationContext, _addedParts, _vesselId, _componentId) { OnSelectionChanged = RaiseCommandChanges };
        }

        void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the fields as they were, which on a first open means
            // null.
            if (parameter is Dictionary<string, object>)
            {
                var input = parameter as Dictionary<string, object>;

                // All four keys must be present, because the dictionary indexer throws for a
                // missing key; PartListKey becomes null when its value is not a List<object>.
                _vesselId = Convert.ToString(input["VesselId"]);
                _parentId = Convert.ToString(input["ParentId"]);
                _componentId = Convert.ToString(input["ComponentId"]);
                _addedParts = input["PartListKey"] as List<object>;
            }
        }
        #endregion
    }
}
