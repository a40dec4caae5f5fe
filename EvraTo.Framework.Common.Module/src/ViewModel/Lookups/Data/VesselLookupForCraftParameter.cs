/*
 * Holds the settings for a craft vessel lookup: a callback that receives the chosen vessel as an
 * object, and an assignment type identifier, each stored through the base class's Set helper.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselLookupForCraftParameter : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private & Protected

        private Action<object> _selectedVesselChange;
        private string _assignmentTypeId;

        #endregion Private & Protected

        #region Public Properties

        /// <summary>
        /// The argument is typed object, so a handler has to cast it to the item type it expects.
        /// </summary>
        public Action<object> SelectedVesselChange
        {
            get => _selectedVesselChange;
            set => Set(() => SelectedVesselChange, ref _selectedVesselChange, value);
        }
        public string AssignmentTypeId
        {
            get => _assignmentTypeId;
            set => Set(() => AssignmentTypeId, ref _assignmentTypeId, value);
        }
        #endregion Public Properties
    }
}
