/*
 * Wraps a GlobalSearchResponse entity so that one search result or menu item can be bound in the
 * UI. Each entity-backed property reads through to the entity and gives null or the type's default
 * when there is none. It writes back only while an entity is present and asks for the dirty mark
 * only when the value really differs. SearchKeywords is the exception: it lives on the wrapper
 * itself, so it is neither stored on the entity nor counted as an edit. HasSearchText filters
 * items against typed text, and NavigateItem passes the item's module, view and JSON parameters to
 * the shared navigation service. OnInitialised tidies that JSON first.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GlobalSearchResponseViewModel : BaseEntityWrapper<GlobalSearchResponse>
    {
        #region Properties

        public string SMNId
        {
            get
            {
                return Entity?.SMNId;
            }

            // Only a real change marks the wrapper dirty, but the change notification is raised on
            // every assignment while an entity is present, so reassigning the same value still
            // refreshes bindings.
            set
            {
                // With no entity the assignment is dropped without a trace: nothing is stored,
                // nothing is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals copes with null on either side and compares string contents
                    // ordinally, so null to "" counts as a change but "abc" to a separate "abc"
                    // does not.
                    if (!object.Equals(Entity.SMNId, value))
                    {
                        Entity.SMNId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SMNId);
                }
            }
        }

        /// <summary>
        /// MenuName is one of the two texts HasSearchText matches against.
        /// </summary>
        public string MenuName
        {
            get
            {
                return Entity?.MenuName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MenuName, value))
                    {
                        Entity.MenuName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MenuName);
                }
            }
        }


        public string ToolTip
        {
            get
            {
                return Entity?.ToolTip;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToolTip, value))
                    {
                        Entity.ToolTip = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ToolTip);
                }
            }
        }

        /// <summary>
        /// The value is passed through as given; nothing here checks that it refers to an existing
        /// SMNId.
        /// </summary>
        public string ParentSMNId
        {
            get
            {
                return Entity?.ParentSMNId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentSMNId, value))
                    {
                        Entity.ParentSMNId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ParentSMNId);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false, so a missing entity cannot be told apart from a
        /// non-quick-link item.
        /// </summary>
        public bool IsQuickLink
        {
            get
            {
                return Entity?.IsQuickLink ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which compares their values, so
                    // setting true over true only raises the notification.
                    if (!object.Equals(Entity.IsQuickLink, value))
                    {
                        Entity.IsQuickLink = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsQuickLink);
                }
            }
        }

        /// <summary>
        /// NavigateItem compares this value exactly against two codes to pick its navigation flags.
        /// </summary>
        public string NavigationType
        {
            get
            {
                return Entity?.NavigationType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NavigationType, value))
                    {
                        Entity.NavigationType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NavigationType);
                }
            }
        }

        /// <summary>
        /// This and WPFViewName are handed unchanged to the navigation service by NavigateItem.
        /// </summary>
        public string WPFModuleName
        {
            get
            {
                return Entity?.WPFModuleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WPFModuleName, value))
                    {
                        Entity.WPFModuleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WPFModuleName);
                }
            }
        }

        public string WPFViewName
        {
            get
            {
                return Entity?.WPFViewName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WPFViewName, value))
                    {
                        Entity.WPFViewName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WPFViewName);
                }
            }
        }

        public string WPFIconGeometryResourceName
        {
            get
            {
                return Entity?.WPFIconGeometryResourceName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WPFIconGeometryResourceName, value))
                    {
                        Entity.WPFIconGeometryResourceName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WPFIconGeometryResourceName);
                }
            }
        }

        /// <summary>
        /// NavigateItem passes this string on exactly as stored, after any rewrite done by
        /// OnInitialised.
        /// </summary>
        public string WPFNavigationParametersJson
        {
            get
            {
                return Entity?.WPFNavigationParametersJson;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WPFNavigationParametersJson, value))
                    {
                        Entity.WPFNavigationParametersJson = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WPFNavigationParametersJson);
                }
            }
        }

        /// <summary>
        /// This sits beside MenuSequenceDec and is stored on its own; setting one does not update
        /// the other.
        /// </summary>
        public int? MenuSequence
        {
            get
            {
                return Entity?.MenuSequence;
            }

            set
            {
                if (Entity != null)
                {
                    // For int? values a null to null assignment is no change, but null to 0 is a
                    // change and marks the wrapper dirty.
                    if (!object.Equals(Entity.MenuSequence, value))
                    {
                        Entity.MenuSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MenuSequence);
                }
            }
        }

        public decimal? MenuSequenceDec
        {
            get
            {
                return Entity?.MenuSequenceDec;
            }

            set
            {
                if (Entity != null)
                {
                    // decimal equality ignores scale, so setting 1.00 over a stored 1.0 is not a
                    // change: nothing is written and the stored 1.0 stays, though the notification
                    // still fires.
                    if (!object.Equals(Entity.MenuSequenceDec, value))
                    {
                        Entity.MenuSequenceDec = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MenuSequenceDec);
                }
            }
        }

        public string ModuleIdentifier
        {
            get
            {
                return Entity?.ModuleIdentifier;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleIdentifier, value))
                    {
                        Entity.ModuleIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ModuleIdentifier);
                }
            }
        }

        public string MenuPath
        {
            get
            {
                return Entity?.MenuPath;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MenuPath, value))
                    {
                        Entity.MenuPath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MenuPath);
                }
            }
        }

        /// <summary>
        /// This is an int, not a bool, and reads 0 when there is no entity.
        /// </summary>
        public int IsVesselView
        {
            get
            {
                // The ?? default(int) turns a missing entity into 0, the same value a real entity
                // may hold.
                return Entity?.IsVesselView ?? default(int);
            }

            set
            {
                if (Entity != null)
                {
                    // The int comparison is by value, so only a different number marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.IsVesselView, value))
                    {
                        Entity.IsVesselView = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsVesselView);
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Escaped quotes in the JSON are unescaped, so a stored value of {\"a\":1} becomes
        /// {"a":1}. The assignment goes through the setter, so after a change the wrapper is marked
        /// dirty as soon as it is initialised.
        /// </summary>
        private void OnInitialised()
        {
            // A whitespace-only string passes this check, but Replace leaves it unchanged, so the
            // setter sees no difference and only raises the notification.
            if (!string.IsNullOrEmpty(WPFNavigationParametersJson))
            {
                // Only the exact two-character sequence of backslash and quote is replaced, in one
                // pass; other escapes such as a doubled backslash are left as they are.
                WPFNavigationParametersJson = WPFNavigationParametersJson.Replace("\\\"", "\"");
            }
        }

        /// <summary>
        /// The two navigation type codes are compared exactly and case-sensitively; any other
        /// value, including null, passes false for both flags.
        /// </summary>
        public void NavigateItem()
        {
            // The two flags can never both be true, because one string can equal at most one of
            // the codes.
            bool isSubMenuItem = (NavigationType == "VGRP00000003");
            bool isModuleLandingItem = (NavigationType == "VGRP00000002");
            // NavigationContext is the context held by the wrapper and is passed along unchanged,
            // with both WPF names possibly null when no entity is set.
            VMService.ModuleNavigationService.Common.NavigateGlobalSearch(WPFModuleName, WPFViewName, NavigationContext, isSubMenuItem, isModuleLandingItem, WPFNavigationParametersJson);
        }

        /// <summary>
        /// Blank search text never matches. Otherwise the match is a case-insensitive substring
        /// test on SearchKeywords or MenuName, so "nav" matches a MenuName of "Navigation". ToLower
        /// uses the current culture.
        /// </summary>
        public bool HasSearchText(string searchText)
        {
            // The search text is not trimmed, so " nav" with a leading space matches only names
            // that contain that space. SearchKeywords is tested before MenuName, and the OR stops
            // at the first hit.
            return !string.IsNullOrWhiteSpace(searchText) && ((!string.IsNullOrWhiteSpace(SearchKeywords) && SearchKeywords.ToLower().Contains(searchText.ToLower())) || (!string.IsNullOrWhiteSpace(MenuName) && MenuName.ToLower().Contains(searchText.ToLower())));
        }

        #endregion

        /// <summary>
        /// This backing field belongs to the wrapper, not the entity, so any value put here is
        /// dropped when the entity alone is used.
        /// </summary>
        string _searchKeywords;
        SpecialisedObservableCollection<string> _menuPathList;

        public string SearchKeywords
        {
            get { return _searchKeywords; }
            // Unlike the entity-backed setters, this one never calls AddConditionalIsDirty, so
            // changing the keywords never marks the wrapper dirty.
            set { Set(() => SearchKeywords, ref _searchKeywords, value); }
        }
    }
}
