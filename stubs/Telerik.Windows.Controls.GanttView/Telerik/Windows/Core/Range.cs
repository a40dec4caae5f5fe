// Stand-in for Telerik UI for WPF's Range: a range of comparable values.

namespace Telerik.Windows.Core
{
    public struct Range<T>
    {
        public Range(T value)
            : this(value, value)
        {
        }

        public Range(T start, T end)
        {
            Start = start;
            End = end;
        }

        public T Start { get; }

        public T End { get; }
    }
}
