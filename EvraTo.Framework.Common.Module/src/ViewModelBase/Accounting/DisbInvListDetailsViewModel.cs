/*
 * Wraps a disbursement invoice list entry and turns its error priority and error message into a
 * KPI colour and a sorted list of warnings. The entity's ErrorMsg packs several messages into one
 * string separated by '¬'. Both the colour rule and WarningList split on that character.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class DisbInvListDetailsViewModel : BaseEntityWrapper<DisbInvListDetails>
    {
        /// <summary>
        /// Holds an optional callback. OnSelectionChanged invokes it and does nothing when it is
        /// null.
        /// </summary>
        private Action _selectionChanged;

        #region Properties
        #region Public Properties
        public KPI ComparatorWarningTypeColor
        {
            // Priority "3" or "2" maps to Green. Priority "1" maps to Green when ErrorMsg splits
            // into two or more parts, so "a¬b" gives Green and "a" gives ORANGE. Any other value,
            // including null or empty, maps to DARKRED. The comparisons are exact and
            // case-sensitive.
            get
            {
                if (Entity.PriorityErr == "3" || Entity.PriorityErr == "2")
                {
                    return KPI.Green;
                }
                else if(Entity.PriorityErr == "1")
                {
                    if (!string.IsNullOrWhiteSpace(Entity.ErrorMsg) && Entity.ErrorMsg.Split('¬').ToList().Count > 1)
                    {
                        return KPI.Green;
                    }
                    return KPI.ORANGE;
                }
                else
                {
                    return KPI.DARKRED;
                }
            }
        }

        public List<string> WarningList
        {
            // ErrorMsg is split on '¬' and sorted with the default, culture-aware string comparer.
            // Empty segments are kept, so "b¬¬a" yields "", "a", "b". A fresh list is built on
            // every read, and a null or whitespace message gives an empty list.
            get
            {
                if(!string.IsNullOrWhiteSpace(Entity.ErrorMsg))
                {
                    List<string> warningErrStr = new List<string>(); 
                    warningErrStr = Entity.ErrorMsg.Split('¬').ToList();
                    var result = warningErrStr.OrderBy(x => x); 
                    return result.ToList();
                }
                else
                {
                   return new List<string>();
                }
            }
        }
        #endregion
        #region Action
        private void OnSelectionChanged()
        {
            if (_selectionChanged != null)
            {
                _selectionChanged();
            }
        }
        #endregion
        #endregion
    }
}
