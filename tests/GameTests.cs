/*
 * These tests check the start-up output and tutorial, how the cameras are set per platform, and
 * the main camera's sway around its target.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartUpShowsTheTutorialUntilTheFirstPress()
    {
        // Start is used rather than Ready, so the tutorial is still open and the start-up lines
        // are still in the output.
        Game game = Play.Start();

        Assert.Equal(1, Play.Heard("analytics: tracking started"));
        Assert.Equal(1, Play.Heard("ads: started"));
        Assert.Equal(1, Play.Heard("ads: banner shown"));
        Assert.True(Play.Shows("tutorial1"));
        Assert.False(InputManager.Instance.allowed);

        game.Click(400, 240);

        Assert.Empty(GUI.drawn);
        Assert.True(InputManager.Instance.allowed);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, false)]
    [InlineData(RuntimePlatform.Android, true)]
    public void PlatformsSetTheCameras(RuntimePlatform platform, bool mobile)
    {
        Game game = Play.Start(platform);
        GameObject mainCamera = game.Find("Main Camera");

        Assert.Equal(!mobile, game.Find("Text Camera").active);
        Assert.Equal(mobile, mainCamera.GetComponent<Camera>().orthographic);
        // A culling mask of -1 has every layer bit set and 0 has none, so the mobile main camera
        // is expected to render no layer.
        Assert.Equal(mobile ? 0 : -1, mainCamera.GetComponent<Camera>().cullingMask);
        Assert.Equal(!mobile, mainCamera.GetComponent<BloomAndFlares>().enabled);
        Assert.Equal(!mobile, game.Find("VisualControl").active);
        Assert.Equal(mobile, mainCamera.transform.position.x == 0);
    }

    [Fact]
    public void CameraSwaysAroundItsTargetWithinLimitsUntilSwayIsOff()
    {
        Game game = Play.Ready();
        Transform camera = game.Find("Main Camera").transform;
        CameraSubtleMove move = camera.GetComponent<CameraSubtleMove>();

        for (int i = 0; i < 100; i++)
        {
            game.Wait(0.02f);
            Vector3 angles = camera.eulerAngles;
            Vector3 p = camera.position;
            // The camera is expected to stay on a sphere of radius move.distance around the
            // origin.
            Assert.Equal(move.distance, System.Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z), 3);
            // Angles are folded into -180 to 180; for example, 350 gives 530 % 360 - 180 = -10.
            // Pitch (eulerAngles.x) is held to the y limits and yaw to the x limits, each with 5
            // degrees of slack.
            Assert.InRange((angles.x + 180) % 360 - 180, move.yMinLimit - 5, move.yMaxLimit + 5);
            Assert.InRange((angles.y + 180) % 360 - 180, move.xMinLimit - 5, move.xMaxLimit + 5);
        }
        Assert.NotEqual(0, camera.position.x);

        game.Press("swayButton");

        Assert.Equal("(0.0, 0.0, -10.0)", camera.position.ToString());
        Assert.Equal(0, camera.eulerAngles.y);
    }
}
