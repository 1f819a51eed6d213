using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One helmet button of the garage rider row. GarageScreen names it after its rider so Find locates
/// it; the locked icon shows while the rider is not owned.
/// </summary>
public class HelmSelectionPrefab : MonoBehaviour
{
    public Image helmImage;
    public Image lockedIcon;
    public Image colorFill;
    public string riderIndex;
}
