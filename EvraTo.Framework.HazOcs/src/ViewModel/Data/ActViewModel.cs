/*
 * Models one node of a tree of checklist questions, where each node can hold child nodes in Items
 * and a back-reference to its Parent. The answer lives in a single int? Value (1 yes or ticked, 2
 * no, 3 not applicable, 0 none), which the YesSelected, NoSelected, NASelected and IsChecked flags
 * mirror. Each of those setters keeps its flag and the number in step and fires SelectedChanged.
 * Checking a node raises IsShown on it and, through IsShownChanged, on every ancestor, so a node
 * counts as shown when it or any descendant is checked. Cleanup tears down the children before
 * dropping the parent link.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class ActViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts with an empty handler, so the setters can raise it without a null check.
        /// </summary>
        public event EventHandler<EvraTo.Framework.Common.Events.EventArgs<ActViewModel>> SelectedChanged = (a, b) =>
        {
        };

        private int _index;

        private string _title;

        private CausationCategories _category;

        private string _description;

        private ActViewModel _parent;

        private string _Id;

        private SpecialisedObservableCollection<ActViewModel> _items;

        private bool _showOtherAction;

        private bool _showOtherCondition;

        private int? _value;

        private bool _showYes;
        private bool _YesSelected;
        private bool _showNo;
        private bool _NoSelected;
        private bool _showNA;
        private bool _NASelected;

        private bool _showPlanning;

        private bool _showFamiliarity;

        private bool _showSupervision;

        private string _groupName;

        private bool _isChecked;

        private bool _isSelected;

        private bool _isExpanded;

        private ActType _actType;

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                Set(() => Index, ref _index, value);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        public CausationCategories Category
        {
            get
            {
                return _category;
            }
            set
            {
                Set(() => Category, ref _category, value);
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                Set(() => Description, ref _description, value);
            }
        }
        public ActViewModel Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                Set(() => Parent, ref _parent, value);
            }
        }

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                Set(() => Id, ref _Id, value);
            }
        }

        /// <summary>
        /// Set reports whether the reference changed; only then are IsShown and the Other flags
        /// recomputed here and in all ancestors.
        /// </summary>
        public SpecialisedObservableCollection<ActViewModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                if (Set(()=> Items, ref _items, value))
                    IsShownChanged();
            }
        }

        /// <summary>
        /// Decides which answer options apply and how a Value of 1 is stored; it raises no
        /// PropertyChanged.
        /// </summary>
        public QuestionTypes Type { get; set; }


        /// <summary>
        /// True for a title that begins with "Other" (ordinal, case-sensitive) and has a Value
        /// above zero; a null Value counts as 0. Parents read it to set ShowOtherAction or
        /// ShowOtherCondition.
        /// </summary>
        public bool IsOther
        {
            get
            {
                return _title.StartsWith("Other", StringComparison.Ordinal) && _value.GetValueOrDefault() > 0;
            }
        }

        public bool ShowOtherAction
        {
            get
            {
                return _showOtherAction ;
            }
            set
            {
                Set(() => ShowOtherAction, ref _showOtherAction, value);
            }
        }

        public bool ShowOtherCondition
        {
            get
            {
                return _showOtherCondition;
            }
            set
            {
                Set(() => ShowOtherCondition, ref _showOtherCondition, value);
            }
        }

        /// <summary>
        /// The setter first clears the three answer flags, which also zeroes the field, then stores
        /// the number and sets the matching flag. Example: Value is 2 and 2 is set again;
        /// ClearSelected turns NoSelected off and the field to 0, so Set sees a change and turns
        /// NoSelected back on. Values other than 1, 2 and 3 leave all three flags off. IsChecked is
        /// only touched for 1 on a NoAnswer question.
        /// </summary>
        public int? Value
        {
            get
            {
                return _value;
            }
            set
            {
                ClearSelected();
                if (Set(() => Value, ref _value, value))
                {
                    switch (value)
                    {
                        case 1:
                            // A NoAnswer question has no Yes option, so a value of 1 is shown as a
                            // tick instead.
                            if (Type == QuestionTypes.NoAnswer)
                                IsChecked = true;
                            else
                                YesSelected = true;
                            break;
                        case 2:
                            NoSelected = true;
                            break;
                        case 3:
                            NASelected = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public bool ShowYes
        {
            get
            {
                // Relies on the declared order of QuestionTypes: Yes and every type declared after
                // it show the Yes option.
                return Type >= QuestionTypes.Yes;
            }
        }

        public bool YesSelected
        {
            get
            {
                return _YesSelected;
            }
            set
            {
                // For a Yes-type question, turning Yes on first resets every sibling, this node
                // included, to Value 0, so afterwards this is the only child of the parent holding
                // Yes. Those resets pass false, so they do not enter this branch again.
                if (value && Type == QuestionTypes.Yes && Parent != null)
                    foreach (var child in Parent.Items)
                        child.Value = 0;

                if (Set(() => YesSelected, ref _YesSelected, value))
                {
                    SelectedChanged(this, new EvraTo.Framework.Common.Events.EventArgs<ActViewModel>(this));
                    // Written to the field rather than to Value, so ClearSelected is not
                    // re-entered and no Value notification is raised. Turning the flag off stores
                    // 0.
                    _value = (value) ? 1: 0;
                }
            }
        }

        public bool ShowNo
        {
            get
            {
                // Same ordering rule, starting at No.
                return Type >= QuestionTypes.No;
            }
        }

        public bool NoSelected
        {
            get
            {
                return _NoSelected;
            }
            set
            {
                if (Set(() => NoSelected, ref _NoSelected, value))
                {
                    SelectedChanged(this, new EvraTo.Framework.Common.Events.EventArgs<ActViewModel>(this));
                    // Same as YesSelected: 2 when on, 0 when off.
                    _value = (value) ? 2 : 0;
                }
            }
        }

        public bool ShowNA
        {
            get
            {
                // Only the three-way YesNoNa type offers not applicable.
                return Type == QuestionTypes.YesNoNa;
            }
        }

        public bool NASelected
        {
            get
            {
                return _NASelected;
            }
            set
            {
                if (Set(() => NASelected, ref _NASelected, value))
                {
                    SelectedChanged(this, new EvraTo.Framework.Common.Events.EventArgs<ActViewModel>(this));
                    // 3 when on, 0 when off, again bypassing the Value setter.
                    _value = (value) ? 3 : 0;
                }
            }
        }

        /// <summary>
        /// Each of these three flags shows an extra section for exactly one category.
        /// </summary>
        public bool ShowPlanning
        {
            get
            {
                return Category == CausationCategories.PlanningAndPractice;
            }
        }

        public bool ShowFamiliarity
        {
            get
            {
                return Category == CausationCategories.JobFactors;
            }
        }
        public bool ShowSupervision
        {
            get
            {
                return Category == CausationCategories.Training;
            }
        }

        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                Set(() => GroupName, ref _groupName, value);
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // A tick stores 1 and an untick stores 0 in the field. OnIsCheckedChanged then
                // updates visibility up the tree and fires SelectedChanged.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    _value = (value) ? 1 : 0;
                    OnIsCheckedChanged();
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        public ActType ActType
        {
            get
            {
                return _actType;
            }
            set
            {
                Set(() => this.ActType, ref _actType, value);
            }
        }

        public bool HasItems
        {
            get
            {
                return Items != null ? Items.Any() : false;
            }
        }

        public bool HasParent
        {
            get
            {
                return Parent != null;
            }
        }

        /// <summary>
        /// Recursive: a node is shown when it is checked or any descendant is, so for an unchecked
        /// node the check walks its subtree.
        /// </summary>
        public bool IsShown
        {
            get
            {
                return IsChecked || (Items != null && Items.Any(x => x.IsShown));
            }
        }

        /// <summary>
        /// Gives null, not an empty sequence, when Items is null; the filter is lazy and runs again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<ActViewModel> ItemsShown
        {
            get
            {
                return Items != null ? Items.Where(x => x.IsShown) : null;
            }
        }

        /// <summary>
        /// Same lazy filter as ItemsShown; ItemsShownRoot below returns it too.
        /// </summary>
        public IEnumerable<ActViewModel> ItemsShownDirect
        {
            get
            {
                return Items != null ? Items.Where(x => x.IsShown) : null;
            }
        }

        public IEnumerable<ActViewModel> ItemsShownRoot
        {
            get
            {
                return Items != null ? Items.Where(x => x.IsShown) : null;
            }
        }

        public ActViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(context)
        {

        }

        void OnIsCheckedChanged()
        {
            IsShownChanged();
            SelectedChanged(this, new EvraTo.Framework.Common.Events.EventArgs<ActViewModel>(this));
        }

        /// <summary>
        /// Raises IsShown and ItemsShown, recomputes the Other flag that matches the category, then
        /// repeats this step on the parent, so one change climbs to the root. Only SubstandardActs
        /// and SubstandardConditions nodes with children update those flags.
        /// </summary>
        void IsShownChanged()
        {
            RaisePropertyChanged(() => IsShown);
            RaisePropertyChanged(() => ItemsShown);

            if (_items != null && _items.ItemsCount > 0)
            {
                switch (_category)
                {
                    case CausationCategories.SubstandardActs:
                        ShowOtherAction = _items.Where(x => x.IsOther).Any();
                        break;
                    case CausationCategories.SubstandardConditions:
                        ShowOtherCondition = _items.Where(x => x.IsOther).Any();
                        break;
                    default:
                        break;
                }
            }

            if (Parent != null)
                Parent.IsShownChanged();
        }


        /// <summary>
        /// Each flag setter whose value actually changes fires SelectedChanged and writes 0 into
        /// the field.
        /// </summary>
        void ClearSelected()
        {
            YesSelected = false;
            NoSelected = false;
            NASelected = false;
        }
        /// <summary>
        /// Items = null goes through the setter, so visibility is recomputed and the parent is
        /// still notified before _parent is cleared on the next step.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Cleanup();
                Items = null;
            }
            _parent = null;
            base.Cleanup();
        }
    }
}
