// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.DocumentsCirculation
{
    public interface IDocumentEntity
    {
        DocumentType DocumentType { get; }
    }
    public interface IDocumentModel : IDisposable
    {
        IDocumentEntity Document { get; }
        ILockHolder GetLock(ILockedObjectsToken lockedObjectsToken, bool arg2);
    }
}
