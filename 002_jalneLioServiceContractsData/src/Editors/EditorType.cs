/*
 * Editor kinds; the only member is None, the zero default.
 */
namespace jalneLio.Service.Contracts.Data.Editors
{
    public enum EditorType
    {
        None = 0,
    }
}
