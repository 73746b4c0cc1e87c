using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RotationTests
{
    [Fact]
    public void TargetsTurnThroughThePlayerLoop()
    {
        PlayerLoop.loader = scene => { };
        Application.LoadLevel(0);
        Time.timeScale = 1;
        var perStep = new GameObject("perStep").AddComponent<roationscript>();
        var perFrame = new GameObject("perFrame").AddComponent<RotaionScript3>();
        var swing = new GameObject("swing").AddComponent<RotationScript>();
        swing.endMarker = 90;
        swing.rotSpeed = 0.999f;

        PlayerLoop.Frame(0.1f);

        // Five fixed steps in a tenth of a second, one Update.
        Assert.Equal(4f, perStep.transform.eulerAngles.z, 3);
        Assert.Equal(0.8f, perFrame.transform.eulerAngles.z, 3);
        // The first step ends the sweep at 89.91 and swaps the markers; the next steps swing back.
        Assert.Equal(90f, swing.startMarker);
        Assert.Equal(0f, swing.endMarker);
        Assert.Equal(90f - 90f * 3 * 0.002f, swing.transform.eulerAngles.z, 3);
    }
}
