/*
 * On mouse release over this object, resets the main banners (passing -1) and/or the backscreen
 * banners, as the two flags choose.
 */
using UnityEngine;

public class ResetIAS : MonoBehaviour 
{
	public bool ResetMain;
	public bool ResetBackscreen;
	void OnMouseUp()
	{
		if(ResetMain)
			IAS_Manager.Instance.ResetMainBanners(-1);
		if(ResetBackscreen)
			IAS_Manager.Instance.ResetBackscreenBanners();
	}
}
