/*
 * Applies every Harmony patch class declared in the calling assembly under one fixed Harmony id.
 */
using Brarovo.Framework.Attributes.JetBrains;

namespace Brarovo.Front.Api.Host
{
    public class HarmonyPatcher
    {
        public static void DoPatching()
        {
            var harmony = new global::HarmonyLib.Harmony("brarovo.legacypluginsupport.patch");
            harmony.PatchAll();
        }
    }
}
