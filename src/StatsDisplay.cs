/*
 * Holds a bike stat panel's UI references: two sliders each for speed, acceleration, weight and
 * steer, two action labels with their boxes, soft and hard cost labels, and a portrait. It has no
 * logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatsDisplay : MonoBehaviour
{
    [SerializeField]
    public Slider         speedBar;
    public Slider         speedBarAdd;
    public Slider         accelerationBar;
    public Slider         accelerationAdd;
    public Slider         weightBar;
    public Slider         weightAdd;
    public Slider         steerBar;
    public Slider         steerAdd;
    public TextMeshProUGUI actionText1;
    public TextMeshProUGUI actionText2;
    public TextMeshProUGUI bikeSoftCost;
    public TextMeshProUGUI bikeHardCost;
    public Image          actionBox1;
    public Image          actionBox2;
    public Image          bikePotrait;
}
