/*
 * Holds the fixed data that the front API tests share: PINs, display names and GUIDs for
 * employees, guests, menu items, modifiers, discounts, surcharges, cards, order and payment types,
 * streets and price categories, plus a few counts and delays. Nothing here computes anything, and
 * no member calls another. The region titles tie the staff values to the configuration and to
 * walles.data, so those values are only useful while they match that data. Strings, ints and plain
 * decimals are const, so their literals are copied into every compiled caller. Guid and nullable
 * decimal values cannot be const, so they are static fields that are set when the class is
 * initialised.
 */
using System;
using JetBrains.Annotations;

namespace Brarovo.Front.Api.Tests.Framework.Common
{
    /// <summary>
    /// Различные константы для тестов api
    /// </summary>
    [PublicAPI]
    public static class TestConstants
    {
        #region Пины и имена

        #region Endpoint locator

        /// <summary>
        /// Each code constant is paired with the display name on the line after it. The two are
        /// separate literals, and nothing in code links them, so a change to either one in the data
        /// has to be mirrored here on its own.
        /// </summary>
        public const string FOmoCode = "F_OMO";
        public const string FOmoName = "Открывать несколько заказов на один стол";

        public const string FCcbCode = "F_CCB";
        public const string FCcbName = "Авторизовывать опасные операции, связанные с отменой пречека";

        public const string FCpotbCode = "F_CPOTB";
        public const string FCpotbName = "Распечатывать пречек на заказы других официантов";

        #endregion

        #region Пины и имена из конфигурации

        /// <summary>
        /// Пин Админа
        /// </summary>
        public const string AdminPin = "777";

        /// <summary>
        /// This is the display name for AdminPin. The leading digit and the space are part of the
        /// literal, so an exact text comparison fails if either differs from the stored name.
        /// </summary>
        public const string AdminName = "7 Админ";

        /// <summary>
        /// Guid.Parse runs in the static initializer, which runs no later than the first read of a
        /// static field. A malformed literal here or in any other Guid field throws
        /// FormatException, and that reaches callers as TypeInitializationException. It then fails
        /// every read of a non-const member of the class, not only the field with the bad literal.
        /// Reading a const does not start the initializer.
        /// </summary>
        public static readonly Guid AdminId = Guid.Parse("5cbc877b-f382-4a07-8913-099a62e35faf");


        /// <summary>
        /// Пин Официанта
        /// </summary>
        public const string WaiterPin = "111";

        public const string WaiterName = "1 Официант";

        /// <summary>
        /// WaiterPin, WaiterName and WaiterId describe one employee but are three independent
        /// literals. A change to that employee in the data means editing all three.
        /// </summary>
        public static readonly Guid WaiterId = Guid.Parse("d1629df5-45ce-4499-bbec-52ba4627aa6c");

        /// <summary>
        /// Пин Официанта 2 (с разноуровневыми разрешениями)
        /// </summary>
        public const string Waiter20Pin = "7979";

        /// <summary>
        /// The codes joined by plus signs are plain text inside the name and are not parsed
        /// anywhere here. Treat the whole value as one literal that must match exactly.
        /// </summary>
        public const string Waiter20Name = "20 Официант D_CAD+D_MD+D_CD";


        /// <summary>
        /// Пин Официанта 3 (с одной независтимой секцией)
        /// </summary>
        public const string Waiter21Pin = "9529";

        public const string Waiter21Name = "21 Официант c D_СD";


        /// <summary>
        /// Пин управляющего 2 (с разношироковыми разрешениями)
        /// </summary>
        public const string Manager3Pin = "555";

        /// <summary>
        /// Пин управляющего
        /// </summary>
        public const string ManagerPin = "444";

        /// <summary>
        /// PINs are strings rather than numbers. This keeps a leading zero such as the one in
        /// FiscBpPin, and it keeps every PIN exactly as it is typed. ManagerPin, Manager2Pin and
        /// Manager3Pin are three distinct three-digit strings.
        /// </summary>
        public const string Manager2Pin = "333";

        /// <summary>
        /// Пин пользователя для отправки запроса на установку заказа в «готов»
        /// </summary>
        public const string UserForCentralizedDeliveryPin = "12344321";


        /// <summary>
        /// Пин сотрудника, имеющего определенное внешнее имя
        /// </summary>
        public const string FiscBpPin = "0821";

        public const string FiscBpName = "Сотрудник F_FISC_BP";

        #endregion

        #region Пины и имена из walles.data

        /// <summary>
        /// Per the region title, these values come from walles.data rather than the configuration.
        /// CashPin, CashName and CashId together describe one employee.
        /// </summary>
        public const string CashPin = "5698";

        public const string CashName = "Сотрудник F_CASH";

        public static readonly Guid CashId = Guid.Parse("05bd425b-06f2-471e-af0d-775eeac23a75");

