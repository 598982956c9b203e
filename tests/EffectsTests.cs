/*
 * Checks visual effects frame by frame: sprite animation timing, a camera transition's states, a
 * battler sprite's tweens, the camera service's moves, zooms, shakes and flashes, the title's fit
 * to screen height, and props that bounce, follow curves and slide. ToTitle steps frames until the
 * Title scene is active, and AssertShakesBothWays samples an offset after each of ten steps. The
 * step counts imply 60 steps to a second, since sixty steps reach the middle of a two-second
 * curve.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    private static void ToTitle()
    {
        // The loop has no cap, so it never ends if Title never becomes the active scene.
        Play.Start("Preloader");
        while (Play.Scene != "Title")
        {
            Host.Step();
        }
    }

    /// <summary>
    /// The camera is looked up anew on each use, so it follows whatever the service returns after a
    /// scene load.
    /// </summary>
    private static Camera General => ServiceLocator.Camera.GetCameraByType(CameraType.General);

    /// <summary>Over ten frames, the offset from home goes both ways on each axis.</summary>
    private static void AssertShakesBothWays(System.Func<Vector3> offset)
    {
        var offsets = new List<Vector3>();
        for (int i = 0; i < 10; i++)
        {
            Host.Step();
            offsets.Add(offset());
        }
        // An offset of exactly zero counts for neither side, so a shake needs real samples
        // strictly below and above zero on both x and y.
        Assert.True(offsets.Exists(o => o.x < 0) && offsets.Exists(o => o.x > 0) && offsets.Exists(o => o.y < 0) && offsets.Exists(o => o.y > 0));
    }

    [Fact]
    public void AniKickerBlanksItsSpriteThenPlaysALoopAfterItsDelay()
    {
        ToTitle();
        Host.Step();
        SpriteRenderer torch = Play.Find<SpriteRenderer>("Torch");
        // Right after the title appears, the torch shows no sprite until its delay has passed.
        Assert.Null(torch.sprite);

        Play.Wait(0.5f);
        Assert.Equal("Burn_0", torch.sprite.name);
        Host.Step(8);
        // Each animation frame holds for 8 steps, and the loop has two frames, so it returns to
        // Burn_0 after sixteen steps.
        Assert.Equal("Burn_1", torch.sprite.name);
        Host.Step(8);
        Assert.Equal("Burn_0", torch.sprite.name);
    }

    [Fact]
    public void SpriteAnimationTransitionCompletesWhenItsOneShotAnimationEnds()
    {
        Play.ToClassSelect();
        var wipe = Play.Find<CameraTransitionObject_SpriteAnimation>("Wipe");
        // The state is private to the base CameraTransitionObject, so it is read through
        // reflection.
        FieldInfo state = typeof(CameraTransitionObject).GetField("state", BindingFlags.Instance | BindingFlags.NonPublic);

        ServiceLocator.Transition.StartTransition(TransitionType.FadeOut, 0.5f);
        Host.Step(14);
        // At 60 steps a second, 14 steps is about 0.23 seconds, well short of the 0.5-second fade,
        // so the state follows the one-shot animation rather than the duration.
        Assert.Equal(CameraTransitionObject.State.Activating, state.GetValue(wipe));
        Assert.Equal("WipeIn_1", wipe.sprite.sprite.name);
        Host.Step(3);
        // Three steps later the animation has ended, and that end is what switches the transition
        // to Active.
        Assert.Equal(CameraTransitionObject.State.Active, state.GetValue(wipe));

        ServiceLocator.Transition.StartTransition(TransitionType.FadeIn, 0.5f);
        Host.Step(14);
        Assert.True(wipe.sprite.enabled);
        Host.Step(3);
        // The fade-in hides the wipe sprite once its animation ends and returns the state to Idle.
        Assert.False(wipe.sprite.enabled);
        Assert.Equal(CameraTransitionObject.State.Idle, state.GetValue(wipe));
    }

    [Fact]
    public void BattlerSpriteAnimatesFlashesFadesShakesMovesTurnsScalesAndFlips()
    {
        Play.Start("TestPreloader");
        Play.Wait(2f);
        Battler charger = Play.Enemy("Charger");
        IBattlerSprite sprite = charger.sprite;
        SpriteRenderer renderer = sprite.GetSpriteRenderer();
        Transform child = sprite.GetSpriteTransform();
        // The sprite transform that tweens move is the renderer's own transform.
        Assert.Same(renderer.transform, child);

        sprite.PlayAnimation("Run", true);
        Assert.Equal("Run_0", renderer.sprite.name);
        sprite.PlayAnimation("Missing", true);
        // An unknown animation name leaves the current frame as it was.
        Assert.Equal("Run_0", renderer.sprite.name);

        sprite.FlashColor(Color.red, Color.white, 0.2f);
        Play.Wait(0.1f);
        Assert.NotEqual(Color.white, renderer.material.GetColor("_Color"));
        Play.Wait(0.15f);
        // The 0.2-second flash has ended by 0.25 seconds, with the color back to white and the
        // shine cleared.
        Assert.Equal(Color.white, renderer.material.GetColor("_Color"));
        Assert.Equal(Color.clear, renderer.material.GetColor("_Shine"));

        sprite.SetColor(Color.black, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(Color.black, renderer.color);
        sprite.ResetToOriginalColor();
        // ResetToOriginalColor applies at once, without waiting for a tween.
        Assert.Equal(Color.white, renderer.color);

        Vector3 home = child.localPosition;
        sprite.PlayShake(5f, 0.2f);
        // Ten steps, about 0.17 seconds, fall inside the 0.2-second shake.
        AssertShakesBothWays(() => child.localPosition - home);
        Play.Wait(0.2f);
        Assert.Equal(home, child.localPosition);

        sprite.StartSway();
        Play.Wait(0.5f);
        Assert.NotEqual(home.x, child.localPosition.x);
        sprite.StopSway();
        // StopSway snaps the sprite straight back to home.
        Assert.Equal(home, child.localPosition);

        sprite.MoveToPosition(new Vector3(28, -2), 10f);
        Play.Wait(0.25f);
        Assert.Equal(new Vector3(28, -2), charger.transform.position);
        sprite.MoveToHome(10f);
        Play.Wait(0.25f);
        // (30, -2) is the charger's home, the place it stood before the first move.
        Assert.Equal(new Vector3(30, -2), charger.transform.position);
        // Half way along a two-second curve: a quarter of each end and half the middle point.
        sprite.MoveToPositionOverTimeWithCurve(new Vector3(26, -2), new Vector3(28, 2), 2f);
        // Sixty steps make one second, the middle of the curve: x = 0.25·30 + 0.5·28 + 0.25·26 =
        // 28 and y = 0.25·-2 + 0.5·2 + 0.25·-2 = 0, with (30, -2) as the start.
        Host.Step(60);
        Assert.Equal(28f, charger.transform.position.x, 2);
        Assert.Equal(0f, charger.transform.position.y, 2);
        Play.Wait(1f);
        Assert.Equal(new Vector3(26, -2), charger.transform.position);

        sprite.RotateSpriteZ(90f, 0.5f);
        sprite.SetScale(2f, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(90f, child.rotation.eulerAngles.z, 3);
        sprite.RotateSpriteZ(45f, 0f);
        // A duration of zero sets the angle at once.
        Assert.Equal(45f, child.rotation.eulerAngles.z, 3);
        sprite.ResetRotation(0f);
        Assert.Equal(0f, child.rotation.eulerAngles.z, 3);
        // SetScale(2) scales x and y only, leaving z at 1.
        Assert.Equal(new Vector3(2, 2, 1), child.localScale);
        sprite.RevertScale(0f);
        Assert.Equal(Vector3.one, child.localScale);

        sprite.FlipSprite();
        // FlipSprite flips both axes; SetSpriteFlip with no arguments clears both.
        Assert.True(renderer.flipX && renderer.flipY);
        sprite.SetSpriteFlip();
        Assert.False(renderer.flipX || renderer.flipY);
    }

    [Fact]
    public void CameraServiceMovesZoomsShakesAndFlashes()
    {
        ToTitle();
        Play.Wait(0.1f);
        ICameraService cameras = ServiceLocator.Camera;
        Transform ui = cameras.GetCameraByType(CameraType.UI).transform;

        cameras.MoveCameraToPosition(CameraType.UI, new Vector3(4, -100), 0.5f);
        cameras.SetCameraZoom(CameraType.General, 2f, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(new Vector3(4, -100, -10), ui.position);
        // A zoom of 2 halves the home size: 5 / 2 = 2.5.
        Assert.Equal(2.5f, General.orthographicSize, 3);
        cameras.MoveCameraToHome(CameraType.UI, 0f);
        cameras.SetCameraZoomToHome(CameraType.General, 0f);
        // The UI camera's home is (0, -100, -10), so going home only resets x.
        Assert.Equal(new Vector3(0, -100, -10), ui.position);
        Assert.Equal(5f, General.orthographicSize, 3);

        cameras.MoveZoomCamera(CameraType.General, new Vector3(2, 1, -10), 2f, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal((new Vector3(2, 1, -10), 2.5f), (General.transform.position, General.orthographicSize));
        cameras.MoveZoomCameraToHome(CameraType.General, 0.5f);
        Play.Wait(0.55f);
        // The combined move and zoom, and its return home, take the same 0.5 seconds for both
        // position and size.
        Assert.Equal((new Vector3(0, 0, -10), 5f), (General.transform.position, General.orthographicSize));

        // Where the camera stands becomes its home.
        Vector3 home = new Vector3(3, 1, -10);
        cameras.MoveCameraToPosition(CameraType.General, home, 0f);
        cameras.GetCameraControllerByType(CameraType.General).SetNewHomePosition();
        cameras.MoveCameraToPosition(CameraType.General, Vector3.zero, 0f);
        cameras.MoveCameraToHome(CameraType.General, 0f);
        Assert.Equal(home, General.transform.position);

        // A shake goes both ways on each axis around home, and ends there.
        cameras.ShakeAllCamerasForTimeWithPower(2f, 0.3f);
        AssertShakesBothWays(() => General.transform.position - home);
        // An overriding shake of the UI camera alone sends the general camera home at once.
        cameras.ShakeCamerasForTimeWithPower(new List<CameraType> { CameraType.UI }, 2f, 0.3f, true);
        Host.Step();
        Assert.Equal(home, General.transform.position);
        Assert.NotEqual(new Vector3(0, -100, -10), ui.position);
        Play.Wait(0.3f);
        // Once the 0.3-second override ends, the UI camera is back at its home.
        Assert.Equal(new Vector3(0, -100, -10), ui.position);
        cameras.ShakeAllCamerasForTimeWithPower(2f, 5f);
        Host.Step(2);
        cameras.StopCameraShake();
        Host.Step();
        // StopCameraShake puts the camera home within one frame, even though the shake had 5
        // seconds left.
        Assert.Equal(home, General.transform.position);

        SpriteRenderer flash = Play.Find<SpriteRenderer>("Flash");
        cameras.FlashCameraToColorWithTime(Color.white, 0.4f);
        Play.Wait(0.2f);
        Assert.NotEqual(Color.clear, flash.color);
        Play.Wait(0.25f);
        // The 0.4-second flash is clear again by 0.45 seconds.
        Assert.Equal(Color.clear, flash.color);
        cameras.FlashCameraToColorWithTime(Color.white, 1f);
        Play.Wait(0.2f);
        cameras.StopCameraFlash();
        Host.Step();
        // Stopping a flash partway clears it on the next frame.
        Assert.Equal(Color.clear, flash.color);

        // The title puts the camera back where it stands, wherever it was.
        ServiceLocator.Scene.LoadScene("Title");
        Play.Wait(1.6f);
        Assert.Equal(new Vector3(0, 0, -10), General.transform.position);
    }

    [Fact]
    public void TitleFitsTheCameraAndLogoToTheScreenShape()
    {
        ToTitle();
        Screen.height = 1200;
        Play.Wait(0.1f);
        // The camera fits screen height: 5.6 at 1200 pixels against 5 at 1080, and the world top
        // coordinate moves to y 5.6 with it.
        Assert.Equal(5.6f, General.orthographicSize);
        Assert.InRange(Play.Find<Transform>("Logo").position.y, 2.5f, 2.8f);
        Assert.Equal(new Vector3(0, 5.6f), ServiceLocator.Coordinate.GetCoordinate(ScreenCoordinate.WorldSpaceTop));

        Screen.height = 1080;
        // The title is reloaded so that the fit is worked out again for the new height.
        ServiceLocator.Scene.LoadScene("Title");
        Play.Wait(1.1f);
        Assert.Equal(5f, General.orthographicSize);
        Assert.InRange(Play.Find<Transform>("Logo").position.y, 2f, 2.3f);
    }

    [Fact]
    public void ScenePropsBounceFollowCurvesSlideReadAndQuit()
    {
        ToTitle();
        Transform logo = Play.Find<Transform>("Logo");
        Play.Wait(0.6f);
        float y = logo.position.y;
        Play.Wait(0.2f);
        Assert.NotEqual(y, logo.position.y);
        // The logo bobs: two samples 0.2 seconds apart differ, and both stay within 2 to 2.3.
        Assert.All(new[] { y, logo.position.y }, height => Assert.InRange(height, 2f, 2.3f));
        SuperTextMesh prompt = Play.Find<SuperTextMesh>("Prompt");
        Assert.False(prompt.shown);
        Play.Wait(0.5f);
        // The prompt is hidden at 0.6 seconds and shows "Press Enter" by 1.3 seconds.
        Assert.True(prompt.shown && prompt.text == "Press Enter");
        Play.Press(KeyCode.Escape);
        // Escape on the title asks the host to quit.
        Assert.True(Host.QuitRequested);

        Play.Start("TestPreloader");
        while (Play.Scene != "Forest1")
        {
            Host.Step();
        }
        Transform bird = Play.Find<Transform>("Bird");
        Play.Wait(1.5f);
        // Half way along the first curve, pulled down toward its middle point.
        Assert.InRange(bird.position.x, 5.9f, 6.1f);
        Assert.InRange(bird.position.y, 2.99f, 3.01f);
        Play.Wait(5f);
        // After 6.5 seconds in all, the bird rests at the end of its last curve.
        Assert.Equal(new Vector3(14, 5), bird.position);
        // Played again, it starts over from the first curve.
        bird.GetComponent<MoveObjectAlongCurve>().Play();
        Play.Wait(1.5f);
        Assert.InRange(bird.position.x, 5.9f, 6.1f);
        Play.Wait(20f);
        // Twenty more seconds leave the ground slid to its end point.
        Assert.Equal(new Vector3(-10, -4.5f), Play.Find<Transform>("Ground").position);
    }
}
