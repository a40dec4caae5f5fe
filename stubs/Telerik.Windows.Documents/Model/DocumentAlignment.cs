// Stand-in for Telerik's flow-document library: paragraph alignment (internal model, kept free of WPF types).
namespace Telerik.Windows.Documents.Model
{
    internal enum DocumentAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }
}