        /// <summary>
        /// Guid.Parse ignores the case of the hex digits, so upper and lower case literals give
        /// Guid values that compare equal. Guid.ToString() emits lower case, though, so comparing
        /// an id's text with one of the upper case literals in this class fails even for the same
        /// id.
        /// </summary>
        public static readonly Guid FirstSupplierId = Guid.Parse("E1A16DC5-59FB-4B13-9F87-374A2582E1C5");

        public const string FirstSupplierName = "Поставщик1";

        public static readonly Guid SecondSupplierId = Guid.Parse("59326AA8-EB57-480F-A1A0-16B711416966");

        #endregion

        #endregion

        #region Гости

        /// <summary>
        /// The guest fields split one record across separate constants: an id, a first name, a
        /// surname, a card, phones and an email. They have to stay consistent with each other and
        /// with the stored guest, because each one is compared on its own.
        /// </summary>
        public static readonly Guid TrofimovId = Guid.Parse("65B8855B-36F4-4C19-BEE0-582ABC718CEE");

        public const string TrofimovName = "Петр Сергеевич";

        public const string TrofimovSurname = "Трофимов";

        public const string TrofimovCard = "1357";

        public const string TrofimovMainPhone = "+71231237979";

        public const string TrofimovSecondPhone = "+712312390987";

        public const string TrofimovEmail = "petr_stud@test.com";


        public const string KartovName = "Геннадий";

        public const string KartovSurname = "Картов";

        /// <summary>
        /// Card numbers in this region differ in shape. The first guest's card is digits only, this
        /// one mixes letters and digits, the next holds punctuation, and the last is a long run of
        /// characters.
        /// </summary>
        public const string KartovCard = "AutoTestAlphaNumCard123";

        public const string KartovMainPhone = "+79998887733";


        public const string SpetskartovName = "Евгений";

        public const string SpetskartovSurname = "Спецкартов";

        /// <summary>
        /// Because of the @ prefix, backslashes are not escape characters. The literal therefore
        /// holds two backslash characters, along with brackets, braces, a pipe and other characters
        /// that have meaning in regular expressions.
        /// </summary>
        public const string SpetskartovCard = @"(.,^$[]{}(|)*+-?\\=)AutoTestCard123";

        public const string SpetskartovMainPhone = "+79998887766";


        public const string MaxkartovName = "Борис";

        public const string MaxkartovSurname = "Макскартов";

        /// <summary>
        /// The literal holds no backslashes or quotes, so the @ prefix changes nothing. The value
        /// is exactly the characters shown.
        /// </summary>
        public const string MaxkartovCard = @"AutoTestMaxLengthCardNumber000000000000000000000000000000000";

        public const string MaxkartovMainPhone = "+79998887755";


        public const string VipGuestName = "Vip гость";

        #endregion

        #region Залы / Секции

        /// <summary>
        /// Sections are identified here by their Cyrillic display names only, with no ids. Any
        /// lookup through these constants depends on exact spelling and case.
        /// </summary>
        public const string HallSection = "Зал";
        public const string BalconySection = "Балкон";
        public const string BarSection = "Бар";

        public const string VerandahSection = "Веранда";

        #endregion

        #region Номенклатура

        public static readonly Guid SausageId = Guid.Parse("1F1730E8-A2C9-4E3E-B239-E38B28B1D0A5");
        public const string SausageName = "Товар Колбаса";
        public const decimal SausagePrice = 100.00m;
        /// <summary>
        /// A nullable decimal cannot be const, so tax percentages are static fields. This one is
        /// null, while the NDS products below carry 10 and 20. These tax fields are declared
        /// without readonly, so an assignment anywhere replaces the value for every later reader in
        /// the same process.
        /// </summary>
        public static decimal? SausageTaxPercent = null;
        /// <summary>
        /// Item category codes are strings, as is TimePayItemCategoryCode further down. Comparing
        /// one with a numeric value needs an explicit conversion.
        /// </summary>
        public const string SausageItemCategoryCode = "1";

        public static readonly Guid Nds10ProductId = Guid.Parse("46B256EF-DAE6-4D71-BD94-D849FC506781");
        public static decimal? Nds10ProductTaxPercent = 10m;

        public static readonly Guid Nds20ProductId = Guid.Parse("E4143694-E0C6-4F81-86C8-6F65FF5B1670");
        public static decimal? Nds20ProductTaxPercent = 20m;

        public static readonly Guid SandwichId = Guid.Parse("57CDBCE4-BEF0-4D4B-8741-5C152D321DB7");
        public static readonly Guid BaguetteId = Guid.Parse("A8A4ECB2-E92D-4309-B67C-A3E04D08C630");
        public static readonly Guid ParlamentId = Guid.Parse("334afa99-d44a-498c-8432-c0e484ae3be3");
        /// <summary>
        /// This string is static readonly rather than const, unlike most strings here. Callers read
        /// it at run time instead of having it copied in, so changing it only requires rebuilding
        /// this project.
        /// </summary>
        public static readonly string ParlamentMarkingCode = "0104606038069222215)qZek939ZUs";
        public static readonly Guid SugarId = Guid.Parse("6667aea7-88b9-4db6-a859-e40d221a8ccb");
        public const string SugarName = "Сахар";
        public static readonly string SugarBarcode = "2100052000015";

