using System.Collections.Generic;
using Britenia;
using Britenia.AdObjects;
using Britenia.Utilities;
using UnityEngine;
using Xunit;

public class BriteniaTests : Scene
{
    [Fact]
    public void LoadAdReportsReadyOrErrorAndASecondLoadWarns()
    {
        Open("ads");
        Do("load");
        Assert.Equal(1, Count("log: OnAdError no ad for an empty placement ID"));
        Do("load p1", "load p1");
        // Open adds no effects, so entries 0 and 1 come from the empty load; from index 2, the
        // first load of p1 reaches the service and reports ready, and the repeat warns.
        Assert.Equal(new[] { "ad service: load p1", "log: OnAdReady", "warning: Ad is already ready" }, Host.Effects.GetRange(2, 3));
    }

    [Fact]
    public void StartAdFadesOutPlaysTheAdAndFadesBackInViewed()
    {
        Open("ads");
        Do("load p1", "wait 1", "start", "wait 1");
        // The screen stays fully faded out while the ad plays.
        Assert.True(Drew("quad alpha 1"));
        Assert.Contains("ad activity: p1 ad viewed in VR", Host.Effects);
        Assert.False(BriteniaSDK.Ads.IsAdReady);
        Do("wait 1.1");
        // The application resumes before OnAdComplete is logged, and nothing is left drawn once
        // the fade in ends.
        Assert.Equal(new[] { "application resumed", "log: OnAdComplete BillableCriteriaMet=True" }, Host.Effects.GetRange(Host.Effects.Count - 2, 2));
        Assert.Empty(Host.Drawn);
    }

    [Fact]
    public void LoadAndStartAreRefusedBeforeInitAndStartWithNoAdReady()
    {
        Open("ads");
        Do("start");
        Assert.Equal(new[] { "warning: Ad is not ready for playback" }, Host.Effects);
        // Set through reflection to put the SDK back into its state before init.
        typeof(BriteniaSDK).GetProperty("IsInit").SetValue(null, false);
        Do("load p1", "start");
        Assert.Equal(2, Count("warning: You must call init first"));
        Assert.DoesNotContain("ad service: load p1", Host.Effects);
    }

    [Fact]
    public void AReturnWithNoViewResultToConsumeIsNotBillable()
    {
        Open("ads");
        Do("load p1", "wait 1", "start", "wait 2");
        // Called by hand with no view result to consume, so the completion that follows is not
        // billable.
        BriteniaSDK.Ads.OnAdSceneFinished();
        Do("wait 1.1");
        Assert.Equal("log: OnAdComplete BillableCriteriaMet=False", Host.Effects[Host.Effects.Count - 1]);
    }

    [Fact]
    public void FetchedAdsCarryTheirDetailsAndLoadAsAPlaylist()
    {
        Open("ads");
        Ad[] fetched = null;
        BriteniaSDK.Ads.FetchAds("p2", 2, (ads, placement) => fetched = ads);
        Do("wait 0");
        Assert.Equal(new[] { "p2 app 1", "ad 2 of p2", "p2" }, new[] { fetched[0].AppName, fetched[1].AppDescription, fetched[1].AppFlags[0] });
        Assert.Equal(1, fetched[0].GetThumbnail(EThumbnailSize.Large).texture.width);
        // Sprite.pivot is in pixels, so a centred pivot on the 1-pixel-wide thumbnail gives x =
        // 0.5 × 1 = 0.5.
        Assert.Equal(new Vector2(0.5f, 0.5f), fetched[0].GetThumbnail(EThumbnailSize.Large).pivot);
        BriteniaSDK.Ads.LoadAd(fetched);
        Do("wait 0");
        Assert.Equal(new[] { "ad service: load a playlist of 2 ads", "log: OnAdReady" }, Host.Effects.GetRange(2, 2));
        string placement = null;
        // An empty placement ID still calls back, with an empty array and the empty ID.
        BriteniaSDK.Ads.FetchAds("", 1, (ads, placementID) => { fetched = ads; placement = placementID; });
        Do("wait 0");
        Assert.Empty(fetched);
        Assert.Equal("", placement);
    }

    [Fact]
    public void ClearPlacementHistoryReachesTheService()
    {
        Open("ads");
        Do("clear", "clear p2");
        Assert.Equal(new[] { "ad service: placement history cleared", "ad service: placement history of p2 cleared" }, Host.Effects);
    }

