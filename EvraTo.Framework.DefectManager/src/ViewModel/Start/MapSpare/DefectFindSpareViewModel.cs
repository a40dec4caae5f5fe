/*
 * Hosts a part search popup for a defect. Refresh reads the vessel, parent and component ids and
 * the list of already added parts from a dictionary parameter. It then builds a
 * DefectSparePartScrollCollectionViewModel from them and subscribes to its OnPartAdded, so a
 * successful add closes the popup when CanClose allows it. Cleanup releases the part list and
 * empties the added-parts list.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.MapSpare
{
    public class DefectFindSpareViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        string _vesselId;
        string _parentId;
        private List<SearchPartResponseViewModel> _addedParts;
        #endregion
        #region Public Properties

        DefectSparePartScrollCollectionViewModel _partList;
        /// <summary>
        /// Gets or sets PartList
        /// </summary>
        public DefectSparePartScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        string _componentId;
        /// <summary>
        /// Gets or sets ComponentId
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }
        #endregion
        #region Constructors
        public DefectFindSpareViewModel() : base("Find Spares", "Find Spares", icon: null)
        {
            if (IsInDesignMode)
            {
                PartList = new DefectSparePartScrollCollectionViewModel();
            }
        }
        #endregion
        protected override void Refresh(object parameter)
        {

            // A parameter that is not a Dictionary<string, object> leaves the current ids and
            // PartList unchanged.
            var objectDictionary = parameter as Dictionary<string, object>;

            if (objectDictionary != null)
            {
                // All four keys must be present, because the dictionary indexer throws
                // KeyNotFoundException for a missing key.
                _vesselId = Convert.ToString(objectDictionary["VesselId"]);
                _parentId = Convert.ToString(objectDictionary["ParentId"]);
                ComponentId = Convert.ToString(objectDictionary["ComponentId"]);
                // The as-cast gives null when the entry is null or of another type; the part list
                // treats null as no parts added yet.
                _addedParts = objectDictionary["PartListKey"] as List<SearchPartResponseViewModel>;
                // The ComponentId setter on the line above has already stored _componentId, so
                // passing the field here gives the new value.
                PartList = new DefectSparePartScrollCollectionViewModel(base.NavigationContext,_vesselId, _componentId, _parentId, _addedParts);
                PartList.OnPartAdded += ClosePopUp;
            }
        }
        private void ClosePopUp()
        {
            // The popup closes only if CanClose permits it; otherwise the added parts are sent but
            // the popup stays open.
            if (CanClose())
            {
                CloseAfterSave();
            }
        }
        public override void Cleanup()
        {

            if (PartList != null)
            {
                PartList.Cleanup();
                PartList = null;
            }
            if(_addedParts!=null)
            {
                // This is the same list object taken from the dictionary and handed to PartList,
                // so clearing it empties it for every holder of that reference.
                _addedParts.Clear();
                _addedParts = null;
            }
            base.Cleanup();
        }
    }
}