        public static readonly Guid HamburgerId = Guid.Parse("EE6E0678-F316-4D68-AF84-9278F20D696B");
        public static readonly Guid CupcakeId = Guid.Parse("fb01df97-5504-4cbe-ba15-d6fc23073eeb");
        public static readonly Guid CheeseburgerId = Guid.Parse("594AFAA1-56C6-4AC6-8C56-35D26666CAB6");
        public static readonly Guid MashedPotatoesId = Guid.Parse("9C01C5F0-3A7A-4172-B576-E26F8C13AA86");
        public const decimal MashedPotatoesPrice = 50.00m;

        public static readonly Guid PizzaMargheritaId = Guid.Parse("88270A97-950B-4996-9916-2413864803B1");

        public static readonly Guid VegetarianPizzaId = Guid.Parse("DCDAAF54-8A3E-4B8A-A984-87555D26D715");
        /// <summary>
        /// There is one price per size, rising by 10.00 from 230.00 to 250.00. The sizes relate to
        /// SmallSize, MiddleSize and LargeSize only by name, and no code links them.
        /// </summary>
        public const decimal VegetarianPizzaSmallPrice = 230.00m;
        public const decimal VegetarianPizzaMiddlePrice = 240.00m;
        public const decimal VegetarianPizzaLargePrice = 250.00m;
        public static decimal? VegetarianPizzaTaxPercent = null;

        public static readonly Guid FlyerDishId = Guid.Parse("2CA14091-DBD7-4D3B-825E-5F66A9F29F03");

        public static readonly Guid MayonnaiseId = Guid.Parse("04B9FB02-5758-4FA8-8EB9-2DBF12B60184");
        public const string MayonnaiseName = "Мод. Майонез";
        public const decimal MayonnaisePrice = 10.00m;

        public static readonly Guid KetchupId = Guid.Parse("6525AB17-C46D-442F-B027-7C02FD540FAC");
        public static readonly Guid ContainerId = Guid.Parse("31193748-1A2A-4E16-B865-EB0E9E297679");
        public const decimal ContainerPrice = 15.00m;

        public static readonly Guid PaperNapkinId = Guid.Parse("FA08A989-9C5A-4B37-BF72-316C8DBE5604");
        public const string PaperNapkinName = "Бумажная салфетка";
        public const decimal PaperNapkinPrice = 3.00m;

        /// <summary>
        /// The bar and kitchen modifiers have different prices, 20.00 and 30.00. If a modifier's
        /// price is simply added to SausagePrice, the sums are 120.00 and 130.00, which tells the
        /// two apart. The kitchen modifier has only a name and a price here.
        /// </summary>
        public static readonly Guid ModifierFromBarSectionId = Guid.Parse("6FF96086-D307-4163-B043-5B1625BF4D33");
        public const string ModifierFromBarSectionName = "модификатор из бара";
        public const decimal ModifierFromBarSectionPrice = 20.00m;
        public static readonly decimal? ModifierFromBarSectionTaxPercent = null;

        public const string ModifierFromKitchenSectionName = "модификатор из кухни";
        public const decimal ModifierFromKitchenSectionPrice = 30.00m;

        public static readonly Guid ModifierFromBakerySectionId = Guid.Parse("0A252FB6-1495-49FF-8125-9814FB3B0EBA");
        public const string ModifierFromBakerySectionName = "модификатор из пекарни";

        public static readonly Guid ModifierWithNdsId = Guid.Parse("543CF2E1-CB83-4559-8E96-6A9F7B22CCCE");
        /// <summary>
        /// These modifier tax values are static readonly, whereas the product tax values above are
        /// plain static fields. Both hold a nullable percentage, and null appears alongside 10.
        /// </summary>
        public static readonly decimal? ModifierWithNdsTaxPercent = 10m;

        public static readonly Guid BilliardsId = Guid.Parse("27CABABA-4B6E-4AB8-9200-A620E4620955");
        public const decimal BilliardsPrice = 1000.00m;

        public static readonly Guid TimePayServiceId = Guid.Parse("97CDAF62-7D1F-46D4-BAA2-51C173973133");
        public const string TimePayServiceName = "Повременная услуга";
        /// <summary>
        /// This service has a 20 percent tax, while the autoprint variant below is null. The pair
        /// differ in tax as well as in id.
        /// </summary>
        public static decimal? TimePayServiceTaxPercent = 20m;
        public const string TimePayItemCategoryCode = "4";

