// Stand-in for the outside banner-ad system: there are no ads here, so it prints what it would reset.
using UnityEngine;

public class IAS_Manager
{
    public static readonly IAS_Manager Instance = new IAS_Manager();

    public void ResetMainBanners(int index) => Debug.Log("[ads] main banners reset");
    public void ResetBackscreenBanners() => Debug.Log("[ads] backscreen banners reset");
}
