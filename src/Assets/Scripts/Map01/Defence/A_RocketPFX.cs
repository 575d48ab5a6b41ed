/*
 * Keeps this effect object at the position of the object in attachedTo every frame, and does
 * nothing while attachedTo is null.
 */
using UnityEngine;

public class A_RocketPFX : MonoBehaviour
{
    public GameObject attachedTo;
    private void Awake()
    {
        if (attachedTo != null)
            transform.position = attachedTo.transform.position;
    }
    private void Update()
    {
        if (attachedTo != null)
            transform.position = attachedTo.transform.position;
    }
}
