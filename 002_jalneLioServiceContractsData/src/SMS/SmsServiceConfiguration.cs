/*
 * Holds the settings for reaching an SMS provider: company, login, password, API key, gate and
 * port, sender phone and a delivery flag. The setters are private, so values come only from the
 * constructor or from a serializer.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS;

[DataContract]
[ProtoContract]
public class SmsServiceConfiguration
{
    /// <summary>
    /// Serializers use this constructor and then fill the private setters. Until then, every string
    /// is null, Port is 0 and UseAlternativeDelivery is false.
    /// </summary>
    private SmsServiceConfiguration()
    {
    }

    public SmsServiceConfiguration(
        string company,
        string login,
        string password,
        string apiKey,
        string gate,
        int port,
        string senderPhone,
        bool useAlternativeDelivery)
    {
        Company = company;
        Login = login;
        Password = password;
        ApiKey = apiKey;
        Gate = gate;
        Port = port;
        SenderPhone = senderPhone;
        UseAlternativeDelivery = useAlternativeDelivery;
    }

    /// <summary>
    /// Company, Gate and Port are required on the wire. Login, password and API key are optional,
    /// so a configuration may carry any subset of them.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public string Company { get; private set; }

    [DataMember(IsRequired = false)]
    [ProtoMember(2, IsRequired = false)]
    public string Login { get; private set; }

    [DataMember(IsRequired = false)]
    [ProtoMember(3, IsRequired = false)]
    public string Password { get; private set; }

    [DataMember(IsRequired = false)]
    [ProtoMember(4, IsRequired = false)]
    public string ApiKey { get; private set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(5, IsRequired = true)]
    public string Gate { get; private set; }

    /// <summary>
    /// Port is not range-checked, so any int passed in is stored as is, including 0 or a negative
    /// value.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(6, IsRequired = true)]
    public int Port { get; private set; }

    [DataMember(IsRequired = false)]
    [ProtoMember(7, IsRequired = false)]
    public string SenderPhone { get; private set; }

    /// <summary>
    /// This optional bool stays false when the payload does not contain it.
    /// </summary>
    [DataMember(IsRequired = false)]
    [ProtoMember(8, IsRequired = false)]
    public bool UseAlternativeDelivery { get; private set; }
}
