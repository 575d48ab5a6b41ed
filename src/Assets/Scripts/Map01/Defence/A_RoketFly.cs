/*
 * A homing rocket that flies straight at its target at 7 units per second, re-aiming every
 * unpaused frame. Once it is inside a small box around the target, it applies a hit effect that
 * depends on the target type, spawns impact effects and destroys itself. If the target disappears
 * first, the rocket is destroyed with no effect.
 */
using UnityEngine;

public class A_RoketFly : MonoBehaviour
{
    public GameObject target;
    private float ShootFromX;
    public GameObject AmilitaryFire;
    public GameObject DestroyFog;
    public GameObject DestroyParts;
    public AudioClip[] DestrSnd = new AudioClip[2];
    private void Awake()
    {
        // The launch x is recorded once, so a struck ball can be knocked toward the opposite side.
        ShootFromX = transform.position.x;
    }

    private void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            // Unity's null check is also true for a destroyed object, so a rocket whose target was
            // removed removes itself.
            if (target == null)
            {
                Destroy(this.gameObject);
                return;
            }
            Vector3 changeDist = target.transform.position - transform.position;
            if (target.tag == "Ball")
            {
                // Balls must be within 0.1 on every axis. Drones and planes use a larger box of
                // 0.15.
                if ((Mathf.Abs(changeDist.x) < 0.1f) && (Mathf.Abs(changeDist.y) < 0.1f) && (Mathf.Abs(changeDist.z) < 0.1f))
                {
                    target.GetComponent<A_Ball>().Burning = 1f;
                    // A rocket fired from the negative x side sends the ball toward positive x,
                    // and one from the positive side sends it back toward negative x. Both get an
                    // upward component of 0.4 to 0.5 and a small random z.
                    if (ShootFromX < 0f)
                        target.GetComponent<A_Ball>().Dir = new Vector3(Random.Range(0.7f, 1f), Random.Range(0.4f, 0.5f) , Random.Range(-0.3f, 0.3f));
                    else
                        target.GetComponent<A_Ball>().Dir = new Vector3(Random.Range(-0.7f, -1f), Random.Range(0.4f, 0.5f), Random.Range(-0.3f, 0.3f));
                    target.GetComponent<A_Ball>().HitMeTimer = 0.45f;
                    target.GetComponent<A_Ball>().ByCow = false;
                    //udar v dr ob
                    Instantiate(DestroyFog, target.transform.position, transform.rotation);
                    AudioSource.PlayClipAtPoint(DestrSnd[Random.Range(0, 2)], transform.position, 2.5f);
                    Destroy(this.gameObject);
                }
            }
            else//dron ali aeroplan
            {
                if ((Mathf.Abs(changeDist.x) < 0.15f) && (Mathf.Abs(changeDist.y) < 0.15f) && (Mathf.Abs(changeDist.z) < 0.15f))
                {
                    // The same 0.8 height split as in the gun decides whether the target carries
                    // A_UFO or A_Plane.
                    if (target.transform.position.y < 0.8f)
                    {
                        target.GetComponent<A_UFO>().TimeToGoAway = 10f;
                        GameObject AFire = Instantiate(AmilitaryFire, transform.position, transform.rotation) as GameObject;
                        AFire.GetComponent<A_MilitaryFireing>().Attach = target;
                    }
                    else
                    {
                        target.GetComponent<A_Plane>().BombsDroped = 5;
                        GameObject AFire = Instantiate(AmilitaryFire, transform.position, transform.rotation) as GameObject;
                        AFire.GetComponent<A_MilitaryFireing>().Attach = target;
                    }
                    
                    //udar v dr ob
                    Instantiate(DestroyFog, target.transform.position, transform.rotation);

                    Instantiate(DestroyParts, target.transform.position, transform.rotation);

                    AudioSource.PlayClipAtPoint(DestrSnd[Random.Range(0, 2)], transform.position, 2.5f);
                    Destroy(this.gameObject);
                }
                
            }
            // Destroy is deferred to the end of the frame, so the move below still runs on the
            // frame of impact.
            changeDist.Normalize();
            transform.position += changeDist * Time.deltaTime * 7f;
        }
    }
}
