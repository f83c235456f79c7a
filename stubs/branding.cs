// Stand-in for the outside ad and "more games" service: there are no ads here, so it prints what it would show.
using UnityEngine;

public class branding
{
    public static readonly branding Instance = new branding();

    public void prepare_ads() => Debug.Log("[ads] interstitial prepared");
    public void call_admob_inter() => Debug.Log("[ads] interstitial shown");
    public void call_more_games() => Debug.Log("[ads] more games");
}