        public static readonly Guid TimePayServiceWithAutoprintId = Guid.Parse("2DAF82A2-AB86-4899-BE30-2D4EE71D2C48");
        public static decimal? TimePayServiceWithAutoprintTaxPercent = null;

        public static readonly Guid DishIsNotOnSaleId = Guid.Parse("8B1220C7-E3D9-423A-8111-13366D8B1834");
        public static readonly Guid AutoPrintedDishId = Guid.Parse("8FA6B0D6-ABD4-4CEE-92E9-309AD9A5AC27");

        public static readonly Guid DeletedDishId = Guid.Parse("B6972E34-5074-41B8-9A99-1E508AD0E940");

        public static readonly Guid OpenPriceDishId = Guid.Parse("74d2a105-95c6-478c-b26f-a5f6c174576b"); // Весовой
        /// <summary>
        /// decimal.Zero compares equal to 0.00m, but the two have different scale. Zero prints as 0
        /// while 0.00m prints as 0.00, so a text comparison against a two-place price fails.
        /// </summary>
        public static readonly decimal OpenPriceDishDefaultPrice = decimal.Zero;
        public static readonly Guid OpenPriceBottleForPuschaseId = Guid.Parse("c226fd08-c480-4891-8fae-76497b04c8a8"); // Бутылка на закупках, безакцизная
        public static readonly decimal OpenPriceDishForPurchaseDefaultPrice = decimal.Zero;

        public static readonly Guid RateId = Guid.Parse("A7CB2B69-473F-411A-91D0-08EC94D7E9C5");

        public static readonly Guid MeatPizzaId = Guid.Parse("9A332764-D27D-45F7-90D6-D9EC6C34F4A2");
        public static decimal? MeatPizzaTaxPercent = 10m;

        public static readonly Guid CoffeeId = Guid.Parse("5DCCD9DC-9FDD-44E7-9101-5483D6FF3AF5");
        public const string CoffeeName = "Кофе";
        public static readonly Guid LatteId = Guid.Parse("4132c3d2-bc28-4d26-9af8-ba0df5f7d63f");
        public const string LatteName = "Латте";

        public static readonly Guid PieId = Guid.Parse("f5624c5b-9391-4b6c-bb85-46be35033171");
        public const string PieName = "Пирожок";
        public static readonly Guid DessertFromBakeryId = Guid.Parse("2FC169EC-0FB7-40CE-A9DE-9E4E0155C47D");
        public const string DessertFromBakeryName = "Десерт из пекарни";

        public static readonly Guid ThinPastryId = Guid.Parse("50A06A41-8723-451D-A7FE-C22AC894266B");
        public const string ThinPastryName = "Тонкое";
        public const int ThinPastryDefaultAmount = 1;

        public static readonly Guid StandardCheeseId = Guid.Parse("91114594-E238-410B-98C3-D39EF752A48B");
        public const string StandardCheeseName = "Стандартный сыр";
        public const string DoubleCheeseName = "Двойной сыр";
        public const int DoubleCheeseDefaultAmount = 1;

        public static readonly Guid CervelatId = Guid.Parse("4265D92C-0A75-4F3C-9FCC-30B9D47C2FF2");
        public const string CervelatName = "Сервелат";

        public const string OnionName = "Лук";
        public const int OnionDefaultAmount = 1;

        public const string OlivesName = "Маслины";
        public const int OlivesDefaultAmount = 1;

        public const string PepperName = "Перец болгарский";
        public const int PepperDefaultAmount = 1;

        public const string TomatoesName = "Помидоры";
        /// <summary>
        /// Default amounts are ints. ThinPastryDefaultAmount, DoubleCheeseDefaultAmount,
        /// OnionDefaultAmount, OlivesDefaultAmount and PepperDefaultAmount are 1, and this one is
        /// 2.
        /// </summary>
        public const int TomatoesDefaultAmount = 2;

        /// <summary>
        /// Товар, имеющий цену только для категории цен "Блюдо ЦК"
        /// </summary>
        public static readonly Guid PriceCategoryDishId = Guid.Parse("1b78b9f1-183b-40ef-a8ef-e8de933b94c3");
        /// <summary>
        /// This is the name of the price category that the summary above attaches to
        /// PriceCategoryDishId. It is separate from the four category names declared at the end of
        /// the class.
        /// </summary>
        public const string DishPriceCategoryName = "Блюдо ЦК";

        /// <summary>
        /// Цена для ЦК_Бар
        /// </summary>
        public const decimal PriceForPriceCategoryBar = 3.00m;

        /// <summary>
        /// Цена-заглушка для ЦК_Менеджер, ЦК_Зал и ЦК_Официант
        /// </summary>
        public const decimal PriceForPriceCategoryDefault = 100.00m;


