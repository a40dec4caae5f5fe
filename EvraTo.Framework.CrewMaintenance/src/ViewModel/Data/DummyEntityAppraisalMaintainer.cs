/*
 * Bindable appraisal item that can form a tree. Each node carries appraisal, scale, rank,
 * objective, training and certificate details, and may hold child nodes of the same type in
 * ChildRankList. Rank selection propagates downward, so ticking a parent ticks its subtree, and
 * each node that changes reports it through its RaiseIsSelected callback. All other setters only
 * store the value and raise a change notification via the inherited Set. Cleanup drops the colour
 * reference before the base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyEntityAppraisalMaintainer : BaseViewModel
    {
        #region members

        private string _scaleDefinition;
        private string _id;
        /// <summary>
        /// DateTime fields are value types, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime _reviewDate;
        private string _parentId;
        /// <summary>
        /// Children of this node in the rank tree. A null or empty list means a leaf, and the
        /// selection cascade skips it.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityAppraisalMaintainer> _childRankList;
        private int _tempNo;
        private string _appraisalType;
        private DateTime _submittedDate;
        private DateTime _createdDate;
        private string _submittedBy;
        private string _createdBy;
        private bool _isActive;
        private string _scaleName;
        private int _scaleValue;
        private Lookup _selectedColor;
        private string _rank;
        private bool _isRankSelected;
        private string _objectiveName;
        private string _trainingName;
        private bool _isAgreed;
        private string _status;
        private string _remark;
        private string _certificateName;
        private DateTime _raisedOn;
        /// <summary>
        /// Nullable, so the mandatory flag has a third, unknown state besides true and false.
        /// </summary>
        private bool? _isMandatory;
        private int _sequenceNo;

        #endregion

        #region properties

        public string ScaleDefinition { get { return _scaleDefinition; } set { Set(() => ScaleDefinition, ref _scaleDefinition, value); } }

        public string Id { get { return _id; } set { Set(() => Id, ref _id, value); } }

        public DateTime ReviewDate { get { return _reviewDate; } set { Set(() => ReviewDate, ref _reviewDate, value); } }

        public string ParentId { get { return _parentId; } set { Set(() => ParentId, ref _parentId, value); } }

        public SpecialisedObservableCollection<DummyEntityAppraisalMaintainer> ChildRankList { get { return _childRankList; } set { Set(() => ChildRankList, ref _childRankList, value); } }

        public int TempNo { get { return _tempNo; } set { Set(() => TempNo, ref _tempNo, value); } }

        public string AppraisalType { get { return _appraisalType; } set { Set(() => AppraisalType, ref _appraisalType, value); } }

        public DateTime SubmittedDate { get { return _submittedDate; } set { Set(() => SubmittedDate, ref _submittedDate, value); } }

        public DateTime CreatedDate { get { return _createdDate; } set { Set(() => CreatedDate, ref _createdDate, value); } }

        public string SubmittedBy { get { return _submittedBy; } set { Set(() => SubmittedBy, ref _submittedBy, value); } }

        public string CreatedBy { get { return _createdBy; } set { Set(() => CreatedBy, ref _createdBy, value); } }

        public bool IsActive { get { return _isActive; } set { Set(() => IsActive, ref _isActive, value); } }

        public string ScaleName { get { return _scaleName; } set { Set(() => ScaleName, ref _scaleName, value); } }

        public int ScaleValue { get { return _scaleValue; } set { Set(() => ScaleValue, ref _scaleValue, value); } }

        public Lookup SelectedColor { get { return _selectedColor; } set { Set(() => SelectedColor, ref _selectedColor, value); } }

        public string Rank { get { return _rank; } set { Set(() => Rank, ref _rank, value); } }

        /// <summary>
        /// On a real change, this copies the new value to each child. Each child's own setter then
        /// cascades further and fires its own callback, so callbacks run deepest first and this
        /// node's runs last. A child that already holds the value reports no change, and its own
        /// children are left untouched. For example, if a child is already true but a grandchild is
        /// false, selecting the parent leaves the grandchild false. The list is copied with ToList
        /// before iterating.
        /// </summary>
        public bool IsRankSelected { get { return _isRankSelected; } set { if (Set(() => IsRankSelected, ref _isRankSelected, value)) { if (ChildRankList != null && ChildRankList.Any()) { ChildRankList.ToList().ForEach(x => x.IsRankSelected = IsRankSelected); } if (RaiseIsSelected != null) { RaiseIsSelected(); } } } }

        public string ObjectiveName { get { return _objectiveName; } set { Set(() => ObjectiveName, ref _objectiveName, value); } }

        public string TrainingName { get { return _trainingName; } set { Set(() => TrainingName, ref _trainingName, value); } }

        public bool IsAgreed { get { return _isAgreed; } set { Set(() => IsAgreed, ref _isAgreed, value); } }

        public string Status { get { return _status; } set { Set(() => Status, ref _status, value); } }

        public string Remark { get { return _remark; } set { Set(() => Remark, ref _remark, value); } }

        public string CertificateName { get { return _certificateName; } set { Set(() => CertificateName, ref _certificateName, value); } }

        public DateTime RaisedOn { get { return _raisedOn; } set { Set(() => RaisedOn, ref _raisedOn, value); } }

        public bool? IsMandatory { get { return _isMandatory; } set { Set(() => IsMandatory, ref _isMandatory, value); } }

        public int SequenceNo { get { return _sequenceNo; } set { Set(() => SequenceNo, ref _sequenceNo, value); } }

        #endregion
        #region methods

        /// <summary>
        /// Clears the field directly, bypassing Set, so no change notification is raised during
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedColor != null)
                _selectedColor = null;
            base.Cleanup();
        }

        #endregion

        #region events

        /// <summary>
        /// A public delegate field, not an event, so assigning it replaces any earlier handler. It
        /// is invoked only after IsRankSelected actually changes.
        /// </summary>
        public Action RaiseIsSelected;

        #endregion
    }
}
