// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Data, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Data
{
    public class BrarovoServiceConnectionException : Exception
    {
        public BrarovoServiceConnectionException() { }

        public BrarovoServiceConnectionException(string message) : base(message) { }
    }

    public class BrarovoServiceInternalException : Exception
    {
        public BrarovoServiceInternalException() { }

        public BrarovoServiceInternalException(string message) : base(message) { }
    }

    public enum EgaisDocumentTypes
    {
        EGAIS_INCOMING_INVOICE,
    }
}