        /// <summary>
        /// This parses the same literal as OpenPriceDishId, so the two fields hold equal Guid
        /// values and refer to one item. Editing only one of the literals would make them refer to
        /// different items.
        /// </summary>
        public static readonly Guid WeightDishId = Guid.Parse("74d2a105-95c6-478c-b26f-a5f6c174576b");

        public static readonly Guid BurgerId = Guid.Parse("639e13fa-920c-4110-967a-9bdf0b485f67");

        public static readonly Guid ProductWithZeroMaxAmountModifierId = Guid.Parse("263e874d-cc1c-4735-aaa8-6e9ac9249ef4");
        public static readonly Guid CompoundWithZeroMaxAmountModifierId = Guid.Parse("d989b821-cbbf-4eb2-94c2-7f3e4ef46dea");

        /// <summary>
        /// The mixed case in this literal parses normally, because Guid.Parse accepts upper and
        /// lower hex digits in any mix.
        /// </summary>
        public static readonly Guid CheeseSticksId = Guid.Parse("86549692-8CEF-49EB-AFEf-72D8E9899295");
        public const string CheeseSticksName = "Сырные палочки";

        public static readonly Guid MilkShakePeachId = Guid.Parse("8838FE14-75A8-44EB-9C3F-C8FC4A4E1C20");
        public const string MilkShakePeachName = "Молочный коктейль персик";
        public static readonly string MilkShakePeachMarkingCode = "0104602100241000017)qZek939ZUs";

        public static readonly Guid DishWithBarcodeId = Guid.Parse("7DC1AB18-E861-4CF9-800B-18046A85C58E");
        public const string DishWithBarcodeName = "Товар с ШК";
        /// <summary>
        /// The value is kept as a string, so its leading zero survives. Stored as a number, it
        /// would lose that zero and change the barcode.
        /// </summary>
        public static readonly string DishWithBarcodeBarcode = "0123456789";

        /// <summary>
        /// Номенлатура с ШК EAN-13 "2100179000011", 000000000001 вес, цена 1р
        /// </summary>
        public static readonly Guid TortillaId = Guid.Parse("A8CD6CD6-3E26-474C-BD3A-728CFB573294");
        public const string TortillaName = "Тортилья";
        public static readonly string TortillaBarcode = "2100179000011";


        /// <summary>
        /// Номенлатура с ШК из 1 символа с разнообразными видами поиска (по умолчанию - бэксперт)
        /// </summary>
        public static readonly Guid MuffinId = Guid.Parse("ED8AAAC9-623A-414A-8130-CDB1BAF76B67");
        public const string MuffinName = "Маффин";
        /// <summary>
        /// The minimum and maximum barcodes belong to the same item. Together they cover both ends
        /// of the length range, one character and the hundred noted on the maximum. Both are static
        /// readonly, so they are read at run time.
        /// </summary>
        public static readonly string MuffinMinBarcode = "1";
        public static readonly string MuffinMaxBarcode = "Aa0Aa1Aa2Aa3Aa4Aa5Aa6Aa7Aa8Aa9Ab0Ab1Ab2Ab3Ab4Ab5Ab6Ab7Ab8Ab9Ac0Ac1Ac2Ac3Ac4Ac5Ac6Ac7Ac8Ac9Ad0Ad1Ad2C"; // 100 символов


        /// <summary>
        /// id группы модификаторов "Модификаторы"
        /// </summary>
        public static readonly Guid ModifiersProductGroupId = Guid.Parse("718A8093-4985-4985-9339-00CAA9CAB7EB");
        public const string ModifiersProductGroupName = "Модификаторы";

        /// <summary>
        /// id группы модификаторов "Сыр"
        /// </summary>
        public static readonly Guid CheeseGroupId = Guid.Parse("658A005D-C3FB-445B-AB0C-E346B80535DF");
        /// <summary>
        /// Each modifier group has an id and a name. ModifiersProductGroupId, CheeseGroupId and
        /// PastryGroupId declare the id first, while the meat toppings group below declares its
        /// name first.
        /// </summary>
        public const string CheeseGroupName = "Сыр";

        /// <summary>
        /// id группы модификаторов "Тесто"
        /// </summary>
        public static readonly Guid PastryGroupId = Guid.Parse("17D75336-5402-4A13-AAE1-509FF00F84F2");
        public const string PastryGroupName = "Тесто";

        /// <summary>
        /// Группа с модификаторами "Начинки пиццы"
        /// </summary>
        public const string MeatToppingsForPizzaName = "Топпинги пиццы мясные";

        public static readonly Guid MeatToppingsForPizzaId = Guid.Parse("9D5C0B22-F3F0-4AE3-93BA-582BE3969788");

        #endregion

        #region ProductSize'ы и номенклатура с ними

        public const string SmallSize = "Малая";
        public const string MiddleSize = "Средняя";

