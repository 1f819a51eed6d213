/*
 * A Panel subclass that adds no members; all its behaviour comes from Panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Advertisements;
using PriledexStore;

public class PanelLevelBlock : Panel
{
    
}
