/*
 * The one AdManager, made on first use and kept across level loads. It loads an interstitial ad
 * through the ad plug-in's client and shows it; when the shown ad closes, the player goes on: the
 * current level starts again with what the player had at its start. With no ad loaded, the game
 * is over.
 */
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    const string adUnitId = "interstitial";

    static AdManager instance;

    IInterstitialClient interstitial;

    public static AdManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("AdManager");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<AdManager>();
            }
            return instance;
        }
    }

    public void loadAd()
    {
        interstitial = new InterstitialClient();
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.CreateInterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    public void showAd()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            PlayerPrefs.SetFloat("timeAtAd", Time.unscaledTime);
            interstitial.ShowInterstitial();
        }
        else
        {
            GameObject master = GameObject.FindGameObjectWithTag("MASTER");
            master.GetComponent<Init>().gameOverState = true;
        }
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
}
