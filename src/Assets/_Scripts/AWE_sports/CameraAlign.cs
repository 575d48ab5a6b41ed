using UnityEngine;

public class CameraAlign : MonoBehaviour
{
    public GameObject SkyDome;
    private Vector3 Home;   // the scene's view, over the whole pitch (looking at its middle)

    void Start()
    {
        Home = transform.position;
    }

    // FixedCamera (the camera button, a pinch in): half as far, over the ball while there is one; otherwise back to the whole pitch
    void Update()
    {
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        Vector3 target = AWE_trueGlobal.FixedCamera && ball != null ? ball.transform.position + Home * 0.5f : Home;
        transform.position += (target - transform.position) * Mathf.Min(1f, 4f * Time.deltaTime);
    }

    void LateUpdate()
    {
        if (SkyDome != null)
            SkyDome.transform.position = transform.position;
    }
}