        public const string LargeSize = "Большая";
        /// <summary>
        /// LargeSizeId and the three coffee size ids below are static fields without readonly, like
        /// the tax percentages above. An assignment changes the value seen by every later reader in
        /// the process. SmallSize and MiddleSize have names here but no ids.
        /// </summary>
        public static Guid LargeSizeId = Guid.Parse("344d9134-5f9b-42a4-a0d9-6ed5a8c39645");

        public static Guid LargeCoffeeId = Guid.Parse("F250CA67-4708-4BB2-8AC9-298F27A59E8D");
        public const string LargeCoffeeSize = "Большой";
        public static Guid MediumCoffeeId = Guid.Parse("23222b31-8e0e-453b-aa54-d72c961e0766");
        public const string MediumCoffeeSize = "Стандартный";
        public static Guid SmallCoffeeId = Guid.Parse("c209dfda-4e84-4283-a9df-06c37dfee708");
        public const string SmallCoffeeSize = "Маленький";

        #endregion Размер

        #region Причины списания

        public static readonly Guid WithoutWritingOffTypeId = Guid.Parse("471E15A1-B635-A7B1-8886-1514364D11A8");
        public static readonly Guid WithWritingOffTypeId = Guid.Parse("3F578008-81F7-ACE3-2462-4360CA311B43");
        public static readonly Guid ByFlyerTypeId = Guid.Parse("BBF56132-B205-4F05-A800-39CF2393A0C1");

        #endregion Причины списания

        #region Скидки

        /// <summary>
        /// Percent values are out of 100, so the factor is the value divided by 100m. For example,
        /// SelectiveDiscountPercent 25.00 gives 0.25, and if it is applied to SausagePrice 100.00
        /// the discount is 25.00. OneHundredPercentDiscount gives a factor of 1.
        /// </summary>
        public static readonly Guid OneHundredPercentDiscountId = Guid.Parse("c3767b32-7220-47fd-aa4e-a729ccb213d5");
        public const decimal OneHundredPercentDiscount = 100.00m;

        public static readonly Guid DiscountFiftyId = Guid.Parse("185CC26E-93D1-4E41-8A8F-67E2BF165921");
        public const decimal DiscountFiftyPercent = 50.00m;

        public static readonly Guid DiscountForPizzaId = Guid.Parse("4A750795-60A3-49BE-8592-55D22A283160");
        public const decimal DiscountForPizzaPercent = 30.00m;

        public static readonly Guid SelectiveDiscountId = Guid.Parse("24BA0F0A-BF6C-4B48-8EF8-3588C910B1E9");
        public const decimal SelectiveDiscountPercent = 25.00m;

        public static readonly Guid HallDiscountId = Guid.Parse("973064a2-8c9b-4d57-914f-454a4241397f");
        public const decimal HallDiscountPercent = 10.00m;

        public static readonly Guid DeletedDiscountId = Guid.Parse("4ADC49D7-6DE2-42EC-9E99-4766B1FD5488");
        public const decimal DeletedDiscountPercent = 15.00m;

        public static readonly Guid DisableDiscountId = Guid.Parse("C71CA754-4B36-4904-929E-3A07866BB0E3");
        public const decimal DisableDiscountPercent = 20.00m;

        public static readonly Guid OnlyDeliveryDiscountId = Guid.Parse("9E3327A3-CB55-4C2D-9362-71315BAFA2DB");
        public const decimal OnlyDeliveryPercent = 5.00m;

        public static readonly Guid RestaurantDiscountId = Guid.Parse("FE2BC1BA-13A1-4B3C-94C9-3AF3CFB4FBC9");
        public const decimal RestaurantDiscountPercent = 10.00m;

        /// <summary>
        /// This holds an amount, not a percent: the field name ends in Sum where the others end in
        /// Percent. Taken directly, 50.00 off SausagePrice 100.00 leaves 50.00, with no division by
        /// 100.
        /// </summary>
        public static readonly Guid FixDiscountFiftyRubId = Guid.Parse("b202214c-b1b3-4062-9254-f28ae8d62e6d");
        public const decimal FixDiscountFiftyRubSum = 50.00m;

        public static readonly Guid FlyerId = Guid.Parse("84780DE5-B0C7-48A8-8013-89C0A1DBF21C");

        public static readonly Guid FreeDiscountId = Guid.Parse("96595fb2-1506-4f29-8a7a-966d809f3dbe");

        #endregion

        #region Надбавки

        public static readonly Guid IncreaseHundredId = Guid.Parse("A45610B7-ACB7-40EC-9797-50ED3A984C10");
        public const decimal IncreaseHundredPercent = 100.00m;

        public static readonly Guid IncreaseSixtyId = Guid.Parse("FC134EA0-A49C-49FF-9711-C501F566237F");
        public const decimal IncreaseSixtyPercent = 60.00m;

        public static readonly Guid SelectiveIncreaseId = Guid.Parse("0531D85A-9923-48D0-818B-A2ED72929B8E");
        public const decimal SelectiveIncreasePercent = 30.00m;

