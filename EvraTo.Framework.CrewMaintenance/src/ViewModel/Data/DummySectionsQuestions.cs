/*
 * Bindable appraisal section or question row whose scale columns enable and disable one another as
 * they are checked. Edits to Comments flag the item dirty. After Columns is filled,
 * SetColumnActions wires each column's check change to a handler that rebalances the enabled
 * states and then invokes IsCompleteChecked.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummySectionsQuestions : BaseViewModel
    {
        #region members

        private string _comments;
        private int _MappedRankcount;

        #endregion

        #region properties

        /// <summary>
        /// These auto-properties raise no change notification; only Comments and MappedRankCount
        /// do.
        /// </summary>
        public decimal SrNo { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string SectionsCode { get; set; }

        public string ChdParent { get; set; }

        public string ChhId { get; set; }

        public int? ChdLevel { get; set; }

        public bool? IsRollMapped { get; set; }

        public List<ScaleGenericColumn> ScaleQuestionColumns { get; set; }

        public List<ScaleGenericColumn> Columns { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// AddIsDirty runs only when the text actually changes.
        /// </summary>
        public string Comments { get { return _comments; } set { if (Set(() => Comments, ref _comments, value)) { AddIsDirty(); } } }

        public int MappedRankCount { get { return _MappedRankcount; } set { Set(() => MappedRankCount, ref _MappedRankcount, value); } }

        #endregion

        #region constructor

        public DummySectionsQuestions(INavigationContext context)
            : base(context)
        {

        }

        #endregion

        #region methods

        /// <summary>
        /// Columns must be assigned first, or this throws. Each call adds another subscription, so
        /// calling it twice runs the handler twice per change.
        /// </summary>
        public void SetColumnActions()
        {
            Columns.ForEach(x => x.OnCheckedChange += RaiseOnCheckChanged);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Only checked columns stay enabled, but when none is checked all are re-enabled. With
        /// three columns and one checked, only that one is enabled; unchecking it enables all
        /// three.
        /// </summary>
        private void RaiseOnCheckChanged()
        {
            Columns.ForEach(x => x.IsEnabled = x.IsChecked);
            if (Columns.All(x => !x.IsChecked))
                Columns.ForEach(x => x.IsEnabled = true);
            if (IsCompleteChecked != null)
                IsCompleteChecked();
        }
        #endregion

        #region events

        public System.Action IsCompleteChecked;

        #endregion
    }
}
