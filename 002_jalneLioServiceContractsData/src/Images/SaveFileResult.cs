/*
 * Returns where a saved file can be fetched: the URL of the original and, when one was made, the
 * URL of a thumbnail.
 */
using System.Runtime.Serialization;
using JetBrains.Annotations;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Images;

[DataContract]
[ProtoContract]
public class SaveFileResult
{
    /// <summary>
    /// Private constructor that lets serializers create an empty instance and fill the private
    /// setters.
    /// </summary>
    private SaveFileResult()
    {
    }

    public SaveFileResult([NotNull] string originalUrl, [NotNull] string thumbnailUrl)
    {
        OriginalUrl = originalUrl;
        ThumbnailUrl = thumbnailUrl;
    }

    /// <summary>
    /// ThumbnailUrl stays null when this constructor is used.
    /// </summary>
    public SaveFileResult(string originalUrl)
    {
        OriginalUrl = originalUrl;
    }

    [DataMember]
    [ProtoMember(1)]
    public string OriginalUrl { get; private set; }

    [DataMember]
    [ProtoMember(2)]
    public string ThumbnailUrl { get; private set; }
}
