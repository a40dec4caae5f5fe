/*
 * Models one node of a menu tree that is mapped to a role. It copies identifier, parent, name,
 * order and access state from a MenuDetailsForMapping, and can hold child nodes of the same type.
 * Once marking has started, a change to IsSelected reports dirtiness both to a callback supplied
 * by the owner and to the node itself. The full constructor enables marking as its last step, so
 * the initial access state never counts as an edit. The context-only constructor leaves marking
 * off until StartMarkingDirty is called.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    public class MapMenuControlToRoleData: BaseViewModel
    {
        public Action AddIsDirtyAction;

        public MapMenuControlToRoleData(EvraTo.Framework.Common.Services.INavigationContext context)
        : base(context)
        {

        }
        public MapMenuControlToRoleData(EvraTo.Framework.Common.Services.INavigationContext context, Common.Model.SharedAPI.MenuDetailsForMapping menu,Action isDirtyAction)
        : base(context)
        {
            // Top-level menus have a blank parent id, which is why IsParent is derived from
            // ParentSMNId below.
            Identifier = menu.SMNId;
            MenuParentIdentifier = menu.ParentSMNId;
            Name = menu.MenuName;
            // Assigned before StartMarkingDirty runs, so loading the stored access state does not
            // mark the node or its owner dirty.
            IsSelected = menu.HasAccess;        
            // A menu with no sequence sorts as 0.
            MenuSequence = menu.MenuSequence == null ? 0 : (decimal)menu.MenuSequence;
            IsParent = string.IsNullOrWhiteSpace(menu.ParentSMNId);
            // The IsVesselView value is turned into text and looked up as an enum key. If the
            // helper finds no item, OfficeAndVessel is used; otherwise the text it returns is
            // parsed as a MenuApplicableOn name, and Enum.Parse throws if that text is not one.
            ApplicableOn = EnumsHelper.GetEnumItemFromKeyValue(typeof(Enumerations.MenuApplicableOn),menu.IsVesselView.ToString()) == null? Enumerations.MenuApplicableOn.OfficeAndVessel : (Enumerations.MenuApplicableOn)Enum.Parse(typeof(Enumerations.MenuApplicableOn), EnumsHelper.GetEnumItemFromKeyValue(typeof(Enumerations.MenuApplicableOn), menu.IsVesselView.ToString()));
            AddIsDirtyAction = isDirtyAction;
            // Runs last so that every assignment above happens without dirty notifications.
            StartMarkingDirty();
        }
        #region All Variable Declarations
       // All Getter and Setter
        private Guid _controlId;
        private string _identifier;
        private decimal _menuSequence;
        private string _menuParentIdentifier;
        private string _name;
        private bool _isSelected;
        private SpecialisedObservableCollection<MapMenuControlToRoleData> _childItems;
        private bool _isControl;
        private bool _isParent;
        private Enumerations.MenuApplicableOn _applicableOn;
        #endregion

        #region Public Properties
        public Guid ControlId
        {
            get { return _controlId; }
            set { Set(() => ControlId, ref _controlId, value); }
        }

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }
        public decimal MenuSequence
        {
            get { return _menuSequence; }
            set { Set(() => MenuSequence, ref _menuSequence, value); }
        }
        public string MenuParentIdentifier
        {
            get { return _menuParentIdentifier; }
            set { Set(() => MenuParentIdentifier, ref _menuParentIdentifier, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        /// <summary>
        /// Stays false until StartMarkingDirty, so edits made before that point are never reported.
        /// </summary>
        private bool _startMarkingDirty = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Dirtiness is recorded only when all three hold: the value really changed, marking
            // has started, and a callback was supplied. Without a callback, even the node's own
            // AddIsDirty is skipped.
            set { if (Set(() => IsSelected, ref _isSelected, value)) { if (_startMarkingDirty && AddIsDirtyAction != null) { AddIsDirtyAction(); AddIsDirty(); } } }
        }

        public SpecialisedObservableCollection<MapMenuControlToRoleData> ChildItems
        {
            get { return _childItems; }
            set { Set(() => ChildItems, ref _childItems, value); }
        }

        public bool IsControl
        {
            get { return _isControl; }
            set { Set(() => IsControl, ref _isControl, value); }
        }

        public bool IsParent
        {
            get { return _isParent; }
            set { Set(() => IsParent, ref _isParent, value); }
        }

        public Enumerations.MenuApplicableOn ApplicableOn
        {
            get { return _applicableOn; }
            set { Set(() => ApplicableOn, ref _applicableOn, value); }
        }

        #endregion // Public Properties

        #region Public Commands
        public void StartMarkingDirty()
        {
            _startMarkingDirty = true;
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Children are cleaned up only when the collection exists and has at least one item.
            if (ChildItems != null && ChildItems.Any())
            {
                ChildItems.Cleanup();
            }
            // Dropping the callback stops a cleaned-up node from calling back into its owner.
            AddIsDirtyAction = null;
            base.Cleanup();
        }

        #endregion
    }
}
