/*
 * Runs xUnit tests on a scene from Program.BuildScene, advancing it 0.1 seconds a frame and
 * checking shape spawning, the slider's effect, reset and the mouse-driven player. Each test reads
 * the shared GameObject.scene list to find the shapes, Star and Player by name.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class RollerTests
{
    private Roller game = Program.BuildScene();

    public RollerTests()
    {
        // The field initializer has already run BuildScene, which adds nothing to the static list,
        // so clearing it only drops objects left by earlier tests.
        GameObject.scene.Clear();
    }

    private GameObject[] Shapes(bool shown)
    {
        return GameObject.scene.Where(go => go.activeSelf == shown && (go.name == "Circle" || go.name == "Square")).ToArray();
    }

    private void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            game.Frame(0.1f);
        }
    }

    [Fact]
    public void ShapesShowOneAFrame()
    {
        Frames(1);
        // After one frame 239 Circle or Square objects are hidden; after 60 frames in all, 60 are
        // shown, one a frame.
        Assert.Equal(239, Shapes(false).Length);
        Frames(59);
        Assert.Equal(60, Shapes(true).Length);
        foreach (GameObject go in Shapes(true))
        {
            // Scale relative to 0.13 must lie near 0.5 to 0.8 or 1.0 to 1.5; a localScale.x of
            // 0.13 gives 1.
            float scale = go.transform.localScale.x / 0.13f;
            Assert.True(scale > 0.49f && scale < 0.81f || scale > 0.99f && scale < 1.51f);
            Color color = go.GetComponentInChildren<SpriteRenderer>().color;
            float[] channels = { color.r, color.g, color.b };
            Assert.Contains(1f, channels);
            Assert.Contains(150f / 255f, channels);
        }
        Frames(70);
        Assert.InRange(Shapes(true).Length, 70, 119);
    }

    [Fact]
    public void SliderSetsForceAndSpeed()
    {
        Frames(1);
        // The first frame turns the roller by 1 degree; after the slider is set to 40, the next
        // frame adds 2, giving 3.
        Assert.Equal(1f, game.roller.eulerAngles.z);
        game.sliderRotateSpeed.onValueChanged.Invoke(40f);
        Frames(1);
        Assert.Equal(40f, game.areaForce.forceMagnitude);
        Assert.Equal(3f, game.roller.eulerAngles.z);
    }

    [Fact]
    public void ResetStartsOver()
    {
        Frames(5);
        GameObject star = GameObject.scene.First(go => go.name == "Star");
        star.SetActive(true);
        game.btnReset.onClick.Invoke();
        Assert.False(star.activeSelf);
        Assert.Single(Shapes(true));
        Frames(2);
        Assert.Equal(2, Shapes(true).Length);
    }

    [Fact]
    public void PlayerPointFollowsMouse()
    {
        Input.mousePosition = new Vector3(460, 360, 10);
        Input.leftButtonHeld = true;
        Frames(1);
        GameObject player = GameObject.scene.First(go => go.name == "Player");
        // The camera stub maps (460, 360) to ((460 - 400) / 60, (360 - 300) / 60), which is (1,
        // 1); the expected z is 0, not the 10 passed in.
        Assert.Equal(new Vector3(1, 1, 0), player.transform.position);
        Input.leftButtonHeld = false;
        Frames(1);
        Assert.False(player.activeSelf);
    }
}
