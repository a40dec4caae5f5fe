/*
 * Represents one node in a two-level tree of vessel types. An instance built from a general-type
 * entity becomes a parent and recursively creates a leaf child for each of its vessel types. An
 * instance built from a detail entity stays a leaf. Every node in a tree shares the selection
 * callback passed to the constructor, and each selection change reports itself to that callback.
 * Dirty tracking stays off until AfterDataLoad runs down the tree, so filling in loaded values
 * does not count as an edit. Cleanup drops the callback and tears down the child collection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VesselTypesViewModel : BaseViewModel

    {
        /// <summary>
        /// Stays true until AfterDataLoad runs. While it is true, neither selection path calls
        /// AddIsDirty.
        /// </summary>
        private bool _isInitialLoad = true;

        #region Public Properyies

        /// <summary>
        ///     Status of the Item
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // A parent writes its flag through ResetVesselTypeAsynchronously, which raises the
                // change even when the value is unchanged, so the callback fires on every
                // assignment. This setter does not touch the children.
                if (IsParent)
                {
                    ResetVesselTypeAsynchronously(value);
                    OnIsSelectedChanged();
                }
                else
                {
                    // For a leaf, Set returns false when the value equals the current one.
                    // Assigning true twice therefore marks dirty and notifies the callback only
                    // once.
                    if (Set(() => IsSelected, ref _isSelected, value))
                    {
                        if (!_isInitialLoad)
                        {
                            AddIsDirty();
                        }

                        OnIsSelectedChanged();
                    }
                }
            }
        }
        public bool IsSelectionEnable
        {
            get => _isSelectionEnable;
            set => Set(() => IsSelectionEnable, ref _isSelectionEnable, value);
        }


        /// <summary>
        ///     Used to identify to set checkbox indeterminate status
        /// </summary>
        private bool _isGroupItemSelected = false;
        /// <summary>
        /// Drives the checkbox's indeterminate state. ResetChildVesselTypesAsynchronously clears it
        /// after pushing a value to all children.
        /// </summary>
        public bool IsGroupItemSelected
        {
            get => _isGroupItemSelected;
            set => Set(() => IsGroupItemSelected, ref _isGroupItemSelected, value);
        }

        /// <summary>
        ///     Gets or sets the Description for VesselType Id
        /// </summary>
        public string VesselTypeDescription
        {
            get => _vesselTypeDescription;
            set => Set(() => VesselTypeDescription, ref _vesselTypeDescription, value);
        }

        /// <summary>
        ///     Gets or sets the Id for VesselType Id
        /// </summary>
        public string ChildId
        {
            get => _childId;
            set => Set(() => ChildId, ref _childId, value);
        }

        /// <summary>
        ///     Gets or sets the Units for Vessel types
        /// </summary>
        public decimal? Units
        {
            get => _units;
            set => Set(() => Units, ref _units, value);
        }

        /// <summary>
        /// Used to change the visibility of the units dynamically
        /// </summary>

        private bool _isUnitsVisible = false;
        public bool IsUnitsVisible
        {
            get => _isUnitsVisible;
            set => Set(() => IsUnitsVisible, ref _isUnitsVisible, value);
        }

        /// <summary>
        ///     Gets or sets the Date for Vessel types
        /// </summary>
        public DateTime? Date
        {
            get => _date;
            set => Set(() => Date, ref _date, value);
        }

        /// <summary>
        ///     Gets or sets the selected vessel type
        /// </summary>
        public string SelectedVesselType
        {
            get => _selectedVesselType;
            set => Set(() => SelectedVesselType, ref _selectedVesselType, value);
        }

        /// <summary>
        ///     Holds the child vessel types.
        /// </summary>
        public SpecialisedObservableCollection<VesselTypesViewModel> ChildVesselTypes
        {
            get => _childVesselTypes;
            set => Set(() => ChildVesselTypes, ref _childVesselTypes, value);
        }

        /// <summary>
        ///     Used to determine whether the current object has child vessel type
        /// </summary>
        private bool _isParent = false;
        public bool IsParent
        {
            get => _isParent;
            set => Set(() => IsParent, ref _isParent, value);
        }

        /// <summary>
        ///     To maintain the id of the inner vessel type
        /// </summary>
        public string VesselTypeId
        {
            get => _vesselTypeId;
            set => Set(() => VesselTypeId, ref _vesselTypeId, value);
        }

        /// <summary>
        ///     stores the parent vessel type id for the instance
        /// </summary>
        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

        #endregion

        #region Constructors and Methods

        public VesselTypesViewModel(INavigationContext context, Action<VesselTypesViewModel> selectionChange) : base(context)
        {
            _selectionChangedAction = selectionChange;
        }
        /// <summary>
        /// A null entity leaves every property at its default, with IsParent false and no children.
        /// A VesselGeneralTypeDetails entity makes a parent node; any other entity is read as a
        /// VesselTypeDetail leaf. For example, a general type with id "A" and three Vestypes gives
        /// a parent with VesselTypeId and ParentId "A" and three leaf children.
        /// </summary>
        public VesselTypesViewModel(INavigationContext context, Action<VesselTypesViewModel> selectionChange, object entity) : base(context)
        {
            _selectionChangedAction = selectionChange;
            if (entity != null)
            {
                if (entity.GetType() == typeof(EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselGeneralTypeDetails))
                {
                    var selectedItem = entity as EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselGeneralTypeDetails;
                    VesselTypeDescription = selectedItem.VgtDesc;
                    VesselTypeId = selectedItem.VgtId;
                    IsParent = true;
                    // A parent stores its own id in both VesselTypeId and ParentId. A leaf instead
                    // takes ParentId from VtyGenType.
                    ParentId = selectedItem.VgtId;
                    ChildVesselTypes = new SpecialisedObservableCollection<VesselTypesViewModel>(NavigationContext);

                    foreach (var item in selectedItem.Vestypes)
                    {
                        // Each child gets the same context and callback, so selecting any child
                        // reports to the same handler as the parent.
                        ChildVesselTypes.Add(new VesselTypesViewModel(context, selectionChange, item));
                    }
                }
                else
                {
                    var selectedItem = entity as EvraTo.Framework.Common.Model.Marine.CertificateManager.VesselTypeDetail;
                    VesselTypeDescription = selectedItem.VtyDesc;
                    VesselTypeId = selectedItem.VtyId;
                    ParentId = selectedItem.VtyGenType;
                }
            }
        }

        /// <summary>
        /// Call this once the tree is filled to turn on dirty tracking. It recurses over a ToList
        /// snapshot of the children.
        /// </summary>
        public void AfterDataLoad()
        {
            _isInitialLoad = false;
            if (ChildVesselTypes != null && ChildVesselTypes.Any())
            {
                ChildVesselTypes.ToList().ForEach(x => x.AfterDataLoad());
            }
        }
        /// <summary>
        /// Sets every child's flag without invoking the selection callback for any of them. Each
        /// child still marks dirty if its value actually changed after load.
        /// </summary>
        public void ResetChildVesselTypesAsynchronously(bool value)
        {
            if (ChildVesselTypes != null && ChildVesselTypes.Any())
            {
                foreach (var item in ChildVesselTypes)
                {
                    item.ResetVesselTypeAsynchronously(value);
                }
            }
            IsGroupItemSelected = false;
        }

        /// <summary>
        /// Skips Set and always raises PropertyChanged. Dirty is added only after load when the
        /// value differs. For example, after load with the flag false, passing true marks dirty.
        /// Passing true again only re-raises the notification.
        /// </summary>
        public void ResetVesselTypeAsynchronously(bool value)
        {
            if (!_isInitialLoad && !Equals(_isSelected, value))
            {
                AddIsDirty();
            }
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Does nothing when no callback was supplied or after Cleanup has cleared it.
        /// </summary>
        private void OnIsSelectedChanged()

        {
            _selectionChangedAction?.Invoke(this);
        }

        private SpecialisedObservableCollection<VesselTypesViewModel> _childVesselTypes;

        /// <summary>
        /// Clears the callback first, so a change raised while tearing down reaches no handler.
        /// Children are cleaned, the collection itself is cleaned and emptied, and then the
        /// reference is dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectionChangedAction != null)
                _selectionChangedAction = null;
            if (ChildVesselTypes != null)
            {
                ChildVesselTypes.CleanupItems();
                ChildVesselTypes.Cleanup();
                ChildVesselTypes.Clear();
                ChildVesselTypes = null;
            }

            base.Cleanup();
        }
        #endregion

        #region Private Fields

        private bool _isSelected;
        private bool _isSelectionEnable;
        private string _vesselTypeDescription;
        /// <summary>
        /// Shared by all nodes of one tree through the constructors. It receives the node whose
        /// selection changed.
        /// </summary>
        private Action<VesselTypesViewModel> _selectionChangedAction;
        private string _childId;
        private decimal? _units;
        private DateTime? _date;
        private string _selectedVesselType;
        private string _vesselTypeId;
        private string _parentId;

        #endregion Private Fields
    }
}