        public static readonly Guid IncreaseTenId = Guid.Parse("85a0b8b0-3b99-498d-a834-4604e509552a");
        public const decimal IncreaseTenPercent = 10.00m;

        /// <summary>
        /// Like the fixed discount, this is an amount and not a percent. Taken directly, 100.00
        /// added to SausagePrice 100.00 gives 200.00, which is the same figure
        /// IncreaseHundredPercent gives on that price.
        /// </summary>
        public static readonly Guid FixIncreaseHundredRubId = Guid.Parse("8baa4e66-d188-439e-bdec-89497b49c01e");
        public const decimal FixIncreaseHundredRubSum = 100.00m;

        public static readonly Guid FreeIncreaseId = Guid.Parse("a9c0768a-70eb-4249-9cd7-6365af0e43cc");

        #endregion

        #region Карты гостя

        public static readonly Guid DiscountCardAutoTestId = Guid.Parse("A1030BAA-32A7-4594-A47C-97499727F01D");
        /// <summary>
        /// Card numbers are static strings without readonly, unlike the const owner name and number
        /// below. They are read at run time and can be assigned.
        /// </summary>
        public static string DiscountCardAutoTestNumber = "3454";

        public static readonly Guid DiscountCardPriceCategoryId = Guid.Parse("BAECCC7B-2FC5-43CE-A4B4-766DAAC9BF21");
        public static string DiscountCardPriceCategoryNumber = "4454";

        public static readonly Guid DiscountCardAsteriskAndQuestionSymbolId = Guid.Parse("5D823F7F-E20C-4288-A1AB-186B18668352");
        /// <summary>
        /// The literal contains an asterisk and a question mark as plain characters. The constant
        /// keeps them verbatim and nothing here treats them as patterns.
        /// </summary>
        public static string DiscountCardAsteriskAndQuestionSymboNumber = "4*47?6";

        public static readonly Guid FreeDiscountCardId = Guid.Parse("22EE3F94-1C6F-4870-989A-6DBE0DB3729F");
        public static string FreeDiscountCardNumber = "1122";


        /// <summary>
        /// Имя владельца карты
        /// </summary>
        public const string ExistDiscountCardOwnerName = "TestExistOwnerName";

        /// <summary>
        /// Номер карты
        /// </summary>
        public const string ExistDiscountCardNumber = "TestExistCardNumber";
        #endregion

        #region Типы заказов

        /// <summary>
        /// Only the common order type has a name constant. The deleted, courier delivery and
        /// preferential VAT types are identified by id alone.
        /// </summary>
        public static readonly Guid CommonOrderTypeId = Guid.Parse("BBBEF4DC-5A02-7EA3-81D3-826F4E8BB3E0");
        public const string CommonOrderTypeName = "Обычный заказ";

        public static readonly Guid DeletedOrderTypeId = Guid.Parse("DD74A998-FE37-43DF-A790-914A3D4ADB81");

        public static readonly Guid DeliveryByCourierOrderTypeId = Guid.Parse("76067EA3-356F-EB93-9D14-1FA00D082C4E");

        public static readonly Guid PreferentialVatOrderTypeId = Guid.Parse("DCFE12FF-CA5F-4AB0-8286-A6E844EEE8A1");

        #endregion

        #region Виды оплаты

        /// <summary>
        /// Id вида оплаты "Наличные"
        /// </summary>
        public static readonly Guid CashPaymentTypeId = Guid.Parse("09322F46-578A-D210-ADD7-EEC222A08871");
        /// <summary>
        /// Payment type names are exact display strings. Only Cash, Diners and NonFiscal have one,
        /// and the other eight payment types in this region are identified by id only.
        /// </summary>
        public const string CashPaymentTypeName = "Наличные";

        /// <summary>
        /// Id вида оплаты "Diners"
        /// </summary>
        public static readonly Guid DinersPaymentTypeId = Guid.Parse("97AEFC0E-FE69-0739-A547-406128BA2D43");
        public const string DinersPaymentTypeName = "Diners";

        /// <summary>
        /// Id вида оплаты "Нефискальная бесконтактная"
        /// </summary>
        public static readonly Guid NonFiscalPaymentTypeId = Guid.Parse("8966c62a-9ff1-4fa1-b883-1402b5f13bd3");
        public const string NonFiscalPaymentTypeName = "Нефискальная";

        /// <summary>
        /// Id вида оплаты "Maestro"
        /// </summary>
        public static readonly Guid MasterElectronPaymentTypeId = Guid.Parse("5F4C28BD-0843-9023-60E6-AFDACDA8F76B");

        /// <summary>
        /// Id вида оплаты "Maestro"
        /// </summary>
        public static readonly Guid MaestroPaymentTypeId = Guid.Parse("59581E19-A2A6-B14F-2F06-E3CB78FE7311");

