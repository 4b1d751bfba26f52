/*
 * Harmony patches that stop held valuables from taking over the local player's view. Awake binds
 * two config switches, then applies each patch class on its own. The crystal-ball prefix skips
 * CrystalBallValuable.StateActive entirely while the local player holds the ball. The hourglass
 * patches raise a shared static flag around ValuableWizardTimeGlass.StateActive, and the
 * PlayerController.OverrideLookSpeed prefix skips that method while the flag is up.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;

namespace CameraFix;

/// <summary>
/// 本补丁在本人手持水晶球时跳过其 StateActive（PhysGrabObject.grabbedLocal）；
/// 房间自带的、本人没拿的水晶球不受影响。
/// 沙漏 StateActive 执行期间跳过 PlayerController.OverrideLookSpeed。
/// </summary>
[BepInPlugin(PluginGuid, "CameraFix", "0.1.1")]
public class CameraFixPlugin : BaseUnityPlugin
{
    public const string PluginGuid = "com.DRAMELIX.CameraFix";
    internal static BepInEx.Logging.ManualLogSource Log = null!;

    internal static ConfigEntry<bool> CrystalBallNoCameraOverride = null!;
    internal static ConfigEntry<bool> HourglassNoLookSpeedSlow = null!;

    private void Awake()
    {
        Log = Logger;
        // Both entries default to true. The patches read .Value on every call, so a changed
        // setting applies without re-patching.
        CrystalBallNoCameraOverride = Config.Bind(
            "CrystalBall",
            "DisableCameraOverride",
            true,
            "拿着水晶球时保持正常第一人称视角（不把相机塞进球里、不强拉瞄准和转身）。");
        HourglassNoLookSpeedSlow = Config.Bind(
            "Hourglass",
            "DisableLookSpeedSlow",
            true,
            "拿着沙漏时不再把鼠标转向速度拖慢（沙漏的减速/滤镜等其余效果保留）。");

        var harmony = new Harmony(PluginGuid);
        // Each class is patched inside its own try, so a target that fails to patch is only logged
        // and the remaining patches still apply.
        TryPatch(harmony, typeof(CrystalBallPatch), "水晶球");
        TryPatch(harmony, typeof(TimeGlassPatch), "沙漏");
        TryPatch(harmony, typeof(OverrideLookSpeedPatch), "转视角速度");
        Log.LogInfo(
            $"CameraFix 已加载：水晶球吸视角=关闭({CrystalBallNoCameraOverride.Value})，"
            + $"沙漏拖慢转视角=关闭({HourglassNoLookSpeedSlow.Value})");
    }

    private static void TryPatch(Harmony harmony, System.Type patchType, string label)
    {
        try
        {
            harmony.PatchAll(patchType);
            Log.LogInfo($"[CameraFix] 补丁成功：{label}（{patchType.Name}）");
        }
        catch (System.Exception ex)
        {
            Log.LogError($"[CameraFix] 补丁失败：{label}（{patchType.Name}）：{ex}");
        }
    }
}

[HarmonyPatch(typeof(CrystalBallValuable), "StateActive")]
internal static class CrystalBallPatch
{
    /// <summary>
    /// Returning false makes Harmony skip the original StateActive. Returning true lets it run
    /// unchanged.
    /// </summary>
    private static bool Prefix(CrystalBallValuable __instance)
    {
        if (!CameraFixPlugin.CrystalBallNoCameraOverride.Value)
        {
            return true;
        }

        var phys = __instance.GetComponent<PhysGrabObject>();
        // A ball with no PhysGrabObject, or one not grabbed by the local player, keeps its normal
        // behaviour.
        if (phys == null || !phys.grabbedLocal)
        {
            return true;
        }

        return false;
    }
}

/// <summary>
/// 进入沙漏 StateActive 时抬起 SuppressLookSpeed 闸门，退出时放下。
/// </summary>
[HarmonyPatch(typeof(ValuableWizardTimeGlass), "StateActive")]
internal static class TimeGlassPatch
{
    private static void Prefix()
    {
        // With the setting off, the flag stays false and OverrideLookSpeed runs as usual.
        HourglassScope.SuppressLookSpeed = CameraFixPlugin.HourglassNoLookSpeedSlow.Value;
    }

    private static void Postfix()
    {
        // Lowering the flag here means OverrideLookSpeed calls made outside the hourglass's
        // StateActive are not skipped.
        HourglassScope.SuppressLookSpeed = false;
    }
}

/// <summary>
/// 闸门抬起时跳过 PlayerController.OverrideLookSpeed。
/// </summary>
[HarmonyPatch(typeof(PlayerController), nameof(PlayerController.OverrideLookSpeed))]
internal static class OverrideLookSpeedPatch
{
    private static bool Prefix()
    {
        return !HourglassScope.SuppressLookSpeed;
    }
}

internal static class HourglassScope
{
    /// <summary>
    /// Written only by TimeGlassPatch and read by OverrideLookSpeedPatch.
    /// </summary>
    internal static bool SuppressLookSpeed;
}
