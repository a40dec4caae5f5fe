using System.Collections.Generic;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Dashboard
{
    /// <summary>
    /// A dashboard page: hosts its tiles under a title and keeps the grids laid out inside it.
    /// </summary>
    public class Dashboard : HeaderedContentControl
    {
        private readonly List<Grid> _grids = new List<Grid>();

        /// <summary>
        /// Records a grid laid out inside the dashboard; a grid already recorded is kept once.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public void RegisterGrid(Grid grid)
        {
            if (grid != null && !_grids.Contains(grid))
            {
                _grids.Add(grid);
            }
        }
    }
}
