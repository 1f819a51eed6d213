using UnityEngine;

public class MXA_IsGrounded : MonoBehaviour {

    public bool isGrounded;
    private int groundContacts;

    void OnCollisionEnter(Collision col)
    {
        // Ground contacts are counted, so leaving one Ground object keeps the flag while another
        // is still touched.
        if (col.transform.tag == "Ground")
        {
            groundContacts++;
            isGrounded = true;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.transform.tag == "Ground")
        {
            groundContacts--;
            isGrounded = groundContacts > 0;
        }
    }
}
