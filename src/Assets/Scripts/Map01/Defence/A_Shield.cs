/*
 * A shield visual that follows its owner at a small offset for 15 seconds of unpaused time. It
 * then clears the owner's InShield flag and destroys itself. MeAttachedTo must be set before the
 * first Update.
 */
using UnityEngine;

public class A_Shield : MonoBehaviour
{
    public GameObject MeAttachedTo;
    private float meTimerToDestr;
    private void Start()
    {
        meTimerToDestr = 0f;
    }

    private void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            // The offset is reapplied every frame, so the shield tracks the owner's movement.
            transform.position = MeAttachedTo.transform.position + new Vector3(0f, 0.04f, 0.02f);

            meTimerToDestr += Time.deltaTime;
            if (meTimerToDestr > 15)
            {
                MeAttachedTo.GetComponent<A_PlayerAI>().InShield = false;
                MeAttachedTo = null;
                Destroy(this.gameObject);
                return;
            }
        }
    }
}
