/*
 * Wraps one node of a vessel hierarchy for editing. The view model copies identifiers from a
 * hierarchy record, builds an editable attribute-detail view model, and forwards every property
 * change of that detail to a callback supplied by the caller. Rows live in
 * HdmManageHierarchyDetailsCollection, which flags a row's attribute value as duplicate when
 * another row holds the same value, ignoring case and surrounding whitespace. Validation covers
 * the detail and then each child row. Cleanup detaches the callback and cleans the detail and the
 * child collection before the base.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmManageHierarchyDataViewModel : VesselSpecificAttributeViewModel
    {
        #region Members
        /// <summary>
        /// Invoked whenever SpecificAttributeDetail raises PropertyChanged; Cleanup sets it to
        /// null, so the handler checks it before calling.
        /// </summary>
        public Action RaiseExternalChanges;
        private string _systemAreaId;
        private string _systemAreaName;
        private string _syaId;
        private string _parentSyaId;
        private string _parentId;
        private bool? _isComponentMapped;
        private VesselSpecificAttributeDetailViewModel _specificAttributeDetail;
        private HdmManageHierarchyDetailsCollection _childAttributeDetails;
        private bool _hasChild;
        private bool _isEditable;
        #endregion

        #region Properties
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        public string SystemAreaName
        {
            get { return _systemAreaName; }
            set { Set(() => SystemAreaName, ref _systemAreaName, value); }
        }

        public string SyaId
        {
            get { return _syaId; }
            set { Set(() => SyaId, ref _syaId, value); }
        }

        public string ParentSyaId
        {
            get { return _parentSyaId; }
            set { Set(() => ParentSyaId, ref _parentSyaId, value); }
        }

        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        public bool? IsComponentMapped
        {
            get { return _isComponentMapped; }
            set { Set(() => IsComponentMapped, ref _isComponentMapped, value); }
        }

        public VesselSpecificAttributeDetailViewModel SpecificAttributeDetail
        {
            get { return _specificAttributeDetail; }
            set { Set(() => SpecificAttributeDetail, ref _specificAttributeDetail, value); }
        }

        public HdmManageHierarchyDetailsCollection ChildAttributeDetails
        {
            get { return _childAttributeDetails; }
            set { Set(() => ChildAttributeDetails, ref _childAttributeDetails, value); }
        }

        public bool HasChild
        {
            get { return _hasChild; }
            set { Set(() => HasChild, ref _hasChild, value); }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }
        #endregion

        #region CTOR
        public HdmManageHierarchyDataViewModel(VesselSpecificAttribute entity, INavigationContext context, Action raiseExternalChanges, VesselSpecificAttributeHierarchy hierarchy) : base(entity, context)
        {
            // Must run first: SyaId, SystemAreaId and SystemAreaName, which are read below, are
            // copied from the hierarchy here; with a null hierarchy they all stay null.
            SetHierarchyDetail(hierarchy);

            RaiseExternalChanges = raiseExternalChanges;
            // A node that has no SyaId yet is editable; for example, a hierarchy with SyaId null
            // or "" gives true, and "S1" gives false.
            IsEditable = string.IsNullOrWhiteSpace(SyaId);
            var attributeDetail = new VesselSpecificAttributeDetail();

            // An existing detail on the entity is reused, and its Identifier replaces the
            // SystemAreaId taken from the hierarchy. Otherwise a new detail gets the hierarchy's
            // SystemAreaId as its Identifier. The else-if condition is the exact complement, so
            // one branch always runs.
            if (Entity != null && Entity.AttributeDetail != null)
            {
                attributeDetail = Entity.AttributeDetail;
                SystemAreaId = attributeDetail.Identifier;
            }
            else if (Entity == null || Entity.AttributeDetail == null)
            {
                attributeDetail = new VesselSpecificAttributeDetail
                {
                    Identifier = SystemAreaId
                };
            }

            SpecificAttributeDetail = new VesselSpecificAttributeDetailViewModel(attributeDetail, NavigationContext, false);
            SpecificAttributeDetail.SystemAreaName = SystemAreaName;
            SpecificAttributeDetail.SetStartMarkDirty();
            // Subscribed only after SystemAreaName is assigned, so the initial setup does not call
            // RaiseExternalChanges.
            SpecificAttributeDetail.PropertyChanged += SpecificAttributeDetail_PropertyChanged;
        }

        /// <summary>
        /// This method sets the hierarchy detail based on selected hierarchy
        /// </summary>
        private void SetHierarchyDetail(VesselSpecificAttributeHierarchy hierarchy)
        {
            if (hierarchy != null)
            {
                SystemAreaId = hierarchy.SystemAreaId;
                SystemAreaName = hierarchy.Name;
                SyaId = hierarchy.SyaId;
                ParentId = hierarchy.ParentSystemAreaId;
                ParentSyaId = hierarchy.ParentSyaId;

                // Nodes without a SyaId take IsComponentMapped from the hierarchy; nodes with a
                // SyaId clear UpdatedBy and UpdatedOn instead. The second test is the exact
                // complement of the first.
                if (string.IsNullOrWhiteSpace(SyaId))
                {
                    IsComponentMapped = hierarchy.IsComponentMapped;
                }
                else if (!string.IsNullOrWhiteSpace(SyaId))
                {
                    UpdatedBy = null;
                    UpdatedOn = null;
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default, with no detail, no children and no callback.
        /// </summary>
        public HdmManageHierarchyDataViewModel()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// x.Validate() is evaluated before "&amp;&amp; isValid", so every child is validated even
        /// after an earlier failure and each row gets its own validation state. For example, a
        /// valid detail with children returning true and false gives false.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (SpecificAttributeDetail != null)
            {
                isValid = SpecificAttributeDetail.Validate();
            }
            if (ChildAttributeDetails != null && ChildAttributeDetails.Any())
            {
                ChildAttributeDetails.ToList().ForEach((x) =>
                {
                    isValid = x.Validate() && isValid;
                });
            }
            return isValid;
        }
        #endregion

        #region Events
        private void SpecificAttributeDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }
        #endregion

        /// <summary>
        /// The callback is cleared first, so later change events from the detail find it null and
        /// do nothing.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExternalChanges = null;

            if (SpecificAttributeDetail != null)
            {
                SpecificAttributeDetail.Cleanup();
                SpecificAttributeDetail = null;
            }

            if (ChildAttributeDetails != null)
            {
                ChildAttributeDetails.Cleanup();
                ChildAttributeDetails = null;
            }

            base.Cleanup();
        }
    }

    /// <summary>
    /// Holds the editable hierarchy rows and keeps each row's IsDuplicate flag current as rows are
    /// validated or updated.
    /// </summary>
    public class HdmManageHierarchyDetailsCollection : BaseEditableCollection<HdmManageHierarchyDataViewModel>
    {
        #region Ctor
        public HdmManageHierarchyDetailsCollection(INavigationContext navigationContext) : base(navigationContext)
        { }
        #endregion
        #region Methods

        /// <summary>
        /// Loads nothing and only waits one millisecond, so rows come only from whoever fills the
        /// collection.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            await Task.Delay(1);
        }
        /// <summary>
        /// Rows with no detail or a blank AttributeValue pass without a duplicate check. Otherwise
        /// IsDuplicate is recomputed by comparing trimmed, lower-cased values, so " Deck " and
        /// "deck" match. The detail's own Validate then decides the result.
        /// </summary>
        protected override bool ValidateItem(HdmManageHierarchyDataViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null && item.SpecificAttributeDetail != null && !string.IsNullOrWhiteSpace(item.SpecificAttributeDetail.AttributeValue))
            {
                if (Items != null && Items.Any())
                {
                    // The item itself is also inside Items, so it is skipped and only other rows
                    // are compared against its value.
                    item.SpecificAttributeDetail.IsDuplicate = Items.Any(hierarchy => hierarchy != null && !ReferenceEquals(hierarchy, item) && hierarchy.SpecificAttributeDetail != null && !string.IsNullOrWhiteSpace(hierarchy.SpecificAttributeDetail.AttributeValue) && hierarchy.SpecificAttributeDetail.AttributeValue.Trim().ToLower().Equals(item.SpecificAttributeDetail.AttributeValue.Trim().ToLower()));
                }

                return item.SpecificAttributeDetail.Validate();
            }
            return true;
        }

        /// <summary>
        /// Runs the same duplicate check as ValidateItem without validating. Only the edited row's
        /// flag changes; a row it now matches, or no longer matches, keeps its old flag.
        /// </summary>
        protected override void UpdateItem(HdmManageHierarchyDataViewModel item)
        {
            if (item != null && item.SpecificAttributeDetail != null && !string.IsNullOrWhiteSpace(item.SpecificAttributeDetail.AttributeValue))
            {
                if (Items != null && Items.Any())
                {
                    item.SpecificAttributeDetail.IsDuplicate = Items.Any(hierarchy => hierarchy != null && !ReferenceEquals(hierarchy, item) && hierarchy.SpecificAttributeDetail != null && !string.IsNullOrWhiteSpace(hierarchy.SpecificAttributeDetail.AttributeValue) && hierarchy.SpecificAttributeDetail.AttributeValue.Trim().ToLower().Equals(item.SpecificAttributeDetail.AttributeValue.Trim().ToLower()));
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

    }
}
