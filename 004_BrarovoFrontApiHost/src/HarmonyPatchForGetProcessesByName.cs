/*
 * A Harmony prefix for Process.GetProcessesByName(string). It runs before the original method, and
 * because the argument is passed by ref, it can rewrite the name that the original then searches
 * for.
 */
using System;
using System.Diagnostics;
using HarmonyLib;
using Brarovo.Framework.Attributes.JetBrains;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Патч для методу Process.GetProcessesByName.
    /// Підміняє застаріле ім'я процесу фронта на актуальне.
    /// </summary>
    [HarmonyPatch(typeof(Process))]
    [HarmonyPatch("GetProcessesByName")]
    [HarmonyPatch(new[] { typeof(string) })]
    [UsedImplicitly]
    public static class HarmonyPatchForGetProcessesByName
    {
        [UsedImplicitly]
        static void Prefix(ref string processName)
        {
            // Only this one fixed name is matched, ignoring case; any other name passes through
            // unchanged.
            if (processName.Equals("braratroFront.Net", StringComparison.OrdinalIgnoreCase))
            {
                processName = "Brarovo.Front.Main";
            }
        }
    }
}
