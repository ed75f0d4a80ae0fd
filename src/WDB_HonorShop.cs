/*
 * Unity component whose Start and Update callbacks are empty, so it does nothing.
 */
using UnityEngine;

public class WDB_HonorShop : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}
