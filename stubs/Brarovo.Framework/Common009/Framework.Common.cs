// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Common
{
    public class CultureHelper
    {
    }

    public class DriveThresholdHelper
    {
    }

    public class EventArgs<T> : EventArgs
    {
    }

    public enum HomePathHelper
    {
        ConfigFile,
        EntitiesDbPath,
        HomePath,
    }

    public interface IApplicationHelper
    {
    }

    public enum LoadState
    {
        Corrupted,
        CorruptedAndResored,
        Deserialized,
        NotFound,
    }

    public class LogWrapper
    {
    }

    public class Maybe<T>
    {
    }

    public class SafeObjectStateSaver
    {
    }

    public class SerializableConfig
    {
    }

    public class StackDisposable
    {
    }

    public class Tuples
    {
    }

    public class UiDispatcher
    {
    }
}
