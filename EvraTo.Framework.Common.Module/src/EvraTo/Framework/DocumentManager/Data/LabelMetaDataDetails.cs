/*
 * Two bindable models for showing document labels in a grid. LabelMetaDataDetails carries one
 * label's ids, name and three colour strings. LabelsAdditionalColumn is a grid column whose cell
 * value is a list of those labels, with a separate FirstLabel and Count. Each property setter goes
 * through the base Set, so bound views get change notices. Nothing here derives FirstLabel or
 * Count from CellValue; whoever fills the column sets them.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.DocumentManager.Data
{
    /// <summary>
    /// One label with its sub-category and parent ids. The colour strings are stored as given, with
    /// no format check here.
    /// </summary>
    public class LabelMetaDataDetails : BaseViewModel
    {
        private int _subCategoryId;
        private string _subCategoryName;
        private int _parentLabelId;
        private int _labelId;
        private string _labelName;
        private string _labelForegroundColor;
        private string _labelBackgroundColor;
        private string _labelOutlineColor;

        public int SubCategoryId
        {
            get { return _subCategoryId; }
            set { Set(() => SubCategoryId, ref _subCategoryId, value); }
        }

        public string SubCategoryName
        {
            get { return _subCategoryName; }
            set { Set(() => SubCategoryName, ref _subCategoryName, value); }
        }

        public int ParentLabelId
        {
            get { return _parentLabelId; }
            set { Set(() => ParentLabelId, ref _parentLabelId, value); }
        }

        public int LabelId
        {
            get { return _labelId; }
            set { Set(() => LabelId, ref _labelId, value); }
        }

        public string LabelName
        {
            get { return _labelName; }
            set { Set(() => LabelName, ref _labelName, value); }
        }

        public string LabelForegroundColor
        {
            get { return _labelForegroundColor; }
            set { Set(() => LabelForegroundColor, ref _labelForegroundColor, value); }
        }

        public string LabelBackgroundColor
        {
            get { return _labelBackgroundColor; }
            set { Set(() => LabelBackgroundColor, ref _labelBackgroundColor, value); }
        }

        public string LabelOutlineColor
        {
            get { return _labelOutlineColor; }
            set { Set(() => LabelOutlineColor, ref _labelOutlineColor, value); }
        }
    }

    /// <summary>
    /// Column whose value is a list of labels rather than a single value. SubCategoryId,
    /// SubCategoryName and ParentLabelId repeat the grouping fields of LabelMetaDataDetails at
    /// column level.
    /// </summary>
    public class LabelsAdditionalColumn : GenericColumn
    {
        private int _subCategoryId;
        private string _subCategoryName;
        private int _parentLabelId;
        private string _cellStyle;
        private List<LabelMetaDataDetails> _cellValue;
        private LabelMetaDataDetails _firstLabel;
        private int _count;

        /// <summary>
        /// Unlike the other constructor, this one passes no navigation context to the base.
        /// </summary>
        public LabelsAdditionalColumn()
        {
        }

        public LabelsAdditionalColumn(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public int SubCategoryId
        {
            get { return _subCategoryId; }
            set { Set(() => SubCategoryId, ref _subCategoryId, value); }
        }

        public string SubCategoryName
        {
            get { return _subCategoryName; }
            set { Set(() => SubCategoryName, ref _subCategoryName, value); }
        }

        public int ParentLabelId
        {
            get { return _parentLabelId; }
            set { Set(() => ParentLabelId, ref _parentLabelId, value); }
        }

        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        public List<LabelMetaDataDetails> CellValue
        {
            get { return _cellValue; }
            set { Set(() => CellValue, ref _cellValue, value); }
        }

        /// <summary>
        /// FirstLabel and Count are not kept in step with CellValue when the list changes.
        /// </summary>
        public LabelMetaDataDetails FirstLabel
        {
            get { return _firstLabel; }
            set { Set(() => FirstLabel, ref _firstLabel, value); }
        }

        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        /// <summary>
        /// Drops the label list before the base cleanup runs; the null check skips the setter when
        /// the list is already gone.
        /// </summary>
        public override void Cleanup()
        {
            if (CellValue != null)
            {
                CellValue = null;
            }
            base.Cleanup();
        }
    }
}
