// Stand-in for the AdMob banner plug-in (an ad service these machines lack): it keeps the banner's state for the host to read.
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd
{
    public enum AdLayout { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }

    public enum BannerAdType { Banner, LargeBanner, SmartBanner }

    public enum TagForChildrenDirectedTreatment { Unset, Yes, No }

    static readonly AdmobAd instance = new AdmobAd();

    public BannerAdType Type;
    public Vector2 Size;
    public AdLayout Layout;
    public int Top;
    public int Left;
    public Vector2 Offset;
    public bool Loaded;
    public bool Shown;
    public Dictionary<string, string> Extras;
    public TagForChildrenDirectedTreatment TagForChildren;
    public int Refreshes;

    public static AdmobAd Instance() { return instance; }

    public void LoadBannerAd(BannerAdType bannerAdType, AdLayout adLayout) { LoadBannerAd(bannerAdType, adLayout, new Vector2(), false); }
    public void LoadBannerAd(BannerAdType bannerAdType, AdLayout adLayout, bool hide) { LoadBannerAd(bannerAdType, adLayout, new Vector2(), hide); }
    public void LoadBannerAd(BannerAdType bannerAdType, AdLayout adLayout, Vector2 offset, bool hide) { LoadBannerAd(bannerAdType, adLayout, offset, hide, null); }
    public void LoadBannerAd(BannerAdType bannerAdType, AdLayout adLayout, Vector2 offset, bool hide, Dictionary<string, string> extras) { LoadBannerAd(bannerAdType, adLayout, offset, hide, extras, TagForChildrenDirectedTreatment.Unset); }
    public void LoadBannerAd(BannerAdType bannerAdType, int top, int left) { LoadBannerAd(bannerAdType, top, left, false); }
    public void LoadBannerAd(BannerAdType bannerAdType, int top, int left, bool hide) { LoadBannerAd(bannerAdType, top, left, hide, null, TagForChildrenDirectedTreatment.Unset); }
    public void LoadBannerAd(Vector2 adSize, AdLayout adLayout) { LoadBannerAd(adSize, adLayout, new Vector2(), false, null, TagForChildrenDirectedTreatment.Unset); }

    public void LoadBannerAd(BannerAdType bannerAdType, AdLayout adLayout, Vector2 offset, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagForChildren)
    {
        Load(bannerAdType, new Vector2(), hide, extras, tagForChildren);
        Layout = adLayout;
        Offset = offset;
    }

    public void LoadBannerAd(BannerAdType bannerAdType, int top, int left, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagForChildren)
    {
        Load(bannerAdType, new Vector2(), hide, extras, tagForChildren);
        Top = top;
        Left = left;
    }

    public void LoadBannerAd(Vector2 adSize, AdLayout adLayout, Vector2 offset, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagForChildren)
    {
        Load(BannerAdType.Banner, adSize, hide, extras, tagForChildren);
        Layout = adLayout;
        Offset = offset;
    }

    void Load(BannerAdType bannerAdType, Vector2 adSize, bool hide, Dictionary<string, string> extras, TagForChildrenDirectedTreatment tagForChildren)
    {
        Type = bannerAdType;
        Size = adSize;
        Loaded = true;
        Shown = !hide;
        Extras = extras;
        TagForChildren = tagForChildren;
    }

    public void RepositionBannerAd(AdLayout adLayout) { Layout = adLayout; }

    public void RepositionBannerAd(AdLayout adLayout, int top, int left)
    {
        Layout = adLayout;
        Top = top;
        Left = left;
    }

    public void ShowBannerAd() { Shown = true; }
    public void HideBannerAd() { Shown = false; }
    public void DestroyBannerAd() { Loaded = Shown = false; }
    public void RefreshBannerAd() { Refreshes++; }
    public bool IsAdEnabled() { return Loaded; }
}
