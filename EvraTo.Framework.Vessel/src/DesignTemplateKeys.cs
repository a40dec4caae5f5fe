using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.Vessel
{
    /// <summary>
    /// This class used to retriev Resource Keys for 
    /// DesignTemplates
    /// </summary>
    public static class DesignTemplateKeys
    {
        #region Variables

        /// <summary>
        /// The line point template graph keys
        /// </summary>
        private static List<string> _linePointTemplateGraphKeys;

        /// <summary>
        /// The line point template monthly performance keys
        /// </summary>
        private static List<string> _linePointTemplateMonthlyPerformanceKeys;

        /// <summary>
        /// The line point strech template keys
        /// </summary>
        private static List<string> _linePointStrechTemplateKeys;

        /// <summary>
        /// The common brush keys
        /// </summary>
        private static List<string> _commonBrushKeys;

        /// <summary>
        /// The common brush graph line keys
        /// </summary>
        private static List<string> _commonBrushGraphLineKeys;

        #endregion

        #region Properties

        /// <summary>
        /// Getter for line point templates graph keys
        /// </summary>
        public static IReadOnlyList<string> LinePointTemplateGraphKeys
        {
            // The static constructor has already filled and sorted this list before the first
            // read. No code in this class changes it afterwards.
            get { return _linePointTemplateGraphKeys; }
        }

        /// <summary>
        /// Getter for line point templates monthly performance keys
        /// </summary>
        public static IReadOnlyList<string> LinePointTemplateMonthlyPerformanceKeys
        {
            // This list holds only colours that also have a "Bigger" template, so it pairs one to
            // one with the stretch keys.
            get { return _linePointTemplateMonthlyPerformanceKeys; }
        }

        /// <summary>
        /// Getter for line point strech templates keys
        /// </summary>
        public static IReadOnlyList<string> LinePointStrechTemplateKeys
        {
            // These keys start with "LinePointTemplateMonthlyPerformance" and end with "Bigger".
            // Each one yields one colour filter, such as "Blue" from
            // "LinePointTemplateMonthlyPerformanceBlueBigger".
            get { return _linePointStrechTemplateKeys; }
        }

        /// <summary>
        /// Getter for common brush keys.
        /// </summary>
        public static IReadOnlyList<string> CommonBrushKeys
        {
            // These are brush keys from Common.xaml that start with "Brush" and end with one of
            // the colour filters taken from the stretch templates.
            get { return _commonBrushKeys; }
        }

        /// <summary>
        /// Getter for common brush graph line keys.
        /// </summary>
        public static IReadOnlyList<string> CommonBrushGraphLineKeys
        {
            // These keys are taken by prefix only, so they do not depend on which templates exist
            // in StartDataTemplates.xaml.
            get { return _commonBrushGraphLineKeys; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes static members of the <see cref="DesignTemplateKeys"/> class.
        /// </summary>
        static DesignTemplateKeys()
        {
            // The lists must be created first, because both loaders call Add on them and would
            // throw on a null field.
            InitialiseLists();
            // This loads the keys in dictionary order and reads two XAML resources. If either
            // resource cannot be loaded, the static constructor fails. Every later access to the
            // type then throws TypeInitializationException.
            LoadStartDataTemplateKeys();
            // Sorting must come after loading. This step swaps each field for a new sorted list,
            // so callers always see sorted keys, never the load order.
            AllListOrderByValue();

        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads all data template keys.
        /// </summary>
        private static void LoadStartDataTemplateKeys()
        {
            //load all start data templates
            ResourceDictionary startDataTemplates = new ResourceDictionary()
            {
                Source = new System.Uri("/EvraTo.Framework.Vessel;component/View/Start/DataTemplates/StartDataTemplates.xaml",
                       System.UriKind.Relative)
            };

            //all keys
            var keys = startDataTemplates.Keys;

            //get all bigger templates
            foreach (object key in keys)
            {
                //check if it belongs to bigger templates
                if (key.ToString().StartsWith("LinePointTemplateMonthlyPerformance") && key.ToString().EndsWith("Bigger"))
                {
                    // The "Bigger" test comes first. A stretch key therefore never goes into the
                    // graph list, even if it also matched another prefix.
                    _linePointStrechTemplateKeys.Add(key.ToString());
                }
                else if (key.ToString().StartsWith("LinePointTemplateGraph"))
                {
                    // The prefix is tested as written, so "LinePointTemplateGraph" keys with any
                    // suffix are taken, including any "Bigger" ones.
                    _linePointTemplateGraphKeys.Add(key.ToString());
                }
            }

            //other templates for monthly performance
            var filterList = _linePointStrechTemplateKeys
               .Select(key => key.Replace("LinePointTemplateMonthlyPerformance", string.Empty).Replace("Bigger", string.Empty))
               .ToList();

            //computer resources keys for monthly performance
            foreach (object key in keys)
            {
                // A monthly template is kept only if its name ends with a colour that has a
                // "Bigger" variant. For example, "LinePointTemplateMonthlyPerformanceGray" is kept
                // only when "LinePointTemplateMonthlyPerformanceGrayBigger" exists. The "Bigger"
                // keys themselves end with "Bigger", not with the colour, so they are not matched
                // by these colour filters.
                foreach (string filter in filterList)
                {
                    //check if it belongs to monthly performance templates
                    if (key.ToString().StartsWith("LinePointTemplateMonthlyPerformance") && key.ToString().EndsWith(filter))
                    {
                        // A key may end with more than one filter, for example both "Blue" and
                        // "LightBlue".
                        _linePointTemplateMonthlyPerformanceKeys.Add(key.ToString());
                        // Breaking after the first match adds each key at most once, however many
                        // filters it ends with.
                        break;
                    }
                }
            }

            //load all common style templates
            LoadCommonStyleTemplateKeys(filterList);
        }

        /// <summary>
        /// Loads all common style template keys.
        /// </summary>
        /// <param name="brushFilterList">The brush filter list.</param>
        private static void LoadCommonStyleTemplateKeys(List<string> brushFilterList)
        {
            //load all start data templates
            ResourceDictionary commonBrushes = new ResourceDictionary()
            {
                Source = new System.Uri("/EvraTo.Framework.Resource;component/Themes/Common.xaml",
                       System.UriKind.Relative)
            };

            //all keys
            var keys = commonBrushes.Keys;

            //get data types and filter using it
            foreach (object key in keys)
            {
                // This check is independent of the filter loop below, so one key can be added both
                // here and to the common brush list.
                if (key.ToString().StartsWith("BrushGraphLine"))
                {
                    // Only the prefix decides membership here; the colour filters play no part.
                    _commonBrushGraphLineKeys.Add(key.ToString());
                }

                // If the filter list is empty because no "Bigger" templates exist, no common brush
                // keys are collected.
                foreach (string filter in brushFilterList)
                {
                    //common brush templates
                    if (key.ToString().StartsWith("Brush") && key.ToString().EndsWith(filter))
                    {
                        // There is no break here, unlike the template loop. A key ending with more
                        // than one filter is added once for each match.
                        _commonBrushKeys.Add(key.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Initialises the lists.
        /// </summary>
        private static void InitialiseLists()
        {
            //intialise
            _linePointTemplateMonthlyPerformanceKeys = new List<string>();
            // Every list starts empty, so a resource with no matching keys leaves its property as
            // an empty list, not null.
            _linePointStrechTemplateKeys = new List<string>();
            // The graph key list starts empty here.
            _linePointTemplateGraphKeys = new List<string>();
            // The common brush key list starts empty here.
            _commonBrushKeys = new List<string>();
            // The graph line brush key list starts empty here.
            _commonBrushGraphLineKeys = new List<string>();
        }

        /// <summary>
        /// Alls the list order by value.
        /// </summary>
        private static void AllListOrderByValue()
        {
            //sorts the list
            _linePointStrechTemplateKeys = LinePointStrechTemplateKeys
               .OrderBy(data => data)
               .ToList();

            //sorts the list
            _linePointTemplateGraphKeys = LinePointTemplateGraphKeys
               .OrderBy(data => data)
               .ToList();

            //sorts the list
            _linePointTemplateMonthlyPerformanceKeys = LinePointTemplateMonthlyPerformanceKeys
               .OrderBy(data => data)
               .ToList();

            //sorts the list
            _commonBrushKeys = CommonBrushKeys
               .OrderBy(data => data)
               .ToList();

            //sorts the list
            _commonBrushGraphLineKeys = CommonBrushGraphLineKeys
               .OrderBy(data => data)
               .ToList();

        }

        #endregion

    }
}
