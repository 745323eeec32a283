// Stand-in for the mod loader's PatchAll(Type), which Lib.Harmony lacks: it hands on to Lib.Harmony.
using System;

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        public static void PatchAll(this Harmony harmony, Type type)
        {
            harmony.CreateClassProcessor(type).Patch();
        }
    }
}
