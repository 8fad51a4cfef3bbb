/*
 * Makes the object's rigidbody kinematic one second after Start, so physics moves it only during
 * that first second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dis_kinematic : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(WaitAndDisable());
    }
    IEnumerator WaitAndDisable()
    {
        yield return new WaitForSeconds(1);
        rigidbody.isKinematic = true;
    }
    // Update is called once per frame
    void Update ()
	{
	}
}
