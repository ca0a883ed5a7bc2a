// Stand-in for the product's data entities library (Brarovo.Data*): namespace Brarovo.Data.ChequeSale, only the members the front-end calls.
using System;

namespace Brarovo.Data.ChequeSale
{
    public class ChequeTransferType
    {
    }
}
