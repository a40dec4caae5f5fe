/*
 * Names the Win32 MapVirtualKey translation modes, typed uint to match its parameter.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Controls
{
    public enum MapType: uint
    {
        MAPVK_VK_TO_VSC = 0x0,
        MAPVK_VSC_TO_VK = 0x1,
        MAPVK_VK_TO_CHAR = 0x2,
        MAPVK_VSC_TO_VK_EX = 0x3,
    }

}
