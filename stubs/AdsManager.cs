// Stand-in for the game's ad service: each call prints what it was asked and shows no ad. A test ad
// is always ready as a rewarded video.
using UnityEngine;

public class AdsManager : Singleton<AdsManager>
{
    void Show(string member) => print("[ads] " + member);

    public void OnLoadingGameplay() => Show("OnLoadingGameplay");
    public void HideBanner() => Show("HideBanner");
    public void OnGameComplete() => Show("OnGameComplete");
    public void OnGamePause() => Show("OnGamePause");
    public void OnReplayButton() => Show("OnReplayButton");
    public void OnMainMenuButton() => Show("OnMainMenuButton");
    public void OnGameFail() => Show("OnGameFail");
    public bool HasRewardedVideo() => true;
    public void ShowRewardedVideo(int amount, string placement) => Show("ShowRewardedVideo");
}
