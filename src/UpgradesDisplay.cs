/*
 * Groups an upgrade screen's UI references: a button object plus soft cost, hard cost and level
 * labels for each of speed, acceleration, steer and weight, and two sliders per stat. It holds no
 * logic; Unity fills the public fields from Inspector assignments.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradesDisplay : MonoBehaviour
{
    [SerializeField]
    public GameObject     speedUpgradeButton;
    public GameObject     accelerationUpgradeButton;
    public GameObject     steerUpgradeButton;
    public GameObject     weightUpgradeButton;
    public TextMeshProUGUI speedSoftCost;
    public TextMeshProUGUI speedHardCost;
    public TextMeshProUGUI speedLevel;
    public TextMeshProUGUI accelerationSoftCost;
    public TextMeshProUGUI accelerationHardCost;
    public TextMeshProUGUI accelerationLevel;
    public TextMeshProUGUI steerSoftCost;
    public TextMeshProUGUI steerHardCost;
    public TextMeshProUGUI steerLevel;
    public TextMeshProUGUI weightSoftCost;
    public TextMeshProUGUI weightHardCost;
    public TextMeshProUGUI weightLevel;
    public Slider          speedBar;
    public Slider          speedBarAdd;
    public Slider          accelerationBar;
    public Slider          accelerationAdd;
    public Slider          weightBar;
    public Slider          weightAdd;
    public Slider          steerBar;
    public Slider          steerAdd;

}
