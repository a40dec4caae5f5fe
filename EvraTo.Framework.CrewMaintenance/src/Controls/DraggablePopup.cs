/*
 * Declares two enums: three popup dragging modes, and a four-bit set of edges (left, right, top,
 * bottom) being modified. Only DraggingModes is public.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.Controls
{
    public enum DraggingModes
    {
        NoDragging,
        AllowDragInView,
        AllowDragOutOfView
    }

    /// <summary>
    /// Each edge is one bit, and all 16 combinations 0x0–0xF are named; for example, LeftTop 0x5 =
    /// Left 0x1 | Top 0x4.
    /// </summary>
    enum ModificationDirection
    {

        None        = 0x0000,

        Left        = 0x0001,
        Right       = 0x0002,
        LeftRight   = 0x0003,

        Top         = 0x0004,
        LeftTop     = 0x0005,
        RightTop    = 0x0006,
        LeftRightTop= 0x0007,

        Bottom          = 0x0008,
        LeftBottom      = 0x0009,
        RightBottom     = 0x000A,
        LeftRightBottom = 0x000B,

        TopBottom           = 0x000C,
        LeftTopBottom       = 0x000D,
        RightTopBottom      = 0x000E,
        LeftRightTopBottom  = 0x000F,

    }
}
