/*
 * A speed boost that follows its owner and adds 0.3 to the owner's SpeedInCalc every unpaused
 * frame. After 10 seconds it stops emitting particles. Once none remain visible, it clears InSpeed
 * and destroys itself, so the boost continues while the particles fade.
 */
using UnityEngine;

public class A_SpeedUp : MonoBehaviour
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
            transform.position = MeAttachedTo.transform.position + new Vector3(0f, 0.02f, 0.01f);
            // The boost is added per frame, not scaled by deltaTime, so the total added depends on
            // frame rate.
            MeAttachedTo.GetComponent<A_PlayerAI>().SpeedInCalc += 0.3f;
            meTimerToDestr += Time.deltaTime;
            if (meTimerToDestr > 10)
            {
                // Emission stops once, but the object lives until the remaining particles have
                // expired.
                particleSystem.enableEmission = false;
                if (particleSystem != null && particleSystem.particleCount == 0)
                {
                    MeAttachedTo.GetComponent<A_PlayerAI>().InSpeed = false;
                    MeAttachedTo = null;
                    Destroy(this.gameObject);
                    return;
                }
            }
        }
    
    }
}
