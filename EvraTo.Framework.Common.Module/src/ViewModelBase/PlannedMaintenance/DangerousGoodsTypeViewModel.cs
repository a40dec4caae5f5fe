/*
 * Represents a dangerous-goods type as a node in a two-level list. The extended constructor turns
 * the optional child entities into child nodes that share the parent's navigation context and
 * selection callback. Description joins classification and description text. Cleanup releases the
 * callback and the child list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class DangerousGoodsTypeViewModel : BaseEntityWrapper<DangerousGoodsType>
    {
        public Action _onSelectionChange;
        private string _description;
        public string Description
        {
            // The text is rebuilt on every read and cached in the field. Classification "2" and
            // description "Gases" give "2. Gases". Null parts leave the ". " separator in place.
            get { return _description = DglClassification + ". " + DglDescription; }
       }

        /// <summary>
        /// Children are built with a null child list, so each child gets an empty ChildList and the
        /// tree never goes deeper than one level. Every child gets the same selection callback as
        /// its parent.
        /// </summary>
        public DangerousGoodsTypeViewModel(DangerousGoodsType entity, INavigationContext context, Action selectionChange, List<DangerousGoodsType> childList) : this(entity, context)
        {
            _onSelectionChange = selectionChange;
            if (childList != null && childList.Any())
            {
                HaveChild = true;
                ChildList = childList.Select(w => new DangerousGoodsTypeViewModel(w, NavigationContext, _onSelectionChange, null)).ToList();
            }
            else
            {
                ChildList = new List<DangerousGoodsTypeViewModel>();
            }

        }

        private List<DangerousGoodsTypeViewModel> _childList;
        private bool _haveChild;
        private bool _isSelected;
        /// <summary>
        /// Releases the callback and empties the child list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelectionChange != null)
            {
                _onSelectionChange = null;
            }
            if (_childList != null)
            {
                _childList.Clear();
                _childList = null;
            }


            base.Cleanup();
        }
    }
}
