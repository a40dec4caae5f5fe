/*
 * Wraps one chart-detail account row as a scroll item for a tree-style account lookup, adding
 * expansion state and display text. Child nodes, the parent's description and leaf status all come
 * from the full list returned by Randomiser.GetTreeItems, matched by AccId and ChdParent. Children
 * is built once and then cached, and IsLeaf reads Children, so the first IsLeaf check also loads
 * the children. AccountType and CurrencyType turn single-character codes into labels.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Module.Model.Randomisers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class ChartDetailAccountLookupWrapper : BaseScrollItem<ChartDetailEntity>
    {
        public ChartDetailAccountLookupWrapper(ChartDetailEntity entity)
            : base(entity)
        {
        }


        /// <summary>
        /// Backing field for IsExpanded; Set raises change notification so a bound tree view can
        /// react when the node is expanded or collapsed.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        /// <summary>
        /// Null means the children are not loaded yet. It stays null if GetTreeItems returned null,
        /// so the next read tries the lookup again.
        /// </summary>
        private List<ChartDetailAccountLookupWrapper> children = null;
        public List<ChartDetailAccountLookupWrapper> Children
        {
            get
            {
                if (children == null)
                {
                    string thisnode = Entity.AccId;
                    var item = Randomiser.GetTreeItems();
                    // Keeps only rows whose ChdParent equals this node's AccId and whose
                    // ChdPosting is "S", and wraps each in a new wrapper. When nothing matches, an
                    // empty list is cached and later reads do not search again.
                    if (item != null)
                        children = item.Result.Where(x => x.ChdParent == thisnode).Where(x => x.ChdPosting == "S").Select(x => new ChartDetailAccountLookupWrapper(x)).ToList();
                }

                return children;
            }
        }

        public string SelectedValue
        {
            get
            {
                // For AccId "1000" and ChdDesc "Cash" this gives "1000 - Cash". It gives an empty
                // string when there is no entity or AccId is blank.
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.AccId) ? (Entity.AccId + " - " + Entity.ChdDesc) : "";
            }

        }

        public bool IsLeaf
        {
            get
            {
                // A null child list (the tree items could not be loaded) and an empty one both
                // count as a leaf.
                if (Children == null || Children.Count == 0)
                    return true;
                else
                    return false;
            }
        }
        public string IsSummary
        {
            get
            {
                // Only the one account id compared here yields the marker string; every other
                // account gives null.
                if (Entity.AccId == "2041245")
                {
                    return "IsSummary";
                }
                else
                {
                    return null;
                }
            }
        }
        public string ParentAccDes
        {
            get
            {
                // Stays empty only when GetTreeItems returns null. Otherwise it becomes the
                // parent's ChdDesc, or this row's own ChdDesc when no row has an AccId equal to
                // ChdParent.
                string ParentDesc = "";
                string parentnode = Entity.ChdParent;
                var item = Randomiser.GetTreeItems();
                if (item != null)
                {
                    // Takes the first row whose AccId matches ChdParent; the wrapper is built only
                    // to reach its Entity.
                    var parentvalue = item.Result.Where(x => x.AccId == parentnode).ToList().Select(x => new ChartDetailAccountLookupWrapper(x)).FirstOrDefault();
                    if (parentvalue != null && parentvalue.Entity != null)
                    {
                        ParentDesc = parentvalue.Entity.ChdDesc;
                    }
                    else
                    {
                        ParentDesc = Entity.ChdDesc;
                    }
                }
                return ParentDesc;
            }
        }
        public string AccountType
        {
            get
            {
                string type = Entity.ChdType;
                string acctype = "";
                // Any code other than "1" to "4", including null, leaves the label empty. The
                // checks run one after another, but the codes exclude each other, so at most one
                // assigns.
                if (type == "1") acctype = "Asset";
                if (type == "2") acctype = "Liability";
                if (type == "3") acctype = "Income";
                if (type == "4") acctype = "Expense";
                return acctype;
            }
        }
        public string CurrencyType
        {
            get
            {
                string type = Entity.ChdCurrType;
                string currecytype = "";
                // Codes outside "0" to "2", or a null code, return an empty string.
                if (type == "0") currecytype = "Base Currency";
                if (type == "1") currecytype = "Single Currency";
                if (type == "2") currecytype = "Multi Currency";
                return currecytype;
            }
        }
    }
}
