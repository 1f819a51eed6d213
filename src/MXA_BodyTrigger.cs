/*
 * Sets isGrounded on entering a trigger collider tagged Ground, and clears it on leaving one.
 */
using UnityEngine;

public class MXA_BodyTrigger : MonoBehaviour
{
    public bool isGrounded;

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Ground")
        {
            isGrounded = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag == "Ground")
        {
            isGrounded = false;
        }
    }
}
