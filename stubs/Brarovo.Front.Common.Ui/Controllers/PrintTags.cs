// Stand-in for the product's print markup tags (Brarovo.Framework.Common.Print.Tags.Xml): XML elements a printer renders.
using System;

namespace Brarovo.Framework.Common.Print.Tags.Xml
{
    public class Cell { }
    public class Cells { }
    public class Column { }
    public class Columns { }
    public class Doc { }
    public class Left { }
    public class Np { }
    public class Table { }
}
