// Stand-in for the product's print markup tags (Brarovo.Framework.Common.Print.Tags.Xml): each tag is an element of the
// XML document markup that the printing agent lays out (doc, left-aligned line, new paragraph, table of cells).
using System.Collections.Generic;
using System.Xml.Linq;

namespace Brarovo.Framework.Common.Print.Tags.Xml
{
    public enum AlignAttr { Left, Center, Right }

    public class Doc : XElement
    {
        public Doc(params object[] content) : base("doc", content) { }
    }

    public class Left : XElement
    {
        public Left(string text) : base("left", text) { }
    }

    public class Np : XElement
    {
        public Np() : base("np") { }
    }

    public class Table : XElement
    {
        public Table(params object[] content) : base("table", content) { }
    }

    public class Columns : XElement
    {
        public Columns(params Column[] columns) : base("columns", columns) { }
    }

    public class Column : XElement
    {
        public Column(AlignAttr align) : base("column", new XAttribute("align", align.ToString().ToLowerInvariant())) { }
    }

    public class Cells : XElement
    {
        public Cells(IEnumerable<Cell> cells) : base("cells", cells) { }
    }

    public class Cell : XElement
    {
        public Cell() : base("c") { }
        public Cell(string text) : base("c", text) { }
        public Cell(XElement content) : base("c", content) { }
    }
}
