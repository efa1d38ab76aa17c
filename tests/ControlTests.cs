/*
 * Checks the camera, joystick, character, camera-rig, restarter, path-gizmo and screen-button
 * scripts in small scenes. Rig resets the host and builds a tagged main camera 20 units up with
 * the given rotation, plus whatever each test adds, all inside one build. Tests set axes, buttons
 * and touches on the host, step frames, and compare transforms, PlayerPrefs and scene-load counts.
 * A Host.Frame lasts 1/60 s, as the platformer's 10/60 step shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using Xunit;

public class ControlTests
{
    // A small rig: the main camera and whatever the test adds, awake once all stand.
    static Camera Rig(Quaternion view, System.Action build)
    {
        Host.Reset();
        Camera camera = null;
        Host.Build(() =>
        {
            // The MainCamera tag is what Camera.main looks for.
            camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 20, 0);
            camera.transform.rotation = view;
            build();
        });
        return camera;
    }

    [Fact]
    public void CameraTurnsAQuarterAboutItsOwnUpAndFourWayControllerMovesTowardTheStickAsTheCameraSees()
    {
        camrotate turner = null;
        CustomJoystick.FourWayController mover = null;
        Camera camera = Rig(Quaternion.Euler(45, 0, 0), () =>
        {
            turner = new GameObject("turner").AddComponent<camrotate>();
            mover = new GameObject("mover").AddComponent<CustomJoystick.FourWayController>();
        });
        // A stick at 0.2 does not move the object at all.
        Host.Axis("Horizontal", 0.2f);
        Host.Frame();
        Assert.Equal(Vector3.zero, mover.transform.position);
        // A full stick moves it 0.5 in x in one frame.
        Host.Axis("Horizontal", 1f);
        Host.Frame();
        Assert.Equal(0.5f, mover.transform.position.x, 3);

        // The saved turn state starts at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("camera"));
        // One turn adds 90° about the camera's own up axis, after its 45° pitch, and flips the
        // saved state to 0.
        turner.camrotation();
        Assert.True(Quaternion.Angle(Quaternion.Euler(45, 0, 0) * Quaternion.Euler(0, 90, 0), camera.transform.localRotation) < 0.01f);
        Assert.Equal(0, PlayerPrefs.GetInt("camera"));
        // After the turn, the same rightward stick moves the object along −z, as the turned camera
        // sees it.
        Host.Axis("Horizontal", 1f);
        Host.Frame();
        Assert.Equal(-0.5f, mover.transform.position.z, 3);
        // After mover.camrotation and a second turn the camera has turned 270° in all, and the
        // state is back at 1.
        mover.camrotation();
        turner.camrotation();
        Assert.True(Quaternion.Angle(Quaternion.Euler(45, 0, 0) * Quaternion.Euler(0, 270, 0), camera.transform.localRotation) < 0.01f);
        Assert.Equal(1, PlayerPrefs.GetInt("camera"));
    }

    [Fact]
    public void TouchpadTurnsTheOriginAndTheConstraintKeepsPitchWithinItsLimits()
    {
        Transform origin = null, pitched = null;
        Rig(Quaternion.identity, () =>
        {
            origin = new GameObject("origin").transform;
            new GameObject("touchpad").AddComponent<Examples.Scenes.TouchpadCamera.RotateCamera>().OriginTransform = origin;
            pitched = new GameObject("pitched").AddComponent<Examples.Scenes.TouchpadCamera.RotationConstraint>().transform;
        });
        // A full stick turns the origin 0.25° per frame.
        Host.Axis("Horizontal", 1f);
        Host.Frame();
        Assert.Equal(0.25f, origin.localEulerAngles.y, 3);
        // Pitch is held within ±15°: 40° becomes 15°, −40° becomes 345° (that is −15°), and 10° is
        // left alone.
        pitched.localRotation = Quaternion.AngleAxis(40, Vector3.right);
        Host.Frame();
        Assert.Equal(15f, pitched.localEulerAngles.x, 2);
        pitched.localRotation = Quaternion.AngleAxis(-40, Vector3.right);
        Host.Frame();
        Assert.Equal(345f, pitched.localEulerAngles.x, 2);
        pitched.localRotation = Quaternion.AngleAxis(10, Vector3.right);
        Host.Frame();
        Assert.Equal(10f, pitched.localEulerAngles.x, 2);
    }

    [Fact]
    public void ThirdPersonCharacterMovesAndFacesAlongTheCameraWithGravity()
    {
        ThidPersonExampleController hero = null;
        // The controller has a CharacterController on its object once built.
        Rig(Quaternion.identity, () => hero = new GameObject("hero").AddComponent<ThidPersonExampleController>());
        Assert.NotNull(hero.GetComponent<CharacterController>());
        Host.Axis("Horizontal", 0.5f);
        Host.Frame();
        // In one 1/60 s frame at half stick, x grows by 10/60 and y drops by 9.81/60, that is 10
        // and 9.81 units a second. The character turns to face +x.
        Assert.Equal(10f / 60, hero.transform.position.x, 4);
        Assert.Equal(-9.81f / 60, hero.transform.position.y, 4);
        Assert.Equal(1f, hero.transform.forward.x, 3);
    }

    [Fact]
    public void PlatformerJumpIsLatchedUntilTheNextPhysicsStep()
    {
        UnityStandardAssets.Copy._2D.Platformer2DUserControl player = null;
        Rig(Quaternion.identity, () => player = new GameObject("player").AddComponent<UnityStandardAssets.Copy._2D.Platformer2DUserControl>());
        // Worked: with a full stick and maxSpeed 10, Move shifts x by 1 × 10 × 1/60 in the first
        // frame, but y stays 0 because the jump is not passed on yet.
        Host.Axis("Horizontal", 1f);
        Host.Button("Jump");
        Host.Frame();
        Assert.Equal(10f / 60, player.transform.position.x, 4);
        Assert.Equal(0f, player.transform.position.y);
        // The jump is held until a later physics step, where Move adds jumpHeight 1 to y.
        Host.Frame();
        Host.Frame();
        Assert.Equal(1f, player.transform.position.y);
    }

    /// <summary>
    /// Exposes the rig's protected camera and pivot fields to the test.
    /// </summary>
    class Rigged : PivotBasedCameraRig
    {
        public Transform Cam => m_Cam;
        public Transform Pivot => m_Pivot;
    }

    [Fact]
    public void CameraRigFindsItsCameraAndPivot()
    {
        Rigged rig = null;
        Transform pivot = null;
        Host.Reset();
        Host.Build(() =>
        {
            rig = new GameObject("rig").AddComponent<Rigged>();
            pivot = new GameObject("pivot").transform;
            pivot.parent = rig.transform;
            new GameObject("camera").AddComponent<Camera>().transform.parent = pivot;
        });
        // The rig finds the pivot as its child and the camera below the pivot.
        Assert.Equal(pivot, rig.Pivot);
        Assert.Equal("camera", rig.Cam.name);
    }

    [Fact]
    public void RestarterReloadsWhenThePlayerEntersAndPathsDrawTheirWaypoints()
    {
        Host.Reset();
        int loads = 0;
        // Counts every scene load that follows.
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        GameObject player = null, rock = null;
        pathManager path = null;
        Host.Build(() =>
        {
            var trigger = new GameObject("trigger");
            trigger.AddComponent<BoxCollider2D>().isTrigger = true;
            trigger.AddComponent<UnityStandardAssets._2D.Restarter>();
            rock = new GameObject("rock");
            rock.AddComponent<BoxCollider2D>();
            // The player starts at x 5, clear of the trigger at the origin.
            player = new GameObject("player") { tag = "Player" };
            player.transform.position = new Vector3(5, 0, 0);
            player.AddComponent<BoxCollider2D>();
            path = new GameObject("path").AddComponent<pathManager>();
            path.waypoints = Enumerable.Range(0, 3).Select(i => new GameObject("waypoint" + i).transform).ToArray();
        });
        // The rock overlaps the trigger but has no Player tag, so nothing reloads.
        Host.Frame();
        Assert.Equal(0, loads);
        player.transform.position = new Vector3(0.5f, 0, 0);
        // In forward mode every path gizmo line is green.
        Assert.Equal(Color.green, Host.DrawGizmos().Select(l => l.color).Distinct().Single());
        path.reverseMode = true;
        // In reverse mode two red lines show, one for each segment between the three waypoints.
        Assert.Equal(2, Host.DrawGizmos().Count(l => l.color.Equals(Color.red)));
        // On the frame after the player has moved into the trigger, the scene loads once.
        Host.Frame();
        Assert.Equal(1, loads);
    }

    [Fact]
    public void ButtonsShiftForTheScreenRatioAndInputManagerNamesTheTappedOne()
    {
        GameObject button = null;
        Camera camera = Rig(Quaternion.identity, () =>
        {
            button = new GameObject("btn");
            button.transform.localPosition = new Vector3(2, 1, 0);
            button.AddComponent<BoxCollider>();
            button.AddComponent<fixButtonPositionOnAllResolutions>();
        });
        // Worked: the expected x assumes a 1920 by 1080 screen. 1920/1080 ≈ 1.778; minus 1.67 that
        // gives ≈ 0.108, and times 3.4 ≈ 0.367. The button therefore moves from 2 to about 2.367.
        Host.Frame();
        Assert.Equal(2f + (1920f / 1080f - 1.67f) * 3.4f, button.transform.localPosition.x, 3);
        // A touch on the button makes GetInput true for its name and for no other.
        Host.Touch(camera.WorldToScreenPoint(button.transform.position));
        Assert.True(InputManager.GetInput("btn"));
        Assert.False(InputManager.GetInput("other"));
        // The next frame clears it again.
        Host.Frame();
        Assert.False(InputManager.GetInput("btn"));
    }
}
