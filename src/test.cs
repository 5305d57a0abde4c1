/*
 * Defines a component whose Start and Update are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
