/*
 * A tornado that descends to the ground, drifts sideways, rises again to a height of 1.1 and then
 * destroys itself. While it exists, every frame it pulls nearby players, fans, balls and cows into
 * an orbit around its centre. The orbit radius scales with each object's own height, and the pull
 * grows stronger the lower the tornado is. It also shakes the camera in every phase and calls
 * DestructArea while it is close to the ground.
 */
using UnityEngine;
using System;

public class A_Tornado : MonoBehaviour
{
    public GameObject Highlight_left;
    public GameObject Highlight_right;

    public float Rotationne;
    public float RotationneSlow;
    private float orbitOffset;
    private float powLim;
    public float TimeToGoAway;
    public bool Left;

    private void Awake()
    {

        transform.GetChild(1).particleSystem.enableEmission = false;
        TimeToGoAway = 0;
        Rotationne = 0f;
        RotationneSlow = 0f;
        // A tornado spawned at positive x is Left and drifts toward negative x. The highlight is
        // chosen from the same test and placed at height 0.1.
        Left = transform.position.x > 0f;

        if (!Left)
            Instantiate(Highlight_right, new Vector3(transform.position.x, 0.1f, transform.position.z), Quaternion.Euler(-90f, 0f, 0f));
        else
            Instantiate(Highlight_left, new Vector3(transform.position.x, 0.1f, transform.position.z), Quaternion.Euler(-90f, 0f, 0f));
    }

    /// <summary>
    /// Pulls one object toward its orbit slot. Type selects the script to freeze: 0 for A_PlayerAI,
    /// 1 for A_Ball, 2 for A_Cow, 3 for A_PlayerFAN. centrigo scales the orbit radius.
    /// </summary>
    private void Twist(GameObject twio, int Type, float centrigo)
    {

        // orbitOffset is reset to 0 each frame and advanced by 0.91 per call, so each object gets
        // its own slot. For example, the 9th call reaches 8.19, which is over 8, and wraps to
        // 0.69.
        orbitOffset += 0.91f;
        if (orbitOffset > 8)
            orbitOffset -= 7.5f;

        float scaledDist = AWE.FindDistance2D_opt(new Vector2(transform.position.x, transform.position.z), new Vector2(twio.transform.position.x, twio.transform.position.z));

        // Only objects whose scaled 2D value is under 2 are affected, i.e. a raw
        // FindDistance2D_opt result under 0.5.
        scaledDist *= 4f;
        if (scaledDist < 2)
        {
           
            // Caught objects have their own motion cancelled. Players and fans are put into flight
            // with 1.5 seconds blocked, balls lose their direction, and cows are unlanded with a
            // small negative grav.
            if (Type == 0)
            {
                A_PlayerAI script = twio.GetComponent<A_PlayerAI>();
                script.fly = 1;
                script.ExplosionDir = new Vector3(0f, 0f, 0f);
                script.BlockedTime = 1.5f;
            }
            else if (Type == 1)
            {
                A_Ball script = twio.GetComponent<A_Ball>();
                script.Dir = new Vector3(0f, 0f, 0f);
            }
            else if (Type == 2)
            {
                A_Cow script = twio.GetComponent<A_Cow>();
                script.grav = (-3f * Time.deltaTime);
                script.Landed = false;
            }
            else if (Type == 3)
            {
                A_PlayerFAN script = twio.GetComponent<A_PlayerFAN>();
                script.fly = 1;
                script.ExplosionDir = new Vector3(0f, 0f, 0f);
                script.BlockedTime = 1.5f;
            }
            Vector3 twioP = twio.transform.position;

            float changeTo;
            // changeTo runs from 1.05 at the centre down to 0.05 at the edge. For example, a
            // scaled value of 1.1 gives 0.5. Only objects at 0.1 or less take the Fade branch.
            changeTo = (2.1f - scaledDist) * 0.5f;
            if (changeTo < 1)
            {
                changeTo *= powLim;

                Vector3 twioTo;
                // The target height is 0.1 × orbitOffset + 0.2. Its x and z lie on the orbit
                // circle, with a radius of the object's current y times centrigo, so lifted
                // objects swing wider.
                twioTo = new Vector3(transform.position.x + AWE.RADsin(RotationneSlow + orbitOffset * 1.4f) * twioP.y * centrigo, (orbitOffset * 0.1f) + 0.2f, transform.position.z + AWE.RADcos(RotationneSlow + orbitOffset * 1.9f) * twioP.y * centrigo);
                Vector3 twioDir = twio.transform.position - twioTo;
                twioDir.Normalize();
                // twioDir points from the target to the object, so subtracting it moves the object
                // toward its slot at changeTo units per second.
                twioP -= twioDir * Time.deltaTime * changeTo;
            }
            else
            {
                changeTo *= powLim;

                // Near the centre, each axis is faded toward the orbit slot instead. Height is
                // faded first, so the x and z radius uses the updated y.
                AWE.Fade(ref twioP.y, (orbitOffset * 0.1f) + 0.2f, changeTo);
                AWE.Fade(ref twioP.x, transform.position.x + AWE.RADsin(RotationneSlow + orbitOffset * 1.4f) * twioP.y * centrigo, changeTo);
                AWE.Fade(ref twioP.z, transform.position.z + AWE.RADcos(RotationneSlow + orbitOffset * 1.9f) * twioP.y * centrigo, changeTo);
            }
            twio.transform.position = twioP;
        }
    }
    private void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            
            Vector3 changeM = transform.position;
            if (Left)
                changeM.x -= 0.1f * Time.deltaTime;
            else
                changeM.x += 0.1f * Time.deltaTime;
            // TimeToGoAway is 0 only in the descent phase. The equality test below expects Fade to
            // land y exactly on 0 before the ground phase can start.
            if (TimeToGoAway == 0f)
            {
                AWE.CamShakeRegular(3f);

                AWE.Fade(ref changeM.y, 0f, 0.4f);
                transform.position = changeM;

                if (changeM.y == 0f)
                {
                    TimeToGoAway = 1f;
                    transform.GetChild(1).particleSystem.enableEmission = true;
                }

            }
            else if (TimeToGoAway < 3.5f)
            {
                // On the ground the tornado moves an extra 0.32 per second, or 0.42 per second
                // together with the base drift. TimeToGoAway goes from 1 to 3.5, so this phase
                // lasts about 2.5 seconds.
                if (Left)
                    changeM.x -= 0.32f * Time.deltaTime;
                else
                    changeM.x += 0.32f * Time.deltaTime;

                AWE.CamShakeRegular(4.5f);
                TimeToGoAway += Time.deltaTime;

                
                transform.position = changeM;
                if (TimeToGoAway >= 3.5f)
                {
                    transform.GetChild(1).particleSystem.enableEmission = false;
                    
                }
            }
            else
            {
                // In the final phase the tornado rises back toward 1.1 and is destroyed once it
                // reaches that height.
                AWE.CamShakeRegular(3f);
                AWE.Fade(ref changeM.y, 1.1f, 0.4f);
                transform.position = changeM;

                if (changeM.y >= 1.1f)
                    Destroy(this.gameObject);
            }

