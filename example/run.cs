/*
 * Starts the plugin as its host would, then prints whether StateActive set cameraInBall for a
 * locally held and a free crystal ball, and the player's look speed during the hourglass and after
 * OverrideLookSpeed.
 */
#:project ../src/CameraFix.csproj
#:property PublishAot=false
using CameraFix;
using UnityEngine;

// The host's part: BepInEx adds the plugin to a GameObject, so Unity calls its Awake.
new GameObject().AddComponent<CameraFixPlugin>();

var held = new GameObject().AddComponent<CrystalBallValuable>();
// Only this ball gets a PhysGrabObject, so the free ball below has no grab component at all.
held.gameObject.AddComponent<PhysGrabObject>().grabbedLocal = true;
held.StateActive();
var free = new GameObject().AddComponent<CrystalBallValuable>();
free.StateActive();
Console.WriteLine($"camera in ball: held {held.cameraInBall}, free {free.cameraInBall}");

var glass = new GameObject().AddComponent<ValuableWizardTimeGlass>();
var player = glass.player = new GameObject().AddComponent<PlayerController>();
glass.StateActive();
var during = player.lookSpeed;
player.OverrideLookSpeed(0.5f);
Console.WriteLine($"look speed: during hourglass {during}, outside it {player.lookSpeed}");
