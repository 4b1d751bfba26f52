// Stand-in for the PatchAll(Type) of BepInEx's Harmony fork (not served): hands on to Lib.Harmony.
namespace HarmonyLib;

public static class HarmonyForkExtensions
{
    public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
}
