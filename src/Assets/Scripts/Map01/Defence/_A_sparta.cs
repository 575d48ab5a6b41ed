/*
 * Follows the attached object with a small offset while not paused, and destroys itself once that
 * object is gone or its Sparta value is zero.
 */
using UnityEngine;

public class _A_sparta : MonoBehaviour
{
    public GameObject MeAttachedTo;

    private void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            if (MeAttachedTo == null || MeAttachedTo.GetComponent<A_PlayerAI>().Sparta == 0)
            {
                MeAttachedTo = null;
                Destroy(this.gameObject);
                return;
            }
            transform.position = MeAttachedTo.transform.position + new Vector3(0f, 0.04f, 0.02f);
        }
    }
}
