using UnityEngine;

public class CameraAlign : MonoBehaviour
{
    public GameObject SkyDome;

    void LateUpdate()
    {
        if (SkyDome != null)
            SkyDome.transform.position = transform.position;
    }
}
