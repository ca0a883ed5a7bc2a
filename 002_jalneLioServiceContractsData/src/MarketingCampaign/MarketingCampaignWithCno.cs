using jalneLio.Service.Contracts.Data.CorporateNutritionOrganization;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign;

/// <summary>
/// Содержит информацию о маркетинговой акции и ЦПО
/// </summary>
public class MarketingCampaignWithCno
{
    /// <summary>
    /// Экземпляр класса <see cref="T:jalneLio.Service.Contracts.Data.MarketingCampaign.MarketingCampaignWithCno" />.
    /// </summary>
    public MarketingCampaignWithCno(MarketingCampaign marketingCampaign, CorporateNutritionOrganization.CorporateNutritionOrganization corporateNutritionOrganization)
    {
        MarketingCampaign = marketingCampaign;
        CorporateNutritionOrganization = corporateNutritionOrganization;
    }

    /// <summary>
    /// Маркетинговая акция
    /// </summary>
    public MarketingCampaign MarketingCampaign { get; }

    /// <summary>
    /// ЦПО для маркетинговой акции
    /// </summary>
    public CorporateNutritionOrganization.CorporateNutritionOrganization CorporateNutritionOrganization { get; }
}
