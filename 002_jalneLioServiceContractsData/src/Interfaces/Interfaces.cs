namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Marks the contracts exported from the back office; no member is called through it.
    /// </summary>
    public interface ICompanyExportDataContract
    {
    }

    /// <summary>
    /// Marks a venue record that may be held in the organization cache.
    /// </summary>
    public interface ICachedOrganization
    {
    }
}

namespace jalneLio.Service.Contracts.Data.Interfaces
{
    /// <summary>
    /// Who receives the e-mail reports of an operation.
    /// </summary>
    public interface IEmailRecipients
    {
    }
}

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    /// <summary>
    /// A product as shown to the user (stored or cached).
    /// </summary>
    public interface IProductInfo
    {
    }
}

namespace jalneLio.Service.Contracts.Data.TransactionHistory
{
    /// <summary>
    /// An entry of the transaction history.
    /// </summary>
    public interface ITransactionInfo
    {
    }
}
