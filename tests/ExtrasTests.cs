/*
 * Exercises features at the edge of the app through the shared test harness: the Facebook test
 * scene's login, sharing and image saving, the AR scene lifecycle with its reflection probe and
 * editor-only gizmo, and JSON mapping of PlayStream event models. Each test drives the app with
 * text commands through Run, then checks scene objects, counts of written files and the log text
 * that Run returns.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using PlayFab.PlayStreamModels;
using UnityEngine;
using Xunit;

public class ExtrasTests : AppTest
{
    [Fact]
    public void FacebookTestSceneWritesAnswersIntoItsDebugTextAndSavesImages()
    {
        Run("load FBTestScene");
        FBTestingScript fb = Find<FBTestingScript>();
        Assert.False(FB.IsLoggedIn);
        Run("click CallFBLogin");
        // The login answer goes onto the second line of the debug text (index 1), so the first
        // line is skipped.
        Assert.StartsWith("Success Response", fb.debugText.text.Split('\n')[1]);
        Run("click ShareLinkFb");
        Assert.Contains("have publish actions", fb.debugText.text);
        // Sharing writes one file under "Facebook"; the newer publish path adds a second only
        // after the 5 second wait.
        Assert.Equal(1, Files("Facebook"));
        Run("click NewPublishWay", "wait 5");
        Assert.Equal(2, Files("Facebook"));

        Run("click SaveImageToGallery", "click SaveImageToDict");
        Assert.Equal(2, Files("Gallery"));
        Assert.Contains("file:///Users/AlraRo/Documents/LifeSim.jpg", Run("key M"));
    }

    [Fact]
    public void ArSceneTurnsTheProbeOffCleanerLogsScenesAndGizmoDrawsInEditor()
    {
        // The gizmo only draws in the editor, so the flag is raised here and lowered in finally,
        // so that a failed assertion cannot leak editor mode into other tests.
        Application.isEditor = true;
        try
        {
            string log = Run("click OnArButtonClick");
            Assert.Contains("SceneLoaded Called", log);
            Assert.False(Active("GeneralReflectionProbe"));
            // The gizmo is logged as a red sphere of radius 0.05 at (0, 1, 0).
            Assert.Contains("sphere at (0.00, 1.00, 0.00) radius 0.05 RGBA(1.000, 0.000, 0.000, 1.000)", log);
            Assert.Contains("SceneUnloaded Called", Run("click BackButtonExit"));
            Assert.True(Active("GeneralReflectionProbe"));
        }
        finally
        {
            Application.isEditor = false;
        }
    }

    [Fact]
    public void PlayStreamEventJsonFillsItsModel()
    {
        var changed = JsonConvert.DeserializeObject<TitleLimitChangedEventData>(
            "{\"EventName\":\"title_limit_changed\",\"TitleId\":\"T1\",\"LimitId\":\"L1\",\"Unit\":\"Count\",\"Value\":5}");
        Assert.Equal("title_limit_changed", changed.EventName);
        Assert.Equal(MetricUnit.Count, changed.Unit);
        Assert.Equal(5, changed.Value);
        // Fields absent from the JSON stay null on the model.
        Assert.Null(changed.PreviousValue);
        Assert.Null(changed.PriceUSD);

        // With Value and Unit missing, Value falls back to 0 while Unit stays null, so only Unit
        // is nullable.
        var exceeded = JsonConvert.DeserializeObject<TitleExceededLimitEventData>("{\"LimitId\":\"L2\"}");
        Assert.Equal(0, exceeded.Value);
        Assert.Null(exceeded.Unit);
    }
}
