// Stand-in for the product's shared UI library (Brarovo.Common.Ui.Helpers): the image and .NET Remoting helpers the
// front-end registers in its container; nothing in the front-end calls a member of them.
namespace Brarovo.Common.Ui.Helpers
{
    public interface IImageResizer
    {
    }

    public interface IImageHelper : IImageResizer
    {
    }

    public class ImageHelper : IImageHelper
    {
    }

    public interface IRemotingHelper
    {
    }

    public class RemotingHelper : IRemotingHelper
    {
    }
}
