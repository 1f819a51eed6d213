using UnityEngine;

public class MXA_IsGrounded : MonoBehaviour {

    public bool isGrounded;

    void OnCollisionEnter(Collision col)
    {
        // This is one flag for collisions: leaving any Ground object clears it even while touching
        // another.
        if (col.transform.tag == "Ground")
        {
            isGrounded = true;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.transform.tag == "Ground")
        {
            isGrounded = false;
        }
    }
}
