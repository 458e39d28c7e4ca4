/*
 * On Awake, caches its Transform and ParticleSystem and turns the object to face the world origin.
 */
using UnityEngine;

public class TieXiao : MonoBehaviour
{
    private Transform mTrans;
    private ParticleSystem ps;
    // Use this for initialization
    void Awake()
    {
        mTrans = transform;
        ps = GetComponent<ParticleSystem>();
        mTrans.LookAt(Vector3.zero, Vector3.zero);
    }
}
