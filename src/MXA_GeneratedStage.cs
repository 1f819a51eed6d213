/*
 * Holds references to a stage prefab's start and finish points, checkpoints and spline paths.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class MXA_GeneratedStage : MonoBehaviour {


    public GameObject startHolder;
    public GameObject finishStage;
    public CheckPointTrigger[] checkPoints;
    public CurvySpline[] splinePaths;

    private MeshRenderer[] meshes;

}
