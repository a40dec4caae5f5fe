/*
 * Dialog that lets the user pick spares to link under a parent and a component. Refresh reads
 * ParentId, ComponentId and SpareIds from the dictionary parameter. It then builds a
 * GenericSpareScrollCollectionViewModel for that parent and component and passes it the SpareIds
 * list through SetAddedPartIds. The dialog closes once a part is added. Cleanup releases the list
 * and the id list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    public class LinkGenericSparesDialogViewModel : BaseNavigationViewModel
    {
        #region Members and Properties

        private string _parentId;
        private string _componentId;
        private List<string> _addedPartIds;

        private GenericSpareScrollCollectionViewModel _partList;
        public GenericSpareScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }
        #endregion Members and Properties

        #region Constructor

        [ExcludeFromCodeCoverage]
        public LinkGenericSparesDialogViewModel() : base("Link Spares", "Link Spares", null)
        {
            if (IsInDesignMode)
            {
                PartList = new GenericSpareScrollCollectionViewModel()
                {
                    IsComponentCheckboxVisible = false
                };
            }
        }

        #endregion Constructor
        #region Private Methods
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            // OnPartAdded is set to CloseAfterSave, so adding one part closes the dialog.
            PartList = new GenericSpareScrollCollectionViewModel(NavigationContext, null, _parentId,_componentId)
            {
                OnPartAdded = CloseAfterSave
            };

            PartList.SetAddedPartIds(_addedPartIds);
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter leaves the fields as they were, and the list is then built with
            // those values.
            if(parameter is Dictionary<string,object>)
            {
                var paramDict = (parameter as Dictionary<string,object>);
                if(paramDict != null)
                {
                    // All three keys must be present, since the dictionary indexer throws for a
                    // missing key. A null SpareIds value becomes an empty list, and a value of
                    // another type fails the cast.
                    _parentId = Convert.ToString(paramDict["ParentId"]);
                    _componentId = Convert.ToString(paramDict["ComponentId"]);
                    _addedPartIds = (List<string>)(paramDict["SpareIds"] ?? new List<string>());

                }
            }
        }

        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if(_addedPartIds != null)
            {
                // This is the same list object taken from the parameter, so clearing it also
                // empties it for the code that passed it in.
                _addedPartIds.Clear();
                _addedPartIds = null;
            }

            base.Cleanup();
        }
        #endregion Private Methods
    }
}
