using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    private static void ToTitle()
    {
        Play.Start("Preloader");
        while (Play.Scene != "Title")
        {
            Host.Step();
        }
    }

    private static Camera General => ServiceLocator.Camera.GetCameraByType(CameraType.General);

    [Fact]
    public void AniKickerBlanksItsSpriteThenPlaysALoopAfterItsDelay()
    {
        ToTitle();
        Host.Step();
        SpriteRenderer torch = Play.Find<SpriteRenderer>("Torch");
        Assert.Null(torch.sprite);

        Play.Wait(0.5f);
        Assert.Equal("Burn_0", torch.sprite.name);
        Host.Step(8);
        Assert.Equal("Burn_1", torch.sprite.name);
        Host.Step(8);
        Assert.Equal("Burn_0", torch.sprite.name);
    }

    [Fact]
    public void SpriteAnimationTransitionCompletesWhenItsOneShotAnimationEnds()
    {
        Play.ToClassSelect();
        var wipe = Play.Find<CameraTransitionObject_SpriteAnimation>("Wipe");
        FieldInfo state = typeof(CameraTransitionObject).GetField("state", BindingFlags.Instance | BindingFlags.NonPublic);

        ServiceLocator.Transition.StartTransition(TransitionType.FadeOut, 0.5f);
        Host.Step(14);
        Assert.Equal(CameraTransitionObject.State.Activating, state.GetValue(wipe));
        Assert.Equal("WipeIn_1", wipe.sprite.sprite.name);
        Host.Step(3);
        Assert.Equal(CameraTransitionObject.State.Active, state.GetValue(wipe));

        ServiceLocator.Transition.StartTransition(TransitionType.FadeIn, 0.5f);
        Host.Step(14);
        Assert.True(wipe.sprite.enabled);
        Host.Step(3);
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
        Transform child = renderer.transform;

        sprite.PlayAnimation("Run", true);
        Assert.Equal("Run_0", renderer.sprite.name);
        sprite.PlayAnimation("Missing", true);
        Assert.Equal("Run_0", renderer.sprite.name);

        sprite.FlashColor(Color.red, Color.white, 0.2f);
        Play.Wait(0.1f);
        Assert.NotEqual(Color.white, renderer.material.GetColor("_Color"));
        Play.Wait(0.15f);
        Assert.Equal(Color.white, renderer.material.GetColor("_Color"));
        Assert.Equal(Color.clear, renderer.material.GetColor("_Shine"));

        sprite.SetColor(Color.black, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(Color.black, renderer.color);
        sprite.ResetToOriginalColor();
        Assert.Equal(Color.white, renderer.color);

        Vector3 home = child.localPosition;
        sprite.PlayShake(5f, 0.2f);
        Host.Step(3);
        Assert.NotEqual(home, child.localPosition);
        Play.Wait(0.2f);
        Assert.Equal(home, child.localPosition);

        sprite.MoveToPosition(new Vector3(28, -2), 10f);
        Play.Wait(0.25f);
        Assert.Equal(new Vector3(28, -2), charger.transform.position);
        sprite.MoveToHome(10f);
        Play.Wait(0.25f);
        Assert.Equal(new Vector3(30, -2), charger.transform.position);

        sprite.RotateSpriteZ(90f, 0.5f);
        sprite.SetScale(2f, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(90f, child.rotation.eulerAngles.z, 3);
        Assert.Equal(new Vector3(2, 2, 1), child.localScale);
        sprite.RevertScale(0f);
        Assert.Equal(Vector3.one, child.localScale);

        sprite.FlipSprite();
        Assert.True(renderer.flipX && renderer.flipY);
        sprite.SetSpriteFlip();
        Assert.False(renderer.flipX || renderer.flipY);
    }

    [Fact]
    public void CameraServiceMovesZoomsShakesAndFlashes()
    {
        ToTitle();
        Play.Wait(0.1f);
        Assert.Equal(new Vector3(0, 0, -10), General.transform.position);
        ICameraService cameras = ServiceLocator.Camera;

        cameras.MoveCameraToPosition(CameraType.UI, new Vector3(4, -100), 0.5f);
        cameras.SetCameraZoom(CameraType.General, 2f, 0.5f);
        Play.Wait(0.55f);
        Assert.Equal(new Vector3(4, -100, -10), cameras.GetCameraByType(CameraType.UI).transform.position);
        Assert.Equal(2.5f, General.orthographicSize, 3);
        cameras.MoveCameraToHome(CameraType.UI, 0f);
        cameras.SetCameraZoomToHome(CameraType.General, 0f);
        Assert.Equal(new Vector3(0, -100, -10), cameras.GetCameraByType(CameraType.UI).transform.position);
        Assert.Equal(5f, General.orthographicSize, 3);

        cameras.ShakeAllCamerasForTimeWithPower(2f, 0.3f);
        Host.Step(3);
        Assert.NotEqual(new Vector3(0, 0, -10), General.transform.position);
        Play.Wait(0.3f);
        Assert.Equal(new Vector3(0, 0, -10), General.transform.position);

        SpriteRenderer flash = Play.Find<SpriteRenderer>("Flash");
        cameras.FlashCameraToColorWithTime(Color.white, 0.4f);
        Play.Wait(0.2f);
        Assert.NotEqual(Color.clear, flash.color);
        Play.Wait(0.25f);
        Assert.Equal(Color.clear, flash.color);

        Assert.False(cameras.SetCameraActiveByType(CameraType.UI, false).enabled);
        Assert.False(cameras.GetCameraActiveByType(CameraType.UI));
    }

    [Theory]
    [InlineData(1920, 1200, 5.6f, 2.5f)]
    [InlineData(1920, 1080, 5f, 2f)]
    public void TitleFitsTheCameraAndLogoToTheScreenShape(int width, int height, float size, float logoY)
    {
        ToTitle();
        Screen.width = width;
        Screen.height = height;
        Play.Wait(0.1f);

        Assert.Equal(size, General.orthographicSize);
        Assert.InRange(Play.Find<Transform>("Logo").position.y, logoY, logoY + 0.3f);
        Assert.Equal(new Vector3(0, size), ServiceLocator.Coordinate.GetCoordinate(ScreenCoordinate.WorldSpaceTop));
    }

    [Fact]
    public void ScenePropsBounceFollowCurvesSlideReadAndQuit()
    {
        ToTitle();
        Play.Wait(0.6f);
        Assert.InRange(Play.Find<Transform>("Logo").position.y, 2f, 2.3f);
        SuperTextMesh prompt = Play.Find<SuperTextMesh>("Prompt");
        Assert.False(prompt.shown);
        Play.Wait(0.5f);
        Assert.True(prompt.shown && prompt.text == "Press Enter");
        Play.Press(KeyCode.Escape);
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
        Assert.Equal(new Vector3(14, 5), bird.position);
        Play.Wait(20f);
        Assert.Equal(new Vector3(-10, -4.5f), Play.Find<Transform>("Ground").position);
    }
}
