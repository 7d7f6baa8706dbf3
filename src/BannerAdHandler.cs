/// <summary>
/// Static facade that forwards each banner call unchanged to the object returned by
/// AdmobAd.Instance(), so callers never hold a reference to it. It keeps no state of its own. Every
/// call fetches that object again through GetInstance. The LoadBannerAd overloads differ only in
/// which options they pass on: a BannerAdType or a Vector2 size, a named layout with or without an
/// offset or integer top/left values, a hide flag, an extras dictionary and a child-directed tag.
/// </summary>
public static class BannerAdHandler {
	public static void RepositionBannerAd (AdmobAd.AdLayout adLayout)
	{
		GetInstance ().RepositionBannerAd(adLayout);
	}
	
	/// <summary>
	/// The top and left values are passed through untouched, so how they combine with adLayout is
	/// decided entirely by AdmobAd.
	/// </summary>
	public static void RepositionBannerAd (AdmobAd.AdLayout adLayout, int top, int left)
	{
		GetInstance ().RepositionBannerAd(adLayout, top, left);
	}
	
	public static void HideBannerAd ()
	{
		GetInstance ().HideBannerAd();
	}
	
	public static void ShowBannerAd ()
	{
		GetInstance ().ShowBannerAd();
	}
	
	public static void DestroyBannerAd ()
	{
		GetInstance ().DestroyBannerAd ();
	}
	
	public static void RefreshBannerAd ()
	{
		GetInstance ().RefreshBannerAd ();
	}
	
	public static bool IsAdEnabled ()
	{
		return GetInstance ().IsAdEnabled ();
	}
	
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, AdmobAd.AdLayout adLayout)
	{
		GetInstance ().LoadBannerAd (bannerAdType, adLayout);
	}
	
	/// <summary>
	/// This is the only short overload that takes a Vector2 size instead of a BannerAdType.
	/// </summary>
	public static void LoadBannerAd (UnityEngine.Vector2 adSize, AdmobAd.AdLayout adLayout)
	{
		GetInstance ().LoadBannerAd (adSize, adLayout);
	}
	
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, AdmobAd.AdLayout adLayout, bool hide)
	{
		GetInstance ().LoadBannerAd (bannerAdType, adLayout, hide);
	}
	
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, int top, int left)
	{
		GetInstance ().LoadBannerAd (bannerAdType, top, left);
	}
	
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, AdmobAd.AdLayout adLayout, UnityEngine.Vector2 offset, bool hide)
	{
		GetInstance ().LoadBannerAd (bannerAdType, adLayout, offset, hide);
	}
	
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, int top, int left, bool hide)
	{
		GetInstance ().LoadBannerAd (bannerAdType, top, left, hide);
	}


	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, AdmobAd.AdLayout adLayout, UnityEngine.Vector2 offset, bool hide, System.Collections.Generic.Dictionary<string, string> extras)
	{
		GetInstance ().LoadBannerAd (bannerAdType, adLayout, offset, hide, extras);
	}

	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, AdmobAd.AdLayout adLayout, UnityEngine.Vector2 offset, bool hide, System.Collections.Generic.Dictionary<string, string> extras, AdmobAd.TagForChildrenDirectedTreatment tagForChildren)
	{
		GetInstance ().LoadBannerAd (bannerAdType, adLayout, offset, hide, extras, tagForChildren);
	}

	/// <summary>
	/// Uses top/left instead of an offset, so it has no Vector2 parameter.
	/// </summary>
	public static void LoadBannerAd (AdmobAd.BannerAdType bannerAdType, int top, int left, bool hide, System.Collections.Generic.Dictionary<string, string> extras, AdmobAd.TagForChildrenDirectedTreatment tagForChildren)
	{
		GetInstance ().LoadBannerAd (bannerAdType, top, left, hide, extras, tagForChildren);
	}

	public static void LoadBannerAd (UnityEngine.Vector2 adSize, AdmobAd.AdLayout adLayout, UnityEngine.Vector2 offset, bool hide, System.Collections.Generic.Dictionary<string, string> extras, AdmobAd.TagForChildrenDirectedTreatment tagForChildren)
	{
		GetInstance ().LoadBannerAd (adSize, adLayout, offset, hide, extras, tagForChildren);
	}
	
	/// <summary>
	/// The instance is not cached here, so each call reflects whatever AdmobAd.Instance() returns
	/// at that moment.
	/// </summary>
	private static AdmobAd GetInstance ()
	{
		return AdmobAd.Instance ();
	}
}
