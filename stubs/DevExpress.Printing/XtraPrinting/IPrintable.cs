// Stand-in for DevExpress printing's IPrintable: a component that can be printed or previewed.
namespace DevExpress.XtraPrinting
{
    public interface IPrintable
    {
    }
}
