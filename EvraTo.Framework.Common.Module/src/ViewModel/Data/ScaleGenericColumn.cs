using System;
using EvraTo.Framework.Resource.Controls;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Generic column for Scale page
    /// </summary>
    public class ScaleGenericColumn : GenericColumn
    {
        public ScaleGenericColumn()
        {
        }

        public ScaleGenericColumn(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Callback raised on every assignment to IsChecked, even when the value is unchanged.
        /// </summary>
        public Action OnCheckedChange;

        /// <summary>
        /// Column Group name
        /// </summary>
        public string ColumnGroupName
        {
            get { return _columnGroupName; }
            set { Set(() => ColumnGroupName, ref _columnGroupName, value); }
        }
        string _columnGroupName;

        /// <summary>
        /// Group Header Style
        /// </summary>
        public string GroupHeaderStyle
        {
            get { return _groupHeaderStyle; }
            set { Set(() => GroupHeaderStyle, ref _groupHeaderStyle, value); }
        }
        string _groupHeaderStyle;

        /// <summary>
        /// Scale Color
        /// </summary>
        public string ScaleColor
        {
            get { return _scaleColor; }
            set { Set(() => ScaleColor, ref _scaleColor, value); }
        }
        string _scaleColor;

        /// <summary>
        /// Flag to indicate row checked or unchceked
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            // The row is marked dirty only when the value really changes and IsInitialLoad is
            // true. The callback below still fires when the value is the same.
            set { if (Set(() => IsChecked, ref _isChecked, value) && IsInitialLoad) { AddIsDirty(); }
                  // Consumers can recompute totals or dependent columns here; the callback is
                  // cleared in Cleanup.
                  if(OnCheckedChange != null){OnCheckedChange();} }
        }
        bool _isChecked;

        /// <summary>
        /// Flag to indicate row checkbox is editable
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
        bool _isEnabled;

        /// <summary>
        /// Ageing Id
        /// </summary>
        public string AidId
        {
            get { return _aidId; }
            set { Set(() => AidId, ref _aidId, value); }
        }
        string _aidId;

        /// <summary>
        /// Mark before initial load complete
        /// </summary>
        public bool IsInitialLoad
        {
            // Gates dirty tracking for IsChecked. While false, toggling the checkbox does not call
            // AddIsDirty.
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }
        /// <summary>
        /// Starts as false, so checks made while populating the row are not counted as edits.
        /// </summary>
        bool _isInitialLoad = false;

        /// <summary>
        /// Checklist Item Id
        /// </summary>
        public string CaiId
        {
            get { return _caiId; }
            set { Set(() => CaiId, ref _caiId, value); }
        }
        string _caiId;

        /// <summary>
        /// Scale Id
        /// </summary>
        public string IscId
        {
            get { return _iscId; }
            set { Set(() => IscId, ref _iscId, value); }
        }
        string _iscId;

        /// <summary>
        /// Sequence Number
        /// </summary>
        public int? SequenceNumber { get { return _sequenceNumber; } set { Set(() => SequenceNumber, ref _sequenceNumber, value); } }
        int? _sequenceNumber;

        string aih_Id;
        public string Aih_Id { get { return aih_Id; } set { Set(() => Aih_Id, ref aih_Id, value); } }
        bool _isCommentMandatory;

        /// <summary>
        /// Flag to indicate is mandatory comment required
        /// </summary>
        public bool IsCommentMandatory
        {
            get { return _isCommentMandatory; }
            set { Set(() => IsCommentMandatory, ref _isCommentMandatory, value); }
        }
        /// <summary>
        /// Flag for training required
        /// </summary>
        public bool IsTrainingRequired
        {
            get { return _isTrainingRequired; }
            set { Set(() => IsTrainingRequired, ref _isTrainingRequired, value); }
        }
        private bool _isTrainingRequired;

        /// <summary>
        /// PPE Value
        /// </summary>
        public decimal PpeValue { get { return _ppeValue; } set { Set(() => PpeValue, ref _ppeValue, value); } }
        /// <summary>
        /// A decimal keeps the entered PPE value exact, with no binary rounding.
        /// </summary>
        private decimal _ppeValue;

        /// <summary>
        /// Cleanup objects
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback stops this column from calling back into its owner after
            // cleanup.
            if (OnCheckedChange != null)
            {
                OnCheckedChange = null;
            }
            base.Cleanup();
        }
    }
}
