// Stand-in for HelloSign's form field: a named field of a type placed on a page of a file.
namespace HelloSign
{
    public class FormField
    {
        public FormField(string apiId, string type, int page, int x, int y, int width, int height)
        {
            ApiId = apiId;
            Type = type;
            Page = page;
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public string ApiId { get; private set; }

        public string Type { get; private set; }

        public int Page { get; private set; }

        public int X { get; private set; }

        public int Y { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
