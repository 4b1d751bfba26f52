/*
 * Checks the plugin's effects through stub game objects: each helper builds a fresh crystal ball
 * or hourglass, calls StateActive, and returns the camera flag or the player. The plugin is
 * started once by the static constructor, so every test sees the same patches and the same static
 * config entries, which the last test changes and then restores.
 */
using UnityEngine;
using Xunit;

namespace CameraFix.Tests;

public class CameraFixPluginTests
{
    // Started once, as BepInEx does; the patches are process-wide.
    static CameraFixPluginTests() => new GameObject().AddComponent<CameraFixPlugin>();

    /// <summary>
    /// A null argument adds no PhysGrabObject, so the ball is tested with no grab component as well
    /// as with grabbedLocal false.
    /// </summary>
    private static bool CameraInBall(bool? grabbedLocal)
    {
        var ball = new GameObject().AddComponent<CrystalBallValuable>();
        if (grabbedLocal != null)
        {
            ball.gameObject.AddComponent<PhysGrabObject>().grabbedLocal = grabbedLocal.Value;
        }
        ball.StateActive();
        return ball.cameraInBall;
    }

    private static PlayerController HourglassPlayer()
    {
        var glass = new GameObject().AddComponent<ValuableWizardTimeGlass>();
        glass.player = new GameObject().AddComponent<PlayerController>();
        glass.StateActive();
        return glass.player;
    }

    [Fact]
    public void CrystalBallIsSkippedOnlyWhileHeldLocally()
    {
        Assert.False(CameraInBall(true));
        Assert.True(CameraInBall(false));
        Assert.True(CameraInBall(null));
    }

    [Fact]
    public void LookSpeedIsKeptDuringHourglassOnly()
    {
        var player = HourglassPlayer();
        Assert.Equal(1f, player.lookSpeed);
        player.OverrideLookSpeed(0.5f);
        Assert.Equal(0.5f, player.lookSpeed);
    }

    [Fact]
    public void SettingsAtFalseKeepTheGamesBehaviour()
    {
        // These entries are static and shared by every test, so the finally block sets them back
        // to true. Otherwise later tests would see the game's behaviour. xUnit runs tests of one
        // class one at a time, so no other test reads them meanwhile.
        CameraFixPlugin.CrystalBallNoCameraOverride.Value = false;
        CameraFixPlugin.HourglassNoLookSpeedSlow.Value = false;
        try
        {
            Assert.True(CameraInBall(true));
            Assert.Equal(0.2f, HourglassPlayer().lookSpeed);
        }
        finally
        {
            CameraFixPlugin.CrystalBallNoCameraOverride.Value = true;
            CameraFixPlugin.HourglassNoLookSpeedSlow.Value = true;
        }
    }
}