            // DestructArea is called every frame while the tornado is below 0.15, which covers the
            // end of the descent, the whole ground phase and the start of the rise.
            if (changeM.y < 0.15)
            {
                A_AbilProc.DestructArea(changeM, 0.15f, true);
            }



            // powLim is 1 minus (height − 0.1), with the subtracted part never below 0.01. At y =
            // 0 it is 0.99, at y = 0.6 it is 0.5, and at y = 1.1 it is 0. It scales both the pull
            // strength and the orbit spin speed.
            powLim = changeM.y - 0.1f;
            if (powLim < 0.01f)
                powLim = 0.01f;
            powLim = 1f - powLim;


            Rotationne += Time.deltaTime * 70f;
            if (Rotationne > 360f)
                Rotationne -= 360f;
            transform.rotation = Quaternion.Euler(0, Rotationne, 0);

            // The orbit angle advances at up to about 4 radians per second and slows as the
            // tornado rises.
            RotationneSlow += Time.deltaTime * 4f * powLim;
            if (RotationneSlow > AWE.PI2)
                RotationneSlow -= AWE.PI2;


            #region ply
            

            // Resetting the offset before the loops gives each object the same slot every frame,
            // as long as the tag lists come back in the same order.
            orbitOffset = 0f;
            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("team1"))
            {
                Twist(twio, 0, 0.5f);
            }

            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("team2"))
            {
                Twist(twio, 0, 0.5f);
            }

            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Ball"))
            {
                Twist(twio, 1, 0.1f);
            }

            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("FAN1"))
            {
                Twist(twio, 3, 0.5f);
            }
            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("FAN2"))
            {
                Twist(twio, 3, 0.5f);
            }
            foreach (GameObject twio in GameObject.FindGameObjectsWithTag("Cow"))
            {
                Twist(twio, 2, 0.5f);
            }
            #endregion
        }
    }
}