        /// <summary>
        /// Id вида оплаты "В кредит"
        /// </summary>
        public static readonly Guid InCreditPaymentTypeId = Guid.Parse("193CEF86-B6BD-287D-8363-5BDEAA1C7630");

        /// <summary>
        /// Id вида оплаты "Поставщики"
        /// </summary>
        public static readonly Guid SuppliersPaymentTypeId = Guid.Parse("0C711ECC-5D27-4D77-A719-7DAD6D166D93");

        /// <summary>
        /// Id вида оплаты "Сотрудники"
        /// </summary>
        public static readonly Guid EmployeesPaymentTypeId = Guid.Parse("DC8D79D6-210E-4211-991B-88F6F9D7AFC9");

        /// <summary>
        /// Id вида оплаты "Для актеров"
        /// </summary>
        public static readonly Guid ForActorsPaymentTypeId = Guid.Parse("31A49B50-57A0-4FB6-9870-6BDA474E4DF9");

        /// <summary>
        /// Id вида оплаты "Еда от работника"
        /// </summary>
        public static readonly Guid EmployeesFoodPaymentTypeId = Guid.Parse("70336BD6-39F8-49B3-B359-30A54A960BA8");

        /// <summary>
        /// Id вида оплаты "Подарочные сертификаты"
        /// </summary>
        public static readonly Guid WriteOffCertificatePaymentTypeId = Guid.Parse("D6E904DF-B5E4-46ED-AD49-B80E6AAB855E");

        #endregion

        #region Типы объектов

        /// <summary>
        /// id улицы "Нет улицы"
        /// </summary>
        public static readonly Guid NoNameStreetId = Guid.Parse("F8AAF1EC-8F46-907F-9357-E4C27BAB5F78");
        public const string NoNameStreetName = "Нет улицы";
        /// <summary>
        /// House and flat numbers are kept as text rather than numbers, so they compare as strings.
        /// NoNameStreetId pairs with a name and a house, while BolshayaKrasnayaStreetId also has a
        /// flat.
        /// </summary>
        public const string NoNameStreetHouse = "1";

        /// <summary>
        /// id улицы "Большая Красная"
        /// </summary>
        public static readonly Guid BolshayaKrasnayaStreetId = Guid.Parse("83C8AB82-47A7-48A0-9AD9-E2BA111247CE");
        public const string BolshayaKrasnayaStreetName = "Большая Красная";
        public const string BolshayaKrasnayaStreetHouse = "79";
        public const string BolshayaKrasnayaStreetFlat = "13";

        /// <summary>
        /// TestStreet has a name only and no id, unlike the two streets above.
        /// </summary>
        public const string TestStreet = "Тестовая улица";

        #endregion

        #region Причины отмены заказа

        /// <summary>
        /// Причина отмены "Отказ клиента"
        /// </summary>
        public const string ClientRejectionName = "Отказ клиента";

        #endregion

        #region Внешние счета

        /// <summary>
        /// This is the display name of an external account, with no id in this class.
        /// </summary>
        public const string InternetName = "Internet";

        #endregion

        #region Категории цен

        /// <summary>
        /// These are the four categories that the price comments above refer to.
        /// PriceForPriceCategoryBar, 3.00, applies to the bar category, and
        /// PriceForPriceCategoryDefault, 100.00, applies to the hall, manager and waiter
        /// categories.
        /// </summary>
        public const string PriceCategoryBar = "ЦК_Бар";
        public const string PriceCategoryHall = "ЦК_Зал";
        public const string PriceCategoryManager = "ЦК_Менеджер";
        public const string PriceCategoryWaiter = "ЦК_Официант";

        #endregion

        #region Другие константы
        public const string DiagnosticMessageSender = "Api.AutoTests";
        public const int StopListCheckPositionsCount = 5;

        public const int AddToStopListPositionsCount = 3;

        /// <summary>
        /// If it is used as a retry count with WaitDelayMs between attempts, 10 attempts at 1000 ms
        /// each allow about 10 seconds in all.
        /// </summary>
        public const int MaxAttemptsForGetPastOrders = 10;

        /// <summary>
        /// The value is in milliseconds, so 1000 is one second. It has to go to an API that takes
        /// milliseconds, not to one that expects seconds or a TimeSpan.
        /// </summary>
        public const int WaitDelayMs = 1000;

        /// <summary>
        /// Период моделирования, по истечении которого заказы считаются устаревшими
        /// (предположительный период подготовки системы к апдейту - 3 мес)
        /// </summary>
        public const int ObsolescenceTimeForPastOrdersInMonths = 3;

        /// <summary>
        /// The literal has no fractional digits, so it prints as 10, whereas the two-place prices
        /// above print as, for example, 100.00.
        /// </summary>
        public const decimal DonationSum = 10m;

        #endregion Другие константы
    }
}
