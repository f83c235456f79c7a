// Stand-in for the minimap asset's marker: the image on the radar that marks its soldier.
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
    public Image MarkerImage;
}