    [Fact]
    public void GameStateArrivesOnceAKeyMapped()
    {
        Open("ads");
        Do("state lives 3", "state speed 1.5", "state on true", "state name bob");
        Assert.Equal(new[] { "ad service: game state lives = 3 (int)", "ad service: game state speed = 1.5 (float)",
            "ad service: game state on = True (bool)", "ad service: game state name = \"bob\" (string)" }, Host.Effects);
    }

    [Fact]
    public void GameStateWrapsLargeUnsignedAndSendsLongAsText()
    {
        Open("ads");
        Dictionary<string, object> state = new Dictionary<string, object>();
        // uint.MaxValue, 4294967295, comes out as -1 once taken as an int.
        state["big"] = uint.MaxValue;
        state["long"] = 5L;
        state["double"] = 2.5;
        BriteniaSDK.Analytics.SetGameState(state);
        Assert.Equal(new[] { "ad service: game state big = -1 (int)", "ad service: game state long = \"5\" (string)",
            "ad service: game state double = 2.5 (float)" }, Host.Effects);
    }

    [Fact]
    public void FadesOutInAndClear()
    {
        Open("ads");
        Do("wait 1", "fade out", "wait 0.5");
        // Alpha 0.5 after 0.5 s fits a linear fade of 1 s.
        Assert.Equal(new[] { "quad alpha 0.5" }, Host.Drawn);
        Do("wait 0.6", "fade in", "wait 1.1");
        Assert.Empty(Host.Drawn);
        Do("fade clear");
        Assert.Null(GameObject.Find("Main Camera").GetComponent<ScreenFade>());
    }

    [Fact]
    public void ALevelLoadKeepsTheGameThreadAndFadesTheCameraIn()
    {
        Open("ads");
        GameObject thread = GameObject.Find("BriteniaGameThread");
        Do("wait 1", "level 2", "wait 0.5");
        Assert.Equal(2, Application.loadedLevel);
        // GameObject == compares references, so this checks that the same thread object survived
        // the level load.
        Assert.True(thread == GameObject.Find("BriteniaGameThread"));
        Assert.StartsWith("quad alpha 0.5", Host.Drawn[0]);
    }

    [Fact]
    public void PrefabIsMadeFromResourcesAFrameLaterAndAnUnknownOneIsNot()
    {
        Open("ads");
        AsyncPrefabFromResource.Instantiate("Cube");
        // Nothing is made until a frame has passed.
        Assert.Null(GameObject.Find("Cube(Clone)"));
        Do("wait 0");
        Assert.NotNull(GameObject.Find("Cube(Clone)"));
        Assert.Null(GameObject.Find("PrefabLoader"));
        Do("prefab Nope", "wait 0");
        Assert.Equal("log: resource ready", Host.Effects[Host.Effects.Count - 1]);
        Assert.Null(GameObject.Find("PrefabLoader"));
    }

    [Fact]
    public void GazingAtASmileyForItsTimeReportsItsScoreOnce()
    {
        Open("comfort");
        // Smiley5 is held only 0.5 s before looking away, so only Smiley1 reports.
        Do("gaze Smiley5", "wait 0.5", "away", "wait 1", "gaze Smiley1", "wait 2");
        Assert.Equal(new[] { "ad service: comfort score 1" }, Host.Effects);
    }

    [Fact]
    public void GazingAtAReasonFillsItsBarThenReportsItOnce()
    {
        Open("comfort");
        RectTransform bar = GameObject.Find("NauseaBar").GetComponent<RectTransform>();
        Do("gaze Nausea", "wait 0.25");
        Assert.InRange(bar.offsetMax.x, -270f, -250f);
        Do("wait 0.5");
        // The bar moved about 180 in 0.5 s, roughly 360 per second.
        Assert.InRange(bar.offsetMax.x, -90f, -70f);
        Do("away");
        // Looking away hides the bar.
        Assert.False(GameObject.Find("NauseaBar").GetComponent<UnityEngine.UI.Image>().enabled);
        Do("gaze Nausea", "wait 2");
        Assert.Equal(new[] { "ad service: comfort reason Nausea" }, Host.Effects);
        // After its single report the bar stays hidden.
        Assert.False(GameObject.Find("NauseaBar").GetComponent<UnityEngine.UI.Image>().enabled);
    }
}
