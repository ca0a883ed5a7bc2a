// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.CardProcessor,
// the card reader processor and its data.
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Data;
using Brarovo.Input.Processors;

namespace Brarovo.Framework.Common.CardProcessor
{
    public interface ICardProcessor
    {
        void Attach();

        void CreateKeyProcessor(IReadOnlyList<IInputProcessor> processors, CardReaderConfig cardReaderConfig, ReaderDevicesConfig readerDevicesConfig);

        void ImitateCardRolled(MagnetTrackData magnetTrackData);

        void SetExecuteInBackgroundDelegate(Action<Action, string, IObservable<string>> executeInBackground);
    }

    public enum ReaderDeviceType
    {
        KeyboardEmulation,
        SerialPort,
        Hid,
    }

    public interface IDiscountCard
    {
        string Card { get; }
    }

    public class MultiCardRolledEventArgs : EventArgs
    {
        public MultiCardRolledEventArgs(IReadOnlyList<MagnetTrackData> cards)
        {
            Cards = cards;
        }

        public IReadOnlyList<MagnetTrackData> Cards { get; }
    }

    /// <summary>A card reader configured on the terminal.</summary>
    public class ReaderDevice
    {
        public string Name { get; set; }
    }
}
