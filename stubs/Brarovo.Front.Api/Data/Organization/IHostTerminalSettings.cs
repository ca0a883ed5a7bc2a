// Stand-in for the Front plugin API: the settings of the terminal the Front runs on.
using System.Globalization;

namespace Brarovo.Front.Api.Data.Organization
{
    public interface IHostTerminalSettings
    {
        CultureInfo Culture { get; }
        CultureInfo UICulture { get; }
    }
}
