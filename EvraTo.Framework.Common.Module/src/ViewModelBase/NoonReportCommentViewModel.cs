/*
 * Wraps a noon report comment entity for editing, with validation rules for the comment category
 * and the reason, and helpers that resolve the selected category and reason objects from the
 * identifiers stored on the comment. Checking for a duplicate reason is left to a function the
 * owner supplies through IsDuplicateReason. Changing the category clears the reason and then
 * raises PlkIdCommentCategoryChanged. Cleanup detaches every subscriber of that event before the
 * base cleanup runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReportCommentViewModel : BaseEntityWrapper<NoonReportComment>
    {
        /// <summary>
        /// Set by the owner to return true when another comment already uses this reason; while it
        /// is null, the duplicate check is skipped.
        /// </summary>
        public Func<NoonReportCommentViewModel, bool> IsDuplicateReason;

        List<Lookup> _reasons;
        private VoyageAttributeLookup _selectedCommentCategory;
        private Lookup _selectedReason;

        # region Events

        public event EventHandler PlkIdCommentCategoryChanged;

        # endregion

        # region Event trigger

        /// <summary>
        /// The reason is cleared before subscribers are notified, so handlers never see a reason
        /// left over from the previous category.
        /// </summary>
        private void OnPlkIdCommentCategoryChanged()
        {
            SelectedReason = null;
            NcrId = null;

            PlkIdCommentCategoryChanged?.Invoke(this, EventArgs.Empty);
        }

        # endregion

        private void AddValidations()
        {
            AddPropertyValidation(() => PlkIdCommentCategory, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdCommentCategory))
                    return "Comment type cannot be blank";

                return null;
            });

            // The blank check runs first, so an empty reason reports "cannot be blank" and never
            // "already exist".
            AddPropertyValidation(() => NcrId, () =>
            {
                if (string.IsNullOrWhiteSpace(NcrId))
                    return "Reason cannot be blank.";
                else if (IsDuplicateReason != null && IsDuplicateReason(this))
                    return "Same Reason already exist.";

                return null;
            });
        }

        public void UpdateSelctedReason()
        {
            // Does nothing when the list is empty or NcrId is blank, so the previous selection is
            // kept. When no Identifier matches NcrId, SelectedReason becomes null.
            if (Reasons != null && Reasons.Any() && !string.IsNullOrWhiteSpace(NcrId))
                SelectedReason = Reasons.FirstOrDefault(obj => obj.Identifier == this.NcrId);
        }

        public void UpdateSelctedCategory(List<VoyageAttributeLookup> categoryList)
        {
            // Same matching on PlkId: an empty list or blank category leaves the selection
            // unchanged, and no match sets it to null.
            if (categoryList != null && categoryList.Any() && !string.IsNullOrWhiteSpace(PlkIdCommentCategory))
                SelectedCommentCategory = categoryList.FirstOrDefault(obj => obj.PlkId == this.PlkIdCommentCategory);
        }

        public override void Cleanup()
        {
            if (PlkIdCommentCategoryChanged != null)
            {
                // Each handler is removed one at a time before the field itself is nulled.
                foreach (EventHandler d in PlkIdCommentCategoryChanged.GetInvocationList())
                {
                    PlkIdCommentCategoryChanged -= d;
                }
                PlkIdCommentCategoryChanged = null;
            }
            base.Cleanup();
        }

    }
}
