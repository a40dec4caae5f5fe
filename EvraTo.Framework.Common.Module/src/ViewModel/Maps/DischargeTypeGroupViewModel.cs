/*
 * Builds the view model for one discharge-type group from a response row that carries the group's
 * name, id and icon markup, plus the rows that belong to the group. Rows sharing a
 * SeaWasteDischargeTypeId are merged into one child SeaWasteDischargeTypeResponseViewModel. Each
 * row for that type adds one (label, color) pair to the child's RuleList. All work happens in the
 * constructor. Cleanup later tears the children down and drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.Framework.Common.Services;
using System.Windows.Media;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Microsoft.Practices.Prism;


namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    public class DischargeTypeGroupViewModel : BaseViewModel
    {

        #region Variables

        private string _groupName;
        private string _groupId;
        private string _groupDescription;
        private PathGeometry _icon;
        private List<SeaWasteDischargeTypeResponseViewModel> _dischargeList;
        private INavigationContext _navigationContext;

        #endregion

        #region Properties
        public String GroupName
        {
            get { return _groupName; }
        }

        public String GroupDescription
        {
            get { return _groupDescription; }
            set { Set(() => GroupDescription, ref _groupDescription, value); }
        }
        public PathGeometry Icon
        {
            get { return _icon; }
            set { Set(() => Icon, ref _icon, value); }
        }
        public List<SeaWasteDischargeTypeResponseViewModel> DischargeList
        {
            get { return _dischargeList; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A null group leaves the name, id and Icon unset, but the child list is still built from
        /// groupItemList.
        /// </summary>
        public DischargeTypeGroupViewModel(INavigationContext context, SeaWasteDischargeTypeResponse group, IEnumerable<SeaWasteDischargeTypeResponse> groupItemList)
        {
            _navigationContext = context;
            if (group != null)
            {
                _groupName = group.GroupName;
                _groupId = group.DischargeTypeGroupId;
                // Icon stays null when there is no markup. Otherwise the string is parsed as WPF
                // path figure markup into a new PathGeometry.
                if (!string.IsNullOrWhiteSpace(group.GroupIconFigureSource))
                {
                    this.Icon = new PathGeometry
                    {
                        Figures = PathFigureCollection.Parse(group.GroupIconFigureSource)
                    };
                }
            }
            this.SetDischargeList(groupItemList);
        }
        #endregion


        #region Methods

        private void SetDischargeList(IEnumerable<SeaWasteDischargeTypeResponse> dischargeList)
        {
            // A new empty list is created before any checks, so a null or empty input still leaves
            // DischargeList as an empty list rather than null.
            _dischargeList = new List<SeaWasteDischargeTypeResponseViewModel>();

            if (dischargeList != null && dischargeList.Any())
            {
                // For example, rows with type ids A, A and B give the distinct ids A and B, so two
                // children are created and A's child gets two rule entries.
                List<string> distinctList = dischargeList.Select(x => x.SeaWasteDischargeTypeId).Distinct().ToList();

                if (distinctList != null && distinctList.Any())
                {
                    distinctList.ForEach(typeId =>
                    {
                        // The child is built from the first row with this id. Later rows with the
                        // same id only add entries to its RuleList.
                        var _entity = dischargeList.Where(x => x.SeaWasteDischargeTypeId == typeId).FirstOrDefault();
                        SeaWasteDischargeTypeResponseViewModel item = new SeaWasteDischargeTypeResponseViewModel(_entity, _navigationContext);
                        item.RuleList = new System.Collections.ObjectModel.ObservableCollection<Tuple<string, string>>();
                        // For a distance-from-shore row the label appends the range, for example
                        // "Region (3 to 12)". Other rows use the region description alone. The
                        // second tuple item is the region color.
                        item.RuleList.AddRange(dischargeList.Where(x => x.SeaWasteDischargeTypeId == typeId).Select(x => new Tuple<string, string>(x.IsDistanceFromShoreItem ? $"{x.SeaRuleRegionDescription} ({x.DischargeDistanceFrom} to {x.DischargeDistanceTo})" : x.SeaRuleRegionDescription, x.SeaRuleRegionColor)));

                        _dischargeList.Add(item);
                    });
                }
                // This notification is raised only when the input has rows. An empty or null input
                // builds the empty list silently.
                this.RaisePropertyChanged(() => this.DischargeList);
            }
        }
        /// <summary>
        /// Each child is cleaned up before the list is cleared. The field is then nulled, so
        /// DischargeList reads null afterwards and a repeated call skips this block.
        /// </summary>
        public override void Cleanup()
        {
            if (this.DischargeList != null)
            {
                this.DischargeList.ForEach(x => x.Cleanup());
                this.DischargeList.Clear();
                _dischargeList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
